/*
 * Sets up a player's session when the component starts, then offers helpers for the game to call
 * later. Start reads the page URL, in lower case, to set the platform flags, the domain,
 * sanctioned status and dedicated mode. It then resets many counters, most stored as a value plus
 * TheOffset, and starts coroutines that fetch remote data. It also picks the screen resolution and
 * texture quality and points networking at the master server. fnFPS keeps a five-sample frame-rate
 * average, fnTips slides and times out the tip window, and fnDelayedExtraEffects counts calls to
 * apply display changes in stages.
 */
using UnityEngine;
using System.Collections;

public partial class LocalSettings : MonoBehaviour
{
	public void Start()
	{
		// bKong is cleared first, so only the "kong" test further down can set it.
		bKong = false;
		sTempAbsoluteURL = Application.absoluteURL;
		sTempAbsoluteURL = sTempAbsoluteURL.ToLower();
		
			// On the web player platforms, bSFX depends on which host substrings the URL holds.
			// Elsewhere it is the inverse of whatever bSanctioned held before Start ran.
			if((Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer))
				if(sTempAbsoluteURL.Contains("portal-a.example") || sTempAbsoluteURL.Contains("portal-b.example") || sTempAbsoluteURL.Contains("portal-c.example") || sTempAbsoluteURL.Contains("portal-d.example") || sTempAbsoluteURL.Contains("testola"))
					bSFX = true;
				else
					bSFX = false;
			else
				if(bSanctioned)
					bSFX = false;
				else
					bSFX = true;

		// The editor forces bSFX off, so the block below picks the non-SFX domain and turns custom
		// skins off.
		if(Application.isEditor)
		{
			iMouseInvert = 1;
			bSanctioned = true;
			bSFX = false;
		}
			
		if(bSFX)
			sDomain = "play.portal-a.example";
		else
		{
			sDomain = "portal-e.example";
			bCustomSkinsAllowed = false;
		}
		
		// This runs after sDomain is chosen, so clearing bSFX here changes neither sDomain nor
		// bCustomSkinsAllowed.
		if(sTempAbsoluteURL.Contains("kong"))
		{
			bKong = true;
			bSanctioned = true;
			bSFX = false;
		}
				
		FindKongSettings();
		
		MinimapRenderTexture.useMipMap = false;
		MinimapRenderTexture.isPowerOfTwo = true;

		ExplosionTransform = null;
		
		// Counters are stored as their value plus TheOffset, and readers subtract TheOffset, as
		// the audio check below does. Here iSinceKill holds a value of 60.
		iSinceKill = 0 + TheOffset + 60;
		
		if(Application.isEditor)
			bShowFPS = true;
		else
			bShowFPS = false;
		
		// Unity's integer Random.Range excludes its maximum. This gives 0 to 99 here, and Range(1,
		// 2) always returns 1, so iLastMusic is always 1.
		iForceRenegadesTeam = Random.Range(0, 100);
		iLastMusic = Random.Range(1, 2);
																						   
		iUnratedPathType = 1;
		iUnrated = 1;
		
		if(sTempAbsoluteURL.Contains("dedicated"))
		{
			bDedicated = true;
			bShowFPS = true;
		}
			
		
		iSanctionedURL = 0 + TheOffset;
		
		if(Application.isEditor)
			iSanctionedURL = 1 + TheOffset;
			
		if(sTempAbsoluteURL.Contains("file://S:") || sTempAbsoluteURL.Contains("file:///S:"))
			iSanctionedURL = 1 + TheOffset;
		
		if(sTempAbsoluteURL == "http://regular." + sDomain + "/sanctioned.unity3d")
			iSanctionedURL = 1 + TheOffset;
			
		if(sTempAbsoluteURL == "http://clean." + sDomain + "/sanctioned.unity3d")
			iSanctionedURL = 1 + TheOffset;
			
		if(sTempAbsoluteURL == "http://unrated." + sDomain + "/sanctioned.unity3d")
			iSanctionedURL = 1 + TheOffset;
			
		if(sTempAbsoluteURL == "http://unreleased." + sDomain + "/sanctioned.unity3d")
			iSanctionedURL = 1 + TheOffset;
		
		TheFlag = FlagBrazil;
		iSanctionedURL = 1 + TheOffset;
		
		myIP = string.Empty;
		TheDate = 4310431;
		TheDateTemp = 4310431;
		TheOldDate = 4310431;
		bLoadedNewDate = false;
		sBrokenFilter = string.Empty;
		
		fnResetAchieveVars();
		
		// These coroutines run side by side after Start returns, and nothing here orders when they
		// finish.
		StartCoroutine(fnGetDate());
		StartCoroutine(fnGetCountry());
		StartCoroutine(fnGetUsernameFilter());
		StartCoroutine(fnGetSFXFilter());
		StartCoroutine(fnGetInternalFilter());
		
		StartCoroutine(fnLoadingText());
		
		fnUpdateServerVote();
		StartCoroutine(fnTimedInternalFilterProcess());
		
		StartCoroutine(fnGetUnknownTeamFilter());
		StartCoroutine(fnGetDevTeamFilter());
		
		fnGenerateSectionVariant();
		
		if(UnityEngine.Screen.fullScreen)
			iFullscreen = 1;
		else
			iFullscreen = 0;
		
		
		// Range(1, 99) returns 1 to 98, so each value is 101 to 198 above TheOffset.
		iTempCRCVar1 = Random.Range(1, 99) + 100 + TheOffset;
		iTempCRCVar2 = Random.Range(1, 99) + 100 + TheOffset;
		iTempCRCVar3 = Random.Range(1, 99) + 100 + TheOffset;
		iTempCRCVar4 = Random.Range(1, 99) + 100 + TheOffset;
		iTempCRCVar5 = Random.Range(1, 99) + 100 + TheOffset;
		
		
		
		sPlayer1Merit = TheOffset;
		
		
		sPlayer1Weapon = 2 + TheOffset;
		sPlayer1SecWeapon = 0 + TheOffset;
		sPlayer1Captures = 0 + TheOffset;
		sPlayer1RPG = 0 + TheOffset;
		sPlayer1Scope = 0 + TheOffset;
		sPlayer1RPGBullets = TheOffset;
		
		// iBetaYPos starts 90 pixels below the bottom edge of the screen.
		iBetaYPos = UnityEngine.Screen.height + 90;
		
		sPlayer1MeritMax = 997 + TheOffset;
		sPlayer1RPGBulletsMax = 50 + TheOffset;
		sPlayer1CapturesMax = 99 + TheOffset;
		
		sPlayer1Kills = TheOffset;
		sPlayer1Points = TheOffset;
		sPlayer1Debug = TheOffset;
		
		iDestorySelf = TheOffset;
		iAccept = TheOffset;
		
		// When bKong is set, the login and loading text are hidden and a please-wait message is
		// shown at the end of Start instead.
		if(bKong)
		{
			iShowLogin = 0 + TheOffset;
			iShowLoadingText = 0 + TheOffset;
		}
		else
		{
			iShowLogin = 1 + TheOffset;
			iShowLoadingText = 1 + TheOffset;
		}
		
		iShowMain = 0 + TheOffset;
		iShowLoginCreateNew = 0 + TheOffset;
		iShowMSG = 0 + TheOffset;
		iShowSpawn = 0 + TheOffset;
		iShowScores = 0 + TheOffset;
		iShowChat = 0 + TheOffset;
		iShowTips = 0 + TheOffset;
		iShowSettings = 0 + TheOffset;
		iShowServerList = 0 + TheOffset;
		iCueStartServer = TheOffset;
		
		sPlayer1OnFire = TheOffset;
		
		iMaxPlayersAllowed = 4 + TheOffset;
		
		iServerTime = TheOffset;

		// bForceMaxPlayers raises the player cap from 4 to 10.
		if(bForceMaxPlayers)
			iMaxPlayersAllowed = 10 + TheOffset;
		
		sPlayer1Team = Random.Range(1, 2) + TheOffset;
		
		sPlayer1Char = 1 + TheOffset;
		
		// PlayerPrefs.GetString returns an empty string for a missing key.
		// fnReStoreAlteredPlayerName runs before the fallback to "player", so that fallback
		// catches an empty result from either source.
		sPlayer1Name = PlayerPrefs.GetString("sanctionedname");
		
		fnReStoreAlteredPlayerName();
		
		if(sPlayer1Name == string.Empty || sPlayer1Name == null)
			sPlayer1Name = "player";
		
		sLockedMessage = "null";
		
		if(Application.isEditor)
		{
			iShowChat = 1 + TheOffset;
			
			KeyReload = "e";
			KeyRPG = "r";
		}
		
		// Mac builds bind zoom to "z".
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.OSXPlayer)
			KeyZoom = "z";
		
