/*
 * Runs the server's timed game events as coroutine state machines. Each nested generator holds a
 * ServerSettings owner, plus any arguments, and hands them to a fresh Enumerator. Its MoveNext
 * switches on _state, and each Yield(n, WaitForSeconds) stores the next case to run after the
 * pause. Most sequences guard themselves with an integer flag on the owner: they set it on entry,
 * leave at once if it is already set, and clear it in their last case, so a second start while one
 * runs is dropped rather than queued. Announcements and sounds reach every peer through
 * networkView.RPC with RPCMode.All.
 */
using UnityEngine;
using System.Collections;

public partial class ServerSettings : MonoBehaviour {
	/// <summary>
	/// Builds a new enumerator on each call, so every start runs from the first state. The caller
	/// must pass the result to StartCoroutine for the 0.25 s wait to happen.
	/// </summary>
	public IEnumerator fnCheckpointLogicBuffer() {
		return new ServerSettings.CheckpointLogicBufferCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Started by the joined-team sequence on the network view's owner. See FreshBloodCoroutine for
	/// the lock and the first-time skip.
	/// </summary>
	public IEnumerator fnFreshBlood() {
		return new ServerSettings.FreshBloodCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// sChatLine3 is copied into the generator and its enumerator, so the text is fixed for the
	/// whole run.
	/// </summary>
	public IEnumerator fnCheckForChatTriggers(string sChatLine3) {
		return new ServerSettings.CheckForChatTriggersCoroutine(sChatLine3, this).GetEnumerator();
	}

	/// <summary>
	/// Called by name through networkView.RPC, from the section-end and server-disconnect
	/// sequences, with a team code that is compared against TheOffset.
	/// </summary>
	[RPC]
	public IEnumerator fnSectionEndSounds(int iTempWinningTeam) {
		return new ServerSettings.SectionEndSoundsCoroutine(iTempWinningTeam, this).GetEnumerator();
	}

	internal sealed partial class SectionEndCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			/// <summary>
			/// Section-end sequence. The waits total 33 s: 1 s, then the announcement, 10 s, the
			/// rewind, 6 + 1 + 5 s, the section change, 10 s, and the release. iSectionEnd stays 1
			/// for that whole time.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// iSectionEnd is the reentry lock. A call made while a run is active moves
						// straight to state 1 and finishes without doing anything. The flag is
						// cleared only in case 7.
						if (owner.iSectionEnd != 0) {
							Yield(1, null);
							return false;
						}
						owner.iSectionEnd = 1;
						owner.fnLastCallTimeTweak();
						owner.iSinceLastCall = 0.0001f;
						// LocalSettingsScript is dynamically typed, so the property is set by its
						// string name. A renamed property on the target fails only at runtime, not
						// at compile time.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript)) {
							owner.bSwitchingSections = true;
							Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "bSwitchingSections", (object) owner.bSwitchingSections);
						}
						// fnResetCheckpoint is started twice: once here at the start and again in
						// case 7, after the new section is sent.
						owner.StartCoroutine_Auto(owner.fnResetCheckpoint());
						return Yield(2, new WaitForSeconds(1f));
					}
					case 1: {
						return false;
					}
					case 2: {
						// iTempTeam is the result code, offset by TheOffset: 0 means no team captured, 1
						// means blue, 2 means red. Any other value skips the announcement and the
						// win count but still moves to the next section.
						if (iTempTeam == checked(0 + owner.TheOffset)) {
							owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** SECTION CAPTURE FAILED", -1, -1});
							owner.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {iTempTeam});
						} else if (iTempTeam == checked(1 + owner.TheOffset)) {
							owner.iTeam1Wins = checked(owner.iTeam1Wins + 1);
							owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** BLUE TEAM HAS CAPTURED ALL OF THE CHECKPOINTS", -1, -1});
							owner.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {iTempTeam});
						} else if (iTempTeam == checked(2 + owner.TheOffset)) {
							owner.iTeam2Wins = checked(owner.iTeam2Wins + 1);
							owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** RED TEAM HAS CAPTURED ALL OF THE CHECKPOINTS", -1, -1});
							owner.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {iTempTeam});
						}
						// A result code outside the three handled values still reaches this point,
						// so the next-section message and the rest of the sequence always run.
						owner.iLastCallMusicState = 0;
						owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** NEXT SECTION IS ABOUT TO BEGIN", -1, -1});
						owner.iSinceLastCall = 0.0001f;
						return Yield(3, new WaitForSeconds(10f));
					}
					case 3: {
						// Case 3 runs 10 s after the result announcement and tells every peer to
						// rewind.
						owner.networkView.RPC("RPCRewind", RPCMode.All, new object[] {});
						owner.iSinceLastCall = 0.0001f;
						return Yield(4, new WaitForSeconds(6f));
					}
					case 4: {
						owner.iSinceLastCall = 0.0001f;
						return Yield(5, new WaitForSeconds(1f));
					}
					case 5: {
						owner.iSinceLastCall = 0.0001f;
						return Yield(6, new WaitForSeconds(5f));
					}
					// Only the network view's owner computes and broadcasts the next section.
					// Other peers just reset their local counters below. The sections go back and
					// forth between the ends. With TheOffset 0 and iMaxSections 3, they run 1, 2,
					// 3, 2, 1, 2, 3.
					case 6: {
						owner.bCueRPCSpawn = true;
						if (owner.networkView.isMine) {
							owner.iSectionTempX = owner.iSection;
							// A direction minus offset of 1 or less counts upward. A larger value
							// counts downward.
							if (!(checked(owner.iSectionDirection - owner.TheOffset) > 1)) {
								owner.iSectionTempX = checked(owner.iSectionTempX + 1);
								// Overshooting the top, for example 3 + 1 = 4 > 3, lands on
								// iMaxSections - 1 = 2 and flips the direction to 2 + TheOffset.
								// fnGenerateSectionVariant is requested only at these turnarounds.
								if (owner.iSectionTempX > owner.iMaxSections) {
									owner.iSectionTempX = checked(owner.iMaxSections - 1);
									owner.iSectionDirection = checked(2 + owner.TheOffset);
									if (owner.LocalSettings) owner.LocalSettings.SendMessage("fnGenerateSectionVariant", SendMessageOptions.DontRequireReceiver);
								}
							} else {
								owner.iSectionTempX = checked(owner.iSectionTempX - 1);
								// Going below 1 + TheOffset lands on 2 + TheOffset and flips the
								// direction back upward. This is the mirror of the top end.
								if (owner.iSectionTempX < checked(1 + owner.TheOffset)) {
									owner.iSectionTempX = checked(2 + owner.TheOffset);
									owner.iSectionDirection = checked(1 + owner.TheOffset);
									if (owner.LocalSettings) owner.LocalSettings.SendMessage("fnGenerateSectionVariant", SendMessageOptions.DontRequireReceiver);
								}
							}
							// iSection is not written here. Only the RPC carries the computed
							// iSectionTempX to all peers, including this one.
							owner.networkView.RPC("RPCSectionUpdate", RPCMode.All, new object[] {owner.iSectionTempX});
						}
						owner.ifnRewindState = 0;
						owner.iSinceLastCall = 0.0001f;
						owner.iLastCallMusicState = 0;
						// These two counters are zeroed by property name on every peer at the
						// section change.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript)) {
							Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "TotalActiveParticles", (object) 0);
							Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "ActiveFirePrefabs", (object) 0);
						}
						return Yield(7, new WaitForSeconds(10f));
					}
					// Releases the lock 10 s after the section change, so a new section end can
					// start.
					case 7: {
						owner.StartCoroutine_Auto(owner.fnResetCheckpoint());
						owner.iSectionEnd = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}

	[System.Serializable]
	internal sealed class CheckpointLogicBufferCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings owner;
		public CheckpointLogicBufferCoroutine(ServerSettings self_) {
			owner = self_;
		}
		/// <summary>
		/// Each GetEnumerator call creates a new Enumerator that starts in the default state with
		/// the same owner.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new CheckpointLogicBufferCoroutine.Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings owner;
			public Enumerator(ServerSettings self_) : base() {
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						owner.iCheckpointLogicBuffer = 1;
						return Yield(2, new WaitForSeconds(0.25f));
					}
					case 1: {
						return false;
					}
					case 2: {
						owner.iCheckpointLogicBuffer = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class ServerDisconnectCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings owner;
		public ServerDisconnectCoroutine(ServerSettings self_) {
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new ServerDisconnectCoroutine.Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings owner;
			public Enumerator(ServerSettings self_) : base() {
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (!owner.bIAmServer) {
							Yield(1, null);
							return false;
						}
						// TheOffset - 1 lies below every team code. In SectionEndSoundsCoroutine
						// this makes the check in case 3 skip the next-section clip, so only the
						// alarm and the secured or lost clip play.
						owner.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {checked(owner.TheOffset - 1)});
						// The notice is skipped when bDontShowLostSyncMessage is truthy. The text
						// is joined through the runtime operator because sPlayer1Name is read
						// dynamically.
						if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "bDontShowLostSyncMessage"))) owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object) "** THIS GAME IS BEING ENDED BY THE SERVER OWNER: ", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name")), -1, -1});
						return Yield(2, new WaitForSeconds(1f));
					}
					case 1: {
						return false;
					}
					case 2: {
						owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {">> -- GAME ENDS IN: 9 SECONDS", -1, -1});
						owner.networkView.RPC("RPCQuickSound", RPCMode.All, new object[] {1});
						return Yield(3, new WaitForSeconds(1f));
					}
					case 3: {
						return Yield(4, new WaitForSeconds(1f));
					}
					case 4: {
						return Yield(5, new WaitForSeconds(1f));
					}
					case 5: {
						owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {">> -- GAME ENDS IN: 6 SECONDS", -1, -1});
						owner.networkView.RPC("RPCQuickSound", RPCMode.All, new object[] {1});
						return Yield(6, new WaitForSeconds(1f));
					}
					case 6: {
						return Yield(7, new WaitForSeconds(1f));
					}
					case 7: {
						return Yield(8, new WaitForSeconds(1f));
					}
					case 8: {
						owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {">> -- GAME ENDS IN: 3 SECONDS", -1, -1});
						owner.networkView.RPC("RPCQuickSound", RPCMode.All, new object[] {1});
						return Yield(9, new WaitForSeconds(1f));
					}
					case 9: {
						return Yield(10, new WaitForSeconds(1f));
					}
					case 10: {
						return Yield(11, new WaitForSeconds(1f));
					}
					case 11: {
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class LostSyncCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal string sTempName1a;
		internal ServerSettings owner;
		public LostSyncCoroutine(string sTempName1a, ServerSettings self_) {
			this.sTempName1a = sTempName1a;
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new LostSyncCoroutine.Enumerator(sTempName1a, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sTempName1a;
			internal ServerSettings owner;
			public Enumerator(string sTempName1a, ServerSettings self_) : base() {
				this.sTempName1a = sTempName1a;
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (owner.LostSyncState != 0) {
							Yield(1, null);
							return false;
						}
						owner.LostSyncState = 1;
						if (owner.sTempName1LastA != sTempName1a) {
							owner.sTempName1LastA = sTempName1a;
							if (owner.sTempCountry != string.Empty) owner.networkView.RPC("RPCLostSync", RPCMode.All, new object[] {sTempName1a, owner.sTempCountry}); else owner.networkView.RPC("RPCLostSync", RPCMode.All, new object[] {sTempName1a, owner.sTempCountry});
							owner.sTempCountry = string.Empty;
						}
						return Yield(2, new WaitForSeconds(10f));
					}
					case 1: {
						return false;
					}
					case 2: {
						owner.LostSyncState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class LostSyncIdleCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal string sTempName1b;
		internal ServerSettings owner;
		public LostSyncIdleCoroutine(string sTempName1b, ServerSettings self_) {
			this.sTempName1b = sTempName1b;
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new LostSyncIdleCoroutine.Enumerator(sTempName1b, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sTempName1b;
			internal ServerSettings owner;
			public Enumerator(string sTempName1b, ServerSettings self_) : base() {
				this.sTempName1b = sTempName1b;
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (owner.LostSyncIdleState != 0) {
							Yield(1, null);
							return false;
						}
						owner.LostSyncIdleState = 1;
						if (owner.sTempName1LastB != sTempName1b) {
							owner.sTempName1LastB = sTempName1b;
							if (owner.sTempCountry != string.Empty) owner.networkView.RPC("RPCLostSyncIdle", RPCMode.All, new object[] {sTempName1b, owner.sTempCountry}); else owner.networkView.RPC("RPCLostSyncIdle", RPCMode.All, new object[] {sTempName1b, owner.sTempCountry});
							owner.sTempCountry = string.Empty;
						}
						return Yield(2, new WaitForSeconds(10f));
					}
					case 1: {
						return false;
					}
					case 2: {
						owner.LostSyncIdleState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class FreshBloodCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings owner;
		public FreshBloodCoroutine(ServerSettings self_) {
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new FreshBloodCoroutine.Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings owner;
			public Enumerator(ServerSettings self_) : base() {
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// If bFirstTimeFreshBlood is set, the next call is used up by clearing it
						// and plays nothing. The flag is also cleared when the lock is the reason
						// for leaving.
						if (owner.iFreshBloodState != 0 || owner.bFirstTimeFreshBlood) {
							owner.bFirstTimeFreshBlood = false;
							Yield(1, null);
							return false;
						}
						owner.iFreshBloodState = 1;
						// The counter alternates between sound variants: 0 becomes 1, 1 becomes 2,
						// and 2 becomes 3, which is above 2 and wraps to 1. So successive sounds
						// go 1, 2, 1, 2.
						owner.iFreshBloodSoundCounter = checked(owner.iFreshBloodSoundCounter + 1);
						if (owner.iFreshBloodSoundCounter > 2) owner.iFreshBloodSoundCounter = 1;
						owner.networkView.RPC("RCPSoundFreshBlood", RPCMode.All, new object[] {owner.iFreshBloodSoundCounter});
						return Yield(2, new WaitForSeconds(2f));
					}
					case 1: {
						return false;
					}
					case 2: {
						owner.iFreshBloodState = 0;
						owner.bFirstTimeFreshBlood = false;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class RPCJoinedTeamCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal string sTempPlayerName;
		internal ServerSettings owner;
		public RPCJoinedTeamCoroutine(string sTempPlayerName, ServerSettings self_) {
			this.sTempPlayerName = sTempPlayerName;
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new RPCJoinedTeamCoroutine.Enumerator(sTempPlayerName, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sTempPlayerName;
			internal ServerSettings owner;
			public Enumerator(string sTempPlayerName, ServerSettings self_) : base() {
				this.sTempPlayerName = sTempPlayerName;
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (!owner.networkView.isMine) {
							Yield(1, null);
							return false;
						}
						owner.StartCoroutine_Auto(owner.fnFreshBlood());
						owner.PlayerTeamReq = checked(owner.PlayerTeamReq + 1);
						if (owner.PlayerTeamReq > 2) owner.PlayerTeamReq = 1;
						return Yield(2, new WaitForSeconds(3f));
					}
					case 1: {
						return false;
					}
					case 2: {
						if (Application.isEditor) UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("JoinedTeam: aSNameBackup.length: ", owner.aSNameBackup.length));
						// aSNameBackup, aPointsBackup, aKillsBackup and aDeathsBackup are read by
						// the same index, so they must stay the same length and in the same order.
						// iBackCounter1 starts at -1, so the first name is at index 0. Every
						// matching entry sends its own RPCOldScore, so a name stored twice is
						// restored twice.
						if (!(owner.aSNameBackup.length < 1)) {
							owner.iBackCounter1 = -1;
							IEnumerator nameEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.aSNameBackup);
							while (nameEnumerator.MoveNext()) {
								string sBackupName = (string) Boo.Lang.Runtime.RuntimeServices.Coerce(nameEnumerator.Current, typeof(string));
								owner.iBackCounter1 = checked(owner.iBackCounter1 + 1);
								if (sBackupName == sTempPlayerName) {
									if (Application.isEditor) UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("JoinedTeam: found: ", sTempPlayerName), " in aSNameBackup"));
									owner.networkView.RPC("RPCOldScore", RPCMode.All, new object[] {sTempPlayerName, owner.aPointsBackup[owner.iBackCounter1], owner.aKillsBackup[owner.iBackCounter1], owner.aDeathsBackup[owner.iBackCounter1]});
								}
							}
						}
						// The name is compared without regard to case. When the joining player has
						// the host's name and iMaxPlayersTemp is below 10, an extra sentence is
						// appended to the first message. Either way, the message and RPCServerInfo
						// go to all peers.
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object) sTempPlayerName.ToLower(), Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name"), "ToLower", new object[] {})) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayersTemp"), (object) 10))) {
							owner.fnGenerateServerMessage(false);
							owner.sServerMessage1 = Boo.Lang.Runtime.RuntimeServices.op_Addition(owner.sServerMessage1, " Continue hosting games on a reliable Internet connection to unlock 6, 8 and 10 player modes.");
							owner.networkView.RPC("RPCServerInfo", RPCMode.All, new object[] {sTempPlayerName, owner.sServerMessage1, owner.sServerMessage2});
						} else {
							owner.fnGenerateServerMessage(true);
							owner.networkView.RPC("RPCServerInfo", RPCMode.All, new object[] {sTempPlayerName, owner.sServerMessage1, owner.sServerMessage2});
						}
						// Resets iFDedicatedEmptyServer to 0 once a player has joined, if the
						// local settings script exists.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript)) Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iFDedicatedEmptyServer", (object) 0);
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class CheckForChatTriggersCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal string sChatLine3;
		internal ServerSettings owner;
		public CheckForChatTriggersCoroutine(string sChatLine3, ServerSettings self_) {
			this.sChatLine3 = sChatLine3;
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new CheckForChatTriggersCoroutine.Enumerator(sChatLine3, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sChatLine3;
			internal ServerSettings owner;
			public Enumerator(string sChatLine3, ServerSettings self_) : base() {
				this.sChatLine3 = sChatLine3;
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (owner.ifnCheckChatTriggersState != 0) {
							Yield(1, null);
							return false;
						}
						owner.ifnCheckChatTriggersState = 1;
						owner.bFoundChatTrigger = false;
						if (Application.isEditor) UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("fnCheckForChatTriggers: ", sChatLine3));
						// Each match needs a leading space and the same letter case, so a trigger
						// word at the very start of the line, or one written in capitals, is not
						// caught. Only the first matching group replies.
						if (sChatLine3.Contains(" hack") || sChatLine3.Contains(" hax")) {
							owner.bFoundChatTrigger = true;
							owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {"  -- SERVER MESSAGE: hacking is not possible in this game. If you find a bug or a glitch, report it using the HELP & INFO button in the main menu.", -1, -1});
							return Yield(2, new WaitForSeconds(40f));
						}
						if (sChatLine3.Contains(" cheat") || sChatLine3.Contains(" cheating")) {
							owner.bFoundChatTrigger = true;
							owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {"  -- SERVER MESSAGE: cheating is not possible in this game. If you find a bug or a glitch, report it using the HELP & INFO button in the main menu.", -1, -1});
							return Yield(3, new WaitForSeconds(40f));
						}
						// Needs both a request word and a subject word. For example, "hey who is
						// the host" has both " who" and " host", so the server's generated message
						// is posted to chat.
						if (sChatLine3.Contains(" who") || sChatLine3.Contains(" report") || sChatLine3.Contains(" display") || sChatLine3.Contains(" show") || sChatLine3.Contains(" info")) if (sChatLine3.Contains(" owner") || sChatLine3.Contains(" host") || sChatLine3.Contains(" server")) {
							owner.bFoundChatTrigger = true;
							owner.fnGenerateServerMessage(false);
							owner.networkView.RPC("RPCChat", RPCMode.All, new object[] {owner.sServerMessage1, -1, -1});
							return Yield(4, new WaitForSeconds(20f));
						}
						owner.ifnCheckChatTriggersState = 0;
						Yield(1, null);
						return false;
					}
					case 1: {
						return false;
					}
					// All three reply paths end the same way: the cooldown expires and the lock is
					// released.
					case 2:
					case 3:
					case 4: {
						owner.ifnCheckChatTriggersState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class IJoinedGameCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings owner;
		public IJoinedGameCoroutine(ServerSettings self_) {
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new IJoinedGameCoroutine.Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings owner;
			public Enumerator(ServerSettings self_) : base() {
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (owner.ifnIJoinedGame != 0) {
							Yield(1, null);
							return false;
						}
						owner.ifnIJoinedGame = 1;
						return Yield(2, new WaitForSeconds(2f));
					}
					case 1: {
						return false;
					}
					case 2: {
						// The pitch is set to 1 and copied into AudioSource2Pitch, so the stored
						// value matches the source before the clip plays.
						owner.AudioSource2.pitch = 1f;
						owner.AudioSource2Pitch = owner.AudioSource2.pitch;
						owner.AudioSource2.clip = owner.SCNewObjective;
						owner.AudioSource2.Play();
						return Yield(3, new WaitForSeconds(3f));
					}
					case 3: {
						owner.AudioSource2.clip = owner.SCProceedToNextPoint;
						owner.AudioSource2.Play();
						return Yield(4, new WaitForSeconds(3f));
					}
					case 4: {
						owner.ifnIJoinedGame = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class SectionEndSoundsCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal int iTempWinningTeam;
		internal ServerSettings owner;
		public SectionEndSoundsCoroutine(int iTempWinningTeam, ServerSettings self_) {
			this.iTempWinningTeam = iTempWinningTeam;
			owner = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new SectionEndSoundsCoroutine.Enumerator(iTempWinningTeam, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal int iTempWinningTeam;
			internal ServerSettings owner;
			public Enumerator(int iTempWinningTeam, ServerSettings self_) : base() {
				this.iTempWinningTeam = iTempWinningTeam;
				owner = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						if (owner.ifnSectionEndState != 0 || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(owner.LocalSettingsScript, null)) {
							Yield(1, null);
							return false;
						}
						owner.ifnSectionEndState = 1;
						owner.AudioSource3.clip = owner.SCAlarmOdd;
						// Random.Range with float bounds picks a pitch between 0.7 and 1.3. The
						// value is mirrored into AudioSource3Pitch.
						owner.AudioSource3.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
						owner.AudioSource3Pitch = owner.AudioSource3.pitch;
						owner.AudioSource3.Play();
						return Yield(2, new WaitForSeconds(2f));
					}
					case 1: {
						return false;
					}
					case 2: {
						// The team code is boxed and compared through runtime equality with
						// sPlayer1Team. If they are equal, this peer hears "secured"; otherwise it
						// hears "lost".
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object) iTempWinningTeam, Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Team"))) owner.AudioSource3.clip = owner.SCSectionSecured; else owner.AudioSource3.clip = owner.SCSectionLost;
						owner.AudioSource3.pitch = 1f;
						owner.AudioSource3Pitch = owner.AudioSource3.pitch;
						owner.AudioSource3.Play();
						return Yield(3, new WaitForSeconds(3f));
					}
					case 3: {
						// A code below TheOffset, such as the TheOffset - 1 sent when the server
						// ends the game, skips the next-section clip.
						if (!(checked(iTempWinningTeam - owner.TheOffset) < 0)) {
							owner.AudioSource3.clip = owner.SCNextSectionImminent;
							owner.AudioSource3.Play();
						}
						// The state jumps from 3 to 6. No case 4 or 5 exists.
						return Yield(6, new WaitForSeconds(4f));
					}
					case 6: {
						owner.ifnSectionEndState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed partial class RPCRequirePointSound1Coroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal int team;
		internal int point;
		internal ServerSettings owner;
		/// <summary>
		/// Stores iTBTeam and iTBPoint under the field names team and point, next to the owner.
		/// </summary>
		public RPCRequirePointSound1Coroutine(int iTBTeam, int iTBPoint, ServerSettings self_) {
			team = iTBTeam;
			point = iTBPoint;
			owner = self_;
		}
	}
}
