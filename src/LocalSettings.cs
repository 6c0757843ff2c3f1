/*
 * Declares the state of the LocalSettings MonoBehaviour and nothing else: scene and asset
 * references, GUI skins, textures and materials, WWW request handles, arrays, and many int, float,
 * bool and String values. No field has an initializer and none is static, so each instance starts
 * with every field at its type's default: 0, false, null, or an all-zero Vector2 or Rect. Unity
 * then loads saved scene or prefab values into public fields of types it serializes. Private
 * fields and object-typed fields keep their defaults until code sets them. Because the class is
 * partial, every LocalSettings method shares this one set of fields.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class LocalSettings : MonoBehaviour
{
    /// <summary>
    /// A UnityEngine.Object reference, like every asset or component field here, is null until the
    /// Inspector or code assigns it. Unity overloads == so that a destroyed object also compares
    /// equal to null, and a plain `is null` or `?.` check would miss that case.
    /// </summary>
    public RenderTexture MinimapRenderTexture;
    /// <summary>
    /// The field holds a GameObject, not a Camera, so reaching the camera needs GetComponent.
    /// SetActive on it switches the whole object and all of its children.
    /// </summary>
    public GameObject DedicatedCamera;
    /// <summary>
    /// Unity expects one enabled AudioListener in a scene and logs a warning while more than one is
    /// enabled, so these two should not both be on at the same time.
    /// </summary>
    public AudioListener IntroAudioListener1;
    public AudioListener IntroAudioListener2;
    public GameObject IntroAudioObject1;
    public GameObject IntroAudioObject2;
    public GameObject MusicObject1;
    public GameObject MusicObject2;
    /// <summary>
    /// The declarations do not link these sources to MusicObject1 and MusicObject2 above. Any such
    /// pairing exists only through what is assigned in the Inspector or in code.
    /// </summary>
    public AudioSource MusicAudioSource1;
    public AudioSource MusicAudioSource2;
    /// <summary>
    /// These three strings are private and have no initializer, so they are null rather than text
    /// until assigned. Concatenation treats null as empty, but calling Length, Split or Substring
    /// on them throws NullReferenceException.
    /// </summary>
    String gameName;
    String sVersionLong;
    String sVersionShort;
    /// <summary>
    /// Public String fields are serialized by Unity, so a name saved in the scene or prefab
    /// replaces the null default when the component loads.
    /// </summary>
    public String sPlayer1Name;
    public String sPlayer1Name2;
    /// <summary>
    /// The declarations put no range on these ints. Each starts at 0 on a fresh instance unless a
    /// serialized value replaces it.
    /// </summary>
    public int sPlayer1Team;
    public int sPlayer1Char;
    public int sPlayer1Status;
    public int sPlayer1Status2;
    public String sPlayer1StatusLine;
    public int sPlayer1Rank;
    public int sPlayer1RankLast;
    public int sPlayer1Weapon;
    public int sPlayer1SecWeapon;
    /// <summary>
    /// These are floats, unlike the int counters around them, so fractional amounts survive. An
    /// (int) cast truncates toward zero, for example 2.9999f becomes 2 and -0.5f becomes 0.
    /// </summary>
    public float sPlayer1CaptureCount;
    public float sPlayer1CaptureCount2;
    public int sPlayer1Captures;
    public int sPlayer1RPGBullets;
    public int sSecWeapLevel;
    public bool bLockedSecWeapon;
    public int sPlayer1RPG;
    public int sPlayer1Scope;
    public int sPlayer1Merit;
    public int sPlayer1NadeCounter;
    public String ServerName;
    /// <summary>
    /// This is a plain int, so nothing here limits it to the 0–65535 range that a TCP or UDP port
    /// number allows.
    /// </summary>
    public int serverPort;
    public int iMaxPlayers;
    public int iMaxPlayersAllowed;
    /// <summary>
    /// iMaxPlayersMax is private, unlike its two public neighbours, so the Inspector cannot set it.
    /// It stays 0 until code assigns it, even when iMaxPlayers and iMaxPlayersAllowed carry saved
    /// values.
    /// </summary>
    int iMaxPlayersMax;
    public int iForceSendrate;
    public String masterIP;
    public String TheSettings;
    /// <summary>
    /// This field is private and not serialized, so every run starts it at 0.
    /// </summary>
    int iForceNat;
    public Transform NetworkLoadedLevelTransform;
    public int sPlayer1Kills;
    public int sPlayer1Points;
    public int sPlayer1Deaths;
    public int sPlayer1Debug;
    public int sPlayer1OnFire;
    public int iZoomState;
    public int iUnrated;
    public int iUnratedPathType;
    public int iPhysics;
    /// <summary>
    /// This is a float among int settings, so it keeps fractional values. Comparing it with an int
    /// promotes the int to float.
    /// </summary>
    public float iPhysValue;
    public int iMouseSensitivity;
    public int iMouseInvert;
    /// <summary>
    /// This is an int rather than a bool, so it can hold more than two values. Its default is 0.
    /// </summary>
    public int iFullscreen;
    public bool bAlive;
    /// <summary>
    /// This public float is serialized, so a value saved in the scene is what it holds on load
    /// rather than 0.
    /// </summary>
    public float iSinceSpawn;
    public Transform MainNode;
    public int iSinceKill;
    public int iCueSlowTaunt;
    public Transform ExplosionTransform;
    public AudioSource LoadingAudio;
    public float iLoadingAudioTime;
    /// <summary>
    /// These private flags start false on every new instance.
    /// </summary>
    bool bLoadedSettings;
    bool bLoadedOldDate;
    /// <summary>
    /// A private GameObject field is not serialized, so unlike the public GameObject fields above
    /// it cannot be set in the Inspector. It is null until code assigns it.
    /// </summary>
    GameObject LoadingAudioTempObject;
    public int iDestorySelf;
    int TheOffset;
    /// <summary>
    /// TheOffset2 is a float, while TheOffset and TheShortOffset are ints. Mixing them in one
    /// expression promotes the ints to float.
    /// </summary>
    float TheOffset2;
    int TheShortOffset;
    /// <summary>
    /// These three private floats start at 0f.
    /// </summary>
    float timeoutHostList;
    float lastHostListRequest;
    float hostListRefreshTimeout;
    /// <summary>
    /// This enum type comes from Unity's legacy Network.TestConnection. With no initializer it
    /// holds (ConnectionTesterStatus)0 until code assigns it.
    /// </summary>
    ConnectionTesterStatus natCapable;
    bool filterNATHosts;
    bool probingPublicIP;
    bool doneTesting;
    /// <summary>
    /// A private float that starts at 0f.
    /// </summary>
    float timer;
    public bool hideTest;
    String testMessage;
    /// <summary>
    /// Assigning a GUISkin to GUI.skin affects only the GUI calls that come after it in the same
    /// OnGUI pass. A skin that is still null here cannot be applied that way.
    /// </summary>
    public GUISkin SanctionedSkin;
    public GUISkin SanctionedSkin_LoadingText;
    public GUISkin SanctionedSkinRedText;
    public GUISkin SanctionedScoresSkin;
    public GUISkin SanctionedScoresSkin2;
    public GUISkin SanctionedScoresSkin3;
    public GUISkin SanctionedGunshipLarge;
    public GUISkin Skin_Gunship_Spawn_1;
    public GUISkin Skin_Gunship_Spawn_2;
    public GUISkin Skin_Gunship_Spawn_Yellow;
    public GUISkin SanctionedSkinAmmo;
    public GUISkin SanctionedSkinPassword;
    public GUISkin SanctionedSkinMSG;
    public GUISkin SanctionedSkinServerList;
    public GUISkin SanctionedSkinServerList2;
    public GUISkin GunshipSkin;
    public GUISkin SChatSkin;
    public GUISkin SChatSkinLowercase;
    public GUISkin SChatSkinNew;
    public GUISkin SChatSkinNew2;
    public GUISkin FPSSkin;
    /// <summary>
    /// SettingsRec1 is a plain Rect, unlike the Rect? windows below, so it can never be null and
    /// starts as (0,0,0,0). Its width and height also live in two separate ints, and changing those
    /// ints leaves the Rect as it is unless code copies them in.
    /// </summary>
    Rect SettingsRec1;
    int SettingsRec1Width;
    int SettingsRec1Height;
    /// <summary>
    /// A single declaration types all four names. Each holds a window's Rect, or null when the
    /// window is to be placed again on its next draw, hence Rect? (UnityScript declared them
    /// untyped). A Rect read out is a copy: editing it changes nothing until assigned back.
    /// </summary>
    Rect? windowRect,
     windowMainRect,
     windowLoginRect,
     windowPleaseWaitRect;
    String sPleaseWaitMSG;
    /// <summary>
    /// All nine window names share the Rect? type of this one declaration. The null and copy
    /// rules above apply to each of them.
    /// </summary>
    Rect? windowMSGRect,
     windowServerListRect,
     windowLoadingTextRect,
     windowComparisonTextRect,
     windowSpawnRect,
     windowScoresRect,
     windowChatRect,
     windowTipsRect,
     windowPointNameRect;
    /// <summary>
    /// MSGToFront is an int while the other ten ToFront fields are bool, so only it can hold more
    /// than two states. All of them start at 0 or false.
    /// </summary>
    bool SettingsToFront;
    int MSGToFront;
    bool PleaseWaitToFront;
    bool SpawnToFront;
    bool ListToFront;
    bool LoadingTextToFront;
    bool ComparisonTextToFront;
    bool ScoresToFront;
    bool ChatToFront;
    bool TipsToFront;
    bool PointNameToFront;
    /// <summary>
    /// Vector2 is a struct. These start at (0,0), and a copy read out must be assigned back for a
    /// change to stick.
    /// </summary>
    Vector2 WindowTemp;
    Vector2 WindowSize;
    /// <summary>
    /// btOldScore and the three bt ints beside it are public, so saved Inspector values can set
    /// them.
    /// </summary>
    public bool btOldScore;
    public int btsPlayer1Points;
    public int btsPlayer1Kills;
    public int btsPlayer1Deaths;
    public int iHudSetup;
    public int iHud;
    int iHud2;
    /// <summary>
    /// These three private maxima start at 0 until code sets them.
    /// </summary>
    int sPlayer1MeritMax;
    int sPlayer1RPGBulletsMax;
    int sPlayer1CapturesMax;
    /// <summary>
    /// These strings are private and not serialized, so nothing written to them is saved with the
    /// scene. They exist only in this instance's memory.
    /// </summary>
    String sPassword;
    String sEmail;
    bool bAnonymous;
    public bool bDedicated;
    public bool bMute;
    int TheVersionType;
    /// <summary>
    /// These flags are ints rather than bools, so each can hold states beyond on and off. All start
    /// at 0. iShowScores2 is the only private one in the group.
    /// </summary>
    public int ShowGUI;
    public int ChangeShowGUI;
    public int iShowLogin;
    public int iShowPleaseWait;
    public int iShowMain;
    public int iShowLoginCreateNew;
    public int iShowMSG;
    public int iShowSpawn;
    public int iShowScores;
    int iShowScores2;
    public int iShowChat;
    public int iShowTips;
    public int iShowPointName;
    public int iShowLoadingText;
    public int iShowComparisonText;
    public int iShowSettings;
    public int iShowServerList;
    public int iLastMusic;
    public GameObject ServerSettings;
    /// <summary>
    /// This field is typed object, so no member can be called on it without a cast to a concrete
    /// type first. Unity does not serialize object fields.
    /// </summary>
    object ServerSettingsScript;
    int ifnReconnectKongState;
    String sTempWWWString;
    /// <summary>
    /// A WWW request downloads asynchronously. Its text, bytes and error are complete only once
    /// isDone is true. Each WWW field here is null until a request is created and stored in it.
    /// </summary>
    WWW wwwUsernameFilter;
    String sUsernameFilter;
    int ifnGetUsernameFilterState;
    WWW wwwCleanFilter;
    public String sCleanFilter;
    int ifnGetCleanFilterState;
    WWW wwwSFXFilter;
    String sSFXFilter;
    int ifnGetSFXFilterState;
    bool bSFXFilter;
    /// <summary>
    /// Another object-typed field. Whatever it holds must be cast back before its members can be
    /// used.
    /// </summary>
    object aFLineSplit;
    int iFLineCount;
    String sFTestLine1;
    String sFTestLine2;
    int iUnbanType;
    int iBanType;
    int iTempBan;
    String sInternalFilterTrigger;
    int iHostMaxPlayerRestriction;
    int iBannedDate;
    int ifnTimedInternalFilterProcessState;
    WWW wwwInternalFilter;
    String sInternalFilter;
    int ifnGetInternalFilterState;
    bool bInternalFilter;
    /// <summary>
    /// UnityScript.Lang.Array stores its elements as object. Reading one back needs a cast, and for
    /// value types such as int that cast is an unboxing that throws InvalidCastException if the
    /// stored type differs.
    /// </summary>
    UnityScript.Lang.Array aInternalFilter;
    WWW wwwRegularFilter;
    String sRegularFilter;
    int ifnGetRegularFilterState;
    WWW wwwDevTeamFilter;
    String sDevTeamFilter;
    int ifnGetDevTeamFilterState;
    WWW wwwCountry;
    /// <summary>
    /// TheCountry is public and serialized, so it can start with a saved value even though the
    /// fields that fill it through wwwCountry are private.
    /// </summary>
    public String TheCountry;
    int ifnGetCountryState;
    int iMaxGetCountry;
    bool bLoadedCountry;
    WWW wwwDate;
    /// <summary>
    /// These date fields are plain ints. The declarations define no format for them.
    /// </summary>
    int TheDateTemp;
    int TheOldDate;
    int ifnGetDateState;
    int iMaxGetDate;
    String sDatePHPLine;
    int iTempDaysSinceLogin;
    int iTempAppliedLoss;
    int iMeritLoss;
    int iCaptureLoss;
    int iRPGBulletsLoss;
    /// <summary>
    /// These four vote fields are floats, so a division between them keeps its fraction. For
    /// example 1f/3f is about 0.333, where an int division would give 0.
    /// </summary>
    float iServerGoodVote;
    float iServerBadVote;
    float iServerGoodVote2;
    float iServerBadVote2;
    public String sServerVoteStatus;
    int iServerMaxPlayersAllowed;
    int iServerMaxPlayers;
    /// <summary>
    /// This is a public int, so it can be set from the Inspector.
    /// </summary>
    public int iServerTime;
    String sTempAbsoluteURL;
    int iForceRenegadesTeam;
    int iSanctionedURL;
    public bool bSFX;
    bool bDevVersion;
    public String sDomain;
    bool bForceMaxPlayers;
    public int iCustomSkins;
    public bool bCustomSkinsAllowed;
    int sCRCOut;
    /// <summary>
    /// This field is typed object and not serialized. It starts null.
    /// </summary>
    object ascii;
    String sStringLine2;
    String sRandom12;
    bool bSanctioned;
    bool bKongDebugMessages;
    /// <summary>
    /// As ints, these fields drop any fraction: 59.8f cast with (int) is 59, not 60. iFPS is public
    /// and the five numbered ones are private.
    /// </summary>
    int iFPS1;
    int iFPS2;
    int iFPS3;
    int iFPS4;
    int iFPS5;
    public int iFPS;
    public int iCueLowFPS;
    public int iCueSuicide;
    public int iLowFpsMax1;
    public int iSinceSuicide;
    public bool bSwitchingSections;
    int iTempFPS;
    bool bShowFPS;
    int iConnected1;
    int iConnected2;
    int iCriticalMenuFPSCountState;
    int iFPSWait;
    public String sTip;
    String sTip2;
    public bool bAchieveTip;
    public bool bTipWarning;
    public String sTipColor;
    /// <summary>
    /// A private float that starts at 0f.
    /// </summary>
    float iTipsSecondsCount;
    public bool bIsKillTip;
    public bool bRemoveTip;
    int ifnFullscreenToggleState;
    int iDelayedExtraEffects;
    int iDelayedExtraEffects2;
    int iDelayedWaterQuality;
    int iWaterQualityLast;
    int iTerrainQualityLast;
    int iDelayedFullScreen;
    int iDelayedUnFullScreen;
    int iDelayedResolutionChange;
    int ifnRemovePleaseWaitState;
    String sServerVariables;
    int ifnLostSyncSTate;
    public bool bDontShowLostSyncMessage;
    /// <summary>
    /// iSinceEscape is public and serialized, so it may load with a saved value rather than 0f.
    /// </summary>
    public float iSinceEscape;
    public bool bCueDisconnect;
    public bool bCueDisconnectIdle;
    int iCueStartServer;
    public bool bCueReRegisterMasterServer;
    public float iSinceExplosion;
    /// <summary>
    /// This is Unity's AudioVelocityUpdateMode enum, whose members are Auto, Fixed and Dynamic. It
    /// defaults to Auto (0) unless a saved value replaces it. The value has an effect only once it
    /// is assigned to an AudioSource's or AudioListener's velocityUpdateMode.
    /// </summary>
    public AudioVelocityUpdateMode TheAudioVelocityUpdateMode;
    public float iSinceJoinedGame;
    float iForceQualitySettingsAgain;
    public float iSinceChat;
    int iStatefnNameCRCCheck;
    int sPlayer1NameCRCTemp;
    public String sEjectLogLine;
    /// <summary>
    /// Two public bools that start false unless serialized values replace them.
    /// </summary>
    public bool bSpeedVionationWhileHosting;
    public bool bSpeedVionation;
    int iSpeedIntPef;
    int iSpeedIntPefHosting;
    float iFGHTempHealth;
    String sTempPointName;
    int ifnPointNameCount;
    public bool bPointAtAllowAccuracy;
    int ifnSuicideState;
    int ifnSuicideDelay;
    int ifnDedicatedState;
    int iFDedicatedOffline;
    public int iFDedicatedEmptyServer;
    int iTotalPlayers;
    int iDWait;
    String sDedicatedURL;
    bool bFirstDedicatedQuality;
    float iSinceDedicatedLocked;
    float iSinceDedicatedTotal;
    public int iDedicatedMaxHours;
    /// <summary>
    /// These private ints start at 0 until code sets them.
    /// </summary>
    int iLastScreenWidth;
    int iLastScreenHeight;
    /// <summary>
    /// A single declaration makes both fields public UnityScript Arrays. Neither has an
    /// initializer.
    /// </summary>
    public UnityScript.Lang.Array aHudKillArray1,
     aHudKillArray2;
    String sQuickLine1;
    int iQuickWidth;
    int iQuickHeight;
    int iQuickOffset;
    int iQuickCount1;
    bool bAllowQuickLine;
    int iFnDebugQuickKillsState;
    int ifnQuickKillState;
    int ifnQCount;
    int iTeamChat;
    int iShowChatScreenX;
    int iShowChatScreenY;
    int iShowSpawnScreenX;
    int iShowSpawnScreenY;
    bool bScoresButtonPressed;
    /// <summary>
    /// A value stored in an object field is boxed. If a Rect is kept here, reading it back needs
    /// (Rect)rFullscreenRect, which throws when the field is still null.
    /// </summary>
    object rFullscreenRect;
    WWW wwwLocked;
    /// <summary>
    /// ToolBar1 is null until assigned. ToolBar1Count is a separate int that nothing ties to the
    /// array's Length.
    /// </summary>
    String[] ToolBar1;
    int ToolBar1Count;
    /// <summary>
    /// These three Vector2 values start at (0,0).
    /// </summary>
    Vector2 scrollPosition;
    Vector2 scrollPositionList;
    Vector2 scrollPositionLoadingText;
    /// <summary>
    /// A private float that starts at 0f.
    /// </summary>
    float hSliderValue;
    public Texture2D IntroBlur;
    public Texture2D ComparisonShot;
    public Texture2D SanctionedLogo;
    public Texture2D UnratedLogo;
    public Texture2D ChatWindowBlue;
    public Texture2D ChatWindowRed;
    public Texture2D ChatWindowTransBlue;
    public Texture2D ChatWindowTransRed;
    public Texture2D ScoresInner;
    public Texture2D WindowTexture;
    public Texture2D WindowTexture2;
    public Texture2D WindowTextureTrans;
    public Texture2D WindowTextureTrans2;
    public Texture2D WindowTextureTrans_Green;
    public Texture2D WindowTextureTrans_Orange;
    public Texture2D WindowTextureTrans_Yellow;
    public Texture2D WindowTextureInnerTrans;
    public Texture2D WindowAchieveTrans;
    public Texture2D JoinGameBarGreen;
    public Texture2D JoinGameBarYellow;
    public Texture2D JoinGameBarOrange;
    public Texture2D JoinGameBarRed;
    public Texture2D AchieveTemp;
    public Texture2D AchievePrimal;
    public Texture2D AchieveMasterAssistant;
    public Texture2D AchieveSecondsCount;
    public Texture2D AchieveSpareBullet;
    public Texture2D AchieveChromeLove;
    public Texture2D AchieveUnderdog;
    public Texture2D AchieveHotEnough;
    public Texture2D AchieveProfessional;
    public Texture2D AchieveBerserker;
    public Texture2D AchieveNoLife;
    public Texture2D LabelTexture;
    public Texture2D ButtonTexture;
    public Texture2D ButtonTexture2;
    public Texture2D ButtonTexture3;
    Texture2D TempButtonTexture;
    Texture2D TempButtonTextureB;
    public Texture2D ButtonFaded;
    public Texture2D ButtonHighlight;
    public Texture2D AmmoTexture;
    public Texture2D LoginBox;
    public Texture2D InnerBlue;
    public Texture2D InnerRed;
    public Texture2D HudAmmo;
    public Texture2D HudAmmo2;
    public Texture2D HudNadeAmmo1;
    public Texture2D HudNadeAmmo2;
    public Texture2D HudCap1_Blue;
    public Texture2D HudCap2_Blue;
    public Texture2D HudCap1_Red;
    public Texture2D HudCap2_Red;
    public Texture2D HudLine;
    public Texture2D HudLine2;
    public GUISkin AmmoSkin;
    public GUISkin AmmoSkin2;
    /// <summary>
    /// Like every public Texture2D in this class, this one is assigned through the Inspector or
    /// stays null.
    /// </summary>
    public Texture2D DeveloperPrimeBlue;
    public Texture2D DeveloperPrimeRed;
    public Texture2D DeveloperSecBlue;
    public Texture2D DeveloperSecRed;
    public Texture2D LockedBlue;
    public Texture2D LockedRed;
    public Texture2D TyroneBlue;
    public Texture2D TyroneRed;
    public Texture2D AndyBlue;
    public Texture2D AndyRed;
    public Texture2D BlakumaBlue;
    public Texture2D BlakumaRed;
    public Texture2D BlakumaBlueLocked;
    public Texture2D BlakumaRedLocked;
    public Texture2D ButtonBlue;
    public Texture2D ButtonRed;
    public Texture2D AmmoBlue;
    public Texture2D AmmoRed;
    public Texture2D TeamBlue;
    public Texture2D TeamRed;
    public Texture2D TiltBlue;
    public Texture2D TiltRed;
    public Texture2D LockBlue;
    public Texture2D LockRed;
    public Texture2D SMGBlue;
    public Texture2D SMGRed;
    public Texture2D ChromeBlue;
    public Texture2D ChromeRed;
    public Texture2D CarbineBlue;
    public Texture2D CarbineRed;
    public Texture2D PrimeBlue;
    public Texture2D PrimeRed;
    public Texture2D GhettoBlue;
    public Texture2D GhettoRed;
    /// <summary>
    /// These three private Texture2D fields are not serialized, so they are null until code gives
    /// them a texture.
    /// </summary>
    Texture2D TempButtonTexture1;
    Texture2D TempButtonTexture2;
    Texture2D TempButtonTexture3;
    int iTab;
    /// <summary>
    /// These layout ints are private and all start at 0.
    /// </summary>
    int TempButtonX;
    int TempButtonY;
    int TempButtonWidth;
    int TempButtonHeight;
    int TempButtonWidth2;
    int TempButtonHeight2;
    int TempButtonOffset;
    int TempButtonStart;
    int iNothing;
    int TempButtonCounter;
    String TempButtonLabel1;
    String TempButtonLabel2;
    String TempButtonTool;
    String TempPWLabel;
    String sMSGBoxMessage;
    public String SMSGBufferedMessage;
    bool bRefreshedListOnce;
    int iTimedListRefreshSate;
    String numplayers;
    int iShowServerType;
    int iTServerType;
    /// <summary>
    /// A private bool that starts false.
    /// </summary>
    bool bFullServer;
    /// <summary>
    /// A host's player limit and connected count, and its game name, as HostData gives them.
    /// </summary>
    int iPlayerLimit,
     iConnectedPlayers;
    String sGameName;
    String levelname;
    /// <summary>
    /// sComment is a host's comment as HostData gives it; hostInfo is object, so reading text out
    /// of it needs a conversion.
    /// </summary>
    String sComment;
    object hostInfo;
    /// <summary>
    /// These four public counters are serialized ints.
    /// </summary>
    public int iGoodServersCount;
    public int iUnprovenCount;
    public int iShowMaxServers;
    public int iTotalFullServers;
    /// <summary>
    /// aJoinComment and sJCTemp are private and start null.
    /// </summary>
    UnityScript.Lang.Array aJoinComment;
    String sJCTemp;
    int iShowFilter;
    String sJoinButtonPrefix;
    String sButtonSuffix;
    /// <summary>
    /// These two Arrays have no initializer. Any use before code assigns them meets null.
    /// </summary>
    UnityScript.Lang.Array aTimedOutServerNames1;
    UnityScript.Lang.Array aTimedOutServerNames2;
    public bool bFoundTimedOutServer1;
    public bool bFoundTimedOutServer2;
    public bool bFoundTimedOutServer3;
    /// <summary>
    /// TheFlag is private, so it starts null. The public flag textures below are set in the
    /// Inspector.
    /// </summary>
    Texture2D TheFlag;
    public Texture2D BlankFlag;
    public Texture2D FlagAustralia;
    public Texture2D FlagBrazil;
    public Texture2D FlagCanada;
    public Texture2D FlagFrance;
    public Texture2D FlagGermany;
    public Texture2D FlagGreece;
    public Texture2D FlagHongKong;
    public Texture2D FlagIndia;
    public Texture2D FlagIreland;
    public Texture2D FlagItaly;
    public Texture2D FlagJmaica;
    public Texture2D FlagJapan;
    public Texture2D FlagMexico;
    public Texture2D FlagNetherlands;
    public Texture2D FlagRussia;
    public Texture2D FlagUK;
    public Texture2D FlagUSA;
    /// <summary>
    /// HostData is a class in Unity's legacy networking API, so this field is a reference that
    /// starts null.
    /// </summary>
    HostData element;
    int iServerDataTotal;
    /// <summary>
    /// These thirteen Arrays are declared independently. Nothing in the declarations keeps their
    /// lengths equal, so code reading them side by side must check each length.
    /// </summary>
    UnityScript.Lang.Array aMSPlayerLimit;
    UnityScript.Lang.Array aMSConnectedPlayers;
    UnityScript.Lang.Array aMSGameName;
    UnityScript.Lang.Array aMSComment;
    UnityScript.Lang.Array aMSUseNat;
    UnityScript.Lang.Array aMSIP;
    UnityScript.Lang.Array aMSPort;
    UnityScript.Lang.Array aMSServerType;
    UnityScript.Lang.Array aMSServerType1;
    UnityScript.Lang.Array aMSServerType2;
    UnityScript.Lang.Array aMSServerType3;
    UnityScript.Lang.Array aMSServerType4;
    UnityScript.Lang.Array aMSServerType5;
    int iServerLoop;
    int iTotalFullServers2;
    int iTotalServers2;
    int iFDLToggle;
    /// <summary>
    /// ServerData is null until assigned, which is distinct from an empty array, so a Length check
    /// needs a null check first.
    /// </summary>
    HostData[] ServerData;
    int TempSpace;
    int ifnTimedMasterServerPollState;
    String sShowingLine;
    /// <summary>
    /// These weapon and secondary Arrays are private and uninitialized. Like every UnityScript
    /// Array, their elements come back as object.
    /// </summary>
    UnityScript.Lang.Array aLev;
    UnityScript.Lang.Array aWeapTexture1;
    UnityScript.Lang.Array aWeapTexture2;
    UnityScript.Lang.Array aWeapLevelReq;
    UnityScript.Lang.Array aWeapLevelDecription;
    UnityScript.Lang.Array aWeapFullName;
    UnityScript.Lang.Array aWeapLevel;
    UnityScript.Lang.Array aSecTexture1;
    UnityScript.Lang.Array aSecTexture2;
    UnityScript.Lang.Array aSecLevelReq;
    UnityScript.Lang.Array aSecDescription;
    UnityScript.Lang.Array aSecFullName;
    UnityScript.Lang.Array aSecScope;
    UnityScript.Lang.Array aSecRPG;
    int iTW;
    bool bInitMerit;
    int iLoopCount;
    int OffsetX;
    int OffsetY;
    String TempLastCollider;
    bool InRed;
    int iAllowAccept;
    public int iAccept;
    /// <summary>
    /// Rect is a struct, so each of these starts as (0,0,0,0). Changing a copy leaves the field as
    /// it is.
    /// </summary>
    Rect AmmmoRect1;
    Rect AmmmoRect2;
    Rect AmmmoRect3;
    Rect AmmmoRect4;
    Rect AmmoNadeRect1;
    Rect AmmoNadeRect2;
    Rect AmmoNadeRect3;
    Rect AmmoNadeRect4;
    Rect CapRect1;
    Rect CapRect2;
    Rect CapRect3;
    Rect CapRect4;
    Rect CapRect5;
    String sPrimaryWeapLabel;
    String sPrimaryWeapFullName;
    String sPrimaryWeapLevel;
    bool bLockedWeapon;
    String sSecWeapLabel;
    String sSecWeapFullName;
    bool bDevWeapon;
    bool bDevSecWeapon;
    int iMaxBars;
    int ifnDebugMeritState;
    /// <summary>
    /// RectScoresInner and RectScoresTeam1 are also plain Rects that start zeroed.
    /// </summary>
    Rect RectScoresInner;
    Rect RectScoresTeam1;
    int iScoresCount1;
    int iActualCount;
    int iLineSpacing;
    int iScoresX1;
    int iScoresX2;
    int iSpace1;
    int iSpace2;
    int ifnLoadingAudioState;
    int ifnLoadingAudioCount;
    bool bNonSanctionedURLWarning;
    Rect RectChatText;
    int iChatTextX;
    int iChatTextY;
    int iChatWidth;
    int iChatSpacer;
    String sChatLine;
    String sChatLine2;
    String sChatLineNoSpaces;
    String sChatPrefix;
    /// <summary>
    /// aChat and aFire are public UnityScript Arrays with no initializer.
    /// </summary>
    public UnityScript.Lang.Array aChat;
    public UnityScript.Lang.Array aFire;
    int ifnChatFloodControlState;
    int iTeamBalanceState;
    public int iTotalSpawns;
    bool bDoAutoBalance;
    int iTeamChatTemp;
    bool bSetFocusToControl;
    int iLastSpawnMeritLevel;
    int iLastCaptures;
    int iTempTeamSpawn;
    bool bFirstTimeSpawn;
    int iLastFocusControl;
    public String sPointName;
    String sPointName2;
    String sPointName3;
    public int iPointNameColor;
    public bool bPointIsAlive;
    public int iPointNameHealth;
    public int iPointOnFire;
    public int iPointUnderdog;
    int iScoresVertOffset;
    /// <summary>
    /// These two public floats sit among the public point fields and start at 0f unless serialized.
    /// </summary>
    public float iPointAngle;
    public float iPointDistance;
    public String sPointAnimState;
    public int iTeam1TotalPlayers;
    public int iTeam2TotalPlayers;
    bool bShowLoginButton;
    bool bEnterChat;
    public int iNewChat;
    String sChatLineNoSpaceChars;
    float iSinceChatCommand;
    int iSwitchTeamWait;
    bool bForceLongerSwitch;
    Rect RectSecWeapFullName;
    Rect RectArrowTexture;
    /// <summary>
    /// These key names are stored as strings. Unity's Input.GetKey(string) throws ArgumentException
    /// for a name it does not recognise, so a mistyped value breaks any such call.
    /// </summary>
    public String KeyForward;
    public String KeyBack;
    public String KeyRight;
    public String KeyLeft;
    /// <summary>
    /// UseArrowKeys is a private int, not a bool, and it starts at 0.
    /// </summary>
    int UseArrowKeys;
    public String ArrowUp;
    public String ArrowDown;
    public String ArrowLeft;
    public String ArrowRight;
    public String KeyFire1;
    public String KeyZoom;
    public String KeyRPG;
    public String KeyReload;
    public String KeyAction;
    public String KeyScores;
    public String KeyChat;
    /// <summary>
    /// These four key strings are private and not serialized, so the Inspector cannot set them.
    /// They stay null until code assigns them.
    /// </summary>
    String KeyTeamChat;
    String KeyEscape;
    String KeyFullscreen;
    String KeyHud;
    int iGetKeyState;
    String sGetWhichKey;
    String sTempKey;
    /// <summary>
    /// An object field that stays null until set.
    /// </summary>
    object ro;
    int iLightingLast;
    bool bDidUber;
    bool bApplyResCueFull;
    bool bMadeResolutionChange;
    bool bNeedToApplySettings;
    /// <summary>
    /// Resolution is a struct, so each array element is a copy that is edited in place only through
    /// its index. Nothing ties iCurrentResolution or iCurrentResolutionMax to resolutions.Length,
    /// so an index must be checked against it.
    /// </summary>
    public Resolution[] resolutions;
    public int iCurrentResolution;
    public int iCurrentResolutionMax;
    /// <summary>
    /// This field is public but typed object, so Unity does not serialize it and the Inspector does
    /// not show it.
    /// </summary>
    public object iTempDebug;
    /// <summary>
    /// aSet starts null. Reading aSet.Length before an assignment throws.
    /// </summary>
    String[] aSet;
    int iTotCount;
    String sTempWidth;
    String sTempHeight;
    bool bOldSettingsPacket;
    bool bEscapeFailure;
    int InitialFPS;
    int iACGametimeCounter;
    /// <summary>
    /// An object field. Its members need a cast before use.
    /// </summary>
    object aAchi;
    int iTotAchieveCount;
    String TheAchievements;
    bool bAlteredMeritBasedOnAchievements;
    int sPlayer1AchiveMerit;
    int iSaveAchievementsState;
    String sTempAchieveLine;
    WWW wwwLoadingText;
    public String TheLoadingText;
    public String TheLoadingTextTemp;
    int ifnAutoSaveSettingsState;
    /// <summary>
    /// iAutoSaveCount is public and serialized. Its delay and max companions are private floats
    /// that start at 0f.
    /// </summary>
    public float iAutoSaveCount;
    float iAutoSaveCountDelay;
    float iAutoSaveCountMax;
    int iSaveSettingsState;
    String sTempSettingsLine;
    String sTempSettingsLineLast;
    WWW wwwSettings;
    /// <summary>
    /// One declaration types both textSettings and itemsSettings as object.
    /// </summary>
    object textSettings,
     itemsSettings;
    int iKongVar;
    bool bGotIP;
    int iGetIPState;
    bool bIpSameAsCurrent;
    public String sIPServerVersion;
    int iCheckVersionState;
    String sRandom;
    bool bSettingsOK;
    bool bAnonJustLoggedIn;
    bool bOffensiveLogin;
    UnityScript.Lang.Array aFLines;
    UnityScript.Lang.Array aFilter;
    WWW www;
    WWW wwwPL;
    int iRepState;
    String sReplyLine;
    int iLoginErrorCount;
    bool bForceRelogin;
    bool bTestLoginRetry;
    bool bGaveComparison;
    WWW wwwUnknownTeamFilter;
    int ifnGetUnknownTeamFilterState;
    String sCTempPlayerName;
    object aRes;
    bool bFoundNewAccountError;
    int bFoundIllegalChar;
    String sUsernamechars;
    bool bAccountDoesntExist;
    bool bJustCreateNewAccount;
    int iCreateNewErrorFound;
    bool bTriggerNewAccountCreate;
    /// <summary>
    /// Of these four quality ints, the first two are public and serialized, while iQuality and
    /// iQualityMax are private and start at 0.
    /// </summary>
    public int iTextureTempQuality;
    public int iTextureActualQuality;
    int iQuality;
    int iQualityMax;
    public int iGrass;
    public int iBuildings;
    public int iWaterQuality;
    public int iLighting;
    public int iExtraEffects;
    public int iCrosshair;
    public int iRadar;
    public int iCameraMotion;
    public int iSky;
    public int iTerrain;
    /// <summary>
    /// TheTerrain is public yet typed object, so Unity neither serializes it nor shows it in the
    /// Inspector. Its terrain members are reachable only after a cast.
    /// </summary>
    public object TheTerrain;
    public int iTips;
    public int iParticles;
    public int iViewDistance;
    public int iWeaponQuality;
    int iWeaponQualityMax;
    public int iLastCallMusic;
    public int iShowCountry;
    int iPhysicsLast;
    public int iTrees;
    public int iObjects;
    bool bDontChangeQuality;
    String TheTempAction;
    int iHostType;
    int iDisconnectState;
    int ifnRefreshListState;
    /// <summary>
    /// These four public ints are serialized and carry no declared limits.
    /// </summary>
    public int TotalActiveParticles;
    public int ActiveFirePrefabs;
    public int MaxTotalActiveParticles;
    public int MaxActiveFirePrefabs;
    /// <summary>
    /// Changing properties on a shared material asset affects every renderer that uses it. In the
    /// Editor, such changes made during play remain on the asset after play stops.
    /// </summary>
    public Material ChromeAdvanced;
    public Material ChromeSimple;
    public Material ScopeInnerAdvanced;
    public Material ScopeInnerSimple;
    public Material BumpedColorSpecular;
    public Material Specular;
    public Texture2D smg_blue;
    public Texture2D smg_red;
    public Texture2D sump_blue;
    public Texture2D sump_red;
    public Texture2D chrome_blue;
    public Texture2D chrome_red;
    public Texture2D universal_blue;
    public Texture2D universal_red;
    public Texture2D thirtysix_blue;
    public Texture2D thirtysix_red;
    public Texture2D carbine_blue;
    public Texture2D carbine_red;
    public Texture2D blowback_blue;
    public Texture2D blowback_red;
    public Texture2D fortyone_blue;
    public Texture2D fortyone_red;
    public Texture2D prime_blue;
    public Texture2D prime_red;
    public Texture2D roller_blue;
    public Texture2D roller_red;
    public Texture2D sec_00_blue;
    public Texture2D sec_00_red;
    public Texture2D sec_01_nades_blue;
    public Texture2D sec_01_nades_red;
    public Texture2D sec_02_nades_and_scope_blue;
    public Texture2D sec_02_nades_and_scope_red;
    public Texture2D sec_03_scope_and_rpg_blue;
    public Texture2D sec_03_scope_and_rpg_red;
    /// <summary>
    /// Of these six distance floats, only the two public ones and MinHighQualityDistance are
    /// serialized. The private Min and Max fields start at 0f.
    /// </summary>
    public float MaxVisibilityDistance;
    public float TreeMaxVisibilityDistance;
    float MinMaxVisibilityDistance;
    float TreeMinMaxVisibilityDistance;
    float MaxMaxVisibilityDistance;
    float TreeMaxMaxVisibilityDistance;
    public float MinHighQualityDistance;
    /// <summary>
    /// These counters are public ints, so saved values can seed them.
    /// </summary>
    public int iHighFPSCount;
    public int iLowFPSCount;
    public int iVeryLowFPSCount;
    public float iAlterChildrenCounter;
    /// <summary>
    /// Two public Transform references, null until assigned.
    /// </summary>
    public Transform ParticleWood;
    public Transform ParticleMetal;
    public bool bKeysJustChanged;
    public float iDelayKeyChange;
    public float iDelayKeyChangeMax;
    public String sChatAll;
    public int iCSCount;
    public int iSentChatMessages;
    /// <summary>
    /// These five private ints start at 0 on each new instance.
    /// </summary>
    int iTempCRCVar1;
    int iTempCRCVar2;
    int iTempCRCVar3;
    int iTempCRCVar4;
    int iTempCRCVar5;
    /// <summary>
    /// These ten public ints are serialized, so saved values can preload them.
    /// </summary>
    public int iACPrimal;
    public int iACMasterAssistant;
    public int iACSecondsCount;
    public int iACSpareBullet;
    public int iACChromeLove;
    public int iACUnderdog;
    public int iACHotEnough;
    public int iACProfessional;
    public int iACBerserker;
    public int iACNoLife;
    /// <summary>
    /// These thirteen public Material fields follow the shared-asset rule noted at ChromeAdvanced.
    /// </summary>
    public Material southern_wood_combined;
    public Material southern_wood_combined_low;
    public Material southern_wood_combined_low_VERTEXLIT;
    public Material southern_wood_combined_ALTERNATE;
    public Material southern_wood_combined_low_ALTERNATE;
    public Material southern_straw_main;
    public Material southern_straw_main_low;
    public Material southern_straw_main_ALTERNATE;
    public Material southern_straw_main_low_ALTERNATE;
    public Material southern_straw_edge;
    public Material southern_straw_edge_low;
    public Material southern_straw_edge_ALTERNATE;
    public Material southern_straw_edge_low_ALTERNATE;
    /// <summary>
    /// sPlayer1CRC, sPlayer1CRC2 and sPlayer1CRCScores are private ints. The public score fields
    /// after them are serialized.
    /// </summary>
    int sPlayer1CRC;
    int sPlayer1CRC2;
    int sPlayer1CRCScores;
    public int sPlayer1KillsScore;
    public int sPlayer1DeathsScore;
    int sPlayer1CapturesScore;
    public int sPlayer1HitScore;
    public int sPlayer1MissScore;
    String sPlayer1ScoreLine;
    int sPlayer1ScoreOffset;
    /// <summary>
    /// The float and its String twin are stored separately, so updating one does not change the
    /// other.
    /// </summary>
    public float sPlayer1AccuracyScore;
    public String sPlayer1AccuracyScoreString;
    /// <summary>
    /// These seven public ints are serialized and start at 0 otherwise.
    /// </summary>
    public int dKills;
    public int dDeaths;
    public int dCaptures;
    public int dHit;
    public int dMiss;
    public int dAccuracy;
    public int dMinutes;
    public String sIntTest;
    public int dIntTest;
    public String sSettingsReplyLine;
    public int iSaveSettingsErrorFound;
    int iSaveSettingsErrorFoundMessage;
    /// <summary>
    /// bLoadedNewDate and TheDate are public. They are set apart from the private date fields
    /// declared earlier.
    /// </summary>
    public bool bLoadedNewDate;
    public int TheDate;
    /// <summary>
    /// A public string that is null unless serialized or assigned.
    /// </summary>
    public String myIP;
    public int iLocked;
    public String sLockedMessage;
    public int iViolationCount;
    public int sPlayer1NameCRC;
    public String sDebugReply;
    public int iMaxPlayersTemp;
    public bool bScores;
    public bool bSentLockedLog;
    public String bSentLockedLine;
    public int sPlayer1Merit_DEBUG;
    public int sPlayer1Kills_DEBUG;
    public int iTempMeritLevel;
    public int iTempMerit;
    public float iTempMerPercent;
    public int iTMax;
    int iTSec;
    public int iTSecMax;
    public String sBrokenFilter;
    public float iSectionVariant;
    public String sUnknownTeamFilter;
    public String sJoinedServerName;
    public String sTimedOutServerName;
    /// <summary>
    /// These public fields are serialized, so their saved values load with the scene.
    /// </summary>
    public bool debugmode;
    public bool isKongregate;
    public int userId;
    public String username;
    public String gameAuthToken;
    public bool primaryScript;
    public String stat;
    public int statValue;
    public String sTheKongInfoString;
    public int iLoginState;
    public bool bKong;
    public bool bKongWasConnected;
    public float iSinceUpdate;
    public bool bLoadingAudioPlaying;
    public bool bLoggedIn;
    public GameObject KongSettings;
    /// <summary>
    /// Both fields are public but typed object, so neither is serialized. Calling any member on
    /// them needs a cast.
    /// </summary>
    public object KongSettingsScript,
     KongSettingsScript2;
    public bool bFoundKongScript;
    public bool bKongConnected;
    public bool bKongIsGuest;
    public String sKongUsername;
    public bool KongLoginDebug;
    public int sPlayer1KillsScoreKong;
    public int sPlayer1DeathsScoreKong;
    public int sPlayer1CapturesScoreKong;
    int iKongHoursPlayed;
    /// <summary>
    /// ArrowTexture and Arrow1 to Arrow5 are public textures, null until assigned.
    /// </summary>
    public Texture2D ArrowTexture;
    public Texture2D Arrow1;
    public Texture2D Arrow2;
    public Texture2D Arrow3;
    public Texture2D Arrow4;
    public Texture2D Arrow5;
    public int iArrowHelp;
    public int iArrowHelpState;
    public int iArrowAnim;
    public float iArrowAnimSpeed;
    /// <summary>
    /// iArrowAnimSpeed2 is private while iArrowAnimSpeed is public, and both are floats. The pixel
    /// speed beside them is an int, so mixing them rounds only where a cast is written.
    /// </summary>
    float iArrowAnimSpeed2;
    int iArrowAnimSpeedPixels;
    float iArrowCounter;
    float iArrowCounter2;
    int iArrowHelpOffset;
    int iAlreadyShowedArrowHelp;
    /// <summary>
    /// A public texture reference, null until assigned.
    /// </summary>
    public Texture2D BetaLogo;
    /// <summary>
    /// Two private ints that start at 0.
    /// </summary>
    int iBetaYPos;
    int iBetaMovementSpeed;
    /// <summary>
    /// These public ints and the flag are serialized.
    /// </summary>
    public int sPlayer1MinutesScore;
    public int sPlayer1MinutesScoreKong;
    public int iKongMinutesPlayed;
    public bool bShowJoinGameMenu;
    public int iDebugServerList;
    public int iTotalServers;
    public int iShownServersCount;
    public int iNewServerListData;
    public String sNewServerListDebug;
    public String sMSTypeArrays;
    public bool bAutoSelectShowingAllServer;
    /// <summary>
    /// Used by methods in LocalSettings.Connection.cs (fnTimedRefreshList, InsantiatedFirePrefab,
    /// fnSubmitKongScore), which have no other copy, but declared in no piece; typed from that use.
    /// </summary>
    int iRefresherState;
    /// <summary>
    /// iRefresherSpeed and iRLCounter are private ints that start at 0.
    /// </summary>
    int iRefresherSpeed;
    int iRLCounter;
    /// <summary>
    /// ParticlePrefabOwner is an int, not an object reference, so it holds a number rather than a
    /// link to a prefab.
    /// </summary>
    int ParticlePrefabOwner;
    /// <summary>
    /// A public GameObject and a public Transform, each null unless assigned in the Inspector or by
    /// code.
    /// </summary>
    public GameObject gunFire1FVisual;
    public Transform SC;
    /// <summary>
    /// These three fields are private. The two strings start null.
    /// </summary>
    int ifnSubmitKongScoreState;
    String sPlayer1MeritCal;
    String TheKongOpMached;
}