		TheVersionType = 1 + TheOffset;
		
		// Stored status and rank values are clamped so their value is never below 0.
		if(sPlayer1Status < 0 + TheOffset)
			sPlayer1Status = 0 + TheOffset;
		
		if(sPlayer1Status2 < 0 + TheOffset)
			sPlayer1Status2 = 0 + TheOffset;
		
		if(sPlayer1Rank < 0 + TheOffset)
			sPlayer1Rank = 0 + TheOffset;
		
		if(sPlayer1RankLast < 0 + TheOffset)
			sPlayer1RankLast = 0 + TheOffset;
		
		fnCheckIfTemp();
		
		// i starts at -1 so that it ends on the last index. For example, with three resolutions
		// where the second matches, iCurrentResolution becomes 1 and iCurrentResolutionMax becomes
		// 2. With no match, iCurrentResolution keeps its earlier value.
		int i = -1;
		
		for(int resIndex = 0; resIndex < resolutions.Length; resIndex++)
		{
			i += 1;
			
			if(UnityEngine.Screen.currentResolution.width == resolutions[resIndex].width)
				if(UnityEngine.Screen.currentResolution.height == resolutions[resIndex].height)
					iCurrentResolution = i;
		}

		iCurrentResolutionMax = i;	
		iTempDebug = resolutions[iCurrentResolution].width;
		
