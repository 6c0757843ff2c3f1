/*
 * Coroutines here drive account creation, host-list refreshes, delayed audio and auto-login
 * timers, an FPS watchdog that lowers draw distances, the fullscreen toggle, master server
 * re-registration and lost-sync disconnects. Account creation validates the entered name, password
 * and email locally, asks the account server whether the name exists, creates it, then starts
 * fnLogin. Several coroutines use an integer state field as a busy flag: 1 while running and 0
 * when idle. A repeated StartCoroutine call during that window does nothing.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class LocalSettings : MonoBehaviour {
	/// <summary>
	/// Every failed rule sets bFoundNewAccountError and most show their own message box, so one
	/// attempt can raise several boxes. bFoundIllegalChar keeps only the last field found bad,
	/// checked as name (1), password (2), then email (3). A bad character in both name and email
	/// leaves 3, so only the email message appears.
	/// </summary>
	IEnumerator fnCreateNew() { // written fnLogin: this is the account creation that Update starts as fnCreateNew
		bFoundNewAccountError = false;
		bFoundIllegalChar = 0;
		bJustCreateNewAccount = false;
		
		// An address lacking both "@" and "." fails both checks and shows the same message twice.
		if (sEmail.Contains("@") == false) {
			bFoundNewAccountError = true; 
			fnMessageBox("Please enter a valid email address. Fake email addy will prevent you from making changes to your account in the future. (We'll never message you unless you email us first)");
		}
		if (sEmail.Contains(".") == false) {
			bFoundNewAccountError = true; 
			fnMessageBox("Please enter a valid email address. Fake email addy will prevent you from making changes to your account in the future. (We'll never message you unless you email us first)");
		}
		
		// Every character must appear somewhere in sUsernamechars; empty strings pass these loops
		// and are caught by the blank checks further down.
		foreach (char ch in sPlayer1Name) {
			if (sUsernamechars.Contains(ch.ToString()) == false) {
				bFoundNewAccountError = true; 
				bFoundIllegalChar = 1;
			}
		}
		foreach (char ch in sPassword) {
			if (sUsernamechars.Contains(ch.ToString()) == false) {
				bFoundNewAccountError = true; 
				bFoundIllegalChar = 2;
			}
		}
		foreach (char ch in sEmail) {
			if (sUsernamechars.Contains(ch.ToString()) == false) {
				bFoundNewAccountError = true; 
				bFoundIllegalChar = 3;
			}
		}
		// Filter lists are split on newlines. Entries shorter than 3 characters are skipped, and
		// matching is a case-insensitive substring test on the login.
		if (aFLines.length <= 1) aFLines = sUsernameFilter.Split(new string[] { "\n" }, StringSplitOptions.None);
		foreach (string FL in aFLines) {
			if (FL.Length >= 3 && sPlayer1Name.ToLower().Contains(FL.ToLower())) {
				bFoundNewAccountError = true; 
				fnMessageBox("Your login cannot contain reserved words or offensive references");
			}
		}
		if (aFilter.length <= 1) aFilter = sSFXFilter.Split(new string[] { "\n" }, StringSplitOptions.None);
		foreach (string FL in aFilter) {
			if (FL.Length >= 3 && sPlayer1Name.ToLower().Contains(FL.ToLower())) {
				bFoundNewAccountError = true; 
				fnMessageBox("Your login cannot contain reserved words or offensive references");
			}
		}
		if (bFoundIllegalChar == 1) fnMessageBox("Your Login cannot contain reserved words or non-standard characters."); 
		if (bFoundIllegalChar == 2) fnMessageBox("Your Password cannot contain non-standard characters."); 
		if (bFoundIllegalChar == 3) fnMessageBox("Your Email address cannot contain non-standard characters."); 
		// StartsWith here is a case-sensitive comparison, so only a lowercase "player" prefix is
		// caught.
		if (sPlayer1Name.StartsWith("player")) {
			bFoundNewAccountError = true; 
			fnMessageBox("Your Login cannot start with the word 'Player'. (We are not 'player haters', but it is a reserved username prefix)");
		}
		if (sPlayer1Name.StartsWith("--")) {
			bFoundNewAccountError = true; 
			fnMessageBox("Your Login cannot contain reserved words or non-standard characters.");
		}
		if (sPlayer1Name.Contains(" ")) {
			bFoundNewAccountError = true; 
			fnMessageBox("Your Login cannot contain spaces.");
		}
		if (sPlayer1Name.ToLower() == sPassword.ToLower()) {
			bFoundNewAccountError = true; 
			fnMessageBox("Your Login cannot be the same as your Password.");
		}
		if (sPlayer1Name == string.Empty) {
			bFoundNewAccountError = true; 
			fnMessageBox("Your Login cannot be blank.");
		}
		if (sPassword == string.Empty) {
			bFoundNewAccountError = true; 
			fnMessageBox("Your Password cannot be blank.");
		}
		
		// 1. Check if account Exists!
		if (bFoundNewAccountError == false) {
			// iShowLoginCreateNew tracks the stage relative to TheOffset: 2 while checking the
			// name, 3 while creating, then 0 or 1 at the end.
			iShowLoginCreateNew = 2 + TheOffset;
			// The N3 query asks whether the login exists; bSFX chooses which account host is
			// asked.
			if (bSFX) www = new WWW ("http://accounts-a.example/cgi-win/xvssf.exe?N3" + sPlayer1Name);
			else      www = new WWW ("http://accounts-b.example/cgi-win/qlegacy/qlegacy.exe?N3" + sPlayer1Name);
			yield return www;
			bAccountDoesntExist = false;

			if (www.error == null) {
				string[] fnLoginResults;
				string sSplit=www.data;
				sDebugReply = www.data;
				fnLoginResults = sSplit.Split(new string[] { " " }, StringSplitOptions.None);
				// The reply is split on spaces. A first token of "ok" means the name is taken.
				// "notfound" counts as free only when the reply also echoes this login, ignoring
				// case.
				if (fnLoginResults[0] == "ok") { 
					iCreateNewErrorFound = 0;
					fnMessageBox("The username `"+sPlayer1Name+"` is already taken. (Try picking a different name, or simply add numbers at the end of this one).");
				} else if (fnLoginResults[0].Contains("notfound") && sSplit.ToLower().Contains(sPlayer1Name.ToLower())) {
					iCreateNewErrorFound = 0;
					bAccountDoesntExist = true;
					// Create New Account!
					iShowLoginCreateNew = 3 + TheOffset;
					// The N4 request sends login, password and email joined by "|".
					if (bSFX) www = new WWW ("http://accounts-a.example/cgi-win/xvssf.exe?N4" + sPlayer1Name + "|" + sPassword + "|" + sEmail );
					else      www = new WWW ("http://accounts-b.example/cgi-win/qlegacy/qlegacy.exe?N4" + sPlayer1Name + "|" + sPassword + "|" + sEmail );
					yield return www;
					if (www.error == null) {
						sDebugReply = www.data;
					}
					// The reply to the create request is only stored in sDebugReply, and login
					// starts whatever it says. bJustCreateNewAccount marks this path for the final
					// stage choice.
					bJustCreateNewAccount = true; iLastMusic = -1;
					iShowLoginCreateNew = 0 + TheOffset;
					StartCoroutine(fnLogin ());
					fnDelaySinceKeyChange(0.25f);
				} else {
					// Any other reply, like a network error below, waits 5 seconds and counts a
					// failure. Failures 1 and 2 set bTriggerNewAccountCreate to ask for another
					// attempt. The third shows the message and resets the count.
					yield return new WaitForSeconds(5);
					iCreateNewErrorFound++;
					if (iCreateNewErrorFound >= 3) {
						fnMessageBox("Unable to contact game server in order to create a new account. Check your internet connection and try again.");
						iCreateNewErrorFound = 0;
					}	else bTriggerNewAccountCreate = true;
				}
			} else {
				yield return new WaitForSeconds(5);
				iCreateNewErrorFound++;
				if (iCreateNewErrorFound >= 3) {
					fnMessageBox("Unable to contact game server in order to create a new account. Check your internet connection and try again.");
					iCreateNewErrorFound = 0;
				}	else bTriggerNewAccountCreate = true;
			}
			// Stage 0 follows a create; otherwise stage 1 returns to the form.
			if (bJustCreateNewAccount == true) iShowLoginCreateNew = 0 + TheOffset; else iShowLoginCreateNew = 1 + TheOffset;
		}
	}
	
	/// <summary>
	/// The state stays 1 for 4 seconds after a request, so calls in that window are ignored unless
	/// bForceFresh is true. lastHostListRequest uses real time, which is unaffected by timeScale.
	/// </summary>
	IEnumerator fnRefreshList(bool bForceFresh) 
	{
		if (ifnRefreshListState == 0 || bForceFresh == true) {
			ifnRefreshListState = 1;
			MasterServer.RequestHostList (gameName);
			lastHostListRequest = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(4f);
			ifnRefreshListState = 0;
		}
	}
	
	/// <summary>
	/// Four refresh requests at 2-second intervals; the call at 2 seconds finds the first request's
	/// state still 1 and does nothing.
	/// </summary>
	IEnumerator fnInvokes() {
		StartCoroutine(fnRefreshList (false));
		yield return new WaitForSeconds(2f);
		StartCoroutine(fnRefreshList (false));
		yield return new WaitForSeconds(2f);
		StartCoroutine(fnRefreshList (false));
		yield return new WaitForSeconds(2f);
		StartCoroutine(fnRefreshList (false));
	}
	
	/// <summary>
	/// Each check waits 5 seconds only if bLoadingAudioPlaying is true at that moment, so the delay
	/// runs from 10 seconds up to 50. Only a dedicated instance then presses "anonymous".
	/// </summary>
	IEnumerator fnAutoClickMusicCD() {
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		if (bLoadingAudioPlaying) yield return new WaitForSeconds(5f);
		yield return new WaitForSeconds(10f);
		if (bDedicated) fnButtonAction("anonymous");
	}
	
	/// <summary>
	/// Sets bLoadingAudioPlaying after 15 seconds; the Force variant below waits 30.
	/// </summary>
	IEnumerator fnAllowHitSoundsToBePlayed() {
		yield return new WaitForSeconds(15f);
		bLoadingAudioPlaying = true;
	}
	IEnumerator fnAllowHitSoundsToBePlayedForce() {
		yield return new WaitForSeconds(30f);
		bLoadingAudioPlaying = true;
	}
	
	/// <summary>
	/// Runs only when logged in, not already running, and with the server list and GUI at or below
	/// TheOffset. Counters rise by iFPSWait seconds while FPS is low and fall otherwise, floored at
	/// 0. With iFPSWait 1, five low samples in a row cut the two visibility distances by 5 and
	/// MinHighQualityDistance by 2.
	/// </summary>
	IEnumerator CriticalMenuFPSCount() { // written fnSitBackAndDebug; Update starts it as CriticalMenuFPSCount
		if (bLoggedIn == true && iCriticalMenuFPSCountState == 0 && (iShowServerList == TheOffset || ShowGUI <= TheOffset)) {
			iCriticalMenuFPSCountState = 1;
			yield return new WaitForSeconds(iFPSWait);

			if (Network.peerType != NetworkPeerType.Disconnected && bDedicated == false) {
				if (iFPS <= 15) iLowFPSCount += iFPSWait; else iLowFPSCount -= iFPSWait;
				if (iLowFPSCount < 0) iLowFPSCount = 0;
				if (iLowFPSCount >= 5) { iLowFPSCount = 0; 
					MaxVisibilityDistance = MaxVisibilityDistance -5;
					TreeMaxVisibilityDistance = TreeMaxVisibilityDistance -5;
					MinHighQualityDistance = MinHighQualityDistance -2; 
				}
			}
			// The very-low threshold is 11 FPS for a host with iHostType 1, 15 for other hosts and
			// 10 for clients. Reaching 10 seconds cues iCueLowFPS when iQuality is above 1.
			if (((dynamic)ServerSettingsScript).bIAmServer == true) if (iHostType == 1) { if (iFPS <= 11) iVeryLowFPSCount += iFPSWait; else iVeryLowFPSCount -= iFPSWait; } else { if (iFPS <= 15) iVeryLowFPSCount += iFPSWait; else iVeryLowFPSCount -= iFPSWait; }
			else { if (iFPS <= 10) iVeryLowFPSCount += iFPSWait; else iVeryLowFPSCount -= iFPSWait; }
			if (iVeryLowFPSCount < 0) iVeryLowFPSCount = 0;
			if (iVeryLowFPSCount >= 10) { 
				if (iQuality > 1) iCueLowFPS = 1;
				iVeryLowFPSCount = 0; } 
			iCriticalMenuFPSCountState = 0;
		}
		// Leaving those conditions resets both counters. The clamps below run on every call, even
		// when the guard skipped the measurement.
		if (iShowServerList > TheOffset || ShowGUI > TheOffset || bLoggedIn == false) { iVeryLowFPSCount = 0; iLowFPSCount = 0; }
		if (MaxVisibilityDistance < MinMaxVisibilityDistance) MaxVisibilityDistance = MinMaxVisibilityDistance;
		if (MaxVisibilityDistance > MaxMaxVisibilityDistance) MaxVisibilityDistance = MaxMaxVisibilityDistance;
		if (TreeMaxVisibilityDistance < TreeMinMaxVisibilityDistance) TreeMaxVisibilityDistance = TreeMinMaxVisibilityDistance;
		if (TreeMaxVisibilityDistance > TreeMaxMaxVisibilityDistance) TreeMaxVisibilityDistance = TreeMaxMaxVisibilityDistance;
		if (MinHighQualityDistance < 36) MinHighQualityDistance = 36;
		if (MinHighQualityDistance > 45) MinHighQualityDistance = 45;
	}
	
	/// <summary>
	/// The 1-second busy flag stops a second toggle from firing while the first is still applying.
	/// </summary>
	IEnumerator fnFullscreenToggle() { // written fnCommitFullScreenChanges; Update starts it as fnFullscreenToggle
		if (ifnFullscreenToggleState == 0) {
			ifnFullscreenToggleState = 1;
			fnRestWindowPositions();
			fnButtonAction("fullscreen");
			yield return new WaitForSeconds(1f);
			ifnFullscreenToggleState = 0;
		}
	}
	
	/// <summary>
	/// The cue is cleared before anything else, and nothing more happens unless this instance is
	/// connected. Registration waits 2 seconds after unregistering. The variables string is vote
	/// status, good votes and bad votes, then a platform tag, then the country when shown, all
	/// joined by "|".
	/// </summary>
	IEnumerator fnReRegisterMasterServer() {
		bCueReRegisterMasterServer = false;
		if (Network.peerType != NetworkPeerType.Disconnected) {
			MasterServer.UnregisterHost ();
			yield return new WaitForSeconds(2f);
			fnUpdateServerName();
			if (((dynamic)ServerSettingsScript).bGoodServerProblemFound == false) {
				sServerVariables = sServerVoteStatus+"|"+iServerGoodVote.ToString()+"|"+iServerBadVote.ToString();
				if (bKong == true) sServerVariables += "|KONG"; else if (bSFX == true) sServerVariables += "|SFX"; else sServerVariables += "|SR";
				if (TheCountry != string.Empty && iShowCountry >= 1) sServerVariables = sServerVariables + "|" + TheCountry;
				MasterServer.RegisterHost(gameName, sServerVariables, ServerName);
			}
		}
	}
	
	/// <summary>
	/// For each cue, the lost-sync notice is sent unless suppressed, and suppression is reset for
	/// next time. The cue stays set for 15 seconds while fnDisconnect runs. If both cues are set,
	/// the blocks run one after the other, holding the busy flag for up to 30 seconds.
	/// </summary>
	IEnumerator fnLostSync() { // written fnFixLostSync; Update starts it as fnLostSync
		if (ifnLostSyncSTate == 0) {
			ifnLostSyncSTate = 1;
			if (bCueDisconnect == true) {
				if (bDontShowLostSyncMessage == false) {
					if (TheCountry != string.Empty && iShowCountry >= 1) ServerSettings.SendMessage("JoinedCountry",TheCountry);
					ServerSettings.SendMessage("LostSync",sPlayer1Name);
				}
				bDontShowLostSyncMessage = false;
				StartCoroutine(fnDisconnect());
				yield return new WaitForSeconds(15f);
				bCueDisconnect = false;
			}
			if (bCueDisconnectIdle == true) {
				if (bDontShowLostSyncMessage == false) {
					if (TheCountry != string.Empty && iShowCountry >= 1) ServerSettings.SendMessage("JoinedCountry",TheCountry);
					ServerSettings.SendMessage("LostSyncIdle",sPlayer1Name);
				}
				bDontShowLostSyncMessage = false;
				StartCoroutine(fnDisconnect());
				yield return new WaitForSeconds(15f);
				bCueDisconnectIdle = false;
			}
			ifnLostSyncSTate = 0;
		}
	}
}
