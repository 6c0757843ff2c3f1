/*
 * Gives every LocalSettings field its starting value in the constructor, and holds helpers that
 * find scene objects by name and cache their components. The audio helper finds the intro
 * listeners and music sources again when a cached reference is missing. It then sets the global
 * listener volume from bMute and each music volume from iLastCallMusic. The server and
 * KongSettings helpers look up their GameObjects by name and fetch components by type-name string
 * through late-bound runtime calls; the KongSettings helper enables its components only when the
 * checked conditions hold. The two reset methods put score counters back to TheOffset, the same
 * base the constructor uses for many counters.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

public partial class LocalSettings : MonoBehaviour
{
	/// <summary>
	/// The order of assignments matters where one field copies another. TheOffset is set before the
	/// bts, date, CRC, lock and score fields that copy it; copying it earlier would pick up the
	/// default 0 instead.
	/// </summary>
	public LocalSettings()
	{
		// gameName and both version strings carry the same number, so a change to one needs the
		// same change in the other two.
		gameName="sfx_0.59";
		sVersionLong="sfx 0.59";
		sVersionShort="0.59";
		sPlayer1Name="player";
		sPlayer1Name2=String.Empty;
		sPlayer1Team=2;
		sPlayer1Char=0;
		sPlayer1Status=0;
		sPlayer1Status2=0;
		sPlayer1StatusLine=String.Empty;
		sPlayer1Rank=0;
		sPlayer1RankLast=0;
		sPlayer1Weapon=2;
		sPlayer1SecWeapon=0;
		sPlayer1CaptureCount=0.0001f;
		sPlayer1CaptureCount2=0.0001f;
		sPlayer1Captures=0;
		sPlayer1RPGBullets=0;
		sSecWeapLevel=0;
		bLockedSecWeapon=false;
		sPlayer1RPG=0;
		sPlayer1Scope=0;
		// Merit starts at -1, as do sPlayer1MeritMax, sPlayer1RPGBulletsMax and
		// sPlayer1CapturesMax further down, so a negative value here marks a count that has not
		// been filled in yet.
		sPlayer1Merit=-1;
		sPlayer1NadeCounter=0;
		ServerName="Team Capture - Join Now";
		serverPort=25000;
		iMaxPlayers=4;
		// iMaxPlayersAllowed, iZoomState and TheOffset get the same literal written out three
		// times rather than copied. Changing TheOffset alone leaves these two fields on the old
		// value.
		iMaxPlayersAllowed=4310431;
		iMaxPlayersMax=10;
		iForceSendrate=0;
		masterIP="127.0.0.1";
		TheSettings="nil";
		iForceNat=1;
		sPlayer1Kills=0;
		sPlayer1Points=0;
		sPlayer1Deaths=0;
		sPlayer1Debug=0;
		sPlayer1OnFire=0;
		iZoomState=4310431;
		iUnrated=1;
		iUnratedPathType=1;
		iPhysics=1;
		iMouseSensitivity=7;
		iMouseInvert=0;
		iFullscreen=-1;
		bAlive=false;
		iSinceSpawn=0.01f;
		iSinceKill=0;
		iCueSlowTaunt=0;
		bLoadedSettings=false;
		bLoadedOldDate=false;
		iDestorySelf=-10;
		// TheOffset is the base that many counters below copy. TheOffset2 holds the same number as
		// a float, and TheShortOffset is 431 lower.
		TheOffset=4310431;
		TheOffset2=4310431f;
		TheShortOffset=4310000;
		timeoutHostList=0f;
		// lastHostListRequest starts 1000 below zero, far beyond the 10-second
		// hostListRefreshTimeout.
		lastHostListRequest=-1000f;
		hostListRefreshTimeout=10f;
		// natCapable, doneTesting and testMessage all start out describing the same untested NAT
		// state.
		natCapable=ConnectionTesterStatus.Undetermined;
		filterNATHosts=false;
		probingPublicIP=false;
		doneTesting=false;
		timer=0f;
		hideTest=true;
		testMessage="Undetermined NAT capabilities";
		// SettingsRec1 starts at 500 by 400 at (10, 10), while SettingsRec1Width and
		// SettingsRec1Height hold a separate 640 by 480 pair.
		SettingsRec1=new Rect(10f, 10f, 500f, 400f);
		SettingsRec1Width=640;
		SettingsRec1Height=480;
		sPleaseWaitMSG="please wait";
		SettingsToFront=false;
		MSGToFront=0;
		PleaseWaitToFront=false;
		SpawnToFront=false;
		ListToFront=false;
		LoadingTextToFront=false;
		ComparisonTextToFront=false;
		ScoresToFront=false;
		ChatToFront=false;
		TipsToFront=false;
		PointNameToFront=false;
		btOldScore=false;
		btsPlayer1Points=TheOffset;
		btsPlayer1Kills=TheOffset;
		btsPlayer1Deaths=TheOffset;
		// iHudSetup uses a literal two higher than TheOffset's, and is written out rather than
		// derived.
		iHudSetup=4310433;
		iHud=1;
		iHud2=1;
		sPlayer1MeritMax=-1;
		sPlayer1RPGBulletsMax=-1;
		sPlayer1CapturesMax=-1;
		sPassword=String.Empty;
		sEmail=String.Empty;
		bAnonymous=false;
		bDedicated=false;
		bMute=false;
		TheVersionType=1;
		ShowGUI=1;
		ChangeShowGUI=1;
		// The iShow flags from here through iShowServerList all start at -1 rather than 0.
		iShowLogin=-1;
		iShowPleaseWait=-1;
		iShowMain=-1;
		iShowLoginCreateNew=-1;
		iShowMSG=-1;
		iShowSpawn=-1;
		iShowScores=-1;
		iShowScores2=-1;
		iShowChat=-1;
		iShowTips=-1;
		iShowPointName=-1;
		iShowLoadingText=-1;
		iShowComparisonText=-1;
		iShowSettings=-1;
		iShowServerList=-1;
		iLastMusic=-1;
		ifnReconnectKongState=0;
		sTempWWWString=String.Empty;
		// sUsernameFilter and sSFXFilter hold the same newline-separated word list. sCleanFilter,
		// sDevTeamFilter and sUnknownTeamFilter are space-separated and end in a #end token, while
		// sRegularFilter is space-separated with no terminator, so the lists do not share one
		// format.
		sUsernameFilter="admin\nsysop\nfuck\nshit\ncunt\nbitch\ncock\nnigger\nchink";
		ifnGetUsernameFilterState=0;
		sCleanFilter="fuck shit cunt bitch fag nigger nigga chink fuk fuc fak shlt #end";
		ifnGetCleanFilterState=0;
		sSFXFilter="admin\nsysop\nfuck\nshit\ncunt\nbitch\ncock\nnigger\nchink";
		ifnGetSFXFilterState=0;
		bSFXFilter=false;
		iFLineCount=0;
		sFTestLine1=String.Empty;
		sFTestLine2=String.Empty;
		iUnbanType=0;
		iBanType=0;
		iTempBan=0;
		sInternalFilterTrigger=String.Empty;
		iHostMaxPlayerRestriction=0;
		iBannedDate=0;
		ifnTimedInternalFilterProcessState=0;
		sInternalFilter=String.Empty;
		ifnGetInternalFilterState=0;
		bInternalFilter=false;
		// Every UnityScript array field in this constructor is created empty rather than left
		// null. Calls such as aFire.Clear in fnResetLocalScore therefore have an object to work
		// on.
		aInternalFilter=new UnityScript.Lang.Array();
		sRegularFilter="fuck shit cunt bitch cock nigger chink";
		ifnGetRegularFilterState=0;
		sDevTeamFilter=" TMyApp dev_member01 dev_member02 dev_member03 dev_member04 dev_member05 dev_member06 dev_member07 dev_member08 asshoie asshole dev_member09 dev_member10 dev_member11 #end";
		ifnGetDevTeamFilterState=0;
		TheCountry=String.Empty;
		ifnGetCountryState=0;
		iMaxGetCountry=0;
		bLoadedCountry=false;
		// The date fields start equal to TheOffset, not zero, as do iServerTime, iLocked and
		// iViolationCount below.
		TheDateTemp=TheOffset;
		TheOldDate=TheOffset;
		ifnGetDateState=0;
		iMaxGetDate=0;
		sDatePHPLine=String.Empty;
		iTempDaysSinceLogin=0;
		iTempAppliedLoss=0;
		iMeritLoss=20;
		iCaptureLoss=1;
		iRPGBulletsLoss=1;
		iServerGoodVote=0f;
		iServerBadVote=0f;
		iServerGoodVote2=0f;
		iServerBadVote2=0f;
		// The vote status text starts as "unproven" while all four vote counts are zero.
		sServerVoteStatus="unproven";
		// These server limits start at 4, the same as iMaxPlayers and iMaxPlayersTemp, while
		// iMaxPlayersMax allows up to 10.
		iServerMaxPlayersAllowed=4;
		iServerMaxPlayers=4;
		iServerTime=TheOffset;
		sTempAbsoluteURL=String.Empty;
		iForceRenegadesTeam=-1;
		iSanctionedURL=0;
		bSFX=false;
		bDevVersion=false;
		sDomain="game-site.example";
		bForceMaxPlayers=false;
		iCustomSkins=1;
		bCustomSkinsAllowed=false;
		sCRCOut=0;
		sStringLine2=String.Empty;
		sRandom12=String.Empty;
		bSanctioned=false;
		bKongDebugMessages=false;
		iFPS1=0;
		iFPS2=0;
		iFPS3=0;
		iFPS4=0;
		iFPS5=0;
		iFPS=0;
		iCueLowFPS=0;
		iCueSuicide=0;
		iLowFpsMax1=20;
		// iSinceSuicide starts at 10000 and iSinceEscape at 10.001, so both timers begin far from
		// zero instead of looking as if the event just happened.
		iSinceSuicide=10000;
		bSwitchingSections=false;
		bShowFPS=false;
		iConnected1=-1;
		iConnected2=-1;
		iCriticalMenuFPSCountState=0;
		iFPSWait=1;
		sTip=String.Empty;
		sTip2=String.Empty;
		bAchieveTip=false;
		bTipWarning=false;
		sTipColor=String.Empty;
		iTipsSecondsCount=0.001f;
		bIsKillTip=false;
		bRemoveTip=false;
		ifnFullscreenToggleState=0;
		iDelayedExtraEffects=0;
		iDelayedExtraEffects2=0;
		iDelayedWaterQuality=0;
		iWaterQualityLast=1;
		iTerrainQualityLast=0;
		iDelayedFullScreen=0;
		iDelayedUnFullScreen=0;
		iDelayedResolutionChange=0;
		ifnRemovePleaseWaitState=0;
		sServerVariables=String.Empty;
		ifnLostSyncSTate=0;
		bDontShowLostSyncMessage=false;
		iSinceEscape=10.001f;
		bCueDisconnect=false;
		bCueDisconnectIdle=false;
		iCueStartServer=0;
		bCueReRegisterMasterServer=false;
		iSinceExplosion=0.0001f;
		iSinceJoinedGame=0;
		iForceQualitySettingsAgain=10.0001f;
		iSinceChat=0.0001f;
		iStatefnNameCRCCheck=0;
		sPlayer1NameCRCTemp=0;
		sEjectLogLine=String.Empty;
		bSpeedVionationWhileHosting=false;
		bSpeedVionation=false;
		iSpeedIntPef=0;
		iSpeedIntPefHosting=0;
		sTempPointName=String.Empty;
		ifnPointNameCount=0;
		bPointAtAllowAccuracy=true;
		ifnSuicideState=0;
		ifnSuicideDelay=1;
		ifnDedicatedState=0;
		iFDedicatedOffline=0;
		iFDedicatedEmptyServer=0;
		iTotalPlayers=0;
		iDWait=5;
		sDedicatedURL=String.Empty;
		bFirstDedicatedQuality=false;
		iSinceDedicatedLocked=0.0001f;
		iSinceDedicatedTotal=0.0001f;
		iDedicatedMaxHours=5;
		iLastScreenWidth=0;
		iLastScreenHeight=0;
		aHudKillArray1=new UnityScript.Lang.Array();
		aHudKillArray2=new UnityScript.Lang.Array();
		sQuickLine1=String.Empty;
		iQuickWidth=0;
		iQuickHeight=0;
		iQuickOffset=0;
		iQuickCount1=0;
		bAllowQuickLine=true;
		iFnDebugQuickKillsState=0;
		ifnQuickKillState=0;
		ifnQCount=0;
		iTeamChat=0;
		iShowChatScreenX=0;
		iShowChatScreenY=0;
		iShowSpawnScreenX=0;
		iShowSpawnScreenY=0;
		bScoresButtonPressed=false;
		// ToolBar1 holds three tab labels. A tab index used against it has to stay within 0 to 2.
		ToolBar1=new string[]{"Visual", "Controls", "Gameplay"};
		scrollPosition=Vector2.zero;
		scrollPositionList=Vector2.zero;
		scrollPositionLoadingText=Vector2.zero;
		hSliderValue=0f;
		iTab=1;
		TempButtonX=55;
		TempButtonY=45;
		TempButtonWidth=130;
		TempButtonHeight=40;
		TempButtonWidth2=130;
		TempButtonHeight2=40;
		TempButtonOffset=0;
		TempButtonStart=0;
		iNothing=0;
		TempButtonCounter=0;
		TempButtonLabel1=String.Empty;
		TempButtonLabel2=String.Empty;
		TempButtonTool=String.Empty;
		TempPWLabel=String.Empty;
		sMSGBoxMessage="Testing, one, two.";
		SMSGBufferedMessage=String.Empty;
		bRefreshedListOnce=false;
		iTimedListRefreshSate=0;
		numplayers=String.Empty;
		iShowServerType=0;
		iTServerType=0;
		bFullServer=false;
		levelname=String.Empty;
		iGoodServersCount=0;
		iUnprovenCount=0;
		// iShowMaxServers caps the server count at 7; the aMS arrays below are all created empty
		// together.
		iShowMaxServers=7;
		iTotalFullServers=0;
		aJoinComment=new UnityScript.Lang.Array();
		sJCTemp=String.Empty;
		iShowFilter=1;
		sJoinButtonPrefix=String.Empty;
		sButtonSuffix="game";
		aTimedOutServerNames1=new UnityScript.Lang.Array();
		aTimedOutServerNames2=new UnityScript.Lang.Array();
		bFoundTimedOutServer1=false;
		bFoundTimedOutServer2=false;
		bFoundTimedOutServer3=false;
		iServerDataTotal=0;
		aMSPlayerLimit=new UnityScript.Lang.Array();
		aMSConnectedPlayers=new UnityScript.Lang.Array();
		aMSGameName=new UnityScript.Lang.Array();
		aMSComment=new UnityScript.Lang.Array();
		aMSUseNat=new UnityScript.Lang.Array();
		aMSIP=new UnityScript.Lang.Array();
		aMSPort=new UnityScript.Lang.Array();
		aMSServerType=new UnityScript.Lang.Array();
		aMSServerType1=new UnityScript.Lang.Array();
		aMSServerType2=new UnityScript.Lang.Array();
		aMSServerType3=new UnityScript.Lang.Array();
		aMSServerType4=new UnityScript.Lang.Array();
		aMSServerType5=new UnityScript.Lang.Array();
		iServerLoop=0;
		iTotalFullServers2=0;
		iTotalServers2=0;
		iFDLToggle=0;
		TempSpace=5;
		ifnTimedMasterServerPollState=0;
		sShowingLine=String.Empty;
		aLev=new UnityScript.Lang.Array();
		aWeapTexture1=new UnityScript.Lang.Array();
		aWeapTexture2=new UnityScript.Lang.Array();
		aWeapLevelReq=new UnityScript.Lang.Array();
		aWeapLevelDecription=new UnityScript.Lang.Array();
		aWeapFullName=new UnityScript.Lang.Array();
		aWeapLevel=new UnityScript.Lang.Array();
		aSecTexture1=new UnityScript.Lang.Array();
		aSecTexture2=new UnityScript.Lang.Array();
		aSecLevelReq=new UnityScript.Lang.Array();
		aSecDescription=new UnityScript.Lang.Array();
		aSecFullName=new UnityScript.Lang.Array();
		aSecScope=new UnityScript.Lang.Array();
		aSecRPG=new UnityScript.Lang.Array();
		iTW=0;
		bInitMerit=false;
		iLoopCount=-1;
		OffsetX=0;
		OffsetY=0;
		TempLastCollider=String.Empty;
		InRed=false;
		iAllowAccept=0;
		iAccept=0;
		sPrimaryWeapLabel=String.Empty;
		sPrimaryWeapFullName=String.Empty;
		sPrimaryWeapLevel=String.Empty;
		bLockedWeapon=false;
		sSecWeapLabel=String.Empty;
		sSecWeapFullName=String.Empty;
		bDevWeapon=false;
		bDevSecWeapon=false;
		iMaxBars=29;
		ifnDebugMeritState=0;
		iScoresCount1=0;
		iActualCount=0;
		iLineSpacing=0;
		iScoresX1=0;
		iScoresX2=0;
		iSpace1=0;
		iSpace2=0;
		ifnLoadingAudioState=0;
		ifnLoadingAudioCount=0;
		bNonSanctionedURLWarning=false;
		iChatTextX=0;
		iChatTextY=0;
		iChatWidth=0;
		iChatSpacer=0;
		sChatLine=string.Empty;
		sChatLine2=string.Empty;
		sChatLineNoSpaces=string.Empty;
		sChatPrefix=string.Empty;
		aChat=new UnityScript.Lang.Array();
		aFire=new UnityScript.Lang.Array();
		ifnChatFloodControlState=0;
		iTeamBalanceState=0;
		iTotalSpawns=0;
		bDoAutoBalance=false;
		iTeamChatTemp=0;
		bSetFocusToControl=false;
		iLastSpawnMeritLevel=0;
		iLastCaptures=0;
		iTempTeamSpawn=0;
		bFirstTimeSpawn=false;
		iLastFocusControl=0;
		sPointName=String.Empty;
		sPointName2="nil";
		sPointName3="nil3";
		iPointNameColor=-1;
		bPointIsAlive=true;
		iPointNameHealth=-1;
		iPointOnFire=-1;
		iPointUnderdog=-1;
		iScoresVertOffset=0;
		iPointAngle=0.001f;
		iPointDistance=0.001f;
		sPointAnimState="nil";
		iTeam1TotalPlayers=0;
		iTeam2TotalPlayers=0;
		bShowLoginButton=true;
		bEnterChat=false;
		iNewChat=2;
		sChatLineNoSpaceChars="abcdefghijklmnopqrstuvwxyz0123456789";
		iSinceChatCommand=0.0001f;
		iSwitchTeamWait=60;
		bForceLongerSwitch=false;
		// With the checked arithmetic folded, this is Rect(325, 308, 403, 60).
		RectSecWeapFullName=checked(new Rect(330 - 5, 250 - 15 + 50 + 23, 153 + 250, 45 + 15));
		// The arrow rect sits 50 pixels left of and 50 pixels below the one above: Rect(275, 358,
		// 256, 128).
		RectArrowTexture=checked(new Rect(330 - 5 - 50, 250 - 15 + 50 + 23 + 50, 256, 128));
		// Key bindings are stored as Unity key-name strings such as "mouse 0", "space" and "f8",
		// not as KeyCode values.
		KeyForward="w";
		KeyBack="s";
		KeyRight="d";
		KeyLeft="a";
		UseArrowKeys=1;
		ArrowUp="up";
		ArrowDown="down";
		ArrowLeft="left";
		ArrowRight="right";
		KeyFire1="mouse 0";
		KeyZoom="mouse 1";
		KeyRPG="g";
		KeyReload="r";
		KeyAction="space";
		KeyScores="tab";
		KeyChat="return";
		KeyTeamChat="u";
		// KeyEscape is bound to the backquote key, not to the Escape key.
		KeyEscape="`";
		KeyFullscreen="f8";
		KeyHud="pause";
		iGetKeyState=0;
		sGetWhichKey=String.Empty;
		sTempKey=String.Empty;
		iLightingLast=-2;
		bDidUber=false;
		bApplyResCueFull=false;
		bMadeResolutionChange=false;
		bNeedToApplySettings=false;
		// The resolution list is read once, at construction. An iCurrentResolution of -1 lies
		// outside every valid index of that array.
		resolutions=UnityEngine.Screen.resolutions;
		iCurrentResolution=-1;
		iCurrentResolutionMax=-1;
		iTotCount=0;
		sTempWidth=String.Empty;
		sTempHeight=String.Empty;
		bOldSettingsPacket=false;
		bEscapeFailure=true;
		InitialFPS=0;
		iACGametimeCounter=0;
		iTotAchieveCount=0;
		TheAchievements=String.Empty;
		bAlteredMeritBasedOnAchievements=false;
		sPlayer1AchiveMerit=0;
		iSaveAchievementsState=0;
		sTempAchieveLine=String.Empty;
		TheLoadingText="Loading game news .. Please wait.";
		TheLoadingTextTemp=String.Empty;
		ifnAutoSaveSettingsState=0;
		iAutoSaveCount=0.0001f;
		iAutoSaveCountDelay=5.0001f;
		iAutoSaveCountMax=600.0001f;
		iSaveSettingsState=0;
		sTempSettingsLine=String.Empty;
		sTempSettingsLineLast=String.Empty;
		iKongVar=0;
		bGotIP=false;
		iGetIPState=0;
		bIpSameAsCurrent=false;
		sIPServerVersion="nil";
		iCheckVersionState=0;
		sRandom=String.Empty;
		bSettingsOK=false;
		bAnonJustLoggedIn=false;
		bOffensiveLogin=false;
		aFLines=new UnityScript.Lang.Array();
		aFilter=new UnityScript.Lang.Array();
		iRepState=0;
		sReplyLine=String.Empty;
		iLoginErrorCount=0;
		bForceRelogin=false;
		bTestLoginRetry=false;
		bGaveComparison=false;
		ifnGetUnknownTeamFilterState=0;
		sCTempPlayerName=String.Empty;
		bFoundNewAccountError=false;
		bFoundIllegalChar=0;
		// sUsernamechars lists mixed-case letters, digits and a fixed set of symbols; any
		// character not in this string falls outside the allowed set.
		sUsernamechars="abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!?@*()&<>.:~_-=+";
		bAccountDoesntExist=false;
		bJustCreateNewAccount=false;
		iCreateNewErrorFound=0;
		bTriggerNewAccountCreate=false;
		// Texture quality starts with the same value, 3, in both the temp field and the actual
		// field.
		iTextureTempQuality=3;
		iTextureActualQuality=3;
		iQuality=0;
		iQualityMax=6;
		iGrass=3;
		iBuildings=2;
		iWaterQuality=2;
		iLighting=1;
		iExtraEffects=0;
		iCrosshair=1;
		iRadar=1;
		iCameraMotion=1;
		iSky=1;
		iTerrain=0;
		iTips=1;
		iParticles=1;
		iViewDistance=1;
		iWeaponQuality=1;
		iWeaponQualityMax=2;
		iLastCallMusic=1;
		iShowCountry=1;
		iPhysicsLast=-1;
		iTrees=2;
		iObjects=2;
		bDontChangeQuality=false;
		iHostType=0;
		iDisconnectState=0;
		ifnRefreshListState=0;
		TotalActiveParticles=0;
		ActiveFirePrefabs=0;
		// Active particles are capped at 50 and fire prefabs at 10.
		MaxTotalActiveParticles=50;
		MaxActiveFirePrefabs=10;
		// The distances keep Min below the default and the default below Max. For the view
		// distance this is 65, 90, 95; for trees it is 50, 65, 85. MinHighQualityDistance sits
		// lower still at 38.
		MaxVisibilityDistance=90.0001f;
		TreeMaxVisibilityDistance=65.0001f;
		MinMaxVisibilityDistance=65.0001f;
		TreeMinMaxVisibilityDistance=50.0001f;
		MaxMaxVisibilityDistance=95.0001f;
		TreeMaxMaxVisibilityDistance=85.0001f;
		MinHighQualityDistance=38.0001f;
		iHighFPSCount=0;
		iLowFPSCount=0;
		iVeryLowFPSCount=0;
		iAlterChildrenCounter=0.1f;
		bKeysJustChanged=false;
		// Both key-change delays start slightly below zero, at -0.0001.
		iDelayKeyChange=-1*0.0001f;
		iDelayKeyChangeMax=-1*0.0001f;
		sChatAll=String.Empty;
		iCSCount=0;
		iSentChatMessages=0;
		iTempCRCVar1=TheOffset;
		iTempCRCVar2=TheOffset;
		iTempCRCVar3=TheOffset;
		iTempCRCVar4=TheOffset;
		iTempCRCVar5=TheOffset;
		iACPrimal=0;
		iACMasterAssistant=0;
		iACSecondsCount=0;
		iACSpareBullet=0;
		iACChromeLove=0;
		iACUnderdog=0;
		iACHotEnough=0;
		iACProfessional=0;
		iACBerserker=0;
		iACNoLife=0;
		sPlayer1CRC=0;
		sPlayer1CRC2=0;
		sPlayer1CRCScores=0;
		// The score fields start at TheOffset, while sPlayer1ScoreOffset is a separate plain 570.
		sPlayer1KillsScore=TheOffset;
		sPlayer1DeathsScore=TheOffset;
		sPlayer1CapturesScore=TheOffset;
		sPlayer1HitScore=TheOffset;
		sPlayer1MissScore=TheOffset;
		sPlayer1ScoreLine=String.Empty;
		sPlayer1ScoreOffset=570;
		sPlayer1AccuracyScore=TheOffset;
		sPlayer1AccuracyScoreString=String.Empty;
		dKills=0;
		dDeaths=0;
		dCaptures=0;
		dHit=0;
		dMiss=0;
		dAccuracy=0;
		dMinutes=0;
		sIntTest=String.Empty;
		dIntTest=0;
		sSettingsReplyLine=String.Empty;
		iSaveSettingsErrorFound=0;
		iSaveSettingsErrorFoundMessage=0;
		bLoadedNewDate=false;
		TheDate=TheOffset;
		myIP=String.Empty;
		iLocked=TheOffset;
		// sLockedMessage, sJoinedServerName, sPointName2 and similar fields hold literal text such
		// as "null" or "nil", not null references, so a null check on them will not match.
		sLockedMessage="null";
		iViolationCount=TheOffset;
		sPlayer1NameCRC=0;
		sDebugReply=String.Empty;
		iMaxPlayersTemp=4;
		bScores=false;
		bSentLockedLog=false;
		bSentLockedLine=String.Empty;
		sPlayer1Merit_DEBUG=-1;
		sPlayer1Kills_DEBUG=-1;
		iTempMeritLevel=0;
		iTempMerit=0;
		iTempMerPercent=0.001f;
		iTMax=0;
		iTSec=0;
		iTSecMax=0;
		sBrokenFilter=String.Empty;
		iSectionVariant=1;
		sUnknownTeamFilter=" player_u01 player_u02 player_u03 player_u04 player_u05 player_u06 player_u07 player_u08 player_u09 player_u10 player_u11 player_u12 player_u13 player_u14 player_u15 player_u16 player_u17 player_u18 player_u19 player_u20 player_u21 player_u22 player_u23 player_u24 player_u25 player_u26 player_u27 player_u28 player_u29 player_u30 player_u31 player_u32 player_u33 player_u34 player_u35 player_u36 player_u37 player_u38 player_u39 player_u40 player_u41 player_u42 player_u43 player_u44 player_u45 player_u46 player_u47 player_u48 player_u49 player_u50 player_u51 player_u52 player_u53 player_u54 player_u55 player_u56 player_u57 #end";
		sJoinedServerName="null";
		sTimedOutServerName=String.Empty;
		debugmode=true;
		isKongregate=false;
		userId=0;
		// The user starts as "Guest" with userId 0, and isKongregate, bKong and bLoggedIn all
		// start false.
		username="Guest";
		gameAuthToken=String.Empty;
		primaryScript=false;
		stat="stat";
		statValue=0;
		sTheKongInfoString=String.Empty;
		iLoginState=0;
		bKong=false;
		bKongWasConnected=false;
		iSinceUpdate=0.0001f;
		bLoadingAudioPlaying=false;
		bLoggedIn=false;
		bFoundKongScript=false;
		bKongConnected=false;
		bKongIsGuest=false;
		sKongUsername=String.Empty;
		KongLoginDebug=false;
		sPlayer1KillsScoreKong=TheOffset;
		sPlayer1DeathsScoreKong=TheOffset;
		sPlayer1CapturesScoreKong=TheOffset;
		iKongHoursPlayed=0;
		iArrowHelp=0;
		iArrowHelpState=1;
		iArrowAnim=1;
		iArrowAnimSpeed=0.2f;
		iArrowAnimSpeed2=0.01f;
		iArrowAnimSpeedPixels=7;
		iArrowCounter=0.0001f;
		iArrowCounter2=0.0001f;
		iArrowHelpOffset=116;
		iAlreadyShowedArrowHelp=0;
		// Reads the screen height at construction and adds 90; on a 768-pixel-high screen this
		// gives 858.
		iBetaYPos=checked(UnityEngine.Screen.height + 90);
		iBetaMovementSpeed=40;
		sPlayer1MinutesScore=TheOffset;
		sPlayer1MinutesScoreKong=TheOffset;
		iKongMinutesPlayed=0;
		bShowJoinGameMenu=false;
		iDebugServerList=0;
		iTotalServers=0;
		iShownServersCount=0;
		iNewServerListData=1;
		sNewServerListDebug=string.Empty;
		sMSTypeArrays=string.Empty;
		bAutoSelectShowingAllServer=false;
	}
	
	/// <summary>
	/// Caches scene audio components by object name and applies the mute and music settings. The
	/// lookups are repeated on every call until the cached references are present.
	/// </summary>
	public void findAudioListeners()
	{
		// A lookup runs again for both listeners if either one is missing or destroyed; a Unity
		// object converts to false when null or destroyed.
		if ((!((bool)IntroAudioListener1))||(!((bool)IntroAudioListener2)))
		{
			// GameObject.Find returns only active objects. When an object is not found, its
			// listener field keeps its earlier value while the object field becomes null.
			IntroAudioObject1=GameObject.Find("a_TempCamera");
			if ((bool)IntroAudioObject1)
			{
				IntroAudioListener1=((AudioListener)IntroAudioObject1.GetComponent(typeof(AudioListener)));
			}
			IntroAudioObject2=GameObject.Find("SpawnPoint");
			if ((bool)IntroAudioObject2)
			{
				IntroAudioListener2=((AudioListener)IntroAudioObject2.GetComponent(typeof(AudioListener)));
			}
		}
		if ((bool)IntroAudioListener1)
		{
			if (bMute)
			{
				if ((bool)IntroAudioListener1)
				{
					// AudioListener.volume is one global value. Both listener blocks write the
					// same number, so once either listener exists the result is 0 when muted and
					// 0.9 otherwise.
					AudioListener.volume=0;
				}
			}
			else
			{
				if ((bool)IntroAudioListener1)
				{
					AudioListener.volume=0.9f;
				}
			}
		}
		if ((bool)IntroAudioListener2)
		{
			if (bMute)
			{
				if ((bool)IntroAudioListener2)
				{
					AudioListener.volume=0;
				}
			}
			else
			{
				if ((bool)IntroAudioListener2)
				{
					AudioListener.volume=0.9f;
				}
			}
		}
		// Music sources use the same retry pattern as the listeners above.
		if ((!((bool)MusicAudioSource1))||(!((bool)MusicAudioSource2)))
		{
			MusicObject1=GameObject.Find("track_guitar");
			if ((bool)MusicObject1)
			{
				MusicAudioSource1=((AudioSource)MusicObject1.GetComponent(typeof(AudioSource)));
			}
			MusicObject2=GameObject.Find("track_soft");
			if ((bool)MusicObject2)
			{
				MusicAudioSource2=((AudioSource)MusicObject2.GetComponent(typeof(AudioSource)));
			}
		}
		if ((bool)MusicAudioSource1)
		{
			// Any value of iLastCallMusic at or below zero silences the track. The constructor's
			// value of 1 gives a volume of 0.5.
			if (iLastCallMusic<=0)
			{
				MusicAudioSource1.volume=0;
			}
			else
			{
				MusicAudioSource1.volume=0.5f;
			}
		}
		if ((bool)MusicAudioSource2)
		{
			if (iLastCallMusic<=0)
			{
				MusicAudioSource2.volume=0;
			}
			else
			{
				MusicAudioSource2.volume=0.5f;
			}
		}
	}
	
	/// <summary>
	/// Finds the server settings object once and then fetches its script component by type name,
	/// caching both.
	/// </summary>
	public void FindServerSettings()
	{
		// Unity's == treats a destroyed object as null, so a destroyed ServerSettings is also
		// looked up again.
		if (ServerSettings==null)
		{
			ServerSettings=GameObject.Find("_Server_Universe");
		}
		// The script is fetched only when the object exists and no script is cached yet.
		// GetComponent with a string returns null when no component has that name.
		if (((bool)ServerSettings)&&(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(ServerSettingsScript,null)))
		{
			ServerSettingsScript=ServerSettings.GetComponent("ServerSettings");
		}
	}
	
	
	/// <summary>
	/// Finds the KongSettings object and its two components by name, then enables them only when
	/// bKong is set.
	/// </summary>
	public void FindKongSettings()
	{
		if ((KongSettings==null)||(!((bool)KongSettings)))
		{
			KongSettings=GameObject.Find("Kongregate");
		}
		if ((bool)KongSettings)
		{
			// The component is fetched again when it is null or when the runtime converts it to
			// false, as it does for a destroyed component.
			if ((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(KongSettingsScript,null))||(!Boo.Lang.Runtime.RuntimeServices.ToBool(KongSettingsScript)))
			{
				KongSettingsScript=KongSettings.GetComponent("Kongregate");
			}
			if ((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(KongSettingsScript2,null))||(!Boo.Lang.Runtime.RuntimeServices.ToBool(KongSettingsScript2)))
			{
				KongSettingsScript2=KongSettings.GetComponent("KongregateTest");
			}
		}
		// This method only ever enables these components; nothing here disables them.
		if (bKong)
		{
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(KongSettingsScript))
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(KongSettingsScript, "enabled", true);
			}
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(KongSettingsScript2))
			{
				// The comparison is case-insensitive on the player name, so "Sanctioned" also
				// matches; in the editor the component is enabled whatever the name.
				if (sPlayer1Name.ToLower()=="sanctioned" || Application.isEditor)
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(KongSettingsScript2, "enabled", true);
				}
			}
		}
	}
	
	/// <summary>
	/// Resets kills, points and spawns to TheOffset, picks the team again and clears aFire.
	/// sPlayer1Deaths is left as it was.
	/// </summary>
	public void fnResetLocalScore()
	{
		sPlayer1Kills=TheOffset;
		sPlayer1Points=TheOffset;
		iTotalSpawns=TheOffset;
		// The integer Random.Range excludes its upper bound, so it returns 1 and the team becomes
		// TheOffset + 1.
		sPlayer1Team=checked(UnityEngine.Random.Range(1, 2)+TheOffset);
		aFire.Clear();
	}
	
	/// <summary>
	/// Resets the per-session score fields to TheOffset, the same start values the constructor
	/// gives them, except the hit score.
	/// </summary>
	public void fnResetLocalScore2()
	{
		sPlayer1KillsScore=TheOffset;
		sPlayer1DeathsScore=TheOffset;
		sPlayer1CapturesScore=TheOffset;
		// The hit score restarts one above TheOffset, whereas the constructor starts it at
		// TheOffset itself.
		sPlayer1HitScore=checked(TheOffset+1);
		sPlayer1MissScore=TheOffset;
		sPlayer1AccuracyScore=TheOffset;
		sPlayer1MinutesScore=TheOffset;
	}
}