		// Quality levels other than these three leave iTextureActualQuality unchanged.
		if(QualitySettings.currentLevel == QualityLevel.Good)
			iTextureActualQuality = 1;
		
		else if(QualitySettings.currentLevel == QualityLevel.Beautiful)
			iTextureActualQuality = 2;
		
		else if(QualitySettings.currentLevel == QualityLevel.Fantastic)
			iTextureActualQuality = 3;
		
		iTextureTempQuality = iTextureActualQuality;
		
		UpdateMasterServerInfo();
		
		natCapable = Network.TestConnection();
		
		// Any of these three names, in any letter case, starts the delayed login.
		if(sPlayer1Name.ToLower() == "dedicatedserver" || sPlayer1Name.ToLower() == "dedicated" || sPlayer1Name.ToLower() == "d-server")
		{
			sPassword = "DEDICATED_PASSWORD_PLACEHOLDER";
			StartCoroutine(fnDelayedLogin(sPlayer1Name));
		}
		
		findAudioListeners();
			
		if(bDedicated)
		{
			// Dedicated names without the "dedicated-" prefix, or containing "666" or "13", are
			// replaced. The new name adds four digits, each 0 to 8, because Range(0, 9) excludes
			// 9.
			if(!sPlayer1Name.StartsWith("dedicated-") || sPlayer1Name.Contains("666") || sPlayer1Name.Contains("13"))
				sPlayer1Name = "dedicated-" + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString();
			if(DedicatedCamera && !DedicatedCamera.active)
				DedicatedCamera.active = true;
			
			// The global volume is muted if either intro listener is assigned.
			if(IntroAudioListener1)
				AudioListener.volume = 0;
			if(IntroAudioListener2)
				AudioListener.volume = 0;
			bMute = true;
			StartCoroutine(fnDelayedLogin(sPlayer1Name));
		}
		
		// When no source is assigned, one is looked up by the GameObject name. The forced playback
		// check only starts when iSanctionedURL holds a value of 1.
		if(!LoadingAudio)
		{
			LoadingAudioTempObject = GameObject.Find("loop - waves");
			if(LoadingAudioTempObject)
				LoadingAudio = (AudioSource)LoadingAudioTempObject.GetComponent(typeof(AudioSource));
			if(!LoadingAudio)
			{
				UnityEngine.Debug.Log("*** NO AUDIO SOURCE ASSIGNED FOR: LoadingAudio");
				
				if(iSanctionedURL - TheOffset == 1)
					StartCoroutine(fnForceLoadingAudioCheck());
			}
		}
		
		
		StartCoroutine(fnGetIP());
		
