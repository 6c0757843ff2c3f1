public partial class LocalSettings : UnityEngine.MonoBehaviour
{
	internal sealed partial class NameCRCCheckCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			// Owner field and constructor completed as the sibling generators have them.
			internal LocalSettings self;
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			/// <summary>
			/// Runs one pass of the name check and then ends. iStatefnNameCRCCheck is set to 1
			/// while the pass runs and its 5-second wait lasts, so a second enumerator started in
			/// that time finds it non-zero and ends at once. The field lives on the shared
			/// LocalSettings, not on the enumerator, which is why overlapping runs can see each
			/// other.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.iStatefnNameCRCCheck = 0;
					break;
				default:
					// The guard is held at 1 until case 2 clears it. A new pass can therefore
					// begin only after the previous pass's 5-second wait has finished.
					if (self.iStatefnNameCRCCheck == 0)
					{
						self.iStatefnNameCRCCheck = 1;
						// The check is skipped when not logged in, when the name is empty or
						// starts with "player", and when no stored CRC exists (zero). Only a real,
						// logged-in name with a recorded checksum is compared.
						if (self.bLoggedIn && self.sPlayer1Name != string.Empty && !self.sPlayer1Name.StartsWith("player") && self.sPlayer1NameCRC != 0)
						{
							// The name is lowercased before hashing, so the stored checksum must
							// also have been taken over the lowercase name. A change of letter
							// case alone never causes a mismatch.
							self.sPlayer1NameCRCTemp = self.fnCRC(self.sPlayer1Name.ToLower());
							if (self.sPlayer1NameCRC != self.sPlayer1NameCRCTemp)
							{
								// The lock is stored relative to TheOffset. Other code in this
								// class tests a lock as iLocked - TheOffset >= 1, so TheOffset + 1
								// is the smallest value that reads as locked.
								self.iLocked = checked(self.TheOffset + 1);
								self.sLockedMessage = "Account memory error detected. Restart the game and try again.";
							}
						}
						return Yield(2, new UnityEngine.WaitForSeconds(5));
					}
					break;
				}
				// The end of every path that does not yield a wait. Moving to state 1 makes the
				// next MoveNext return false at once.
				Yield(1, null);
				return false;
			}
		}
		// Owner field, constructor and GetEnumerator completed as the sibling generators have them.
		internal LocalSettings self;
		public NameCRCCheckCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}
	/// <summary>
	/// Each pass starts the game's preloading once the loading clip has advanced far enough, or
	/// once enough passes have gone by, and only when iSanctionedURL matches. Passes repeat until
	/// bLoadingAudioPlaying is set.
	/// </summary>
	[System.Serializable]
	internal sealed class LoadingAudioCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// The LocalSettings whose fields this pass reads and writes. GetEnumerator passes it to
		/// each new enumerator, so all the state lives on that object.
		/// </summary>
		internal LocalSettings self;
		
		public LoadingAudioCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new LoadingAudioCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// The pass counter rises only after a full 0.5-second wait. Passes that skip
					// the body because the guard or the clip check failed do not count.
					self.ifnLoadingAudioCount = checked(self.ifnLoadingAudioCount + 1);
					self.ifnLoadingAudioState = 0;
					break;
				default:
					// Once bLoadingAudioPlaying becomes true, this condition fails on every later
					// pass and the coroutine ends at once. A missing LoadingAudio also ends it
					// without doing anything.
					if (self.LoadingAudio != null && self.ifnLoadingAudioState == 0 && !self.bLoadingAudioPlaying)
					{
						self.ifnLoadingAudioState = 1;
						self.iLoadingAudioTime = self.LoadingAudio.time;
						// Starts when the clip's play position reaches 0.5 s, or after 14 counted
						// passes as a fallback. For example, if the clip stays at time 0, the 14th
						// pass is reached after about 14 × 0.5 s = 7 s.
						if (self.LoadingAudio.time >= 0.5f || !(self.ifnLoadingAudioCount < checked(7 * 2)))
						{
							// iSanctionedURL is compared after subtracting TheOffset. A difference
							// of exactly 1 is the only value that lets preloading begin.
							if (checked(self.iSanctionedURL - self.TheOffset) == 1)
							{
								self.bLoadingAudioPlaying = true;
							}
							else if (!self.bNonSanctionedURLWarning)
							{
								// The flag makes the message box appear only once, even though
								// later passes keep reaching this branch.
								self.bNonSanctionedURLWarning = true;
								self.fnMessageBox("Unable to init game pre-loading. Please make sure you are accessing a correct URL.");
							}
						}
						return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Ages the HUD kill feed once per second. aHudKillArray1 holds the lines and aHudKillArray2
	/// holds a matching age for each, at the same index, so every add or remove must touch both
	/// lists together.
	/// </summary>
	[System.Serializable]
	internal sealed class QuickKillCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public QuickKillCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new QuickKillCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int killAge;
			
			internal System.Collections.IEnumerator killEnumerator;
			
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.ifnQuickKillState = 0;
					break;
				default:
					// Runs only when at least one kill line exists and no other pass holds the
					// guard. With an empty feed the coroutine ends without waiting.
					if (self.ifnQuickKillState == 0 && !(self.aHudKillArray1.length < 1))
					{
						self.ifnQuickKillState = 1;
						// Outside the editor, while not connected to any network session, both
						// lists are emptied. The ageing below then finds nothing to do.
						if (!UnityEngine.Application.isEditor && UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
						{
							((System.Collections.CollectionBase)self.aHudKillArray1).Clear();
							((System.Collections.CollectionBase)self.aHudKillArray2).Clear();
						}
						if (!(self.aHudKillArray2.length < 1))
						{
							self.ifnQCount = -1;
							killEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self.aHudKillArray2);
							while (killEnumerator.MoveNext())
							{
								killAge = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(killEnumerator.Current);
								self.ifnQCount = checked(self.ifnQCount + 1);
								// Ages are stored boxed in an untyped list, so the increment goes
								// through Boo's late-bound addition rather than an int add.
								self.aHudKillArray2[self.ifnQCount] = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", self.aHudKillArray2[self.ifnQCount], 1);
								// A line is dropped once its age reaches 10. One added at age 0
								// survives 9 passes and is removed on the 10th, about 10 s after
								// it appeared.
								if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", self.aHudKillArray2[self.ifnQCount], 10)))
								{
									((System.Collections.CollectionBase)self.aHudKillArray1).RemoveAt(self.ifnQCount);
									((System.Collections.CollectionBase)self.aHudKillArray2).RemoveAt(self.ifnQCount);
									// After a removal, the next entry moves down into this slot.
									// Stepping the index back keeps ifnQCount pointing at the same
									// position as the enumerator's next item.
									self.ifnQCount = checked(self.ifnQCount - 1);
								}
							}
						}
						return Yield(2, new UnityEngine.WaitForSeconds(1));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Lets the count of sent chat messages drain by one every 2 seconds, never going below
	/// TheOffset, which acts as the zero point.
	/// </summary>
	[System.Serializable]
	internal sealed class ChatFloodControlCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public ChatFloodControlCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ChatFloodControlCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.ifnChatFloodControlState = 0;
					// One pass removes one message from the count. For example, a count of
					// TheOffset + 3 returns to TheOffset after three passes, about 6 s.
					self.iSentChatMessages = checked(self.iSentChatMessages - 1);
					// The clamp keeps the count from dropping below its offset zero point when no
					// messages were sent.
					if (self.iSentChatMessages < self.TheOffset)
					{
						self.iSentChatMessages = self.TheOffset;
					}
					break;
				default:
					if (self.ifnChatFloodControlState == 0)
					{
						self.ifnChatFloodControlState = 1;
						return Yield(2, new UnityEngine.WaitForSeconds(2));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Runs only on a dedicated server. Every iDWait seconds it adds up time spent locked, offline,
	/// running and empty, then restarts, rehosts or resets the server when those totals pass their
	/// limits.
	/// </summary>
	[System.Serializable]
	internal sealed class DedicatedCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public DedicatedCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new DedicatedCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Runs only while locked. iSinceDedicatedLocked grows only for the
					// speed-violation lock message, but the limit below is checked for any lock.
					if (checked(self.iLocked - self.TheOffset) >= 1)
					{
						if (self.sLockedMessage.Contains("Speed Violation detected"))
						{
							self.iSinceDedicatedLocked = self.iSinceDedicatedLocked + self.iDWait;
						}
						// 60 × 30 = 1800 seconds of such lock time leads to a dedicated reset. The
						// counter restarts at a small non-zero value instead of 0.
						if (!(self.iSinceDedicatedLocked < checked(60 * 30)))
						{
							self.iSinceDedicatedLocked = 0.0001f;
							self.fnResetDedicated();
						}
					}
					if (self.bLoggedIn)
					{
						// While disconnected, offline time builds up and empty-server time is
						// cleared. Offline time is not cleared when a connection returns; it is
						// zeroed only when it reaches 20.
						if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
						{
							self.iFDedicatedOffline = checked(self.iFDedicatedOffline + self.iDWait);
							self.iFDedicatedEmptyServer = 0;
							// fnDedicatedQuality runs once, the first time offline time reaches 10
							// seconds. bFirstDedicatedQuality blocks every later call.
							if (!(self.iFDedicatedOffline < 10) && !self.bFirstDedicatedQuality)
							{
								self.bFirstDedicatedQuality = true;
								self.fnDedicatedQuality();
							}
							// At 20 seconds offline the server is hosted again and the offline
							// count starts over. With iDWait = 5, this takes four offline passes.
							if (!(self.iFDedicatedOffline < 20))
							{
								self.iFDedicatedOffline = 0;
								self.fnButtonAction("hostserver");
							}
						}
						else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(self.ServerSettingsScript, null))
						{
							// Uptime builds up while connected with ServerSettingsScript present.
							self.iSinceDedicatedTotal = self.iSinceDedicatedTotal + self.iDWait;
							self.iDedicatedMaxHours = 4;
							// With the limit forced to 4 hours, this is 60 × 60 × 4 = 14400
							// seconds. Reaching it sends a restart message and zeroes the uptime.
							if (!(self.iSinceDedicatedTotal < checked(60 * (60 * self.iDedicatedMaxHours))))
							{
								self.ServerSettings.SendMessage("fnRestartDedicatedRunningTooLong");
								self.iSinceDedicatedTotal = 0;
							}
							// Player count is the sum of the lengths of the aSNameT1 and aSNameT2
							// lists. Both are read through late-bound property lookups on
							// ServerSettingsScript.
							self.iTotalPlayers = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(self.ServerSettingsScript, "aSNameT1"), "length"), Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(self.ServerSettingsScript, "aSNameT2"), "length")));
							// Empty time grows only with one player or none. It is not cleared
							// when players return, only while offline or on a reset below.
							if (!(self.iTotalPlayers > 1))
							{
								self.iFDedicatedEmptyServer = checked(self.iFDedicatedEmptyServer + self.iDWait);
							}
							// Reset after 3600 seconds of empty time. It also resets once uptime
							// is at least 14400 seconds and empty time is at least 600. Uptime is
							// zeroed just above when it reaches 14400, so the second case needs
							// the 14400 that appears in both checks.
							if (self.iFDedicatedEmptyServer >= 60 * 60 || !(self.iSinceDedicatedTotal < 60 * (60 * 4)) && !(self.iFDedicatedEmptyServer < 60 * 10))
							{
								self.iFDedicatedEmptyServer = 0;
								self.fnResetDedicated();
							}
						}
					}
					self.ifnDedicatedState = 0;
					break;
				default:
					if (self.bDedicated && self.ifnDedicatedState == 0)
					{
						self.ifnDedicatedState = 1;
						// The wait length and every counter increment above use the same iDWait.
						// All the totals are therefore in seconds only if iDWait does not change
						// between passes.
						return Yield(2, new UnityEngine.WaitForSeconds(self.iDWait));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Counts seconds since the last reset of iSinceSuicide while connected. TeamBalanceCoroutine
	/// reads that count before it moves the player.
	/// </summary>
	[System.Serializable]
	internal sealed class SuicideCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public SuicideCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new SuicideCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Only connected time counts. Any pass that finds the peer disconnected clears
					// the count back to 0.
					if (!(UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected))
					{
						self.iSinceSuicide = checked(self.iSinceSuicide + self.ifnSuicideDelay);
					}
					else
					{
						self.iSinceSuicide = 0;
					}
					self.ifnSuicideState = 0;
					break;
				default:
					if (self.ifnSuicideState == 0)
					{
						self.ifnSuicideState = 1;
						// The same ifnSuicideDelay is both the wait and the amount added in case
						// 2, so the count goes up by the real delay time.
						return Yield(2, new UnityEngine.WaitForSeconds(self.ifnSuicideDelay));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Every 0.1 s, rebuilds the label for the player under the aim. It also decides through
	/// bPointAtAllowAccuracy whether aiming at that target should count.
	/// </summary>
	[System.Serializable]
	internal sealed class PointNameCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public PointNameCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new PointNameCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.ifnPointNameCount = 0;
					break;
				default:
					if (self.ifnPointNameCount == 0)
					{
						self.ifnPointNameCount = 1;
						// Defaults to allowing accuracy. The branches below turn it off for
						// teammates and dead targets.
						self.bPointAtAllowAccuracy = true;
						// A label is built only for a named target, while the local player is
						// alive and connected. Otherwise the label, its window rect and the show
						// flag are cleared.
						if (self.sPointName != string.Empty && self.bAlive && UnityEngine.Network.peerType != UnityEngine.NetworkPeerType.Disconnected)
						{
							self.iShowPointName = checked(1 + self.TheOffset);
							self.sTempPointName = self.fnGetHealthName(self.iPointNameHealth);
							// iPointNameColor holds the target's team in the same offset form as
							// sPlayer1Team, so equal values mean a teammate.
							if (self.iPointNameColor == self.sPlayer1Team)
							{
								if (!self.bPointIsAlive)
								{
									self.bPointAtAllowAccuracy = false;
									if (self.iPointUnderdog > self.TheOffset)
									{
										self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (dead teammate underdog)");
									}
									else
									{
										self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (dead teammate)");
									}
								}
								else
								{
									self.bPointAtAllowAccuracy = false;
									if (self.iPointUnderdog > self.TheOffset)
									{
										self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (same team / underdog)");
									}
									else if (self.iPointOnFire > self.TheOffset)
									{
										self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (same team / on fire)");
									}
									else
									{
										self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (same team)");
									}
								}
							}
							else if (!self.bPointIsAlive)
							{
								self.bPointAtAllowAccuracy = false;
								if (self.iPointUnderdog > self.TheOffset)
								{
									self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (dead underdog)");
								}
								else
								{
									self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " (dead)");
								}
							}
							else
							{
								self.bPointAtAllowAccuracy = true;
								if (self.iPointUnderdog > self.TheOffset)
								{
									// Only a live enemy label includes the health text from
									// fnGetHealthName. For example, name P with health text H
									// gives "P (H underdog)" for an underdog and "P (H)"
									// otherwise.
									self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " ("), self.sTempPointName), " underdog"), ")");
								}
								else if (self.iPointOnFire > self.TheOffset)
								{
									self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " ("), self.sTempPointName), " & on fire"), ")");
								}
								else
								{
									self.sPointName3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(self.sPointName, " ("), self.sTempPointName), ")");
								}
							}
						}
						else
						{
							// Clearing sPointName here means the next pass takes this branch again
							// unless something sets a new target name.
							self.sPointName = string.Empty;
							self.windowPointNameRect = null;
							self.iShowPointName = self.TheOffset;
						}
						return Yield(2, new UnityEngine.WaitForSeconds(0.1f));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Adds up logged-in time in steps of iAutoSaveCountDelay. When the total reaches
	/// iAutoSaveCountMax it starts a settings save and begins counting again.
	/// </summary>
	[System.Serializable]
	internal sealed class AutoSaveSettingsCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public AutoSaveSettingsCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new AutoSaveSettingsCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// For example, with delay 10 and max 60, a save starts on the 6th logged-in
					// pass.
					self.iAutoSaveCount = self.iAutoSaveCount + self.iAutoSaveCountDelay;
					// Being logged out on any pass throws away the time built up so far. A save
					// can only follow an unbroken logged-in stretch.
					if (!self.bLoggedIn)
					{
						self.iAutoSaveCount = 0;
					}
					if (!(self.iAutoSaveCount < self.iAutoSaveCountMax))
					{
						self.iAutoSaveCount = 0;
						// fnSaveSettings is started with its state field at 0.
						self.iSaveSettingsState = 0;
						self.StartCoroutine_Auto(self.fnSaveSettings());
					}
					self.ifnAutoSaveSettingsState = 0;
					break;
				default:
					if (self.ifnAutoSaveSettingsState == 0)
					{
						self.ifnAutoSaveSettingsState = 1;
						return Yield(2, new UnityEngine.WaitForSeconds(self.iAutoSaveCountDelay));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Fills the kill feed with test lines, one every 3 s, until it holds 8. Each line gets a
	/// matching age of 0 so QuickKillCoroutine can age and remove it.
	/// </summary>
	[System.Serializable]
	internal sealed class DebugQuickKillsCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public DebugQuickKillsCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new DebugQuickKillsCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.iFnDebugQuickKillsState = 0;
					break;
				default:
					self.iFnDebugQuickKillsState = 0;
					if (self.iFnDebugQuickKillsState == 0 && !(self.aHudKillArray1.length > 7))
					{
						self.iFnDebugQuickKillsState = 1;
						// Range(0, 100) returns 0–99, so each of the two line formats is picked
						// half the time.
						if (!(UnityEngine.Random.Range(0, 100) < 50))
						{
							self.sQuickLine1 = Boo.Lang.Runtime.RuntimeServices.op_Addition("123456 >> [CARBINE] 123 ", UnityEngine.Random.Range(1000, 5000).ToString());
							self.aHudKillArray1.Add(self.sQuickLine1);
							// An age is added for every line, so the two lists keep the same
							// length and index pairing.
							self.aHudKillArray2.Add(0);
						}
						else
						{
							self.sQuickLine1 = Boo.Lang.Runtime.RuntimeServices.op_Addition("123456789012345 + 123456789012345 >> [CARBINEPRIME] 123456789012345 ", UnityEngine.Random.Range(1000, 5000).ToString());
							self.aHudKillArray1.Add(self.sQuickLine1);
							self.aHudKillArray2.Add(0);
						}
						return Yield(2, new UnityEngine.WaitForSeconds(3));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	// fnTeamBalance has no method of its own: its launcher runs TeamBalanceCoroutine.
	public System.Collections.IEnumerator fnTeamBalance(bool bForceAutoBlance) { return new TeamBalanceCoroutine(bForceAutoBlance, this).GetEnumerator(); }
	/// <summary>
	/// Chooses the local player's team from the live team counts. Before any spawn it joins the
	/// smaller team; after spawning it moves only when a team leads by more than two.
	/// </summary>
	[System.Serializable]
	internal sealed class TeamBalanceCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// When true, the guard is bypassed, so a forced call runs even while another pass holds
		/// iTeamBalanceState.
		/// </summary>
		internal bool forceAutoBalance;
		
		internal LocalSettings self;
		
		public TeamBalanceCoroutine(bool bForceAutoBlance, LocalSettings self_)
		{
			forceAutoBalance = bForceAutoBlance;
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new TeamBalanceCoroutine.Enumerator(forceAutoBalance, self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal bool forceAutoBalance;
			
			internal LocalSettings self;
			
			public Enumerator(bool bForceAutoBlance, LocalSettings self_)
			{
				forceAutoBalance = bForceAutoBlance;
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
				case 3:
					self.iTeamBalanceState = 0;
					break;
				default:
					// The guard is set even on a forced run, so any normal pass that starts during
					// this pass's wait ends at once.
					if (self.iTeamBalanceState == 0 || forceAutoBalance)
					{
						self.iTeamBalanceState = 1;
						// Without ServerSettingsScript no team is changed. The pass still waits
						// and clears the guard.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(self.ServerSettingsScript))
						{
							self.bDoAutoBalance = true;
							self.iTeam1TotalPlayers = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(self.ServerSettingsScript, "iTeam1TotalPlayers"));
							self.iTeam2TotalPlayers = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(self.ServerSettingsScript, "iTeam2TotalPlayers"));
							// With no spawns counted yet (relative to TheOffset), balancing is
							// always on.
							if (!(checked(self.iTotalSpawns - self.TheOffset) > 0))
							{
								self.bDoAutoBalance = true;
							}
							else
							{
								// These pairs are splits where the teams differ by one, from 1–2
								// up to 6–7. For them bDoAutoBalance is turned off.
								if (self.iTeam1TotalPlayers == 1 && self.iTeam2TotalPlayers == 2 || self.iTeam1TotalPlayers == 2 && self.iTeam2TotalPlayers == 1)
								{
									self.bDoAutoBalance = false;
								}
								if (self.iTeam1TotalPlayers == 3 && self.iTeam2TotalPlayers == 2 || self.iTeam1TotalPlayers == 2 && self.iTeam2TotalPlayers == 3)
								{
									self.bDoAutoBalance = false;
								}
								if (self.iTeam1TotalPlayers == 4 && self.iTeam2TotalPlayers == 3 || self.iTeam1TotalPlayers == 3 && self.iTeam2TotalPlayers == 4)
								{
									self.bDoAutoBalance = false;
								}
								if (self.iTeam1TotalPlayers == 5 && self.iTeam2TotalPlayers == 4 || self.iTeam1TotalPlayers == 4 && self.iTeam2TotalPlayers == 5)
								{
									self.bDoAutoBalance = false;
								}
								if (self.iTeam1TotalPlayers == 6 && self.iTeam2TotalPlayers == 5 || self.iTeam1TotalPlayers == 5 && self.iTeam2TotalPlayers == 6)
								{
									self.bDoAutoBalance = false;
								}
								if (self.iTeam1TotalPlayers == 7 && self.iTeam2TotalPlayers == 6 || self.iTeam1TotalPlayers == 6 && self.iTeam2TotalPlayers == 7)
								{
									self.bDoAutoBalance = false;
								}
							}
							if (!(checked(self.iTotalSpawns - self.TheOffset) > 0))
							{
								// Before the first spawn the player joins whichever team has fewer
								// players. With equal counts sPlayer1Team is left as it was.
								if (self.iTeam1TotalPlayers > self.iTeam2TotalPlayers)
								{
									self.sPlayer1Team = checked(2 + self.TheOffset);
								}
								else if (self.iTeam2TotalPlayers > self.iTeam1TotalPlayers)
								{
									self.sPlayer1Team = checked(1 + self.TheOffset);
								}
							}
							else if (self.iSinceSuicide > 20 && checked(self.sPlayer1Kills - self.TheOffset) < 50 && self.bDoAutoBalance)
							{
								// After spawning, a move needs more than 20 counted seconds, fewer
								// than 50 kills and balancing on. For example, 6 against 3 moves
								// the player to team 2, since 6 > 3 + 2; 5 against 3 does not.
								if (self.iTeam1TotalPlayers > checked(self.iTeam2TotalPlayers + 2))
								{
									self.sPlayer1Team = checked(2 + self.TheOffset);
								}
								else if (self.iTeam2TotalPlayers > checked(self.iTeam1TotalPlayers + 2))
								{
									self.sPlayer1Team = checked(1 + self.TheOffset);
								}
							}
						}
						// Passes repeat every 0.5 s while iShowSpawn is at or below TheOffset, and
						// every 3 s otherwise.
						if (self.iShowSpawn <= self.TheOffset)
						{
							return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
						}
						return Yield(3, new UnityEngine.WaitForSeconds(3));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// While not connected, asks for a server list refresh. It waits 20 s between passes until
	/// bRefreshedListOnce is set, then 60 s.
	/// </summary>
	[System.Serializable]
	internal sealed class TimedListRefreshCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public TimedListRefreshCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new TimedListRefreshCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
				case 3:
					self.iTimedListRefreshSate = 0;
					break;
				default:
					// Being connected ends the pass at once without refreshing or holding the
					// guard.
					if (self.iTimedListRefreshSate == 0 && UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
					{
						self.iTimedListRefreshSate = 1;
						self.fnButtonAction("refreshlist");
						// Both waits end in the same state, so the wait length is the only
						// difference between the two paths.
						if (self.bRefreshedListOnce)
						{
							return Yield(2, new UnityEngine.WaitForSeconds(60));
						}
						return Yield(3, new UnityEngine.WaitForSeconds(20));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
	/// <summary>
	/// Polls the master server host list into ServerData. When iNewServerListData is at least 1 it
	/// calls fnNewServerListData three times, one second apart; otherwise it waits 3 s before
	/// clearing its guard.
	/// </summary>
	[System.Serializable]
	internal sealed class TimedMasterServerPollCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings self;
		
		public TimedMasterServerPollCoroutine(LocalSettings self_)
		{
			self = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new TimedMasterServerPollCoroutine.Enumerator(self);
		}
		
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;
			
			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				// Second of the three calls. Each call is followed by a 1-second wait before the
				// next state.
				case 2:
					self.fnNewServerListData();
					return Yield(3, new UnityEngine.WaitForSeconds(1));
				case 3:
					self.fnNewServerListData();
					return Yield(4, new UnityEngine.WaitForSeconds(1));
				case 4:
				case 5:
					self.ifnTimedMasterServerPollState = 0;
					break;
				default:
					if (self.ifnTimedMasterServerPollState == 0)
					{
						self.ifnTimedMasterServerPollState = 1;
						// ServerData is replaced on every pass, even when no new-data handling
						// follows.
						self.ServerData = UnityEngine.MasterServer.PollHostList();
						if (self.iNewServerListData >= 1)
						{
							self.fnNewServerListData();
							return Yield(2, new UnityEngine.WaitForSeconds(1));
						}
						// With no new data the pass only waits, so the guard is held for 3 s in
						// both paths.
						return Yield(5, new UnityEngine.WaitForSeconds(3));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}
}
