/*
 * Holds the match state of a networked Unity game round: level and section, six checkpoint blocks
 * with the same field layout, untyped scoreboard arrays, chat and admin buffers, audio clips and
 * many timers. The shown logic lives in fnTime and TimeOut. On each call, fnTime advances the
 * local clocks. Only the peer that owns this networkView advances the shared clock iTime, while
 * other peers start the fnServerSpeedCheck coroutine. While connected, a non-owner that lets
 * iSinceServerInfo reach 30 calls TimeOut, which drives a disconnect through the late-bound
 * LocalSettingsScript object. fnSyncDelay hands out a nested coroutine helper bound to this
 * instance.
 */
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class ServerSettings : UnityEngine.MonoBehaviour 
{
	public int iSectionTemp = 0;
	public UnityEngine.Transform OldDistructoObjects;
	public UnityEngine.Transform NewDistructoObjects;

	/// <summary>
	/// Starts at 5, the same value as iSendRateMin below; the range set below runs from 5 up to 11.
	/// </summary>
	public int iSendRate = 5;
	public int sPlayer1Ping = 4310431;

	int iSendRateLast = -1;

	/// <summary>
	/// Advanced by fnTime only when networkView.isMine, and wrapped back to 0 once it passes 1e18.
	/// </summary>
	public float iTime = 0f;
	/// <summary>
	/// Advanced by fnTime on every peer, owner or not, with the same 1e18 wrap as iTime.
	/// </summary>
	public float iTimeLocal = 0f;
	float iTime2 = 0f;

	bool bNetworkIsMine = false;

	public int iLevel = -1;
	public int iLevelLast = -1;
	public int iSection = -1;
	public int iSectionLast = -1;
	public int iSectionDirection = -1;

	public int iTreesServer = 0;
	public int iObjectsServer = 0;
	public int iTreesServerLast = 0;
	public int iObjectsServerLast = 0;
	public int PlayerTeamReq = -1;
	public int Team1Spawn = 0;
	public int Team2Spawn = 0;

	public int iMaxCheckpoints = 0;
	public int iMaxSections = 1;

	public int iCheckpointDistance = 8;

	public int iBeretsPointsTotal = 0;
	public int iRenegadesPointsTotal = 0;

	/// <summary>
	/// Checkpoint 1 block; the blocks for checkpoints 2 to 6 below repeat these ten fields in the
	/// same order with the number changed.
	/// </summary>
	public float iCheck1Percent = 0f;
	public float iCheck1PercentForce = 0f;
	public bool bCheck1Locked = false;
	public UnityEngine.Vector3 vCheck1Vector = new UnityEngine.Vector3(0,0,0);
	public int iCheck1Team = 0;
	public UnityEngine.Transform iCheck1Transform1;
	public UnityEngine.Transform iCheck1Transform2;
	public UnityEngine.Transform iCheck1Transform3;
	/// <summary>
	/// Typed as object, so reading or writing a member of it needs late binding, the way TimeOut
	/// reaches into LocalSettingsScript.
	/// </summary>
	public object iCheck1Script;
	public UnityEngine.GameObject iCheck1Object;

	public float iCheck2Percent = 0f;
	public float iCheck2PercentForce = 0f;
	public bool bCheck2Locked = false;
	public UnityEngine.Vector3 vCheck2Vector = new UnityEngine.Vector3(0,0,0);
	public int iCheck2Team = 0;
	public UnityEngine.Transform iCheck2Transform1;
	public UnityEngine.Transform iCheck2Transform2;
	public UnityEngine.Transform iCheck2Transform3;
	public object iCheck2Script;
	public UnityEngine.GameObject iCheck2Object;

	public float iCheck3Percent = 0f;
	public float iCheck3PercentForce = 0f;
	public bool bCheck3Locked = false;
	public UnityEngine.Vector3 vCheck3Vector = new UnityEngine.Vector3(0,0,0);
	public int iCheck3Team = 0;
	public UnityEngine.Transform iCheck3Transform1;
	public UnityEngine.Transform iCheck3Transform2;
	public UnityEngine.Transform iCheck3Transform3;
	public object iCheck3Script;
	public UnityEngine.GameObject iCheck3Object;

	public float iCheck4Percent = 0f;
	public float iCheck4PercentForce = 0f;
	public bool bCheck4Locked = false;
	public UnityEngine.Vector3 vCheck4Vector = new UnityEngine.Vector3(0,0,0);
	public int iCheck4Team = 0;
	public UnityEngine.Transform iCheck4Transform1;
	public UnityEngine.Transform iCheck4Transform2;
	public UnityEngine.Transform iCheck4Transform3;
	public object iCheck4Script;
	public UnityEngine.GameObject iCheck4Object;

	public float iCheck5Percent = 0f;
	public float iCheck5PercentForce = 0f;
	public bool bCheck5Locked = false;
	public UnityEngine.Vector3 vCheck5Vector = new UnityEngine.Vector3(0,0,0);
	public int iCheck5Team = 0;
	public UnityEngine.Transform iCheck5Transform1;
	public UnityEngine.Transform iCheck5Transform2;
	public UnityEngine.Transform iCheck5Transform3;
	public object iCheck5Script;
	public UnityEngine.GameObject iCheck5Object;

	public float iCheck6Percent = 0f;
	public float iCheck6PercentForce = 0f;
	public bool bCheck6Locked = false;
	public UnityEngine.Vector3 vCheck6Vector = new UnityEngine.Vector3(0,0,0);
	public int iCheck6Team = 0;
	public UnityEngine.Transform iCheck6Transform1;
	public UnityEngine.Transform iCheck6Transform2;
	public UnityEngine.Transform iCheck6Transform3;
	public object iCheck6Script;
	public UnityEngine.GameObject iCheck6Object;

	public int ServerMaxLife = 70;
	public float ServerMultiplyHealth = 0f;

	int TheOffset = 4310431;
	float TheOffset2 = 4310431f;

	int iSyncState = 0;

	/// <summary>
	/// Seconds since the counter was last zeroed, not since a packet arrived by itself; fnTime
	/// zeroes it while disconnected, while bSwitchingSections is set, and each time it reaches 30.
	/// At 60 frames per second deltaTime is about 0.0167, so roughly 1800 calls without a reset
	/// pass before the timeout check fires.
	/// </summary>
	float iSinceServerInfo = 0.0001f;
	/// <summary>
	/// Public, so other scripts can zero it; fnTime zeroes it only after raising the re-register
	/// cue at 300 seconds.
	/// </summary>
	public float iSincePlayerActivity = 0.0001f;

	public int iRewind = 4310431;
	public int iRewindEffect = 4310431;
	public int iRepair = 4310431;
	int ifnRewindState = 0;
	private float iSinceChat = 0.0001f;
	private int iShowChat = -1;
	/// <summary>
	/// Eleven sources, each paired with a pitch field of the same number below.
	/// </summary>
	public UnityEngine.AudioSource AudioSource1;
	public UnityEngine.AudioSource AudioSource2;
	public UnityEngine.AudioSource AudioSource3;
	public UnityEngine.AudioSource AudioSource4;
	public UnityEngine.AudioSource AudioSource5;
	public UnityEngine.AudioSource AudioSource6;
	public UnityEngine.AudioSource AudioSource7;
	public UnityEngine.AudioSource AudioSource8;
	public UnityEngine.AudioSource AudioSource9;
	public UnityEngine.AudioSource AudioSource10;
	public UnityEngine.AudioSource AudioSource11;

	float AudioSource1Pitch = 1.0001f;
	float AudioSource2Pitch = 1.0001f;
	float AudioSource3Pitch = 1.0001f;
	float AudioSource4Pitch = 1.0001f;
	float AudioSource5Pitch = 1.0001f;
	float AudioSource6Pitch = 1.0001f;
	float AudioSource7Pitch = 1.0001f;
	float AudioSource8Pitch = 1.0001f;
	float AudioSource9Pitch = 1.0001f;
	float AudioSource10Pitch = 1.0001f;
	float AudioSource11Pitch = 1.0001f;

	int iStartCount = 0;

	public float iTargetTime = 1f;
	public float iActualTime = 1f;
	float iTimeChangeRate = 0.5001f;

	int ifnServerTimeState = 0;

	public int iTeam1Wins = 0;
	public int iTeam2Wins = 0;
	public int iSectionEnd = 0;

	public bool bCueRPCSpawn = false;

	int iSectionTempX = -1;

	public int iCheckpointLogicBuffer = 0;
	string sCheckStat = string.Empty;

	int iTT = 0;
	public int iLevelTemp = 0;

	UnityEngine.Transform iTempTransform;
	UnityEngine.Transform iTempTransform2;
	UnityEngine.Transform iTempTransform3;

	bool bFirstTimeSectionReset = true;
	bool bFirstTimeSectionResetCue = false;

	bool bSwitchingSections = false;
	bool bCueSwitchingEnd = false;

	UnityEngine.GameObject LocalSettings;
	/// <summary>
	/// Held as object and used only through Boo RuntimeServices, so the property names
	/// "bCueReRegisterMasterServer", "bCueDisconnect" and "SMSGBufferedMessage" are resolved at run
	/// time and a misspelling shows up only when that line runs.
	/// </summary>
	object LocalSettingsScript;
	bool bDisconnected = true;


	int ifnUpdatebIamServerState = 0;
	int iNewChat = 2;
	int iSFX = 1;
	string sTempCountry = string.Empty;
	int iTempRank = 0;
	string sJoinedLine = string.Empty;
	string sTempName1LastA = string.Empty;
	int LostSyncState = 0;
	string sTempName1LastB = string.Empty;
	int LostSyncIdleState = 0;
	string sTempNameLast = string.Empty;
	string sTempName2Last = string.Empty;
	string sServerMessage1 = string.Empty;
	string sServerMessage2 = string.Empty;
	int iMaxPlayersTemp = 4;

	/// <summary>
	/// Scoreboard columns kept as untyped UnityScript arrays; the per-team and Backup groups below
	/// repeat this set of columns.
	/// </summary>
	UnityScript.Lang.Array aSName = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aSNameUnique = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aTeam = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aPoints = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aKills = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aDeaths = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aPing = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aCounter = new UnityScript.Lang.Array();

	string sTempPName = string.Empty;
	string sTempPNameUnique = string.Empty;
	public object aPArray;

	int ifnScoresState = 0;
	int iSelf = -1;
	int iSCounter1 = 0;
	object tsPlayer1Team;
	object tsPlayer1Points;
	object tsPlayer1Kills;
	object tsPlayer1Deaths;
	object tsPlayer1Ping;

	int ifnCreateScoresState = 0;
	int iTeam1 = 0;
	int iTeam2 = 0;
	int iTeamNow = 0;
	UnityScript.Lang.Array aTeam1Points = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aTeam2Points = new UnityScript.Lang.Array();

	bool bFoundPoint = false;
	int iSCounter2 = 0;
	int iSCounter3 = 0;

	int iSCounter4 = 0;
	int iTPoints = 0;

	/// <summary>
	/// The team 1 and team 2 groups repeat seven of the eight columns above, leaving out aCounter;
	/// the Backup group repeats all eight.
	/// </summary>
	public UnityScript.Lang.Array aSNameT1 = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aSNameUniqueT1 = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aTeamT1 = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aPointsT1 = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aKillsT1 = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aDeathsT1 = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aPingT1 = new UnityScript.Lang.Array();

	public UnityScript.Lang.Array aSNameT2 = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aSNameUniqueT2 = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aTeamT2 = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aPointsT2 = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aKillsT2 = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aDeathsT2 = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array aPingT2 = new UnityScript.Lang.Array();

	public int iTeam1TotalPlayers = 0;
	public int iTeam2TotalPlayers = 0;

	UnityScript.Lang.Array aSNameBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aSNameUniqueBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aTeamBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aPointsBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aKillsBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aDeathsBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aPingBackup = new UnityScript.Lang.Array();
	UnityScript.Lang.Array aCounterBackup = new UnityScript.Lang.Array();

	int ifnCleanupState = 0;
	int iCleanCounter1 = 0;
	int iBackCounter1 = 0;

	int iChatTeam = 0;
	UnityScript.Lang.Array aFLines = new UnityScript.Lang.Array();
	string sTempChatLine;
	string sTempChatLine2;
	int iUnrated = 0;
	int iUnrated2 = -1;
	string sTheFilter = string.Empty;
	public object aCLines;
	int iTCLCount = 0;
	bool bFoundProfanity = false;
	bool bFoundProfanity2 = false;
	bool bFoundProfanityInSingle = false;
	bool bFoundProfanityInEntire = false;
	string sCSingleLine;
	string sCSingleLineEntire;
	string sLastChatLineTT1 = string.Empty;

	UnityScript.Lang.Array aChat = new UnityScript.Lang.Array();

	int ifnCheckChatTriggersState = 0;
	bool bFoundChatTrigger = false;

	/// <summary>
	/// Public AudioClip fields like these are assigned in the Unity inspector, not in the code
	/// shown.
	/// </summary>
	public UnityEngine.AudioClip SCFreshBlood1;
	public UnityEngine.AudioClip SCFreshBlood2;
	public UnityEngine.AudioClip SCNewObjective;
	public UnityEngine.AudioClip SCProceedToNextPoint;

	int iFreshBloodState = 0;
	bool bFirstTimeFreshBlood = true;
	bool bFirstTimeFreshBlood2 = true;
	int iFreshBloodSoundCounter = 1;

	int ifnIJoinedGame = 0;

	public UnityEngine.AudioClip SCSectionSecured;
	public UnityEngine.AudioClip SCSectionLost;
	public UnityEngine.AudioClip SCNextSectionImminent;

	int ifnSectionEndState = 0;

	public UnityEngine.AudioClip SCNewMission1;
	public UnityEngine.AudioClip SCNewMission2;
	public UnityEngine.AudioClip SCNewMission3;
	public UnityEngine.AudioClip SCRenegadesWin;
	public UnityEngine.AudioClip SCBeretsWin;
	public UnityEngine.AudioClip SCPoint1RequiresCapture;
	public UnityEngine.AudioClip SCPoint2RequiresCapture;
	public UnityEngine.AudioClip SCPoint3RequiresCapture;
	public UnityEngine.AudioClip SCPoint4RequiresCapture;
	public UnityEngine.AudioClip SCAlarmOdd;
	public UnityEngine.AudioClip SCSoftBeeps;
	public UnityEngine.AudioClip SCTip;
	public UnityEngine.AudioClip SCKilledByWoosh;
	public UnityEngine.AudioClip SCAlarmHighPing;
	public UnityEngine.AudioClip SCAlarmAchieve;

	int iNewMissionState = 0;
	int iNewMissionCount = 0;
	bool bDidNewMissionOnce = false;

	int ifnRequiresCaptureState = 0;
	string sCheckString = string.Empty;
	string sLastCheckString = string.Empty;
	int ifnRequireCount = 3;
	int ifnReqMaxCount = -1;
	bool bFirstRequiresCaptureSound = true;
	int iRCT1 = 0;
	UnityEngine.Vector3 vReqPointVec;

	/// <summary>
	/// Per-checkpoint state pairs; checkpoints 1 to 4 are public here, while 5 and 6 are private.
	/// </summary>
	public int iCheck1SState1 = -1;
	public int iCheck2SState1 = -1;
	public int iCheck3SState1 = -1;
	public int iCheck4SState1 = -1;
	int iCheck5SState1 = -1;
	int iCheck6SState1 = -1;
	public int iCheck1SState2 = -1;
	public int iCheck2SState2 = -1;
	public int iCheck3SState2 = -1;
	public int iCheck4SState2 = -1;
	int iCheck5SState2 = -1;
	int iCheck6SState2 = -1;

	/// <summary>
	/// Each holds its own checkpoint number, from 1 to 6.
	/// </summary>
	int iCheck1Temp = 1;
	int iCheck2Temp = 2;
	int iCheck3Temp = 3;
	int iCheck4Temp = 4;
	int iCheck5Temp = 5;
	int iCheck6Temp = 6;

	int iCheck1RisingCount = 0;
	int iCheck2RisingCount = 0;
	int iCheck3RisingCount = 0;
	int iCheck4RisingCount = 0;
	int iCheck5RisingCount = 0;
	int iCheck6RisingCount = 0;

	bool bSendCheckSound = false;

	int ifnCheckpointCaptureSoundState = 0;

	public float iCPer = 0.0001f;

	public UnityEngine.AudioClip SCheck1Cap;
	public UnityEngine.AudioClip SCheck2Cap;
	public UnityEngine.AudioClip SCheck3Cap;
	public UnityEngine.AudioClip SCheck4Cap;
	public UnityEngine.AudioClip SCheck1Lost;
	public UnityEngine.AudioClip SCheck2Lost;
	public UnityEngine.AudioClip SCheck3Lost;
	public UnityEngine.AudioClip SCheck4Lost;
	public UnityEngine.AudioClip SCheck1Rising;
	public UnityEngine.AudioClip SCheck2Rising;
	public UnityEngine.AudioClip SCheck3Rising;
	public UnityEngine.AudioClip SCheck4Rising;
	public UnityEngine.AudioClip SCheck1Falling;
	public UnityEngine.AudioClip SCheck2Falling;
	public UnityEngine.AudioClip SCheck3Falling;
	public UnityEngine.AudioClip SCheck4Falling;
	public UnityEngine.AudioClip AlarmFalling;
	public UnityEngine.AudioClip AlarmRising;
	public UnityEngine.AudioClip AlarmCaptured;
	public UnityEngine.AudioClip AlarmLost;
	public UnityEngine.AudioClip MinimapWave;
	public UnityEngine.AudioClip WooshSound;
	public UnityEngine.Transform WaveBluePrefab;
	public UnityEngine.Transform WaveRedPrefab;
	public UnityEngine.AudioClip SCFireStart;
	public UnityEngine.AudioClip SCFireEnd;
	public UnityEngine.AudioClip SCRewind;

	int SCSoundDelayState = 0;

	public int iTotalSCSounds = -1;

	UnityEngine.Transform clone_wave_prefab;

	public UnityEngine.AudioClip SCTemporalIncursion;
	public UnityEngine.AudioClip SCLastCall;
	public UnityEngine.AudioClip SCLastCall_Time;
	public UnityEngine.AudioClip SC5MinWarning_1;
	public UnityEngine.AudioClip SC5MinWarning_2;
	public UnityEngine.AudioClip SC5MinWarning_3;
	public UnityEngine.AudioClip SCLastCall_Alarm;
	public UnityEngine.AudioClip SCLastCall_Music_1;
	public UnityEngine.AudioClip SCLastCall_Music_2;
	public UnityEngine.AudioClip SCLastCall_Music_3;

	public int iInLastCall = 4310431;
	public float iSinceLastCall = 0.0001f;

	float iSinceLastCallWarming = 420.0431f;
	float iSinceLastCallMax = 720.0431f;
	public int iLastCallTeamFavor = 4310431;
	float iLastCallMusicLength = 110.0001f;
	bool bDidLastCallWarning = false;
	int iLastCallAlarmLast = 0;
	int iLastCallMusicLast = 0;
	int iLastCallMusicState = 0;
	float  iLastCallMusicMaxVolume = 0f;
	float iLastCallTempVolume = 0f;

	bool bKong = false;
	int iHighPingCount = 0;
	int iLowPingCount = 0;
	int iVeryLowPingCount = 0;
	int iMaxPlayersLowPingcount = 0;

	int ifnSendRateWait = 1;
	int ifnSendRateState = 0;
	string sServerVoteStatus = "unknown";
	/// <summary>
	/// Together with iSendRateMin these give the send-rate range 5 to 11; both maxima start at the
	/// same value.
	/// </summary>
	private int iSendRateMax = 11;
	private int iSendRateMax2 = 11;
	private int iSendRateMin = 5;

	float iSinceSendrateRegisterMasterServer = 0.0001f;

	public bool bGoodServerProblemFound = false;
	int iGoodServerProblemFound = 0;
	int iMaxPlayersAllowed = 4310431;
	int iFPS = 60;

	public bool bIAmServer = false;
	public bool bIAmOwner = false;

	bool bCueReRegisterMasterServer = false;

	public int ifnCheckpointLogic = 0;

	public string sChatL = string.Empty;
	public UnityEngine.Rect TextSize;
	public float iTextWidth = 0.0001f;
	int iTextMax = 335;

	int iTMCount = 0;
	object aTX;
	int iFoundNameMarker = 0;
	public string sNameWithMarker = string.Empty;
	public int iNameWithMarkerLength = 0;

	public string sCLFinal = string.Empty;
	public string sCLFinal2 = string.Empty;
	public string sCLFinal3 = string.Empty;
	public string sCLFinal4 = string.Empty;
	public string sCLFinal5 = string.Empty;

	/// <summary>
	/// Five GUIText slots, matching the five sCLFinal strings above.
	/// </summary>
	UnityEngine.GUIText GText1;
	UnityEngine.GUIText GText2;
	UnityEngine.GUIText GText3;
	UnityEngine.GUIText GText4;
	UnityEngine.GUIText GText5;

	int iLastGText = 0;

	public int iDidLoops = 0;

	int ifnServerSpeedCheckState = 0;

	float iLastiTime = 0f;
	int iTimeViolation = 0;

	bool bGotFirstServerPacket = false;

	int iSGWaitTime = 15;

	string sRandom = string.Empty;

	public int iPHPWaitTime = 30;
	public float iServerLocalSecondsCount = 0.0001f;
	public float iLocalPassed = 0.0001f;
	public float iPHPPassed = 0.0001f;

	public int iPHPGood = 0;
	public int iPHPError = 0;

	int iPHPSec1 = 0;
	int iPHPSec2 = 0;

	int iStatefnServerSpeedCheckPHP = 0;

	string sDomain = "game.example";
	/// <summary>
	/// Holds a Unity WWW web request object; its use lies outside the shown methods.
	/// </summary>
	private UnityEngine.WWW wwwSEC;
	string sPHPLine = string.Empty;
	public object aSec;

	public string sAdminCommandLine = string.Empty;
	public string sAdminCommandLineOriginator = string.Empty;
	public string sAdminReason = string.Empty;
	string sAdminCommandLineLowercase = string.Empty;
	/// <summary>
	/// Untyped array for pieces of an admin command; sAdminCommandLineLowercase sits beside the
	/// original line for case-insensitive matching.
	/// </summary>
	UnityScript.Lang.Array aAdminCommand = new UnityScript.Lang.Array();
	string sTempsPlayer1Name = string.Empty;
	int iAdminReasonCounter = 0;
	bool bWarnedKickServer = false;

	int iDedicatedMaxHours = 5;
	public int iMaxPlayers = 0;

	public float iSectionVariant = 1;

	public string sTempStatus = string.Empty;
	public string sTempStatus2 = string.Empty;

	/// <summary>
	/// Returns the enumerator of the ServerSettings.SyncDelayCoroutine helper bound to this instance, meant to be
	/// run with StartCoroutine.
	/// </summary>
	public System.Collections.IEnumerator fnSyncDelay()
	{
		// Each call constructs a fresh SyncDelayCoroutine, so every StartCoroutine gets its own
		// enumerator, while all of them act on this same instance.
		return new ServerSettings.SyncDelayCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Advances the per-frame timers by Time.deltaTime and checks for server timeout. Whether the
	/// clocks run depends on how often the caller invokes it, since nothing here schedules it.
	/// </summary>
	public void fnTime()
	{
		// The owner of the networkView keeps the shared clock; a non-owner instead starts
		// fnServerSpeedCheck, and every call that reaches this branch starts another instance of
		// that coroutine.
		if (networkView.isMine)
		{
			iTime += 1 * UnityEngine.Time.deltaTime;
			// Past 1e18 the value jumps back to 0, so anything comparing iTime values must allow
			// for the drop at the wrap.
			if (iTime > 1e+18f) { iTime = 0f; }
		}
		else
		{
			StartCoroutine_Auto(fnServerSpeedCheck());
		}
		// Runs on every peer whatever the ownership, unlike iTime above.
		iTimeLocal += 1 * UnityEngine.Time.deltaTime;
		if (iTimeLocal > 1e+18f) {iTimeLocal=0f;}
		iSinceServerInfo += 1 * UnityEngine.Time.deltaTime;
		iSincePlayerActivity += 1 * UnityEngine.Time.deltaTime;  //for the master server spam problem
		// The timeout logic runs only while the peer type is client or server. When disconnected,
		// the branch at the end pins iSinceServerInfo to 0, so a new connection starts its
		// 30-second count from zero.
		if (UnityEngine.Network.peerType != UnityEngine.NetworkPeerType.Disconnected)
		{
			if (bIAmServer)  //for the master server spam problem
			{
				// checked(60 * 5) is the constant 300. The cue is raised only when
				// LocalSettingsScript converts to true through Boo's ToBool, and the counter
				// restarts afterwards, so with no other reset the cue repeats every 300 seconds of
				// the server running.
				if (iSincePlayerActivity >= checked(60 * 5) && Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "bCueReRegisterMasterServer", (object) true);
					iSincePlayerActivity = 0;
				}
			}
			// A section switch pins the counter at 0 each call, so a switch that takes longer than
			// 30 seconds cannot cause a timeout.
			if (bSwitchingSections)
			{
				iSinceServerInfo = 0;
			}
			// Written as !(x < 30), so it fires at 30 or above; for example 30.01 passes and 29.99
			// does not.
			if (!(iSinceServerInfo < 30))
			{
				// The reset happens before the ownership check, so the owner also restarts its
				// count every 30 seconds but never reaches TimeOut.
				iSinceServerInfo = 0;
				if (!(networkView.isMine))
				{
					// The log line only appears when running inside the Unity editor; in a build
					// the timeout is silent apart from TimeOut's message.
					if (UnityEngine.Application.isEditor)
					{
						UnityEngine.Debug.Log((object) "sync lost: in server script");
					}
					TimeOut();
				}
			}
		}
		else
		{
			iSinceServerInfo = 0;
		}
	}

	/// <summary>
	/// Requests a disconnect by setting properties on LocalSettingsScript rather than closing the
	/// connection here. The message is written before bCueDisconnect is set, so it is already in
	/// place once the flag turns true.
	/// </summary>
	public void TimeOut()
	{
		// Acts only when LocalSettingsScript is non-null and its bCueDisconnect is not already
		// true. A repeated timeout then does nothing until that flag is cleared, and the buffered
		// message is not rewritten.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(LocalSettingsScript, (object) null) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "bCueDisconnect")))
		{
			Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "SMSGBufferedMessage", (object) "you have timed out from the server. try joining another game.");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "bCueDisconnect", (object) true);
		}
	}
}