		if(bKong)
		{
			StartCoroutine(fnForceLoadingAudioCheckKong());	
			iShowPleaseWait = 1 + TheOffset;
			sPleaseWaitMSG = "loading kong api";
		}
	}

	/// <summary>
	/// Waits three seconds, then starts LoadingAudio if it is enabled and silent. LoadingAudio must
	/// not be null by then.
	/// </summary>
	public IEnumerator fnForceLoadingAudioCheck()
	{
		yield return new WaitForSeconds(3.0f);
		if(LoadingAudio.enabled && !LoadingAudio.isPlaying)
		{	
			LoadingAudio.Play();
		}
	}
	
	/// <summary>
	/// Plays LoadingAudio at once and clears any global mute or pause. The two-second wait only
	/// happens when playback was started.
	/// </summary>
	public IEnumerator fnForceLoadingAudioCheckKong()
	{
		if(LoadingAudio.enabled && !LoadingAudio.isPlaying)
		{
			LoadingAudio.Play();
			AudioListener.volume = 1;
			AudioListener.pause = false;

			yield return new WaitForSeconds(2.0f);
		}
	}

	public IEnumerator fnDelayedLogin(string sLoginName)
	{
			yield return new WaitForSeconds(0.77f);
	}
	
	/// <summary>
	/// The NAT facilitator and the master server share masterIP, on ports 50000 and 25000.
	/// </summary>
	public void UpdateMasterServerInfo()
	{
		Network.natFacilitatorIP = masterIP;
		Network.natFacilitatorPort = 50000;
		MasterServer.ipAddress = masterIP;
		MasterServer.port = 25000;
	}
	
	
	
	public void fnFPS()
	{
		if(Network.peerType == NetworkPeerType.Disconnected)
			iConnected1 = 0;
		else
			iConnected1 = 1;
		
		// While the game is paused, Time.deltaTime is 0 and 1/deltaTime would be infinite, so the
		// samples are left alone. Samples of 60, 58, 62, 60 and 60 average to 300/5 = 60, and
		// integer division drops any remainder.
		if(Time.timeScale != 0)
		{
			iTempFPS = (int)(1.0f / Time.deltaTime);
			iFPS5 = iFPS4;
			iFPS4 = iFPS3;
			iFPS3 = iFPS2;
			iFPS2 = iFPS1;
			iFPS1 = iTempFPS;
			iFPS = (iFPS1 + iFPS2 + iFPS3 + iFPS4 + iFPS5) / 5;
		}
		// A low-FPS cue of 1 is handled once by moving it to 2. When logged in, it lowers iQuality
		// by 2, never below 0, and applies the change through the "quality" button action.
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
	
	public void fnTips()
	{
		if(sTip != string.Empty)
		{
			// Tips that mention flame or hadouken are dropped unless custom skins are allowed,
			// iCustomSkins is positive and bSFX is set.
			if(!bCustomSkinsAllowed || !(iCustomSkins > 0) || !bSFX)
				if(sTip.Contains("a hadouken") || sTip.Contains("a flame") || sTip.Contains("an hadouken") || sTip.Contains("an flame") || sTip.Contains("[flame") || sTip.Contains("[hadouken"))
					sTip = string.Empty;
			
			
			if(sTip != string.Empty)
			{	
				// An accepted tip moves to sTip2 and the window is shown. The rect is cleared and
				// the timer reset, so each tip starts fresh.
				sTip2 = sTip;
				sTip = string.Empty;
				iShowTips = 1 + TheOffset;
				windowTipsRect = null;
				iTipsSecondsCount = 0.001f;
			}
		}
		
		if(iShowTips >= 1 + TheOffset)
		{	
			if(windowTipsRect != null)
			{
				// With HUD setup 2, the window moves right at 500 px/s and then snaps into place.
				// For example, a screen 1280 wide and a window 397 wide give a target x of 640 +
				// 198.5 = 838.5.
				if(iHudSetup == 2 + TheOffset)
				{
					iTipsSecondsCount += (1.0f + 0.0001f) * Time.deltaTime;
					
					WindowSize = new Vector2(226 + (171), 80);
					
					WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
					
					if(((Rect)windowTipsRect).xMax < UnityEngine.Screen.width / 2 + WindowSize.x / 2)
					{
						Rect tipsRect = (Rect)windowTipsRect;
						tipsRect.xMin += 500 * Time.deltaTime;
						tipsRect.xMax += 500 * Time.deltaTime;
						windowTipsRect = tipsRect;
					}
					
					if(((Rect)windowTipsRect).xMin >= UnityEngine.Screen.width / 2 + WindowSize.x / 2)
						windowTipsRect = new Rect(UnityEngine.Screen.width / 2 + WindowSize.x / 2, UnityEngine.Screen.height - 80 - 167 + 100, 0 + WindowSize.x, 0 + WindowSize.y);
				}
				else
				{
					iTipsSecondsCount += (1.0f + 0.0001f) * Time.deltaTime;
					WindowSize = new Vector2(226 + (171), 80);
					
					WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
					
					// In other HUD setups, the window moves left until xMin reaches -12, then
					// snaps to that x.
					if(((Rect)windowTipsRect).xMin > 0 - 12)
					{
						Rect tipsRect = (Rect)windowTipsRect;
						tipsRect.xMin -= 500 * Time.deltaTime;
						tipsRect.xMax -= 500 * Time.deltaTime;
						windowTipsRect = tipsRect;
					}
					
					if(((Rect)windowTipsRect).xMin <= 0 - 12)
						windowTipsRect = new Rect(0 - 12, UnityEngine.Screen.height - 80 - 167 - 23, 0 + WindowSize.x, 0 + WindowSize.y);
				}
			}
		}
		
		// A kill tip shown for 5 seconds while alive jumps its timer to 300, so the 25-second test
		// below removes it at once.
		if(bIsKillTip && iTipsSecondsCount >= 5 && bAlive)
			if(iShowTips >= 1 + TheOffset)
				iTipsSecondsCount = 300;
		
		// A tip is removed when the player is disconnected while it shows, or when its timer
		// reaches 25, whichever kind of tip it is.
		if(Network.peerType == NetworkPeerType.Disconnected && iShowTips >= 1 + TheOffset || (iTipsSecondsCount >= 25 && !bIsKillTip
		|| iTipsSecondsCount >= 25 && bIsKillTip))
		{	
			bRemoveTip = true;
		}
		
		if(bRemoveTip)
		{
			bRemoveTip = false;
			
			iShowTips = 0 + TheOffset;
			windowTipsRect = null;
			iTipsSecondsCount = 0.001f;
			bIsKillTip = false;
			bAchieveTip = false;
			bTipWarning = false;
			sTipColor = string.Empty;
		}
	}
	
	
	
	/// <summary>
	/// Each nonzero counter goes up by one per call and acts at its threshold. Un-fullscreen acts
	/// at 7, with effects turned off on its first call. Resolution acts at 15, fullscreen at 22,
	/// both effect levels at 27 and water at 32. Setting a counter to 1 therefore delays its action
	/// by that many calls minus one.
	/// </summary>
	public void fnDelayedExtraEffects()
	{
		if(iDelayedUnFullScreen >= 1)
		{
			
			if(iDelayedUnFullScreen == 1)
			{
				iExtraEffects = 0;
				fnApplySettings();
			}
			
			iDelayedUnFullScreen++;
			
			if(iDelayedUnFullScreen >= 1 + 6)
			{
				iDelayedUnFullScreen = 0;
				
				if(UnityEngine.Screen.fullScreen)
					UnityEngine.Screen.fullScreen = false;
			}
		}
		
		if(iDelayedResolutionChange >= 1)
		{
			iDelayedResolutionChange++;
			
			if(iDelayedResolutionChange >= 1 + 14)
			{
				iDelayedResolutionChange = 0;
				
				if(!UnityEngine.Screen.fullScreen)
					UnityEngine.Screen.SetResolution(resolutions[iCurrentResolution].width, resolutions[iCurrentResolution].height, true);
			}
		}
			
		if(iDelayedFullScreen >= 1)
		{
			iDelayedFullScreen++;
			
			if(iDelayedFullScreen >= 1 + 21)
			{
				iDelayedFullScreen = 0;
				
				// Fullscreen is never forced when bKong is set.
				if(!UnityEngine.Screen.fullScreen)
					if(!bKong)
						UnityEngine.Screen.fullScreen = true;
			}
		}

		if(iDelayedExtraEffects >= 1)
		{
			iDelayedExtraEffects++;
			
			if(iDelayedExtraEffects >= 1 + 26)
			{
				iDelayedExtraEffects = 0;
				
					iExtraEffects = 1;
					fnApplySettings();
			}
		}
		
		if(iDelayedExtraEffects2 >= 1)
		{
			iDelayedExtraEffects2++;
			
			if(iDelayedExtraEffects2 >= 1 + 26)
			{
				iDelayedExtraEffects2 = 0;
				
					iExtraEffects = 2;
					fnApplySettings();
			}
		}

		if(iDelayedWaterQuality >= 1)
		{
			iDelayedWaterQuality++;
			
			if(iDelayedWaterQuality >= 1 + 31)
			{
				iDelayedWaterQuality = 0;
				
					// Restores the water and terrain quality saved in the "Last" fields.
					iWaterQuality = iWaterQualityLast;
					iTerrain = iTerrainQualityLast;
					fnApplySettings();
			}
		}
	}
	
	/// <summary>
	/// Returns the enumerator of a PleaseWaitCoroutine built with itWait and this component, so
	/// that StartCoroutine can drive it.
	/// </summary>
	public IEnumerator fnPleaseWait(int itWait) { return new PleaseWaitCoroutine(itWait, this).GetEnumerator(); }
	
	
	
	/// <summary>
	/// Returns the enumerator of a NameCRCCheckCoroutine bound to this component, ready for
	/// StartCoroutine.
	/// </summary>
	public IEnumerator fnNameCRCCheck() { return new NameCRCCheckCoroutine(this).GetEnumerator(); }
}
