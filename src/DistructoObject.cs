/*
 * Destructible scene object. It takes damage messages, and on the server, once hit points reach
 * zero while still intact, it copies its transform and force state into a hub object found by name
 * and sends that hub a DistroInfo message. DetachSelf turns the piece into a free physics body,
 * notifies dependents and spawns particles. Update advances timers every frame and runs heavier
 * housekeeping once every iSinceUpdatedMax frames: refreshing the server flag, marking old pieces
 * dead, timed syncs through SendData and buoyancy toggling. fnRecord stores poses after a break
 * and, when the server settings' iRewind or iRepair rise above TheOffset, plays them back through
 * fnRewind or restores the start state through Repair. Start must run first, because Repair
 * restores the snapshot it takes.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DistructoObject : MonoBehaviour
{
	/// <summary>
	/// When true, Start destroys the NetworkView immediately, turns its synchronization off and
	/// runs fnScriptPatch, and Update skips the whole server sync block.
	/// </summary>
	private bool bEditMode;

	/// <summary>
	/// Together with both skins set, the high skin's object moves to layer trees_high on break and
	/// back to trees_high_nowater in TreeRepair.
	/// </summary>
	public bool Tree;

	/// <summary>
	/// When false, Start removes the NetworkView component and UniqueNameCheck appends a hub
	/// counter to the object's name.
	/// </summary>
	public bool OldDistructoName;

	private Transform TheTransform;

	/// <summary>
	/// MeshRenderer, or the SkinnedMeshRenderer when there is none, found in Start; it is held as
	/// object, so its enabled flag is read and written by late binding.
	/// </summary>
	private object TheMeshRender;

	private Rigidbody TheRigidBody;

	/// <summary>
	/// Frame rate read from the local settings in DetachSelf; death particles need at least 15.
	/// </summary>
	private int iFPS;

	/// <summary>
	/// True once the object has broken off through DetachSelf, and cleared by Repair. Start sets it
	/// briefly before its own Repair call so that the rigidbody rebuild branch runs.
	/// </summary>
	public bool done;

	/// <summary>
	/// Set when a broken piece outlives MaxLife on the server, or by SetDead and ForceAll; cleared
	/// by Repair.
	/// </summary>
	public bool dead;

	/// <summary>
	/// Set after SetDead has hidden and zero-scaled the object, so that this happens once; it also
	/// keeps DeadDone and ForceAll from unparenting a hidden piece.
	/// </summary>
	public bool deaddone;

	/// <summary>
	/// ApplyDamage subtracts from this and Repair restores hitPointsOriginal. A value of 777777 is
	/// handled apart: only damage of exactly 777777 lowers it, MultiplyHealth leaves it alone, and
	/// Update keeps buoyancy active for it.
	/// </summary>
	public int hitPoints;

	/// <summary>
	/// fnBoyancyEnable only switches the buoyancy component when this is true.
	/// </summary>
	public bool bAllowBoyancy;

	/// <summary>
	/// Makes Update re-enable buoyancy on each throttled tick, even if the object was never hit.
	/// </summary>
	public bool bForceBoyancy;

	/// <summary>
	/// Snapshot taken at the end of Start and after MultiplyHealth; Repair copies it back into
	/// hitPoints.
	/// </summary>
	private int hitPointsOriginal;

	private GameObject TheGameObject;

	/// <summary>
	/// Component named "Boyancy" on this object, looked up by name and used only through late-bound
	/// properties.
	/// </summary>
	private object TheBoyancyScript;

	public bool stopanim;

	public Animation animobject;

	/// <summary>
	/// Base number of seconds between server syncs. Start turns the default 60 into 30 outside edit
	/// mode, and Update adds a random 1 to 19 seconds. A value of zero or less turns the sync
	/// scheduling off.
	/// </summary>
	public int ForceUpdateSeconds;

	public bool SwitchNetworkView;

	public NetworkView SecondNetworkView;

	public bool ResetRidgidOnStart;

	public bool RestartAnimNetJoin;

	/// <summary>
	/// With DetachTransform set, DetachSelf reparents the broken piece under that transform.
	/// </summary>
	public bool DetachFromParent;

	public Transform DetachTransform;

	/// <summary>
	/// On break, heavy damage is broadcast through ChildrenNode and its descendants; Start falls
	/// back to this object's own transform when ChildrenNode is empty.
	/// </summary>
	public bool KillChildren;

	public Transform ChildrenNode;

	/// <summary>
	/// Number of DepedentUpdate messages this object must receive before it breaks itself; zero
	/// means the messages are ignored.
	/// </summary>
	public int Dependents;

	/// <summary>
	/// Dependent1 to Dependent10 each get a DepedentUpdate message when this object breaks.
	/// </summary>
	public Transform Dependent1;

	public Transform Dependent2;

	public Transform Dependent3;

	public Transform Dependent4;

	public Transform Dependent5;

	public Transform Dependent6;

	public Transform Dependent7;

	public Transform Dependent8;

	public Transform Dependent9;

	public Transform Dependent10;

	/// <summary>
	/// Spawned by HitPosition at the reported hit point.
	/// </summary>
	public Transform ParticlePrefab;

	/// <summary>
	/// Spawned at the piece's position on break, but only if it was hit, is not a leaf, particles
	/// are on and the frame rate is at least 15.
	/// </summary>
	public Transform DeathParticlePrefab;

	/// <summary>
	/// Set in DetachSelf for the bn_pl_a, bn_leafer_a, bn_fan_a and bn_fan_small name prefixes; it
	/// suppresses death particles.
	/// </summary>
	private bool bLeaf;

	public Transform CollisionParticlePrefab;

	public Transform WaterParticlePrefab;

	public Transform LeafAnimParticlePrefab;

	public bool AcceptMaxLifeInfo;

	/// <summary>
	/// Seconds a broken piece lives before Update marks it dead; zero or less disables this. A
	/// value of 1 also hides the mesh at break. Start may overwrite it from the server settings and
	/// halves it for leaf-type names.
	/// </summary>
	public int MaxLife;

	public bool UseServerMaxLife;

	public Transform DeathParent;

	public bool CatchRPCAnim;

	/// <summary>
	/// Base level for the record, rewind and repair state fields and for the server's iRewind and
	/// iRepair values: at or below it the mode is off, and above it the mode is on.
	/// </summary>
	private int TheOffset;

	private float TheOffset2;

	private float MaxVisibilityDistance;

	/// <summary>
	/// Holds -1 until the first DepedentUpdate, then counts down from Dependents; Repair resets it
	/// to Dependents.
	/// </summary>
	private int TempDependents;

	private bool bForceUpdate;

	/// <summary>
	/// LastPosition, LastRotation and LastScale hold the local transform at the last sync; SendData
	/// compares against them to detect movement.
	/// </summary>
	private Vector3 LastPosition;

	private Quaternion LastRotation;

	private Vector3 LastScale;

	private Transform LastParent;

	private Transform CloneParticlePrefab;

	private Vector3 TempParticlePosition;

	private Quaternion TempParticleRotation;

	/// <summary>
	/// Set by HitPositionOwner for one HitPosition call, which then spawns particles whatever the
	/// particle level or camera distance.
	/// </summary>
	private bool bHitPositionOwner;

	private int iTempCamDistance;

	private Vector3 LastVelocity;

	private Vector3 LastAngularVelocity;

	/// <summary>
	/// Set by ApplyDamage and cleared on repair; death particles and Update's buoyancy restart both
	/// require it.
	/// </summary>
	private bool bGotHit;

	private float iLastDamage;

	private int TheDefaultLayer;

	private int TheCurrentLayer1;

	private int TheCurrentLayer2;

	/// <summary>
	/// Last layer passed to ChangeLayer; reset to -1 by ResetCheckpoint.
	/// </summary>
	private int TheLastLayer;

	private GameObject TempDeathParent;

	private GameObject ServerSettings;

	private object ServerSettingsScript;

	private GameObject LocalSettings;

	private object LocalSettingsScript;

	private GameObject DistructoHub;

	private object DistructoHubScript;

	/// <summary>
	/// TheLocalParent, TheLocalPosition, TheLocalRotation and TheLocalScale are captured in Start
	/// and written back by Repair.
	/// </summary>
	private Transform TheLocalParent;

	private Vector3 TheLocalPosition;

	private Quaternion TheLocalRotation;

	private Vector3 TheLocalScale;

	/// <summary>
	/// Renderer, rigidbody and collider flags captured in Start, so that Repair can put them back
	/// after a break changes them.
	/// </summary>
	private bool TheMeshEnabled;

	private bool TheRigidKinematic;

	private bool TheRigidUseGravity;

	private Collider TheCollider;

	private bool TheColiderTrigger;

	private int iTDistroCount;

	private string sTDistroCount;

	private string sDistroName;

	private BoxCollider TheBoxCollider;

	/// <summary>
	/// Original box collider size; DetachSelf shrinks or flattens the collider, and Repair restores
	/// these three values.
	/// </summary>
	private float TheBoxColliderX;

	private float TheBoxColliderY;

	private float TheBoxColliderZ;

	/// <summary>
	/// Set for names containing ammo_box, so that Update syncs these objects even while intact.
	/// </summary>
	private bool bAlwaysForceUpdate;

	private bool bAnimateLighthouseBeam;

	private bool bSkipNextUpdate;

	private int iPlayerconnectedState;

	private int iPlayerConnectedWait;

	/// <summary>
	/// Zero means no death is pending. DelayDeathCheck sets 1 and then 2 after its wait, and Update
	/// sets 2 once MaxLife has passed; at 2 the next server tick marks the piece dead.
	/// </summary>
	private int DeathCheck;

	private int ifnScriptPatchState;

	/// <summary>
	/// Zero means the next throttled tick may schedule a sync. It is set to 1 at once, and the
	/// Delay coroutine sets it back to 0, so syncs happen at most once per delay.
	/// </summary>
	private int iFixedUpdateState;

	private int iDebugCount;

	private float iTempCameraDistance;

	private string sScriptPatchType;

	/// <summary>
	/// The first scheduling pass only sets this, so no data is sent on that pass.
	/// </summary>
	private bool bDidFirstUpdate;

	/// <summary>
	/// Seconds since the last hub packet; the timed sync only sends once it reaches 20. It is set
	/// to 100 on break, and to at least 20 on death, so that the next tick sends.
	/// </summary>
	private float iSinceDistroPacket;

	/// <summary>
	/// Collision and trigger timers; an impact less than 0.5 seconds after the previous one is
	/// ignored.
	/// </summary>
	private float iSinceCollision;

	private float iSinceCollision2;

	private int iAlternator;

	/// <summary>
	/// Frame counters that gate fnRecord and Update's heavy block to once every iSinceUpdatedMax
	/// frames; Start seeds them from a shared hub counter so that objects run on different frames.
	/// </summary>
	private int iSinceUpdatedSomething;

	private int iSinceUpdatedMax;

	/// <summary>
	/// Guard so that only one fnBoyancyEnable body runs at a time; it resets 3 seconds after the
	/// switch.
	/// </summary>
	private int ifnBoyancyEnableState;

	private bool bDoUpdate;

	private bool bParent;

	/// <summary>
	/// Counts SendData calls; at 6 or more a send is forced. Starting it at 100 makes the first
	/// call send.
	/// </summary>
	private int iSendDataCount;

	private int iDelay2State;

	/// <summary>
	/// Guard that lets only one fnWakeUp run at a time over its 3-second window.
	/// </summary>
	private int ifnWakeUpState;

	private Vector3 tLastPosition;

	private Quaternion tLastRotation;

	private Transform TempTransform;

	private int TempMaxDamage;

	/// <summary>
	/// Rigidbody settings boxed here while Repair destroys and recreates the component.
	/// </summary>
	private object tpMass;

	private object tpDrag;

	private object tpAngularDrag;

	private object tpFreezeRotation;

	/// <summary>
	/// Set to TheOffset + 1 by DetachSelf to start pose recording, and back to TheOffset to stop
	/// it.
	/// </summary>
	private int iRecordState;

	/// <summary>
	/// Copied from the server's iRewind. While it is above TheOffset, damage, collisions, hit
	/// animation and tree sway are all suppressed, and fnRecord rewinds broken pieces.
	/// </summary>
	private int iRewindState;

	/// <summary>
	/// aRecPosition and aRecRotation are kept at equal length: samples are pushed during recording
	/// and popped from the end in fnRewind.
	/// </summary>
	private UnityScript.Lang.Array aRecPosition;

	private UnityScript.Lang.Array aRecRotation;

	private int iRecCounter;

	/// <summary>
	/// Seconds since the last repair; Repair does nothing until this reaches 2, and Update caps it
	/// at 100000.
	/// </summary>
	private float iSinceRepaired;

	private Vector3 iLastRecPosition;

	private Quaternion iLastRecRotation;

	/// <summary>
	/// Seconds between recorded samples; PlayRate is the seconds between rewind steps, scaled by
	/// Time.timeScale.
	/// </summary>
	private float RecordRate;

	private float PlayRate;

	/// <summary>
	/// Copied from the server's iRepair; above TheOffset, fnRecord calls Repair.
	/// </summary>
	private int iRepair;

	private int iRecordAlternator;

	private int iSinceRecordSomething;

	private int iRewCounter;

	/// <summary>
	/// True until the first rewind step has made the piece visible and kinematic again.
	/// </summary>
	private bool bFirstRewind;

	/// <summary>
	/// Scale saved by SetDead before it zeroes the scale; the zero vector means nothing is saved,
	/// and fnRewind restores it and clears it.
	/// </summary>
	private Vector3 iLastScaleBeforeZero;

	/// <summary>
	/// Number of recorded samples; recording stops at 2000 or after 5 seconds since the break.
	/// </summary>
	public int iRecordLength;

	/// <summary>
	/// Accumulates one frame's deltaTime per fnRecord or fnRewind call, and resets when a sample is
	/// taken or played.
	/// </summary>
	public float iSinceRecordFrame;

	/// <summary>
	/// Seconds since the break, advanced only while done, capped at 777777777 and reset on repair.
	/// </summary>
	public float iSinceDeath;

	private bool bRecord;

	/// <summary>
	/// mag, ypos, blobs, ax, ay and dampCoeff belong to fnBouncyInit, which builds an ax by ay grid
	/// of points under the collider.
	/// </summary>
	private float mag;

	private float ypos;

	private UnityScript.Lang.Array blobs;

	private float ax;

	private float ay;

	private float dampCoeff;

	/// <summary>
	/// fnBouncy overwrites this with the upward speed it pushes toward below the water height.
	/// </summary>
	public float boyancy;

	public float randomTurn;

	public Transform water;

	/// <summary>
	/// World height; fnBouncy lifts bodies below it, and collision impacts at or below it are
	/// suppressed for broken pieces.
	/// </summary>
	public float WaterUnderPosition;

	public float density;

	/// <summary>
	/// Refreshed from the server settings on every throttled tick; it gates sync, reporting, death
	/// timing and dependent breaks.
	/// </summary>
	public bool bIAmServer;

	/// <summary>
	/// 1 applies vSForceForce at vSForcePos and 2 applies an explosion force; ApplyForce resets it
	/// to 0 after use.
	/// </summary>
	public int iSForceType;

	public Vector3 vSForceForce;

	public Vector3 vSForcePos;

	/// <summary>
	/// Power, radius and upward values for the explosion force; their setters ignore zero, so the
	/// 0.001 defaults stay until a non-zero value arrives.
	/// </summary>
	public float iSForcePower;

	public float iSForceRadius;

	public float iSForceUpwards;

	private object ImpactAudioSoruce;

	private Vector3 vLastCollisionPosition;

	private Vector3 vLastCollisionPosition2;

	/// <summary>
	/// Impacts closer than 1.5 units to the last spawn point do not spawn particles again.
	/// </summary>
	private float iLastCollisionDistance;

	private object vContact;

	private bool bAllowCollisionImpact;

	private bool bAllowTriggerImpact;

	private object CollisionDistructoScript;

	/// <summary>
	/// A collision with the same object name as the previous impact is skipped. Names containing
	/// player_, _bullet, water or terrain reset the last name to "null", so these can repeat.
	/// </summary>
	public string TheCollisionName;

	private string TheLastCollisionName;

	public string sDebugDamage;

	public bool bAnimateTree;

	public SkinnedMeshRenderer DistructoHighSkin;

	public SkinnedMeshRenderer DistructoLowSkin;

	/// <summary>
	/// Disabled on layer 8 and after a break. On the server, objects with a flare take 100 damage
	/// from each accepted collision.
	/// </summary>
	public LensFlare TheLensFlare;

	public Transform TreeBone2;

	/// <summary>
	/// Original z scale of TreeBone2; stretch factors multiply it.
	/// </summary>
	private float TreeBone2Scale;

	public Transform TreeBone3;

	public float TreeBone3Scale;

	private Quaternion Treebone3Quaternion1;

	private Quaternion Treebone3Quaternion2;

	public float iTreeAnimSpeed;

	/// <summary>
	/// Per-second rate for the idle sway; iGlobalAnimiSpeed2 is the rate for the hit reaction. Both
	/// are scaled by iTreeAnimSpeed.
	/// </summary>
	private float iGlobalAnimiSpeed;

	private float iGlobalAnimiSpeed2;

	private float iAnimSlowMin;

	/// <summary>
	/// 0 is the idle sway and 1 is the hit reaction started by fnHitAnim or bDebugHit.
	/// </summary>
	private int iTreeAnimState;

	/// <summary>
	/// Direction of the stretch between 0.6 and 1.15 times the original scale; iTAR and iTAH are
	/// the sway and hit directions for targets in the range 0 to 1.
	/// </summary>
	private int iTAS;

	private float iTASTarget;

	private int iTAR;

	private float iTARTarget;

	private int iTAH;

	private float iTAHTarget;

	public bool bCreatedLeafAnim;

	/// <summary>
	/// Sway end rotations for TreeBone2, built once by fnInitTreeAnim.
	/// </summary>
	public Quaternion Treebone2Quaternion1;

	public Quaternion Treebone2Quaternion2;

	/// <summary>
	/// Hit pose pairs, start and end: A for this transform, B for TreeBone2 and C for TreeBone3.
	/// </summary>
	public Quaternion TAHQ_A_1;

	public Quaternion TAHQ_A_2;

	public Quaternion TAHQ_B_1;

	public Quaternion TAHQ_B_2;

	public Quaternion TAHQ_C_1;

	public Quaternion TAHQ_C_2;

	private int iRotNegative;

	public bool bDebugHit;

	/// <summary>
	/// Beam scale and flare brightness animation state, used by fnAnimateLighthouseBeam.
	/// </summary>
	private float iLighthouseBeamSize;

	private int iLighthouseBeamAnim;

	private int iLighthouseFlareAnim;

	private float iLightHouseFlareSize;

	private int iLightHouseRotationRate;

	private float iLightHouseSizeRate;

	private float iLightHouseMaxBeamSize;

	private float iLightHouseMinBeamSize;

	private float iLightHouseFlareSizeRate;

	private float iLightHouseFlareMin;

	private float iLightHouseFlareMax;

	/// <summary>
	/// Local particle level: 0 turns particles off, 1 shows hit particles within 80 units of the
	/// camera, and 2 or more within 300 units.
	/// </summary>
	public int iParticles;

	public bool bShowParticles;

	/// <summary>
	/// Record, rewind and repair states start equal to TheOffset, so all three modes begin off.
	/// </summary>
	public DistructoObject()
	{
		this.bEditMode = false;
		this.Tree = false;
		this.OldDistructoName = false;
		this.iFPS = 0;
		this.done = false;
		this.dead = false;
		this.deaddone = false;
		this.hitPoints = 30;
		this.bAllowBoyancy = true;
		this.bForceBoyancy = false;
		this.hitPointsOriginal = 30;
		this.stopanim = false;
		this.ForceUpdateSeconds = 60;
		this.SwitchNetworkView = false;
		this.ResetRidgidOnStart = true;
		this.RestartAnimNetJoin = false;
		this.DetachFromParent = true;
		this.KillChildren = false;
		this.Dependents = 0;
		this.bLeaf = false;
		this.AcceptMaxLifeInfo = true;
		this.MaxLife = 0;
		this.UseServerMaxLife = false;
		this.CatchRPCAnim = false;
		this.TheOffset = 4310431;
		this.TheOffset2 = 4310431f;
		this.TempDependents = -1;
		this.bForceUpdate = false;
		this.bHitPositionOwner = false;
		this.iTempCamDistance = 100;
		this.bGotHit = false;
		this.TheDefaultLayer = 0;
		this.TheCurrentLayer1 = 0;
		this.TheCurrentLayer2 = 0;
		this.TheLastLayer = -1;
		this.TheMeshEnabled = true;
		this.TheRigidKinematic = true;
		this.TheRigidUseGravity = false;
		this.TheColiderTrigger = false;
		this.iTDistroCount = 0;
		this.sTDistroCount = string.Empty;
		this.sDistroName = string.Empty;
		this.TheBoxColliderX = 0.001f;
		this.TheBoxColliderY = 0.001f;
		this.TheBoxColliderZ = 0.001f;
		this.bAlwaysForceUpdate = false;
		this.bAnimateLighthouseBeam = false;
		this.bSkipNextUpdate = false;
		this.iPlayerconnectedState = 0;
		this.iPlayerConnectedWait = 0;
		this.DeathCheck = 0;
		this.ifnScriptPatchState = 0;
		this.iFixedUpdateState = 0;
		this.iDebugCount = 0;
		this.sScriptPatchType = "anything";
		this.bDidFirstUpdate = false;
		// Starts above 20 so that the first timed sync is not held back.
		this.iSinceDistroPacket = 20.0001f;
		this.iSinceCollision = 0.0001f;
		this.iSinceCollision2 = 0.0001f;
		this.iAlternator = 0;
		this.iSinceUpdatedSomething = 0;
		this.iSinceUpdatedMax = 20;
		this.ifnBoyancyEnableState = 0;
		this.bDoUpdate = false;
		this.bParent = false;
		this.iSendDataCount = 100;
		this.iDelay2State = 0;
		this.ifnWakeUpState = 0;
		this.TempMaxDamage = 710000;
		this.iRecordState = 4310431;
		this.iRewindState = 4310431;
		this.aRecPosition = new UnityScript.Lang.Array();
		this.aRecRotation = new UnityScript.Lang.Array();
		this.iRecCounter = 0;
		this.iSinceRepaired = 0.0001f;
		this.RecordRate = 0.05f;
		this.PlayRate = 0.096f;
		this.iRepair = 4310431;
		this.iRecordAlternator = 0;
		this.iSinceRecordSomething = 0;
		this.iRewCounter = 0;
		this.bFirstRewind = true;
		this.iRecordLength = 0;
		this.iSinceRecordFrame = 0.0001f;
		this.iSinceDeath = 0.0001f;
		this.bRecord = true;
		this.mag = 1f;
		this.ypos = 0f;
		this.ax = 4f;
		this.ay = 4f;
		this.dampCoeff = 0.2f;
		this.boyancy = 10f;
		this.randomTurn = 5f;
		this.WaterUnderPosition = 88.98789f;
		this.density = 997.0479f;
		this.bIAmServer = false;
		this.iSForceType = 0;
		this.iSForcePower = 0.001f;
		this.iSForceRadius = 0.001f;
		this.iSForceUpwards = 0.001f;
		this.vLastCollisionPosition = new Vector3(0f, 0f, 0f);
		this.vLastCollisionPosition2 = new Vector3(0f, 0f, 0f);
		this.iLastCollisionDistance = 0.0001f;
		this.bAllowCollisionImpact = false;
		this.bAllowTriggerImpact = false;
		this.TheCollisionName = string.Empty;
		this.TheLastCollisionName = "null";
		this.sDebugDamage = string.Empty;
		this.bAnimateTree = false;
		this.TreeBone2Scale = 1.00001f;
		this.TreeBone3Scale = 1.00001f;
		this.iTreeAnimSpeed = 1.001f;
		this.iGlobalAnimiSpeed = 0.3001f;
		this.iGlobalAnimiSpeed2 = 5.0001f;
		this.iAnimSlowMin = 0.1f;
		this.iTreeAnimState = 0;
		this.iTAS = 0;
		this.iTASTarget = 1.0001f;
		this.iTAR = 0;
		this.iTARTarget = 0.0001f;
		this.iTAH = 0;
		this.iTAHTarget = 0.0001f;
		this.bCreatedLeafAnim = false;
		this.iRotNegative = 1;
		this.bDebugHit = false;
		this.iLighthouseBeamSize = 1.0001f;
		this.iLighthouseBeamAnim = 0;
		this.iLighthouseFlareAnim = 0;
		this.iLightHouseFlareSize = 0.2001f;
		this.iLightHouseRotationRate = 30;
		this.iLightHouseSizeRate = 0.1f;
		this.iLightHouseMaxBeamSize = 1.5f;
		this.iLightHouseMinBeamSize = 0.5f;
		this.iLightHouseFlareSizeRate = 0.05f;
		this.iLightHouseFlareMin = 0.25f;
		this.iLightHouseFlareMax = 0.4f;
		this.iParticles = 1;
		this.bShowParticles = true;
	}

	/// <summary>
	/// Only 0 and 1 change the flag; any other value leaves it as it is.
	/// </summary>
	public void SetDetachFromParent(int TempDetachFromParent)
	{
		if (TempDetachFromParent == 0)
		{
			this.DetachFromParent = false;
		}
		if (TempDetachFromParent == 1)
		{
			this.DetachFromParent = true;
		}
	}

	public void SetMaxLife(int TempMaxLife)
	{
	}

	/// <summary>
	/// Scales hit points and makes the result the new original. At or above TheOffset, only the
	/// part above TheOffset is scaled: TheOffset + 100 with factor 2 gives TheOffset + 200. Below
	/// it, 30 with factor 1.5 gives 45. The value 777777 is left as it is. The checked cast throws
	/// OverflowException if the product leaves the int range.
	/// </summary>
	public void MultiplyHealth(float TempMultiply)
	{
		if (!(this.hitPoints < this.TheOffset))
		{
			if (checked(this.hitPoints - this.TheOffset) != 777777)
			{
				this.hitPoints = checked((int)((this.hitPoints - this.TheOffset) * TempMultiply + this.TheOffset));
				this.hitPointsOriginal = this.hitPoints;
			}
		}
		else if (this.hitPoints != 777777)
		{
			this.hitPoints = checked((int)(this.hitPoints * TempMultiply));
			this.hitPointsOriginal = this.hitPoints;
		}
	}

	public void HitPositionOwner()
	{
		this.bHitPositionOwner = true;
	}

	/// <summary>
	/// Decides whether to show hit particles. The particle level comes from the local settings,
	/// with distance limits of 80 units for level 1 and 300 for level 2 or more. For example, level
	/// 1 with the camera 150 units away shows nothing, while level 2 shows them. With no main
	/// camera, the previous distance is reused.
	/// </summary>
	public void HitPosition(Vector3 TempPosition)
	{
		if (!RuntimeServices.ToBool(this.LocalSettingsScript))
		{
			SetLocalScript();
		}
		if (RuntimeServices.ToBool(this.LocalSettingsScript))
		{
			this.iParticles = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iParticles"));
		}
		this.bShowParticles = true;
		if (this.iParticles == 0)
		{
			this.bShowParticles = false;
		}
		if (this.iParticles >= 1 || this.bHitPositionOwner)
		{
			if (this.iParticles == 1 || this.bHitPositionOwner)
			{
				this.iTempCamDistance = 80;
			}
			else if (this.iParticles >= 2)
			{
				this.iTempCamDistance = 300;
			}
			if (Camera.main != null)
			{
				this.iTempCameraDistance = Vector3.Distance(Camera.main.transform.position, TempPosition);
			}
			if ((double)this.iTempCameraDistance <= (double)this.iTempCamDistance || this.bHitPositionOwner)
			{
				this.bShowParticles = true;
			}
			else
			{
				this.bShowParticles = false;
			}
		}
		if (this.ParticlePrefab != null && this.bShowParticles)
		{
			this.TempParticlePosition = TempPosition;
			if (Camera.main)
			{
				this.TempParticleRotation = Camera.main.transform.rotation;
			}
			this.CloneParticlePrefab = (Transform)UnityEngine.Object.Instantiate(this.ParticlePrefab, this.TempParticlePosition, this.TempParticleRotation);
		}
		// Cleared so that the owner override covers only this one call.
		bHitPositionOwner = false;
	}

	/// <summary>
	/// Sets the particle rotation for the next spawn; HitPosition replaces it with the camera
	/// rotation whenever a main camera exists.
	/// </summary>
	public void HitRotation(Quaternion TempRotation)
	{
		this.TempParticleRotation = TempRotation;
	}

	/// <summary>
	/// Entry point for damage messages. It wakes this rigidbody and its children, records the hit,
	/// and subtracts damage unless a rewind is running. On the server, the first time points reach
	/// zero while intact, it fills the hub with a type 2 packet and sends DistroInfo. This method
	/// does not set done itself.
	/// </summary>
	public void ApplyDamage(float damage)
	{
		// Debug text made of the damage and a random number from 1 to 99.
		this.sDebugDamage = RuntimeServices.op_Addition(RuntimeServices.op_Addition(damage.ToString(), " "), UnityEngine.Random.Range(1, 100).ToString());
		StartCoroutine_Auto(fnWakeUp());
		((!(this.transform != null)) ? null : this.transform).BroadcastMessage("fnWakeUp", SendMessageOptions.DontRequireReceiver);
		this.bGotHit = true;
		this.iLastDamage = damage;
		// A hit-point value of 777777 can only be lowered by damage of exactly 777777.
		if (this.hitPoints != 777777 || (double)damage == 777777.0)
		{
			if (checked(this.iRewindState - this.TheOffset) <= 0)
			{
				this.hitPoints = checked((int)(this.hitPoints - damage));
			}
		}
		fnHitAnim();
		if (this.bIAmServer)
		{
			if (this.hitPoints <= 0f)
			{
				if (!this.done)
				{
					this.LastPosition = this.transform.localPosition;
					this.LastRotation = this.transform.localRotation;
					this.LastScale = this.transform.localScale;
					this.LastVelocity = Vector3.zero;
					this.LastAngularVelocity = Vector3.zero;
					// The transform is cached here because the hub fields below read it.
					this.TheTransform = ((this.transform != null) ? this.transform : null);
					if (this.TheTransform.parent == null)
					{
						this.bParent = false;
					}
					else
					{
						this.bParent = true;
					}
					if (!RuntimeServices.ToBool(this.DistructoHubScript))
					{
						FindDistructoHub();
					}
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroName", this.TheTransform.name);
					if (!this.TheTransform)
					{
						this.TheTransform = ((this.transform != null) ? this.transform : null);
					}
					if (this.TheTransform.parent != null)
					{
						RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroParentName", ((this.TheTransform.parent != null) ? this.TheTransform.parent.transform : null).name);
					}
					else
					{
						RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroParentName", "null");
					}
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroPos", this.TheTransform.localPosition);
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroRot", this.TheTransform.localRotation);
					if ((bool)this.TheRigidBody)
					{
						RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroVel", this.TheRigidBody.velocity);
						RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroAngVel", this.TheRigidBody.angularVelocity);
					}
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroScale", this.TheTransform.localScale);
					RuntimeServices.SetProperty(this.DistructoHubScript, "iDistroInfoType", 2);
					RuntimeServices.SetProperty(this.DistructoHubScript, "done", this.done);
					RuntimeServices.SetProperty(this.DistructoHubScript, "bParent", this.bParent);
					RuntimeServices.SetProperty(this.DistructoHubScript, "dead", this.dead);
					RuntimeServices.SetProperty(this.DistructoHubScript, "iRewindState", this.iRewindState);
					RuntimeServices.SetProperty(this.DistructoHubScript, "iSForceType", this.iSForceType);
					RuntimeServices.SetProperty(this.DistructoHubScript, "vSForceForce", this.vSForceForce);
					RuntimeServices.SetProperty(this.DistructoHubScript, "vSForcePos", this.vSForcePos);
					RuntimeServices.SetProperty(this.DistructoHubScript, "iSForcePower", this.iSForcePower);
					RuntimeServices.SetProperty(this.DistructoHubScript, "iSForceRadius", this.iSForceRadius);
					RuntimeServices.SetProperty(this.DistructoHubScript, "iSForceUpwards", this.iSForceUpwards);
					UnityRuntimeServices.Invoke(this.DistructoHubScript, "SendMessage", new object[] { "DistroInfo", this.TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
					// Restarts the 20-second gate so that Update does not send a timed packet
					// right after this one.
					this.iSinceDistroPacket = 0.001f;
				}
			}
		}
	}

	/// <summary>
	/// Counts down dependent notifications. With Dependents 3, the first call sets TempDependents
	/// from -1 to 3 and then 2, and the third call reaches 0; on the server, an intact object then
	/// deals itself 777777 damage.
	/// </summary>
	public void DepedentUpdate()
	{
		if (this.Dependents > 0)
		{
			if (this.TempDependents == -1)
			{
				this.TempDependents = this.Dependents;
			}
			this.TempDependents = checked(this.TempDependents - 1);
			if (this.bIAmServer)
			{
				if (this.TempDependents <= 0)
				{
					if (!this.done)
					{
						ApplyDamage(777777f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves this object to a layer unless its name contains terrain or water. Layer 8 hides the
	/// lens flare; other layers show it again only if the object is intact. TheLastLayer is
	/// recorded even when the layer is not changed.
	/// </summary>
	public void ChangeLayer(int TempLayer)
	{
		if (!(this.TheGameObject != null))
		{
			this.TheGameObject = ((this.gameObject != null) ? this.gameObject : null);
		}
		this.TheLastLayer = TempLayer;
		if (this.TheGameObject != null)
		{
			if (!((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("terrain"))
			{
				if (!((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("water"))
				{
					this.TheGameObject.layer = TempLayer;
					if (this.TheLensFlare)
					{
						if (TempLayer == 8)
						{
							this.TheLensFlare.enabled = false;
						}
						else if (!this.done)
						{
							this.TheLensFlare.enabled = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Finds the "_Server_Universe" object and its ServerSettings component by name, and caches
	/// both so that later calls skip the search.
	/// </summary>
	public void FindServerSettings()
	{
		if (this.ServerSettings == null)
		{
			this.ServerSettings = GameObject.Find("_Server_Universe");
		}
		if (this.ServerSettings != null)
		{
			if (RuntimeServices.EqualityOperator(this.ServerSettingsScript, null))
			{
				this.ServerSettingsScript = ((!(this.ServerSettings != null)) ? null : this.ServerSettings.GetComponent("ServerSettings"));
			}
		}
	}

	/// <summary>
	/// Finds "_Local_Settings" and its LocalSettings component, but only while no script is cached
	/// yet.
	/// </summary>
	public void SetLocalScript()
	{
		if (RuntimeServices.EqualityOperator(this.LocalSettingsScript, null))
		{
			if (this.LocalSettings == null)
			{
				this.LocalSettings = GameObject.Find("_Local_Settings");
			}
			if (this.LocalSettings != null)
			{
				if (RuntimeServices.EqualityOperator(this.LocalSettingsScript, null))
				{
					this.LocalSettingsScript = ((!(this.LocalSettings != null)) ? null : this.LocalSettings.GetComponent("LocalSettings"));
				}
			}
		}
	}

	/// <summary>
	/// Finds "_Distructo_Hub" and its DistructoHub component, and caches them; ApplyDamage and
	/// SendData write to this script.
	/// </summary>
	public void FindDistructoHub()
	{
		if (this.DistructoHub == null)
		{
			this.DistructoHub = GameObject.Find("_Distructo_Hub");
		}
		if (this.DistructoHub != null)
		{
			if (RuntimeServices.EqualityOperator(this.DistructoHubScript, null))
			{
				this.DistructoHubScript = ((!(this.DistructoHub != null)) ? null : this.DistructoHub.GetComponent("DistructoHub"));
			}
		}
	}

	/// <summary>
	/// Makes the name unique through the hub counter. For "crate" with a counter of 41, the counter
	/// becomes 42 and the name becomes "crate-42". Names that already contain "-" are kept.
	/// TheTransform must be set, as Start does before calling.
	/// </summary>
	public void UniqueNameCheck()
	{
		if (!this.TheTransform.name.Contains("-"))
		{
			if (!this.OldDistructoName)
			{
				if (RuntimeServices.ToBool(this.DistructoHubScript))
				{
					RuntimeServices.SetProperty(this.DistructoHubScript, "DistroNameCount", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(this.DistructoHubScript, "DistroNameCount"), 1));
					this.TheTransform.name = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.TheTransform.name, "-"), RuntimeServices.GetProperty(this.DistructoHubScript, "DistroNameCount").ToString());
				}
			}
		}
	}

	/// <summary>
	/// Caches components and takes the snapshot that Repair restores; it ends by calling Repair
	/// itself, so the object starts in a clean, unbroken state.
	/// </summary>
	public void Start()
	{
		// Light objects with 400 or more hit points are cut down to 300 before the original value
		// is captured.
		if (((!(this.gameObject != null)) ? null : this.gameObject).name.StartsWith("bn_main_light") || ((!(this.gameObject != null)) ? null : this.gameObject).name.StartsWith("bn_part_light"))
		{
			if (this.hitPoints >= 400)
			{
				this.hitPoints = 300;
			}
		}
		if (!this.OldDistructoName)
		{
			if (typeof(NetworkView) != null)
			{
				if (this.bEditMode)
				{
					UnityEngine.Object.DestroyImmediate(this.GetComponent(typeof(NetworkView)));
				}
				else
				{
					UnityEngine.Object.Destroy(this.GetComponent(typeof(NetworkView)));
				}
			}
		}
		this.bGotHit = false;
		if (!RuntimeServices.ToBool(this.TheBoyancyScript))
		{
			this.TheBoyancyScript = this.gameObject.GetComponent("Boyancy");
		}
		if (this.TheGameObject == null)
		{
			this.TheGameObject = ((this.gameObject != null) ? this.gameObject : null);
		}
		// Certain object names get buoyancy allowed, and ammo_box is also forced to float.
		if (((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("ammo_box")
			|| ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("board")
			|| ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("ammo_box")
			|| ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("roof")
			|| ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("metal_panel"))
		{
			this.bAllowBoyancy = true;
		}
		if (((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.Contains("ammo_box"))
		{
			this.bForceBoyancy = true;
		}
		this.aRecPosition.Clear();
		this.aRecRotation.Clear();
		this.iLastScaleBeforeZero = new Vector3(0f, 0f, 0f);
		FindServerSettings();
		if (!RuntimeServices.ToBool(this.DistructoHubScript))
		{
			FindDistructoHub();
		}
		// Staggers objects: the hub counter is increased and wraps to 0 once it passes
		// iSinceUpdatedMax. With a counter of 7, this object's first throttled tick comes 13
		// frames later.
		if (RuntimeServices.ToBool(this.DistructoHubScript))
		{
			RuntimeServices.SetProperty(this.DistructoHubScript, "iDistroCounter1", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(this.DistructoHubScript, "iDistroCounter1"), 1));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(this.DistructoHubScript, "iDistroCounter1"), this.iSinceUpdatedMax)))
			{
				RuntimeServices.SetProperty(this.DistructoHubScript, "iDistroCounter1", 0);
			}
			this.iSinceRecordSomething = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.DistructoHubScript, "iDistroCounter1"));
			this.iSinceUpdatedSomething = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.DistructoHubScript, "iDistroCounter1"));
		}
		// Local transform snapshot that Repair restores.
		this.TheGameObject = ((this.gameObject != null) ? this.gameObject : null);
		this.TheLocalParent = this.TheGameObject.transform.parent;
		this.TheLocalPosition = this.TheGameObject.transform.localPosition;
		this.TheLocalRotation = this.TheGameObject.transform.localRotation;
		this.TheLocalScale = this.TheGameObject.transform.localScale;
		this.TheTransform = ((this.transform != null) ? this.transform : null);
		if (this.TheTransform.name.Contains("ammo_box"))
		{
			this.bAlwaysForceUpdate = true;
		}
		UniqueNameCheck();
		if (this.bEditMode)
		{
			if (this.networkView)
			{
				((!(this.networkView != null)) ? null : this.networkView).stateSynchronization = NetworkStateSynchronization.Off;
				((!(this.networkView != null)) ? null : this.networkView).observed = null;
			}
		}
		if (this.bEditMode)
		{
			fnScriptPatch(this.sScriptPatchType);
		}
		if (!this.bEditMode)
		{
			if (this.ForceUpdateSeconds == 60)
			{
				this.ForceUpdateSeconds = 30;
			}
			SetLocalScript();
			this.MaxVisibilityDistance = 50f;
			this.TheDefaultLayer = ((!(this.TheGameObject != null)) ? null : this.TheGameObject).layer;
			this.TheBoxCollider = (BoxCollider)((!(this.TheGameObject != null)) ? null : this.TheGameObject.GetComponent(typeof(BoxCollider)));
			if (this.TheBoxCollider)
			{
				this.TheBoxColliderX = ((!(this.TheBoxCollider != null)) ? null : this.TheBoxCollider).size.x;
				this.TheBoxColliderY = ((!(this.TheBoxCollider != null)) ? null : this.TheBoxCollider).size.y;
				this.TheBoxColliderZ = ((!(this.TheBoxCollider != null)) ? null : this.TheBoxCollider).size.z;
			}
			this.TheMeshRender = ((!(this.TheGameObject != null)) ? null : this.TheGameObject.GetComponent(typeof(MeshRenderer)));
			if (!RuntimeServices.ToBool(this.TheMeshRender))
			{
				this.TheMeshRender = ((!(this.TheGameObject != null)) ? null : this.TheGameObject.GetComponent(typeof(SkinnedMeshRenderer)));
			}
			if (RuntimeServices.ToBool(this.TheMeshRender))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetProperty(this.TheMeshRender, "enabled")))
				{
					this.TheMeshEnabled = true;
				}
				else
				{
					this.TheMeshEnabled = false;
				}
			}
			this.TheRigidBody = (Rigidbody)((!(this.TheGameObject != null)) ? null : this.TheGameObject.GetComponent(typeof(Rigidbody)));
			this.TheRigidBody = (Rigidbody)((!(this.TheGameObject != null)) ? null : this.TheGameObject.GetComponent(typeof(Rigidbody)));
			if (this.ResetRidgidOnStart)
			{
				if ((bool)this.TheRigidBody)
				{
					this.TheRigidBody.isKinematic = true;
					if (!(this.TheRigidBody.mass > 0.1f))
					{
						this.TheRigidBody.useGravity = false;
					}
					else
					{
						this.TheRigidBody.useGravity = true;
					}
				}
			}
			// Takes the server's ServerMaxLife unless MaxLife is below -1 or the object refuses
			// the server value.
			if (this.MaxLife >= -1)
			{
				if (this.AcceptMaxLifeInfo)
				{
					if (!RuntimeServices.EqualityOperator(this.ServerSettingsScript, null))
					{
						this.MaxLife = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.ServerSettingsScript, "ServerMaxLife"));
					}
				}
			}
			// Leaf-type objects live half as long: 60 becomes 30.
			if (this.gameObject.name.StartsWith("bn_pl_a")
                || this.gameObject.name.StartsWith("bn_leafer_a")
                || this.gameObject.name.StartsWith("bn_fan_a"))
			{
				this.MaxLife = this.MaxLife / 2;
			}
		}
		this.hitPointsOriginal = this.hitPoints;
		if ((bool)this.TheRigidBody)
		{
			this.TheRigidKinematic = this.TheRigidBody.isKinematic;
			this.TheRigidUseGravity = this.TheRigidBody.useGravity;
		}
		this.TheCollider = (Collider)((!(this.TheGameObject != null)) ? null : this.TheGameObject.GetComponent(typeof(Collider)));
		if ((bool)this.TheCollider)
		{
			this.TheColiderTrigger = this.TheCollider.isTrigger;
		}
		this.iSinceDeath = 0.0001f;
		this.bFirstRewind = true;
		fnInitTreeAnim();
		if (this.KillChildren)
		{
			if (!this.ChildrenNode)
			{
				this.ChildrenNode = ((this.transform != null) ? this.transform : null);
			}
		}
		// Passes Repair's 2-second gate and marks the object done, so that Repair rebuilds the
		// rigidbody and resets all state, clearing done again.
		this.iSinceRepaired = 10.001f;
		this.done = true;
		Repair();
		if (((!(this.gameObject != null)) ? null : this.gameObject).name.StartsWith("bn_lhouse_beam"))
		{
			this.bAnimateLighthouseBeam = true;
		}
	}

	public IEnumerator fnPlayerConnected()
	{
		yield break;
	}

	/// <summary>
	/// Sets DeathCheck to 1, then to 2 after the delay, so that the next server tick marks the
	/// piece dead.
	/// </summary>
	public IEnumerator DelayDeathCheck(float iTempDelay)
	{
		this.DeathCheck = 1;
		yield return new WaitForSeconds(iTempDelay);
		this.DeathCheck = 2;
	}

	public void fnScriptPatch(string sType)
	{
		if (bEditMode)
		{
			this.ifnScriptPatchState = 1;
			this.ifnScriptPatchState = 0;
		}
	}

	public void fnScriptPatchNow()
	{
		fnScriptPatch(this.sScriptPatchType);
	}

	public void Update()
	{
		bool flag = true;
		// Timers advance with real frame time; the counters below count frames.
		this.iSinceRepaired += 1.0001f * UnityEngine.Time.deltaTime;
		this.iSinceDistroPacket += 1.0001f * UnityEngine.Time.deltaTime;
		this.iSinceCollision += 1.0001f * UnityEngine.Time.deltaTime;
		this.iSinceCollision2 += 1.0001f * UnityEngine.Time.deltaTime;
		this.iSinceRecordSomething = checked(this.iSinceRecordSomething + 1);
		this.iSinceUpdatedSomething = checked(this.iSinceUpdatedSomething + 1);
		if (this.done)
		{
			this.iSinceDeath += 1.0001f * UnityEngine.Time.deltaTime;
			if (this.iSinceDeath >= 777777777.0)
			{
				this.iSinceDeath = 777777777f;
			}
		}
		// Records or rewinds once every iSinceUpdatedMax frames; fnRecord shortens this to every
		// frame while a mode is active.
		if (this.bRecord && this.iSinceRecordSomething >= this.iSinceUpdatedMax)
		{
			this.iSinceRecordSomething = 0;
			fnRecord();
		}
		// Heavy block, run every iSinceUpdatedMax frames, which is 20 by default.
		if (this.iSinceUpdatedSomething >= this.iSinceUpdatedMax)
		{
			this.iSinceUpdatedSomething = 0;
			if (RuntimeServices.ToBool(this.ServerSettingsScript))
			{
				this.bIAmServer = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(this.ServerSettingsScript, "bIAmServer"));
			}
			if (this.iSinceRepaired > 100000.0)
			{
				this.iSinceRepaired = 100000f;
			}
			if (this.iSinceDistroPacket > 100000.0)
			{
				this.iSinceDistroPacket = 100000f;
			}
			if (this.iSinceCollision > 100000.0)
			{
				this.iSinceCollision = 100000f;
			}
			if (this.iSinceCollision2 > 100000.0)
			{
				this.iSinceCollision2 = 100000f;
			}
			if (this.iSinceRecordSomething > 100000)
			{
				this.iSinceRecordSomething = 100000;
			}
			if (this.iSinceUpdatedSomething > 100000)
			{
				this.iSinceUpdatedSomething = 100000;
			}
			if (!this.bEditMode)
			{
				if (this.ForceUpdateSeconds > 0)
				{
					if (this.bIAmServer)
					{
						if (this.done)
						{
							if (!this.dead)
							{
								// With MaxLife 30, a piece broken 30 seconds ago gets DeathCheck 2
								// and is marked dead on the server, and the packet timer is raised
								// to 20 so that its state is sent on the next sync.
								if (this.MaxLife > 0)
								{
									if (this.hitPoints != 777777)
									{
										if (this.DeathCheck == 0)
										{
											if (this.iSinceDeath >= (double)this.MaxLife)
											{
												this.DeathCheck = 2;
											}
										}
										if (!(this.DeathCheck < 2))
										{
											this.dead = true;
											this.iFixedUpdateState = 0;
											if (this.iSinceDistroPacket < 20f)
											{
												this.iSinceDistroPacket = 20f;
											}
										}
									}
								}
							}
						}
						// Schedules the next sync 1 to 19 seconds after ForceUpdateSeconds, so 31
						// to 49 seconds at 30. It sends only after the first pass, with no rewind
						// or repair running, when the object is broken, dead or always updated,
						// and once 20 seconds have passed since the last packet.
						if (this.iFixedUpdateState == 0)
						{
							this.iFixedUpdateState = checked(this.iFixedUpdateState + 1);
							if (!this.bSkipNextUpdate)
							{
								if (this.bDidFirstUpdate == flag)
								{
									if (this.iRewindState == this.TheOffset)
									{
										if (this.iRepair == this.TheOffset)
										{
											if (this.done || this.dead || this.bAlwaysForceUpdate)
											{
												if (!(this.iSinceDistroPacket < 20f))
												{
													SendData();
												}
											}
										}
									}
								}
							}
							this.bDidFirstUpdate = true;
							this.bSkipNextUpdate = false;
							this.StartCoroutine_Auto(Delay(checked((float)this.ForceUpdateSeconds + UnityEngine.Random.Range(1, 20))));
						}
					}
				}
			}
			// Broken pieces get the buoyancy check on every throttled tick; the guard in
			// fnBoyancyEnable limits it to once per 3 seconds.
			if (this.done)
			{
				this.StartCoroutine_Auto(fnBoyancyEnable());
			}
			// Objects with 777777 hit points that were hit, or that force buoyancy, get buoyancy
			// reset to its default, and InitBoyancy is sent when that default is 0.1 or less.
			if (this.hitPoints - this.TheOffset == 777777 || this.hitPoints == 777777 || this.bForceBoyancy)
			{
				if ((bool)this.TheTransform)
				{
					if (this.bGotHit || this.bForceBoyancy)
					{
						this.StartCoroutine_Auto(fnBoyancyEnable());
						if (RuntimeServices.ToBool(this.TheBoyancyScript))
						{
							RuntimeServices.SetProperty(this.TheBoyancyScript, "boyancy", RuntimeServices.GetProperty(this.TheBoyancyScript, "BoyancyDefault"));
							if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(this.TheBoyancyScript, "boyancy"), 0.1f)))
							{
								this.TheGameObject.SendMessage("InitBoyancy", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
			}
		}
		if (this.bAnimateTree)
		{
			fnAnimateTree();
		}
		if (this.bAnimateLighthouseBeam)
		{
			if (!this.done)
			{
				fnAnimateLighthouseBeam();
			}
		}
	}

	/// <summary>
	/// Switches the buoyancy component on for non-kinematic bodies and off for kinematic ones. It
	/// needs the component, a rigidbody and a collider, and buoyancy must be allowed. Calls made
	/// during the 3-second cooldown do nothing.
	/// </summary>
	public IEnumerator fnBoyancyEnable()
	{
		if (this.ifnBoyancyEnableState == 0)
		{
			this.ifnBoyancyEnableState = 1;
			if (RuntimeServices.ToBool(this.TheBoyancyScript) && (bool)this.TheRigidBody && (bool)this.TheCollider && this.bAllowBoyancy)
			{
				if (!this.TheRigidBody.isKinematic)
				{
					if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(this.TheBoyancyScript, "enabled")))
					{
						RuntimeServices.SetProperty(this.TheBoyancyScript, "enabled", true);
					}
				}
				else if (RuntimeServices.ToBool(RuntimeServices.GetProperty(this.TheBoyancyScript, "enabled")))
				{
					RuntimeServices.SetProperty(this.TheBoyancyScript, "enabled", false);
				}
			}
			yield return new WaitForSeconds(3f);
			this.ifnBoyancyEnableState = 0;
		}
	}

	/// <summary>
	/// Sends the current state if the transform changed since the last send, if a send is forced,
	/// or on every sixth call. Only the server writes the hub, with packet type 1. The update flags
	/// are cleared at the end on every machine.
	/// </summary>
	public void SendData()
	{
		if (!this.TheTransform)
		{
			this.TheTransform = ((this.transform != null) ? this.transform : null);
		}
		if (this.LastPosition != this.TheTransform.localPosition)
		{
			this.LastPosition = this.TheTransform.localPosition;
			this.bDoUpdate = true;
		}
		if (this.LastRotation != this.TheTransform.localRotation)
		{
			this.LastRotation = this.TheTransform.localRotation;
			this.bDoUpdate = true;
		}
		if (this.LastScale != this.TheTransform.localScale)
		{
			this.LastScale = this.TheTransform.localScale;
			this.bDoUpdate = true;
		}
		if (this.bForceUpdate)
		{
			this.bDoUpdate = true;
		}
		// With the starting value of 100, the first call reaches 101, resets to 0 and forces a
		// send.
		this.iSendDataCount = checked(this.iSendDataCount + 1);
		if (!(this.iSendDataCount < 6))
		{
			this.iSendDataCount = 0;
			this.bDoUpdate = true;
		}
		if (this.bDoUpdate)
		{
			if (this.bIAmServer)
			{
				this.LastPosition = this.TheTransform.localPosition;
				this.LastRotation = this.TheTransform.localRotation;
				this.LastScale = this.TheTransform.localScale;
				if (this.TheTransform.parent == null)
				{
					this.bParent = false;
				}
				else
				{
					this.bParent = true;
				}
				if (!RuntimeServices.ToBool(this.DistructoHubScript))
				{
					FindDistructoHub();
				}
				if (!this.TheTransform)
				{
					this.TheTransform = ((this.transform != null) ? this.transform : null);
				}
				RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroName", this.TheTransform.name);
				if (this.TheTransform.parent != null)
				{
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroParentName", ((this.TheTransform.parent != null) ? this.TheTransform.parent.transform : null).name);
				}
				else
				{
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroParentName", "null");
				}
				RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroPos", this.TheTransform.localPosition);
				RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroRot", this.TheTransform.localRotation);
				if ((bool)this.TheRigidBody)
				{
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroVel", this.TheRigidBody.velocity);
					RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroAngVel", this.TheRigidBody.angularVelocity);
				}
				RuntimeServices.SetProperty(this.DistructoHubScript, "vTDistroScale", this.TheTransform.localScale);
				RuntimeServices.SetProperty(this.DistructoHubScript, "iDistroInfoType", 1);
				RuntimeServices.SetProperty(this.DistructoHubScript, "done", this.done);
				RuntimeServices.SetProperty(this.DistructoHubScript, "bParent", this.bParent);
				RuntimeServices.SetProperty(this.DistructoHubScript, "dead", this.dead);
				RuntimeServices.SetProperty(this.DistructoHubScript, "iRewindState", this.iRewindState);
				RuntimeServices.SetProperty(this.DistructoHubScript, "iSForceType", this.iSForceType);
				RuntimeServices.SetProperty(this.DistructoHubScript, "vSForceForce", this.vSForceForce);
				RuntimeServices.SetProperty(this.DistructoHubScript, "vSForcePos", this.vSForcePos);
				RuntimeServices.SetProperty(this.DistructoHubScript, "iSForcePower", this.iSForcePower);
				RuntimeServices.SetProperty(this.DistructoHubScript, "iSForceRadius", this.iSForceRadius);
				RuntimeServices.SetProperty(this.DistructoHubScript, "iSForceUpwards", this.iSForceUpwards);
				UnityRuntimeServices.Invoke(this.DistructoHubScript, "SendMessage", new object[] { "DistroInfo", this.TheTransform.name, SendMessageOptions.DontRequireReceiver }, typeof(MonoBehaviour));
				this.iSinceDistroPacket = 0.001f;
			}
		}
		this.bForceUpdate = false;
		this.bDoUpdate = false;
	}

	/// <summary>
	/// Aligns the Last values with the current transform, so that the next SendData sees no
	/// movement unless the object moves again.
	/// </summary>
	public void ForceData()
	{
		this.LastPosition = this.transform.localPosition;
		this.LastRotation = this.transform.localRotation;
		this.LastScale = this.transform.localScale;
		if (((!(this.transform != null)) ? null : this.transform).parent == null)
		{
			this.bParent = false;
		}
		else
		{
			this.bParent = true;
		}
	}

	/// <summary>
	/// Reopens the sync scheduling in Update once the wait ends.
	/// </summary>
	public IEnumerator Delay(float iTempDelay)
	{
		yield return new WaitForSeconds(iTempDelay);
		this.iFixedUpdateState = 0;
	}

	public IEnumerator Delay2(float iTempDelay2)
	{
		yield return new WaitForSeconds(iTempDelay2);
		this.iDelay2State = 0;
	}

	/// <summary>
	/// After the wait, forces one SendData call, which still writes the hub only on the server.
	/// </summary>
	public IEnumerator DelayForceUpdate(float iTempDelay2)
	{
		yield return new WaitForSeconds(iTempDelay2);
		this.bForceUpdate = true;
		this.SendData();
	}

	public void ForcePosition(Vector3 TempPosition)
	{
	}

	public void ForceRotation(Quaternion TempRotation)
	{
	}

	public void ForceScale(Vector3 TempScale)
	{
	}

	public void ForceParent()
	{
	}

	/// <summary>
	/// Unparents this object unless SetDead has already hidden it; deaddone is not changed here.
	/// </summary>
	public void DeadDone()
	{
		if (!this.deaddone)
		{
			((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).parent = null;
		}
	}

	/// <summary>
	/// Marks the piece dead and refreshes the rewind and repair states. Unless a rewind is running,
	/// it freezes the body, hides the mesh, saves the scale, reparents the piece under DeathParent
	/// and zeroes its scale. The scale is saved before it is zeroed so that fnRewind can restore
	/// it.
	/// </summary>
	public void SetDead()
	{
		this.dead = true;
		if (RuntimeServices.ToBool(this.ServerSettingsScript))
		{
			this.iRewindState = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.ServerSettingsScript, "iRewind"));
			this.iRepair = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.ServerSettingsScript, "iRepair"));
		}
		if (!this.deaddone)
		{
			if (this.iRewindState == this.TheOffset)
			{
				if ((bool)this.TheRigidBody)
				{
					this.TheRigidBody.isKinematic = true;
				}
				if (RuntimeServices.ToBool(this.TheMeshRender))
				{
					RuntimeServices.SetProperty(this.TheMeshRender, "enabled", false);
				}
				// Only the first scale is kept; after zeroing, a second call would otherwise save
				// the zero vector.
				if (this.iLastScaleBeforeZero == new Vector3(0f, 0f, 0f))
				{
					this.iLastScaleBeforeZero = ((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localScale;
				}
				if (this.DeathParent != null)
				{
					((!(this.gameObject != null)) ? null : this.gameObject.transform).parent = this.DeathParent;
				}
				((!(this.TheTransform != null)) ? null : this.TheTransform).localScale = new Vector3(0f, 0f, 0f);
				this.deaddone = true;
			}
		}
	}

	/// <summary>
	/// Applies a received state: a done flag breaks the object, a missing parent unparents it
	/// unless it is hidden, and done together with dead hides it through SetDead.
	/// </summary>
	public void ForceAll(Vector3 TempPosition, Quaternion TempRotation, Vector3 TempScale, bool Tempdone, bool TempParent, bool TempDead)
	{
		if (Tempdone)
		{
			DetachSelf();
		}
		if (!TempParent)
		{
			if (!this.deaddone)
			{
				((!(this.gameObject != null)) ? null : this.gameObject.transform).parent = null;
			}
		}
		if (Tempdone)
		{
			if (TempDead)
			{
				this.dead = true;
				SetDead();
			}
		}
	}

	/// <summary>
	/// Breaks the object, then copies the received velocities, but only onto a body that is not
	/// kinematic.
	/// </summary>
	public void DestructSelf(Vector3 TempPosition, Quaternion TempRotation, Vector3 TempScale, bool Tempdone, bool TempParent, Vector3 TempVelocity, Vector3 TempAngularVelocity)
	{
		DetachSelf();
		if ((bool)((!(this.gameObject != null)) ? null : this.gameObject).rigidbody)
		{
			if (!((!(this.gameObject != null)) ? null : this.gameObject).rigidbody.isKinematic)
			{
				((!(this.gameObject != null)) ? null : this.gameObject).rigidbody.velocity = TempVelocity;
				((!(this.gameObject != null)) ? null : this.gameObject).rigidbody.angularVelocity = TempAngularVelocity;
			}
		}
	}

	/// <summary>
	/// Breaks the object once, while it is not yet done. It starts pose recording, notifies
	/// dependents, shrinks colliders, frees the body, applies the pending force and spawns death
	/// particles. done is set early so that the damage later broadcast by KillAllChildren does not
	/// report this object again. TheRigidBody and LocalSettingsScript must both exist here.
	/// </summary>
	public void DetachSelf()
	{
		if (!this.done)
		{
			this.iSinceDeath = 0.0001f;
			this.bFirstRewind = true;
			this.aRecPosition.Clear();
			this.aRecRotation.Clear();
			// Starts recording for fnRecord, which stops it again after 5 seconds or 2000 samples.
			this.iRecordState = checked(1 + this.TheOffset);
			this.done = true;
			if (this.Dependent1 != null)
			{
				((!(this.Dependent1 != null)) ? null : this.Dependent1).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent2 != null)
			{
				((!(this.Dependent2 != null)) ? null : this.Dependent2).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent3 != null)
			{
				((!(this.Dependent3 != null)) ? null : this.Dependent3).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent4 != null)
			{
				((!(this.Dependent4 != null)) ? null : this.Dependent4).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent5 != null)
			{
				((!(this.Dependent5 != null)) ? null : this.Dependent5).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent6 != null)
			{
				((!(this.Dependent6 != null)) ? null : this.Dependent6).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent7 != null)
			{
				((!(this.Dependent7 != null)) ? null : this.Dependent7).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent8 != null)
			{
				((!(this.Dependent8 != null)) ? null : this.Dependent8).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent9 != null)
			{
				((!(this.Dependent9 != null)) ? null : this.Dependent9).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.Dependent10 != null)
			{
				((!(this.Dependent10 != null)) ? null : this.Dependent10).SendMessage("DepedentUpdate", SendMessageOptions.DontRequireReceiver);
			}
			if (this.KillChildren)
			{
				KillAllChildren();
				KillAllChildren();
				KillAllChildren();
				KillAllChildren();
				KillAllChildren();
			}
			// Colliders of names starting with bn_ shrink to 80% in x and y, so 2 by 1 by 1
			// becomes 1.6 by 0.8 by 1; leaf-type prefixes are then flattened on one axis.
			if ((bool)this.TheBoxCollider)
			{
				if (((!(this.TheTransform != null)) ? null : this.TheTransform).name.StartsWith("bn_"))
				{
					Vector3 size = this.TheBoxCollider.size;
					size.x = this.TheBoxCollider.size.x * 0.8f;
					this.TheBoxCollider.size = size;
					size = this.TheBoxCollider.size;
					size.y = this.TheBoxCollider.size.y * 0.8f;
					this.TheBoxCollider.size = size;
				}
				if (((!(this.TheTransform != null)) ? null : this.TheTransform).name.StartsWith("bn_pl_a"))
				{
					Vector3 size = this.TheBoxCollider.size;
					size.z = 0f;
					this.TheBoxCollider.size = size;
				}
				else if (((!(this.TheTransform != null)) ? null : this.TheTransform).name.StartsWith("bn_fan_a"))
				{
					Vector3 size = this.TheBoxCollider.size;
					size.y = 0f;
					this.TheBoxCollider.size = size;
				}
				else if (((!(this.TheTransform != null)) ? null : this.TheTransform).name.StartsWith("bn_leafer_a"))
				{
					Vector3 size = this.TheBoxCollider.size;
					size.y = 0f;
					this.TheBoxCollider.size = size;
				}
			}
			// Only bodies heavier than 0.1 get gravity; the body turns non-kinematic in either
			// case.
			if (!(this.TheRigidBody.mass > 0.1f))
			{
				this.TheRigidBody.useGravity = false;
			}
			else
			{
				this.TheRigidBody.useGravity = true;
			}
			this.TheRigidBody.isKinematic = false;
			if (this.DetachFromParent)
			{
				if ((bool)this.DetachTransform)
				{
					this.TheTransform.parent = this.DetachTransform;
				}
			}
			if (this.stopanim)
			{
				if (this.animobject != null)
				{
					this.animobject.Stop();
				}
			}
			if (!RuntimeServices.ToBool(this.TheBoyancyScript))
			{
				this.TheBoyancyScript = this.gameObject.GetComponent("Boyancy");
			}
			this.StartCoroutine_Auto(fnBoyancyEnable());
			if (RuntimeServices.ToBool(this.TheBoyancyScript))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetProperty(this.TheBoyancyScript, "enabled")))
				{
					this.gameObject.SendMessage("InitBoyancy", SendMessageOptions.DontRequireReceiver);
				}
			}
			// The break pose is the first recorded sample, so a full rewind ends here.
			this.aRecPosition.Add(this.TheTransform.localPosition);
			this.aRecRotation.Add(this.TheTransform.localRotation);
			// done is true and dead is false at this point, so a pending force set by SetForceType
			// is applied now.
			ApplyForce();
			if (RuntimeServices.ToBool(this.LocalSettingsScript))
			{
				this.iParticles = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iParticles"));
			}
			if (this.iParticles <= 0)
			{
				this.bShowParticles = false;
			}
			this.bLeaf = false;
			if (((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.StartsWith("bn_pl_a")
                || ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.StartsWith("bn_leafer_a")
                || ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.StartsWith("bn_fan_a")
                || ((!(this.TheGameObject != null)) ? null : this.TheGameObject).name.StartsWith("bn_fan_small"))
			{
				this.bLeaf = true;
			}
			this.iFPS = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iFPS"));
            if (this.DeathParticlePrefab != null && this.bShowParticles && this.bGotHit && !this.bLeaf && this.iFPS >= 15)
			{
				this.TempParticlePosition = ((!(this.TheTransform != null)) ? null : this.TheTransform).position;
				if (Camera.main)
				{
					this.TempParticleRotation = Camera.main.transform.rotation;
				}
				this.CloneParticlePrefab = (Transform)UnityEngine.Object.Instantiate(this.DeathParticlePrefab, this.TempParticlePosition, this.TempParticleRotation);
			}
			if ((bool)this.TheLensFlare)
			{
				this.TheLensFlare.enabled = false;
			}
			// With a MaxLife of 1, the mesh is hidden at once on break.
			if (this.MaxLife == 1)
			{
				if (RuntimeServices.ToBool(this.TheMeshRender))
				{
					RuntimeServices.SetProperty(this.TheMeshRender, "enabled", false);
				}
			}
			// Opens the 20-second gate so that the next scheduled sync sends the break.
			this.iSinceDistroPacket = 100f;
			if (this.Tree)
			{
				if ((bool)this.DistructoHighSkin)
				{
					if ((bool)this.DistructoLowSkin)
					{
						((!(this.DistructoHighSkin != null)) ? null : this.DistructoHighSkin.gameObject).layer = LayerMask.NameToLayer("trees_high");
					}
				}
			}
		}
	}

	/// <summary>
	/// Wakes the rigidbody and records the pose. If the pose is unchanged 3 seconds later, it puts
	/// the body back to sleep. A new run can only start after that.
	/// </summary>
	public IEnumerator fnWakeUp()
	{
		if (this.ifnWakeUpState == 0)
		{
			this.ifnWakeUpState = 1;
			if ((bool)this.rigidbody)
			{
				this.rigidbody.WakeUp();
			}
			if ((bool)this.TheTransform)
			{
				this.tLastPosition = this.TheTransform.position;
				this.tLastRotation = this.TheTransform.rotation;
			}
			yield return new WaitForSeconds(3f);
			if ((bool)this.TheRigidBody && (bool)this.TheTransform && this.tLastPosition == this.TheTransform.position && this.tLastRotation == this.TheTransform.rotation)
			{
				this.TheRigidBody.Sleep();
			}
			this.ifnWakeUpState = 0;
		}
	}

	/// <summary>
	/// Broadcasts 710000 damage to ChildrenNode and all of its descendants, which includes this
	/// object when ChildrenNode is its own transform.
	/// </summary>
	public void KillAllChildren()
	{
		if (this.ChildrenNode != null)
		{
			this.TempMaxDamage = 710000;
			this.TempTransform = ((this.ChildrenNode != null) ? this.ChildrenNode : null);
			((!(this.TempTransform != null)) ? null : this.TempTransform).BroadcastMessage("ApplyDamage", (float)TempMaxDamage, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Loops the "Take 001" clip, but only for objects that accept these calls and are intact.
	/// </summary>
	public void PlayAnim()
	{
		if (this.CatchRPCAnim)
		{
			if (!this.done)
			{
				if (!this.dead)
				{
					if ((bool)((!(this.gameObject != null)) ? null : this.gameObject).animation)
					{
						((!(this.gameObject != null)) ? null : this.gameObject).animation.wrapMode = WrapMode.Loop;
						((!(this.gameObject != null)) ? null : this.gameObject).animation.CrossFade("Take 001");
					}
				}
			}
		}
	}

	/// <summary>
	/// Switches the animation to play once, so that the current loop finishes and stops.
	/// </summary>
	public void StopAnim()
	{
		if (this.CatchRPCAnim)
		{
			if (!this.done)
			{
				if (!this.dead)
				{
					if ((bool)((!(this.gameObject != null)) ? null : this.gameObject).animation)
					{
						((!(this.gameObject != null)) ? null : this.gameObject).animation.wrapMode = WrapMode.Once;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the coroutine guards and death state, so that new waits and syncs can start. On the
	/// server, the next SendData call is also forced to send.
	/// </summary>
	public void ResetCheckpoint()
	{
		this.TheLastLayer = -1;
		this.ifnWakeUpState = 0;
		this.iPlayerconnectedState = 0;
		this.DeathCheck = 0;
		this.iFixedUpdateState = 0;
		this.iDelay2State = 0;
		this.ifnBoyancyEnableState = 0;
		if (this.bIAmServer)
		{
			this.iSendDataCount = 100;
			this.StartCoroutine_Auto(fnPlayerConnected());
		}
		this.bGotHit = false;
		if (RuntimeServices.ToBool(this.TheBoyancyScript))
		{
			RuntimeServices.SetProperty(this.TheBoyancyScript, "boyancy", RuntimeServices.GetProperty(this.TheBoyancyScript, "BoyancyDefault"));
			RuntimeServices.SetProperty(this.TheBoyancyScript, "enabled", false);
		}
	}

	/// <summary>
	/// Puts the tree's skin layer back and resets the hit pose, sway and stretch to their starting
	/// values.
	/// </summary>
	public void TreeRepair()
	{
		if (this.Tree)
		{
			if ((bool)this.DistructoHighSkin)
			{
				if ((bool)this.DistructoLowSkin)
				{
					((!(this.DistructoHighSkin != null)) ? null : this.DistructoHighSkin.gameObject).layer = LayerMask.NameToLayer("trees_high_nowater");
				}
			}
		}
		if (this.bAnimateTree)
		{
			if ((bool)this.TreeBone2)
			{
				if ((bool)this.TreeBone3)
				{
					this.iTreeAnimState = 0;
					this.iTAH = 0;
					this.iTAR = 0;
					this.iTAS = 0;
					this.iTAHTarget = 0f;
					this.iTARTarget = 0f;
					this.iTASTarget = 1f;
					((!(this.transform != null)) ? null : this.transform).localRotation = this.TAHQ_A_1;
					((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation = this.TAHQ_B_1;
					((!(this.TreeBone3 != null)) ? null : this.TreeBone3).localRotation = this.TAHQ_C_1;
					Vector3 localScale = ((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localScale;
					localScale.z = this.iTASTarget * this.TreeBone2Scale;
					((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localScale = localScale;
				}
			}
		}
	}

	/// <summary>
	/// Restores the snapshot from Start, at most once every 2 seconds. For a broken piece, the
	/// rigidbody is destroyed and recreated, carrying over only mass, drag, angular drag and frozen
	/// rotation. Parent, transform, collider, renderer and body flags are restored only where they
	/// differ, then all break, death and record state is cleared.
	/// </summary>
	public void Repair()
	{
		if (!(this.iSinceRepaired < 2f))
		{
			if ((bool)this.TheRigidBody)
			{
				if (this.done)
				{
					this.tpMass = this.TheRigidBody.mass;
					this.tpDrag = this.TheRigidBody.drag;
					this.tpAngularDrag = this.TheRigidBody.angularDrag;
					this.tpFreezeRotation = this.TheRigidBody.freezeRotation;
					if ((UnityEngine.Object)this.TheRigidBody != null)
					{
						// DestroyImmediate removes the old body at once, so that AddComponent on
						// the next line can add a new one in the same frame.
						UnityEngine.Object.DestroyImmediate(this.TheRigidBody);
					}
					this.TheRigidBody = (Rigidbody)((!(this.TheGameObject != null)) ? null : this.TheGameObject.AddComponent(typeof(Rigidbody)));
					if ((bool)this.TheRigidBody)
					{
						this.TheRigidBody.mass = RuntimeServices.UnboxSingle(this.tpMass);
						this.TheRigidBody.drag = RuntimeServices.UnboxSingle(this.tpDrag);
						this.TheRigidBody.angularDrag = RuntimeServices.UnboxSingle(this.tpAngularDrag);
						this.TheRigidBody.freezeRotation = RuntimeServices.UnboxBoolean(this.tpFreezeRotation);
					}
				}
			}
			TreeRepair();
			this.iSinceRepaired = 0.0001f;
			this.iSinceDeath = 0.0001f;
			this.bFirstRewind = true;
			this.bForceUpdate = false;
			this.bDoUpdate = false;
			this.bParent = true;
			this.hitPoints = this.hitPointsOriginal;
			this.iLastScaleBeforeZero = new Vector3(0f, 0f, 0f);
			if ((bool)this.TheBoxCollider)
			{
				Vector3 size = this.TheBoxCollider.size;
				size.x = this.TheBoxColliderX;
				this.TheBoxCollider.size = size;
				size = this.TheBoxCollider.size;
				size.y = this.TheBoxColliderY;
				this.TheBoxCollider.size = size;
				size = this.TheBoxCollider.size;
				size.z = this.TheBoxColliderZ;
				this.TheBoxCollider.size = size;
			}
			if (RuntimeServices.ToBool(this.TheMeshRender))
			{
				if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.TheMeshRender, "enabled"), this.TheMeshEnabled))
				{
					RuntimeServices.SetProperty(this.TheMeshRender, "enabled", this.TheMeshEnabled);
				}
			}
			if (this.TheGameObject != null)
			{
				if (this.TheLocalParent != null)
				{
					if (((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).parent != this.TheLocalParent)
					{
						((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).parent = this.TheLocalParent;
					}
				}
				if (!RuntimeServices.EqualityOperator(this.TheLocalPosition, null))
				{
					if (((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localPosition != this.TheLocalPosition)
					{
						((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localPosition = this.TheLocalPosition;
					}
				}
				if (!RuntimeServices.EqualityOperator(this.TheLocalRotation, null))
				{
					if (((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localRotation != this.TheLocalRotation)
					{
						((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localRotation = this.TheLocalRotation;
					}
				}
				if (!RuntimeServices.EqualityOperator(this.TheLocalScale, null))
				{
					if (((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localScale != this.TheLocalScale)
					{
						((!(this.TheGameObject != null)) ? null : this.TheGameObject.transform).localScale = this.TheLocalScale;
					}
				}
			}
			if ((bool)this.TheRigidBody)
			{
				if (!(this.TheRigidBody.isKinematic == this.TheRigidKinematic))
				{
					this.TheRigidBody.isKinematic = this.TheRigidKinematic;
				}
				if (!(this.TheRigidBody.useGravity == this.TheRigidUseGravity))
				{
					this.TheRigidBody.useGravity = this.TheRigidUseGravity;
				}
			}
			if ((bool)this.TheCollider)
			{
				if (!(this.TheCollider.isTrigger == this.TheColiderTrigger))
				{
					this.TheCollider.isTrigger = this.TheColiderTrigger;
				}
			}
			// Resets the dependent countdown so that the object needs all Dependents notifications
			// again.
			this.TempDependents = this.Dependents;
			this.done = false;
			this.dead = false;
			this.deaddone = false;
			ResetCheckpoint();
			this.aRecPosition.Clear();
			this.aRecRotation.Clear();
			this.bGotHit = false;
			if (RuntimeServices.ToBool(this.TheBoyancyScript))
			{
				RuntimeServices.SetProperty(this.TheBoyancyScript, "boyancy", RuntimeServices.GetProperty(this.TheBoyancyScript, "BoyancyDefault"));
				RuntimeServices.SetProperty(this.TheBoyancyScript, "enabled", false);
			}
			if ((bool)this.TheLensFlare)
			{
				if (!(((!(this.TheGameObject != null)) ? null : this.TheGameObject).layer == 8))
				{
					this.TheLensFlare.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Handles the record, rewind and repair modes. Repair and rewind states come from the server
	/// settings; repair runs when iRepair is above TheOffset, and rewind only on broken pieces.
	/// While any mode is active, iSinceRecordSomething is set to the maximum so that Update calls
	/// this method again on the next frame.
	/// </summary>
	public void fnRecord()
	{
		this.iSinceRecordFrame += UnityEngine.Time.deltaTime * 1.0001f;
		if (RuntimeServices.EqualityOperator(this.ServerSettingsScript, null))
		{
			FindServerSettings();
		}
		if (RuntimeServices.ToBool(this.ServerSettingsScript))
		{
			this.iRewindState = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.ServerSettingsScript, "iRewind"));
			this.iRepair = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.ServerSettingsScript, "iRepair"));
			if (!(checked(this.iRepair - this.TheOffset) < 1))
			{
				Repair();
				this.iSinceRecordSomething = this.iSinceUpdatedMax;
			}
		}
		if (!(checked(this.iRewindState - this.TheOffset) < 1))
		{
			if (this.done)
			{
				this.iRecordState = this.TheOffset;
				fnRewind();
				this.iSinceRecordSomething = this.iSinceUpdatedMax;
			}
		}
		if (!(checked(this.iRecordState - this.TheOffset) < 1))
		{
			if (this.bRecord)
			{
				this.iSinceRecordSomething = this.iSinceUpdatedMax;
				// A sample is stored only when both position and rotation have changed since the
				// last sample; a piece that only moves or only turns is not recorded.
				if (!(this.iSinceRecordFrame < this.RecordRate))
				{
					this.iSinceRecordFrame = 0.0001f;
					if (this.iLastRecPosition != this.TheTransform.localPosition)
					{
						if (this.iLastRecRotation != this.TheTransform.localRotation)
						{
							this.iLastRecPosition = this.TheTransform.localPosition;
							this.iLastRecRotation = this.TheTransform.localRotation;
							this.aRecPosition.Add(this.TheTransform.localPosition);
							this.aRecRotation.Add(this.TheTransform.localRotation);
							this.iRecordLength = this.aRecPosition.length;
						}
					}
				}
				// Recording stops 5 seconds after the break or at 2000 samples, whichever comes
				// first.
				if (!(this.iSinceDeath < 5.0) || !(this.iRecordLength < 2000))
				{
					this.iRecordState = this.TheOffset;
				}
			}
		}
	}

	/// <summary>
	/// Plays the recording backwards one sample per step, popping from the end. The interval is
	/// PlayRate times the time scale, so 0.048 seconds at a time scale of 0.5. The first step makes
	/// the piece visible, kinematic and full-size again. Once the lists are empty, the piece stays
	/// at the break pose.
	/// </summary>
	public void fnRewind()
	{
		bool flag = true;
		this.iSinceRecordFrame += UnityEngine.Time.deltaTime * 1.0001f;
		if (!(this.iSinceRecordFrame < this.PlayRate * UnityEngine.Time.timeScale))
		{
			if (this.bRecord)
			{
				this.iSinceRecordFrame = 0.0001f;
				if (this.aRecPosition.length >= 1)
				{
					if (this.aRecRotation.length >= 1)
					{
						this.iRecordLength = this.aRecPosition.length;
						if (this.bFirstRewind)
						{
							this.bFirstRewind = false;
							this.dead = true;
							this.iSinceDeath = 0.0001f;
							if (this.iLastScaleBeforeZero != new Vector3(0f, 0f, 0f))
							{
								if (((!(this.TheTransform != null)) ? null : this.TheTransform).localScale != this.iLastScaleBeforeZero)
								{
									((!(this.TheTransform != null)) ? null : this.TheTransform).localScale = this.iLastScaleBeforeZero;
								}
								this.iLastScaleBeforeZero = new Vector3(0f, 0f, 0f);
							}
							if (RuntimeServices.ToBool(this.TheMeshRender))
							{
								if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.TheMeshRender, "enabled"), true))
								{
									RuntimeServices.SetProperty(this.TheMeshRender, "enabled", true);
								}
							}
							if ((bool)this.TheRigidBody)
							{
								if (this.TheRigidBody.isKinematic != flag)
								{
									this.TheRigidBody.isKinematic = true;
								}
							}
							TreeRepair();
						}
						// Both lists are indexed by the rotation list's length, because the two
						// lists grow and shrink together.
						if (!RuntimeServices.EqualityOperator(((!(this.TheTransform != null)) ? null : this.TheTransform).localPosition, this.aRecPosition[checked(this.aRecRotation.length - 1)]))
						{
							((!(this.TheTransform != null)) ? null : this.TheTransform).localPosition = (Vector3)aRecPosition[checked(aRecRotation.length - 1)];
						}
						if (!RuntimeServices.EqualityOperator(((!(this.TheTransform != null)) ? null : this.TheTransform).localRotation, this.aRecRotation[checked(this.aRecRotation.length - 1)]))
						{
							((!(this.TheTransform != null)) ? null : this.TheTransform).localRotation = (Quaternion)aRecRotation[checked(aRecRotation.length - 1)];
						}
						this.aRecPosition.RemoveAt(checked(this.aRecRotation.length - 1));
						this.aRecRotation.RemoveAt(checked(this.aRecRotation.length - 1));
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds an ax by ay grid of points across the collider's x and z size, and lowers the centre
	/// of mass by 0.5. With 4 by 4, the offsets are -0.5, -1/6, 1/6 and 0.5 of the size; mag is
	/// mass / 16 * 100, so 12.5 for a mass of 2.
	/// </summary>
	public void fnBouncyInit()
	{
		if ((bool)this.TheRigidBody)
		{
			if ((bool)this.TheCollider)
			{
				this.mag = this.TheRigidBody.mass / unchecked(this.ax * this.ay) * 100f;
				this.TheRigidBody.centerOfMass = new Vector3(0f, 0.5f * -1f, 0f);
				Vector3 size = this.TheCollider.bounds.size;
				float z = size.z;
				float x = size.x;
				this.blobs = new UnityScript.Lang.Array();
				this.blobs.length = checked((int)(this.ax * this.ay));
				int blobIndex = 0;
				float stepX = 1f / (this.ax - 1f);
				float stepY = 1f / (this.ay - 1f);
				int ix = 0;
				while (ix < this.ax)
				{
					int iy = 0;
					while (iy < this.ay)
					{
						this.blobs[blobIndex] = new Vector3((0.5f * -1f + ix * stepX) * x, 0f, (0.5f * -1f + iy * stepY) * z) + (Vector3.up * this.ypos);
						blobIndex = checked(blobIndex + 1);
						iy = checked(iy + 1);
					}
					ix = checked(ix + 1);
				}
			}
		}
	}

	/// <summary>
	/// Below the water height, the body gets a random torque of up to randomTurn per axis, and its
	/// vertical speed is eased toward the negative of gravity. With gravity at -9.81, the target is
	/// 9.8101, approached by a deltaTime fraction per call.
	/// </summary>
	public void fnBouncy()
	{
		if ((bool)this.TheRigidBody)
		{
			if ((bool)this.TheCollider)
			{
				if (!this.TheRigidBody.isKinematic)
				{
					if (!(((!(this.TheTransform != null)) ? null : this.TheTransform).position.y > this.WaterUnderPosition))
					{
						this.boyancy = (Physics.gravity.y - 0.0001f) * -1f;
						this.TheRigidBody.AddRelativeTorque(UnityEngine.Random.Range(this.randomTurn * -1f, this.randomTurn), UnityEngine.Random.Range(this.randomTurn * -1f, this.randomTurn), UnityEngine.Random.Range(this.randomTurn * -1f, this.randomTurn));
						this.TheRigidBody.velocity = Vector3.Lerp(this.TheRigidBody.velocity, new Vector3(this.TheRigidBody.velocity.x, this.boyancy, this.TheRigidBody.velocity.z), UnityEngine.Time.deltaTime);
					}
				}
			}
		}
	}

	/// <summary>
	/// Zero is ignored, so a pending force type stays until ApplyForce uses it.
	/// </summary>
	public void SetForceType(int tiSForceType)
	{
		if (tiSForceType != 0)
		{
			this.iSForceType = tiSForceType;
		}
	}

	public void SetForceForce(Vector3 tvSForceForce)
	{
		this.vSForceForce = tvSForceForce;
	}

	public void SetForcePos(Vector3 tvSForcePos)
	{
		this.vSForcePos = tvSForcePos;
	}

	public void SetForcePower(float tiSForcePower)
	{
		if (!((double)tiSForcePower == 0.0))
		{
			this.iSForcePower = tiSForcePower;
		}
	}

	public void SetForceRadius(float tiSForceRadius)
	{
		if (!((double)tiSForceRadius == 0.0))
		{
			this.iSForceRadius = tiSForceRadius;
		}
	}

	public void SetForceUpwards(float tiSForceUpwards)
	{
		if (!((double)tiSForceUpwards == 0.0))
		{
			this.iSForceUpwards = tiSForceUpwards;
		}
	}

	/// <summary>
	/// Applies the pending force once, only to a broken piece that is not dead, then resets the
	/// type to 0.
	/// </summary>
	public void ApplyForce()
	{
		if (this.done)
		{
			if (!this.dead)
			{
				if (this.iSForceType == 1)
				{
					if ((bool)this.TheRigidBody)
					{
						this.TheRigidBody.AddForceAtPosition(this.vSForceForce, this.vSForcePos);
					}
				}
				else if (this.iSForceType == 2)
				{
					if ((bool)this.TheRigidBody)
					{
						this.TheRigidBody.AddExplosionForce(this.iSForcePower, this.vSForcePos, this.iSForceRadius, this.iSForceUpwards);
					}
				}
				this.iSForceType = 0;
			}
		}
	}

	/// <summary>
	/// Spawns impact particles and sound for collisions at most every 0.5 seconds, never during a
	/// rewind. Players without _bullet in the name are skipped unless this is a tree. The other
	/// object must be named for water or terrain, or have a rigidbody. Spawns also need 1.5 units
	/// of movement since the last spawn and a new object name.
	/// </summary>
	public void OnCollisionEnter(Collision TheCollision)
	{
		if (!(this.iSinceCollision < 0.5f))
		{
			if (!(checked(this.iRewindState - this.TheOffset) > 0))
			{
				this.iSinceCollision = 0.0001f;
				this.bAllowCollisionImpact = true;
				if (RuntimeServices.ToBool(this.LocalSettingsScript))
				{
					this.iParticles = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iParticles"));
				}
				if (this.iParticles <= 0)
				{
					this.bAllowCollisionImpact = false;
				}
				// While intact, the last spawn point is reset to the origin, so the 1.5-unit
				// spacing is measured from there.
				if (!this.done)
				{
					this.vLastCollisionPosition = new Vector3(0f, 0f, 0f);
				}
				else if (!(((!(this.TheTransform != null)) ? null : this.TheTransform).position.y > this.WaterUnderPosition)
					|| !((double)((!(TheCollision != null)) ? null : TheCollision.transform).position.y > this.WaterUnderPosition))
				{
					this.bAllowCollisionImpact = false;
				}
				if (!this.bShowParticles)
				{
					if (!(bool)this.TheLensFlare)
					{
						this.bAllowCollisionImpact = false;
					}
				}
				if ((bool)this.TheLensFlare)
				{
					if (this.done)
					{
						this.bAllowCollisionImpact = false;
					}
				}
				if (this.bAllowCollisionImpact)
				{
					this.TheCollisionName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty((!(TheCollision != null)) ? null : TheCollision.gameObject, "name"), typeof(string));
					if (!this.TheCollisionName.Contains("player_")
                        || this.TheCollisionName.Contains("_bullet")
                        || this.bAnimateTree)
                    {
                        if (this.TheCollisionName.Contains("water")
                                || this.TheCollisionName.Contains("Water")
                                || this.TheCollisionName.Contains("terrain")
                                || this.TheCollisionName.Contains("Terrain")
                                || (bool)((!(TheCollision != null)) ? null : TheCollision.rigidbody))
						{
							if (this.CollisionParticlePrefab != null)
							{
								this.iLastCollisionDistance = Vector3.Distance(((!(this.TheTransform != null)) ? null : this.TheTransform).position, this.vLastCollisionPosition);
								if (!(this.iLastCollisionDistance < 1.5f))
								{
									if (this.TheCollisionName != this.TheLastCollisionName)
									{
										this.vLastCollisionPosition = ((!(this.TheTransform != null)) ? null : this.TheTransform).position;
										this.TempParticlePosition = ((!(this.TheTransform != null)) ? null : this.TheTransform).position;
										this.TheLastCollisionName = this.TheCollisionName;
										if (this.TheCollisionName.Contains("player_")
                                            || this.TheCollisionName.Contains("_bullet")
                                            || this.TheCollisionName.Contains("water")
                                            || this.TheCollisionName.Contains("terrain"))
										{
											this.TheLastCollisionName = "null";
										}
										if ((bool)this.TheLensFlare)
										{
											if (this.bIAmServer)
											{
												ApplyDamage(100f);
											}
										}
										if (Camera.main)
										{
											this.TempParticleRotation = Camera.main.transform.rotation;
										}
										this.CloneParticlePrefab = (Transform)UnityEngine.Object.Instantiate(this.CollisionParticlePrefab, this.TempParticlePosition, this.TempParticleRotation);
										if ((bool)this.CloneParticlePrefab)
										{
											// The copied sound is turned down by 30% once a piece
											// has been broken for 3 seconds or more.
											if (!(this.iSinceDeath < 3.0))
											{
												this.ImpactAudioSoruce = ((!(this.CloneParticlePrefab != null)) ? null : this.CloneParticlePrefab.GetComponent(typeof(AudioSource)));
												if (RuntimeServices.ToBool(this.ImpactAudioSoruce))
												{
													RuntimeServices.SetProperty(this.ImpactAudioSoruce, "volume", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.ImpactAudioSoruce, "volume"), 0.7f));
												}
											}
										}
										// Intact objects also start the tree hit reaction.
										if (!this.done)
										{
											fnHitAnim();
											return;
										}
									}
								}
							}
						}
                    }
				}
			}
		}
	}

	/// <summary>
	/// Spawns a water splash when a broken piece enters a trigger named for water, at most every
	/// 0.5 seconds and 1.5 units apart. The splash is set upright at a fixed height, and its sound
	/// is turned down by 30% after 3 seconds broken.
	/// </summary>
	public void OnTriggerEnter(Collider TheCollision)
	{
		if (!(this.iSinceCollision2 < 0.5f))
		{
			if (!(checked(this.iRewindState - this.TheOffset) > 0))
			{
				if (this.done)
                {
                    this.iSinceCollision2 = 0.0001f;
                    this.bAllowTriggerImpact = true;
                    if (RuntimeServices.ToBool(this.LocalSettingsScript))
                    {
                        this.iParticles = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iParticles"));
                    }
                    if (this.iParticles <= 0)
                    {
                        this.bAllowTriggerImpact = false;
                    }
                    if (!this.done)
                    {
                        this.vLastCollisionPosition2 = new Vector3(0f, 0f, 0f);
                    }
                    if (this.bAllowTriggerImpact)
                    {
                        if (!((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("player_")
                            || ((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("_bullet"))
                            if (((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("water")
                                || ((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("Water")
                                || ((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("terrain")
                                || ((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("Terrain")
                                || (bool)((!(TheCollision != null)) ? null : TheCollision.rigidbody))
                                if (((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("Water")
                                    || ((!(TheCollision != null)) ? null : TheCollision.gameObject).name.Contains("water"))
                                    if (this.WaterParticlePrefab != null)
                                    {
                                        if (this.bShowParticles)
                                        {
                                            this.iLastCollisionDistance = Vector3.Distance(((!(this.TheTransform != null)) ? null : this.TheTransform).position, this.vLastCollisionPosition2);
                                            if (!(this.iLastCollisionDistance < 1.5f))
                                            {
                                                this.vLastCollisionPosition2 = ((!(this.TheTransform != null)) ? null : this.TheTransform).position;
                                                this.TempParticlePosition = ((!(this.TheTransform != null)) ? null : this.TheTransform).position;
                                                if (Camera.main)
                                                {
                                                    this.TempParticleRotation = Camera.main.transform.rotation;
                                                }
                                                this.CloneParticlePrefab = (Transform)UnityEngine.Object.Instantiate(this.WaterParticlePrefab, this.TempParticlePosition, this.TempParticleRotation);
                                                ((!(this.CloneParticlePrefab != null)) ? null : this.CloneParticlePrefab.transform).localEulerAngles = new Vector3(0f, 0f, 0f);
                                                float surfaceY = 88.88788f - 0.01f;
                                                Vector3 position = ((!(this.CloneParticlePrefab != null)) ? null : this.CloneParticlePrefab.transform).position;
                                                position.y = surfaceY;
                                                ((!(this.CloneParticlePrefab != null)) ? null : this.CloneParticlePrefab.transform).position = position;
                                                if ((bool)this.CloneParticlePrefab)
                                                {
                                                    if (!(this.iSinceDeath < 3.0))
                                                    {
                                                        this.ImpactAudioSoruce = ((!(this.CloneParticlePrefab != null)) ? null : this.CloneParticlePrefab.GetComponent(typeof(AudioSource)));
                                                        if (RuntimeServices.ToBool(this.ImpactAudioSoruce))
                                                        {
                                                            RuntimeServices.SetProperty(this.ImpactAudioSoruce, "volume", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(this.ImpactAudioSoruce, "volume"), 0.7f));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                    }
                }
			}
		}
	}

	/// <summary>
	/// Starts the tree hit reaction only when the object is animated, idle, intact, not rewinding
	/// and one of its skins is visible; it can also spawn leaf particles. DistructoLowSkin is read
	/// whenever the high skin is hidden.
	/// </summary>
	public void fnHitAnim()
	{
		if (this.bAnimateTree)
		{
			if ((bool)this.DistructoHighSkin)
			{
				if (this.iTreeAnimState == 0)
				{
					if (!this.done)
					{
						if (!(checked(this.iRewindState - this.TheOffset) > 0))
						{
							if (((Renderer)this.DistructoHighSkin).enabled || ((Renderer)this.DistructoLowSkin).enabled)
							{
								this.iTreeAnimState = 1;
								if (RuntimeServices.ToBool(this.LocalSettingsScript))
								{
									this.iParticles = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iParticles"));
								}
								if (this.iParticles <= 0)
								{
									this.bShowParticles = false;
								}
								if (this.LeafAnimParticlePrefab != null)
								{
									if (this.bShowParticles)
									{
										this.TempParticlePosition = ((!(this.TheTransform != null)) ? null : this.TheTransform).position;
										if (Camera.main)
										{
											this.TempParticleRotation = Camera.main.transform.rotation;
										}
										this.CloneParticlePrefab = (Transform)UnityEngine.Object.Instantiate(this.LeafAnimParticlePrefab, this.TempParticlePosition, this.TempParticleRotation);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs its main part once: it builds each end pose by rotating a bone, storing the rotation
	/// and rotating it back. Names containing fan bend less at the root and more on the second
	/// bone.
	/// </summary>
	public void fnInitTreeAnim()
	{
		if ((bool)this.TreeBone2)
		{
			if ((bool)this.TreeBone3)
			{
				this.iRotNegative = 1;
				this.TreeBone2Scale = ((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localScale.z;
				if (!this.bCreatedLeafAnim)
				{
					this.bCreatedLeafAnim = true;
					this.Treebone2Quaternion1 = ((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation;
					if (((!(this.gameObject != null)) ? null : this.gameObject).name.Contains("fan"))
					{
						((!(this.TreeBone2 != null)) ? null : this.TreeBone2).Rotate(0f, 0f, -30f);
					}
					else
					{
						((!(this.TreeBone2 != null)) ? null : this.TreeBone2).Rotate(0f, 0f, -20f);
					}
					this.Treebone2Quaternion2 = ((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation;
					((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation = this.Treebone2Quaternion1;
					this.TreeBone3Scale = ((!(this.TreeBone3 != null)) ? null : this.TreeBone3).localScale.z;
					this.TAHQ_A_1 = ((!(this.transform != null)) ? null : this.transform).localRotation;
					if (((!(this.gameObject != null)) ? null : this.gameObject).name.Contains("fan"))
					{
						((!(this.transform != null)) ? null : this.transform).Rotate(0f, 0f, -10f);
					}
					else
					{
						((!(this.transform != null)) ? null : this.transform).Rotate(0f, 0f, -20f);
					}
					((!(this.transform != null)) ? null : this.transform).Rotate(Vector3.right * (float)checked(30 * this.iRotNegative));
					this.TAHQ_A_2 = ((!(this.transform != null)) ? null : this.transform).localRotation;
					((!(this.transform != null)) ? null : this.transform).localRotation = this.TAHQ_A_1;
					this.TAHQ_B_1 = ((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation;
					((!(this.TreeBone2 != null)) ? null : this.TreeBone2).Rotate(0f, 0f, -30f);
					((!(this.TreeBone2 != null)) ? null : this.TreeBone2).Rotate(Vector3.right * (float)checked(-40 * iRotNegative));
					this.TAHQ_B_2 = ((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation;
					((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation = this.TAHQ_B_1;
					this.TAHQ_C_1 = ((!(this.TreeBone3 != null)) ? null : this.TreeBone3).localRotation;
					((!(this.TreeBone3 != null)) ? null : this.TreeBone3).Rotate(0f, 0f, -20f);
					this.TAHQ_C_2 = ((!(this.TreeBone3 != null)) ? null : this.TreeBone3).localRotation;
					((!(this.TreeBone3 != null)) ? null : this.TreeBone3).localRotation = this.TAHQ_C_1;
				}
			}
		}
	}

	/// <summary>
	/// Idle sway moves the second bone between its two sway rotations, at 0.3001 per second, so
	/// about 3.3 seconds per half-swing at speed 1, while non-fan objects also stretch between 0.6
	/// and 1.15. The hit reaction rises at 5.0001 per second, then decays in proportion to its
	/// value with a floor rate of 0.025. When it reaches 0, the sway is reset.
	/// </summary>
	public void fnAnimateTree()
	{
		if ((bool)this.DistructoHighSkin)
		{
			if (!(checked(this.iRewindState - this.TheOffset) > 0))
			{
				if (this.iTreeAnimState == 0 && !this.done)
				{
					if (((Renderer)this.DistructoHighSkin).enabled || ((Renderer)this.DistructoLowSkin).enabled)
					{
						if ((bool)this.TreeBone2)
						{
							if (!((!(this.transform != null)) ? null : this.transform).name.Contains("fan"))
							{
								if (this.iTAS == 0)
								{
									this.iTASTarget -= this.iGlobalAnimiSpeed * this.iTreeAnimSpeed * 0.5f * UnityEngine.Time.deltaTime;
									Vector3 localScale = this.TreeBone2.localScale;
									localScale.z = this.iTASTarget * this.TreeBone2Scale;
									this.TreeBone2.localScale = localScale;
									if (!(this.iTASTarget > 0.6f))
									{
										this.iTAS = 1;
									}
								}
								else if (this.iTAS == 1)
								{
									this.iTASTarget += this.iGlobalAnimiSpeed * this.iTreeAnimSpeed * 0.5f * UnityEngine.Time.deltaTime;
									Vector3 localScale = this.TreeBone2.localScale;
									localScale.z = this.iTASTarget * this.TreeBone2Scale;
									this.TreeBone2.localScale = localScale;
									if (!(this.iTASTarget < 1.15f))
									{
										this.iTAS = 0;
									}
								}
							}
							if (this.iTAR == 0)
							{
								this.iTARTarget += this.iGlobalAnimiSpeed * this.iTreeAnimSpeed * UnityEngine.Time.deltaTime;
								if (!(this.iTARTarget < 1f))
								{
									this.iTARTarget = 1f;
									this.iTARTarget -= this.iGlobalAnimiSpeed * this.iTreeAnimSpeed * UnityEngine.Time.deltaTime;
									this.iTAR = 1;
								}
							}
							else if (this.iTAR == 1)
							{
								this.iTARTarget -= this.iGlobalAnimiSpeed * this.iTreeAnimSpeed * UnityEngine.Time.deltaTime;
								if (!(this.iTARTarget > 0f))
								{
									this.iTARTarget = 0f;
									this.iTARTarget += this.iGlobalAnimiSpeed * this.iTreeAnimSpeed * UnityEngine.Time.deltaTime;
									this.iTAR = 0;
								}
							}
							((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation = Quaternion.Slerp(this.Treebone2Quaternion1, this.Treebone2Quaternion2, this.iTARTarget);
						}
					}
				}
				else if (this.iTreeAnimState == 1)
				{
					if (this.iTAH == 0)
					{
						this.iTAHTarget += this.iGlobalAnimiSpeed2 * this.iTreeAnimSpeed * UnityEngine.Time.deltaTime;
						if (!(this.iTAHTarget < 1f))
						{
							this.iTAHTarget = 1f;
							this.iTAHTarget -= this.iGlobalAnimiSpeed2 * this.iTreeAnimSpeed * 0.3f * UnityEngine.Time.deltaTime;
							this.iTAH = 1;
						}
					}
					if (this.iTAH == 1)
					{
						if (!(this.iTAHTarget < 0.025f))
						{
							this.iTAHTarget -= this.iGlobalAnimiSpeed2 * this.iTreeAnimSpeed * this.iTAHTarget * UnityEngine.Time.deltaTime;
						}
						else
						{
							this.iTAHTarget -= this.iGlobalAnimiSpeed2 * this.iTreeAnimSpeed * 0.025f * UnityEngine.Time.deltaTime;
						}
						if (!(this.iTAHTarget > 0f))
						{
							this.iTAHTarget = 0f;
							this.iTAH = 0;
							this.iTreeAnimState = 0;
							this.iTARTarget = 0f;
						}
					}
					((!(this.transform != null)) ? null : this.transform).localRotation = Quaternion.Slerp(this.TAHQ_A_1, this.TAHQ_A_2, this.iTAHTarget);
					if ((bool)this.TreeBone2)
					{
						if ((bool)this.TreeBone3)
						{
							((!(this.TreeBone2 != null)) ? null : this.TreeBone2).localRotation = Quaternion.Slerp(this.TAHQ_B_1, this.TAHQ_B_2, this.iTAHTarget);
							((!(this.TreeBone3 != null)) ? null : this.TreeBone3).localRotation = Quaternion.Slerp(this.TAHQ_C_1, this.TAHQ_C_2, this.iTAHTarget);
						}
					}
				}
			}
		}
		// Setting bDebugHit from the inspector starts one hit reaction on the next frame.
		if (this.bDebugHit)
		{
			this.iTreeAnimState = 1;
			this.bDebugHit = false;
		}
	}

	/// <summary>
	/// Turns the beam 30 degrees per second about z. Its scale moves between 0.5 and 1.5 at 0.1 per
	/// second, so 10 seconds each way, and the flare brightness moves between 0.25 and 0.4 at 0.05
	/// per second.
	/// </summary>
	public void fnAnimateLighthouseBeam()
	{
		if (!this.TheTransform)
		{
			this.TheTransform = ((this.transform != null) ? this.transform : null);
		}
		((!(this.TheTransform != null)) ? null : this.TheTransform).Rotate(0f, 0f, this.iLightHouseRotationRate * UnityEngine.Time.deltaTime);
		if (this.iLighthouseBeamAnim == 0)
		{
			this.iLighthouseBeamSize += unchecked((float)((double)this.iLightHouseSizeRate * (double)UnityEngine.Time.deltaTime));
			((!(this.TheTransform != null)) ? null : this.TheTransform).localScale = new Vector3(this.iLighthouseBeamSize, this.iLighthouseBeamSize, this.iLighthouseBeamSize);
			if (!(this.iLighthouseBeamSize < this.iLightHouseMaxBeamSize))
			{
				this.iLighthouseBeamAnim = 1;
			}
		}
		else if (this.iLighthouseBeamAnim == 1)
		{
			this.iLighthouseBeamSize -= unchecked((float)((double)this.iLightHouseSizeRate * (double)UnityEngine.Time.deltaTime));
			((!(this.TheTransform != null)) ? null : this.TheTransform).localScale = new Vector3(this.iLighthouseBeamSize, this.iLighthouseBeamSize, this.iLighthouseBeamSize);
			if (!(this.iLighthouseBeamSize > this.iLightHouseMinBeamSize))
			{
				this.iLighthouseBeamAnim = 0;
			}
		}
		if ((bool)this.TheLensFlare)
		{
			if (this.iLighthouseFlareAnim == 0)
			{
				this.iLightHouseFlareSize += unchecked((float)((double)this.iLightHouseFlareSizeRate * (double)UnityEngine.Time.deltaTime));
				this.TheLensFlare.brightness = this.iLightHouseFlareSize;
				if (!(this.iLightHouseFlareSize < this.iLightHouseFlareMax))
				{
					this.iLighthouseFlareAnim = 1;
				}
			}
			else if (this.iLighthouseFlareAnim == 1)
			{
				this.iLightHouseFlareSize -= unchecked((float)((double)this.iLightHouseFlareSizeRate * (double)UnityEngine.Time.deltaTime));
				this.TheLensFlare.brightness = this.iLightHouseFlareSize;
				if (!(this.iLightHouseFlareSize > this.iLightHouseFlareMin))
				{
					this.iLighthouseFlareAnim = 0;
				}
			}
		}
	}

	public void Main()
	{
	}
}
