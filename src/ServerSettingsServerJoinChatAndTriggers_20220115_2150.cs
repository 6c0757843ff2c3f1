using UnityEngine;
using System.Collections;

public partial class ServerSettings : MonoBehaviour {
	public IEnumerator fnCheckpointLogicBuffer() {
		return new ServerSettings.CheckpointLogicBufferCoroutine(this).GetEnumerator();
	}

	public IEnumerator fnFreshBlood() {
		return new ServerSettings.FreshBloodCoroutine(this).GetEnumerator();
	}

	public IEnumerator fnCheckForChatTriggers(string sChatLine3) {
		return new ServerSettings.CheckForChatTriggersCoroutine(sChatLine3, this).GetEnumerator();
	}

	[RPC]
	public IEnumerator fnSectionEndSounds(int iTempWinningTeam) {
		return new ServerSettings.SectionEndSoundsCoroutine(iTempWinningTeam, this).GetEnumerator();
	}

	internal sealed partial class SectionEndCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// iSectionEnd works as a reentry guard. A second call while a section end
						// is still running finishes at once, and the flag is only cleared in the
						// last step.
						if (aao.iSectionEnd != 0) {
							Yield(1, null);
							return false;
						}
						aao.iSectionEnd = 1;
						aao.fnLastCallTimeTweak();
						// iSinceLastCall is set back to this small nonzero value at every step of
						// the sequence, not just once. Removing any one of these resets changes
						// the timing of whatever reads it in between.
						aao.iSinceLastCall = 0.0001f;
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(aao.LocalSettingsScript)) {
							aao.bSwitchingSections = true;
							Boo.Lang.Runtime.RuntimeServices.SetProperty(aao.LocalSettingsScript, "bSwitchingSections", (object) aao.bSwitchingSections);
						}
						// The checkpoint buffer is pulsed here and again at the end of the
						// sequence, so checkpoint logic is held off both as the section closes and
						// as the new one opens.
						aao.StartCoroutine_Auto(aao.fnResetCheckpoint());
						return Yield(2, new WaitForSeconds(1f));
					}
					case 1: {
						return false;
					}
					case 2: {
						// aan is the result code, offset by TheOffset: 0 means no team captured, 1
						// means blue, 2 means red. Any other value skips the announcement and the
						// win count but still moves to the next section.
						if (aan == checked(0 + aao.TheOffset)) {
							aao.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** SECTION CAPTURE FAILED", -1, -1});
							aao.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {aan});
						} else if (aan == checked(1 + aao.TheOffset)) {
							aao.iTeam1Wins = checked(aao.iTeam1Wins + 1);
							aao.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** BLUE TEAM HAS CAPTURED ALL OF THE CHECKPOINTS", -1, -1});
							aao.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {aan});
						} else if (aan == checked(2 + aao.TheOffset)) {
							aao.iTeam2Wins = checked(aao.iTeam2Wins + 1);
							aao.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** RED TEAM HAS CAPTURED ALL OF THE CHECKPOINTS", -1, -1});
							aao.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {aan});
						}
						aao.iLastCallMusicState = 0;
						aao.networkView.RPC("RPCChat", RPCMode.All, new object[] {"*** NEXT SECTION IS ABOUT TO BEGIN", -1, -1});
						aao.iSinceLastCall = 0.0001f;
						// The waits add up to 10, 6, 1, 5 and then 10 seconds. The rewind happens
						// 10 seconds after the result, the next section is chosen 17 seconds after
						// the rewind, and the guard clears another 10 seconds later.
						return Yield(3, new WaitForSeconds(10f));
					}
					case 3: {
						aao.networkView.RPC("RPCRewind", RPCMode.All, new object[] {});
						aao.iSinceLastCall = 0.0001f;
						return Yield(4, new WaitForSeconds(6f));
					}
					case 4: {
						aao.iSinceLastCall = 0.0001f;
						return Yield(5, new WaitForSeconds(1f));
					}
					case 5: {
						aao.iSinceLastCall = 0.0001f;
						return Yield(6, new WaitForSeconds(5f));
					}
					case 6: {
						aao.bCueRPCSpawn = true;
						// Only the owner of the network view picks the next section and broadcasts
						// it. Other peers wait for RPCSectionUpdate, so they all get one value
						// instead of each working out its own.
						if (aao.networkView.isMine) {
							aao.iSectionTempX = aao.iSection;
							// A direction at or below 1 plus TheOffset steps the section number
							// up, and anything higher steps it down. Each bound turns the
							// direction around instead of clamping at the edge.
							if (!(checked(aao.iSectionDirection - aao.TheOffset) > 1)) {
								aao.iSectionTempX = checked(aao.iSectionTempX + 1);
								// With iMaxSections of 5, going up from section 5 gives 6, which
								// is pulled back to 4 and flips the direction to downward, so the
								// last section is not replayed twice in a row.
								if (aao.iSectionTempX > aao.iMaxSections) {
									aao.iSectionTempX = checked(aao.iMaxSections - 1);
									aao.iSectionDirection = checked(2 + aao.TheOffset);
									if (aao.LocalSettings) aao.LocalSettings.SendMessage("fnGenerateSectionVariant", SendMessageOptions.DontRequireReceiver);
								}
							} else {
								aao.iSectionTempX = checked(aao.iSectionTempX - 1);
								// Going down past the first section, that is below 1 plus
								// TheOffset, jumps to 2 plus TheOffset and flips back to upward.
								// With TheOffset 0, section 1 is followed by section 2.
								if (aao.iSectionTempX < checked(1 + aao.TheOffset)) {
									aao.iSectionTempX = checked(2 + aao.TheOffset);
									aao.iSectionDirection = checked(1 + aao.TheOffset);
									if (aao.LocalSettings) aao.LocalSettings.SendMessage("fnGenerateSectionVariant", SendMessageOptions.DontRequireReceiver);
								}
							}
							aao.networkView.RPC("RPCSectionUpdate", RPCMode.All, new object[] {aao.iSectionTempX});
						}
						aao.ifnRewindState = 0;
						aao.iSinceLastCall = 0.0001f;
						aao.iLastCallMusicState = 0;
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(aao.LocalSettingsScript)) {
							Boo.Lang.Runtime.RuntimeServices.SetProperty(aao.LocalSettingsScript, "TotalActiveParticles", (object) 0);
							Boo.Lang.Runtime.RuntimeServices.SetProperty(aao.LocalSettingsScript, "ActiveFirePrefabs", (object) 0);
						}
						return Yield(7, new WaitForSeconds(10f));
					}
					case 7: {
						aao.StartCoroutine_Auto(aao.fnResetCheckpoint());
						// Clearing the flag here is the only way the next section end can start,
						// so any new early return must still reach this line.
						aao.iSectionEnd = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}

	[System.Serializable]
	internal sealed class CheckpointLogicBufferCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings self;
		public CheckpointLogicBufferCoroutine(ServerSettings self_) {
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new CheckpointLogicBufferCoroutine.Enumerator(self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings self;
			public Enumerator(ServerSettings self_) : base() {
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// For 0.25 seconds the buffer flag is 1. Other code can read it to ignore
						// checkpoint events that happen during a reset.
						self.iCheckpointLogicBuffer = 1;
						return Yield(2, new WaitForSeconds(0.25f));
					}
					case 1: {
						return false;
					}
					case 2: {
						self.iCheckpointLogicBuffer = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class ServerDisconnectCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings self;
		public ServerDisconnectCoroutine(ServerSettings self_) {
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new ServerDisconnectCoroutine.Enumerator(self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings self;
			public Enumerator(ServerSettings self_) : base() {
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// Only the server runs the countdown. On a client this generator ends at
						// once and sends nothing.
						if (!self.bIAmServer) {
							Yield(1, null);
							return false;
						}
						// Passing TheOffset minus 1 makes the result code negative. The sound
						// routine treats a negative code as a game end, so the "next section
						// imminent" clip is skipped.
						self.networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] {checked(self.TheOffset - 1)});
						// The host-name notice is skipped when bDontShowLostSyncMessage is set,
						// but the sound and the countdown still run.
						if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(self.LocalSettingsScript, "bDontShowLostSyncMessage"))) self.networkView.RPC("RPCChat", RPCMode.All, new object[] {Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object) "** THIS GAME IS BEING ENDED BY THE SERVER OWNER: ", Boo.Lang.Runtime.RuntimeServices.GetProperty(self.LocalSettingsScript, "sPlayer1Name")), -1, -1});
						return Yield(2, new WaitForSeconds(1f));
					}
					case 1: {
						return false;
					}
					case 2: {
						// Announcements come only at 9, 6 and 3 seconds, with 1 second waits
						// between them. The text is fixed, so changing any wait makes the numbers
						// shown wrong.
						self.networkView.RPC("RPCChat", RPCMode.All, new object[] {">> -- GAME ENDS IN: 9 SECONDS", -1, -1});
						self.networkView.RPC("RPCQuickSound", RPCMode.All, new object[] {1});
						return Yield(3, new WaitForSeconds(1f));
					}
					case 3: {
						return Yield(4, new WaitForSeconds(1f));
					}
					case 4: {
						return Yield(5, new WaitForSeconds(1f));
					}
					case 5: {
						self.networkView.RPC("RPCChat", RPCMode.All, new object[] {">> -- GAME ENDS IN: 6 SECONDS", -1, -1});
						self.networkView.RPC("RPCQuickSound", RPCMode.All, new object[] {1});
						return Yield(6, new WaitForSeconds(1f));
					}
					case 6: {
						return Yield(7, new WaitForSeconds(1f));
					}
					case 7: {
						return Yield(8, new WaitForSeconds(1f));
					}
					case 8: {
						self.networkView.RPC("RPCChat", RPCMode.All, new object[] {">> -- GAME ENDS IN: 3 SECONDS", -1, -1});
						self.networkView.RPC("RPCQuickSound", RPCMode.All, new object[] {1});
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
		internal ServerSettings self;
		public LostSyncCoroutine(string sTempName1a, ServerSettings self_) {
			this.sTempName1a = sTempName1a;
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new LostSyncCoroutine.Enumerator(sTempName1a, self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sTempName1a;
			internal ServerSettings self;
			public Enumerator(string sTempName1a, ServerSettings self_) : base() {
				this.sTempName1a = sTempName1a;
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// LostSyncState limits lost-connection notices to one every 10 seconds.
						// Calls during that window are dropped, not queued.
						if (self.LostSyncState != 0) {
							Yield(1, null);
							return false;
						}
						self.LostSyncState = 1;
						// The same player name twice in a row is never announced again, even after
						// the 10 second window. Only a different name resets this.
						if (self.sTempName1LastA != sTempName1a) {
							self.sTempName1LastA = sTempName1a;
							// Both branches send the same arguments, so an empty country is sent
							// as is. sTempCountry is cleared after use, so a country is not
							// carried over to the next name.
							if (self.sTempCountry != string.Empty) self.networkView.RPC("RPCLostSync", RPCMode.All, new object[] {sTempName1a, self.sTempCountry}); else self.networkView.RPC("RPCLostSync", RPCMode.All, new object[] {sTempName1a, self.sTempCountry});
							self.sTempCountry = string.Empty;
						}
						return Yield(2, new WaitForSeconds(10f));
					}
					case 1: {
						return false;
					}
					case 2: {
						self.LostSyncState = 0;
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
		internal ServerSettings self;
		public LostSyncIdleCoroutine(string sTempName1b, ServerSettings self_) {
			this.sTempName1b = sTempName1b;
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new LostSyncIdleCoroutine.Enumerator(sTempName1b, self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sTempName1b;
			internal ServerSettings self;
			public Enumerator(string sTempName1b, ServerSettings self_) : base() {
				this.sTempName1b = sTempName1b;
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// This keeps a separate guard and a separate last-name field from the
						// lost-sync notice, so an idle notice and a lost-sync notice for the same
						// player do not block each other.
						if (self.LostSyncIdleState != 0) {
							Yield(1, null);
							return false;
						}
						self.LostSyncIdleState = 1;
						if (self.sTempName1LastB != sTempName1b) {
							self.sTempName1LastB = sTempName1b;
							if (self.sTempCountry != string.Empty) self.networkView.RPC("RPCLostSyncIdle", RPCMode.All, new object[] {sTempName1b, self.sTempCountry}); else self.networkView.RPC("RPCLostSyncIdle", RPCMode.All, new object[] {sTempName1b, self.sTempCountry});
							self.sTempCountry = string.Empty;
						}
						return Yield(2, new WaitForSeconds(10f));
					}
					case 1: {
						return false;
					}
					case 2: {
						self.LostSyncIdleState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class FreshBloodCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings self;
		public FreshBloodCoroutine(ServerSettings self_) {
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new FreshBloodCoroutine.Enumerator(self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings self;
			public Enumerator(ServerSettings self_) : base() {
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// The first call after bFirstTimeFreshBlood is set only clears the flag
						// and plays nothing. This skips the sound for that first join.
						if (self.iFreshBloodState != 0 || self.bFirstTimeFreshBlood) {
							self.bFirstTimeFreshBlood = false;
							Yield(1, null);
							return false;
						}
						self.iFreshBloodState = 1;
						self.iFreshBloodSoundCounter = checked(self.iFreshBloodSoundCounter + 1);
						// The counter cycles 1, 2, 1, 2, so the two sound variants take turns. It
						// starts from 0 or after any value above 2.
						if (self.iFreshBloodSoundCounter > 2) self.iFreshBloodSoundCounter = 1;
						self.networkView.RPC("RCPSoundFreshBlood", RPCMode.All, new object[] {self.iFreshBloodSoundCounter});
						return Yield(2, new WaitForSeconds(2f));
					}
					case 1: {
						return false;
					}
					case 2: {
						self.iFreshBloodState = 0;
						self.bFirstTimeFreshBlood = false;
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
		internal ServerSettings self;
		public RPCJoinedTeamCoroutine(string sTempPlayerName, ServerSettings self_) {
			this.sTempPlayerName = sTempPlayerName;
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new RPCJoinedTeamCoroutine.Enumerator(sTempPlayerName, self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sTempPlayerName;
			internal ServerSettings self;
			public Enumerator(string sTempPlayerName, ServerSettings self_) : base() {
				this.sTempPlayerName = sTempPlayerName;
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// Only the owner of the network view runs join handling. This keeps score
						// restores and welcomes from being sent once per peer.
						if (!self.networkView.isMine) {
							Yield(1, null);
							return false;
						}
						self.StartCoroutine_Auto(self.fnFreshBlood());
						self.PlayerTeamReq = checked(self.PlayerTeamReq + 1);
						// PlayerTeamReq cycles 1, 2, 1, 2 for each join, which spreads new players
						// across the two teams in turn.
						if (self.PlayerTeamReq > 2) self.PlayerTeamReq = 1;
						// The 3 second wait gives the joining player time to be set up before
						// score and welcome RPCs reach them.
						return Yield(2, new WaitForSeconds(3f));
					}
					case 1: {
						return false;
					}
					case 2: {
						if (Application.isEditor) UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("JoinedTeam: aSNameBackup.length: ", self.aSNameBackup.length));
						// The backup arrays are indexed in parallel. iBackCounter1 starts at -1
						// and is raised before the compare, so the first name matches index 0. The
						// points, kills and deaths arrays must be at least as long as the name
						// array.
						if (!(self.aSNameBackup.length < 1)) {
							self.iBackCounter1 = -1;
							IEnumerator nameEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self.aSNameBackup);
							while (nameEnumerator.MoveNext()) {
								string sBackupName = (string) Boo.Lang.Runtime.RuntimeServices.Coerce(nameEnumerator.Current, typeof(string));
								self.iBackCounter1 = checked(self.iBackCounter1 + 1);
								// Every entry that matches sends its own RPCOldScore, so a name
								// stored twice restores twice. The compare is case-sensitive,
								// unlike the host check below.
								if (sBackupName == sTempPlayerName) {
									if (Application.isEditor) UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("JoinedTeam: found: ", sTempPlayerName), " in aSNameBackup"));
									self.networkView.RPC("RPCOldScore", RPCMode.All, new object[] {sTempPlayerName, self.aPointsBackup[self.iBackCounter1], self.aKillsBackup[self.iBackCounter1], self.aDeathsBackup[self.iBackCounter1]});
								}
							}
						}
						// The compare is case-insensitive. When the joiner has the host's name and
						// iMaxPlayersTemp is under 10, the welcome gets an extra line about
						// unlocking more player modes.
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object) sTempPlayerName.ToLower(), Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(self.LocalSettingsScript, "sPlayer1Name"), "ToLower", new object[] {})) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(self.LocalSettingsScript, "iMaxPlayersTemp"), (object) 10))) {
							self.fnGenerateServerMessage(false);
							self.sServerMessage1 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sServerMessage1, " Continue hosting games on a reliable Internet connection to unlock 6, 8 and 10 player modes.");
							self.networkView.RPC("RPCServerInfo", RPCMode.All, new object[] {sTempPlayerName, self.sServerMessage1, self.sServerMessage2});
						} else {
							self.fnGenerateServerMessage(true);
							self.networkView.RPC("RPCServerInfo", RPCMode.All, new object[] {sTempPlayerName, self.sServerMessage1, self.sServerMessage2});
						}
						// A join means the server is no longer empty, so the
						// empty-dedicated-server counter goes back to 0.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(self.LocalSettingsScript)) Boo.Lang.Runtime.RuntimeServices.SetProperty(self.LocalSettingsScript, "iFDedicatedEmptyServer", (object) 0);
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
		internal ServerSettings self;
		public CheckForChatTriggersCoroutine(string sChatLine3, ServerSettings self_) {
			this.sChatLine3 = sChatLine3;
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new CheckForChatTriggersCoroutine.Enumerator(sChatLine3, self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string sChatLine3;
			internal ServerSettings self;
			public Enumerator(string sChatLine3, ServerSettings self_) : base() {
				this.sChatLine3 = sChatLine3;
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// One chat trigger reply at a time. While a cooldown runs, new chat lines
						// are not checked at all, and bFoundChatTrigger keeps its last value.
						if (self.ifnCheckChatTriggersState != 0) {
							Yield(1, null);
							return false;
						}
						self.ifnCheckChatTriggersState = 1;
						self.bFoundChatTrigger = false;
						if (Application.isEditor) UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("fnCheckForChatTriggers: ", sChatLine3));
						// The leading space means a keyword only matches after a space, so a line
						// that starts with "hack" does not trigger. A hack match returns before
						// the cheat check, so one line gets one reply at most.
						if (sChatLine3.Contains(" hack") || sChatLine3.Contains(" hax")) {
							self.bFoundChatTrigger = true;
							self.networkView.RPC("RPCChat", RPCMode.All, new object[] {"  -- SERVER MESSAGE: hacking is not possible in this game. If you find a bug or a glitch, report it using the HELP & INFO button in the main menu.", -1, -1});
							return Yield(2, new WaitForSeconds(40f));
						}
						if (sChatLine3.Contains(" cheat") || sChatLine3.Contains(" cheating")) {
							self.bFoundChatTrigger = true;
							self.networkView.RPC("RPCChat", RPCMode.All, new object[] {"  -- SERVER MESSAGE: cheating is not possible in this game. If you find a bug or a glitch, report it using the HELP & INFO button in the main menu.", -1, -1});
							return Yield(3, new WaitForSeconds(40f));
						}
						// The host info needs both a request word and a target word, for example "
						// who" together with " host". This reply has a 20 second cooldown instead
						// of 40.
						if (sChatLine3.Contains(" who") || sChatLine3.Contains(" report") || sChatLine3.Contains(" display") || sChatLine3.Contains(" show") || sChatLine3.Contains(" info")) if (sChatLine3.Contains(" owner") || sChatLine3.Contains(" host") || sChatLine3.Contains(" server")) {
							self.bFoundChatTrigger = true;
							self.fnGenerateServerMessage(false);
							self.networkView.RPC("RPCChat", RPCMode.All, new object[] {self.sServerMessage1, -1, -1});
							return Yield(4, new WaitForSeconds(20f));
						}
						// When no trigger matched, the guard is cleared at once so the next line
						// can be checked.
						self.ifnCheckChatTriggersState = 0;
						Yield(1, null);
						return false;
					}
					case 1: {
						return false;
					}
					case 2:
					case 3:
					case 4: {
						self.ifnCheckChatTriggersState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class IJoinedGameCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal ServerSettings self;
		public IJoinedGameCoroutine(ServerSettings self_) {
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new IJoinedGameCoroutine.Enumerator(self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings self;
			public Enumerator(ServerSettings self_) : base() {
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// ifnIJoinedGame keeps the two join clips from overlapping when this is
						// started twice. The guard clears 6 seconds after the 2 second delay.
						if (self.ifnIJoinedGame != 0) {
							Yield(1, null);
							return false;
						}
						self.ifnIJoinedGame = 1;
						return Yield(2, new WaitForSeconds(2f));
					}
					case 1: {
						return false;
					}
					case 2: {
						self.AudioSource2.pitch = 1f;
						self.AudioSource2Pitch = self.AudioSource2.pitch;
						self.AudioSource2.clip = self.SCNewObjective;
						self.AudioSource2.Play();
						return Yield(3, new WaitForSeconds(3f));
					}
					case 3: {
						self.AudioSource2.clip = self.SCProceedToNextPoint;
						self.AudioSource2.Play();
						return Yield(4, new WaitForSeconds(3f));
					}
					case 4: {
						self.ifnIJoinedGame = 0;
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
		internal ServerSettings self;
		public SectionEndSoundsCoroutine(int iTempWinningTeam, ServerSettings self_) {
			this.iTempWinningTeam = iTempWinningTeam;
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() {
			return new SectionEndSoundsCoroutine.Enumerator(iTempWinningTeam, self);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal int iTempWinningTeam;
			internal ServerSettings self;
			public Enumerator(int iTempWinningTeam, ServerSettings self_) : base() {
				this.iTempWinningTeam = iTempWinningTeam;
				self = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					default: {
						// Nothing plays without LocalSettingsScript, because the winner is
						// compared to the local player's sPlayer1Team.
						if (self.ifnSectionEndState != 0 || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(self.LocalSettingsScript, null)) {
							Yield(1, null);
							return false;
						}
						self.ifnSectionEndState = 1;
						self.AudioSource3.clip = self.SCAlarmOdd;
						// A random pitch between 0.7 and 1.3 varies the alarm. The stored pitch
						// copy is set again to 1 before the outcome clip plays.
						self.AudioSource3.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
						self.AudioSource3Pitch = self.AudioSource3.pitch;
						self.AudioSource3.Play();
						return Yield(2, new WaitForSeconds(2f));
					}
					case 1: {
						return false;
					}
					case 2: {
						// The result code is compared directly to the local team value. A negative
						// game-end code matches no team, so it plays the lost clip.
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object) iTempWinningTeam, Boo.Lang.Runtime.RuntimeServices.GetProperty(self.LocalSettingsScript, "sPlayer1Team"))) self.AudioSource3.clip = self.SCSectionSecured; else self.AudioSource3.clip = self.SCSectionLost;
						self.AudioSource3.pitch = 1f;
						self.AudioSource3Pitch = self.AudioSource3.pitch;
						self.AudioSource3.Play();
						return Yield(3, new WaitForSeconds(3f));
					}
					case 3: {
						// A result below TheOffset, meaning game end, skips the imminent clip. The
						// wait still runs before the guard clears.
						if (!(checked(iTempWinningTeam - self.TheOffset) < 0)) {
							self.AudioSource3.clip = self.SCNextSectionImminent;
							self.AudioSource3.Play();
						}
						return Yield(6, new WaitForSeconds(4f));
					}
					case 6: {
						self.ifnSectionEndState = 0;
						Yield(1, null);
						return false;
					}
				}
			}
		}
	}
	[System.Serializable]
	internal sealed partial class RPCRequirePointSound1Coroutine : Boo.Lang.GenericGenerator<WaitForSeconds> {
		internal int abt;
		internal int abu;
		internal ServerSettings abv;
		public RPCRequirePointSound1Coroutine(int iTBTeam, int iTBPoint, ServerSettings self_) {
			abt = iTBTeam;
			abu = iTBPoint;
			abv = self_;
		}
	}
}
