/*
 * Runs the host's periodic self-checks as Unity coroutines: the public methods wrap generator
 * objects whose Enumerator.MoveNext steps through a switch on _state, handing WaitForSeconds or
 * WWW requests back to Unity between steps. Each started enumerator makes one pass and then ends.
 * Guard fields on the owner (ifnSendRateState, iStatefnServerSpeedCheckPHP, ifnServerTimeState)
 * are 1 while a pass is waiting and 0 once it finishes, so a second start during a pending pass
 * does nothing. The send-rate pass turns ping, FPS and player counts into clamped counters that
 * tune Network.sendRate and the player cap kept on LocalSettingsScript. The speed check compares
 * local elapsed seconds against two remote readings, and the time pass adds one to iServerTime
 * each minute.
 */
using System;
using Boo.Lang.Runtime;

public partial class ServerSettings : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Builds a fresh enumerator on each call; it does nothing until a caller hands it to
	/// StartCoroutine, and it completes one fetch-wait-fetch cycle per run.
	/// </summary>
	public System.Collections.IEnumerator fnServerSpeedCheckPHP() {
		return new ServerSettings.ServerSpeedCheckPHPCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Returns a one-shot enumerator that waits 60 seconds and then advances iServerTime once; it
	/// must be restarted to keep counting.
	/// </summary>
	public System.Collections.IEnumerator fnServerTime() {
		return new ServerSettings.ServerTimeCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Passes the team index straight into the generator, which copies it into each enumerator it
	/// creates.
	/// </summary>
	public System.Collections.IEnumerator fnSectionEnd(int iTempTeam) {
		return new ServerSettings.SectionEndCoroutine(iTempTeam, this).GetEnumerator();
	}

	internal sealed partial class SendRateCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			/// <summary>
			/// Starts a pass only when this peer owns the network view and no pass is pending;
			/// otherwise the default case breaks to the shared tail, which still applies
			/// iForceSendrate and pushes any changed rate to Network.sendRate.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
				case 1: {
					return false;
				}
				case 2: {
					// Adds the wait length each pass and caps the total at 600000, so the field
					// never grows past that bound.
					owner.iSinceSendrateRegisterMasterServer += owner.ifnSendRateWait;
					if (owner.iSinceSendrateRegisterMasterServer > 10*60*1000) {
						owner.iSinceSendrateRegisterMasterServer = 10*60*1000;
					}
					// Copies the current vote status, caps and FPS from the settings object
					// through late-bound property reads; if LocalSettingsScript tests false, the
					// values from the previous pass are kept.
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript)) {
						owner.sServerVoteStatus = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sServerVoteStatus"), typeof(string));
						owner.iMaxPlayersAllowed = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayersAllowed"));
						owner.iMaxPlayersTemp = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayersTemp"));
						owner.iFPS = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iFPS"));
					}
					// The high-ping counter only rises here, never falls, and is reset only by the
					// checks below. Low FPS (10 or less) satisfies both halves alone. Example:
					// iMaxPlayersTemp 8, six players, TheOffset 0, ping 520 gives a rise by
					// ifnSendRateWait.
					if ((owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers >= owner.iMaxPlayersTemp - 2 || owner.iFPS <= 10) && (owner.sPlayer1Ping - owner.TheOffset >= 500 || owner.iFPS <= 10)) {
						owner.iHighPingCount += owner.ifnSendRateWait;
					}
					if (owner.iHighPingCount > 80) {
						owner.iHighPingCount = 80;
					}
					if (owner.iHighPingCount < 0) {
						owner.iHighPingCount = 0;
					}
					// Rises only while the server holds at least iMaxPlayersTemp players and
					// adjusted ping is 160 or less; any other pass lowers it, and the result is
					// clamped to 0..60.
					if (!(owner.sPlayer1Ping - owner.TheOffset > 160) && !(owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers < owner.iMaxPlayersTemp)) {
						owner.iLowPingCount += owner.ifnSendRateWait;
					} else {
						owner.iLowPingCount -= owner.ifnSendRateWait;
					}
					if (owner.iLowPingCount > 60) {
						owner.iLowPingCount = 60;
					}
					if (owner.iLowPingCount < 0) {
						owner.iLowPingCount = 0;
					}
					// Same rule as the low-ping counter with a tighter limit of 80; reaching 60
					// here triggers the bigger rate increase further down.
					if (!(owner.sPlayer1Ping - owner.TheOffset > 80) && !(owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers < owner.iMaxPlayersTemp)) {
						owner.iVeryLowPingCount += owner.ifnSendRateWait;
					} else {
						owner.iVeryLowPingCount -= owner.ifnSendRateWait;
					}
					if (owner.iVeryLowPingCount > 60) {
						owner.iVeryLowPingCount = 60;
					}
					if (owner.iVeryLowPingCount < 0) {
						owner.iVeryLowPingCount = 0;
					}
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript)) {
						// Ladder of caps 4, 6, 8, 10, each step needing a full server and good
						// ping plus FPS 18 or more. The shared counter only grows and is kept
						// while conditions lapse, so good periods add up across passes. At 900 it
						// resets and the cap rises. With a wait of 5 that takes 180 qualifying
						// passes. After a raise from 4 to 6, the next block sees a player count of
						// 4, not 6, so one pass never climbs two steps.
						if (owner.iMaxPlayersAllowed - owner.TheOffset == 4 && owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers == owner.iMaxPlayersAllowed - owner.TheOffset) {
							if (!(owner.sPlayer1Ping - owner.TheOffset > 140) && !(owner.iFPS < 18)) {
								owner.iMaxPlayersLowPingcount += owner.ifnSendRateWait;
							}
							if (!(owner.iMaxPlayersLowPingcount < 60 * 15)) {
								// Stores the cap with TheOffset added and writes iMaxPlayers
								// without it, so the two settings properties differ by TheOffset.
								owner.iMaxPlayersAllowed = 6 + owner.TheOffset;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayersAllowed", owner.iMaxPlayersAllowed);
								owner.iMaxPlayersLowPingcount = 0;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayers", owner.iMaxPlayersAllowed - owner.TheOffset);
								owner.QuickTipSound();
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTip", "Congratulations! Your server rating has improved, and you are now allowed to host games with 6 players max!");
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTipColor", "green");
								owner.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** this server's rating has improved. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + " is now able to host 6 player games.", -1, -1);
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iAutoSaveCount", 10000);
							}
						}
						if (owner.iMaxPlayersAllowed - owner.TheOffset == 6 && owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers == owner.iMaxPlayersAllowed - owner.TheOffset) {
							// Tiers 6 and 8 require adjusted ping of 120 or less, stricter than
							// the 140 allowed at tier 4.
							if (!(owner.sPlayer1Ping - owner.TheOffset > 120) && !(owner.iFPS < 18)) {
								owner.iMaxPlayersLowPingcount += owner.ifnSendRateWait;
							}
							if (!(owner.iMaxPlayersLowPingcount < 60 * 15)) {
								owner.iMaxPlayersAllowed = 8 + owner.TheOffset;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayersAllowed", owner.iMaxPlayersAllowed);
								owner.iMaxPlayersLowPingcount = 0;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayers", owner.iMaxPlayersAllowed - owner.TheOffset);
								owner.QuickTipSound();
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTip", "Congratulations! Your server rating has improved, and you are now allowed to host games with 8 players max!");
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTipColor", "green");
								owner.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** this server's rating has improved. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + " is now able to host 8 player games.", -1, -1);
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iAutoSaveCount", 10000);
							}
						}
						if (owner.iMaxPlayersAllowed - owner.TheOffset == 8 && owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers == owner.iMaxPlayersAllowed - owner.TheOffset) {
							if (!(owner.sPlayer1Ping - owner.TheOffset > 120) && !(owner.iFPS < 18)) {
								owner.iMaxPlayersLowPingcount += owner.ifnSendRateWait;
							}
							if (!(owner.iMaxPlayersLowPingcount < 60 * 15)) {
								owner.iMaxPlayersAllowed = 10 + owner.TheOffset;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayersAllowed", owner.iMaxPlayersAllowed);
								owner.iMaxPlayersLowPingcount = 0;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayers", owner.iMaxPlayersAllowed - owner.TheOffset);
								owner.QuickTipSound();
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTip", "Congratulations! Your server rating has improved, and you are now allowed to host games with 10 players max!");
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTipColor", "green");
								owner.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** this server's rating has improved. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + " is now able to host 10 player games.", -1, -1);
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iAutoSaveCount", 10000);
							}
						}
					}
					// Tuning needs at least two players; with fewer, all three ping counters
					// reset, so counts never carry over from a near-empty server.
					if (!(owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers < 2)) {
						// Example for the drop: iSendRate 9 sets iSendRateMax to 9, then 9 minus 2
						// gives 7, which is clamped down to 5, and then raised to iSendRateMin if
						// that is higher.
						if (owner.iHighPingCount >= 30) {
							owner.iHighPingCount = 0;
							owner.iSendRateMax = owner.iSendRate;
							if (owner.iSendRateMax < 5) {
								owner.iSendRateMax = 5;
							}
							owner.iSendRate -= 2;
							if (owner.iSendRate > 5) {
								owner.iSendRate = 5;
							}
							if (owner.iSendRate < owner.iSendRateMin) {
								owner.iSendRate = owner.iSendRateMin;
							}
							// The player cap is lowered only once per cue. While
							// bCueReRegisterMasterServer is set, further high-ping hits still cut
							// the send rate but leave iMaxPlayers alone.
							if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers"), 4))
							    && !owner.bCueReRegisterMasterServer) {
								// Subtracts 2 with a floor of 4, so a cap of 5 becomes 4, not 3.
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayers", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers"), 2));
								if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers"), 4))) {
									Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iMaxPlayers", 4);
								}
								// The chat and tip text blame FPS when iFPS is under 15 and blame
								// the connection otherwise.
								if (owner.iFPS < 15) {
									owner.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** EXTREMELY LOW FPS DETECTED. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + "'s computer may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers") + " players at this time.", -1, -1);
									Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTip", "EXTREMELY LOW FPS DETECTED. Your computer may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers") + " players at this time.");
									Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTipColor", "yellow");
								} else {
									owner.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "** EXTREME LAG DETECTED. " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + "'s connection may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers") + " players at this time.", -1, -1);
									Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTip", "EXTREME LAG DETECTED. Your connection may not be able to handle more than " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iMaxPlayers") + " players at this time.");
									Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sTipColor", "yellow");
								}
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iAutoSaveCount", 10000);
								// The dedicated restart is guarded by the same cue flag, so it is
								// started at most once before the flag is cleared.
								if (!owner.bCueReRegisterMasterServer && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "bDedicated"))) {
									owner.StartCoroutine_Auto(owner.fnRestartDedicated());
								}
							}
							// Every high-ping hit adds one to the problem count; from two hits on,
							// a very-low-ping streak no longer clears the problem flag.
							owner.bGoodServerProblemFound = true;
							owner.iGoodServerProblemFound += 1;
							if (!owner.bCueReRegisterMasterServer) {
								owner.bCueReRegisterMasterServer = true;
								Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "bCueReRegisterMasterServer", true);
							}
						}
						// Sixty units of very good ping raise both the rate and its ceiling by 2.
						// The low-ping check below can add another 2 in the same pass before the
						// clamps apply.
						if (owner.iVeryLowPingCount >= 60 * 1) {
							owner.iVeryLowPingCount = 0;
							owner.iSendRate += 2;
							owner.iSendRateMax += 2;
							if (owner.iGoodServerProblemFound < 2) {
								owner.bGoodServerProblemFound = false;
								if (owner.bCueReRegisterMasterServer) {
									owner.bCueReRegisterMasterServer = false;
									Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "bCueReRegisterMasterServer", true);
								}
							}
						}
						if (owner.iLowPingCount >= 60 * 1) {
							owner.iLowPingCount = 0;
							owner.iSendRate += 2;
						}
						// Clamp order matters: the ceiling is capped by iSendRateMax2, then the
						// rate is raised to the minimum, and finally lowered to the ceiling, so
						// the ceiling wins if the minimum is above it.
						if (owner.iSendRateMax > owner.iSendRateMax2) {
							owner.iSendRateMax = owner.iSendRateMax2;
						}
						if (owner.iSendRate < owner.iSendRateMin) {
							owner.iSendRate = owner.iSendRateMin;
						}
						if (owner.iSendRate > owner.iSendRateMax) {
							owner.iSendRate = owner.iSendRateMax;
						}
					} else {
						owner.iHighPingCount = 0;
						owner.iLowPingCount = 0;
						owner.iVeryLowPingCount = 0;
					}
					// Clearing the guard lets the next started run begin a new wait.
					owner.ifnSendRateState = 0;
					break;
				}
				default: {
					if (owner.networkView.isMine && owner.ifnSendRateState == 0) {
						owner.ifnSendRateState = 1;
						return Yield(2, new UnityEngine.WaitForSeconds(owner.ifnSendRateWait));
					}
					break;
				}
				}
				// A positive iForceSendrate overrides all tuning. A value of exactly 0 only raises
				// rates below 3 up to 3. A negative value leaves the computed rate as it is.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript)) {
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iForceSendrate"), 0))) {
						owner.iSendRate = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iForceSendrate"));
					} else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iForceSendrate"), 0)
					           && owner.iSendRate < 3) {
						owner.iSendRate = 3;
					}
				}
				// Network.sendRate is assigned only when the value changed since the last push;
				// iSendRateLast remembers the value last pushed.
				if (owner.iSendRateLast != owner.iSendRate) {
					owner.iSendRateLast = owner.iSendRate;
					UnityEngine.Network.sendRate = owner.iSendRate;
				}
				// Yield moves _state to 1, but returning false ends the enumeration anyway; case 1
				// also returns false if MoveNext is called again.
				Yield(1, null);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ServerSpeedCheckPHPCoroutine : Boo.Lang.GenericGenerator<object> {
		/// <summary>
		/// The settings object whose fields every step of the speed check reads and writes; the
		/// same reference is passed into each enumerator.
		/// </summary>
		internal ServerSettings owner;

		public ServerSpeedCheckPHPCoroutine(ServerSettings self_)
		{
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
			internal ServerSettings owner;

			public Enumerator(ServerSettings self_)
			{
				this.owner = self_;
			}

			/// <summary>
			/// Flow: default fetches the first reading, case 2 parses it and waits iPHPWaitTime,
			/// case 3 fetches again, case 4 compares, and case 5 locks after a 3 second pause. A
			/// first reply that fails the checks leads to case 6 after the same wait. Cases 4, 5
			/// and 6 set bCheckDone, which adjusts the next wait.
			/// </summary>
			public override bool MoveNext()
			{
				bool bCheckDone = false;
				switch (_state) {
				case 1: {
					return false;
				}
				case 2: {
					owner.sPHPLine = owner.wwwSEC.data.ToString();
					// The reply is split on single spaces; it is accepted only with no WWW error,
					// a "#sec#" marker somewhere, and at least two tokens. Its length is read
					// through a late-bound "length" property.
					owner.aSec = owner.sPHPLine.Split(new string[] { " " }, System.StringSplitOptions.None);
					if (owner.wwwSEC.error == null && owner.sPHPLine.Contains("#sec#")
					    && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.aSec, "length"), 2))) {
						// Restarts the local counter that case 4 reads as local elapsed time; the
						// starting value is 0.0001, not zero.
						owner.iServerLocalSecondsCount = 0.0001f;
						// The first token is parsed as an integer through the UnityScript parseInt
						// builtin, using a late-bound slice of owner.aSec.
						owner.iPHPSec1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityScript.Lang.UnityBuiltins), "parseInt", new object[] { Boo.Lang.Runtime.RuntimeServices.GetSlice(owner, "aSec", new object[] { 0 }) }, typeof(UnityEngine.MonoBehaviour)));
						return Yield(3, new UnityEngine.WaitForSeconds(owner.iPHPWaitTime));
					}
					return Yield(6, new UnityEngine.WaitForSeconds(owner.iPHPWaitTime));
				}
				case 3: {
					// Sends the second request to the same sec.php path, again with fnRandom()
					// appended as the query string.
					owner.wwwSEC = new UnityEngine.WWW("http://" + owner.sDomain + "/filters/sec.php?" + owner.fnRandom());
					return Yield(4, owner.wwwSEC);
				}
				case 4: {
					owner.sPHPLine = owner.wwwSEC.data.ToString();
					owner.aSec = owner.sPHPLine.Split(new string[] { " " }, System.StringSplitOptions.None);
					// If the second reply fails these checks, nothing is compared or counted, and
					// the cycle just ends through bCheckDone.
					if (owner.wwwSEC.error == null && owner.sPHPLine.Contains("#sec#")
					    && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.aSec, "length"), 2))) {
						owner.iLocalPassed = owner.iServerLocalSecondsCount;
						owner.iPHPSec2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityScript.Lang.UnityBuiltins), "parseInt", new object[] { Boo.Lang.Runtime.RuntimeServices.GetSlice(owner, "aSec", new object[] { 0 }) }, typeof(UnityEngine.MonoBehaviour)));
						owner.iPHPPassed = owner.iPHPSec2 - owner.iPHPSec1;
						// Both readings must be at least 1281305400, or the interval is skipped
						// with no good or bad count.
						if (owner.iPHPSec1 >= 1281305400 && owner.iPHPSec2 >= 1281305400) {
							// Local elapsed time must fall within 0.7 to 1.3 times the remote
							// interval. Example: a remote gap of 300 fails at a local 390 or more
							// (too fast) or 210 or less (too slow); a local 300 counts as good. A
							// failure also resets the good streak to zero.
							if (owner.iLocalPassed >= owner.iPHPPassed * 1.3f) {
								owner.iPHPGood = 0;
								owner.iPHPError += 1;
								if (UnityEngine.Application.isEditor) {
									UnityEngine.Debug.Log("PHP SpeedGear violation - too fast");
								}
							} else if (owner.iLocalPassed <= owner.iPHPPassed * 0.7f) {
								owner.iPHPGood = 0;
								owner.iPHPError += 1;
								if (UnityEngine.Application.isEditor) {
									UnityEngine.Debug.Log("PHP SpeedGear violation - too slow");
								}
							} else {
								owner.iPHPGood += 1;
							}
						}
						// In the editor the error count is cleared every pass, so the four-error
						// shutdown below can't trigger there.
						if (UnityEngine.Application.isEditor) {
							owner.iPHPError = 0;
						}
						// Four accumulated errors broadcast the end sounds and a chat notice, then
						// wait 3 seconds before case 5 writes the lock.
						if (owner.iPHPError >= 4) {
							owner.networkView.RPC("fnSectionEndSounds", UnityEngine.RPCMode.All, owner.TheOffset - 1);
							owner.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, "*** " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + "'s server is being ended due to a Speed Violation on " + Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sPlayer1Name") + "'s computer.", -1, -1);
							return Yield(5, new UnityEngine.WaitForSeconds(3));
						}
					}
					bCheckDone = true;
					break;
				}
				case 5: {
					// Locks the account through the settings object, storing 1 plus TheOffset
					// along with the lock message and a hosting-violation flag.
					Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iLocked", 1 + owner.TheOffset);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "sLockedMessage", "Speed Violation detected while hosting a game server. Further Violations will result in a permanent ban.");
					Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "bSpeedVionationWhileHosting", true);
					bCheckDone = true;
					break;
				}
				case 6: {
					bCheckDone = true;
					break;
				}
				default: {
					// Only one check may be in flight; sDomain is read again from settings on
					// every new run.
					if (owner.iStatefnServerSpeedCheckPHP == 0) {
						owner.iStatefnServerSpeedCheckPHP = 1;
						owner.sDomain = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "sDomain"), typeof(string));
						owner.wwwSEC = new UnityEngine.WWW("http://" + owner.sDomain + "/filters/sec.php?" + owner.fnRandom());
						return Yield(2, owner.wwwSEC);
					}
					break;
				}
				}
				// Sets the next interval. With no errors, a good streak of 12 or more waits 300, 9
				// or more waits 120, 6 or more waits 60, and a shorter streak keeps the current
				// wait. With errors, the wait is 60, and four good results clear the errors.
				if (bCheckDone) {
					owner.iStatefnServerSpeedCheckPHP = 0;
					if (owner.iPHPError <= 0) {
						if (owner.iPHPGood >= 12) {
							owner.iPHPWaitTime = 60 * 5;
						} else if (owner.iPHPGood >= 9) {
							owner.iPHPWaitTime = 60 * 2;
						} else if (owner.iPHPGood >= 6) {
							owner.iPHPWaitTime = 60 * 1;
						}
					} else {
						owner.iPHPWaitTime = 60;
						if (owner.iPHPGood >= 4) {
							owner.iPHPError = 0;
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
		internal ServerSettings owner;

		public ServerTimeCoroutine(ServerSettings self_)
		{
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
			return new Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			internal ServerSettings owner;

			public Enumerator(ServerSettings self_)
			{
				this.owner = self_;
			}

			/// <summary>
			/// Waits 60 seconds, adds one to the settings object's iServerTime through a late-bound
			/// addition, clears the guard, and ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state) {
				case 1: {
					return false;
				}
				case 2: {
					Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "iServerTime", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.LocalSettingsScript, "iServerTime"), 1));
					owner.ifnServerTimeState = 0;
					break;
				}
				default: {
					// A run started while another is still waiting falls straight to the end
					// without counting, so only one increment is pending at a time.
					if (owner.ifnServerTimeState == 0)
					{
						owner.ifnServerTimeState = 1;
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
		/// <summary>
		/// Team index captured at construction; GetEnumerator copies it into each enumerator so
		/// separate runs don't share a value.
		/// </summary>
		internal int iTempTeam;

		internal ServerSettings owner;

		public SectionEndCoroutine(int iTempTeam, ServerSettings self_)
		{
			this.iTempTeam = iTempTeam;
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(iTempTeam, owner);
		}

		[Serializable]
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			/// <summary>
			/// Per-run copy of the team index, set once in the constructor.
			/// </summary>
			internal int iTempTeam;

			internal ServerSettings owner;

			public Enumerator(int iTempTeam, ServerSettings self_)
			{
				this.iTempTeam = iTempTeam;
				this.owner = self_;
			}
		}
	}
}
