/*
 * Holds one part of a partial MonoBehaviour that keeps a player's state in many serialized and
 * private fields. These cover identity, team, health, scoring, movement, camera zoom, explosion
 * and rewind render materials, achievement counters, tips and grenade data, and nearly all of them
 * only get default values here. The only logic manages a fixed pool of hit rings stored as five
 * parallel UnityScript arrays, where index k in each array describes the same ring. fnInitHitRing
 * fills the pool once from the children of HitRingNode, and fnAddHitRing then assigns or refreshes
 * a slot for a named player. fnAddHitRing does nothing until the pool has been filled, so the init
 * method has to run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public partial class sFPSWalker : MonoBehaviour
{
    public float iCameraZoomLowestTarget1= 14.9001f;
    public float iCameraZoomLowestTarget2= 14.1001f;
    public float iCameraZoomLowestTargetA= 15.0001f;
    public float iCameraZoomLowestTargetB= 15.0001f;
    /// <summary>
    /// iZoomState and ifnZoomState start at the same value 4310431 as TheOffset, iRewind,
    /// iRewindState and TheNadeTeam, and TheOffset2 holds that figure as a float.
    /// </summary>
    public int iZoomState = 4310431;
    public int ifnZoomState = 4310431;
    public int iZoomSpeed = 90;
    public float iCamFOV = 0.0001f;
    public float ShotCount = 0.0001f;
    public float ShotCountMinus = 9.000001f;
    private AudioListener TheAudioListner;
    private AudioListener TheAudioListnerFirstCamera;
    private AudioSource TheAudioSource;
    public Animation HurtAnimation;
    public GameObject HurtScreenRootNode;
    public GameObject Hurt1;
    public GameObject Hurt2;
    public GameObject Hurt3;
    public GameObject HitRingNode;
    public GameObject FirstCameraNode;
    public GameObject PrismBlurSimple;
    public GameObject PrismBlur128;
    public GameObject PrismBlur256;
    public GameObject PrismBlur_Object;
    public MeshRenderer PrismBlur_TintRenderer_2k9;
    public MeshRenderer PrismBlur_RefractRenderer_2k9;
    public Transform UnderWaterNode;
    public Light DistructoHighlight;
    public Light DistructoTreeHighlight;
    public string sPlayer1Name = "player";
    public string sPlayer1Name2 = string.Empty;
    public int sPlayer1Team = 2;
    public int sPlayer1Char = 0;
    public int sPlayer1Weapon = 2;
    public int WeaponState = 0;
    public int iFireState = 0;
    public int sPlayer1RPG = 2;
    public int sPlayer1Scope = 1;
    public int sPlayer1Status = 0;
    public float sPlayer1Health = (float)(0);
    public int sPlayer1Kills = 0;
    public float sPlayer1KillCounter = 0.001f;
    public int sPlayer1Points = 0;
    public int sPlayer1Deaths = 0;
    public int sPlayer1Ping = 0;
    public int sPlayer1OnFire = 0;
    public int sPlayer1Underdog = 0;
    public int sPlayer1UnderdogCount = 0;
    /// <summary>
    /// Maximum health starts at 0, as sPlayer1Health does, while the default health value is 99.
    /// </summary>
    float sPlayer1HealthMax = (float)(0);
    float sPlayer1HealthDefault = (float)(99);
    float iRigRadius = 0.3f;
    int iSinceKill = 0;
    public GameObject DotBlue;
    public GameObject DotRed;
    public GameObject DotBluePlayer;
    public GameObject DotRedPlayer;
    public float speed = 4.5f;
    public int jumpSpeed = 6;
    public float gravity = 40.1f;
    public bool bAlive = false;
    public Vector3 moveDirection = Vector3.zero;
    public float XDirection = 0;
    public float YDirection = 0;
    public bool bNothingIsPressed = true;
    public float SpeedRate = 0.05f;
    int TheOffset = 4310431;
    float TheOffset2 = 4.310431e+06f;
    public int ShowGUI = -1;
    public object MouseLook1;
    public object MouseLook2;
    bool bUseCustomKeys = true;
    public bool bPhysicsWalker = false;
    public int iPhysics = 0;
    public string animstate = "nil";
    string lastanimstate = string.Empty;
    private SkinnedMeshRenderer PlayerModelMesh;
    public GameObject PlayerNode;
    public GameObject CharRigNode;
    object CharRigNodeAnimation;
    public GameObject WeaponGameObject;
    public GameObject CameraRenderNode;
    object CameraRenderNodeCamera;
    public GameObject HipNode;
    public GameObject CameraNode1;
    public GameObject CameraNode2;
    public GameObject CameraNode3;
    public int ExplosionRenderVersion = 2;
    public Camera ExplosionRenderCamera;
    public GameObject ExplosionRenderCameraObject;
    public MeshRenderer ExplosionRenderRender;
    public MeshRenderer ExplosionRenderRender2;
    public Material RewindMat_1;
    public Material RewindMat_2;
    public Material RewindMat_3;
    public Material RewindMat_4;
    public Material RewindMat_5;
    public GameObject RewindObject;
    public MeshRenderer RewindTintRenderer;
    public MeshRenderer RewindRenderer;
    public Material ExpRendMat_1;
    public Material ExpRendMat_2;
    public Material ExpRendMat_3;
    public Material ExpRendMat_4;
    public Material ExpRendMat_5;
    public Material ExpRendMat_Four_1;
    public Material ExpRendMat_Four_2;
    public Material ExpRendMat_Four_3;
    public Material ExpRendMat_Four_4;
    public Material ExpRendMat_Four_5;
    public Material RendTint_1;
    public Material RendTint_2;
    public Material RendTint_3;
    public Material RendTint_4;
    public Material RendTint_5;
    public int ExplosionRenderDistance = 30;
    public int ExplosionMildHurtDistance = 15;
    public int ExplosionRenderType = 1;
    Transform Camera1Transform;
    Transform WeaponTransform;
    Camera Camera1;
    object Camera2;
    object Camera3;
    Transform FirstCameraNodeTransform;
    int iMaxHitRings = 0;
    /// <summary>
    /// Parallel arrays for the hit-ring pool. aHitRing holds the ring GameObjects and
    /// aHitRingRenderer their Renderers. aHitRingPlayer holds the name each ring is assigned to,
    /// with "nil" marking a free slot. aHitRingPlayerObject holds that player's GameObject, and
    /// aHitRingCounter holds the value set on each hit. They stay the same length because
    /// fnInitHitRing appends to all five together, and fnAddHitRing only overwrites existing
    /// indexes.
    /// </summary>
    UnityScript.Lang.Array aHitRing = new UnityScript.Lang.Array();
    UnityScript.Lang.Array aHitRingRenderer = new UnityScript.Lang.Array();
    UnityScript.Lang.Array aHitRingPlayer = new UnityScript.Lang.Array();
    UnityScript.Lang.Array aHitRingPlayerObject = new UnityScript.Lang.Array();
    UnityScript.Lang.Array aHitRingCounter = new UnityScript.Lang.Array();
    /// <summary>
    /// Results of one fnAddHitRing scan, reset to -1 at the start of each call. -1 means nothing
    /// was found, and any other value is an index into the pool arrays.
    /// </summary>
    int iHitSearchCounter = -1;
    int iHitNameFound = -1;
    int iHitFoundNil = -1;
    /// <summary>
    /// Value written into a ring's counter whenever its player is hit, whether the slot is new or
    /// already held.
    /// </summary>
    float iHitCMax = 5.0001f;
    Transform tTempTransform;
    /// <summary>
    /// Fills the hit-ring pool from HitRingNode's children and then hides them. The empty-pool
    /// check makes it run only once, so after it has added at least one ring, later calls change
    /// nothing. If HitRingNode is null or has no children, the arrays stay empty and fnAddHitRing
    /// ignores every hit. A null node leaves iMaxHitRings at its default 0 rather than -1.
    /// </summary>
    public void fnInitHitRing()
    {
        if (aHitRing.length <= (int)0)
        {
            if (HitRingNode != null)
            {
                // Starts at -1 and gains one per child, so it ends as the highest valid pool
                // index. With 3 children it reads 2, and with none it stays -1.
                iMaxHitRings = (int)(-1);
                // checked makes the integer increments throw OverflowException instead of wrapping
                // around.
                for (int i = (int)(0); i < HitRingNode.transform.childCount; i = checked((int)(i + (int)(1)))) {
                    iMaxHitRings = checked((int)(iMaxHitRings + (int)(1)));
                    aHitRing.Add(((HitRingNode.transform.GetChild(i).gameObject as GameObject) as object));
                    // GetComponent returns null for a child without a Renderer, so entries in
                    // aHitRingRenderer can be null.
                    aHitRingRenderer.Add(((((HitRingNode.transform.GetChild(i).gameObject as GameObject)).GetComponent(typeof(Renderer)) as Renderer) as object));
                    // "nil" marks the slot as unassigned, and fnAddHitRing looks for this exact
                    // string to find a free slot.
                    aHitRingPlayer.Add("nil");
                    // The Type object for GameObject fills the slot until fnAddHitRing stores a
                    // player's GameObject at this index.
                    aHitRingPlayerObject.Add(((typeof(GameObject)) as object));
                    // The counter starts as the integer 0, while fnAddHitRing later stores the
                    // float iHitCMax in the same array. UnityScript arrays accept this because
                    // they hold objects.
                    aHitRingCounter.Add(((0) as object));
                }
;
                // Deactivates the node and all its children, so every ring starts hidden once the
                // pool is built.
                HitRingNode.SetActiveRecursively((bool)(false));
            }

        }

    }

    float iHitRingWait = 0.05f;
    int iHitRingState = 0;
    int iHC = -1;
    /// <summary>
    /// Assigns a hit ring to the named player or refreshes the one already assigned. A single pass
    /// over aHitRingPlayer records the last index whose name matches and the first index holding
    /// "nil". A match only resets that slot's counter to iHitCMax. Otherwise the first free slot
    /// takes the name, the GameObject found by that name and the counter. When the name is absent
    /// and no slot is free, the hit is dropped. Example: with names ["nil","p1","nil"], adding "p1"
    /// sets counter[1], and adding "p2" fills slot 0.
    /// </summary>
    public void fnAddHitRing(string sHitPlayerName)
    {
        if (aHitRing.length >= (int)1)
        {
            // Resetting these here keeps results from an earlier call out of this scan. The
            // counter starts at -1 so that the first element gets index 0.
            iHitSearchCounter = (int)(-1);
            iHitNameFound = (int)(-1);
            iHitFoundNil = (int)(-1);
            string Name = string.Empty;
            // The loop does not stop at a match, so if a name sits in more than one slot, the
            // highest index wins.
            for(System.Collections.IEnumerator index = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(aHitRingPlayer); index.MoveNext();)
            {
                // Coerce turns each stored object into a string, and the == that follows compares
                // names by value.
                Name = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(index.Current, typeof(string));
                iHitSearchCounter = checked((int)(iHitSearchCounter + (int)(1)));
                if ((Name == sHitPlayerName))
                {
                    iHitNameFound = (int)(iHitSearchCounter);
                }

                // The -1 check keeps only the first free slot, so rings fill from the low indexes
                // up.
                if ((Name == "nil") && (iHitFoundNil == (int)-1))
                {
                    iHitFoundNil = (int)(iHitSearchCounter);
                }

            }

            // An existing assignment beats a free slot, so a player hit repeatedly keeps one ring
            // instead of taking several.
            if (iHitNameFound >= (int)0)
            {
                // Only the counter changes here. The stored name and GameObject stay as they were
                // when the slot was claimed.
                aHitRingCounter[iHitNameFound] = iHitCMax;
            }

            else
            {
                if (iHitFoundNil >= 0)
                {
                    // Storing the name lets later hits on the same player reach the match branch
                    // instead of taking another slot.
                    aHitRingPlayer[iHitFoundNil] = sHitPlayerName;
                    // GameObject.Find searches active objects by name and returns null when none
                    // matches, so a slot can hold a name with a null object.
                    aHitRingPlayerObject[iHitFoundNil] = UnityEngine.GameObject.Find(sHitPlayerName);
                    aHitRingCounter[iHitFoundNil] = iHitCMax;
                }

            }

        }

    }

    Transform TheTransform;
    bool bRPCPositionUpdate = false;
    float TheSendrate = 0.0001f;
    GameObject LocalSettings;
    global::LocalSettings LocalSettingsScript;
    int iHudSetup = 4310433;
    bool bDedicated = false;
    bool bMute = false;
    int iACAssistCounter = 0;
    int iACPrimalKillCounter = 0;
    int iACGameTime = 0;
    public int iACAutoReloadCounter = 0;
    public int iACAmmoBoxCounter = 0;
    int iACChromeCounter = 0;
    int iACUnderdogCounter = 0;
    int iACOnFire = 0;
    int iACKillWithoutDyingCounter = 0;
    public int iACIncendiaryFired = 0;
    public int iACPrimal = 0;
    public int iACMasterAssistant = 0;
    public int iACSecondsCount = 0;
    public int iACSpareBullet = 0;
    public int iACChromeLove = 0;
    public int iACUnderdog = 0;
    public int iACHotEnough = 0;
    public int iACProfessional = 0;
    public int iACBerserker = 0;
    public int iACNoLife = 0;
    int ifnActhievementsState = 0;
    bool bSaveAchivements = false;
    string sAchieveChatLine = string.Empty;
    int iAchieveWait = 5;
    bool bAchieveTeamsOk = false;
    int fnGoodServerVoteState = 0;
    int iMaxGoodServerVote = 0;
    int iWeaponDebugWeaponToggle = 0;
    int iFNDebugState = 0;
    bool bDebugKeyPressed = false;
    public float iSinceChat = 0.0001f;
    private string sWeaponsType = "null";
    public GUISkin SanctionedScoresSkin;
    public Texture2D WindowBlue;
    public Texture2D WindowRed;
    int iTempTeamSpawn = 0;
    int iTempSpawnPoint = 0;
    Transform SpawnTransform;
    Transform SpawnTransformLookAt;
    Vector3 SpawnTransformPosition;
    float SpawnTransformRotation;
    public Vector3 vTempSpawnPosition;
    Quaternion qTempRotation;
    Quaternion TempOriginalRotation;
    bool bTempRotation = false;
    int iTempRotationCounter = 0;
    bool bJoinedTeam = false;
    int iRegenState = 0;
    public float iSinceHit = 0.01f;
    public float iSinceFire = 0.01f;
    public float iSinceSpawn = 0.01f;
    public int iSpawnImmunity = -1;
    public bool bSpawnImmunity = false;
    bool bRealOnFire = false;
    bool bDebugOnFireTrigger = false;
    float iRegenWait = 5.0431f;
    int iTempAmmo = 0;
    int iGiveAmmoState = 0;
    bool bSameTeam = false;
    bool bSameName = false;
    public int iLDTeamA = 0;
    public int iLDTeamB = 0;
    public string sLDNameA = string.Empty;
    public string sLDNameB = string.Empty;
    public float iLDHealthA = (float)(0);
    public float iLDHealthB = (float)(0);
    public string sLDUniqueNameA = string.Empty;
    public string sLDUniqueNameB = string.Empty;
    public string sLDWeaponA = string.Empty;
    public string sLDWeaponB = string.Empty;
    public int sLDOnFireA = 0;
    public int sLDOnFireB = 0;
    public int sLDUnderdogA = 0;
    public int sLDUnderdogB = 0;
    int iTooFarFromCheckState = 0;
    int iTooFarFromPointError = 0;
    UnityScript.Lang.Array aHudKillArray1 = new UnityScript.Lang.Array();
    UnityScript.Lang.Array aHudKillArray2 = new UnityScript.Lang.Array();
    bool bJustKilledSomeone = false;
    bool bOKToIncreaseMerit = true;
    string sKHealthA = string.Empty;
    string sKHealthB = string.Empty;
    string sLastKilledByUnique = "nil";
    string sTempWeapNameCheck = "nil";
    int iKillMeritWorth = 0;
    float iFGHTempHealth = (float)(0);
    bool bFirstTimeSpawn = true;
    int iSpawnWindowState = 0;
    public int iSyncInfo = 0;
    object LocalPlayer;
    bool bLastAlive = true;
    object FirstCameraNetworkView;
    int fnCheckForHighPingState = 0;
    int ifnCheckPingWait = 5;
    int iHighPingcount = 0;
    int iVeryHighPingcount = 0;
    int bSentHighPingMessage = 0;
    int iHighPingTimeOut = 0;
    int iTotalHighPingSent = 0;
    bool bTempUseGravity = false;
    int sPlayer1TeamLast = 0;
    int sPlayer1StatusLast = 0;
    bool bSDoRPCChange = false;
    float iTempInfoDistance;
    public int sPlayer1RagdollActiveSecondary = 0;
    int iLastP1Control = -1;
    int iLastP1Control2 = -1;
    int iPStateLast = -1;
    Vector3 vFirstCameraNode;
    object FloaterScript;
    CharacterController TheCharacterController;
    CapsuleCollider TheCollider;
    Rigidbody TheRigidBody;
    int iPlayerModelLast = -2;
    int iTempChar = 0;
    int sPlayer1CharLast = 0;
    int iPlayerModelCue = 0;
    int iRagdollOffset = -1;
    int iPlayerModelOverride = 0;
    int iAliveStateWait = 0;
    bool bDeadModelAlreadyHidden = false;
    int sPlayer1TeamLast2 = -1;
    float iIdleCount = 0.0001f;
    bool bTookCareOfIdle = false;
    int ifnScoresState = 0;
    public int iSelf = -1;
    int iSCounter1 = 0;
    string sTempScoreLine = string.Empty;
    int iMiniMapTeam = -1;
    int iMiniMapTeamLocal = -1;
    int iLastUpdateMinimapState = -1;
    int iLastHurt = -1;
    int iLastHurt2 = 0;
    float iTempHurtHealth = (float)(0.001f);
    GameObject ServerSettings;
    global::ServerSettings ServerSettingsScript;
    int ifnNadeWarningState = 0;
    float iTempNadeDistance = (float)(0.0001f);
    int iExplosionRenderState = 0;
    float iToExplosionDistance = (float)(0.0001f);
    float iExplosionRenderLength = (float)(1.0001f);
    float iExplosionRenderCounter = (float)(0.0001f);
    int iExplosionRenderToggle = 1;
    bool bFirstTimeExplosionRender = true;
    object ExplosionRenderClearCameraScript;
    public float sPlayer1UnderdogArmor = 1.0f;
    MotionBlur MotionBlurScript;
    public int iRewind = 4310431;
    public int iRewindState = 4310431;
    public float iRewindCounter = (float)(0.0001f);
    public int iRewindFrame = 4;
    int iRewindFrameLast = -1;
    float iRewindRate = 0.1f;
    bool iRewindOffNow = false;
    float iRewindTargetBlur = 0.5f;
    public int iDebugFireTotal = 0;
    int UseArrowKeys = -1;
    int iSinceStart = 0;
    float iRegenStateCounter = 0.0001f;
    float ibAlive = 0.0001f;
    float iSinceAlive = (float)(0.0001f);
    bool bTipPractice = false;
    bool bTipEmptyTeam = false;
    int ibTipEmptyTeamCount = 0;
    int ifnUnderDogState = 0;
    int iTeam1 = 0;
    int iTeam2 = 0;
    bool bDisableUnderdog = false;
    int fnOnFireState = 0;
    public bool grounded = false;
    public float iSinceGrounded = (float)(0.0001f);
    int sPlayer1OnFireLast1 = 0;
    int sPlayer1OnFireLast2 = -1;
    int iExtraEffects = 0;
    int iExtraEffectsLast = -1;
    bool bOnFireOn = false;
    bool bNewOnFireEffect = true;
    int iHud = 1;
    bool bIAmServer = false;
    bool bIAmOwner = false;
    public int iTheSync = 0;
    int iSyncTestState = 0;
    int iSynchWait = 5;
    bool bSyncTestFirstTime = true;
    bool bSwitchingSections = false;
    float iTempSyncDistance;
    int iForceAnimSate = 0;
    int iSincePlayerAnim = 0;
    int ifnSincePlayerAnimState = 0;
    bool b45Direction = false;
    int ifnLowerTauntCount = 0;
    int ifnSameTeamTriggerState = 0;
    int ifnSameTeamState = 0;
    GameObject SameTeamTarget;
    Transform SameTeamTransform;
    float iSameTeamDistance = 0.001f;
    int ifnTauntState = 0;
    int iTauntCount = 0;
    int iTauntCountMax = 3;
    int iSameTeamCount = 0;
    int iSameTeamMax = 3;
    int iTauntType = 0;
    int iKillTauntCounter = 0;
    int ifnSlowTauntState = 0;
    int iShowChat = -1;
    int SpeedROffset = 0;
    int iYLast = 0;
    int iXLast = 0;
    float iSpeedRatio = (float)(0);
    int iCameraMotion = -1;
    int fnCheckMotionOptionState = 0;
    float XCameraDirection = 0;
    float CamTargetFOV;
    float CamRotation;
    int iCamMoveState = 1;
    float iCamMove = 0.0000001f;
    float iCamMoveSpeed;
    float iCamMoveMax;
    public float Reload2Count = 1.0000001f;
    float Reload2Count2 = 1.0000001f;
    int iUpdateRigidBodyDragState = 0;
    float iFPSPentalty = 1.0f;
    int iFPSSpeedState = 0;
    int iFPS = 60;
    int iFPSTemp = 60;
    Vector3 targetVelocity;
    int maxVelocityChange = -1;
    public int iZeroSpeedCount = 0;
    public bool bLastisKinematic1 = false;
    public bool bLastisKinematic2 = true;
    public bool bOkToMove = false;
    float iZeroSpeedMax;
    float iZeroSpeedMin;
    public bool bUnderWater = false;
    int iManualPositionUpdateState = 0;
    Vector3 iMLastPosition = Vector3.zero;
    Quaternion iMLastRotation;
    Vector3 iMVelocity = Vector3.zero;
    Vector3 iMAngularVelocity = Vector3.zero;
    int iMChangeRequired = 0;
    float iMCameraRotation = 0.0001f;
    Transform MCameraTransform;
    public int iCheckpointDistance = 0;
    public int iCheckpointSendState = 0;
    public int iMaxCheckpoints = 0;
    int iTooFarAwayFromCheckpoints = 0;
    int iTooFarCheckDistance = 100;
    int iTipSeconds = 60;
    float iSinceTip = 40.001f;
    bool bTipTeam = true;
    bool bTipScores = true;
    bool bTipReload = true;
    bool bTipCheckpoints = true;
    bool bTipCharacter = true;
    bool bTipSettings = true;
    bool bTipBullets = true;
    bool bTipMerit = true;
    bool bTipAlone = false;
    int iTipsShow = 0;
    int iTipTotalPlayers = 0;
    bool bAwaitLowFPSCue = true;
    bool bTipUnderdog = false;
    bool bTipOnfire = false;
    int iTips = 1;
    public Transform TheNadeTransform;
    public int TheNadeTeam = 4310431;
    public string vTNadeName;
    public Vector3 vTNadePos;
    public Quaternion vTNadeRot;
    public Vector3 vTNadeVel;
    public Vector3 vTNadeAngVel;
    public int vTNadesPlayer1Team = 0;
    public int iNadeInfoType = 0;
    public GameObject NadeObject;
    public string sLastNameObjectName = string.Empty;
    public Rigidbody NadeRigidBody;
    public Transform NadeTransform;
    public float iTempFireDistance = 0.001f;
    public int iTempDistance1 = 0;
    public int iTempDistance2 = 0;
    public int iTempDistance3 = 0;
    public int iTempDistance4 = 0;
    public bool bScores = true;
    public int iSpawnCount = 0;
    public int iMaxPlayers = 4;
    public int iTeam1TotalPlayers = 0;
    public int iTeam2TotalPlayers = 0;
    public int iAchieveDebugCounter = 0;
}
