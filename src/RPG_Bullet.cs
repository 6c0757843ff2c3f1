/*
 * Drives one rocket, grenade or hadouken projectile in a networked match, from launch through
 * explosion to cleanup. Start reads the shared settings and decides from the object's name whether
 * this copy is the local owner and which variant it is, then launches the rigidbody. The owner
 * streams position snapshots through the walker script and a NadeInfo message, and also reports
 * when the projectile should go off; other copies apply what RPCMBoth and RPCTimedDeath deliver.
 * TimedDeath freezes the body and calls fnExplode, which damages and pushes colliders in two
 * overlap passes. Update then plays the refraction and bubble waves and fades the sounds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RPG_Bullet : MonoBehaviour {
    /// <summary>
    /// Set in Start by matching the object name against the local player's name. Most networking,
    /// damage reporting and age gates run only when this is true.
    /// </summary>
    public bool bIAmOwner = false;

    /// <summary>
    /// Sent to damaged players as the DamageByWeapon text. Start may replace it with one of three
    /// variants chosen from the Hadouken and Flame flags.
    /// </summary>
    public string WeaponName = "rpg";

    /// <summary>
    /// When true, fnCameraLayerChange moves the explosion objects between FirstLayer and
    /// SecondLayer as the camera zooms.
    /// </summary>
    public bool AlterLayers = false;
    public bool NoParticles = false;

    /// <summary>
    /// Zero means a rocket and one or more means a grenade. Start adds TheOffset to it, and every
    /// later test subtracts TheOffset before comparing.
    /// </summary>
    public int Nade = 0;
    /// <summary>
    /// Becomes 1 in Start when the name marks a hadouken and the custom-skin and sound settings
    /// allow it. After that it is stored plus TheOffset.
    /// </summary>
    public int Hadouken = 0;
    /// <summary>
    /// Becomes 1 in Start for names starting with a flame prefix, then is stored plus TheOffset.
    /// Flame variants bypass the particle setting and the particle budget in fnExplode.
    /// </summary>
    private int Flame = 0;

    public bool RefractionWave = true;
    public bool BubbleWave = false;

    public bool ReportExplosionLocation = true;

    public Transform BulletModelNode;
    public GameObject BulletMesh;
    public GameObject ExplosionNode;
    public GameObject RPGTrail;

    public Transform HadoukenBlueNode;
    public GameObject HadoukenBlueTrail;
    public GameObject HadoukenBlueMesh;
    public GameObject HadoukenBlueParticleEmitterNode;
    public AudioSource HadoukenBlueAudioSource;
    public bool bFoundHadoukenBlueElipsoidEmitter = false;
    private ParticleEmitter HadoukenBlueSmokeParticleEmitter;

    public Transform HadoukenOrangeNode;
    public GameObject HadoukenOrangeTrail;
    public GameObject HadoukenOrangeMesh;
    public GameObject HadoukenOrangeParticleEmitterNode;
    public AudioSource HadoukenOrangeAudioSource;
    public bool bFoundHadoukenOrangeElipsoidEmitter = false;
    private ParticleEmitter HadoukenOrangeSmokeParticleEmitter;

    public Transform RefractWaveTransform;

    public Transform BubbleWaveTransform;
    private MeshRenderer BubbleWaveRenderer;
    public int BubbleWaveScale = 70;
    public int BubbleWaveSpeed = 1500;

    /// <summary>
    /// Seconds after launch before fnMaxDeath asks the owner's walker to detonate a projectile that
    /// is still flying.
    /// </summary>
    public float MaxLife = 20.0001f;
    /// <summary>
    /// Seconds TimedDeath waits after exploding before the owner reports the final NadeInfo of type
    /// 2.
    /// </summary>
    public float LifeAfterExplosion = 20.0001f;

    /// <summary>
    /// The refraction wave's scale grows by this much per second after the explosion. It is hidden
    /// once it reaches RefractScaleMax, so from 0.1 at 100 per second it lasts about 10 seconds.
    /// </summary>
    public int RefractScalePerSecond = 100;
    public int RefractScaleMax = 1000;

    public GameObject TrailRed_Node;
    public GameObject TrailBlue_Node;

    public GameObject ParticleEmitterNode;

    public AudioSource FireAudioSource;
    public AudioSource ExplosionAudioSource;

    public AudioSource NadeFallSound;

    /// <summary>
    /// 0 while flying and 1 once TimedDeath has run. Update plays the after-explosion effects only
    /// when it is 1, and fnMaxDeath and OnCollisionEnter act only while it is 0.
    /// </summary>
    public int iRPGBulletState = 0;
    /// <summary>
    /// Seconds since Start, capped at 10000 in Update. It is compared with MinAliveBeforeCollision
    /// and with the 30 second owner lifetime.
    /// </summary>
    public float iSinceCreated = 0.0001f;
    public bool bFoundElipsoidEmitter = false;

    public int ForcePerSecond = 50;
    /// <summary>
    /// Collisions and the max-life timeout are ignored until the projectile has existed this long,
    /// so it cannot trigger on whatever it touches at launch.
    /// </summary>
    public float MinAliveBeforeCollision = 0.1f;
    public float SecondExplosionDelay = 0.1f;
    /// <summary>
    /// fnExplode uses half this radius for objects whose names start with "bn_" and the full radius
    /// for everything else. Damage falls off linearly to zero at this distance.
    /// </summary>
    public float explosionRadius = 8;
    public float explosionPower = 50000;
    public float explosionDamage = 400;
    /// <summary>
    /// Passed as the upward modifier of every explosion force, both through the SetForceUpwards
    /// message and in AddExplosionForce.
    /// </summary>
    public int UpwardExplosionForce = 3;

    public GameObject ExplosionObject1;
    public GameObject ExplosionObject2;
    public GameObject ExplosionObject3;
    public GameObject ExplosionObject4;
    public GameObject ExplosionObject5;

    /// <summary>
    /// Layer for the explosion objects at normal field of view. SecondLayer is used when zoomed,
    /// see fnCameraLayerChange.
    /// </summary>
    public int FirstLayer = 17;
    public int SecondLayer = 9;

    private float RefractWaveInitialLayerTime = 0.3f;
    /// <summary>
    /// While the refraction wave's scale is at or below this value, ExplosionObject4 is held on
    /// layer 16 instead of 17.
    /// </summary>
    public int RefractWaveInitialLayerScale = 900;

    public Material BubbleMaterial1;
    public Material BubbleMaterial2;
    public Material BubbleMaterial3;
    public Material BubbleMaterial4;
    public Material BubbleMaterial5;
    public Material BubbleMaterial6;
    public Material BubbleMaterial7;
    public Material BubbleMaterial8;
    public Material BubbleMaterial9;
    public Material BubbleMaterial10;

    /// <summary>
    /// Frames per second of the bubble material sequence. At 40 the counter reaches 18, which ends
    /// the bubble, in 0.45 seconds.
    /// </summary>
    public float BubbleAnimationSpeed = 40.0001f;

    public Transform ParticleFirePrefab;

    /// <summary>
    /// Added to Nade, Hadouken, Flame and the team numbers wherever they are stored. Comparisons
    /// subtract it again, so for example "Hadouken - TheOffset == 1" means the hadouken variant.
    /// sPlayer1Team starts equal to this value, which fnNadeWarning treats as "no team yet".
    /// </summary>
    private int TheOffset = 4310431;

    private float TheOffset2 = 4310431.0001f;
    private float TheOffset3 = 4310431.0001f;

    /// <summary>
    /// Set to 1 while TimedDeath runs. This keeps a second RPCTimedDeath from exploding the
    /// projectile again during LifeAfterExplosion.
    /// </summary>
    private int ifnTimedDeathState = 0;
    private ParticleEmitter SmokeParticleEmitter;
    private GameObject LocalSettings;
    private LocalSettings LocalSettingsScript;
    private sFPSWalker sFPSWalkerScript;
    private Transform MainNode;
    private string sPlayer1Name = "player";
    private string sPlayer1Name2 = string.Empty;
    private int sPlayer1Team = 4310431;

    private int iParticles = 2;
    private CapsuleCollider TheCollider;
    private GameObject TheGameObject;
    /// <summary>
    /// Set to 1 while fnMaxDeath is waiting, so only one timeout is pending at a time.
    /// </summary>
    private int ifnMaxDeathState = 0;
    /// <summary>
    /// Set to 1 by NetDestroy. TimedDeath then skips its final report, and NetDestroy does not run
    /// twice.
    /// </summary>
    private int iRPCNetDestroyState = 0;

    private Camera TheCamera;

    private int iLastLayer = 0;
    private bool bChangeLayer = false;

    /// <summary>
    /// Throttles fnNadeWarning, which Update starts every frame for grenades, to one update of the
    /// walker per 0.1 seconds.
    /// </summary>
    private int ifnNadeWarningState = 0;

    private bool bShowRefraction = false;
    private float iBubbleWaveAnimation = 0.0001f;

    /// <summary>
    /// Seconds since the last RPCMBoth or UpdateTeam packet. A copy that is not the owner destroys
    /// itself once this reaches 30.
    /// </summary>
    private float iSinceGotPacket = 0.0001f;

    private Transform clone_fire_prefab;
    private string TempLastCollider;
    private int iTempTotAttachedParticlesCount = 0;
    /// <summary>
    /// Kept at 0 by fnExplode, so fire is attached only to a collider whose first child's name does
    /// not contain "particle".
    /// </summary>
    private int iTempTotAttachedParticlesCountMax = 0;
    private float sPlayer1Health = 0;
    private int iTempPlayerTeam = 4310431;

    /// <summary>
    /// Cap on TotalActiveParticles, a count shared through LocalSettings. fnExplode copies it from
    /// the settings and halves it when the frame rate is 10 or lower.
    /// </summary>
    private int MaxTotalActiveParticles = 50;

    private Vector3 explosionPosition = new Vector3(0, 0, 0);
    private Vector3 closestPoint;
    private float distance;
    private float hitPoints;
    private Collider[] colliders;
    private Collider hit;
    private int j;
    private bool bExploded = false;
    private int iPalmLeafCount = 0;
    /// <summary>
    /// Limit on palm-leaf colliders per explosion. The counter is incremented before the check, so
    /// the 10th and every later leaf are skipped and at most 9 are pushed.
    /// </summary>
    private int iPalmLeafCountMax = 10;
    private bool bProcessBN = true;

    /// <summary>
    /// Set to 1 while ManualPositionUpdate waits out its send interval. FixedUpdate starts the
    /// coroutine every physics step, but only one runs at a time.
    /// </summary>
    private int iManualPositionUpdateState = 0;
    private Vector3 iMLastPosition;
    private Quaternion iMLastRotation;
    private Vector3 iMVelocity;
    private Vector3 iMAngularVelocity;
    /// <summary>
    /// Kind of change found by ManualPositionUpdate: 1 for position or rotation, 2 for velocity
    /// only, 3 for both, 0 for none.
    /// </summary>
    private int iMChangeRequired = 0;

    private float iMCameraRotation = 0.0001f;

    private Transform TheTransform;
    private Rigidbody TheRigidBody;

    private int iFPS = 60;
    private int iFPSTemp = 60;
    private float TheSendrate = 0.0001f;

    //get Local Settings Prefab and script
    public void GetLocalSettings()
    {
        // Looked up by object name only while the reference is still empty, so repeated calls cost
        // nothing after the first success.
        if (LocalSettings == null)
            LocalSettings = GameObject.Find("_Local_Settings");
        if (LocalSettings && LocalSettingsScript == null)
            LocalSettingsScript = (LocalSettings)LocalSettings.GetComponent("LocalSettings");
    }

    //get walker script
    public void fnGetWalkerScript()
    {
        // Get FPSWalkerScript
        if (sFPSWalkerScript == null && LocalSettingsScript)
        {
            // MainNode is copied even when it has no sFPSWalker. NadeInfo messages are sent to it
            // while walker fields are written separately.
            if (LocalSettingsScript.MainNode)
                sFPSWalkerScript = (sFPSWalker)LocalSettingsScript.MainNode.gameObject.GetComponent("sFPSWalker");
            MainNode = LocalSettingsScript.MainNode;
        }
    }

    public void Start()
    {
        // Starts just above zero, like the other float timers here.
        iSinceCreated = 0.0001f;

        GetLocalSettings();
        fnGetWalkerScript();

        TheGameObject = gameObject;

        if (TrailRed_Node)
            TrailRed_Node.active = false;
        if (TrailBlue_Node)
            TrailBlue_Node.active = false;

        if (!TheRigidBody)
            TheRigidBody = (Rigidbody)GetComponent(typeof(Rigidbody));
        if (!TheCollider)
            TheCollider = (CapsuleCollider)GetComponent(typeof(CapsuleCollider));
        if (!TheTransform)
            TheTransform = transform;

        // Ownership is decided by name. A projectile whose name contains the local player's second
        // name is treated as fired by this client.
        sPlayer1Name2 = LocalSettingsScript.sPlayer1Name2;

        if (TheTransform.name.Contains(sPlayer1Name2))
            bIAmOwner = true;
        else
        {
            bIAmOwner = false;
            // A remote projectile seen within 15 seconds of joining gets its age set to the cap,
            // so every age gate that reads iSinceCreated is already passed.
            if (LocalSettingsScript && LocalSettingsScript.iSinceJoinedGame <= 15)
                iSinceCreated = 10000;
        }

        // From here on Nade, Hadouken and Flame hold their value plus TheOffset.
        Nade += TheOffset;
        if (TheGameObject.name.StartsWith("rpg_bullet_hadouken_"))
            Hadouken = 1;

        // Any one of these settings being off turns a hadouken back into a plain rocket, though a
        // flame name still sets Flame below.
        if (LocalSettingsScript.bCustomSkinsAllowed == false
        || LocalSettingsScript.iCustomSkins <= 0
        || LocalSettingsScript.bSFX == false
        )
            Hadouken = 0;

        if (TheGameObject.name.StartsWith("rpg_bullet_hadouken_flame") || TheGameObject.name.StartsWith("rpg_bullet_flame"))
            Flame = 1;

        Hadouken += TheOffset;
        Flame += TheOffset;

        if (LocalSettingsScript)
            iParticles = LocalSettingsScript.iParticles;

        ifnTimedDeathState = 0;

        if (RefractWaveTransform)
            RefractWaveTransform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        //take control of rigidbody
        if (Nade - TheOffset <= 0)
        {
            // A rocket gets a direct forward velocity of ForcePerSecond, so 50 units per second by
            // default. A grenade is pushed with a relative force instead.
            TheRigidBody.velocity = transform.TransformDirection(new Vector3(0, 0, ForcePerSecond));

            if (!bIAmOwner)
            {
                // A remote rocket's capsule is shrunk to a tenth of its radius and height.
                TheCollider.radius = TheCollider.radius / 10;
                TheCollider.height = TheCollider.height / 10;
            }
        }
        else
        {
            TheRigidBody.AddRelativeForce(Vector3.forward * ForcePerSecond);
        }

        // Only the owner runs the max-life timeout, because only the owner reports detonation.
        if (bIAmOwner)
            StartCoroutine(fnMaxDeath(MaxLife));

        iRPGBulletState = 0;

        // Each of the three blocks caches an ellipsoid emitter so TimedDeath can stop its smoke.
        // Each also hides the explosion until detonation.
        if (ExplosionNode && ParticleEmitterNode)
        {
            SmokeParticleEmitter = (ParticleEmitter)ParticleEmitterNode.GetComponent("EllipsoidParticleEmitter");
            if (SmokeParticleEmitter)
                bFoundElipsoidEmitter = true;

            ExplosionNode.SetActiveRecursively(false);
        }

        if (ExplosionNode && HadoukenBlueParticleEmitterNode)
        {
            HadoukenBlueSmokeParticleEmitter = (ParticleEmitter)HadoukenBlueParticleEmitterNode.GetComponent("EllipsoidParticleEmitter");
            if (HadoukenBlueSmokeParticleEmitter)
                bFoundHadoukenBlueElipsoidEmitter = true;

            ExplosionNode.SetActiveRecursively(false);
        }

        if (ExplosionNode && HadoukenOrangeParticleEmitterNode)
        {
            HadoukenOrangeSmokeParticleEmitter = (ParticleEmitter)HadoukenOrangeParticleEmitterNode.GetComponent("EllipsoidParticleEmitter");
            if (HadoukenOrangeSmokeParticleEmitter)
                bFoundHadoukenOrangeElipsoidEmitter = true;

            ExplosionNode.SetActiveRecursively(false);
        }

        TheRigidBody.isKinematic = false;

        // A random pitch between 0.7 and 1.3 keeps repeated shots from sounding identical.
        if (FireAudioSource)
            FireAudioSource.pitch = Random.Range(0.7f, 1.3f);
        if (HadoukenBlueAudioSource)
            HadoukenBlueAudioSource.pitch = Random.Range(0.7f, 1.3f);
        if (HadoukenOrangeAudioSource)
            HadoukenOrangeAudioSource.pitch = Random.Range(0.7f, 1.3f);

        //clear it
        if (!RefractionWave && RefractWaveTransform)
            RefractWaveTransform.gameObject.active = false;

        // If the bubble wave is enabled its renderer is cached, because Update swaps that
        // renderer's material every frame of the bubble animation.
        if (!BubbleWave && BubbleWaveTransform)
            BubbleWaveTransform.gameObject.active = false;
        else if (BubbleWaveTransform)
            BubbleWaveRenderer = (MeshRenderer)BubbleWaveTransform.gameObject.GetComponent(typeof(MeshRenderer));

        if (BubbleWaveTransform)
            BubbleWaveTransform.localScale = new Vector3(BubbleWaveScale, BubbleWaveScale, BubbleWaveScale);

        // The owner snapshots its name and team here. fnNadeWarning and every NadeInfo report use
        // sPlayer1Team, and position streaming starts at once.
        if (bIAmOwner && LocalSettingsScript)
        {
            sPlayer1Name = LocalSettingsScript.sPlayer1Name;
            sPlayer1Name2 = LocalSettingsScript.sPlayer1Name2;
            sPlayer1Team = LocalSettingsScript.sPlayer1Team;

            StartCoroutine(ManualPositionUpdate());
        }

        // Model visibility is chosen only for rockets, and only when both the rocket model and the
        // blue hadouken node are assigned. Otherwise the prefab's own active state stays.
        if (Nade - TheOffset == 0)
        {
            if (BulletModelNode && HadoukenBlueNode)
                if (Hadouken - TheOffset == 0)
                {
                    BulletModelNode.gameObject.SetActiveRecursively(true);

                    if (HadoukenBlueNode)
                        HadoukenBlueNode.gameObject.SetActiveRecursively(false);
                    if (HadoukenOrangeNode)
                        HadoukenOrangeNode.gameObject.SetActiveRecursively(false);
                }
                else if (Hadouken - TheOffset == 1)
                {
                    BulletModelNode.gameObject.SetActiveRecursively(false);
                    // Flame plus hadouken shows the orange node and names the weapon
                    // "flame-hadouken". A plain hadouken shows the blue node.
                    if (Flame == 1 + TheOffset)
                    {
                        WeaponName = "flame-hadouken";
                        if (HadoukenOrangeNode)
                            HadoukenOrangeNode.gameObject.SetActiveRecursively(true);
                        if (HadoukenBlueNode)
                            HadoukenBlueNode.gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        WeaponName = "hadouken";
                        if (HadoukenOrangeNode)
                            HadoukenOrangeNode.gameObject.SetActiveRecursively(false);
                        if (HadoukenBlueNode)
                            HadoukenBlueNode.gameObject.SetActiveRecursively(true);
                    }
                }
        }

        // A flame rocket that is not a hadouken keeps the rocket model but reports
        // "incendiary-rpg".
        if (WeaponName == "rpg" && Flame == 1 + TheOffset)
            WeaponName = "incendiary-rpg";
    }

    /// <summary>
    /// Waits iMaxDeath seconds (the caller passes MaxLife). If the projectile is still flying and
    /// past MinAliveBeforeCollision, it freezes the body and reports it to the walker with NadeInfo
    /// type 1. The explosion itself is not started here.
    /// </summary>
    public IEnumerator fnMaxDeath(object iMaxDeath)
    {
        if (bIAmOwner && ifnMaxDeathState == 0)
        {
            ifnMaxDeathState = 1;
            yield return new WaitForSeconds((float)iMaxDeath);
            ifnMaxDeathState = 0;

            if (iRPGBulletState == 0 && iSinceCreated >= MinAliveBeforeCollision)
            {
                // Freezing before reporting means the reported velocity is the last one the body
                // had, and the projectile stops moving while the detonation request travels.
                TheRigidBody.isKinematic = true;

                if (sFPSWalkerScript)
                {
                    sFPSWalkerScript.vTNadeName = TheTransform.name;
                    sFPSWalkerScript.vTNadePos = TheTransform.position;
                    sFPSWalkerScript.vTNadeRot = TheTransform.rotation;
                    sFPSWalkerScript.vTNadeVel = TheRigidBody.velocity;
                    sFPSWalkerScript.vTNadeAngVel = TheRigidBody.angularVelocity;
                    sFPSWalkerScript.vTNadesPlayer1Team = sPlayer1Team;
                    sFPSWalkerScript.iNadeInfoType = 1;

                    MainNode.SendMessage("NadeInfo", TheTransform.name, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Remote copies first snap to the owner's final position, rotation and motion so that every
    /// client explodes in the same place. The owner's copy just explodes.
    /// </summary>
    public void RPCTimedDeath(Vector3 tMPosition, Quaternion tMRotation, Vector3 tMVelocity, Vector3 tMAngularVelocity)
    {
        if (!bIAmOwner)
        {

            if (!TheRigidBody)
                TheRigidBody = (Rigidbody)GetComponent(typeof(Rigidbody));
            if (!TheTransform)
                TheTransform = transform;

            TheTransform.position = tMPosition;
            TheTransform.rotation = tMRotation;

            // Velocity is written only to a body that is not kinematic.
            if (!TheRigidBody.isKinematic)
            {
                TheRigidBody.velocity = tMVelocity;
                TheRigidBody.angularVelocity = tMAngularVelocity;
            }
        }

        StartCoroutine(TimedDeath());
    }

    /// <summary>
    /// Runs the explosion once: stops the smoke and hides the projectile mesh and trail. It then
    /// shows ExplosionNode, freezes the body, sets iRPGBulletState to 1 and calls fnExplode. After
    /// LifeAfterExplosion seconds the owner sends NadeInfo type 2, unless NetDestroy has already
    /// run.
    /// </summary>
    public IEnumerator TimedDeath()
    {
        if (ifnTimedDeathState == 0)
        {
            ifnTimedDeathState = 1;

            // Publishes this transform as the latest explosion position in the shared settings,
            // unless ReportExplosionLocation is turned off.
            if (LocalSettingsScript && ReportExplosionLocation)
                LocalSettingsScript.ExplosionTransform = transform;

            if (SmokeParticleEmitter)
                SmokeParticleEmitter.emit = false;
            if (HadoukenBlueSmokeParticleEmitter)
                HadoukenBlueSmokeParticleEmitter.emit = false;
            if (HadoukenOrangeSmokeParticleEmitter)
                HadoukenOrangeSmokeParticleEmitter.emit = false;

            if (ExplosionAudioSource)
                ExplosionAudioSource.pitch = Random.Range(0.7f, 1.3f);

            // Rockets hide the rocket mesh. Hadoukens hide both the blue and the orange mesh and
            // trail, since only one of them was shown.
            if (Hadouken - TheOffset == 0)
            {
                BulletMesh.active = false;
                if (RPGTrail)
                    RPGTrail.active = false;
            }
            else if (Hadouken - TheOffset == 1)
            {
                HadoukenBlueMesh.active = false;
                HadoukenBlueTrail.active = false;
                HadoukenOrangeMesh.active = false;
                HadoukenOrangeTrail.active = false;

                if (RPGTrail)
                    RPGTrail.active = false;
            }

            if (ExplosionNode)
                ExplosionNode.SetActiveRecursively(true);

            // Freezing here keeps fnExplode's overlap tests centred where the projectile went off.
            // Update keeps the body kinematic from now on.
            TheRigidBody.isKinematic = true;

            iRPGBulletState = 1;

            fnExplode();

            yield return new WaitForSeconds(LifeAfterExplosion);
            ifnTimedDeathState = 0;

            if (bIAmOwner && iRPCNetDestroyState == 0)
            {
                sFPSWalkerScript.vTNadeName = TheTransform.name;
                sFPSWalkerScript.vTNadePos = TheTransform.position;
                sFPSWalkerScript.vTNadeRot = TheTransform.rotation;
                sFPSWalkerScript.vTNadeVel = TheRigidBody.velocity;
                sFPSWalkerScript.vTNadeAngVel = TheRigidBody.angularVelocity;
                sFPSWalkerScript.vTNadesPlayer1Team = sPlayer1Team;
                sFPSWalkerScript.iNadeInfoType = 2;

                MainNode.SendMessage("NadeInfo", TheTransform.name, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Destroys every child object, such as the model, the effects and any attached nodes. Destroy
    /// takes effect at the end of the frame, so childCount does not change while the loop runs.
    /// </summary>
    public void fnKillChildren()
    {
        int i;
        if (TheTransform.childCount >= 1)
        {
            for (i = 0; i < TheTransform.childCount; i++)
            {
                if (TheTransform.GetChild(i))
                    Destroy(TheTransform.GetChild(i).gameObject);
            }
        }
    }

    public void RPCNetDestroy()
    {
        NetDestroy();
    }

    /// <summary>
    /// Silences the projectile by destroying its audio sources and children while leaving the root
    /// object, which Update later removes after 30 seconds. The state flag keeps later calls from
    /// doing anything.
    /// </summary>
    public void NetDestroy()
    {
        if (iRPCNetDestroyState == 0)
        {
            iRPCNetDestroyState = 1;

            if (ExplosionAudioSource)
                Destroy(ExplosionAudioSource);
            if (HadoukenBlueAudioSource)
                Destroy(HadoukenBlueAudioSource);
            if (HadoukenOrangeAudioSource)
                Destroy(HadoukenOrangeAudioSource);
            if (FireAudioSource)
                Destroy(FireAudioSource);

            fnKillChildren();

            fnKillChildren();
        }
    }

    /// <summary>
    /// Any contact plays the owner's fall sound once the projectile is old enough and not yet
    /// frozen. This lets a bouncing grenade make noise on each bounce.
    /// </summary>
    public void OnCollisionEnter(Collision TheCollision)
    {
        if (bIAmOwner && NadeFallSound && iSinceCreated >= MinAliveBeforeCollision && !rigidbody.isKinematic)
        {
            NadeFallSound.pitch = Random.Range(0.7f, 1.3f);
            NadeFallSound.Play();
        }

        // Only an owner's rocket reacts, and only when it hits something with a rigidbody while
        // still flying and past the minimum age. It freezes and sends NadeInfo type 1 instead of
        // exploding locally.
        if (bIAmOwner && Nade - TheOffset <= 0 && TheCollision.rigidbody && iRPGBulletState == 0 && iSinceCreated >= MinAliveBeforeCollision)
        {
            TheRigidBody.isKinematic = true;

            sFPSWalkerScript.vTNadeName = TheTransform.name;
            sFPSWalkerScript.vTNadePos = TheTransform.position;
            sFPSWalkerScript.vTNadeRot = TheTransform.rotation;
            sFPSWalkerScript.vTNadeVel = TheRigidBody.velocity;
            sFPSWalkerScript.vTNadeAngVel = TheRigidBody.angularVelocity;
            sFPSWalkerScript.vTNadesPlayer1Team = sPlayer1Team;
            sFPSWalkerScript.iNadeInfoType = 1;

            MainNode.SendMessage("NadeInfo", TheTransform.name, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Chooses a layer from the main camera's field of view and applies it to the explosion objects
    /// only when it changes. Zoomed in at 30 or less gives SecondLayer, above 40 gives FirstLayer,
    /// and anything in between keeps the last choice.
    /// </summary>
    public void fnCameraLayerChange()
    {
        if (AlterLayers)
        {
            if (!TheCamera)
                if (Camera.main)
                    TheCamera = Camera.main;

            if (TheCamera)
                if (TheCamera.fieldOfView <= 30 && iLastLayer != SecondLayer)
                {
                    iLastLayer = SecondLayer;
                    bChangeLayer = true;
                }
                else if (TheCamera.fieldOfView > 40 && iLastLayer != FirstLayer)
                {
                    iLastLayer = FirstLayer;
                    bChangeLayer = true;
                }

            if (bChangeLayer)
            {
                bChangeLayer = false;

                if (ExplosionObject1)
                    ExplosionObject1.layer = iLastLayer;
                if (ExplosionObject2)
                    ExplosionObject2.layer = iLastLayer;
                if (ExplosionObject3)
                    ExplosionObject3.layer = iLastLayer;
                // When the choice is layer 9, ExplosionObject4 goes to layer 16 instead, so the
                // refraction object stays on its own layer.
                if (ExplosionObject4)
                    if (iLastLayer == 9)
                        ExplosionObject4.layer = 16;
                    else
                        ExplosionObject4.layer = iLastLayer;
                if (ExplosionObject5)
                    ExplosionObject5.layer = iLastLayer;
            }
        }
    }

    /// <summary>
    /// While a grenade is live and has a team, it writes its team and transform into the walker so
    /// the walker can warn about it. The 0.1 second wait limits this to ten writes per second, even
    /// though Update starts the coroutine every frame.
    /// </summary>
    public IEnumerator fnNadeWarning()
    {
        if (!bExploded && sPlayer1Team != TheOffset && ifnNadeWarningState == 0)
        {
            ifnNadeWarningState = 1;

            if (sFPSWalkerScript)
            {
                sFPSWalkerScript.TheNadeTeam = sPlayer1Team;
                sFPSWalkerScript.TheNadeTransform = TheTransform;
            }
            yield return new WaitForSeconds(0.1f);

            ifnNadeWarningState = 0;
        }
    }

    public void Update()
    {
        int i;
        float tempNum;
        Vector3 tempVec;
        // A rocket model placed off-centre moves back toward zero by 1 unit per second on each
        // axis and is clamped at zero. With x at 0.3 it reaches 0 after 0.3 seconds.
        if (Hadouken - TheOffset == 0)
        {
            if (BulletModelNode)
            {
                if (BulletModelNode.localPosition.x > 0)
                {
                    tempNum = BulletModelNode.localPosition.x - (1 * Time.deltaTime);
                    tempVec = BulletModelNode.localPosition;
                    tempVec.x = tempNum;
                    BulletModelNode.localPosition = tempVec;
                    if (BulletModelNode.localPosition.x < 0)
                    {
                        i = 0;
                        tempVec = BulletModelNode.localPosition;
                        tempVec.x = i;
                        BulletModelNode.localPosition = tempVec;
                    }
                }

                if (BulletModelNode.localPosition.y < 0)
                {
                    tempNum = BulletModelNode.localPosition.y + (1 * Time.deltaTime);
                    tempVec = BulletModelNode.localPosition;
                    tempVec.y = tempNum;
                    BulletModelNode.localPosition = tempVec;
                    if (BulletModelNode.localPosition.y > 0)
                    {
                        i = 0;
                        tempVec = BulletModelNode.localPosition;
                        tempVec.y = i;
                        BulletModelNode.localPosition = tempVec;
                    }
                }
            }
        }
        else if (Hadouken - TheOffset == 1)
        {
            // Hadouken nodes are pinned to x and y of zero every frame and keep only their local
            // z.
            if (HadoukenBlueNode)
            {
                i = 0;
                tempVec = HadoukenBlueNode.localPosition;
                tempVec.x = i;
                HadoukenBlueNode.localPosition = tempVec;
                i = 0;
                tempVec = HadoukenBlueNode.localPosition;
                tempVec.y = i;
                HadoukenBlueNode.localPosition = tempVec;
            }
            if (HadoukenOrangeNode)
            {
                i = 0;
                tempVec = HadoukenOrangeNode.localPosition;
                tempVec.x = i;
                HadoukenOrangeNode.localPosition = tempVec;
                i = 0;
                tempVec = HadoukenOrangeNode.localPosition;
                tempVec.y = i;
                HadoukenOrangeNode.localPosition = tempVec;
            }
        }

        iSinceCreated += 1 * Time.deltaTime;
        iSinceGotPacket += 1 * Time.deltaTime;

        // A remote copy dies after 30 seconds without a packet, because UpdateTeam resets
        // iSinceGotPacket. The owner's copy dies 30 seconds after launch. Audio sources are
        // destroyed first, before the object.
        if (bIAmOwner == false)
        {
            if (iSinceGotPacket >= 30 * 1)
            {
                if (ExplosionAudioSource)
                    Destroy(ExplosionAudioSource);
                if (HadoukenBlueAudioSource)
                    Destroy(HadoukenBlueAudioSource);
                if (HadoukenOrangeAudioSource)
                    Destroy(HadoukenOrangeAudioSource);
                if (FireAudioSource)
                    Destroy(FireAudioSource);

                Destroy(gameObject);
            }
        }
        else
        {
            if (iSinceCreated >= 30 * 1)
            {
                if (ExplosionAudioSource)
                    Destroy(ExplosionAudioSource);
                if (HadoukenBlueAudioSource)
                    Destroy(HadoukenBlueAudioSource);
                if (HadoukenOrangeAudioSource)
                    Destroy(HadoukenOrangeAudioSource);
                if (FireAudioSource)
                    Destroy(FireAudioSource);

                Destroy(gameObject);
            }
        }
        // The cap keeps the age from growing without limit. 10000 is also the value Start uses to
        // skip the age gates.
        if (iSinceCreated > 10000)
            iSinceCreated = 10000;


        // Everything after this branch is the after-explosion effects, which run only once
        // TimedDeath has set the state to 1.
        if (iRPGBulletState == 0)
        {

        }
        else
        {
            fnCameraLayerChange();

            if (!TheRigidBody.isKinematic)
                TheRigidBody.velocity = new Vector3(0, 0, 0);

            TheRigidBody.isKinematic = true;

            // The refraction and bubble waves are shown only when the extra-effects setting is at
            // least 2. Otherwise they are hidden once and stay hidden.
            if (LocalSettingsScript)
                if (LocalSettingsScript.iExtraEffects >= 2)
                    bShowRefraction = true;
                else
                    bShowRefraction = false;

            if (!bShowRefraction || !RefractionWave)
                if (RefractWaveTransform)
                    if (RefractWaveTransform.gameObject.active)
                        RefractWaveTransform.gameObject.active = false;
            if (RefractWaveTransform)
                if (bShowRefraction && RefractionWave)
                    if (Camera.main != null)
                        if (RefractWaveTransform.gameObject.active)
                        {
                            // ExplosionObject4 stays on layer 16 while the wave is still small
                            // (scale at most RefractWaveInitialLayerScale). After that it goes
                            // back to 17 only at normal field of view.
                            if (ExplosionObject4)
                                if (RefractWaveTransform.localScale.x <= RefractWaveInitialLayerScale)
                                {
                                    if (AlterLayers)
                                        if (ExplosionObject4.layer == 17)
                                            ExplosionObject4.layer = 16;
                                }
                                else
                                {
                                    if (TheCamera)
                                        if (AlterLayers)
                                            if (ExplosionObject4.layer == 16)
                                                if (TheCamera.fieldOfView > 40)
                                                    ExplosionObject4.layer = 17;
                                }

                            // The wave is turned to face the main camera and grows equally on all
                            // three axes. It is hidden for good once x reaches RefractScaleMax.
                            RefractWaveTransform.rotation = Camera.main.transform.rotation;
                            tempNum = RefractWaveTransform.localScale.x + RefractScalePerSecond * Time.deltaTime;
                            tempVec = RefractWaveTransform.localScale;
                            tempVec.x = tempNum;
                            RefractWaveTransform.localScale = tempVec;
                            tempNum = RefractWaveTransform.localScale.y + RefractScalePerSecond * Time.deltaTime;
                            tempVec = RefractWaveTransform.localScale;
                            tempVec.y = tempNum;
                            RefractWaveTransform.localScale = tempVec;
                            tempNum = RefractWaveTransform.localScale.z + RefractScalePerSecond * Time.deltaTime;
                            tempVec = RefractWaveTransform.localScale;
                            tempVec.z = tempNum;
                            RefractWaveTransform.localScale = tempVec;

                            if (RefractWaveTransform.localScale.x >= RefractScaleMax)
                                RefractWaveTransform.gameObject.active = false;
                        }

            if (!bShowRefraction || !BubbleWave)
                if (BubbleWaveTransform)
                    if (BubbleWaveTransform.gameObject.active)
                        BubbleWaveTransform.gameObject.active = false;
            if (BubbleWaveTransform)
                if (bShowRefraction && BubbleWave)
                    if (Camera.main != null)
                        if (BubbleWaveTransform.gameObject.active)
                        {
                            BubbleWaveTransform.rotation = Camera.main.transform.rotation;
                            iBubbleWaveAnimation += BubbleAnimationSpeed * Time.deltaTime;

                            // The bubble ends when the animation counter reaches 18. Before that
                            // it grows by BubbleWaveSpeed per second and cycles through its
                            // materials.
                            if (iBubbleWaveAnimation >= 18)
                                BubbleWaveTransform.gameObject.active = false;
                            else if (BubbleWaveRenderer && BubbleMaterial1 && BubbleMaterial10)
                            {
                                //wave
                                tempNum = BubbleWaveTransform.localScale.x + BubbleWaveSpeed * Time.deltaTime;
                                tempVec = BubbleWaveTransform.localScale;
                                tempVec.x = tempNum;
                                BubbleWaveTransform.localScale = tempVec;
                                tempNum = BubbleWaveTransform.localScale.y + BubbleWaveSpeed * Time.deltaTime;
                                tempVec = BubbleWaveTransform.localScale;
                                tempVec.y = tempNum;
                                BubbleWaveTransform.localScale = tempVec;
                                tempNum = BubbleWaveTransform.localScale.z + BubbleWaveSpeed * Time.deltaTime;
                                tempVec = BubbleWaveTransform.localScale;
                                tempVec.z = tempNum;
                                BubbleWaveTransform.localScale = tempVec;

                                //animate
                                if (iBubbleWaveAnimation >= 17)
                                    BubbleWaveRenderer.material = BubbleMaterial6;
                                else if (iBubbleWaveAnimation >= 16)
                                    BubbleWaveRenderer.material = BubbleMaterial7;
                                else if (iBubbleWaveAnimation >= 15)
                                    BubbleWaveRenderer.material = BubbleMaterial8;
                                else if (iBubbleWaveAnimation >= 14)
                                    BubbleWaveRenderer.material = BubbleMaterial9;
                                else if (iBubbleWaveAnimation >= 13)
                                    BubbleWaveRenderer.material = BubbleMaterial10;
                                else if (iBubbleWaveAnimation >= 12)
                                    BubbleWaveRenderer.material = BubbleMaterial9;
                                else if (iBubbleWaveAnimation >= 11)
                                    BubbleWaveRenderer.material = BubbleMaterial8;
                                else if (iBubbleWaveAnimation >= 10)
                                    BubbleWaveRenderer.material = BubbleMaterial7;
                                else if (iBubbleWaveAnimation >= 9)
                                    BubbleWaveRenderer.material = BubbleMaterial1;
                                else if (iBubbleWaveAnimation >= 8)
                                    BubbleWaveRenderer.material = BubbleMaterial2;
                                else if (iBubbleWaveAnimation >= 7)
                                    BubbleWaveRenderer.material = BubbleMaterial3;
                                else if (iBubbleWaveAnimation >= 6)
                                    BubbleWaveRenderer.material = BubbleMaterial4;
                                else if (iBubbleWaveAnimation >= 5)
                                    BubbleWaveRenderer.material = BubbleMaterial5;
                                else if (iBubbleWaveAnimation >= 4)
                                    BubbleWaveRenderer.material = BubbleMaterial4;
                                else if (iBubbleWaveAnimation >= 3)
                                    BubbleWaveRenderer.material = BubbleMaterial3;
                                else if (iBubbleWaveAnimation >= 2)
                                    BubbleWaveRenderer.material = BubbleMaterial2;
                                else if (iBubbleWaveAnimation >= 1)
                                    BubbleWaveRenderer.material = BubbleMaterial1;
                            }
                        }
        }

        // After the explosion the flight sounds fade by 0.5 per second and are destroyed at zero,
        // so a full-volume sound is gone in 2 seconds.
        if (iRPGBulletState >= 1)
        {
            if (Hadouken - TheOffset == 0)
            {
                if (FireAudioSource)
                {
                    if (FireAudioSource.volume > 0)
                        FireAudioSource.volume = FireAudioSource.volume - 0.5f * Time.deltaTime;
                    if (FireAudioSource.volume <= 0)
                    {
                        FireAudioSource.volume = 0;
                        Destroy(FireAudioSource);
                    }
                }
            }
            if (Hadouken - TheOffset == 1)
            {
                if (HadoukenBlueAudioSource)
                {
                    if (HadoukenBlueAudioSource.volume > 0)
                        HadoukenBlueAudioSource.volume = HadoukenBlueAudioSource.volume - 0.5f * Time.deltaTime;
                    if (HadoukenBlueAudioSource.volume <= 0)
                    {
                        HadoukenBlueAudioSource.volume = 0;
                        Destroy(HadoukenBlueAudioSource);
                    }
                }
                if (HadoukenOrangeAudioSource)
                {
                    if (HadoukenOrangeAudioSource.volume > 0)
                        HadoukenOrangeAudioSource.volume = HadoukenOrangeAudioSource.volume - 0.5f * Time.deltaTime;
                    if (HadoukenOrangeAudioSource.volume <= 0)
                    {
                        HadoukenOrangeAudioSource.volume = 0;
                        Destroy(HadoukenOrangeAudioSource);
                    }
                }
            }
        }

        // Grenades refresh the walker's warning data every frame, throttled inside fnNadeWarning.
        if (Nade - TheOffset >= 1)
        {
            StartCoroutine(fnNadeWarning());
        }
    }

    /// <summary>
    /// Applies the explosion in two overlap passes around the current position. The first pass, at
    /// half the radius, pushes and damages objects named "bn_". The second pass, at the full
    /// radius, pushes and damages everything else and sends attribution data to player colliders.
    /// Both passes can attach a fire prefab to rigidbodies within the shared particle budget.
    /// </summary>
    public void fnExplode()
    {
        bExploded = true;

        iTempTotAttachedParticlesCountMax = 0;
        iPalmLeafCount = 0;
        bProcessBN = true;

        if (LocalSettingsScript)
        {
            // Resets the shared time since the last explosion. A low frame rate of 10 or less
            // halves the particle budget for this explosion.
            LocalSettingsScript.iSinceExplosion = 0;

            iFPS = LocalSettingsScript.iFPS;
            MaxTotalActiveParticles = LocalSettingsScript.MaxTotalActiveParticles;
            if (iFPS <= 10)
                MaxTotalActiveParticles /= 2;
        }

        explosionPosition = transform.position;
        colliders = Physics.OverlapSphere(explosionPosition, explosionRadius / 2);

        foreach (Collider hit in colliders)
        {
            closestPoint = hit.ClosestPointOnBounds(explosionPosition);
            distance = Vector3.Distance(closestPoint, explosionPosition);
            // Damage falls off linearly with the distance from the closest bounds point. With
            // radius 8 and damage 400, a point 2 units away gets (1 - 2/8) × 400 = 300, and
            // anything 8 or more away gets 0.
            hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
            hitPoints *= explosionDamage;

            TempLastCollider = hit.collider.name;

            bProcessBN = true;

            // Palm-leaf colliders are counted, and once the count reaches iPalmLeafCountMax the
            // rest are skipped. This limits how many leaves one explosion moves.
            if (TempLastCollider.StartsWith("bn_pl_a"))
            {
                iPalmLeafCount++;
                if (iPalmLeafCount >= iPalmLeafCountMax)
                    bProcessBN = false;
            }

            if (bProcessBN && TempLastCollider.StartsWith("bn_"))
            {
                // Objects named "bn_" are driven by messages rather than direct physics: force
                // type 2, power, position, radius, upward force, then ApplyForce and ApplyDamage.
                // Receivers are optional.
                hit.collider.SendMessage("SetForceType", 2, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("SetForcePower", explosionPower, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("SetForcePos", explosionPosition, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("SetForceRadius", explosionRadius, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("SetForceUpwards", UpwardExplosionForce, SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("ApplyForce", SendMessageOptions.DontRequireReceiver);
                hit.collider.SendMessage("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);

                // A rocket without flame sets NoParticles, so in both passes only grenades with
                // particles enabled, or flame variants, can add fire.
                if (Nade - TheOffset <= 0 && Flame == 0 + TheOffset)
                    NoParticles = true;

                //add fire to explosion force layer targets
                if (hit.rigidbody && Nade - TheOffset <= 0)
                    if (!NoParticles && iParticles >= 1 || Flame == 1 + TheOffset)
                        if (ParticleFirePrefab && !TempLastCollider.Contains("_bullet") && !TempLastCollider.Contains("player_"))
                            if (LocalSettingsScript.TotalActiveParticles <= MaxTotalActiveParticles || Flame == 1 + TheOffset)
                            {
                                // Only the first child is examined. If its name contains
                                // "particle" the count becomes 1, which exceeds the maximum of 0
                                // and blocks a second fire on the same object.
                                iTempTotAttachedParticlesCount = 0;

                                if (hit.transform.childCount >= 1)
                                {
                                    for (j = 0; j < 1; j++)
                                        if (hit.transform.childCount >= j + 1)
                                            if (hit.transform.GetChild(j).name.Contains("particle"))
                                                iTempTotAttachedParticlesCount++;
                                }

                                // Body-part colliders, matched by these name fragments, never get
                                // fire: the count is forced above the maximum.
                                if (TempLastCollider.Contains("hip") || TempLastCollider.Contains("waist") || TempLastCollider.Contains("Thigh")
                                || TempLastCollider.Contains("Shin") || TempLastCollider.Contains("head") || TempLastCollider.Contains("Shldr")
                                || TempLastCollider.Contains("ForeArm"))
                                    iTempTotAttachedParticlesCount = iTempTotAttachedParticlesCountMax + 1;

                                if (Nade - TheOffset >= 1)
                                    iTempTotAttachedParticlesCount = iTempTotAttachedParticlesCountMax + 1;

                                if (iTempTotAttachedParticlesCount <= iTempTotAttachedParticlesCountMax)
                                {
                                    //fx
                                    clone_fire_prefab = (Transform)Instantiate(ParticleFirePrefab, hit.transform.position, hit.transform.rotation);
                                    clone_fire_prefab.parent = hit.transform;
                                    clone_fire_prefab.transform.position = closestPoint;
                                    LocalSettingsScript.TotalActiveParticles = LocalSettingsScript.TotalActiveParticles + 1;
                                }
                            }
            }
        }

        // The second pass uses the full radius, so objects inside half the radius are found again
        // here. The "bn_" ones are skipped by the name test below.
        colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);

        foreach (Collider hit in colliders)
        {
            closestPoint = hit.ClosestPointOnBounds(explosionPosition);
            distance = Vector3.Distance(closestPoint, explosionPosition);
            hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
            hitPoints *= explosionDamage;

            TempLastCollider = hit.collider.name;

            if (!TempLastCollider.Contains("_bullet") && !TempLastCollider.StartsWith("bn_"))
            {
                //force per collider
                if (!TempLastCollider.Contains("player_"))
                {
                    hit.collider.SendMessage("SetForceType", 2, SendMessageOptions.DontRequireReceiver);

                    // Body-part colliders receive half of explosionPower. Other objects receive
                    // the full value.
                    if (TempLastCollider.Contains("hip") || TempLastCollider.Contains("waist") || TempLastCollider.Contains("Thigh")
                    || TempLastCollider.Contains("Shin") || TempLastCollider.Contains("head") || TempLastCollider.Contains("Shldr")
                    || TempLastCollider.Contains("ForeArm"))
                        hit.collider.SendMessage("SetForcePower", explosionPower * 0.5f, SendMessageOptions.DontRequireReceiver);
                    else
                        hit.collider.SendMessage("SetForcePower", explosionPower, SendMessageOptions.DontRequireReceiver);

                    hit.collider.SendMessage("SetForcePos", explosionPosition, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("SetForceRadius", explosionRadius, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("SetForceUpwards", UpwardExplosionForce, SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ApplyForce", SendMessageOptions.DontRequireReceiver);
                }

                //checks if its a realplayer (collider)
                if (TempLastCollider.Contains("player_"))
                {
                    // Player colliders are told the attacker's identity only on the owner's
                    // client, so each hit is reported once. The receiving side decides what the
                    // team, health, weapon and status values mean.
                    if (bIAmOwner)
                    {
                        hit.collider.SendMessage("DamageByUniqueName", sFPSWalkerScript.sPlayer1Name2, SendMessageOptions.DontRequireReceiver);

                        //check team
                        iTempPlayerTeam = sFPSWalkerScript.sPlayer1Team;
                        // When the player hit is the shooter, the team sent is flipped to the
                        // other one (1 becomes 2, anything else becomes 1, both stored plus
                        // TheOffset).
                        if (TempLastCollider == sFPSWalkerScript.sPlayer1Name2)
                            if (iTempPlayerTeam - TheOffset == 1)
                                iTempPlayerTeam = 2 + TheOffset;
                            else
                                iTempPlayerTeam = 1 + TheOffset;

                        hit.collider.SendMessage("DamageByTeam", iTempPlayerTeam, SendMessageOptions.DontRequireReceiver);

                        hit.collider.SendMessage("DamageByName", sFPSWalkerScript.sPlayer1Name, SendMessageOptions.DontRequireReceiver);

                        sPlayer1Health = sFPSWalkerScript.sPlayer1Health;
                        // During spawn immunity, 777 plus TheOffset is sent instead of the
                        // shooter's real health.
                        if (sFPSWalkerScript.bSpawnImmunity)
                            hit.collider.SendMessage("DamageByHealth", 777 + TheOffset, SendMessageOptions.DontRequireReceiver);
                        else
                            hit.collider.SendMessage("DamageByHealth", sPlayer1Health, SendMessageOptions.DontRequireReceiver);

                        // A zoomed shooter has "scoped " put in front of the weapon name, for
                        // example "scoped hadouken".
                        if (sFPSWalkerScript.iZoomState - TheOffset >= 1)
                            hit.collider.SendMessage("DamageByWeapon", "scoped " + WeaponName, SendMessageOptions.DontRequireReceiver);
                        else
                            hit.collider.SendMessage("DamageByWeapon", WeaponName, SendMessageOptions.DontRequireReceiver);

                        hit.collider.SendMessage("DamageByOnFire", sFPSWalkerScript.sPlayer1OnFire, SendMessageOptions.DontRequireReceiver);

                        hit.collider.SendMessage("DamageByUnderdog", sFPSWalkerScript.sPlayer1Underdog, SendMessageOptions.DontRequireReceiver);

                        hit.collider.SendMessage("ApplyOwnerDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // Colliders named "bone_dish" or "trigger" pass the damage up to their
                    // parents. All other colliders take it themselves.
                    if (TempLastCollider == "bone_dish" || TempLastCollider == "trigger")
                        hit.collider.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
                    else
                        hit.collider.SendMessage("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
                }

                if (Nade - TheOffset <= 0 && Flame == 0 + TheOffset)
                    NoParticles = true;

                //add fire to explosion radius layer targets
                if (hit.rigidbody)
                    if (!NoParticles && iParticles >= 1 || Flame == 1 + TheOffset)
                        if (ParticleFirePrefab && !TempLastCollider.Contains("_bullet") && !TempLastCollider.Contains("player_"))
                            if (LocalSettingsScript.TotalActiveParticles <= MaxTotalActiveParticles || Flame == 1 + TheOffset)
                            {
                                iTempTotAttachedParticlesCount = 0;

                                if (hit.transform.childCount >= 1)
                                {
                                    for (j = 0; j < 1; j++)
                                        if (hit.transform.childCount >= j + 1)
                                            if (hit.transform.GetChild(j).name.Contains("particle"))
                                                iTempTotAttachedParticlesCount++;
                                }

                                if (TempLastCollider.Contains("hip") || TempLastCollider.Contains("waist") || TempLastCollider.Contains("Thigh")
                                || TempLastCollider.Contains("Shin") || TempLastCollider.Contains("head") || TempLastCollider.Contains("Shldr")
                                || TempLastCollider.Contains("ForeArm"))
                                    iTempTotAttachedParticlesCount = iTempTotAttachedParticlesCountMax + 1;

                                if (iTempTotAttachedParticlesCount <= iTempTotAttachedParticlesCountMax)
                                {
                                    //fx
                                    clone_fire_prefab = (Transform)Instantiate(ParticleFirePrefab, hit.transform.position, hit.transform.rotation);
                                    clone_fire_prefab.parent = hit.transform;
                                    clone_fire_prefab.transform.position = closestPoint;
                                    LocalSettingsScript.TotalActiveParticles = LocalSettingsScript.TotalActiveParticles + 1;
                                }
                            }
            }
        }
    }

    /// <summary>
    /// Repeats the fire-attachment steps of fnExplode for whatever is stored in the fields hit,
    /// TempLastCollider and closestPoint, so it depends on those fields having been set first.
    /// </summary>
    public void fnAddParticles()
    {
        if (hit)
            if (hit.rigidbody)
                if (!NoParticles && iParticles >= 1 || Flame == 1 + TheOffset)
                    if (ParticleFirePrefab && !TempLastCollider.Contains("_bullet") && !TempLastCollider.Contains("player_"))
                        if (LocalSettingsScript.TotalActiveParticles <= MaxTotalActiveParticles || Flame == 1 + TheOffset)
                        {
                            iTempTotAttachedParticlesCount = 0;
                            if (hit.transform.childCount >= 1)
                            {
                                for (int i = 0; i < 1; i++)
                                    if (hit.transform.childCount >= i + 1)
                                        if (hit.transform.GetChild(i).name.Contains("particle"))
                                            iTempTotAttachedParticlesCount++;
                            }
                            if (TempLastCollider.Contains("hip") || TempLastCollider.Contains("waist") || TempLastCollider.Contains("Thigh")
                            || TempLastCollider.Contains("Shin") || TempLastCollider.Contains("head") || TempLastCollider.Contains("Shldr")
                            || TempLastCollider.Contains("ForeArm"))
                                iTempTotAttachedParticlesCount = iTempTotAttachedParticlesCountMax + 1;

                            if (iTempTotAttachedParticlesCount <= iTempTotAttachedParticlesCountMax)
                            {
                                //fx
                                clone_fire_prefab = (Transform)Instantiate(ParticleFirePrefab, hit.transform.position, hit.transform.rotation);
                                clone_fire_prefab.parent = hit.transform;
                                clone_fire_prefab.transform.position = closestPoint;
                                LocalSettingsScript.TotalActiveParticles = LocalSettingsScript.TotalActiveParticles + 1;
                            }
                        }
    }

    /// <summary>
    /// Pushes every rigidbody within the full radius directly through the physics engine, skipping
    /// players and bullets. Proxies, floors and body parts get half of explosionPower.
    /// </summary>
    public void fnExplosionForce()
    {
        explosionPosition = transform.position;
        colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (Collider hit in colliders)
        {
            if (hit.rigidbody)
            {
                TempLastCollider = hit.collider.name;
                if (!TempLastCollider.Contains("player_") && !TempLastCollider.Contains("_bullet"))
                    if (TempLastCollider.Contains("proxy") || TempLastCollider.Contains("floor") || TempLastCollider.Contains("hip") || TempLastCollider.Contains("waist") || TempLastCollider.Contains("Thigh")
                    || TempLastCollider.Contains("Shin") || TempLastCollider.Contains("head") || TempLastCollider.Contains("Shldr")
                    || TempLastCollider.Contains("ForeArm"))
                        hit.rigidbody.AddExplosionForce(explosionPower * 0.5f, explosionPosition, explosionRadius, (float)UpwardExplosionForce);
                    else
                        hit.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, (float)UpwardExplosionForce);
            }
        }
    }

    /// <summary>
    /// Only the owner streams positions. The coroutine's own state flag turns the extra starts from
    /// each physics step into no-ops.
    /// </summary>
    public void FixedUpdate()
    {
        if (bIAmOwner)
            StartCoroutine(ManualPositionUpdate());
    }

    /// <summary>
    /// Sends the owner's pose and motion to the walker with NadeInfo type 0 when they differ from
    /// the last values seen, then waits one send interval. It stops for good once the projectile
    /// has exploded.
    /// </summary>
    public IEnumerator ManualPositionUpdate()
    {
        if (iManualPositionUpdateState == 0 && !bExploded)
        {
            iManualPositionUpdateState = 1;

            if (!TheTransform)
                TheTransform = transform;
            if (!TheRigidBody)
                TheRigidBody = (Rigidbody)GetComponent(typeof(Rigidbody));

            iMChangeRequired = 0;
            if (iMLastPosition != TheTransform.position || iMLastRotation != TheTransform.rotation)
            {
                iMLastPosition = TheTransform.position;
                iMLastRotation = TheTransform.rotation;
                iMChangeRequired = 1;
            }
            if (iMVelocity != TheRigidBody.velocity || iMAngularVelocity != TheRigidBody.angularVelocity)
            {
                iMVelocity = TheRigidBody.velocity;
                iMAngularVelocity = TheRigidBody.angularVelocity;

                if (iMChangeRequired == 0)
                    iMChangeRequired = 2;
                else
                    iMChangeRequired = 3;
            }

            // A kinematic body is not reported, so after freezing only the type 1 and type 2
            // reports describe it.
            if (iMChangeRequired != 0 && !TheRigidBody.isKinematic)
            {
                sFPSWalkerScript.vTNadeName = TheTransform.name;
                sFPSWalkerScript.vTNadePos = TheTransform.position;
                sFPSWalkerScript.vTNadeRot = TheTransform.rotation;
                sFPSWalkerScript.vTNadeVel = TheRigidBody.velocity;
                sFPSWalkerScript.vTNadeAngVel = TheRigidBody.angularVelocity;
                sFPSWalkerScript.vTNadesPlayer1Team = sPlayer1Team;
                sFPSWalkerScript.iNadeInfoType = 0;
                MainNode.SendMessage("NadeInfo", TheTransform.name, SendMessageOptions.DontRequireReceiver);
            }

            if (LocalSettingsScript)
                iFPS = LocalSettingsScript.iFPS;

            // The interval follows the slower of the frame rate and the network send rate, with
            // the frame rate floored at 5. For example, at 3 fps with a send rate of 15 it becomes
            // 5, so 1000/5/1000 = 0.2 seconds.
            if (iFPS < Network.sendRate)
            {
                iFPSTemp = iFPS;
                if (iFPSTemp < 5)
                    iFPSTemp = 5;
                TheSendrate = 1000.0f / iFPSTemp / 1000;
            }
            else
                TheSendrate = 1000 / Network.sendRate / 1000;

            yield return new WaitForSeconds(TheSendrate);
            iManualPositionUpdateState = 0;
        }
    }

    /// <summary>
    /// Receives the owner's snapshot. Every copy refreshes its team and packet timer, and remote
    /// copies also take the position, rotation and, unless frozen, the motion.
    /// </summary>
    public void RPCMBoth(Vector3 tMPosition, Quaternion tMRotation, Vector3 tMVelocity, Vector3 tMAngularVelocity, int tsPlayer1Team)
    {
        UpdateTeam(tsPlayer1Team);

        if (!bIAmOwner)
        {
            sPlayer1Team = tsPlayer1Team;

            if (!TheRigidBody)
                TheRigidBody = (Rigidbody)GetComponent(typeof(Rigidbody));
            if (!TheTransform)
                TheTransform = transform;

            TheTransform.position = tMPosition;
            TheTransform.rotation = tMRotation;

            if (!TheRigidBody.isKinematic)
            {
                TheRigidBody.velocity = tMVelocity;
                TheRigidBody.angularVelocity = tMAngularVelocity;
            }
        }
    }

    //update team
    public void UpdateTeam(int tsPlayer1Team)
    {
        // The owner keeps the team it read in Start. Remote copies take the team from the packet.
        if (!bIAmOwner)
            sPlayer1Team = tsPlayer1Team;

        // Each packet resets this, which keeps the remote copy alive for another 30 seconds in
        // Update.
        iSinceGotPacket = 0.0001f;
        if (TrailRed_Node && TrailBlue_Node)
        {
            // Team 1 or lower (after removing TheOffset) turns the blue trail on, and anything
            // higher turns the red trail on. Trails are only switched on here, never off.
            if (tsPlayer1Team - TheOffset <= 1)
            {
                if (!TrailBlue_Node.active)
                    TrailBlue_Node.active = true;
            }
            else if (!TrailRed_Node.active)
            {
                TrailRed_Node.active = true;
            }
        }
    }
}
