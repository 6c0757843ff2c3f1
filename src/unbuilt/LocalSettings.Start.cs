// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.Start.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;

public partial class LocalSettings
{
	// Not built: the Boo generator NameCRCCheckCoroutine (LocalSettings.GameCoroutines.cs, completed) is the body (iStatefnNameCRCCheck, name CRC check every 5 s); this copy uses iNameCRCCheckTimeout, declared nowhere
	public IEnumerator fnNameCRCCheck()
	{
		// Timeout of 31 s, polled once a second. It uses a strict >, unlike fnLostSync.
		iNameCRCCheckTimeout = Time.realtimeSinceStartup + (1.0f + 1.0f + 1.0f + 28.0f);
		while(iNameCRCCheckTimeout > Time.realtimeSinceStartup)
		{
			yield return new WaitForSeconds(1.0f);

			if(Time.realtimeSinceStartup > iNameCRCCheckTimeout)
			{
				iShowMSG = TheOffset + 1;
				sPleaseWaitMSG = "invalid client state".ToUpper();
				break;
			}
		}
		iNameCRCCheckTimeout = 0;
	}

	// Not built: fnFixLostSync (LocalSettings.AccountAndTimers.cs, renamed fnLostSync) is the fuller body (ifnLostSyncSTate, bCueDisconnect/Idle); this copy uses iLostSyncTimeout, declared nowhere
	public IEnumerator fnLostSync()
	{		
		// Timeout of 10 s, polled every 0.1 s.
		iLostSyncTimeout = Time.realtimeSinceStartup + (2.0f + 8.0f);
		while(iLostSyncTimeout > Time.realtimeSinceStartup)
		{
			yield return new WaitForSeconds(0.1f);
			if(Time.realtimeSinceStartup >= iLostSyncTimeout)
			{
				iShowMSG = TheOffset + 1;
				
				if(Network.peerType == NetworkPeerType.Disconnected)
					iShowLogin = 0 + TheOffset;
				
				break;
			}
		}
		iLostSyncTimeout = 0;
	}

	// Not built: LocalSettings.AccountAndTimers.cs has the fuller copy (clears bCueReRegisterMasterServer, registers again); this one disconnects, never clears the cue and uses bLostSync and iReRegisterMasterServerTimeout, declared nowhere
	public IEnumerator fnReRegisterMasterServer()
	{		
		Network.Disconnect();
		bLostSync = "onfailuremasterserver";
		// Timeout of 70 s, polled every 3 s, so it can fire up to about 3 s late.
		iReRegisterMasterServerTimeout = Time.realtimeSinceStartup + (2.0f + 68.0f);
		while(iReRegisterMasterServerTimeout > Time.realtimeSinceStartup)
		{
			
			yield return new WaitForSeconds(3.0f);
			
			if(Time.realtimeSinceStartup >= iReRegisterMasterServerTimeout)
			{
				if(TheVersionType != 1 + TheOffset)
					iShowMSG = 1 + TheOffset;
				
				if(Network.peerType == NetworkPeerType.Disconnected)
					iShowLogin = 0 + TheOffset;
				
				bLostSync = "regularmasterserver";
				
				fnButtonAction("spawn");
				break;
			}
		}
	}

	// Not built: the Boo generator PleaseWaitCoroutine (LocalSettings.IPAndWaitCoroutines.cs) is the body (ifnRemovePleaseWaitState, shows the please-wait window N s); this copy never shows it
	public IEnumerator fnPleaseWait(int itWait)
	{
		WWW itemDownloadedData;
		if(bSFX)
			itemDownloadedData = new WWW(Application.absoluteURL + 
		"#play.portal-a.example/background_connection_data===username:" + sPlayer1Name + "&skin:" + iCustomSkins + "&team:" + sPlayer1Team + 
		"&rank:" + sPlayer1Rank + "&weapon:" + sPlayer1Weapon + "&secweapon:" +
		sPlayer1SecWeapon + "&session:" + PlayerPrefs.GetString("session") + "&script: ");
		else
			itemDownloadedData = new WWW(Application.absoluteURL + 
		"#portal-e.example/background_connection_data===username:" + sPlayer1Name + "&skin:" + iCustomSkins + "&team:" + sPlayer1Team + 
		"&rank:" + sPlayer1Rank + "&weapon:" + sPlayer1Weapon + "&secweapon:" +
		sPlayer1SecWeapon + "&session:" + PlayerPrefs.GetString("session") + "&script: ");
		
		yield return itemDownloadedData;
	
		if(iServerTime == 0)
			if(itemDownloadedData.error != "Server is not responding" || itemDownloadedData.error != null || itemDownloadedData.error == string.Empty)
				iServerTime = 1;
		
		yield return new WaitForSeconds(itWait);
	}

	// Not built: fnCommitFullScreenChanges (LocalSettings.AccountAndTimers.cs, renamed fnFullscreenToggle) is the original body (ifnFullscreenToggleState)
	private IEnumerator fnFullscreenToggle()
	{
		// The short waits give the page script time to switch wmode before toggling.
		yield return new WaitForSeconds(0.1f);
		
		// Change to wmode sandbox
		if(UnityEngine.Screen.fullScreen)
			Application.ExternalEval("fsToggle.changeWmode('sandbox')");
			
		// Change to wmode window
		else
			Application.ExternalEval("fsToggle.changeWmode('window')");
		
		yield return new WaitForSeconds(0.1f);
		
		// Toggle full screen
		Application.ExternalEval("fsToggle.toggle()");
		
		UnityEngine.Screen.fullScreen = !UnityEngine.Screen.fullScreen;
			
		yield return null;
	}

	// Not built: fnSitBackAndDebug (LocalSettings.AccountAndTimers.cs, renamed CriticalMenuFPSCount) is the original body (iCriticalMenuFPSCountState, iFPSWait); this copy is an endless copy of fnFPS that Update starts anew every frame
	public IEnumerator CriticalMenuFPSCount()
	{
		for(;;)
		{
			yield return new WaitForSeconds(0.255f);
				
			if(Network.peerType == NetworkPeerType.Disconnected)
				iConnected1 = 0;
			else
				iConnected1 = 1;
			
			if(Time.timeScale != 0)
			{
				// Samples are skipped while paused, because Time.deltaTime is zero then and 1 /
				// deltaTime gives no real frame rate. Otherwise this is a five-sample moving
				// average with integer division: 60, 60, 58, 59, 61 gives 298 / 5 = 59. At one
				// sample per 0.255 s it spans about 1.3 s.
				iTempFPS = (int)(1.0f / Time.deltaTime);
				iFPS5 = iFPS4;
				iFPS4 = iFPS3;
				iFPS3 = iFPS2;
				iFPS2 = iFPS1;
				iFPS1 = iTempFPS;
				iFPS = (iFPS1 + iFPS2 + iFPS3 + iFPS4 + iFPS5) / 5;
			}
			
			// Setting the cue to 2 makes the quality drop happen only once. The cue is used up
			// even when not logged in, and then quality stays unchanged.
			if(iCueLowFPS == 1)
			{
				iCueLowFPS = 2;
				
				if(bLoggedIn)
				{
					iQuality -= 2;
					if(iQuality < 0)
						iQuality = 0;
					fnButtonAction("quality");
				}
			}
		}
	}
}
