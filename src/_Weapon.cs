/*
 * Drives one first-person weapon: the fire loop, the raycasts and hit messages for each shot,
 * reloads, secondary throws, recoil spread, sounds, muzzle flash, which meshes show at each
 * quality level, and the ammo HUD. Fire advances a fire-rate clock and hands each shot either to
 * the _PlayerWeapons component by SendMessage or to a FireOneShot RPC. FireOneShot casts two rays,
 * keeps the nearer hit and passes it to fnHitRay, then spends a round and may start Reload.
 * Counters such as WeaponState, ammo, bulletsLeft and ShotCount hold TheOffset plus their value,
 * and Start calls Init, which adds that offset to the tuning values once. Settings and zoom state
 * are read by name from a LocalSettings and an sFPSWalker component through the Boo runtime, and
 * fnUpdateHands, called every frame, rebuilds renderer visibility only when those settings change.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;        // GetProperty, SetProperty, Coerce
using UnityScript.Lang;        // UnityRuntimeServices.Invoke
using Object = UnityEngine.Object;

/// <summary>
/// This class handles first-person weapon logic, network RPCs, effects, UI.
/// </summary>
[System.Serializable]
public class _Weapon : MonoBehaviour
{
    /// <summary>
    /// When true, shots and action sounds go to PlayerWeaponScript by SendMessage with this
    /// transform's name, so the receiver can route them back to the weapon with that name. When
    /// false they go out as FireOneShot and RPCSound RPCs to RPCMode.All through this object's
    /// networkView.
    /// </summary>
    private bool bNewNetworkSend = true;
    public Transform ParticleRagdoll;
    /// <summary>
    /// Mirrors TheAnimation.isPlaying on every Update, for owner and remote copies alike.
    /// </summary>
    public bool bAnimPlaying = false;
    /// <summary>
    /// Set to "idle" when an idle clip starts and to "other" on any Update where WeaponState minus
    /// TheOffset is not 0.
    /// </summary>
    public string sAnimName = "null";
    /// <summary>
    /// Holds TheOffset plus a state code: 0 ready, 1 drawing, 2 reloading or running a secondary
    /// action, 3 firing the RPG. Reload, RPG, Nade and the hadou routine do not start while the
    /// code is 2. Update copies the value, offset included, to the sFPSWalker script.
    /// </summary>
    public int WeaponState = 0;
    public string sLastAnimationPlayed = "idle";
    /// <summary>
    /// Root that receives sound broadcasts and the fnZoom message, and whose GameObject supplies
    /// the sFPSWalker component.
    /// </summary>
    public Transform MainNode;
    /// <summary>
    /// Shown on the HUD, sent in DamageByWeapon (prefixed "scoped " while zoomed) and used at
    /// quality 1 to pick the weapon light angle.
    /// </summary>
    public string WeaponName = "unknown";
    /// <summary>
    /// Length of both raycasts in FireOneShot.
    /// </summary>
    public float range = 200f;
    /// <summary>
    /// Seconds that Fire adds to nextFireTime per shot; at 0.15 the clock allows about 6.7 shots a
    /// second.
    /// </summary>
    public float fireRate = 0.15f;
    /// <summary>
    /// Seconds since the last shot in Fire's loop: Update adds deltaTime and Fire resets it.
    /// fnIdleAnimation waits until it reaches 0.5, and the refract hide in QuickMuzzleFlash waits
    /// until it reaches 0.1.
    /// </summary>
    private float iSinceFire = 0.0001f;
    /// <summary>
    /// Scales the shot direction in the SetForceForce message that fnHitRay sends to struck
    /// rigidbodies whose collider name lacks "player_".
    /// </summary>
    public int force = 10000;
    /// <summary>
    /// Damage per hit. After Init it holds TheOffset plus the value, and fnHitRay sends damage
    /// minus TheOffset.
    /// </summary>
    public int damage = 10;
    /// <summary>
    /// Offset by Init. Reload fills bulletsLeft up to this value, and the HUD uses it for its 30%
    /// low-ammo threshold.
    /// </summary>
    public int bulletsPerClip = 30;
    /// <summary>
    /// After TheOffset is removed, 1 means a rocket is loaded and 0 means RPG() has to run its
    /// reload branch first.
    /// </summary>
    public int RPGInClip = 1;
    private int clips = 5;
    /// <summary>
    /// Total rounds including those in the clip: FireOneShot lowers it together with bulletsLeft,
    /// and Reload fills the clip from it without subtracting. Init copies AmmoMax into it, so it
    /// carries the same offset.
    /// </summary>
    public int ammo = 120;
    public int AmmoMax = 120;
    /// <summary>
    /// Fast reload duration. Init adds the float offset TheOffset3 and Reload subtracts it. Near
    /// 4.3 million a float steps by 0.5, so only multiples of 0.5 survive the round trip; 3.2 comes
    /// back as 3.0.
    /// </summary>
    public float reloadTime = 3f;
    /// <summary>
    /// Slow reload duration, offset the same way. Reload turns a recovered 5 into 5.1 and a 4 into
    /// 4.1 before it waits.
    /// </summary>
    public float reloadTime2 = 5f;
    /// <summary>
    /// Seconds the RPG reload branch waits, after TheOffset is removed.
    /// </summary>
    public int reloadRPGTime = 4;
    /// <summary>
    /// DrawWeapon waits drawTime minus TheOffset seconds before it returns the weapon to state 0.
    /// </summary>
    public int drawTime = 1;
    public int fireTime = 1;
    /// <summary>
    /// RPG() waits the first value between starting the fire clip and launching, and the second
    /// value after launching.
    /// </summary>
    public float RPGFireTime1 = 0.20431f;
    public float RPGFireTime2 = 0.80431f;
    /// <summary>
    /// Waits in the hadou routine before and after it sends fnFireHadouken.
    /// </summary>
    private float HadouFireTime1 = 0.570431f;
    private float HadouFireTime2 = 2.929569f;
    /// <summary>
    /// Nade waits these before and after it sends fnFireNade.
    /// </summary>
    public float NadeFireTime1 = 0.570431f;
    public float NadeFireTime2 = 1.430431f;
    /// <summary>
    /// Measured in ticks of iSinceShotCount, which fnShotCount advances about every 0.5 seconds, so
    /// 4 means roughly 2 seconds. Init adds TheOffset2.
    /// </summary>
    public float SuperShotSeconds = 4;
    /// <summary>
    /// Tick counter since the last shot. Fire, Reload and DrawWeapon reset it to TheOffset2, so its
    /// value minus TheOffset2 is the number of half-second ticks since then.
    /// </summary>
    private float iSinceShotCount = 0;
    private ParticleEmitter hitParticles;
    private Renderer muzzleFlash;
    public AudioClip snd_fire;
    public AudioClip snd_fire_rpg;
    public AudioClip snd_reload;
    public AudioClip snd_reload2;
    public AudioClip snd_reload_rpg;
    public AudioClip snd_nade_throw;
    public AudioClip snd_hadouken;
    public Transform snd_fire_prefab;
    public Transform snd_reload_prefab;
    public AudioSource AudioFireSource;
    public AudioSource AudioReloadSource;
    /// <summary>
    /// Base pitch last given to AudioFireSource by InstantSound. While the source plays, Update
    /// multiplies it by Time.timeScale, so 1.05 at a time scale of 0.5 plays at 0.525.
    /// </summary>
    private float AudioFireSourcePitch = 1.0001f;
    private float AudioReloadSourcePitch = 1.0001f;
    /// <summary>
    /// isMine selects the owner path throughout: only the owner runs the shot loop, recoil, HUD and
    /// damage messages, while remote copies replay shots and sounds. Init falls back to this
    /// object's NetworkView when none is assigned.
    /// </summary>
    public NetworkView ParentNetworkView;
    /// <summary>
    /// Player selections copied from LocalSettings, stored with TheOffset added. Once the offset is
    /// removed, sPlayer1RPG is 1 for grenades and 2 or 3 for the two-unit secondaries named in
    /// fnCalcActualRPGBullets, and an sPlayer1Scope of 1 or more shows a scope.
    /// </summary>
    public int sPlayer1Weapon = 2;
    public int sPlayer1RPG = 2;
    public int sPlayer1Scope = 1;
    /// <summary>
    /// Last hit point and surface rotation, sent as HitPosition and HitRotation. The rotation is
    /// also used for a spawned particle when there is no main camera.
    /// </summary>
    public Vector3 TempParticlePosition;
    public Quaternion TempParticleRotation;
    public Transform PlayerWeaponTransform;
    /// <summary>
    /// Cached _PlayerWeapons component on PlayerWeaponTransform, found by fnPlayerWeaponScript. It
    /// receives the shot and sound hand-offs when bNewNetworkSend is true.
    /// </summary>
    private object PlayerWeaponScript;
    public Transform LocalMuzzleFlash;
    public SkinnedMeshRenderer LocalMuzzleFlashSkin;
    public Transform LocalMuzzleFlashRefract;
    public SkinnedMeshRenderer LocalMuzzleFlashRefractSkin;
    public Light muzzleFlashLight;
    private Transform TerrainHitPrefab;
    private Transform WaterHitPrefab;
    /// <summary>
    /// Recoil counter. Fire adds one per shot, LateUpdate removes one per ShotCountDelay seconds
    /// and clamps it to MaxShotCount, and both values carry TheOffset. RotateBulletOrigin turns the
    /// count into spread.
    /// </summary>
    public int ShotCount = 0;
    public int MaxShotCount = 10;
    public float ShotCountDelay = 0.5f;
    /// <summary>
    /// Degrees of spread per counted shot, before RotateBulletOrigin adds or subtracts its
    /// 0.01–0.19 jitter.
    /// </summary>
    public float SprayOffset = 0.3f;
    private float SprayOffsetTemp = 0.001f;
    /// <summary>
    /// Both rays start here. Its local rotation holds the spread and travels with the shot as
    /// TempShotRotation.
    /// </summary>
    public Transform BulletOrigin;
    public int TempWeaponState = 0;
    /// <summary>
    /// Bias added to most integer counters and selections in this class. Code compares either the
    /// value minus TheOffset or two biased values with each other, so WeaponState = 2 + TheOffset
    /// reads as state 2. TheOffset2 and TheOffset3 are the same bias as floats, for timers and
    /// reload times.
    /// </summary>
    private int TheOffset = 4310431;
    private float TheOffset2 = 4.310431e+06f;
    private float TheOffset3 = 4.310431e+06f;
    private int sDebug = 0;
    /// <summary>
    /// Rounds in the clip, offset like bulletsPerClip. FireOneShot decrements it and starts
    /// Reload(2) once it reaches TheOffset, and GetBulletsLeft returns the count without the
    /// offset.
    /// </summary>
    public int bulletsLeft;
    /// <summary>
    /// Time.time at which the next shot is due. Fire advances it by fireRate per shot, and Init and
    /// DrawWeapon zero it.
    /// </summary>
    public float nextFireTime;
    /// <summary>
    /// Frame count of the latest FireOneShot.
    /// </summary>
    private int m_LastFrameShot = -1;
    /// <summary>
    /// Gate for recoil decay: TheOffset lets LateUpdate remove a count, and 1 + TheOffset means
    /// DelayShotCounter is still waiting.
    /// </summary>
    private int ShotCountState = 0;
    public float TempDebug = 0.001f;
    public GameObject WeaponLight;
    /// <summary>
    /// Local rotation captured in Start and restored at quality 2 or more, where the light renders
    /// per pixel.
    /// </summary>
    private Quaternion WeaponLightInitialrotation;
    public object WeaponLightLight;
    public GameObject Scope_Lense_Dot_Object;
    public SkinnedMeshRenderer Scope_Lense_Dot_Renderer;
    public GameObject Scope_Lense_Refract_Object;
    public Transform Scope_Lense_Refract_Transform;
    public SkinnedMeshRenderer Scope_Lense_Refract_Renderer;
    public GameObject Scope_Lense_Reflector_Object;
    public SkinnedMeshRenderer Scope_Lense_Reflector_Renderer;
    public GameObject Scope_Lense_Reflector_Low_Object;
    public SkinnedMeshRenderer Scope_Lense_Reflector_Low_Renderer;
    public GameObject HandsHigh_Object;
    public SkinnedMeshRenderer HandsHigh_Renderer;
    public GameObject HandsLow_Object;
    public SkinnedMeshRenderer HandsLow_Renderer;
    public SkinnedMeshRenderer TempRenderer;
    public GameObject WeaponHigh_Object;
    public SkinnedMeshRenderer WeaponHigh_Renderer;
    public GameObject WeaponLow_Object;
    public SkinnedMeshRenderer WeaponLow_Renderer;
    public GameObject RPGHigh_Object;
    public SkinnedMeshRenderer RPGHigh_Renderer;
    public GameObject RPGLow_Object;
    public SkinnedMeshRenderer RPGLow_Renderer;
    public GameObject RPGBullet_Object;
    public SkinnedMeshRenderer RPGBullet_Renderer;
    public GameObject ScopeHigh_Object;
    public SkinnedMeshRenderer ScopeHigh_Renderer;
    public GameObject ScopeLow_Object;
    public SkinnedMeshRenderer ScopeLow_Renderer;
    public GameObject RailsLow_Object;
    public SkinnedMeshRenderer RailsLow_Renderer;
    private GameObject BodyObject;
    private GameObject Hands500Root;
    private Animation Hands500Anim;
    private GameObject Hands500;
    private object Hands500Renderer;
    private GameObject Hands1000Root;
    private Animation Hands1000Anim;
    private GameObject Hands1000;
    private object Hands1000Renderer;
    private object BodyRenderer;
    public Animation TheAnimation;
    public Material TyroneMaterial;
    public Material AndyMaterial;
    private GameObject LocalSettings;
    private object LocalSettingsScript;
    private int iLastChar = 0;
    /// <summary>
    /// Quality read from LocalSettings. 0 or less shows the low hands and low weapon, 1 the low
    /// hands with the high weapon and a vertex light, 2 or more the high meshes with a pixel light.
    /// The Last copy lets fnUpdateHands skip rebuilds while nothing has changed.
    /// </summary>
    public int iWeaponQuality = -1;
    public int iWeaponQualityLast = -2;
    public GameObject GunMag;
    private object GunMagRenderer;
    public GameObject GunCock;
    private object GunCockRenderer;
    public GameObject GunStock;
    private object GunStockRenderer;
    private int iOffscreenTrigger = 0;
    /// <summary>
    /// At 2 or more, fnAllWeaponPartsOff puts the advanced chrome and bumped specular shaders on
    /// the materials; below 2 it puts the simple pair.
    /// </summary>
    private int iLighting = -1;
    private int iLightingLast = -2;
    private Shader ChromeSimple;
    private Shader ChromeAdvanced;
    private Shader BumpedColorSpecular;
    private Shader Specular;
    /// <summary>
    /// Boxed loop index for the material loops in fnAllWeaponPartsOff, compared and incremented
    /// through the Boo runtime operators.
    /// </summary>
    private object i;
    private int TheDefaultLayer = 0;
    private int InvisibleLayer = 8;
    /// <summary>
    /// Last secondary and scope selections, compared in fnUpdateHands to detect a change.
    /// </summary>
    private int sPlayer1RPGLast = 0;
    private int sPlayer1ScopeLast = 0;
    public Shader ScopeInnerAdvanced;
    public Shader ScopeInnerSimple;
    /// <summary>
    /// Set by fnUpdateHands when the high scope and its refract lens are both visible.
    /// </summary>
    public bool bScopeInnerOn = false;
    public float iCamFOV = 0.001f;
    private Camera TheCamera;
    private int iCustomSkins = -1;
    private int iCustomSkinsLast = -2;
    private GameObject TheGameObject;
    private bool bDedicated = false;
    /// <summary>
    /// Read from LocalSettings in Start.
    /// </summary>
    private int iHudSetup = 4310433;
    private Transform TheTransform;
    private string sDrawAnim = "draw";
    /// <summary>
    /// Cached sFPSWalker component from MainNode. Its zoom state, team, health, names and score
    /// flags are read and written by property name.
    /// </summary>
    private object sFPSWalkerScript;
    /// <summary>
    /// Gate for fnShotCount: TheOffset lets a new tick start, and 1 + TheOffset marks a tick still
    /// waiting out its 0.5 seconds.
    /// </summary>
    private int iShotCountState = 0;
    public bool TempAnimationPlaying = false;
    public int TShotCount = 0;
    public int TMaxShotCount = 0;
    /// <summary>
    /// Counts LateUpdates since Start or DrawWeapon reset it; the first two repeat fnUpdateHands.
    /// </summary>
    private int iLateUpdateCount = 0;
    /// <summary>
    /// Set by QuickMuzzleFlash. The next LateUpdate picks a random roll for the flash, clears this
    /// flag and sets bSetMuzzleRotation so the roll is kept.
    /// </summary>
    private bool bRandomRoateMuzzle = false;
    private Quaternion TempMuzzleRotation;
    private bool bSetMuzzleRotation = false;
    private float iMuzzleBumpOffset = 0.0001f;
    private float iRandomValue = 0.0001f;
    private int TempRandom;
    private int TempShotCount1;
    private int TempShotCount2;
    private int TempMaxShotCount;
    /// <summary>
    /// 1 while Fire's shot loop runs. Fire skips its loop while it is 1, and ZoomAnim allows zoom
    /// clips during state 2 only when it is 1.
    /// </summary>
    public int iFireState = 0;
    public Texture2D HudAmmo;
    public Texture2D HudAmmo2;
    public Texture2D HudNadeLeft_Blue;
    public Texture2D HudNadeLeft_Red;
    public Texture2D HudNadeRight_Blue;
    public Texture2D HudNadeRight_Red;
    public Texture2D HudLine;
    public Texture2D HudLine2;
    public GUISkin AmmoSkin;
    public GUISkin AmmoSkin2;
    /// <summary>
    /// Extra inset of the HUD boxes from the right and bottom screen edges.
    /// </summary>
    private int OffsetX = 0;
    private int OffsetY = 0;
    /// <summary>
    /// True when the team value minus TheOffset is above 1. It selects the red HUD textures and
    /// suppresses the low-ammo tick texture.
    /// </summary>
    private bool InRed = false;
    /// <summary>
    /// The HUD draws when iHud is at least 1 or when iShowScores exceeds TheOffset.
    /// </summary>
    private int iHud = 1;
    private int iShowScores = -1;
    private string sTempSecWeapName = string.Empty;
    /// <summary>
    /// Offset secondary ammo units, copied from LocalSettings on each owner Update.
    /// fnCalcActualRPGBullets turns them into sPlayer1ActualRPGBullets, the usable count shown on
    /// the HUD.
    /// </summary>
    private int sPlayer1RPGBullets = 4310431;
    private int sPlayer1ActualRPGBullets = 4310431;
    private Transform clone_fire_prefab;
    private Transform clone_ragdoll_prefab;
    /// <summary>
    /// hit is the result of the ray that skips layer 20, and hit2 of the ray that sees only layer
    /// 20. Once FireOneShot has picked the winner, hit holds it for fnHitRay.
    /// </summary>
    private RaycastHit hit;
    private RaycastHit hit2;
    /// <summary>
    /// World direction of the current shot, kept boxed; fnHitRay multiplies it by force.
    /// </summary>
    private object direction;
    private float sPlayer1Health = 0f;
    private ParticleEmitter sTempParticleEmitter;
    public bool bSendUpwards = false;
    /// <summary>
    /// Pitch of the last FireOneShot, between 0.9 and 1.1. InstantSound uses it for every fire-type
    /// sound, including the RPG, grenade and hadou sounds played later.
    /// </summary>
    private float FireShotPitch;
    /// <summary>
    /// 1 while QuickMuzzleFlash shows the flash, so overlapping shots do not restart it.
    /// </summary>
    private int iSinceQuickMuzzleFlash = 0;
    /// <summary>
    /// Distances of the two ray hits, 0 when a ray found nothing. iTHitDistanceTemp keeps the
    /// winner's distance for the particle range check in fnHitRay.
    /// </summary>
    private float iTHitDistance1 = 0.0001f;
    private float iTHitDistance2 = 0.0001f;
    private float iTHitDistanceTemp = 0.0001f;
    private string sTHit1Name = string.Empty;
    private string sTHit2Name = string.Empty;
    /// <summary>
    /// True when the chosen hit came from layer 20, or when the layer-20 ray reported a player_
    /// collider. fnHitRay then sends the player damage messages.
    /// </summary>
    private bool bHitRagdoll = false;
    /// <summary>
    /// Shot rotation and pitch that TheFireOneShot uses when a hand-off with a matching name
    /// arrives.
    /// </summary>
    public Quaternion TheTempShotRotation;
    public float TheRandomRange;
    private int iAnnoyedSoundState = 0;
    private int iReflectorType = 0;
    private int sPlayer1OnFire = 0;
    /// <summary>
    /// Sound code for fnTheSound, using RPCSound's numbering.
    /// </summary>
    public int TheSound = 0;
    /// <summary>
    /// Name of the chosen collider, tested by prefix in fnHitRay and in the score count. When
    /// neither ray hits, it keeps the previous shot's name.
    /// </summary>
    public string TempLastCollider = string.Empty;
    /// <summary>
    /// Seconds Reload waits. Only the owner recomputes it, so remote copies wait with the last
    /// value they held, 5.0001 at first.
    /// </summary>
    public float TempReloadTime = 5.0001f;

    /// <summary>
    /// Finds the "_Local_Settings" object by name and caches its LocalSettings component. The
    /// object is searched again on every call while the component is not cached, and the component
    /// lookup runs only while the cached reference is null. Other methods call this before they
    /// read settings.
    /// </summary>
    public void GetLocalSettings()
    {
        if (!LocalSettings || !RuntimeServices.ToBool(LocalSettingsScript))
            LocalSettings = GameObject.Find("_Local_Settings");
        if (LocalSettings && RuntimeServices.EqualityOperator(LocalSettingsScript, null))
            LocalSettingsScript = LocalSettings.GetComponent("LocalSettings");
    }

    /// <summary>
    /// Applies the hand material for a character number that carries TheOffset: 0 and 2 share one
    /// material and 1 uses the other, while any other value leaves the material as it is. Nothing
    /// happens unless the number differs from iLastChar; DrawWeapon sets iLastChar to -2 so the
    /// material is applied every time the weapon is drawn.
    /// </summary>
    public void UpdateFirstPersonChar(int iTempCharNumber)
    {
        if (iLastChar != iTempCharNumber)
        {
            iLastChar = iTempCharNumber;
            // Both hand renderers must be assigned for the material to change, but fnUpdateHands
            // still runs when they are not.
            if (HandsHigh_Renderer && HandsLow_Renderer)
            {
                // Example: a character value of TheOffset + 1 gives a difference of 1, so both
                // hand renderers get the second material.
                if (iTempCharNumber - TheOffset == 0)
                {
                    HandsHigh_Renderer.material = TyroneMaterial;
                    HandsLow_Renderer.material = TyroneMaterial;
                }
                else if (iTempCharNumber - TheOffset == 1)
                {
                    HandsHigh_Renderer.material = AndyMaterial;
                    HandsLow_Renderer.material = AndyMaterial;
                }
                else if (iTempCharNumber - TheOffset == 2)
                {
                    HandsHigh_Renderer.material = TyroneMaterial;
                    HandsLow_Renderer.material = TyroneMaterial;
                }
            }
            // Passing true means parts for the current quality are enabled again, but the rebuild
            // itself happens only if one of the tracked settings changed.
            fnUpdateHands(true);
        }
    }

    public void fnActualGunForceUpdate() { }

    public void fnOffscreenTrigger()
    {
    }

    /// <summary>
    /// Swaps every weapon, RPG, scope and rail material between its simple and advanced shader to
    /// match iLighting, then hides every hand, weapon, RPG, scope and lens renderer and stops their
    /// offscreen updates. fnUpdateHands calls it before it enables the parts for the current
    /// quality, so any part it does not re-enable stays hidden. Every renderer except
    /// RailsLow_Renderer must be assigned.
    /// </summary>
    public void fnAllWeaponPartsOff()
    {
        // When settings are missing they are fetched, but this pass keeps the previous iLighting.
        if (!RuntimeServices.EqualityOperator(LocalSettingsScript, null))
            iLighting = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iLighting"));
        else
            GetLocalSettings();

        // Each shader is looked up by name once and then cached. If Shader.Find fails, the shader
        // property of the object with the same name on LocalSettings is used instead.
        if (!BumpedColorSpecular)
            BumpedColorSpecular = Shader.Find("Bumped Color Specular");
        if (!BumpedColorSpecular && RuntimeServices.ToBool(LocalSettingsScript))
            BumpedColorSpecular = (Shader)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "BumpedColorSpecular"), "shader"),
                typeof(Shader));

        if (!Specular)
            Specular = Shader.Find("Specular");
        if (!Specular && RuntimeServices.ToBool(LocalSettingsScript))
            Specular = (Shader)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "Specular"), "shader"),
                typeof(Shader));

        // Three spellings of the vertex-lit name are tried in turn before the LocalSettings
        // fallback.
        if (!ChromeSimple)
            ChromeSimple = Shader.Find("Reflective/BumpedVertexLit");
        if (!ChromeSimple)
            ChromeSimple = Shader.Find("Reflective/BumpedVertexlit");
        if (!ChromeSimple)
            ChromeSimple = Shader.Find("Reflective/BumpedVertex");
        if (!ChromeSimple && RuntimeServices.ToBool(LocalSettingsScript))
            ChromeSimple = (Shader)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "ChromeSimple"), "shader"),
                typeof(Shader));

        if (!ChromeAdvanced)
            ChromeAdvanced = Shader.Find("Reflective/BumpedSpecular");
        if (!ChromeAdvanced && RuntimeServices.ToBool(LocalSettingsScript))
            ChromeAdvanced = (Shader)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "ChromeAdvanced"), "shader"),
                typeof(Shader));

        // Renderer.materials gives this renderer its own material instances, so these swaps do not
        // change the shared material assets. With iLighting 2, a material on ChromeSimple moves to
        // ChromeAdvanced and one on Specular moves to BumpedColorSpecular. With iLighting 1 the
        // swaps run the other way, and materials on any other shader are left alone.
        TempRenderer = WeaponHigh_Renderer;
        for (i = 0; RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
             i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
        {
            Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
            if (iLighting >= 2)
            {
                if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
            }
            else
            {
                if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
            }
        }

        // Same swap for the low weapon mesh; each part below repeats it.
        TempRenderer = WeaponLow_Renderer;
        for (i = 0; RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
             i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
        {
            Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
            if (iLighting >= 2)
            {
                if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
            }
            else
            {
                if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
            }
        }

        TempRenderer = ScopeHigh_Renderer;
        for (i = 0; RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
             i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
        {
            Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
            if (iLighting >= 2)
            {
                if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
            }
            else
            {
                if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
            }
        }

        // Rails are optional and are skipped when unassigned; the other renderers are used without
        // a check.
        if (RailsLow_Renderer)
        {
            TempRenderer = RailsLow_Renderer;
            for (i = 0; RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
                 i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
            {
                Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
                if (iLighting >= 2)
                {
                    if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                    if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
                }
                else
                {
                    if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                    if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
                }
            }
        }

        TempRenderer = ScopeLow_Renderer;
        for (i = 0; RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
             i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
        {
            Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
            if (iLighting >= 2)
            {
                if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
            }
            else
            {
                if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
            }
        }

        TempRenderer = RPGHigh_Renderer;
        for (i = 0; RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
             i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
        {
            Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
            if (iLighting >= 2)
            {
                if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
            }
            else
            {
                if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
            }
        }

        TempRenderer = RPGLow_Renderer;
        for (i = 0; RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator("op_LessThan", i, TempRenderer.materials.Length));
             i = RuntimeServices.InvokeBinaryOperator("op_Addition", i, 1))
        {
            Material tempMaterial = TempRenderer.materials[RuntimeServices.UnboxInt32(i)];
            if (iLighting >= 2)
            {
                if (tempMaterial.shader == ChromeSimple) tempMaterial.shader = ChromeAdvanced;
                if (tempMaterial.shader == Specular) tempMaterial.shader = BumpedColorSpecular;
            }
            else
            {
                if (tempMaterial.shader == ChromeAdvanced) tempMaterial.shader = ChromeSimple;
                if (tempMaterial.shader == BumpedColorSpecular) tempMaterial.shader = Specular;
            }
        }

        ((Renderer)HandsHigh_Renderer).enabled = false;
        ((Renderer)HandsLow_Renderer).enabled = false;
        ((Renderer)WeaponHigh_Renderer).enabled = false;
        ((Renderer)WeaponLow_Renderer).enabled = false;
        ((Renderer)RPGHigh_Renderer).enabled = false;
        ((Renderer)RPGLow_Renderer).enabled = false;
        ((Renderer)RPGBullet_Renderer).enabled = false;
        ((Renderer)ScopeHigh_Renderer).enabled = false;
        ((Renderer)ScopeLow_Renderer).enabled = false;
        if (RailsLow_Renderer)
            ((Renderer)RailsLow_Renderer).enabled = false;
        ((Renderer)Scope_Lense_Dot_Renderer).enabled = false;
        ((Renderer)Scope_Lense_Refract_Renderer).enabled = false;
        ((Renderer)Scope_Lense_Reflector_Renderer).enabled = false;
        ((Renderer)Scope_Lense_Reflector_Low_Renderer).enabled = false;

        // Puts the refract lens on the "refraction_camera" layer on every reset.
        Scope_Lense_Refract_Object.layer = LayerMask.NameToLayer("refraction_camera");
        // Offscreen updating is turned off for every part here; fnUpdateHands turns it back on
        // only for the parts it shows.
        HandsHigh_Renderer.updateWhenOffscreen = false;
        HandsLow_Renderer.updateWhenOffscreen = false;
        WeaponHigh_Renderer.updateWhenOffscreen = false;
        WeaponLow_Renderer.updateWhenOffscreen = false;
        RPGHigh_Renderer.updateWhenOffscreen = false;
        RPGLow_Renderer.updateWhenOffscreen = false;
        if (RailsLow_Renderer)
            RailsLow_Renderer.updateWhenOffscreen = false;
        ScopeHigh_Renderer.updateWhenOffscreen = false;
        ScopeLow_Renderer.updateWhenOffscreen = false;
        Scope_Lense_Dot_Renderer.updateWhenOffscreen = false;
        Scope_Lense_Refract_Renderer.updateWhenOffscreen = false;
        Scope_Lense_Reflector_Renderer.updateWhenOffscreen = false;
        Scope_Lense_Reflector_Low_Renderer.updateWhenOffscreen = false;
        RPGLow_Renderer.updateWhenOffscreen = false;
        RPGHigh_Renderer.updateWhenOffscreen = false;
    }

    /// <summary>
    /// Chooses which hand, weapon, RPG, rail, scope and lens renderers are visible, from
    /// LocalSettings quality, lighting, skins, secondary and scope values. It runs every frame from
    /// Update and on the first two LateUpdates, but the full rebuild (fnAllWeaponPartsOff, then
    /// re-enabling parts) happens only when one of the five tracked values changed since the last
    /// rebuild. Passing false forces a rebuild that leaves every part hidden. It needs
    /// LocalSettings, both high renderers and a main camera.
    /// </summary>
    public void fnUpdateHands(object bEnableActive)
    {
        if (!RuntimeServices.ToBool(LocalSettingsScript))
            GetLocalSettings();

        if (RuntimeServices.ToBool(LocalSettingsScript) && HandsHigh_Renderer && WeaponHigh_Renderer)
        {
            iWeaponQuality = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iWeaponQuality"));
            sPlayer1RPG = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"));
            sPlayer1Scope = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Scope"));
            iLighting = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iLighting"));
            iCustomSkins = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"));

            // The scope's inner shader is chosen on every call, outside the change check, so it
            // follows the live field of view.
            TheCamera = Camera.main;
            bScopeInnerOn = false;
            iCamFOV = TheCamera.fieldOfView;

            if (ScopeHigh_Renderer && Scope_Lense_Refract_Renderer &&
                ScopeHigh_Renderer.enabled && Scope_Lense_Refract_Renderer.enabled)
            {
                bScopeInnerOn = true;
                if (!ScopeInnerAdvanced)
                    ScopeInnerAdvanced = (Shader)RuntimeServices.Coerce(
                        RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "ScopeInnerAdvanced"), "shader"),
                        typeof(Shader));
                if (!ScopeInnerSimple)
                    ScopeInnerSimple = (Shader)RuntimeServices.Coerce(
                        RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "ScopeInnerSimple"), "shader"),
                        typeof(Shader));
                // A field of view of 45 or less puts ScopeInnerAdvanced on the scope's second
                // material, and wider views put ScopeInnerSimple; the scope mesh needs at least
                // two materials.
                if (TheCamera.fieldOfView <= 45)
                {
                    if (ScopeHigh_Renderer.materials[1].shader != ScopeInnerAdvanced)
                        ScopeHigh_Renderer.materials[1].shader = ScopeInnerAdvanced;
                }
                else
                {
                    if (ScopeHigh_Renderer.materials[1].shader != ScopeInnerSimple)
                        ScopeHigh_Renderer.materials[1].shader = ScopeInnerSimple;
                }
            }

            // Shifting the Last values makes the comparison below fail to match: quality 2 sets
            // iWeaponQualityLast to 12, so a rebuild runs and, with bEnableActive false, nothing
            // is enabled again.
            if (RuntimeServices.EqualityOperator(bEnableActive, false))
            {
                iWeaponQualityLast = iWeaponQuality + 10;
                sPlayer1RPGLast = sPlayer1RPGLast + 10;
                sPlayer1ScopeLast = sPlayer1ScopeLast + 10;
            }

            // The values are recorded first, so the next call with unchanged settings leaves the
            // renderers alone.
            if (iCustomSkins != iCustomSkinsLast ||
                iLighting != iLightingLast ||
                iWeaponQualityLast != iWeaponQuality ||
                sPlayer1RPG != sPlayer1RPGLast ||
                sPlayer1Scope != sPlayer1ScopeLast)
            {
                iWeaponQualityLast = iWeaponQuality;
                sPlayer1RPGLast = sPlayer1RPG;
                sPlayer1ScopeLast = sPlayer1Scope;
                iLightingLast = iLighting;
                iCustomSkinsLast = iCustomSkins;

                // The weapon light is switched off here and enabled again only at quality 1 or
                // above.
                if (!RuntimeServices.ToBool(WeaponLightLight) && WeaponLight)
                    WeaponLightLight = WeaponLight.GetComponent("Light");
                if (RuntimeServices.ToBool(WeaponLightLight))
                    RuntimeServices.SetProperty(WeaponLightLight, "enabled", false);

                fnAllWeaponPartsOff();

                if (RuntimeServices.ToBool(bEnableActive))
                {
                    // Quality 0 or below shows the low hands and low weapon with no weapon light.
                    if (iWeaponQuality <= 0)
                    {
                        ((Renderer)HandsLow_Renderer).enabled = true;
                        ((Renderer)WeaponLow_Renderer).enabled = true;

                        // The RPG mesh and its round show for secondaries 2 and above. They stay
                        // hidden when the character is 2, custom skins are allowed and
                        // iCustomSkins is at least 1, the same case that fnCalcActualRPGBullets
                        // labels "hadou" or "flame".
                        if (sPlayer1RPG - TheOffset >= 2)
                        {
                            if (!(RuntimeServices.EqualityOperator(
                                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char"),
                                        TheOffset),
                                    2)
                                  && RuntimeServices.ToBool(
                                    RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                                  && RuntimeServices.ToBool(
                                    RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual",
                                        RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                                        1))))
                            {
                                ((Renderer)RPGLow_Renderer).enabled = true;
                                RPGLow_Renderer.updateWhenOffscreen = true;
                                ((Renderer)RPGBullet_Renderer).enabled = true;
                                RPGBullet_Renderer.updateWhenOffscreen = true;
                            }
                        }

                        // A scope replaces the rails. The low scope uses the dot and the low
                        // reflector, without the refract lens.
                        if (sPlayer1Scope - TheOffset >= 1)
                        {
                            if (RailsLow_Renderer)
                            {
                                ((Renderer)RailsLow_Renderer).enabled = false;
                                RailsLow_Renderer.updateWhenOffscreen = false;
                            }
                            ((Renderer)ScopeLow_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Dot_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Reflector_Low_Renderer).enabled = true;

                            ScopeLow_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Dot_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Reflector_Low_Renderer.updateWhenOffscreen = true;
                        }
                    }
                    else if (iWeaponQuality == 1)
                    {
                        ((Renderer)HandsLow_Renderer).enabled = true;
                        ((Renderer)WeaponHigh_Renderer).enabled = true;
                        if (RailsLow_Renderer)
                        {
                            ((Renderer)RailsLow_Renderer).enabled = true;
                            RailsLow_Renderer.updateWhenOffscreen = true;
                        }
                        // At quality 1 the light is forced to vertex mode and aimed at a fixed
                        // angle per weapon; names not listed get the same angle as "smg".
                        if (RuntimeServices.ToBool(WeaponLightLight))
                        {
                            RuntimeServices.SetProperty(WeaponLightLight, "renderMode", LightRenderMode.ForceVertex);
                            RuntimeServices.SetProperty(WeaponLightLight, "enabled", true);

                            if (WeaponName == "smg") WeaponLight.transform.localEulerAngles = new Vector3(348, 160, 343);
                            else if (WeaponName == "sump") WeaponLight.transform.localEulerAngles = new Vector3(-16, -916, 343);
                            else if (WeaponName == "chrome") WeaponLight.transform.localEulerAngles = new Vector3(365, 165, 343);
                            else if (WeaponName == "universal") WeaponLight.transform.localEulerAngles = new Vector3(344, 141, 343);
                            else if (WeaponName == "thirtysix") WeaponLight.transform.localEulerAngles = new Vector3(1.6f, 151, 343);
                            else if (WeaponName == "carbine") WeaponLight.transform.localEulerAngles = new Vector3(344, 137, 343);
                            else if (WeaponName == "blowback") WeaponLight.transform.localEulerAngles = new Vector3(-10, 143, 343);
                            else if (WeaponName == "fortyone") WeaponLight.transform.localEulerAngles = new Vector3(-11, 155, 343);
                            else if (WeaponName == "prime") WeaponLight.transform.localEulerAngles = new Vector3(330, 160, 343);
                            else if (WeaponName == "roller") WeaponLight.transform.localEulerAngles = new Vector3(345, 149, 343);
                            else WeaponLight.transform.localEulerAngles = new Vector3(348, 160, 343);
                        }

                        if (sPlayer1RPG - TheOffset >= 2)
                        {
                            if (!(RuntimeServices.EqualityOperator(
                                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char"),
                                        TheOffset),
                                    2)
                                  && RuntimeServices.ToBool(
                                    RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                                  && RuntimeServices.ToBool(
                                    RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual",
                                        RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                                        1))))
                            {
                                ((Renderer)RPGLow_Renderer).enabled = true;
                                RPGLow_Renderer.updateWhenOffscreen = true;
                                ((Renderer)RPGBullet_Renderer).enabled = true;
                                RPGBullet_Renderer.updateWhenOffscreen = true;
                            }
                        }

                        if (sPlayer1Scope - TheOffset >= 1)
                        {
                            if (RailsLow_Renderer)
                            {
                                ((Renderer)RailsLow_Renderer).enabled = false;
                                RailsLow_Renderer.updateWhenOffscreen = false;
                            }
                            ((Renderer)ScopeLow_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Dot_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Reflector_Low_Renderer).enabled = true;

                            ScopeLow_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Dot_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Reflector_Low_Renderer.updateWhenOffscreen = true;
                        }
                    }
                    else if (iWeaponQuality >= 2)
                    {
                        ((Renderer)HandsHigh_Renderer).enabled = true;
                        ((Renderer)WeaponHigh_Renderer).enabled = true;
                        if (RailsLow_Renderer)
                        {
                            ((Renderer)RailsLow_Renderer).enabled = true;
                            RailsLow_Renderer.updateWhenOffscreen = true;
                        }
                        // At quality 2 or above the light goes back to the rotation captured in
                        // Start and renders per pixel.
                        if (RuntimeServices.ToBool(WeaponLightLight))
                        {
                            WeaponLight.transform.localRotation = WeaponLightInitialrotation;
                            RuntimeServices.SetProperty(WeaponLightLight, "renderMode", LightRenderMode.ForcePixel);
                            RuntimeServices.SetProperty(WeaponLightLight, "enabled", true);
                        }

                        if (sPlayer1RPG - TheOffset >= 2)
                        {
                            if (!(RuntimeServices.EqualityOperator(
                                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char"),
                                        TheOffset),
                                    2)
                                  && RuntimeServices.ToBool(
                                    RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                                  && RuntimeServices.ToBool(
                                    RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual",
                                        RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                                        1))))
                            {
                                ((Renderer)RPGHigh_Renderer).enabled = true;
                                RPGHigh_Renderer.updateWhenOffscreen = true;
                                ((Renderer)RPGBullet_Renderer).enabled = true;
                                RPGBullet_Renderer.updateWhenOffscreen = true;
                            }
                        }

                        // Only this branch enables the refract lens and the full reflector, which
                        // the scope shader check at the top of this method looks for.
                        if (sPlayer1Scope - TheOffset >= 1)
                        {
                            if (RailsLow_Renderer)
                            {
                                ((Renderer)RailsLow_Renderer).enabled = false;
                                RailsLow_Renderer.updateWhenOffscreen = false;
                            }
                            ((Renderer)ScopeHigh_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Dot_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Refract_Renderer).enabled = true;
                            ((Renderer)Scope_Lense_Reflector_Renderer).enabled = true;

                            ScopeHigh_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Dot_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Refract_Renderer.updateWhenOffscreen = true;
                            Scope_Lense_Reflector_Renderer.updateWhenOffscreen = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets ammo, clip, shot counters and the fire clock, and adds TheOffset to the weapon's
    /// tuning values. The offset block runs only while damage or bulletsPerClip is still below
    /// TheOffset, so a second call does not add it twice. Every call still refills ammo to AmmoMax
    /// and the clip to bulletsPerClip. Start calls it after the per-weapon stat change.
    /// </summary>
    public void Init()
    {
        GetLocalSettings();
        fnGetWalkerScript();

        // Without a slow-reload clip, the fast one stands in, so sound code 2 still has a clip.
        if (snd_reload2 == null)
            snd_reload2 = snd_reload;
        if (ParentNetworkView == null)
            ParentNetworkView = this.GetComponent<NetworkView>();

        nextFireTime = 0f;
        clips = 5 + TheOffset;
        iShotCountState = TheOffset;

        // Example: damage 10 and bulletsPerClip 30 become 10 and 30 plus TheOffset, and later code
        // gets back 10 and 30 by subtracting it.
        if (damage < TheOffset || bulletsPerClip < TheOffset)
        {
            iSinceShotCount = TheOffset2;
            SuperShotSeconds += TheOffset2;
            AmmoMax += TheOffset;
            iFireState = 0;
            damage += TheOffset;
            drawTime += TheOffset;
            reloadTime += TheOffset3;
            reloadTime2 += TheOffset3;
            reloadRPGTime += TheOffset;
            fireTime += TheOffset;
            MaxShotCount += TheOffset;
            bulletsPerClip += TheOffset;
            WeaponState = 0 + TheOffset;
        }

        // Both copy values that already carry the offset, so ammo and bulletsLeft carry it too.
        ammo = AmmoMax;
        bulletsLeft = bulletsPerClip;
        ShotCount = 0 + TheOffset;
        ShotCountState = TheOffset;
        iWeaponQualityLast = -1;
        fnAllWeaponPartsOff();
    }

    public void fnInitHands()
    {
    }

    /// <summary>
    /// Caches the transform, layer and settings, applies a per-weapon stat change, runs Init and
    /// hides all parts, then sets up rendering and audio for owner or remote copies. The stat
    /// change has to come before Init so the new values receive the offset.
    /// </summary>
    public void Start()
    {
        if (WeaponLight)
            WeaponLightInitialrotation = WeaponLight.transform.localRotation;

        // The "sump" weapon with damage 9 gets 11 damage, 46 rounds per clip and 218 maximum ammo,
        // before Init offsets them.
        if (WeaponName == "sump" && damage == 9)
        {
            damage = 11;
            bulletsPerClip = 46;
            AmmoMax = 218;
        }

        TheTransform = this.transform;
        iLateUpdateCount = 0;
        TheGameObject = this.gameObject;
        TheDefaultLayer = TheGameObject.layer;
        GetLocalSettings();
        bDedicated = RuntimeServices.UnboxBoolean(
            RuntimeServices.GetProperty(LocalSettingsScript, "bDedicated"));

        if (RuntimeServices.ToBool(LocalSettingsScript))
        {
            if (!ScopeInnerAdvanced)
                ScopeInnerAdvanced = (Shader)RuntimeServices.Coerce(
                    RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "ScopeInnerAdvanced"), "shader"),
                    typeof(Shader));
            if (!ScopeInnerSimple)
                ScopeInnerSimple = (Shader)RuntimeServices.Coerce(
                    RuntimeServices.GetProperty(RuntimeServices.GetProperty(LocalSettingsScript, "ScopeInnerSimple"), "shader"),
                    typeof(Shader));
            iHudSetup = Convert.ToInt32(
                RuntimeServices.GetProperty(LocalSettingsScript, "iHudSetup"));
        }

        // With iLastChar at TheOffset, a character value of TheOffset (offset 0) does not trigger
        // UpdateFirstPersonChar until DrawWeapon resets iLastChar.
        iLastChar = TheOffset;
        Init();
        iWeaponQuality = -1;
        fnAllWeaponPartsOff();

        // Remote copies stop their first-person animation. The owner's hands move to layer 26, and
        // the weapon parts stop casting and receiving shadows.
        if (!ParentNetworkView.isMine)
        {
            if (TheAnimation) TheAnimation.enabled = false;
        }
        else
        {
            if (HandsHigh_Object) HandsHigh_Object.layer = 26;
            if (HandsLow_Object) HandsLow_Object.layer = 26;
            if (HandsHigh_Renderer) HandsHigh_Renderer.castShadows = false;
            if (HandsLow_Renderer) { HandsLow_Renderer.castShadows = false; HandsLow_Renderer.receiveShadows = false; }
            if (RPGHigh_Renderer) { RPGHigh_Renderer.castShadows = false; RPGHigh_Renderer.receiveShadows = false; }
            if (RPGLow_Renderer) { RPGLow_Renderer.castShadows = false; RPGLow_Renderer.receiveShadows = false; }
            if (RPGBullet_Renderer) { RPGBullet_Renderer.castShadows = false; RPGBullet_Renderer.receiveShadows = false; }
            if (ScopeHigh_Renderer) { ScopeHigh_Renderer.castShadows = false; ScopeHigh_Renderer.receiveShadows = false; }
            if (ScopeLow_Renderer) { ScopeLow_Renderer.castShadows = false; ScopeLow_Renderer.receiveShadows = false; }
            if (WeaponHigh_Renderer) WeaponHigh_Renderer.receiveShadows = false;
            if (WeaponLow_Renderer) { WeaponLow_Renderer.castShadows = false; WeaponLow_Renderer.receiveShadows = false; }
        }

        // Both audio sources take their velocity update mode from LocalSettings and a rolloff
        // factor of 0.2.
        if (AudioFireSource && RuntimeServices.ToBool(LocalSettingsScript))
        {
            AudioFireSource.velocityUpdateMode =
                (AudioVelocityUpdateMode)RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
            AudioFireSource.rolloffFactor = 0.2f;
        }
        if (AudioReloadSource && RuntimeServices.ToBool(LocalSettingsScript))
        {
            AudioReloadSource.velocityUpdateMode =
                (AudioVelocityUpdateMode)RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
            AudioReloadSource.rolloffFactor = 0.2f;
        }
    }

    /// <summary>
    /// Deactivates each direct child together with all of its descendants.
    /// </summary>
    public void DisableChildren()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Coroutine for bringing the weapon out. It resets flash, fire and recoil state; for the owner
    /// it sets state 1, rereads selections and character, and plays the draw clip unless zoomed.
    /// After drawTime seconds it returns to state 0, starts a slow reload if the clip is empty and
    /// spare ammo remains, and marks the rocket loaded.
    /// </summary>
    public IEnumerator DrawWeapon()
    {
        if (LocalMuzzleFlashSkin) LocalMuzzleFlashSkin.enabled = false;
        if (LocalMuzzleFlashRefractSkin) LocalMuzzleFlashRefractSkin.enabled = false;
        iLateUpdateCount = 0;
        GetLocalSettings();
        // Together with iWeaponQualityLast = -2 below, this makes the next fnUpdateHands see a
        // change and rebuild visibility.
        iWeaponQuality = -1;
        iShotCountState = TheOffset;
        iSinceShotCount = TheOffset2;
        iAnnoyedSoundState = 0;
        nextFireTime = 0f;

        if (ParentNetworkView.isMine)
        {
            fnGetWalkerScript();
            WeaponState = 1 + TheOffset;
            iWeaponQualityLast = -2;
            fnUpdateHands(true);
            if (LocalSettings)
            {
                sPlayer1Weapon = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Weapon"));
                sPlayer1RPG = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"));
                sPlayer1Scope = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Scope"));
            }
            // -2 makes UpdateFirstPersonChar apply the character even if it matches the one
            // applied last.
            iLastChar = -2;
            if (RuntimeServices.ToBool(LocalSettingsScript))
                UpdateFirstPersonChar(
                    Convert.ToInt32(
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char")));

            sDrawAnim = "draw";

            // The draw clip plays on the main animation and both hand animations only while
            // iZoomState minus TheOffset is 0 or less.
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThanOrEqual",
                        RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                            TheOffset),
                        0)))
            {
                if (TheAnimation)
                {
                    TheAnimation.Rewind(sDrawAnim);
                    TheAnimation.Play(sDrawAnim);
                }
                sLastAnimationPlayed = sDrawAnim;
                if (Hands1000Anim)
                {
                    Hands1000Anim.Rewind(sDrawAnim);
                    Hands1000Anim.Play(sDrawAnim);
                }
                if (Hands500Anim)
                {
                    Hands500Anim.Rewind(sDrawAnim);
                    Hands500Anim.Play(sDrawAnim);
                }
            }

            LocalMuzzleFlash.SendMessage("HideFlashesFirstPerson", SendMessageOptions.DontRequireReceiver);
            // drawTime 1 (TheOffset + 1 after Init) waits one second.
            yield return new WaitForSeconds((float)(drawTime - TheOffset));
            WeaponState = 0 + TheOffset;
            ShotCountState = TheOffset;
            // Example: bulletsLeft at TheOffset and ammo at TheOffset + 60 start Reload(2), the
            // slow reload.
            if (bulletsLeft - TheOffset <= 0 && ammo - TheOffset > 0)
                StartCoroutine(Reload(2));
            fnIdleAnimation();
            RPGInClip = 1 + TheOffset;
        }
    }

    /// <summary>
    /// Looks up the sFPSWalker component on MainNode and caches it; later calls return at once.
    /// </summary>
    public void fnGetWalkerScript()
    {
        if (RuntimeServices.EqualityOperator(sFPSWalkerScript, null))
            sFPSWalkerScript = MainNode.gameObject.GetComponent("sFPSWalker");
    }

    /// <summary>
    /// Caches the _PlayerWeapons component from PlayerWeaponTransform, retrying while it is
    /// missing.
    /// </summary>
    public void fnPlayerWeaponScript()
    {
        if (!RuntimeServices.ToBool(PlayerWeaponScript) && PlayerWeaponTransform)
            PlayerWeaponScript = PlayerWeaponTransform.gameObject.GetComponent("_PlayerWeapons");
    }

    /// <summary>
    /// Runs each frame on every copy: advances iSinceFire, tracks animation state and calls
    /// fnUpdateHands. The owner also rereads secondary ammo and HUD flags, scales audio pitch by
    /// the time scale, publishes WeaponState and iFireState to sFPSWalker, restarts idle when
    /// nothing plays, and starts fnShotCount.
    /// </summary>
    public void Update()
    {
        iSinceFire += 1 * Time.deltaTime;
        if (TheAnimation) bAnimPlaying = TheAnimation.isPlaying;
        if (ParentNetworkView.isMine)
        {
            fnPlayerWeaponScript();
            if (!TheTransform) TheTransform = this.transform;
            if (RuntimeServices.ToBool(LocalSettingsScript))
            {
                sPlayer1RPG = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"));
                sPlayer1RPGBullets = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"));
                fnCalcActualRPGBullets();
                iHud = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iHud"));
                iShowScores = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iShowScores"));
            }
            if (AudioFireSource.isPlaying) AudioFireSource.pitch = AudioFireSourcePitch * Time.timeScale;
            if (AudioReloadSource.isPlaying) AudioReloadSource.pitch = AudioReloadSourcePitch * Time.timeScale;
            fnGetWalkerScript();
            if (TheAnimation) TempAnimationPlaying = TheAnimation.isPlaying;
            if (RuntimeServices.ToBool(sFPSWalkerScript))
            {
                // Both values are written with TheOffset still added.
                RuntimeServices.SetProperty(sFPSWalkerScript, "WeaponState", WeaponState);
                RuntimeServices.SetProperty(sFPSWalkerScript, "iFireState", iFireState);
            }
            if (WeaponState - TheOffset != 0) sAnimName = "other";
            // Idle restarts only in state 0, unzoomed, once the main animation has stopped, and
            // the hand animations restart with it.
            if (WeaponState - TheOffset == 0 &&
                RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThanOrEqual",
                        RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                            TheOffset),
                        0))
                && TheAnimation && !TheAnimation.isPlaying)
            {
                sAnimName = "idle";
                TheAnimation.Rewind("idle");
                TheAnimation.Play("idle");
                sLastAnimationPlayed = "idle";
                if (Hands1000Anim)
                {
                    Hands1000Anim.Rewind("idle");
                    Hands1000Anim.Play("idle");
                }
                if (Hands500Anim)
                {
                    Hands500Anim.Rewind("idle");
                    Hands500Anim.Play("idle");
                }
            }
            // Starting this every frame is cheap, because fnShotCount returns at once while a tick
            // is still waiting.
            StartCoroutine(fnShotCount());
            TempWeaponState = WeaponState - TheOffset;
        }
        fnOffscreenTrigger();
        // The change check inside fnUpdateHands keeps this per-frame call from rebuilding
        // renderers unless settings changed.
        fnUpdateHands(true);
    }

    /// <summary>
    /// Tick source for iSinceShotCount. When its gate is idle it marks itself busy, adds one tick,
    /// waits 0.5 seconds and reopens the gate. Because Update starts it every frame, ticks arrive
    /// about every half second plus a frame.
    /// </summary>
    public IEnumerator fnShotCount()
    {
        // A gate still at its initial 0 is raised to TheOffset so the test below can match.
        if (iShotCountState < TheOffset)
            iShotCountState = TheOffset;
        if (iShotCountState - TheOffset == 0)
        {
            iShotCountState = 1 + TheOffset;
            iSinceShotCount += 1;
            yield return new WaitForSeconds(0.5f);
            iShotCountState = 0 + TheOffset;
        }
    }

    /// <summary>
    /// Owner only: after TempDelayShot seconds, reopens the recoil decay gate and recomputes the
    /// BulletOrigin spread from the lowered ShotCount. TempDelayShot must be a boxed float;
    /// LateUpdate passes ShotCountDelay.
    /// </summary>
    public IEnumerator DelayShotCounter(object TempDelayShot)
    {
        if (ParentNetworkView.isMine)
        {
            if (!RuntimeServices.ToBool(sFPSWalkerScript))
            {
                yield return new WaitForSeconds((float)TempDelayShot);
                ShotCountState = TheOffset;
                RotateBulletOrigin();
            }
            else
            {
                yield return new WaitForSeconds((float)TempDelayShot);
                ShotCountState = TheOffset;
                RotateBulletOrigin();
            }
        }
    }

    /// <summary>
    /// Owner only. Keeps the muzzle flash roll, scrolls the refract flash, repeats fnUpdateHands on
    /// the first two frames, and decays the recoil counter by one every ShotCountDelay seconds.
    /// </summary>
    public void LateUpdate()
    {
        if (ParentNetworkView.isMine)
        {
            // A new flash gets one random roll about Vector3.left, picked here after
            // QuickMuzzleFlash asked for it.
            if (bRandomRoateMuzzle && LocalMuzzleFlash)
            {
                iRandomValue = UnityEngine.Random.value * 360;
                LocalMuzzleFlash.localRotation = Quaternion.AngleAxis(iRandomValue, Vector3.left);
                TempMuzzleRotation = LocalMuzzleFlash.localRotation;
                bRandomRoateMuzzle = false;
                bSetMuzzleRotation = true;
            }
            if (LocalMuzzleFlash && bSetMuzzleRotation)
            {
                // While the flash is hidden, or while the refract flash shows, the roll creeps
                // forward 3 degrees per second and wraps past 360 to 1.
                if (!LocalMuzzleFlashSkin.enabled || LocalMuzzleFlashRefractSkin.enabled)
                {
                    iRandomValue += 3 * Time.deltaTime;
                    if (iRandomValue > 360) iRandomValue = 1;
                    LocalMuzzleFlash.localRotation = Quaternion.AngleAxis(iRandomValue, Vector3.left);
                    TempMuzzleRotation = LocalMuzzleFlash.localRotation;
                }
                // While the main flash shows alone, the stored roll is applied again unchanged, so
                // the flash holds still during a shot.
                if (LocalMuzzleFlashSkin.enabled || LocalMuzzleFlashRefractSkin.enabled)
                    LocalMuzzleFlash.localRotation = TempMuzzleRotation;
                // Offsetting the bump map by Time.time scrolls the refract flash's distortion
                // along V.
                if (LocalMuzzleFlashRefractSkin.enabled)
                {
                    iMuzzleBumpOffset = Time.time * 1;
                    LocalMuzzleFlashRefractSkin.material.SetTextureOffset("_BumpMap", new Vector2(0, iMuzzleBumpOffset));
                }
            }
            iLateUpdateCount++;
            // The first two LateUpdates after Start or DrawWeapon repeat fnUpdateHands after
            // Update's call.
            if (iLateUpdateCount <= 2) fnUpdateHands(true);
            TShotCount = ShotCount - TheOffset;
            TMaxShotCount = MaxShotCount - TheOffset;
            // Example with ShotCountDelay 0.5: a count of 2 reaches 0 about one second after the
            // last shot. SuperShotCheck then finds fewer than 4 ticks and puts the count back to
            // 1, so it can reach 0 only after about 2 seconds.
            if (ShotCount - TheOffset > 0)
            {
                if (ShotCount > MaxShotCount) ShotCount = MaxShotCount;
                if (ShotCountState - TheOffset == 0)
                {
                    ShotCountState = 1 + TheOffset;
                    ShotCount--;
                    SuperShotCheck();
                    StartCoroutine(DelayShotCounter(ShotCountDelay));
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds BulletOrigin's local rotation as spread from the recoil count: pitch from
    /// TempShotCount1 and yaw from TempShotCount2, each scaled by SprayOffset plus or minus a
    /// random jitter. Counts near the maximum are randomized, so spread stops growing during long
    /// bursts.
    /// </summary>
    public void RotateBulletOrigin()
    {
        BulletOrigin.localRotation = Quaternion.identity;
        TempShotCount1 = ShotCount - TheOffset;
        TempMaxShotCount = MaxShotCount - TheOffset;
        // With MaxShotCount 10, a pitch count of 8 or more is replaced by a random value from 7 to
        // 10, truncated to an integer. The yaw count is randomized the same way, but only from 10.
        if (TempShotCount1 >= TempMaxShotCount * 0.8f)
            TempShotCount1 = (int)UnityEngine.Random.Range(TempMaxShotCount * 0.7f, (float)TempMaxShotCount);
        TempShotCount2 = ShotCount - TheOffset;
        if (TempShotCount2 >= TempMaxShotCount)
            TempShotCount2 = (int)UnityEngine.Random.Range(TempMaxShotCount * 0.7f, (float)TempMaxShotCount);

        SprayOffsetTemp = SprayOffset;
        // Random.Range(0, 100) yields 0–99, so the plus branch (51–99) runs 49% of the time. With
        // SprayOffset 0.3 and a count of 5, that branch turns 1.55–2.45 degrees one way and the
        // other branch 0.55–1.45 degrees the opposite way.
        TempRandom = UnityEngine.Random.Range(0, 100);
        if (TempRandom > 50)
        {
            SprayOffsetTemp += UnityEngine.Random.Range(0.01f, 0.19f);
            BulletOrigin.Rotate(Vector3.right * (TempShotCount1 * SprayOffsetTemp));
        }
        else
        {
            SprayOffsetTemp -= UnityEngine.Random.Range(0.01f, 0.19f);
            BulletOrigin.Rotate(-Vector3.right * (TempShotCount1 * SprayOffsetTemp));
        }

        SprayOffsetTemp = SprayOffset;
        TempRandom = UnityEngine.Random.Range(0, 100);
        if (TempRandom > 50)
        {
            SprayOffsetTemp += UnityEngine.Random.Range(0.01f, 0.19f);
            BulletOrigin.Rotate(Vector3.up * (TempShotCount2 * SprayOffsetTemp));
        }
        else
        {
            SprayOffsetTemp -= UnityEngine.Random.Range(0.01f, 0.19f);
            BulletOrigin.Rotate(-Vector3.up * (TempShotCount2 * SprayOffsetTemp));
        }
    }

    /// <summary>
    /// Stops the recoil counter at 1 instead of 0 while fewer than SuperShotSeconds ticks have
    /// passed since the last shot; with the default 4 and half-second ticks that is about 2
    /// seconds. It runs before the increment on each shot and after each decay step.
    /// </summary>
    public void SuperShotCheck()
    {
        if (ShotCount - TheOffset <= 0 && iSinceShotCount - TheOffset2 < SuperShotSeconds - TheOffset2)
            ShotCount = 1 + TheOffset;
    }

    /// <summary>
    /// Coroutine for one trigger pull. It fires, within this one frame, every shot that is due,
    /// then waits 0.5 seconds and tries the idle clip. The shot loop is skipped while iFireState is
    /// 1 or the clip is empty. On the owner, each shot updates recoil and spread, plays the fire
    /// clip unless zoomed, and passes the shot on through PlayerWeaponScript or a FireOneShot RPC.
    /// </summary>
    public IEnumerator Fire()
    {
        if (iFireState == 0)
        {
            if (bulletsLeft - TheOffset <= 0) yield break;
            // When the clock has fallen more than fireRate behind, it restarts at the previous
            // frame's time, so idle time does not turn into a burst. Example: fireRate 0.15,
            // nextFireTime 10.0, Time.time 10.35, deltaTime 0.02: the clock becomes 10.33, one
            // shot fires, and the next is due at 10.48.
            if (Time.time - (float)fireRate > nextFireTime)
                nextFireTime = Time.time - (float)Time.deltaTime;

            iFireState = 1;
            // The loop never yields, so a single frame fires more than one shot only when
            // deltaTime exceeds fireRate. Non-owner copies advance the clock without firing.
            while (nextFireTime < Time.time && bulletsLeft - TheOffset > 0)
            {
                if (ParentNetworkView.isMine)
                {
                    iSinceFire = 0.0001f;
                    SuperShotCheck();
                    ShotCount++;

                    // The walker's shot counter rises by 1.000001 per shot, through the Boo
                    // addition operator.
                    if (RuntimeServices.ToBool(sFPSWalkerScript))
                        RuntimeServices.SetProperty(sFPSWalkerScript, "ShotCount",
                            RuntimeServices.InvokeBinaryOperator(
                                "op_Addition",
                                RuntimeServices.GetProperty(sFPSWalkerScript, "ShotCount"),
                                1.000001f));

                    RotateBulletOrigin();
                    // Resetting the tick counter and its gate starts the SuperShotSeconds window
                    // again from this shot.
                    iSinceShotCount = TheOffset2;
                    iShotCountState = 0 + TheOffset;

                    if (RuntimeServices.ToBool(
                            RuntimeServices.InvokeBinaryOperator(
                                "op_LessThanOrEqual",
                                RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                    RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                                    TheOffset),
                                0))
                        &&
                        RuntimeServices.ToBool(
                            RuntimeServices.InvokeBinaryOperator(
                                "op_LessThanOrEqual",
                                RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                    RuntimeServices.GetProperty(sFPSWalkerScript, "ifnZoomState"),
                                    TheOffset),
                                0)))
                    {
                        if (TheAnimation)
                        {
                            TheAnimation.Rewind("fire");
                            TheAnimation.Play("fire");
                        }
                        if (Hands1000Anim)
                        {
                            Hands1000Anim.Rewind("fire");
                            Hands1000Anim.Play("fire");
                        }
                        if (Hands500Anim)
                        {
                            Hands500Anim.Rewind("fire");
                            Hands500Anim.Play("fire");
                        }
                    }

                    // The shot rotation and a random pitch from 0.9 to 1.1 are stored on
                    // PlayerWeaponScript, then TheFireOneShot is sent with this transform's name
                    // so that only the weapon with that name fires. The RPC path sends the same
                    // two values as arguments.
                    if (bNewNetworkSend)
                    {
                        if (!RuntimeServices.ToBool(PlayerWeaponScript))
                            fnPlayerWeaponScript();
                        if (RuntimeServices.ToBool(PlayerWeaponScript))
                        {
                            RuntimeServices.SetProperty(PlayerWeaponScript, "TheTempShotRotation",
                                BulletOrigin.localRotation);
                            RuntimeServices.SetProperty(PlayerWeaponScript, "TheRandomRange",
                                UnityEngine.Random.Range(0.9f, 1.1f));
                            UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage",
                                new object[] { "TheFireOneShot", TheTransform.name, SendMessageOptions.DontRequireReceiver },
                                typeof(MonoBehaviour));
                        }
                    }
                    else if (this.networkView)
                    {
                        this.networkView.RPC("FireOneShot", RPCMode.All,
                            BulletOrigin.localRotation,
                            UnityEngine.Random.Range(0.9f, 1.1f));
                    }
                }
                nextFireTime += fireRate;
            }
            iFireState = 0;
        }

        // Reached whether or not the loop ran, so even a skipped call asks for idle after half a
        // second.
        yield return new WaitForSeconds(0.5f);
        fnIdleAnimation();
    }

    /// <summary>
    /// Plays the idle clip on the main animation only, for the owner, while unzoomed, at least 0.5
    /// seconds after the last shot, with no shot loop running and WeaponState minus TheOffset at 0
    /// or less. The draw, fire, reload and secondary coroutines call it when they end.
    /// </summary>
    public void fnIdleAnimation()
    {
        if (RuntimeServices.ToBool(sFPSWalkerScript) && ParentNetworkView.isMine &&
            RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_LessThanOrEqual",
                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                        TheOffset),
                    0))
            && iSinceFire >= 0.5f
            && iFireState == 0 && WeaponState <= TheOffset)
        {
            sAnimName = "idle";
            if (TheAnimation)
            {
                TheAnimation.Rewind("idle");
                TheAnimation.Play("idle");
            }
            sLastAnimationPlayed = "idle";
        }
    }

    /// <summary>
    /// Owner-only ammo HUD. It draws a bottom-right box with a label, the weapon name, the reserve
    /// count and one tick per round in the clip, and, when a secondary is selected, a second box
    /// above it. The team picks red or blue textures.
    /// </summary>
    public void OnGUI()
    {
        if (ParentNetworkView.isMine)
        {
            if (iHud >= 1 || iShowScores > TheOffset)
            {
                int tempMaxLine = 29;
                // This caps the stored ammo itself, not only the text: on every GUI pass, a
                // reserve above 777 is cut to 777.
                if (ammo - TheOffset > 777) ammo = 777 + TheOffset;

                GUI.skin = AmmoSkin;
                // Example on a 1920×1080 screen with zero offsets: the box spans x 1697–1917 and y
                // 1010–1077.
                Rect AmmoBox = new Rect(
                    UnityEngine.Screen.width - OffsetX - 220 - 3,
                    UnityEngine.Screen.height - OffsetY - 67 - 3,
                    220, 67);

                fnGetWalkerScript();
                if (RuntimeServices.ToBool(
                        RuntimeServices.InvokeBinaryOperator(
                            "op_LessThanOrEqual",
                            RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Team"),
                                TheOffset),
                            1)))
                    InRed = false;
                else
                    InRed = true;

                if (InRed) GUI.DrawTexture(AmmoBox, HudAmmo2, ScaleMode.StretchToFill, true, 0);
                else GUI.DrawTexture(AmmoBox, HudAmmo, ScaleMode.StretchToFill, true, 0);

                Rect AmmoBox2 = new Rect(AmmoBox.xMin + 30, AmmoBox.yMin + 9, 100, 20);
                GUI.Label(AmmoBox2, "ammo");
                Rect WeaponLabelRect = new Rect(AmmoBox.xMin + 33, AmmoBox.yMin + 9 + 43, 100, 20);
                GUI.Label(WeaponLabelRect, WeaponName);

                GUI.skin = AmmoSkin2;
                Rect ammoText = new Rect(AmmoBox.xMin + 170 - 4 + 1, AmmoBox.yMin + 23, 35, 30);
                GUI.Label(ammoText, (ammo - TheOffset).ToString());

                // Ticks run leftward, 5 pixels apart, from x + 155, and at most 30 are drawn (i
                // from 0 to 29). With a 30-round clip the warning texture starts at 9 rounds
                // (30%), and the red team never gets it.
                for (int i = 0; i < (bulletsLeft - TheOffset); i++)
                {
                    if (i <= tempMaxLine)
                    {
                        Rect LineBox = new Rect(AmmoBox.xMin + 155 - (i * 5), AmmoBox.yMin + 28, 3, 18);
                        if (bulletsLeft - TheOffset <= (bulletsPerClip - TheOffset) * 0.3f &&
                            (bulletsLeft - TheOffset) <= tempMaxLine && InRed == false)
                            GUI.DrawTexture(LineBox, HudLine2, ScaleMode.StretchToFill, true, 0);
                        else
                            GUI.DrawTexture(LineBox, HudLine, ScaleMode.StretchToFill, true, 0);
                    }
                }

                // The label's x position depends on which secondary it names: grenades, flame,
                // hadou and the rest each get their own offset.
                if (sPlayer1RPG - TheOffset >= 1)
                {
                    GUI.skin = AmmoSkin;
                    Rect AmmoBox2Nade = new Rect(
                        UnityEngine.Screen.width - OffsetX - 165 + 5 + 5,
                        UnityEngine.Screen.height - OffsetY - 67 - 3 - 50 + 5,
                        160 - 6, 67 - 5);

                    if (InRed) GUI.DrawTexture(AmmoBox2Nade, HudNadeLeft_Red, ScaleMode.StretchToFill, true, 0);
                    else GUI.DrawTexture(AmmoBox2Nade, HudNadeLeft_Blue, ScaleMode.StretchToFill, true, 0);

                    Rect WeaponLabelRect2Nade = new Rect(0, 0, 0, 0);
                    if (sPlayer1RPG - TheOffset == 1)
                    {
                        WeaponLabelRect2Nade = new Rect(AmmoBox2Nade.xMin + 24 - 2, AmmoBox2Nade.yMin + 30 - 2 - 3, 100, 20);
                    }
                    else if (sTempSecWeapName.Contains("flame"))
                    {
                        WeaponLabelRect2Nade = new Rect(AmmoBox2Nade.xMin + 24 + 15 - 14 - 4, AmmoBox2Nade.yMin + 30 - 2 - 3, 100, 20);
                    }
                    else if (sTempSecWeapName.Contains("hadou"))
                    {
                        WeaponLabelRect2Nade = new Rect(AmmoBox2Nade.xMin + 24 + 15 - 14, AmmoBox2Nade.yMin + 30 - 2 - 3, 100, 20);
                    }
                    else
                    {
                        WeaponLabelRect2Nade = new Rect(AmmoBox2Nade.xMin + 24 + 15 - 4, AmmoBox2Nade.yMin + 30 - 2 - 3, 100, 20);
                    }
                    GUI.Label(WeaponLabelRect2Nade, sTempSecWeapName);

                    GUI.skin = AmmoSkin2;
                    // The usable count from fnCalcActualRPGBullets is shown as it is, with no
                    // offset to remove.
                    Rect ammoText2Nade = new Rect(AmmoBox2Nade.xMin + 124 - 19 - 4, AmmoBox2Nade.yMin + 22 - 3, 35, 30);
                    GUI.Label(ammoText2Nade, sPlayer1ActualRPGBullets.ToString());
                }
            }
        }
    }
    
    /// <summary>
    /// Derives the HUD name and usable count of the secondary from sPlayer1RPG, the character and
    /// the skin settings. Grenades use one unit each and the other secondaries two, matching what
    /// Nade, RPG() and the hadou routine subtract.
    /// </summary>
    public void fnCalcActualRPGBullets()
{
    if (sPlayer1RPG - TheOffset >= 1)
    {
        if (sPlayer1RPG - TheOffset == 1)
        {
            sTempSecWeapName = "nades";
        }
        else if (sPlayer1RPG - TheOffset == 2)
        {
            // Character 2, with custom skins allowed and iCustomSkins at 1 or more, turns
            // selection 2 into "hadou" and selection 3 into "flame"; fnUpdateHands uses the same
            // test to hide the RPG mesh.
            if (RuntimeServices.EqualityOperator(
                    RuntimeServices.InvokeBinaryOperator(
                            "op_Subtraction",
                            RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char"),
                            TheOffset),
                    2)
                && RuntimeServices.ToBool(
                        RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                && RuntimeServices.ToBool(
                        RuntimeServices.InvokeBinaryOperator(
                            "op_GreaterThanOrEqual",
                            RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                            1)))
            {
                sTempSecWeapName = "hadou";
            }
            else
            {
                sTempSecWeapName = "RPG";
            }
        }
        else if (sPlayer1RPG - TheOffset == 3)
        {
            if (RuntimeServices.EqualityOperator(
                    RuntimeServices.InvokeBinaryOperator(
                            "op_Subtraction",
                            RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char"),
                            TheOffset),
                    2)
                && RuntimeServices.ToBool(
                        RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                && RuntimeServices.ToBool(
                        RuntimeServices.InvokeBinaryOperator(
                            "op_GreaterThanOrEqual",
                            RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                            1)))
            {
                sTempSecWeapName = "flame";
            }
            else
            {
                sTempSecWeapName = "I.RPG";
            }
        }

        if (sPlayer1RPG - TheOffset == 1)
        {
            sPlayer1ActualRPGBullets = sPlayer1RPGBullets - TheOffset;
        }
        else if (sPlayer1RPG - TheOffset >= 2)
        {
            // Counts pairs by subtracting 2 from the field itself, so it depends on Update
            // rereading sPlayer1RPGBullets before each call. Example: 7 units above TheOffset give
            // 3 shots and leave the field at TheOffset + 1. The loop stops after 499 pairs.
            sPlayer1ActualRPGBullets = 0;
            if (sPlayer1RPGBullets - TheOffset >= 2)
            {
                for (int countUp = 1; countUp < 500; countUp++)
                {
                    if (sPlayer1RPGBullets - TheOffset >= 2)
                    {
                        sPlayer1ActualRPGBullets = sPlayer1ActualRPGBullets + 1;
                        sPlayer1RPGBullets = sPlayer1RPGBullets - 2;
                    }
                    else break;
                }
            }
        }
    }
}

/// <summary>
/// Delivers the chosen hit to the struck object entirely through SendMessage or SendMessageUpwards
/// with DontRequireReceiver: physics force, player damage with the shooter's details, plain damage,
/// then hit position and rotation. It reads hit, direction, TempLastCollider, bHitRagdoll and
/// iTHitDistanceTemp as FireOneShot left them, so it has to run right after that method.
/// </summary>
public void fnHitRay()
{
    fnGetWalkerScript();
    bSendUpwards = false;
    // For colliders with these prefixes, every message below goes upward to parent objects as
    // well, rather than only to the collider's own object.
    if (TempLastCollider.StartsWith("bone_dish") || TempLastCollider.StartsWith("trigger") || TempLastCollider.StartsWith("bn_fan_c"))
        bSendUpwards = true;

    // Force is sent as four messages: type 1, the force vector (force times direction), the
    // position, and ApplyForce last, after the values it uses. Colliders named player_ get no
    // force.
    if (hit.rigidbody && !(RuntimeServices.ToBool(TempLastCollider.Contains("player_"))))
    {
        if (bSendUpwards)
        {
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "SetForceType", 1, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "SetForceForce",
                RuntimeServices.InvokeBinaryOperator("op_Multiply", force, direction), SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "SetForcePos", hit.point, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "ApplyForce", SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        }
        else
        {
            UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "SetForceType", 1, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "SetForceForce",
                RuntimeServices.InvokeBinaryOperator("op_Multiply", force, direction), SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "SetForcePos", hit.point, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "ApplyForce", SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        }
    }

    // The shooter's name, team, health, weapon, burning and underdog values, all read from
    // sFPSWalker, go out before ApplyOwnerDamage. With spawn immunity the health sent is 777 plus
    // TheOffset instead of the shooter's real health.
    if (bHitRagdoll || RuntimeServices.ToBool(TempLastCollider.Contains("player_")))
    {
        if (ParentNetworkView.isMine)
        {
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByUniqueName",
                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Name2"),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByTeam",
                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Team"),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByName",
                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Name"),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));

            sPlayer1Health = Convert.ToSingle(
                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Health"));

            if (RuntimeServices.ToBool(
                RuntimeServices.GetProperty(sFPSWalkerScript, "bSpawnImmunity")))
            {
                UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByHealth", 777 + TheOffset,
                    SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }
            else
            {
                UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByHealth", sPlayer1Health,
                    SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }

            // Zoomed shots report the weapon as "scoped " plus WeaponName, for example "scoped
            // carbine".
            if (RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_GreaterThanOrEqual",
                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                        TheOffset),
                    1)))
            {
                UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByWeapon",
                    RuntimeServices.op_Addition("scoped ", WeaponName),
                    SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }
            else
            {
                UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByWeapon", WeaponName,
                    SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByOnFire",
                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1OnFire"),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "DamageByUnderdog",
                RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Underdog"),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "ApplyOwnerDamage", (float)(damage - TheOffset),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        }

        // Particles spawn when LocalSettings iParticles is 1 or more, or on the owner, only for
        // non-dedicated copies and hits between 0.5 and MaxVisibilityDistance away.
        if (RuntimeServices.ToBool(LocalSettingsScript) &&
            (RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_GreaterThanOrEqual",
                    RuntimeServices.GetProperty(LocalSettingsScript, "iParticles"),
                    1)) ||
            ParentNetworkView.isMine))
        {
            if (!bDedicated && ParticleRagdoll && iTHitDistanceTemp >= 0.5f
                && RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThanOrEqual",
                        iTHitDistanceTemp,
                        RuntimeServices.GetProperty(LocalSettingsScript, "MaxVisibilityDistance"))))
            {
                // With no main camera, the particle keeps the surface rotation left in
                // TempParticleRotation by the previous shot.
                if (UnityEngine.Camera.main)
                    TempParticleRotation = UnityEngine.Camera.main.transform.rotation;

                // Player and waist hits spawn at the exact hit point at 0.7 scale, other hits at
                // the struck object's origin; parenting makes the effect move with what was hit.
                if (TempLastCollider.Contains("player_") || TempLastCollider.Contains("waist"))
                {
                    clone_ragdoll_prefab = (Transform)Instantiate(ParticleRagdoll, hit.point, TempParticleRotation);
                    clone_ragdoll_prefab.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
                else
                {
                    clone_ragdoll_prefab = (Transform)Instantiate(ParticleRagdoll, hit.transform.position, TempParticleRotation);
                }
                clone_ragdoll_prefab.parent = hit.transform;
            }
        }
    }
    else if (!(RuntimeServices.ToBool(TempLastCollider.Contains("player_"))))
    {
        // Hits that are neither a ragdoll hit nor a player_ collider get a plain ApplyDamage with
        // the damage minus its offset.
        if (bSendUpwards)
        {
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "ApplyDamage", (float)(damage - TheOffset),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        }
        else
        {
            UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "ApplyDamage", (float)(damage - TheOffset),
                SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        }
    }

    // The rotation turns Vector3.up onto the surface normal. Only the owner sends
    // HitPositionOwner, and rotation goes out before position.
    TempParticlePosition = hit.point;
    TempParticleRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
    if (bSendUpwards)
    {
        if (ParentNetworkView.isMine)
            UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "HitPositionOwner", SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "HitRotation", TempParticleRotation, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(hit.collider, "SendMessageUpwards", new object[] { "HitPosition", TempParticlePosition, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
    }
    else
    {
        if (ParentNetworkView.isMine)
            UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "HitPositionOwner", SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "HitRotation", TempParticleRotation, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(hit.collider, "SendMessage", new object[] { "HitPosition", TempParticlePosition, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
    }
}

/// <summary>
/// Shows the flash mesh and light for 0.03–0.07 seconds and asks LateUpdate for a new random roll,
/// then hides them. After a further 0.12–0.28 seconds it hides the refract flash, if extra effects
/// are at 2 or more, no shot came in the last 0.1 seconds and no newer flash is showing.
/// </summary>
public IEnumerator QuickMuzzleFlash()
{
    if (iSinceQuickMuzzleFlash == 0)
    {
        // The gate stops overlapping calls from restarting a flash that is showing. It is cleared
        // before the second wait, so later shots can flash again.
        iSinceQuickMuzzleFlash = 1;
        if (LocalMuzzleFlashSkin) LocalMuzzleFlashSkin.enabled = true;
        if (muzzleFlashLight) muzzleFlashLight.enabled = true;
        bRandomRoateMuzzle = true;
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.03f, 0.07f));
        if (LocalMuzzleFlashSkin) LocalMuzzleFlashSkin.enabled = false;
        if (muzzleFlashLight) muzzleFlashLight.enabled = false;
        iSinceQuickMuzzleFlash = 0;
        yield return new WaitForSeconds(4 * UnityEngine.Random.Range(0.03f, 0.07f));
        if (LocalMuzzleFlashRefractSkin && RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_GreaterThanOrEqual",
                    RuntimeServices.GetProperty(LocalSettingsScript, "iExtraEffects"),
                    2))
            && iSinceFire >= 0.1f && iSinceQuickMuzzleFlash == 0)
            LocalMuzzleFlashRefractSkin.enabled = false;
    }
}

/// <summary>
/// Receiver for the named hand-off: it fires with the stored TheTempShotRotation and TheRandomRange
/// only when the name equals this transform's name, so other weapons that get the same message
/// ignore it.
/// </summary>
public void TheFireOneShot(string sTWeapName)
{
    if (!TheTransform) TheTransform = this.transform;
    if (sTWeapName == TheTransform.name)
        FireOneShot(TheTempShotRotation, TheRandomRange);
}

/// <summary>
/// Resolves one shot on every copy that receives it. It plays the fire sound, shows a muzzle flash,
/// casts two rays, applies the nearer hit, counts accuracy for the owner and spends one round,
/// starting Reload(2) once the clip is empty. Remote copies start the ray 2.5 units ahead of
/// BulletOrigin's parent.
/// </summary>
[RPC]
public void FireOneShot(Quaternion TempShotRotation, float RandomRange)
{
    FireShotPitch = RandomRange;
    InstantSound(snd_fire);
    BulletOrigin.localEulerAngles = new Vector3(0, 0, 0);
    if (ParentNetworkView.isMine)
    {
        StartCoroutine(QuickMuzzleFlash());
        BulletOrigin.localPosition = new Vector3(0, 0, 0);
    }
    else
    {
        PlayerWeaponTransform.SendMessage("MuzzleFlash", SendMessageOptions.DontRequireReceiver);
        BulletOrigin.localPosition = new Vector3(0, 0, 2.5f);
    }

    BulletOrigin.localRotation = TempShotRotation;
    direction = BulletOrigin.TransformDirection(Vector3.forward);

    iTHitDistanceTemp = 0;
    iTHitDistance1 = 0;
    sTHit1Name = string.Empty;
    // The first ray ignores layer 20 and the second sees only layer 20; a hit distance of 0 counts
    // as no hit in the comparison below.
    int layerMaskOld = 1 << 20;
    layerMaskOld = ~layerMaskOld;
    if (Physics.Raycast(BulletOrigin.position, (Vector3)direction, out hit, range, layerMaskOld))
    {
        if (hit.rigidbody || RuntimeServices.ToBool(hit.collider))
        {
            iTHitDistance1 = hit.distance;
            sTHit1Name = (string)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(hit.collider, "name"),
                typeof(string));
        }
    }

    iTHitDistance2 = 0;
    sTHit2Name = string.Empty;
    int layerMask = 1 << 20;
    if (Physics.Raycast(BulletOrigin.position, (Vector3)direction, out hit2, range, layerMask))
    {
        if (hit2.rigidbody || RuntimeServices.ToBool(hit2.collider))
        {
            iTHitDistance2 = hit2.distance;
            sTHit2Name = (string)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(hit2.collider, "name"),
                typeof(string));
            // When the layer-20 ray hits, a player_ hit on the first ray is dropped, so the
            // layer-20 hit wins whatever the distances.
            if (sTHit1Name.Contains("player_")) iTHitDistance1 = 0;
        }
    }

    // Compare distances
    bHitRagdoll = false;
    // Example: first ray at 12 and layer-20 ray at 8: hit becomes hit2, bHitRagdoll is set and 8
    // goes to iTHitDistanceTemp. A tie goes to the first ray.
    if (iTHitDistance1 > 0 && iTHitDistance2 > 0)
    {
        if (iTHitDistance2 < iTHitDistance1)
        {
            hit = hit2;
            TempLastCollider = (string)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
            bHitRagdoll = true;
            iTHitDistanceTemp = iTHitDistance2;
        }
        else if (iTHitDistance1 <= iTHitDistance2)
        {
            TempLastCollider = (string)RuntimeServices.Coerce(
                RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
            iTHitDistanceTemp = iTHitDistance1;
        }
    }
    else if (iTHitDistance2 > 0)
    {
        hit = hit2;
        TempLastCollider = (string)RuntimeServices.Coerce(
            RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
        bHitRagdoll = true;
        iTHitDistanceTemp = iTHitDistance2;
    }
    else if (iTHitDistance1 > 0)
    {
        TempLastCollider = (string)RuntimeServices.Coerce(
            RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
        iTHitDistanceTemp = iTHitDistance1;
        // With only the first ray counted, bHitRagdoll is still set if the layer-20 ray reported a
        // player_ collider at distance 0.
        if (sTHit2Name.Contains("player_")) bHitRagdoll = true;
    }

    if (hit.rigidbody || RuntimeServices.ToBool(hit.collider))
    {
        fnHitRay();
    }
    if (!RuntimeServices.ToBool(sFPSWalkerScript)) fnGetWalkerScript();
    // Accuracy scoring, used when bPointAtAllowAccuracy is on. The miss test runs first, so any
    // hit without a rigidbody, or on terrain, water or a name holding both "bn_" and "rock",
    // counts as a miss even when its name starts with player_. Only hits that pass that test and
    // are player_ or ragdoll hits count as hits.
    if (ParentNetworkView.isMine && RuntimeServices.ToBool(
            RuntimeServices.GetProperty(sFPSWalkerScript, "bScores")))
    {
        if (!hit.rigidbody || !RuntimeServices.ToBool(hit.collider) || TempLastCollider.ToLower().StartsWith("terrain") ||
            TempLastCollider.ToLower().StartsWith("water") ||
            (RuntimeServices.ToBool(TempLastCollider.ToLower().Contains("bn_")) &&
             RuntimeServices.ToBool(TempLastCollider.ToLower().Contains("rock"))))
        {
            if (RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bPointAtAllowAccuracy")))
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1MissScore",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1MissScore"), 1));
        }
        else if (RuntimeServices.ToBool(TempLastCollider.ToLower().StartsWith("player_")) || bHitRagdoll)
        {
            if (RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bPointAtAllowAccuracy")))
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1HitScore",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1HitScore"), 1));
        }
    }

    // ammo drops with every round, so it already includes the clip and Reload never subtracts from
    // it.
    bulletsLeft--;
    ammo--;
    m_LastFrameShot = UnityEngine.Time.frameCount;
    // Enables this component again so that Update and LateUpdate run.
    this.enabled = true;

    // As an RPC target, this also runs on remote copies, so they start their own reload.
    if (bulletsLeft - TheOffset <= 0)
    {
        if (RuntimeServices.ToBool(sFPSWalkerScript))
            RuntimeServices.SetProperty(sFPSWalkerScript, "iACAutoReloadCounter",
                RuntimeServices.InvokeBinaryOperator(
                    "op_Addition",
                    RuntimeServices.GetProperty(sFPSWalkerScript, "iACAutoReloadCounter"),
                    1));
        StartCoroutine(Reload(2));
    }
}

/// <summary>
/// Owner only: adds a pickup amount to ammo and caps the result at AmmoMax. The reload sound and
/// the walker's ammo box counter change only when ammo was below the cap. Example: ammo 100 and
/// AmmoMax 120 (both plus TheOffset) with 30 added give 120; the raw amount adds directly because
/// ammo already carries the offset.
/// </summary>
public void ApplyAddAmmo(int iTempAddAmmo)
{
    if (ParentNetworkView.isMine)
    {
        if (ammo < AmmoMax)
        {
            if (RuntimeServices.ToBool(sFPSWalkerScript) && RuntimeServices.ToBool(
                    RuntimeServices.GetProperty(sFPSWalkerScript, "bScores")))
                RuntimeServices.SetProperty(sFPSWalkerScript, "iACAmmoBoxCounter",
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetProperty(sFPSWalkerScript, "iACAmmoBoxCounter"), iTempAddAmmo));

            MainNode.BroadcastMessage("SoundAmmoReload", SendMessageOptions.DontRequireReceiver);
        }
        ammo += iTempAddAmmo;
        if (ammo > AmmoMax) ammo = AmmoMax;
    }
}

/// <summary>
/// The flag is set only during the broadcast, which runs synchronously, so it blocks only a nested
/// call made from a SoundAnnoyed handler.
/// </summary>
public void fnAnnoyedSound()
{
    if (iAnnoyedSoundState == 0)
    {
        iAnnoyedSoundState = 1;
        MainNode.BroadcastMessage("SoundAnnoyed", SendMessageOptions.DontRequireReceiver);
        iAnnoyedSoundState = 0;
    }
}

/// <summary>
/// Owner only: plays zoom_in for a zoom type of 1 or more and zoom_out otherwise, and is skipped in
/// state 2 unless the shot loop is running. Before zooming in it records which reflector is
/// visible. The zoom type is compared through the Boo runtime, so any boxed number works.
/// </summary>
public void ZoomAnim(object iTempZoomType)
{
    if (ParentNetworkView.isMine)
    {
        if (!(WeaponState - TheOffset == 2) || iFireState == 1)
        {
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", iTempZoomType, 1)))
            {
                if (Scope_Lense_Reflector_Low_Renderer.enabled)
                    iReflectorType = 1;
                else
                    iReflectorType = 2;
                if (TheAnimation)
                {
                    TheAnimation.Rewind("zoom_in");
                    TheAnimation.Play("zoom_in");
                }
            }
            else if (TheAnimation)
            {
                TheAnimation.Rewind("zoom_out");
                TheAnimation.Play("zoom_out");
            }
        }
    }
}

/// <summary>
/// Coroutine for the rocket secondary, with two branches. With a rocket loaded and at least 2
/// units, it fires in state 3, waits, plays sound 4, spends 2 units and sends fnFireRPG. Otherwise,
/// with at least 2 units, it reloads in state 2 for reloadRPGTime seconds. Both branches end in
/// state 0 with idle, and only state 2 blocks entry.
/// </summary>
public IEnumerator RPG()
{
    if (WeaponState - TheOffset != 2 && RuntimeServices.ToBool(LocalSettingsScript))
    {
        if (RPGInClip - TheOffset == 1 &&
            RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_GreaterThanOrEqual",
                    RuntimeServices.InvokeBinaryOperator(
                        "op_Subtraction",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                        TheOffset),
                    2)))
        {
            WeaponState = 3 + TheOffset;
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThanOrEqual",
                        RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                            TheOffset),
                        0))
                && TheAnimation)
            {
                TheAnimation.Rewind("fire_rpg");
                TheAnimation.Play("fire_rpg");
            }
            yield return new WaitForSeconds(RPGFireTime1);

            if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
            {
                RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 4);
                UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage", new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }
            else if (this.networkView)
            {
                this.networkView.RPC("RPCSound", RPCMode.All, 4);
            }
            RPGInClip = 0 + TheOffset;
            RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets",
                RuntimeServices.InvokeBinaryOperator(
                    "op_Subtraction",
                    RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                    2));
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThan",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                        TheOffset)))
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets", TheOffset);
            PlayerWeaponTransform.SendMessage("fnFireRPG", SendMessageOptions.DontRequireReceiver);
            // In the editor, or when the debug value minus TheOffset is 431 or more, the rocket is
            // loaded again at once if the walker's weapon value is 1 plus TheOffset.
            if (Application.isEditor ||
                RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_GreaterThanOrEqual",
                        RuntimeServices.InvokeBinaryOperator(
                            "op_Subtraction",
                            RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Debug"),
                            TheOffset),
                        431)))
            {
                if (RuntimeServices.EqualityOperator(
                        RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Weapon"),
                        1 + TheOffset))
                    RPGInClip = 1 + TheOffset;
            }
            yield return new WaitForSeconds(RPGFireTime2);
        }
        else if (RuntimeServices.ToBool(
                     RuntimeServices.InvokeBinaryOperator(
                         "op_GreaterThanOrEqual",
                         RuntimeServices.InvokeBinaryOperator(
                             "op_Subtraction",
                             RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                             TheOffset),
                         2)))
        {
            // Reloading turns zoom off by writing TheOffset to iZoomState. The rocket is marked
            // loaded before the wait, while state 2 holds off the other actions.
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_GreaterThanOrEqual",
                        RuntimeServices.InvokeBinaryOperator(
                            "op_Subtraction",
                            RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                            TheOffset),
                        1)))
                RuntimeServices.SetProperty(sFPSWalkerScript, "iZoomState", TheOffset);
            WeaponState = 2 + TheOffset;
            if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
            {
                RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 3);
                UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage", new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }
            else if (this.networkView)
            {
                this.networkView.RPC("RPCSound", RPCMode.All, 3);
            }
            RPGInClip = 1 + TheOffset;
            if (TheAnimation)
            {
                TheAnimation.Rewind("reload_rpg");
                TheAnimation.Play("reload_rpg");
            }
            yield return new WaitForSeconds((float)(reloadRPGTime - TheOffset));
        }
        WeaponState = 0 + TheOffset;
        fnIdleAnimation();
    }
}

/// <summary>
/// Coroutine that spends 2 secondary units. It holds state 2 for the whole action and turns zoom
/// off, then plays the custom-skin clip with its broadcast sound when skins allow, or the RPG clip
/// otherwise. After HadouFireTime1 it plays sound 6 or 4, subtracts 2 (floored at TheOffset) and
/// sends fnFireHadouken, then waits HadouFireTime2 before returning to state 0.
/// </summary>
public IEnumerator Hadouken()
{
    if (WeaponState - TheOffset != 2 && RuntimeServices.ToBool(LocalSettingsScript))
    {
        if (RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_GreaterThanOrEqual",
                    RuntimeServices.InvokeBinaryOperator(
                        "op_Subtraction",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                        TheOffset),
                    2)))
        {
            RPGInClip = 1 + TheOffset;
            WeaponState = 2 + TheOffset;
            RuntimeServices.SetProperty(sFPSWalkerScript, "iZoomState", TheOffset);
            if (TheAnimation)
            {
                if (RuntimeServices.ToBool(
                        RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                    && RuntimeServices.ToBool(
                        RuntimeServices.InvokeBinaryOperator(
                            "op_GreaterThanOrEqual",
                            RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                            1)))
                {
                    TheAnimation.Rewind("fire_hadouken");
                    TheAnimation.Play("fire_hadouken");
                    MainNode.BroadcastMessage("SoundHadouken", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    TheAnimation.Rewind("fire_rpg");
                    TheAnimation.Play("fire_rpg");
                }
            }
            yield return new WaitForSeconds(HadouFireTime1);

            if (RuntimeServices.ToBool(
                    RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"))
                && RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_GreaterThanOrEqual",
                        RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"),
                        1)))
            {
                if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
                {
                    RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 6);
                    UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage", new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
                }
                else if (this.networkView)
                {
                    this.networkView.RPC("RPCSound", RPCMode.All, 6);
                }
            }
            else
            {
                if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
                {
                    RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 4);
                    UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage", new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
                }
                else if (this.networkView)
                {
                    this.networkView.RPC("RPCSound", RPCMode.All, 4);
                }
            }
            RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets",
                RuntimeServices.InvokeBinaryOperator(
                    "op_Subtraction",
                    RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                    2));
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThan",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                        TheOffset)))
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets", TheOffset);
            PlayerWeaponTransform.SendMessage("fnFireHadouken", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(HadouFireTime2);
        }
        WeaponState = 0 + TheOffset;
        fnIdleAnimation();
    }
}

/// <summary>
/// Grenade throw: the same sequence as the hadou routine, but it needs only 1 unit and spends 1,
/// plays fire_nade with sound 5, and sends fnFireNade.
/// </summary>
public IEnumerator Nade()
{
    if (WeaponState - TheOffset != 2 && RuntimeServices.ToBool(LocalSettingsScript))
    {
        if (RuntimeServices.ToBool(
                RuntimeServices.InvokeBinaryOperator(
                    "op_GreaterThanOrEqual",
                    RuntimeServices.InvokeBinaryOperator(
                        "op_Subtraction",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                        TheOffset),
                    1)))
        {
            RPGInClip = 1 + TheOffset;
            WeaponState = 2 + TheOffset;
            RuntimeServices.SetProperty(sFPSWalkerScript, "iZoomState", TheOffset);
            if (TheAnimation)
            {
                TheAnimation.Rewind("fire_nade");
                TheAnimation.Play("fire_nade");
            }
            yield return new WaitForSeconds(NadeFireTime1);

            if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
            {
                RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 5);
                UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage", new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
            }
            else if (this.networkView)
            {
                this.networkView.RPC("RPCSound", RPCMode.All, 5);
            }
            RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets",
                RuntimeServices.InvokeBinaryOperator(
                    "op_Subtraction",
                    RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                    1));
            if (RuntimeServices.ToBool(
                    RuntimeServices.InvokeBinaryOperator(
                        "op_LessThan",
                        RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"),
                        TheOffset)))
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets", TheOffset);
            PlayerWeaponTransform.SendMessage("fnFireNade", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(NadeFireTime2);
        }
        WeaponState = 0 + TheOffset;
        fnIdleAnimation();
    }
}

/// <summary>
/// Coroutine for a reload; type 1 is fast and anything else is slow. When zoomed with spare ammo it
/// first sends fnZoom, and the reload goes ahead in this call only if the zoom state is back to 0
/// or less. The owner picks the time and clips and sends sound 1 or 2; after the wait every copy
/// fills the clip.
/// </summary>
public IEnumerator Reload(object TheReloadType)
{
    if (RuntimeServices.ToBool(sFPSWalkerScript))
        sPlayer1OnFire = Convert.ToInt32(RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1OnFire"));
    // A burning value above TheOffset forces the fast reload, whatever type was asked for.
    if (sPlayer1OnFire > TheOffset) TheReloadType = 1;

    if (ammo - TheOffset > 0 && WeaponState - TheOffset != 2 &&
        RuntimeServices.ToBool(
            RuntimeServices.InvokeBinaryOperator(
                "op_GreaterThanOrEqual",
                RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                    RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                    TheOffset),
                1)))
        MainNode.SendMessage("fnZoom");

    // Needs a clip that is not full, spare ammo, a state other than 2, and no zoom.
    if (bulletsLeft < bulletsPerClip && ammo - TheOffset > 0 && WeaponState - TheOffset != 2 &&
        RuntimeServices.ToBool(
            RuntimeServices.InvokeBinaryOperator(
                "op_LessThanOrEqual",
                RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                    RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"),
                    TheOffset),
                0)))
    {
        WeaponState = 2 + TheOffset;

        if (ParentNetworkView.isMine)
        {
            if (RuntimeServices.EqualityOperator(TheReloadType, 1))
            {
                TempReloadTime = (float)(reloadTime - TheOffset3);
                if (TheAnimation)
                {
                    TheAnimation.Rewind("reload_fast");
                    TheAnimation.Play("reload_fast");
                }
                if (Hands1000Anim)
                {
                    Hands1000Anim.Rewind("reload_fast");
                    Hands1000Anim.Play("reload_fast");
                }
                if (Hands500Anim)
                {
                    Hands500Anim.Rewind("reload_fast");
                    Hands500Anim.Play("reload_fast");
                }
            }
            else
            {
                // A slow time of 5 becomes 5.1 and 4 becomes 4.1; other values are used as they
                // come back from the float offset.
                if (reloadTime2 - TheOffset3 == 5)
                    TempReloadTime = 5.1f;
                else if (reloadTime2 - TheOffset3 == 4)
                    TempReloadTime = 4.1f;
                else TempReloadTime = (float)(reloadTime2 - TheOffset3);

                if (TheAnimation)
                {
                    TheAnimation.Rewind("reload_slow");
                    TheAnimation.Play("reload_slow");
                }
                if (Hands1000Anim)
                {
                    Hands1000Anim.Rewind("reload_slow");
                    Hands1000Anim.Play("reload_slow");
                }
                if (Hands500Anim)
                {
                    Hands500Anim.Rewind("reload_slow");
                    Hands500Anim.Play("reload_slow");
                }
                fnAnnoyedSound();
                RuntimeServices.SetProperty(sFPSWalkerScript, "Reload2Count", 6);
            }
            iSinceShotCount = TheOffset2;
            iShotCountState = TheOffset;
        }

        if (ParentNetworkView.isMine)
        {
            if (RuntimeServices.EqualityOperator(TheReloadType, 1))
            {
                if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
                {
                    RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 1);
                    UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage",
                        new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
                }
                else if (this.networkView)
                {
                    this.networkView.RPC("RPCSound", RPCMode.All, 1);
                }
            }
            else
            {
                if (bNewNetworkSend && RuntimeServices.ToBool(PlayerWeaponScript))
                {
                    RuntimeServices.SetProperty(PlayerWeaponScript, "TheSound", 2);
                    UnityRuntimeServices.Invoke(PlayerWeaponScript, "SendMessage",
                        new object[] { "fnTheSound", TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
                }
                else if (this.networkView)
                {
                    this.networkView.RPC("RPCSound", RPCMode.All, 2);
                }
            }
        }

        yield return new WaitForSeconds(TempReloadTime);
        WeaponState = 0 + TheOffset;
        // Example with a 30-round clip: 45 rounds in ammo fill the clip to 30, while 12 give a
        // clip of 12.
        if (!(ammo - TheOffset < bulletsPerClip - TheOffset))
            bulletsLeft = bulletsPerClip;
        else if (ammo - TheOffset > 0)
            bulletsLeft = ammo;
        fnIdleAnimation();
    }
}

/// <summary>
/// Clip count without the offset, for callers outside this class.
/// </summary>
public int GetBulletsLeft() => bulletsLeft - TheOffset;

/// <summary>
/// Plays a fire-type clip at FireShotPitch unless the instance is dedicated. The owner spawns
/// snd_fire_prefab as a child 0.2 units ahead and plays on its own AudioSource, so overlapping
/// shots each keep their sound, and enables DestroySelfAudioPrefab on it. Remote copies restart the
/// shared AudioFireSource and store its pitch for Update's time-scale scaling.
/// </summary>
public void InstantSound(AudioClip TempSound)
{
    if (!bDedicated)
    {
        if (ParentNetworkView.isMine)
        {
            clone_fire_prefab = (Transform)Instantiate(snd_fire_prefab, this.transform.position, this.transform.rotation);
            if (clone_fire_prefab)
            {
                clone_fire_prefab.parent = this.transform;
                clone_fire_prefab.transform.localPosition = new Vector3(0, 0, 0.2f);
                object tempFireSoundParent = clone_fire_prefab.GetComponent("AudioSource");
                if (RuntimeServices.ToBool(tempFireSoundParent))
                {
                    if (RuntimeServices.ToBool(LocalSettingsScript))
                        RuntimeServices.SetProperty(tempFireSoundParent, "velocityUpdateMode",
                            RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode"));

                    RuntimeServices.SetProperty(tempFireSoundParent, "enabled", true);
                    RuntimeServices.SetProperty(tempFireSoundParent, "clip", TempSound);
                    RuntimeServices.SetProperty(tempFireSoundParent, "pitch", FireShotPitch);
                    UnityRuntimeServices.Invoke(tempFireSoundParent, "Play", new object[0], typeof(MonoBehaviour));
                }
                object tempFireSoundComponent = clone_fire_prefab.GetComponent("DestroySelfAudioPrefab");
                if (RuntimeServices.ToBool(tempFireSoundComponent))
                {
                    RuntimeServices.SetProperty(tempFireSoundComponent, "enabled", true);
                }
            }
        }
        else
        {
            AudioFireSource.clip = TempSound;
            AudioFireSource.pitch = FireShotPitch;
            AudioFireSourcePitch = AudioFireSource.pitch;
            AudioFireSource.Play();
        }
    }
}

/// <summary>
/// Same flow as InstantSound for reload clips, using snd_reload_prefab and AudioReloadSource at
/// pitch 1.
/// </summary>
public void InstantSound2(AudioClip TempSound)
{
    if (!bDedicated)
    {
        if (ParentNetworkView.isMine)
        {
            clone_fire_prefab = (Transform)Instantiate(snd_reload_prefab, this.transform.position, this.transform.rotation);
            if (clone_fire_prefab)
            {
                clone_fire_prefab.parent = this.transform;
                clone_fire_prefab.transform.localPosition = new Vector3(0, 0, 0.2f);
                object tempReloadSoundParent = clone_fire_prefab.GetComponent("AudioSource");
                if (RuntimeServices.ToBool(tempReloadSoundParent))
                {
                    if (RuntimeServices.ToBool(LocalSettingsScript))
                        RuntimeServices.SetProperty(tempReloadSoundParent, "velocityUpdateMode",
                            RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode"));

                    RuntimeServices.SetProperty(tempReloadSoundParent, "enabled", true);
                    RuntimeServices.SetProperty(tempReloadSoundParent, "clip", TempSound);
                    RuntimeServices.SetProperty(tempReloadSoundParent, "pitch", 1);
                    UnityRuntimeServices.Invoke(tempReloadSoundParent, "Play", new object[0], typeof(MonoBehaviour));
                }
                object tempReloadSoundComponent = clone_fire_prefab.GetComponent("DestroySelfAudioPrefab");
                if (RuntimeServices.ToBool(tempReloadSoundComponent))
                {
                    RuntimeServices.SetProperty(tempReloadSoundComponent, "enabled", true);
                }
            }
        }
        else
        {
            AudioReloadSource.clip = TempSound;
            AudioReloadSource.pitch = 1;
            AudioReloadSourcePitch = AudioReloadSource.pitch;
            AudioReloadSource.Play();
        }
    }
}

/// <summary>
/// Receiver for the named hand-off, like TheFireOneShot, that plays the code stored in TheSound.
/// </summary>
public void fnTheSound(string tSWeapName)
{
    if (!TheTransform) TheTransform = this.transform;
    if (tSWeapName == TheTransform.name)
        RPCSound(TheSound);
}

/// <summary>
/// Codes 1 (fast reload), 2 (slow reload) and 3 (RPG reload) play through InstantSound2, and codes
/// 4 (RPG fire), 5 (grenade) and 6 (hadou) through InstantSound. An unknown code, or a known code
/// whose clip is unassigned, plays snd_reload2; for example, 4 with no snd_fire_rpg plays the slow
/// reload clip.
/// </summary>
[RPC]
public void RPCSound(int sTempSound1)
{
    if (sTempSound1 == 1 && snd_reload)
        InstantSound2(snd_reload);
    else if (sTempSound1 == 2 && snd_reload2)
        InstantSound2(snd_reload2);
    else if (sTempSound1 == 3 && snd_reload_rpg)
        InstantSound2(snd_reload_rpg);
    else if (sTempSound1 == 4 && snd_fire_rpg)
        InstantSound(snd_fire_rpg);
    else if (sTempSound1 == 5 && snd_nade_throw)
        InstantSound(snd_nade_throw);
    else if (sTempSound1 == 6 && snd_hadouken)
        InstantSound(snd_hadouken);
    else if (snd_reload2)
        InstantSound2(snd_reload2);
}

public void Main() { }
}
