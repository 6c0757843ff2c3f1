/*
 * Runs timed, per-player coroutines for an sFPSWalker: debug keys, a health drain away from
 * checkpoints, ammo grants, same-team notices, the respawn window, ping monitoring and periodic
 * info sync. They are hand-written Boo generator state machines. Each MoveNext switches on _state:
 * the first call does the work and either ends or yields a WaitForSeconds, and the resumed state
 * finishes the job. Each routine has an integer lock on the walker that is 1 while it waits, so
 * starts made during a wait end at once. Many stored values carry TheOffset (or TheOffset2) and
 * are compared only after it is subtracted.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class sFPSWalker : MonoBehaviour
{
	/// <summary>
	/// Generator whose enumerator serves the suicide cue and the debug keys each time it is
	/// started; the walker's iFNDebugState is the lock shared by its instances.
	/// </summary>
	[Serializable]
	internal sealed class DebugKeysGenerator : GenericGenerator<WaitForSeconds>
	{
		public DebugKeysGenerator(sFPSWalker self_)
		{
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.DebugKeysGenerator.DebugKeysEnumerator(this.self);
		}

		internal sFPSWalker self;

		[Serializable]
		internal sealed class DebugKeysEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public DebugKeysEnumerator(sFPSWalker self_)
			{
				this.self = self_;
			}

			public override bool MoveNext()
			{
				// State 1 is finished; state 2 resumes after the one-second key 8 wait and joins
				// the shared tail below; state 3 resumes after the 0.25 s debounce and releases
				// the lock; any other state is the first call.
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					break;
				case 3:
					this.self.iFNDebugState = 0;
					this.Yield(1, null);
					return false;
				default:
					// Caches the position of the checkpoint transform whenever
					// ServerSettingsScript and that property are both set, before and regardless
					// of the lock.
					if (!RuntimeServices.EqualityOperator(this.self.ServerSettingsScript, null) && RuntimeServices.ToBool(RuntimeServices.GetProperty(this.self.ServerSettingsScript, "iCheck1Transform3")))
					{
						this.self.vTempSpawnPosition = (Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.self.ServerSettingsScript, "iCheck1Transform3"), "position");
					}
					// A suicide cue of 1 or more is served before the debug gate, only for the
					// owning, living player. The team value steps up by one and wraps: with
					// TheOffset 0, team 2 becomes 3, which exceeds 2 and is reset to 1, so the
					// value alternates between 1 and 2.
					if (this.self.networkView.isMine && this.self.bAlive && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(this.self.LocalSettingsScript, "iCueSuicide"), 1)))
					{
						this.self.sPlayer1Team = checked(this.self.sPlayer1Team + 1);
						if (checked(this.self.sPlayer1Team - this.self.TheOffset) > 2)
						{
							this.self.sPlayer1Team = checked(1 + this.self.TheOffset);
						}
						// Clearing the cue before the RPC keeps the next run from sending RPCKill
						// again; the six identical strings are the RPC arguments.
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "iCueSuicide", 0);
						this.self.networkView.RPC("RPCKill", RPCMode.All, new object[]
						{
							"killself431killself",
							"killself431killself",
							"killself431killself",
							"killself431killself",
							"killself431killself",
							"killself431killself"
						});
					}
					// The routine ends without taking the lock while another instance holds it,
					// while sPlayer1Debug minus TheOffset is below 431, while ShowGUI is 1, while
					// iShowChat is 2 or more after the offset, or within half a second of
					// iSinceChat.
					if (this.self.iFNDebugState != 0 || !RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.self.LocalSettingsScript, "sPlayer1Debug"), this.self.TheOffset), 431)) || this.self.ShowGUI == 1 || checked(this.self.iShowChat - this.self.TheOffset) >= 2 || this.self.iSinceChat < 0.5f)
					{
						this.Yield(1, null);
						return false;
					}
					// Taken here; every path below releases it, either directly or after a timed
					// resume.
					this.self.iFNDebugState = 1;
					// Key 0, only in the editor: forces team 2 when the team is at or below the
					// offset, then sends RPCKill for a living player or calls fnSpawn for a dead
					// one.
					if (Input.GetKeyDown("0") && Application.isEditor)
					{
						this.self.bDebugKeyPressed = true;
						if (checked(this.self.sPlayer1Team - this.self.TheOffset) <= 0)
						{
							this.self.sPlayer1Team = checked(2 + this.self.TheOffset);
						}
						if (this.self.bAlive)
						{
							this.self.networkView.RPC("RPCKill", RPCMode.All, new object[]
							{
								"killself431killself",
								"killself431killself",
								"killself431killself",
								"killself431killself",
								"killself431killself",
								"killself431killself"
							});
						}
						else
						{
							this.self.fnSpawn();
						}
					}
					// Key 7 asks ServerSettings to end the current section, with no receiver
					// required. Keys 7, 5 and 1 do not set bDebugKeyPressed, so on their own they
					// release the lock at the end of this call.
					if (Input.GetKeyDown("7"))
					{
						this.self.ServerSettings.SendMessage("ForceSectionEnd", SendMessageOptions.DontRequireReceiver);
					}
					if (Input.GetKeyDown("5") && Application.isEditor && this.self.LocalSettings)
					{
						this.self.LocalSettings.SendMessage("fnGenerateSectionVariant", SendMessageOptions.DontRequireReceiver);
					}
					// Key 1 cycles iWeaponDebugWeaponToggle through 1 to 4, wrapping 4 back to 1,
					// and writes the matching RPG/Scope pair, each plus TheOffset: 1 gives 0/0, 2
					// gives 1/1, 3 gives 2/1 and 4 gives 3/1.
					if (Input.GetKeyDown("1"))
					{
						this.self.iWeaponDebugWeaponToggle = checked(this.self.iWeaponDebugWeaponToggle + 1);
						if (this.self.iWeaponDebugWeaponToggle > 4)
						{
							this.self.iWeaponDebugWeaponToggle = 1;
						}
						if (this.self.iWeaponDebugWeaponToggle == 1)
						{
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1RPG", checked(0 + this.self.TheOffset));
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Scope", checked(0 + this.self.TheOffset));
						}
						else if (this.self.iWeaponDebugWeaponToggle == 2)
						{
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1RPG", checked(1 + this.self.TheOffset));
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Scope", checked(1 + this.self.TheOffset));
						}
						else if (this.self.iWeaponDebugWeaponToggle == 3)
						{
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1RPG", checked(2 + this.self.TheOffset));
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Scope", checked(1 + this.self.TheOffset));
						}
						else if (this.self.iWeaponDebugWeaponToggle == 4)
						{
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1RPG", checked(3 + this.self.TheOffset));
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Scope", checked(1 + this.self.TheOffset));
						}
					}
					// Key 8 lifts sPlayer1OnFire to at least TheOffset and adds 40: with offset 0
					// and a value of -5 it becomes 0 and then 40. It then waits one second and
					// resumes into the shared tail.
					if (Input.GetKeyDown("8"))
					{
						this.self.bDebugKeyPressed = true;
						if (this.self.sPlayer1OnFire < this.self.TheOffset)
						{
							this.self.sPlayer1OnFire = this.self.TheOffset;
						}
						this.self.sPlayer1OnFire = checked(this.self.sPlayer1OnFire + 40);
						if (Application.isEditor)
						{
							UnityEngine.Debug.Log("*****  OnFire triggered via: DEBUG '8' KEY");
						}
						return this.Yield(2, new WaitForSeconds(1f));
					}
					break;
				}
				// Shared tail: after key 0 or 8 the flag is cleared and the lock is held 0.25 s
				// more, so a held key is not acted on every frame; otherwise the lock is released
				// now.
				if (this.self.bDebugKeyPressed)
				{
					this.self.bDebugKeyPressed = false;
					return this.Yield(3, new WaitForSeconds(0.25f));
				}
				this.self.iFNDebugState = 0;
				this.Yield(1, null);
				return false;
			}

			internal sFPSWalker self;
		}
	}

	/// <summary>
	/// Generator for the health drain applied while the owner is away from checkpoints;
	/// iTooFarFromCheckState is its lock.
	/// </summary>
	[Serializable]
	internal sealed class TooFarFromCheckGenerator : GenericGenerator<WaitForSeconds>
	{
		public TooFarFromCheckGenerator(sFPSWalker self_)
		{
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.TooFarFromCheckGenerator.TooFarFromCheckEnumerator(this.self);
		}

		internal sFPSWalker self;

		[Serializable]
		internal sealed class TooFarFromCheckEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public TooFarFromCheckEnumerator(sFPSWalker self_)
			{
				this.self = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.self.iTooFarFromCheckState = 0;
					this.Yield(1, null);
					return false;
				}
				// Only the owner runs the check, and only one instance at a time; any other start
				// ends at once.
				if (this.self.iTooFarFromCheckState != 0 || !this.self.bIAmOwner)
				{
					this.Yield(1, null);
					return false;
				}
				this.self.iTooFarFromCheckState = 1;
				// While iTooFarAwayFromCheckpoints exceeds TheOffset and the player lives, each
				// run takes 20 health and sets iSinceHit to the offset. Health is compared against
				// TheOffset2: with TheOffset2 0, a player at 30 drops to 10, then on the next run
				// to -10, and RPCKill is sent.
				if (this.self.iTooFarAwayFromCheckpoints > this.self.TheOffset && this.self.bAlive)
				{
					this.self.sPlayer1Health = this.self.sPlayer1Health - 20;
					this.self.iSinceHit = this.self.TheOffset;
					if (this.self.sPlayer1Health - this.self.TheOffset2 <= 0)
					{
						// bAlive is cleared locally before the RPC, so later runs skip the drain.
						this.self.bAlive = false;
						this.self.networkView.RPC("RPCKill", RPCMode.All, new object[]
						{
							"toofarcheck431toofar",
							"nullnull431null",
							"toofarcheck431toofar",
							"toofarcheck431toofar",
							"toofarcheck431toofar",
							"toofarcheck431toofar"
						});
					}
				}
				else
				{
					// Otherwise the point error counter is reset.
					this.self.iTooFarFromPointError = 0;
				}
				// Both branches hold the lock for 3 s, so the drain is applied at most once every
				// three seconds.
				return this.Yield(2, new WaitForSeconds(3f));
			}

			internal sFPSWalker self;
		}
	}

	/// <summary>
	/// Generator that hands an ammo amount to the weapon hierarchy, rate-limited by iGiveAmmoState.
	/// </summary>
	[Serializable]
	internal sealed class GiveAmmoGenerator : GenericGenerator<WaitForSeconds>
	{
		public GiveAmmoGenerator(int iAmmo, sFPSWalker self_)
		{
			this.iAmmo = iAmmo;
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.GiveAmmoGenerator.GiveAmmoEnumerator(this.iAmmo, this.self);
		}

		internal int iAmmo;

		internal sFPSWalker self;

		[Serializable]
		internal sealed class GiveAmmoEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public GiveAmmoEnumerator(int iAmmo, sFPSWalker self_)
			{
				this.iAmmo = iAmmo;
				this.self = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.self.iGiveAmmoState = 0;
					this.Yield(1, null);
					return false;
				}
				if (this.self.networkView.isMine && this.self.iGiveAmmoState == 0)
				{
					// The amount arrives shifted by TheOffset: with offset 100, an argument of 130
					// means 30 rounds. Only 1 to 199 is accepted; other amounts, or a non-owner,
					// end without taking the lock.
					this.self.iTempAmmo = checked(this.iAmmo - this.self.TheOffset);
					if (this.self.iTempAmmo > 0 && this.self.iTempAmmo < 200)
					{
						this.self.iGiveAmmoState = 1;
						// Each component under WeaponGameObject that has ApplyAddAmmo receives the
						// amount; grants arriving in the next two seconds are discarded.
						this.self.WeaponGameObject.BroadcastMessage("ApplyAddAmmo", this.self.iTempAmmo, SendMessageOptions.DontRequireReceiver);
						return this.Yield(2, new WaitForSeconds(2f));
					}
				}
				this.Yield(1, null);
				return false;
			}

			internal int iAmmo;

			internal sFPSWalker self;
		}
	}

	/// <summary>
	/// Generator that sends sTTUniqueName to all peers through RPCSameTeam, at most once per second
	/// via ifnSameTeamTriggerState.
	/// </summary>
	[Serializable]
	internal sealed class SameTeamTriggerGenerator : GenericGenerator<WaitForSeconds>
	{
		public SameTeamTriggerGenerator(string sTTUniqueName, sFPSWalker self_)
		{
			this.sTTUniqueName = sTTUniqueName;
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.SameTeamTriggerGenerator.SameTeamTriggerEnumerator(this.sTTUniqueName, this.self);
		}

		internal string sTTUniqueName;

		internal sFPSWalker self;

		[Serializable]
		internal sealed class SameTeamTriggerEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public SameTeamTriggerEnumerator(string sTTUniqueName, sFPSWalker self_)
			{
				this.sTTUniqueName = sTTUniqueName;
				this.self = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.self.ifnSameTeamTriggerState = 0;
					this.Yield(1, null);
					return false;
				}
				// Calls made while the lock is held are not queued, so their names are never sent.
				if (this.self.ifnSameTeamTriggerState == 0)
				{
					this.self.ifnSameTeamTriggerState = 1;
					this.self.networkView.RPC("RPCSameTeam", RPCMode.All, new object[]
					{
						this.sTTUniqueName
					});
					return this.Yield(2, new WaitForSeconds(1f));
				}
				this.Yield(1, null);
				return false;
			}

			internal string sTTUniqueName;

			internal sFPSWalker self;
		}
	}

	/// <summary>
	/// Coroutine entry for the respawn window; its result is meant for StartCoroutine.
	/// </summary>
	public IEnumerator fnSpawnWindow() { return new SpawnWindowGenerator(this).GetEnumerator(); }

	/// <summary>
	/// Generator that waits out the respawn delay and then writes the chosen team, weapon and
	/// character back to the local settings along with the spawn-screen flags.
	/// </summary>
	[Serializable]
	internal sealed class SpawnWindowGenerator : GenericGenerator<WaitForSeconds>
	{
		public SpawnWindowGenerator(sFPSWalker self_)
		{
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.SpawnWindowGenerator.SpawnWindowEnumerator(this.self);
		}

		internal sFPSWalker self;

		[Serializable]
		internal sealed class SpawnWindowEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public SpawnWindowEnumerator(sFPSWalker self_)
			{
				this.self = self_;
			}

			public override bool MoveNext()
			{
				// States 2, 3 and 4 are the three possible waits, and all of them resume into the
				// same completion code below.
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
				case 3:
				case 4:
					break;
				default:
					if (this.self.iSpawnWindowState != 0)
					{
						this.Yield(1, null);
						return false;
					}
					this.self.iSpawnWindowState = 1;
					// iSinceSpawn is set just above the offset both when the wait starts and when
					// it ends.
					this.self.iSinceSpawn = this.self.TheOffset + 0.01f;
					// Without server settings the delay is 7 s.
					if (!RuntimeServices.ToBool(this.self.ServerSettingsScript))
					{
						return this.Yield(4, new WaitForSeconds(7f));
					}
					// The last-call values are read from the server settings and unshifted. When
					// the last call is not active (not 1 after subtraction) the delay is 7 s.
					// While it is active the delay is 14 s, unless the favoured team after
					// subtraction equals sPlayer1Team and is 0.
					object obj = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.self.ServerSettingsScript, "iInLastCall"), this.self.TheOffset);
					object favor = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.self.ServerSettingsScript, "iLastCallTeamFavor"), this.self.TheOffset);
					if (!RuntimeServices.EqualityOperator(obj, 1) || (RuntimeServices.EqualityOperator(favor, this.self.sPlayer1Team) && RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.self.ServerSettingsScript, "iLastCallTeamFavor"), this.self.TheOffset), 0)))
					{
						return this.Yield(3, new WaitForSeconds(7f));
					}
					return this.Yield(2, new WaitForSeconds(14f));
				}
				// The lock is released before the write-back, so a new window can start on the
				// next call.
				this.self.iSpawnWindowState = 0;
				this.self.iSinceSpawn = this.self.TheOffset + 0.01f;
				RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Team", this.self.sPlayer1Team);
				RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Weapon", this.self.sPlayer1Weapon);
				RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Char", this.self.sPlayer1Char);
				// iAccept is reset to the offset, which is zero once unshifted, and iShowSpawn is
				// set to 1 plus the offset.
				RuntimeServices.SetProperty(this.self.LocalSettingsScript, "iAccept", this.self.TheOffset);
				RuntimeServices.SetProperty(this.self.LocalSettingsScript, "iShowSpawn", checked(1 + this.self.TheOffset));
				this.Yield(1, null);
				return false;
			}

			internal sFPSWalker self;
		}
	}

	/// <summary>
	/// Coroutine entry for one ping check; fnSyncInfo starts it after each sync.
	/// </summary>
	public IEnumerator fnCheckForHighPing() { return new CheckForHighPingGenerator(this).GetEnumerator(); }

	/// <summary>
	/// Generator that samples sPlayer1Ping once every ifnCheckPingWait seconds and adds up time
	/// spent at high ping. When a total reaches 60 it posts a tip or queues a disconnect.
	/// </summary>
	[Serializable]
	internal sealed class CheckForHighPingGenerator : GenericGenerator<WaitForSeconds>
	{
		public CheckForHighPingGenerator(sFPSWalker self_)
		{
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.CheckForHighPingGenerator.CheckForHighPingEnumerator(this.self);
		}

		internal sFPSWalker self;

		[Serializable]
		internal sealed class CheckForHighPingEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public CheckForHighPingEnumerator(sFPSWalker self_)
			{
				this.self = self_;
			}

			public override bool MoveNext()
			{
				// State 2 resumes after the sampling wait; states 3 to 6 are back-off waits after
				// a message and only release the lock.
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					break;
				case 3:
				case 4:
				case 5:
				case 6:
					this.self.fnCheckForHighPingState = 0;
					this.Yield(1, null);
					return false;
				default:
					if (this.self.fnCheckForHighPingState != 0)
					{
						this.Yield(1, null);
						return false;
					}
					this.self.fnCheckForHighPingState = 1;
					// The lock is held through the sampling wait, so at most one sample is
					// pending.
					return this.Yield(2, new WaitForSeconds(this.self.ifnCheckPingWait));
				}
				// Counters grow by the wait length. The high counter counts pings of 300 to 380 ms
				// and the very high counter pings of 420 ms or more. Both shrink at 280 ms or less
				// and are clamped at 0, and pings between these bands leave them unchanged. With a
				// 5 s wait and a steady 350 ms ping, the high counter reaches 60 after 12 samples.
				if (checked(this.self.sPlayer1Ping - this.self.TheOffset) >= 300 && checked(this.self.sPlayer1Ping - this.self.TheOffset) <= 380)
				{
					this.self.iHighPingcount = checked(this.self.iHighPingcount + this.self.ifnCheckPingWait);
				}
				else if (checked(this.self.sPlayer1Ping - this.self.TheOffset) <= 280)
				{
					this.self.iHighPingcount = checked(this.self.iHighPingcount - this.self.ifnCheckPingWait);
				}
				if (this.self.iHighPingcount < 0)
				{
					this.self.iHighPingcount = 0;
				}
				if (checked(this.self.sPlayer1Ping - this.self.TheOffset) >= 420)
				{
					this.self.iVeryHighPingcount = checked(this.self.iVeryHighPingcount + this.self.ifnCheckPingWait);
				}
				else if (checked(this.self.sPlayer1Ping - this.self.TheOffset) <= 280)
				{
					this.self.iVeryHighPingcount = checked(this.self.iVeryHighPingcount - this.self.ifnCheckPingWait);
				}
				if (this.self.iVeryHighPingcount < 0)
				{
					this.self.iVeryHighPingcount = 0;
				}
				// The client strike count is cleared only once ping is 220 ms or less.
				if (checked(this.self.sPlayer1Ping - this.self.TheOffset) <= 220)
				{
					this.self.iHighPingTimeOut = 0;
				}
				// 0 means no message this pass, 1 a high-ping tip and 2 a very-high-ping tip. Very
				// high is checked first, and both are skipped while bAchieveTip is true.
				this.self.bSentHighPingMessage = 0;
				if (this.self.iVeryHighPingcount >= 60 && !RuntimeServices.ToBool(RuntimeServices.GetProperty(this.self.LocalSettingsScript, "bAchieveTip")))
				{
					this.self.bSentHighPingMessage = 2;
					if (this.self.bIAmServer)
					{
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "bTipWarning", true);
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTip", "NOTICE: Your server latency is EXTREMELY high. Check your internet connection or you may cause other players to time out from this game.");
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTipColor", "yellow");
					}
					else
					{
						// Clients get one strike per very-high message. On the third strike both
						// counters reset, the joined server name is recorded unless it is the
						// string null, a message is buffered and a disconnect is cued.
						this.self.iHighPingTimeOut = checked(this.self.iHighPingTimeOut + 1);
						if (this.self.iHighPingTimeOut >= 3)
						{
							this.self.iHighPingTimeOut = 0;
							this.self.iVeryHighPingcount = 0;
							if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.self.LocalSettingsScript, "sJoinedServerName"), "null"))
							{
								RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTimedOutServerName", RuntimeServices.GetProperty(this.self.LocalSettingsScript, "sJoinedServerName"));
							}
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "SMSGBufferedMessage", "You have been disconnected from the server due to high ping. Check your internet connection or try joining another game.");
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "bCueDisconnect", true);
						}
						else
						{
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "bTipWarning", true);
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTip", "NOTICE: Your game latency is EXTREMELY high. Try joining another server or you will time out.");
							RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTipColor", "yellow");
						}
					}
				}
				else if (this.self.iHighPingcount >= 60 && !RuntimeServices.ToBool(RuntimeServices.GetProperty(this.self.LocalSettingsScript, "bAchieveTip")))
				{
					this.self.bSentHighPingMessage = 1;
					// iTotalHighPingSent selects the back-off length below.
					this.self.iTotalHighPingSent = checked(this.self.iTotalHighPingSent + 1);
					if (this.self.bIAmServer)
					{
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "bTipWarning", true);
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTip", "SERVER NOTICE: Your server latency is quite high. Make sure you are NOT downloading any files while hosting a game.");
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTipColor", "yellow");
					}
					else
					{
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "bTipWarning", true);
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTip", "NOTICE: Your game latency quite high. Joining another game server may provide you with better performance.");
						RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sTipColor", "yellow");
					}
				}
				// After any message: count a tip, restart the tip timer, play HighPingSound on
				// ServerSettings and zero both counters, so the next message needs a fresh total
				// of 60.
				if (this.self.bSentHighPingMessage >= 1 && !RuntimeServices.ToBool(RuntimeServices.GetProperty(this.self.LocalSettingsScript, "bAchieveTip")))
				{
					this.self.iTipsShow = checked(this.self.iTipsShow + 1);
					this.self.iSinceTip = 0.001f;
					this.self.ServerSettings.SendMessage("HighPingSound");
					this.self.iHighPingcount = 0;
					this.self.iVeryHighPingcount = 0;
					// Back-off before the lock is released: high-ping tips wait 3 minutes, or 10
					// minutes once more than five have been sent; very-high messages wait 60 s on
					// a server and 10 s on a client.
					if (this.self.bSentHighPingMessage == 1)
					{
						if (this.self.iTotalHighPingSent > 5)
						{
							return this.Yield(4, new WaitForSeconds(60 * 10));
						}
						return this.Yield(3, new WaitForSeconds(60 * 3));
					}
					if (this.self.bIAmServer)
					{
						return this.Yield(6, new WaitForSeconds(60f));
					}
					return this.Yield(5, new WaitForSeconds(10f));
				}
				this.self.fnCheckForHighPingState = 0;
				this.Yield(1, null);
				return false;
			}

			internal sFPSWalker self;
		}
	}

	/// <summary>
	/// Coroutine entry for the periodic sync of the player's name and ping.
	/// </summary>
	public IEnumerator fnSyncInfo() { return new SyncInfoGenerator(this).GetEnumerator(); }

	/// <summary>
	/// Generator that publishes the secondary name and, a second later, refreshes the ping, sends
	/// player info and starts a ping check; iSyncInfo is its lock.
	/// </summary>
	[Serializable]
	internal sealed class SyncInfoGenerator : GenericGenerator<WaitForSeconds>
	{
		public SyncInfoGenerator(sFPSWalker self_)
		{
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.SyncInfoGenerator.SyncInfoEnumerator(this.self);
		}

		internal sFPSWalker self;

		[Serializable]
		internal sealed class SyncInfoEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public SyncInfoEnumerator(sFPSWalker self_)
			{
				this.self = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.self.iSyncInfo = 0;
					// Runs after the one-second wait. Ping is the average to the first connection,
					// capped at 3000 ms and then shifted by TheOffset, and a server with server
					// settings also copies it there. With no connections the old value stays.
					if (UnityScript.Lang.Extensions.get_length(Network.connections) > 0)
					{
						this.self.sPlayer1Ping = Network.GetAveragePing(Network.connections[0]);
						if (this.self.sPlayer1Ping > 3000)
						{
							this.self.sPlayer1Ping = 3000;
						}
						this.self.sPlayer1Ping = checked(this.self.sPlayer1Ping + this.self.TheOffset);
						if (RuntimeServices.ToBool(this.self.ServerSettingsScript) && this.self.bIAmServer)
						{
							RuntimeServices.SetProperty(this.self.ServerSettingsScript, "sPlayer1Ping", this.self.sPlayer1Ping);
						}
					}
					// A ping check is started on every sync; its own lock makes extra starts end
					// at once while a check is pending.
					this.self.fnSendActualThePlayerInfo();
					this.self.StartCoroutine_Auto(this.self.fnCheckForHighPing());
					this.Yield(1, null);
					return false;
				}
				if (this.self.iSyncInfo != 0)
				{
					this.Yield(1, null);
					return false;
				}
				// An empty sPlayer1Name2 becomes player_, the name, an underscore and four digits.
				// Unity's integer Random.Range excludes its upper bound, so each digit is 0 to 8.
				// A result containing 666 or 13 is redrawn up to three times, and the last draw is
				// kept whatever it contains.
				if (this.self.sPlayer1Name2 == string.Empty)
				{
					this.self.sPlayer1Name2 = "player_" + this.self.sPlayer1Name + "_" + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
					if (this.self.sPlayer1Name2.Contains("666") || this.self.sPlayer1Name2.Contains("13"))
					{
						this.self.sPlayer1Name2 = "player_" + this.self.sPlayer1Name + "_" + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
					}
					if (this.self.sPlayer1Name2.Contains("666") || this.self.sPlayer1Name2.Contains("13"))
					{
						this.self.sPlayer1Name2 = "player_" + this.self.sPlayer1Name + "_" + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
					}
					if (this.self.sPlayer1Name2.Contains("666") || this.self.sPlayer1Name2.Contains("13"))
					{
						this.self.sPlayer1Name2 = "player_" + this.self.sPlayer1Name + "_" + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
					}
				}
				// Published on every run, whether new or not, before the lock is taken and the
				// one-second wait begins.
				RuntimeServices.SetProperty(this.self.LocalSettingsScript, "sPlayer1Name2", this.self.sPlayer1Name2);
				this.self.iSyncInfo = 1;
				return this.Yield(2, new WaitForSeconds(1f));
			}

			internal sFPSWalker self;
		}
	}
}
