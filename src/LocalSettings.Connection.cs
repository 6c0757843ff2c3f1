/*
 * Runs the networking side of this MonoBehaviour on Unity's legacy Network and MasterServer APIs.
 * It tests NAT reachability, starts a server and registers it with the master server, and handles
 * Unity's connect and disconnect callbacks. It also resets player state on logout and runs small
 * per-frame GUI animations. Many counters are stored shifted by TheOffset: code subtracts
 * TheOffset to read the real value and adds it when writing, so a stored TheOffset means zero.
 * MakeServerListWindow is a GUI window callback run on every GUI pass, so its timed host-list
 * refresh and the TestConnection polling state persist in fields between calls.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class LocalSettings : MonoBehaviour
{
	/// <summary>
	/// Exposes the hand-written coroutine class's enumerator so it can be passed to StartCoroutine.
	/// </summary>
	public IEnumerator fnDelayediGetKeyState() { return new DelayediGetKeyStateCoroutine(this).GetEnumerator(); }
	
	public void OnFailedToConnectToMasterServer (NetworkConnectionError info)
	{
		// When the master server can't be reached, the IP lookup and the timed list refresh
		// coroutines are started again.
		StartCoroutine_Auto (fnGetIP ());
		StartCoroutine_Auto (fnTimedListRefresh ());
	}
	
	public void OnFailedToConnect (NetworkConnectionError info)
	{
		// Only these four error codes show a message; any other code shows none but still restores
		// the join menu and clears the wait state below.
		if (info == NetworkConnectionError.ConnectionFailed) {
			fnMessageBox ("Unable to connect. Try joining another game.");
		} else if (info == NetworkConnectionError.TooManyConnectedPlayers) {
			fnMessageBox ("This game is already full. Try joining another server.");
		} else if (info == NetworkConnectionError.CreateSocketOrThreadFailure) {
			fnMessageBox ("Internal error while attempting to initalize network interface.");
		} else if (info == NetworkConnectionError.NoError) {
			fnMessageBox ("Unable to connect. Please try again.");
		}
		
		// A dedicated server has no join menu to return to.
		if (!bDedicated) {
			bShowJoinGameMenu = true;
		}
		// Storing TheOffset sets the please-wait display to a real value of zero.
		iShowPleaseWait = TheOffset;
		ifnRemovePleaseWaitState = 0;
	}
	
	public void TestConnection ()
	{
		// Meant to be polled until doneTesting is true; Undetermined leaves it false so the next
		// call tests again, and PublicIPNoServerStarted leaves it unchanged.
		natCapable = Network.TestConnection (); 
		if (natCapable == ConnectionTesterStatus.Error) {
			testMessage = "Problem determining NAT capabilities";
			doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.Undetermined) {
			testMessage = "Undetermined NAT capabilities";
			doneTesting = false;
		} else if (natCapable == ConnectionTesterStatus.PublicIPIsConnectable) {
			testMessage = "Directly connectable public IP address.";
			Network.useNat = false;
			doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.PublicIPPortBlocked) {
			testMessage = "Non-connectble public IP address (port " + serverPort + " blocked), running a server is impossible.";
			Network.useNat = false;
			// Port blocked: the first call switches to a NAT test and opens a 10 second window,
			// and the NAT result overwrites natCapable so later calls follow that branch. Example:
			// blocked at Time.time 3 gives timer 13; a later call still in this branch at 13.5
			// enables NAT and finishes.
			if (!probingPublicIP) {
				natCapable = Network.TestConnectionNAT ();
				probingPublicIP = true;
				timer = Time.time + 10;
			} else if (Time.time > timer) {
				probingPublicIP = false;
				Network.useNat = true;
				doneTesting = true;
			}
		} else if (natCapable == ConnectionTesterStatus.PrivateIPHasNATPunchThrough) {
			// probingPublicIP is still true only when this result came from the NAT probe started
			// in the port-blocked branch.
			if (probingPublicIP) {
				testMessage = "Non-connectable public IP address (port " + serverPort + " blocked), NAT punchthrough can circumvent the firewall.";
			} else {
				testMessage = "NAT punchthrough capable. Enabling NAT punchthrough functionality.";
			}
			Network.useNat = true;
			doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.PrivateIPNoNATPunchthrough) {
			testMessage = "Cannot do NAT punchthrough, filtering NAT enabled hosts for client connections, local LAN games only.";
			// Clients use filterNATHosts to skip hosts they could not reach without punchthrough.
			filterNATHosts = true;
			Network.useNat = true;
			doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.PublicIPNoServerStarted) {
			testMessage = "master server: " + MasterServer.ipAddress + " Ready to host game via a public IP.";
		} else {
			testMessage = "Error in test routine, got " + natCapable;
		}
	}

	public void MakeServerListWindow (int id)
	{
		if (!hideTest) {
			GUILayout.Label (testMessage);
			
			// Passing true forces a fresh test instead of reusing the cached result; the probe
			// flags are cleared so polling restarts from the beginning.
			if (GUILayout.Button ("Retest connection")) {
				probingPublicIP = false;
				doneTesting = false;
				natCapable = Network.TestConnection (true);
			} 
		}
		
		if (Network.peerType == NetworkPeerType.Disconnected) {
			GUILayout.BeginHorizontal ();
			GUILayout.Space (10);
			if (GUILayout.Button ("Start Server")) {
				fnStartServer ();
			}
			// This runs on every GUI pass, so without a click the host list is requested once per
			// hostListRefreshTimeout seconds; storing the request time restarts that interval.
			if (GUILayout.Button ("Refresh available Servers") || Time.realtimeSinceStartup > lastHostListRequest + hostListRefreshTimeout) {
				MasterServer.RequestHostList (gameName);
				lastHostListRequest = Time.realtimeSinceStartup;
			}
			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();
			GUILayout.Space (5);
			// The server list is built only while disconnected; a connected peer sees only the
			// Disconnect button.
			fnBuildListData ();
			
		} else {
			if (GUILayout.Button ("Disconnect")) {
				StartCoroutine_Auto (fnDisconnect ());
			}
			
			GUILayout.FlexibleSpace ();
		}
		// A rectangle larger than the window makes the whole window a drag handle.
		GUI.DragWindow (new Rect (0, 0, 1000, 1000));
	}
	
	public void fnStartServer ()
	{
		if (Network.peerType == NetworkPeerType.Disconnected) {
			fnGenerateSectionVariant ();
			sJoinedServerName = "null";
			if (bDedicated) {
				fnDedicatedQuality ();
			}
			iServerTime = TheOffset;
			iShowServerList = 0 + TheOffset;
			iSinceJoinedGame = 0;
			aChat.Clear ();
			fnResetLocalScore ();
			// iMaxPlayersTemp is the count actually opened. Outside the editor, a max below 2
			// becomes 4 with host type 2; host type 1 always means 2 players.
			iMaxPlayersTemp = iMaxPlayers;
			if (iMaxPlayers < 2 || iMaxPlayers == null) {
				if (!Application.isEditor) {
					iMaxPlayers = 4;
					iMaxPlayersTemp = iMaxPlayers;
					iHostType = 2;
				}
			} 
			if (iHostType == 1) {
				iMaxPlayersTemp = 2;
			} 
			// The host restriction caps the count only when it is at least 4. Example: iMaxPlayers
			// 10 with restriction 6 gives 6, with restriction 3 it stays 10, and iMaxPlayersMax
			// then clamps both values.
			if (iMaxPlayersTemp > iHostMaxPlayerRestriction && iHostMaxPlayerRestriction >= 4) {
				iMaxPlayersTemp = iHostMaxPlayerRestriction;
			}
			if (iForceNat == 2) {
				if ((typeof(Network) == null) && (Network.useNat == false)) {
					Network.useNat = true;
				}
			} else if (iForceNat == 1) {
				// iForceNat 1 forces NAT on and 0 forces it off, overriding the TestConnection
				// outcome.
				Network.useNat = true;
			} else if (iForceNat == 0) {
				Network.useNat = false;
			}
			ChangeShowGUI = 0;
			if (sPlayer1Name == null || sPlayer1Name == string.Empty) {
				// Random.Range with ints excludes the max, so each digit is 0 to 8, e.g.
				// "player3071".
				sPlayer1Name = "player" + Random.Range (0, 9) + Random.Range (0, 9) + Random.Range (0, 9) + Random.Range (0, 9);
			}
			if (iMaxPlayers > iMaxPlayersMax)
				iMaxPlayers = iMaxPlayersMax;
			if (iMaxPlayersTemp > iMaxPlayersMax)
				iMaxPlayersTemp = iMaxPlayersMax;
			if (serverPort == null)
				serverPort = 25000;
			// Security has to be initialized before InitializeServer for it to apply to this
			// server.
			Network.InitializeSecurity ();
			fnUpdateServerName ();
			// A "problematic" vote status caps both counts at 4 after the other limits, and tells
			// the host why.
			if (sServerVoteStatus == "problematic") {
				if (iMaxPlayers > 4 || iMaxPlayersTemp > 4) {
					iMaxPlayers = 4;
					iMaxPlayersTemp = iMaxPlayers;
					fnMessageBox ("Your server rating is below average. As a result, you are only allowed to host games with 4 players max.");
				}
			}
			
			
			// A dedicated server opens every slot. A playing host fills one slot itself, so 4
			// players open 3 connections; a two-player game opens none when the debug value is at
			// least 1 or in the editor.
			if (bDedicated) {
				Network.InitializeServer (iMaxPlayersTemp, serverPort);
			} else {
				if (iMaxPlayersTemp == 2) {
					if (sPlayer1Debug - TheOffset >= 1 || Application.isEditor) {
						Network.InitializeServer (0, serverPort);
					} else {
						Network.InitializeServer (iMaxPlayersTemp - 1, serverPort);
					}
				} else Network.InitializeServer (iMaxPlayersTemp - 1, serverPort);
				
			}
			if (ServerName == null || ServerName == string.Empty) {
				ServerName = "Generic Team Capture";
			}
			
			if (Application.isEditor)
				UnityEngine.Debug.Log ("fnStartServer: bDedicated: " + bDedicated + " iMaxPlayersTemp: " + iMaxPlayersTemp + " iMaxPlayers: " + iMaxPlayers + " ServerName: " + ServerName + " sServerVoteStatus: " + sServerVoteStatus);
			fnShowMeritDebug ();
			// Pipe-delimited host comment: vote status, good votes, bad votes, platform tag and
			// optionally the country, e.g. "problematic|2|7|SR".
			sServerVariables = sServerVoteStatus + "|" + iServerGoodVote + "|" + iServerBadVote;
			if (bKong) {
				sServerVariables = sServerVariables + "|KONG";
			} else if (bSFX) {
				sServerVariables = sServerVariables + "|SFX";
			} else {
				sServerVariables = sServerVariables + "|SR";
			}
			if (TheCountry != string.Empty && iShowCountry >= 1) {
				sServerVariables = sServerVariables + "|" + TheCountry;
			}
			MasterServer.RegisterHost (gameName, sServerVariables, ServerName);
			// DontRequireReceiver lets objects without an OnNetworkLoadedLevel handler ignore the
			// broadcast instead of logging an error.
			foreach (GameObject oTempLevel in FindObjectsOfType(typeof(GameObject))) {
				oTempLevel.SendMessage ("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
			}
		} else {
			fnMessageBox ("You will need to disconnect from the current server before hosting a new game.");
		}
	}
	
	public void OnDisconnectedFromServer (NetworkDisconnection info)
	{
		// Reloads the last scene in the build list before the messages are shown.
		Application.LoadLevel (Application.levelCount - 1);
		
		
		if (info == NetworkDisconnection.LostConnection) {
			fnMessageBox ("Connection with the game server was lost. Try joining another game.");
		} else if (info == NetworkDisconnection.Disconnected && iDisconnectState == 0) {
			fnMessageBox ("The game was ended by the server owner. Try joining another game.");
		}
		
		iSaveSettingsState = 0;
		// Settings are saved on disconnect only after iAutoSaveCount reaches 60.
		if (iAutoSaveCount >= 60) {
			StartCoroutine_Auto (fnSaveSettings ());
		}
		
		if (bKong) {
			StartCoroutine ("fnReconnectKong"); // by name, see LocalSettings.Update.cs
			StartCoroutine_Auto (fnSubmitKongScore ());
		}
		findAudioListeners ();
		iArrowHelp = 0;
		// Moves the beta logo below the screen so fnBetaLogo slides it back up.
		iBetaYPos = UnityEngine.Screen.height + 90;
		if (!bDedicated) {
			bShowJoinGameMenu = true;
		}
	}
	
	
	public void OnConnectedToServer ()
	{
		foreach (GameObject oTempLevel in FindObjectsOfType(typeof(GameObject))) {
			oTempLevel.SendMessage ("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
		}
		// This transform gets the message directly as well, in addition to the objects found by
		// the search.
		if (NetworkLoadedLevelTransform != null) 
			NetworkLoadedLevelTransform.SendMessage ("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
	}
	
	public void fnShowMeritDebug ()
	{
		if (Application.isEditor) 
			UnityEngine.Debug.Log ("fnShowMeritDebug  >>>  sPlayer1Merit:" + (sPlayer1Merit - TheOffset));
	}
	
	/// <summary>
	/// Returns every player field to its logged-out default, written in the offset form (for
	/// example, weapon 2 is stored as 2 + TheOffset). It then shows the login screen, restarts the
	/// IP lookup and recomputes merit from the reset values.
	/// </summary>
	public void fnLogOut ()
	{
		iSaveSettingsErrorFound = 0;
		sPlayer1ScoreLine = "";
		iLoginErrorCount = 0;
		sPlayer1NameCRC = 0;
		sPlayer1AchiveMerit = 0;
		bAlteredMeritBasedOnAchievements = false;
		sPlayer1Merit = TheOffset;
		sPlayer1Weapon = 2 + TheOffset;
		sPlayer1SecWeapon = 0 + TheOffset;
		sPlayer1Captures = 0 + TheOffset;
		sPlayer1RPG = 0 + TheOffset;
		sPlayer1Scope = 0 + TheOffset;
		sPlayer1RPGBullets = TheOffset;
		sPlayer1Debug = 0 + TheOffset;
		sPlayer1Status = 0 + TheOffset;
		sPlayer1Status2 = 0 + TheOffset;
		sPlayer1StatusLine = "";
		sPlayer1Rank = 0 + TheOffset;
		sPlayer1CaptureCount = (0.0001f);
		sPlayer1CaptureCount2 = (0.0001f);
		iLastSpawnMeritLevel = 0;
		iLastCaptures = 0;
		iTempMeritLevel = 0;
		iTempMerit = 0;
		iTempMerPercent = (0.001f);
		sPlayer1Kills = TheOffset;
		sPlayer1Points = TheOffset;
		sPlayer1Debug = TheOffset;
		iDestorySelf = TheOffset;
		iAccept = TheOffset;
		
		// +++++++++++++++ LOGIN STUFF
		iShowLogin = 1 + TheOffset;
		iShowMain = 0 + TheOffset;
		iShowLoginCreateNew = 0 + TheOffset;
		iShowMSG = 0 + TheOffset;
		iShowSpawn = 0 + TheOffset;
		iShowScores = 0 + TheOffset;
		iShowChat = 0 + TheOffset;
		iShowTips = 0 + TheOffset;
		iShowSettings = 0 + TheOffset;
		iShowServerList = 0 + TheOffset;
		sPlayer1Merit = 0 + TheOffset;
		bLoggedIn = false;
		
		bAnonymous = false;
		iLoginState = 0;
		TheAchievements = "nil";
		TheSettings = "nil";
		bLoadedSettings = false;
		
		//++++++++++++++++ DATES
		bLoadedNewDate = false;
		bLoadedOldDate = false;
		iMaxGetDate = 0;
		fnResetAchieveVars ();
		
		// +++++++++++++++++ IP
		fnResetLocalScore2 ();
		StartCoroutine_Auto (fnGetIP ());
		iShowLoadingText = 1 + TheOffset;
		fnCalcMerit ();
		
	}
	
	
	public IEnumerator fnTimedRefreshList ()
	{
		iRefresherState = 1;
		// iRefresherSpeed is divided by 1000, so it is given in milliseconds; iRLCounter is
		// cleared only after the wait ends.
		yield return new WaitForSeconds (iRefresherSpeed / 1000);
		iRLCounter = 0;
	}
	
	public IEnumerator InsantiatedFirePrefab ()
	{
		// Random.value can reach 1, so point ranges from 0 to 2249 and 0 to 50 covers 51 values,
		// about a 2.3% chance per call.
		var point = Mathf.Floor ((Random.value * 2249));
		if (point >= 0 && point <= 50) {
			// Owner 1 spawns the effect locally only; otherwise Network.Instantiate in group 0
			// spawns it on every peer.
			if (ParticlePrefabOwner == 1) {
				Instantiate (gunFire1FVisual, SC.position, SC.rotation);
			} else {
				Network.Instantiate (gunFire1FVisual, SC.position, SC.rotation, 0);
			}
		}
		yield break;
	}
	
	public void fnScoresDebug ()
	{
		// Accuracy is hits / (hits + misses) * 100, and the 0.0001 terms keep the division
		// defined. Example: 3 hits and 1 miss give about 75. With no shots it is 100, and results
		// are clamped to 1 to 100.
		if (sPlayer1HitScore - TheOffset + (sPlayer1MissScore - TheOffset) > 0) {
			sPlayer1AccuracyScore = TheOffset + ((sPlayer1HitScore - TheOffset + 0.0001f) / ((sPlayer1HitScore - TheOffset) + (sPlayer1MissScore - TheOffset) + 0.0001f)) * 100;
		} else {
			sPlayer1AccuracyScore = 100 + TheOffset;
		}
		if (sPlayer1AccuracyScore - TheOffset < 1) {
			sPlayer1AccuracyScore = 1 + TheOffset;
		} 
		if (sPlayer1AccuracyScore - TheOffset > 100) {
			sPlayer1AccuracyScore = 100 + TheOffset;
		}
		sPlayer1AccuracyScoreString = sPlayer1AccuracyScore.ToString ();
		// When the string holds a decimal point, its last two characters are dropped and the rest
		// is parsed back as an integer, still including TheOffset.
		if (sPlayer1AccuracyScoreString.Contains (".")) {
			sPlayer1AccuracyScoreString = sPlayer1AccuracyScoreString.Substring (0, sPlayer1AccuracyScoreString.Length - 2);
			sPlayer1AccuracyScore = UnityBuiltins.parseInt (sPlayer1AccuracyScoreString);
		}
		dKills = (sPlayer1KillsScore - TheOffset);
		dDeaths = (sPlayer1DeathsScore - TheOffset);
		dCaptures = (sPlayer1CapturesScore - TheOffset);
		dHit = (sPlayer1HitScore - TheOffset);
		dMiss = (sPlayer1MissScore - TheOffset);
		// The d-prefixed fields hold the real values with TheOffset removed.
		dAccuracy = (int)(sPlayer1AccuracyScore - TheOffset);
		dMinutes = (sPlayer1MinutesScore - TheOffset);
		sIntTest = "4310431.5";
		if (sIntTest.Contains (".")) {
			sIntTest = sIntTest.Substring (0, sIntTest.Length - 2);
			dIntTest = UnityBuiltins.parseInt (sIntTest);
		}
		
	}
	
	public void fnDebug ()
	{
		sPlayer1Merit_DEBUG = (sPlayer1Merit - TheOffset);
		sPlayer1Kills_DEBUG = (sPlayer1Kills - TheOffset);
	}
	
	public void fnGenerateSectionVariant ()
	{
		// The int overload of Random.Range excludes 9, so the variant is 1 to 8.
		iSectionVariant = UnityEngine.Random.Range (1, 9);
	}
	
	public void fnProcessTimedOutServerName ()
	{
		bFoundTimedOutServer1 = false;
		// The first timeout of a name adds it to list 1, a second adds it to list 2, and later
		// ones change nothing. Matching is by substring, so a stored name that contains the new
		// one counts as a match.
		if (aTimedOutServerNames1.length >= 1) {
			foreach (string aTimedOutServerName1 in aTimedOutServerNames1) {
				if (aTimedOutServerName1.Contains (sTimedOutServerName)) {
					bFoundTimedOutServer1 = true;
				}
			}
		}
		if (! bFoundTimedOutServer1) {
			aTimedOutServerNames1.Add (sTimedOutServerName);
		} else {
			bFoundTimedOutServer2 = false;
			if (aTimedOutServerNames2.length >= 1) {
				foreach (string aTimedOutServerName2 in aTimedOutServerNames2) {
					if (aTimedOutServerName2.Contains (sTimedOutServerName)) {
						bFoundTimedOutServer2 = true;
					}
				}
			}
			if (! bFoundTimedOutServer2) {
				aTimedOutServerNames2.Add (sTimedOutServerName);
			}
		}
		
		// Cleared so the next timed-out name starts empty.
		sTimedOutServerName = "";
	}
	
	public void OnKongregateAPILoaded (object userInfoString)
	{
		sTheKongInfoString = (string)userInfoString;
		if (Application.isEditor) 
			UnityEngine.Debug.Log ("KONG: OnKongregateAPILoaded - GOT KONG INFO");
		// The info string is split on '|' as id, username and token, so it needs at least three
		// fields. Login state 10 is set before fnLogin starts.
		var TheUserInfo = ((string)userInfoString).Split ("|" [0]);
		isKongregate = true;
		userId = UnityBuiltins.parseInt (TheUserInfo [0]);
		username = TheUserInfo [1];
		gameAuthToken = TheUserInfo [2];
		iLoginState = 10;
		StartCoroutine_Auto (fnLogin ());
	}
	
	public void Awake ()
	{
		fnCheckIfTemp ();
	}
	
	public IEnumerator fnSubmitKongScore ()
	{
		// Runs only while disconnected. ifnSubmitKongScoreState blocks another submission for 20
		// seconds after one begins.
		yield return new WaitForSeconds (1);
		if (Network.peerType == NetworkPeerType.Disconnected) {
			var tempMerit = sPlayer1Merit - TheOffset;
			if (isKongregate && ifnSubmitKongScoreState == 0) {
				ifnSubmitKongScoreState = 1;
				sPlayer1MeritCal = (tempMerit).ToString ();
				iKongMinutesPlayed = sPlayer1MinutesScoreKong - TheOffset;
				// When TheKongOpMached is "1", the highscore update is invoked after a 1 second
				// delay instead of immediately.
				if (string.Equals (TheKongOpMached, "1")) {
					if (Application.isEditor) 
						UnityEngine.Debug.Log ("KONG: RESUBMIT - Resubmitting merit: " + tempMerit);
					((MonoBehaviour)KongSettingsScript).Invoke ("iUpdateHighscore", 1);
				} else {
					((MonoBehaviour)KongSettingsScript).Invoke ("iUpdateHighscore", 0);
				}
				RuntimeServices.SetProperty (KongSettingsScript2, "iKongMinutesPlayed", iKongMinutesPlayed);
				yield return new WaitForSeconds (20);
				ifnSubmitKongScoreState = 0;
			}
		}
	}
	
	
	public void fnArrowTips ()
	{
		// The counter adds deltaTime, so every iArrowAnimSpeed seconds the frame advances from 1
		// to 5 and wraps back to 1.
		if (iShowComparisonText - TheOffset == 1) {
			iArrowCounter += 1 * Time.deltaTime;
			if (iArrowCounter >= iArrowAnimSpeed) {
				iArrowCounter = (0.0001f);
				iArrowAnim = iArrowAnim + 1;
				if (iArrowAnim > 5) iArrowAnim = 1;
			}
			if (iArrowAnim == 1) {
				ArrowTexture = Arrow1;
			} else if (iArrowAnim == 2) {
				ArrowTexture = Arrow2;
			} else if (iArrowAnim == 3) {
				ArrowTexture = Arrow3;
			} else if (iArrowAnim == 4) {
				ArrowTexture = Arrow4;
			} else if (iArrowAnim == 5) {
				ArrowTexture = Arrow5;
			} else {
				ArrowTexture = Arrow1;
			}
		}
		
		// The help arrow runs while tips are on, it has been shown at most 100 times and the
		// player has 20 captures or fewer.
		if (iTips >= 1 && iArrowHelp <= 100 && sPlayer1Captures - TheOffset <= 20) {
			// Entering the spawn screen starts the arrow, counts one showing and sets a 116 pixel
			// offset. The offset shrinks by iArrowAnimSpeedPixels every iArrowAnimSpeed2 seconds
			// until it reaches 0.
			if (iArrowHelpState <= 1 && iShowSpawn - TheOffset >= 1) {
				iArrowHelpState = 2;
				iArrowHelp = iArrowHelp + 1;
				iAlreadyShowedArrowHelp = 0;
				iArrowHelpOffset = 116;
			}
			
			if (iArrowHelpState >= 2) {
				iArrowCounter += 1 * Time.deltaTime;
				if (iArrowCounter >= iArrowAnimSpeed) {
					iArrowCounter = (0.0001f);
					iArrowAnim = iArrowAnim + 1;
					if (iArrowAnim > 5) iArrowAnim = 1;
				}
				iArrowCounter2 += 1 * Time.deltaTime;
				if (iArrowCounter2 >= iArrowAnimSpeed2) {
					iArrowCounter2 = (0.0001f);
					if (iArrowHelpOffset > 0)
						iArrowHelpOffset = iArrowHelpOffset - iArrowAnimSpeedPixels;
					else iArrowHelpOffset = 0;
				}
				
				if (iArrowAnim == 1) {
					ArrowTexture = Arrow1;
				} else if (iArrowAnim == 2) {
					ArrowTexture = Arrow2;
				} else if (iArrowAnim == 3) {
					ArrowTexture = Arrow3;
				} else if (iArrowAnim == 4) {
					ArrowTexture = Arrow4;
				} else if (iArrowAnim == 5) {
					ArrowTexture = Arrow5;
				} else {
					ArrowTexture = Arrow1;
				}
				// Leaving the spawn screen drops back to state 1, so the next visit counts another
				// showing.
				if (iShowSpawn - TheOffset <= 0) {
					iArrowHelpState = 1;
				}
			}
		}
	}
	
	public void fnBetaLogo ()
	{
		if (Network.peerType == NetworkPeerType.Disconnected && bLoggedIn) {
			if (iShowComparisonText <= TheOffset) {
				// Above 100 the logo rises at full speed and below 100 at a tenth of it, stopping
				// at -5.
				if (iBetaYPos < 100) {
					iBetaYPos = iBetaYPos - iBetaMovementSpeed / 10;
				} else if (iBetaYPos > -5) {
					iBetaYPos = iBetaYPos - iBetaMovementSpeed;
				} else {
					iBetaYPos = -5;
				}
				if (iBetaYPos < -5) iBetaYPos = -5;
				// GUI.DrawTexture only works during an OnGUI pass, so this has to be called from
				// one.
				GUI.DrawTexture (new Rect (-8, iBetaYPos, 150, 65), BetaLogo);
			}
		}
	}
	
	public void fnDebugKong ()
	{
		if (bKong) {
			// Minutes are read in offset form; a value below TheOffset or over TheOffset + 3000 is
			// reset to zero minutes.
			sPlayer1MinutesScoreKong = PlayerPrefs.GetInt ("kongminutesplayed");
			if (sPlayer1MinutesScoreKong < TheOffset || sPlayer1MinutesScoreKong > TheOffset + 3000) {
				sPlayer1MinutesScoreKong = TheOffset;
			}
			iKongMinutesPlayed = sPlayer1MinutesScoreKong - TheOffset;
			
			// The property is set only when the second script reference evaluates as true.
			if (RuntimeServices.ToBool (KongSettingsScript2)) RuntimeServices.SetProperty (KongSettingsScript2, "iKongMinutesPlayed", iKongMinutesPlayed);
		}
	}
}
