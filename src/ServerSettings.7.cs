using System;
using Boo.Lang.Runtime;

public partial class ServerSettings : UnityEngine.MonoBehaviour {
	public System.Collections.IEnumerator fnServerSpeedCheckPHP() {
		return new ServerSettings.ServerSpeedCheckPHPCoroutine(this).GetEnumerator();
	}

	public System.Collections.IEnumerator fnServerTime() {
		return new ServerSettings.ServerTimeCoroutine(this).GetEnumerator();
	}

	public System.Collections.IEnumerator fnSectionEnd(int iTempTeam) {
		return new ServerSettings.SectionEndCoroutine(iTempTeam, this).GetEnumerator();
	}

	internal sealed partial class SendRateCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			public override bool MoveNext() {
				switch (_state) {
				case 1: {
					return false;
				}
				case 2: {
					// Uptime-style counter capped at 10*60*1000.
					aag.iSinceSendrateRegisterMasterServer += aag.ifnSendRateWait;
					// Cap is 600000.
					if (aag.iSinceSendrateRegisterMasterServer > 10*60*1000) {
						aag.iSinceSendrateRegisterMasterServer = 10*60*1000;
					}
					// The local settings object is optional; without it the cached ping, cap and
					// FPS values from the previous tick are reused.
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(aag.LocalSettingsScript)) {
						aag.sServerVoteStatus = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "sServerVoteStatus"), typeof(string));
						aag.iMaxPlayersAllowed = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayersAllowed"));
						aag.iMaxPlayersTemp = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayersTemp"));
						aag.iFPS = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iFPS"));
					}
					// The increment only happens when both groups hold: the server is near full or
					// FPS is at most 10, and the adjusted ping is at least 500 or FPS is at most
					// 10. So at FPS 10 or lower it counts up regardless of ping or player count.
					// There is no else branch, so this counter never decreases here; it is only
					// reset at 110 or 175.
					if ((aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers >= aag.iMaxPlayersTemp - 2 || aag.iFPS <= 10) && (aag.sPlayer1Ping - aag.TheOffset >= 500 || aag.iFPS <= 10)) {
						aag.iHighPingCount += aag.ifnSendRateWait;
					}
					// Clamped to 0..80. The threshold at 109 is 30.
					if (aag.iHighPingCount > 80) {
						aag.iHighPingCount = 80;
					}
					if (aag.iHighPingCount < 0) {
						aag.iHighPingCount = 0;
					}
					// Counts up only while the adjusted ping is at most 160 and the server is full
					// (players at or above iMaxPlayersTemp); any other tick counts down. Clamped
					// to 0..60 below, so it takes 60 units of good, full time to reach the
					// threshold at 161.
					if (!(aag.sPlayer1Ping - aag.TheOffset > 160) && !(aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers < aag.iMaxPlayersTemp)) {
						aag.iLowPingCount += aag.ifnSendRateWait;
					} else {
						aag.iLowPingCount -= aag.ifnSendRateWait;
					}
					if (aag.iLowPingCount > 60) {
						aag.iLowPingCount = 60;
					}
					if (aag.iLowPingCount < 0) {
						aag.iLowPingCount = 0;
					}
					// Same scheme as above with a stricter ping bound of 80. Hitting its threshold
					// at 149 also raises iSendRateMax, so only sustained very low ping lifts the
					// ceiling.
					if (!(aag.sPlayer1Ping - aag.TheOffset > 80) && !(aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers < aag.iMaxPlayersTemp)) {
						aag.iVeryLowPingCount += aag.ifnSendRateWait;
					} else {
						aag.iVeryLowPingCount -= aag.ifnSendRateWait;
					}
					if (aag.iVeryLowPingCount > 60) {
						aag.iVeryLowPingCount = 60;
					}
					if (aag.iVeryLowPingCount < 0) {
						aag.iVeryLowPingCount = 0;
					}
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(aag.LocalSettingsScript)) {
						// Player-cap promotion: when the cap is 4 and the server is exactly full,
						// good ticks (ping at most 140, FPS at least 18) accumulate. At 60*15 =
						// 900 units the cap steps to 6. A tick that fails the check does not
						// subtract, so the count survives brief lag.
						if (aag.iMaxPlayersAllowed - aag.TheOffset == 4 && aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers == aag.iMaxPlayersAllowed - aag.TheOffset) {
							if (!(aag.sPlayer1Ping - aag.TheOffset > 140) && !(aag.iFPS < 18)) {
								aag.iMaxPlayersLowPingcount += aag.ifnSendRateWait;
							}
							// iMaxPlayersLowPingcount is shared by all three tiers and reset to 0
							// on promotion. The next tier therefore starts from zero, and only one
							// tier can promote per tick because the cap must equal that tier
							// exactly.
							if (!(aag.iMaxPlayersLowPingcount < 60 * 15)) {
								aag.iMaxPlayersAllowed = 6 + aag.TheOffset;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayersAllowed", aag.iMaxPlayersAllowed);
								aag.iMaxPlayersLowPingcount = 0;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayers", aag.iMaxPlayersAllowed - aag.TheOffset);
								aag.QuickTipSound();
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTip", "Congratulations! Your server rating has improved, and you are now allowed to host games with 6 players max!");
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTipColor", "green");
								aag.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** this server's rating has improved. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "sPlayer1Name") + " is now able to host 6 player games.", -1, -1);
								// Setting iAutoSaveCount to 10000 is done after every cap change,
								// here and at 137.
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iAutoSaveCount", 10000);
							}
						}
						// Second tier, 6 to 8 players, with a stricter ping bound of 120.
						if (aag.iMaxPlayersAllowed - aag.TheOffset == 6 && aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers == aag.iMaxPlayersAllowed - aag.TheOffset) {
							if (!(aag.sPlayer1Ping - aag.TheOffset > 120) && !(aag.iFPS < 18)) {
								aag.iMaxPlayersLowPingcount += aag.ifnSendRateWait;
							}
							if (!(aag.iMaxPlayersLowPingcount < 60 * 15)) {
								aag.iMaxPlayersAllowed = 8 + aag.TheOffset;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayersAllowed", aag.iMaxPlayersAllowed);
								aag.iMaxPlayersLowPingcount = 0;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayers", aag.iMaxPlayersAllowed - aag.TheOffset);
								aag.QuickTipSound();
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTip", "Congratulations! Your server rating has improved, and you are now allowed to host games with 8 players max!");
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTipColor", "green");
								aag.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** this server's rating has improved. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "sPlayer1Name") + " is now able to host 8 player games.", -1, -1);
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iAutoSaveCount", 10000);
							}
						}
						// Third tier, 8 to 10 players. No branch exists for 10, so 10 is the
						// highest cap this routine grants.
						if (aag.iMaxPlayersAllowed - aag.TheOffset == 8 && aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers == aag.iMaxPlayersAllowed - aag.TheOffset) {
							if (!(aag.sPlayer1Ping - aag.TheOffset > 120) && !(aag.iFPS < 18)) {
								aag.iMaxPlayersLowPingcount += aag.ifnSendRateWait;
							}
							if (!(aag.iMaxPlayersLowPingcount < 60 * 15)) {
								aag.iMaxPlayersAllowed = 10 + aag.TheOffset;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayersAllowed", aag.iMaxPlayersAllowed);
								aag.iMaxPlayersLowPingcount = 0;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayers", aag.iMaxPlayersAllowed - aag.TheOffset);
								aag.QuickTipSound();
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTip", "Congratulations! Your server rating has improved, and you are now allowed to host games with 10 players max!");
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTipColor", "green");
								aag.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** this server's rating has improved. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "sPlayer1Name") + " is now able to host 10 player games.", -1, -1);
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iAutoSaveCount", 10000);
							}
						}
					}
					// With fewer than 2 players no adjustment is made and all three counters are
					// cleared at 175, so readings from an empty server never carry over.
					if (!(aag.iTeam1TotalPlayers + aag.iTeam2TotalPlayers < 2)) {
						if (aag.iHighPingCount >= 30) {
							aag.iHighPingCount = 0;
							// The current rate becomes the new ceiling (at least 5) before the
							// rate is cut. The rate then drops by 2 and is capped at 5. For
							// example, rate 9 gives max 9 and rate 5; rate 4 gives max 5 and rate
							// 2, raised to iSendRateMin if lower.
							aag.iSendRateMax = aag.iSendRate;
							if (aag.iSendRateMax < 5) {
								aag.iSendRateMax = 5;
							}
							aag.iSendRate -= 2;
							if (aag.iSendRate > 5) {
								aag.iSendRate = 5;
							}
							if (aag.iSendRate < aag.iSendRateMin) {
								aag.iSendRate = aag.iSendRateMin;
							}
							// iMaxPlayers is lowered by 2, but never below 4, only when no
							// re-register is already queued. This keeps a single bad stretch from
							// cutting the cap twice before the server re-registers.
							if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers"), 4))
							    && !aag.bCueReRegisterMasterServer) {
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayers", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers"), 2));
								if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers"), 4))) {
									Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iMaxPlayers", 4);
								}
								// The chat message blames FPS under 15 and otherwise blames the
								// connection. The trigger at 27 uses FPS at most 10, so FPS from
								// 11 to 14 can only get here through the ping path yet still
								// reports low FPS.
								if (aag.iFPS < 15) {
									aag.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** EXTREMELY LOW FPS DETECTED. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "sPlayer1Name") + "'s computer may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers") + " players at this time.", -1, -1);
									Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTip", "EXTREMELY LOW FPS DETECTED. Your computer may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers") + " players at this time.");
									Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTipColor", "yellow");
								} else {
									aag.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** EXTREME LAG DETECTED. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "sPlayer1Name") + "'s connection may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers") + " players at this time.", -1, -1);
									Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTip", "EXTREME LAG DETECTED. Your connection may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iMaxPlayers") + " players at this time.");
									Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "sTipColor", "yellow");
								}
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "iAutoSaveCount", 10000);
								if (!aag.bCueReRegisterMasterServer && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "bDedicated"))) {
									aag.StartCoroutine_Auto(aag.fnRestartDedicated());
								}
							}
							// iGoodServerProblemFound counts problem events. At 153, fewer than 2
							// lets a very-low-ping stretch clear the problem flag.
							aag.bGoodServerProblemFound = true;
							aag.iGoodServerProblemFound += 1;
							if (!aag.bCueReRegisterMasterServer) {
								aag.bCueReRegisterMasterServer = true;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "bCueReRegisterMasterServer", true);
							}
						}
						if (aag.iVeryLowPingCount >= 60 * 1) {
							aag.iVeryLowPingCount = 0;
							aag.iSendRate += 2;
							aag.iSendRateMax += 2;
							if (aag.iGoodServerProblemFound < 2) {
								aag.bGoodServerProblemFound = false;
								if (aag.bCueReRegisterMasterServer) {
									aag.bCueReRegisterMasterServer = false;
									Boo.Lang.Runtime.RuntimeServices.SetProperty(aag.LocalSettingsScript, "bCueReRegisterMasterServer", true);
								}
							}
						}
						if (aag.iLowPingCount >= 60 * 1) {
							aag.iLowPingCount = 0;
							aag.iSendRate += 2;
						}
						// The ceiling is capped by iSendRateMax2. The rate is then clamped into
						// min..max, and the min clamp runs first, so the max wins if the two
						// conflict.
						if (aag.iSendRateMax > aag.iSendRateMax2) {
							aag.iSendRateMax = aag.iSendRateMax2;
						}
						if (aag.iSendRate < aag.iSendRateMin) {
							aag.iSendRate = aag.iSendRateMin;
						}
						if (aag.iSendRate > aag.iSendRateMax) {
							aag.iSendRate = aag.iSendRateMax;
						}
					} else {
						aag.iHighPingCount = 0;
						aag.iLowPingCount = 0;
						aag.iVeryLowPingCount = 0;
					}
					aag.ifnSendRateState = 0;
					break;
				}
				default: {
					// Runs only on the owning peer. ifnSendRateState 1 marks a wait in progress so
					// a second start does not overlap; it is cleared to 0 at 179 after the tick.
					if (aag.networkView.isMine && aag.ifnSendRateState == 0) {
						aag.ifnSendRateState = 1;
						return Yield(2, new UnityEngine.WaitForSeconds(aag.ifnSendRateWait));
					}
					break;
				}
				}
				// Runs after every tick and also when the guard at 183 fails. A positive
				// iForceSendrate overrides all tuning; a value of 0 only sets a floor of 3.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(aag.LocalSettingsScript)) {
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iForceSendrate"), 0))) {
						aag.iSendRate = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iForceSendrate"));
					} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(aag.LocalSettingsScript, "iForceSendrate"), 0)
					           && aag.iSendRate < 3) {
						aag.iSendRate = 3;
					}
				}
				// Network.sendRate is written only when the value changes.
				if (aag.iSendRateLast != aag.iSendRate) {
					aag.iSendRateLast = aag.iSendRate;
					UnityEngine.Network.sendRate = aag.iSendRate;
				}
				Yield(1, null);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ServerSpeedCheckPHPCoroutine : Boo.Lang.GenericGenerator<object> {
		internal ServerSettings _self_;

		public ServerSpeedCheckPHPCoroutine(ServerSettings self_)
		{
			this._self_ = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(_self_);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
			internal ServerSettings _self_;

			public Enumerator(ServerSettings self_)
			{
				this._self_ = self_;
			}

			public override bool MoveNext()
			{
				bool bCheckDone = false;
				switch (_state) {
				case 1: {
					return false;
				}
				case 2: {
					_self_.sPHPLine = _self_.wwwSEC.data.ToString();
					_self_.aSec = _self_.sPHPLine.Split(new string[] { " " }, System.StringSplitOptions.None);
					// The reply is split on spaces, and the first token is the seconds value. A
					// reply is accepted only with no error, the #sec# marker present, and at least
					// 2 tokens.
					if (_self_.wwwSEC.error == null && _self_.sPHPLine.Contains("#sec#")
					    && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.GetProperty(_self_.aSec, "length"), 2))) {
						// Local elapsed time restarts just above zero when the first sample is
						// taken. This gives the second sample at 258 a local interval to compare
						// against.
						_self_.iServerLocalSecondsCount = 0.0001f;
						_self_.iPHPSec1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityScript.Lang.UnityBuiltins), "parseInt", new object[] { Boo.Lang.Runtime.RuntimeServices.GetSlice(_self_, "aSec", new object[] { 0 }) }, typeof(UnityEngine.MonoBehaviour)));
						return Yield(3, new UnityEngine.WaitForSeconds(_self_.iPHPWaitTime));
					}
					// A first fetch that fails is not counted as an error; the run simply ends
					// after the wait.
					return Yield(6, new UnityEngine.WaitForSeconds(_self_.iPHPWaitTime));
				}
				case 3: {
					// fnRandom is appended to the query.
					_self_.wwwSEC = new UnityEngine.WWW("http://" + _self_.sDomain + "/filters/sec.php?" + _self_.fnRandom());
					return Yield(4, _self_.wwwSEC);
				}
				case 4: {
					_self_.sPHPLine = _self_.wwwSEC.data.ToString();
					_self_.aSec = _self_.sPHPLine.Split(new string[] { " " }, System.StringSplitOptions.None);
					if (_self_.wwwSEC.error == null && _self_.sPHPLine.Contains("#sec#")
					    && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.GetProperty(_self_.aSec, "length"), 2))) {
						_self_.iLocalPassed = _self_.iServerLocalSecondsCount;
						_self_.iPHPSec2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityScript.Lang.UnityBuiltins), "parseInt", new object[] { Boo.Lang.Runtime.RuntimeServices.GetSlice(_self_, "aSec", new object[] { 0 }) }, typeof(UnityEngine.MonoBehaviour)));
						_self_.iPHPPassed = _self_.iPHPSec2 - _self_.iPHPSec1;
						if (_self_.iPHPSec1 >= 1281305400 && _self_.iPHPSec2 >= 1281305400) {
							// The run fails when local time differs from remote time by more than
							// 30% either way. For example, 100 remote seconds passes with local
							// time between 70 and 130.
							if (_self_.iLocalPassed >= _self_.iPHPPassed * 1.3f) {
								_self_.iPHPGood = 0;
								_self_.iPHPError += 1;
								if (UnityEngine.Application.isEditor) {
									UnityEngine.Debug.Log("PHP SpeedGear violation - too fast");
								}
							} else if (_self_.iLocalPassed <= _self_.iPHPPassed * 0.7f) {
								_self_.iPHPGood = 0;
								_self_.iPHPError += 1;
								if (UnityEngine.Application.isEditor) {
									UnityEngine.Debug.Log("PHP SpeedGear violation - too slow");
								}
							} else {
								_self_.iPHPGood += 1;
							}
						}
						// In the editor, errors are always cleared, so lockout never fires there.
						if (UnityEngine.Application.isEditor) {
							_self_.iPHPError = 0;
						}
						// 4 accumulated errors end the server. The chat message is sent, then
						// there is a 3 s pause before the lock flags are set at 291.
						if (_self_.iPHPError >= 4) {
							_self_.networkView.RPC("fnSectionEndSounds", UnityEngine.RPCMode.All, _self_.TheOffset - 1);
							_self_.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "*** " + Boo.Lang.Runtime.RuntimeServices.GetProperty(_self_.LocalSettingsScript, "sPlayer1Name") + "'s server is being ended due to a Speed Violation on " + Boo.Lang.Runtime.RuntimeServices.GetProperty(_self_.LocalSettingsScript, "sPlayer1Name") + "'s computer.", -1, -1);
							return Yield(5, new UnityEngine.WaitForSeconds(3));
						}
					}
					bCheckDone = true;
					break;
				}
				case 5: {
					Boo.Lang.Runtime.RuntimeServices.SetProperty(_self_.LocalSettingsScript, "iLocked", 1 + _self_.TheOffset);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(_self_.LocalSettingsScript, "sLockedMessage", "Speed Violation detected while hosting a game server. Further Violations will result in a permanent ban.");
					Boo.Lang.Runtime.RuntimeServices.SetProperty(_self_.LocalSettingsScript, "bSpeedVionationWhileHosting", true);
					bCheckDone = true;
					break;
				}
				case 6: {
					bCheckDone = true;
					break;
				}
				default: {
					// iStatefnServerSpeedCheckPHP guards against concurrent runs and is reset at
					// 312 when a run finishes by any path.
					if (_self_.iStatefnServerSpeedCheckPHP == 0) {
						_self_.iStatefnServerSpeedCheckPHP = 1;
						_self_.sDomain = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(_self_.LocalSettingsScript, "sDomain"), typeof(string));
						_self_.wwwSEC = new UnityEngine.WWW("http://" + _self_.sDomain + "/filters/sec.php?" + _self_.fnRandom());
						return Yield(2, _self_.wwwSEC);
					}
					break;
				}
				}
				if (bCheckDone) {
					_self_.iStatefnServerSpeedCheckPHP = 0;
					// The interval between checks lengthens with a clean streak: 6 good runs give
					// 60 s, 9 give 120 s, 12 give 300 s. Any error resets the interval to 60, and
					// 4 good runs clear the errors. iPHPGood is zeroed by any violation.
					if (_self_.iPHPError <= 0) {
						if (_self_.iPHPGood >= 12) {
							_self_.iPHPWaitTime = 60 * 5;
						} else if (_self_.iPHPGood >= 9) {
							_self_.iPHPWaitTime = 60 * 2;
						} else if (_self_.iPHPGood >= 6) {
							_self_.iPHPWaitTime = 60 * 1;
						}
					} else {
						_self_.iPHPWaitTime = 60;
						if (_self_.iPHPGood >= 4) {
							_self_.iPHPError = 0;
						}
					}
				}
				Yield(1, null);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ServerTimeCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		internal ServerSettings _self_;

		public ServerTimeCoroutine(ServerSettings self_)
		{
			this._self_ = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
			return new Enumerator(_self_);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings _self_;

			public Enumerator(ServerSettings self_)
			{
				this._self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state) {
				case 1: {
					return false;
				}
				case 2: {
					// Adds 1 to iServerTime per 60 s wait, so iServerTime counts whole minutes.
					// Each run adds once; ifnServerTimeState stops overlapping runs.
					Boo.Lang.Runtime.RuntimeServices.SetProperty(_self_.LocalSettingsScript, "iServerTime", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(_self_.LocalSettingsScript, "iServerTime"), 1));
					_self_.ifnServerTimeState = 0;
					break;
				}
				default: {
					if (_self_.ifnServerTimeState == 0)
					{
						_self_.ifnServerTimeState = 1;
						return Yield(2, new UnityEngine.WaitForSeconds(60));
					}
					break;
				}
				}
				Yield(1, null);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed partial class SectionEndCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		internal int _iTempTeam_33_23;

		internal ServerSettings _self_;

		public SectionEndCoroutine(int iTempTeam, ServerSettings self_)
		{
			_iTempTeam_33_23 = iTempTeam;
			this._self_ = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(_iTempTeam_33_23, _self_);
		}

		[Serializable]
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			internal int aan;

			internal ServerSettings aao;

			public Enumerator(int iTempTeam, ServerSettings self_)
			{
				aan = iTempTeam;
				this.aao = self_;
			}
		}
	}
}
