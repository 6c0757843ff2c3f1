/*
 * Runs once per frame and drives most of the client state machine. It consumes one-shot flags,
 * handles the login flow, counts timers with Time.deltaTime and clamps them, and starts a set of
 * coroutines each frame. It also maps keys to the chat, HUD, scores and menu states. Many state
 * fields are stored with TheOffset added, so tests subtract it. The scores block runs before the
 * escape block, and the escape block before fnNewChat, so later steps see values set earlier in
 * the same frame.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class LocalSettings
{

	public void  Update ()
	{

		fnArrowTips();

		// Each flag is cleared as soon as it is seen, so one violation adds exactly one to its
		// persistent PlayerPrefs counter.
		if ( bSpeedVionation )
		{
			bSpeedVionation = false; 
			iSpeedIntPef = PlayerPrefs.GetInt("iviolation") ;
			iSpeedIntPef++ ;	
			PlayerPrefs.SetInt("iviolation", iSpeedIntPef) ;	
		}
		if ( bSpeedVionationWhileHosting )
		{
			bSpeedVionationWhileHosting = false; 
			iSpeedIntPefHosting = PlayerPrefs.GetInt("iviolationhosting") ;
			iSpeedIntPefHosting++ ;	
			PlayerPrefs.SetInt("iviolationhosting", iSpeedIntPefHosting) ;		
		}

		if( Network.peerType == NetworkPeerType.Disconnected )
		{
			// find audiolisteners
			if( !IntroAudioListener1 )
			findAudioListeners() ;

			//Only show the join game menu once after login, and not in dedicated mode
			if ( bShowJoinGameMenu && bLoggedIn && !bDedicated 
			&& !(iShowMSG > TheOffset) && !(iShowComparisonText > TheOffset) )
			{
				// Cleared before the actions run, so the menu opens at most once even if the
				// server list blocks it.
				bShowJoinGameMenu = false ;
				if ( !(iShowServerList > TheOffset) ) 	
				{
					fnButtonAction("closelist") ;
					fnButtonAction("joingame") ;
				}
			}
		}

		// Counts seconds only while the loading audio plays, and is capped at 10000 so it stays
		// bounded.
		if( bLoadingAudioPlaying )
		iSinceUpdate += 1 * Time.deltaTime ;

		if( iSinceUpdate >= 10000 ) 
		iSinceUpdate = 10000 ;

		// Kong

		if( bKong )
		if( !bLoggedIn )
		StartCoroutine( fnLoadingAudio() ) ;

		if( bKong )
		{
			if( !RuntimeServices.ToBool( KongSettingsScript ) )
			{
				bFoundKongScript = false ;
				FindKongSettings() ;
			}
			StartCoroutine( "fnReconnectKong" ) ; // by name: its body (Boo generator ch) exists nowhere, see unbuilt/LocalSettings.Defaults.cs
		}

		if( bKong )
		if( bLoadingAudioPlaying )
		{
			if( RuntimeServices.ToBool( KongSettingsScript ) )
			{
				bFoundKongScript = true ;
				if( Application.isEditor )
				{
					// Only the editor copies these properties into local fields.
					bKongConnected = RuntimeServices.UnboxBoolean( RuntimeServices.GetProperty( KongSettingsScript, "isConnected" ) ) ;
					bKongIsGuest = RuntimeServices.UnboxBoolean( RuntimeServices.GetProperty( KongSettingsScript, "isGuest" ) ) ;
					sKongUsername = (string)RuntimeServices.Coerce( RuntimeServices.GetProperty( KongSettingsScript, "username" ), typeof(string) ) ;
				}

				// Login starts at 20 s, or at 5 s if the user is not a guest. For example, a named
				// account triggers at 6 s, while a guest waits until 20.
				if( bKong )
				if( !bLoggedIn )
				if( iLoginState == 0 )
				if( iSinceUpdate >= 20 
				|| 
				( 
				!RuntimeServices.EqualityOperator( RuntimeServices.GetProperty( KongSettingsScript, "username" ), "Guest" ) 
				&& !RuntimeServices.EqualityOperator( RuntimeServices.GetProperty( KongSettingsScript, "username" ), "guest" ) 
					&& !RuntimeServices.ToBool( RuntimeServices.GetProperty( KongSettingsScript, "isGuest" ) ) 
					&& iSinceUpdate >= 5 )
					 )
					 { 
					if( Application.isEditor || bKongDebugMessages ) 
					UnityEngine.Debug.Log("KONG: on update - kong login triggered") ;
					StartCoroutine( fnLogin() ) ;
					 }
			}
	
			// Once logged in and connected, the settings object is deactivated.
			if( bLoggedIn )
			if( Network.peerType != NetworkPeerType.Disconnected )
			if( KongSettings != null )
			if( KongSettings.active == true )
			KongSettings.active = false ;
		}

		//Process some network messages
		if ( sTimedOutServerName != string.Empty ) 
		fnProcessTimedOutServerName() ;

		if ( Application.isEditor ) 
		fnDebug() ;

		if( sEjectLogLine != string.Empty )
		{
			// The line is URL-escaped before being sent in a WWW request. Clearing it afterwards
			// means each line is sent only once.
			bSentLockedLine = WWW.EscapeURL("     " +""+ sPlayer1Name +" "+ sDatePHPLine +" "+ myIP +" "+ sEjectLogLine) ;
			wwwLocked = new WWW("http://eventlog.example/cgi-bin/sfx.pl?one="+ bSentLockedLine ) ;

			if( Application.isEditor ) 
			UnityEngine.Debug.Log("sfx.pl: "+ "http://eventlog.example/cgi-bin/sfx.pl?one=" ) ;
	
			sEjectLogLine = string.Empty ;
		}

		StartCoroutine( fnNameCRCCheck() ) ;

		// A negative value means the timer is idle. When it passes iDelayKeyChangeMax, key input
		// is re-enabled and the timer returns to -1.
		if( iDelayKeyChange >= 0 )
		{
			iDelayKeyChange += 1.0001f * Time.deltaTime;
			if( iDelayKeyChange >= iDelayKeyChangeMax )
			{
				bKeysJustChanged = false;
				iDelayKeyChange = -1;
			}
		}

		//ChatText
		if( iShowChat - TheOffset <= 1 )
		iSinceChat += 1 * Time.deltaTime ;
		else
		iSinceChat = 0.0001f ;

		if( iSinceChat > 10000 ) 
		iSinceChat = 10000 ;

		// Force Relogin
		if( bForceRelogin ) 
		{
			// Only with bKong, each forced relogin moves the wait message through three texts in a
			// cycle. fnLogin starts either way.
			bForceRelogin = false ;
			if( bKong )
			if( sPleaseWaitMSG == "loading kong api" )
			sPleaseWaitMSG = "applying kong data" ;
			else
			if( sPleaseWaitMSG == "applying kong data" )
			sPleaseWaitMSG = "checking kong info" ;
			else
			sPleaseWaitMSG = "loading kong api" ;
			StartCoroutine( fnLogin() ) ;
		}

		//Force Quality Settings to activate after X Seconds
		if( iForceQualitySettingsAgain < 5 ) 
		{
			iForceQualitySettingsAgain += 1 * Time.deltaTime ;		
			if( iForceQualitySettingsAgain >= 1 )
			{
				// Quality level 6 forces water quality to at least 4.
				if( iQuality == 6 )
				if( iWaterQuality < 4 )
				iWaterQuality = 4 ;
				iForceQualitySettingsAgain = 10.0001f ;	
				if( iQuality > 0 )
				{
					bDontChangeQuality = true ;
					fnButtonAction("quality") ;
				}
				else
				fnApplySettings() ;
			}
		}


		TheAudioVelocityUpdateMode = AudioVelocityUpdateMode.Auto ;

		// Merit
		fnCalcMerit() ;

		// Reset ActiveFirePrefabs
		iSinceExplosion += 1* Time.deltaTime;
		iSinceJoinedGame += 1* Time.deltaTime;
		if( iSinceJoinedGame >= 777777 )
		iSinceJoinedGame = 777777 ;

		if( iSinceExplosion >= 60 ) 
		{
			iSinceExplosion = 60;
			ActiveFirePrefabs = 0;
		}

		if( bCueReRegisterMasterServer ) 
		StartCoroutine( fnReRegisterMasterServer() ) ;

		// Start Server
		if( iCueStartServer - TheOffset >= 1 ) 
		{
			// Tracing from TheOffset+1: frame 1 gives +2, frame 2 gives +3, and frame 3 reaches
			// +4. The server then starts and the cue returns to TheOffset, with fnPleaseWait
			// started three times along the way.
			iCueStartServer += 1 ;
			StartCoroutine( fnPleaseWait(10) ) ;

		if( iCueStartServer - TheOffset >= 4 )
			{
				iCueStartServer = TheOffset;
				fnStartServer();
			}
		}

		//Rest the windows on a screen size change
		if (UnityEngine.Screen.width != iLastScreenWidth || UnityEngine.Screen.height != iLastScreenHeight)
		{
			iLastScreenWidth = UnityEngine.Screen.width;
			iLastScreenHeight = UnityEngine.Screen.height;
			fnRestWindowPositions();
		}

		StartCoroutine( fnLostSync() ) ;

		// MSG Buffered
		if( SMSGBufferedMessage != string.Empty )
		{
			fnMessageBox( SMSGBufferedMessage );
			SMSGBufferedMessage = string.Empty;
		}

		// Disconnect() from server when not logged in
		if( bLoggedIn == false )
		if( Network.peerType != NetworkPeerType.Disconnected )
		StartCoroutine( fnDisconnect() ) ;

		// Physics
		if( iPhysicsLast != iPhysics )
		{
			iPhysicsLast = iPhysics;
			if( iPhysics <= 0 )
			Time.fixedDeltaTime = 0.0400001f ;
			else 
			if ( iPhysics >= 1 )
			Time.fixedDeltaTime = 0.0200001f ;
			iPhysValue = Time.fixedDeltaTime ;
		}

		fnFPS() ;

		StartCoroutine( fnQuickKillCleanup() ) ;
		FindServerSettings() ;
		StartCoroutine( fnChatFloodControl() ) ;

		// Connection testing
		if( !doneTesting ) 
		TestConnection();

		// This makes ChangeShowGUI differ from ShowGUI, which triggers the escape block below.
		// There ShowGUI is forced to 0 and then toggled to 1, so the menu shows while
		// disconnected.
		if( Network.peerType == NetworkPeerType.Disconnected )
		if( ShowGUI == 0 )
		ChangeShowGUI = 1 ;

		//Lock or unlock the cursor
		if( ShowGUI == 0 
		&& !UnityEngine.Screen.lockCursor 
		&& !( iShowSpawn - TheOffset > 0 ) )
		{
			// Dedicated mode never locks the cursor.
			if( !bDedicated ) 
			UnityEngine.Screen.lockCursor = true ;
		}
		else
			if( !(iShowSpawn - TheOffset < 1 ) ) 
			UnityEngine.Screen.lockCursor = false ;

		// With arrow keys off, the arrow bindings mirror the movement keys.
		if( UseArrowKeys == 0 )
		{
			ArrowUp = KeyForward ;
			ArrowDown = KeyBack ;
			ArrowLeft = KeyLeft ;
			ArrowRight = KeyRight ;
		}

		fnTips() ;

		StartCoroutine( fnDedicated() ) ;
		StartCoroutine( fnSuicide() ) ;

		StartCoroutine( fnPointName() ) ;

		fnDelayedExtraEffects() ;
		StartCoroutine( CriticalMenuFPSCount() ) ;
		fnProcessDate() ;
		StartCoroutine( fnAutoSaveSettings() ) ;

		fnEnterChat() ;

		if( Network.peerType == NetworkPeerType.Disconnected )
		{
			//Dispose of Minimap
			if( MinimapRenderTexture && MinimapRenderTexture != null ) 
				MinimapRenderTexture.Release() ;		

			bSwitchingSections = false ;

			iForceRenegadesTeam = UnityEngine.Random.Range(0, 100) ;

			if( iShowChat != TheOffset )
			{
				//Clear chat when not in game
				iShowChat = TheOffset ;
				aChat.Clear() ;
			}
		}
		else
		{
			// With the menu hidden, no window is brought to the front.
			if( ShowGUI == 0 ) 
			{
				MSGToFront = 0;
				SpawnToFront = false;
				ListToFront = false;
				ScoresToFront = false;
			}

			if( !(iShowChat > TheOffset ) ) 
			iShowChat = 1 + TheOffset ;

			// Open the chat window on the chat keys
			if( !bKeysJustChanged )
			if( iShowChat - TheOffset < 2 )
			{
				// The chat key opens chat for everyone and the team-chat key opens it for the
				// team. Either sets state 2, nulls the window rect and delays further key changes
				// by 0.25 s.
				if( Input.GetKey(KeyChat) )
				{
					bSetFocusToControl = false ;
					fnDelaySinceKeyChange((0.25f)) ;
					iTeamChat = 0 + TheOffset;
					windowChatRect = null ;
					if( !(iShowChat - TheOffset > 2 + TheOffset) ) 
					iShowChat = 2 + TheOffset ;
				}			
				else
				if( Input.GetKey(KeyTeamChat) )
				{
					bSetFocusToControl = false ;
					fnDelaySinceKeyChange((0.25f)) ;
					iTeamChat = 1 + TheOffset;	
					windowChatRect = null ;
					if( !(iShowChat - TheOffset > 2 + TheOffset) ) 
					iShowChat = 2 + TheOffset ;
				}
			}
		}

		// Toggle betweeen windowed and fullscreen
		if( Input.GetKeyDown (KeyFullscreen) )
		StartCoroutine( fnFullscreenToggle() ) ;

		//Toggle the hud
		if( Input.GetKeyDown(KeyHud) ) 
		{
			// Flips iHud between 0 and 1.
			iHud = iHud + 1;
			if( iHud > 1 ) 
			iHud = 0 ;
			fnDelaySinceKeyChange((0.25f)) ;
		}

		// Scores
		if( Network.peerType != NetworkPeerType.Disconnected
		&& ( Input.GetKey( KeyScores ) && iShowChat - TheOffset < 2
		|| !bAlive && iHud >= 1
		|| ShowGUI == 1 && !( iHud < 1 ) ) )
		{
			iShowScores = 1 + TheOffset ;
			if( Input.GetKey( KeyScores ) && iShowChat - TheOffset < 2) 
				bScoresButtonPressed = true ;
		}
		else
		{
			iShowScores = 0 + TheOffset ;
			ScoresToFront = false ;
		}

		// Escape key
		if( ( ( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyEscape) )
		&& iShowChat - TheOffset < 2 
		&& bLoggedIn 
		&& iGetKeyState == 0 
		&& !bKeysJustChanged )
		|| ChangeShowGUI != ShowGUI )
		{
			// In web players, Escape also drops the fullscreen setting.
			if( Input.GetKeyDown(KeyCode.Escape) )
			if( Application.platform == RuntimePlatform.WindowsWebPlayer 
			|| Application.platform == RuntimePlatform.OSXWebPlayer )
			iFullscreen = 0 ;

			if( Network.peerType == NetworkPeerType.Disconnected ) 
			ShowGUI = 0 ;
			// Toggles the menu. Resetting the input axes stops held keys carrying over into play.
			if( ShowGUI == 1 ) 
			{
				ShowGUI = 0 ;
				iGetKeyState = 0 ;
				Input.ResetInputAxes() ;
			}
			else
			ShowGUI = 1 ;

			// Syncing the two values stops the block from retriggering next frame.
			ChangeShowGUI = ShowGUI ;

			if( ShowGUI == 1 
			|| iShowSpawn - TheOffset > 0 )
			UnityEngine.Screen.lockCursor = false ;
			else			
				if( !bDedicated )
				UnityEngine.Screen.lockCursor = true ;
		}

		// New Chat
		fnNewChat() ;


		if( Application.isEditor )
		{
			fnScoresDebug() ;
		}

		// Retries saving while the error count is 1 to 3 and no save is in progress.
		if( iSaveSettingsErrorFound > 0 )
		if( !(iSaveSettingsErrorFound > 3) )
		if( iSaveSettingsState == 0 )
		StartCoroutine( fnSaveSettings() ) ;

		StartCoroutine( fnTimedInternalFilterProcess() ) ;

		if( bTriggerNewAccountCreate )
		{
			// Cleared before the coroutine starts, so one request creates one account.
			bTriggerNewAccountCreate = false ;
			StartCoroutine( fnCreateNew() ) ;
		}
	}
}
