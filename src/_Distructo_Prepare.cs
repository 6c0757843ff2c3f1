/*
 * An editor-time component that, while running in edit mode, treats its public bool fields as
 * one-frame commands: Update checks each flag, runs the matching preparation, positioning,
 * randomizing or unique-generation calls, then clears the flag. On the first Update it finds a
 * settings object in the scene and copies twelve material references from it by property name.
 * fnDestroy acts on whatever TheGameObject holds when it is called. It strips components, hides
 * pieces named "dead", and under hosts named "rock" gives proxy children name-dependent colliders
 * and a kinematic rigidbody. In a player build the component runs one Update and then disables
 * itself.
 */
#pragma warning disable 1591
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[ExecuteInEditMode]
public partial class _Distructo_Prepare : MonoBehaviour
{
    /// <summary>
    /// Inspector command flag: Update runs fnPrepare then fnPosition when it is true, then clears
    /// it together with GenerateUnique and RemoveUnique.
    /// </summary>
    public bool EXECUTE;
    public bool GenerateUnique;
    /// <summary>
    /// Handled by the same GenerateUniquePass call as GenerateUnique; only which flag is raised at
    /// call time differs here.
    /// </summary>
    public bool RemoveUnique;
    private string sColliderName = string.Empty;
    private float TheScale1 = 1.0001f;
    private Vector3 TheScale0;
    private float TheScale2 = 1.0001f;
    private float TheScaleFences = 1.0001f;
    /// <summary>
    /// Toggled by AlternateOffset between two presets: 1.112 and 4.8701.
    /// </summary>
    public float FenceGroundOffset = 1.112f;
    /// <summary>
    /// One-frame command; Update swaps FenceGroundOffset to the other preset and clears this flag.
    /// </summary>
    public bool AlternateOffset = false;
    public Material southern_wood_combined;
    public Material southern_wood_combined_low;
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
    /// Forced to true by fnFirstCheck for objects whose name starts with "fort_spawn"; nothing in
    /// this class sets it back to false.
    /// </summary>
    public bool AlternateTexture = false;
    public Material tree_trunk;
    public Material tree_trunk_low;
    public Material tree_leaves;
    public Material tree_leaves_low;
    public Transform SpecialDependent;
    /// <summary>
    /// Runs size, rotation, position and a GenerateUnique pass in one frame, then clears every
    /// command flag.
    /// </summary>
    public bool OneShot = false;
    public bool Position = false;
    public bool RandomRotation = false;
    public bool RandomSize = false;
    /// <summary>
    /// Compared against 35 each Update; any other value (including the default 0) triggers one
    /// EXECUTE run and is overwritten with 35.
    /// </summary>
    public int GlobalUpdate = 0;
    public bool DontAlterShields = false;
    /// <summary>
    /// Makes fnFirstCheck run on the first Update only.
    /// </summary>
    private bool bFirst = true;
    /// <summary>
    /// Cached by FindDistructoHub so GameObject.Find runs only while this is still null.
    /// </summary>
    private GameObject DistructoHub;
    private global::DistructoHub DistructoHubScript;
    private System.Object AlterChildrenScript;
    private GameObject LocalSettings;
    /// <summary>
    /// Dynamically typed; fnFirstCheck reads materials from it by property name, so those names
    /// must exist on the found component.
    /// </summary>
    private System.Object LocalSettingsScript;
    private int iTempCount = 0;
    private UnityEngine.Object[] GameObjectArray;
    /// <summary>
    /// Target of fnDestroy; it must be assigned before each call, because every branch reads its
    /// name and components.
    /// </summary>
    private GameObject TheGameObject;
    private Animation TheAnimation;
    private MeshRenderer TheMeshRenderer;
    private MeshRenderer LowResRockMeshRenderer;
    /// <summary>
    /// Set by fnDestroy to the last "lowres_rock" child whose MeshRenderer was hidden.
    /// </summary>
    private GameObject LowResRock;
    public SkinnedMeshRenderer TheSkinMeshRenderer1;
    public SkinnedMeshRenderer TheSkinMeshRenderer2;
    public GameObject TheSkinMeshRenderer1Object;
    public GameObject TheSkinMeshRenderer2Object;
    private Rigidbody TheRigidbody;
    private System.Object DistructoObjectScript;
    private System.Object DistructoObjectScript2;
    private System.Object LastDistructoLeafScript;
    private System.Object BoyancyScript;
    private Transform DetachTransform;
    private GameObject MainFloorObject;
    private GameObject BalconyFloor1Object;
    private GameObject BalconyFloor2Object;
    private GameObject BalconyFloorSmallObject;
    private GameObject LadderLarge;
    private GameObject Walkway;
    private System.Object TheCollider;
    private System.Object TheLensFlare;
    public Flare LightLensFlare;
    /// <summary>
    /// aTempDestory1 to aTempDestory7 are scratch slots reused by fnDestroy to hold a fetched or
    /// added component before it is destroyed or configured.
    /// </summary>
    private System.Object aTempDestory1;
    private System.Object aTempDestory2;
    private System.Object aTempDestory3;
    private System.Object aTempDestory4;
    private System.Object aTempDestory5;
    private System.Object aTempDestory6;
    private System.Object aTempDestory7;
    private Transform TheTreeTrunk;
    private MeshFilter TheRockMeshFilter;
    private Mesh TheRockMesh;
    /// <summary>
    /// Set by fnDestroy to the most recent "bn_" child under a rock host; each later match
    /// overwrites it.
    /// </summary>
    private GameObject TheLastRockObject;
    private int iTDistroCount = 0;
    private string sTDistroCount = string.Empty;
    private string sDistroName = string.Empty;
    private string[] aName;
    private GameObject aGameObject;
    private RaycastHit hit;
    private System.Object direction;
    /// <summary>
    /// Bit mask with only bit 12 set (value 4096), so a mask test using it matches only that layer.
    /// </summary>
    private int TheLayerMask = 1 << 12;
    private float tDistance = 100.001f;
    private System.Object tMat;
    private int tMatCount = 0;
    public System.Object tSharedMat;
    private bool bFirstTimeReset = false;
    private float iTempScale = 0.0001f;
    private float iTempOriginal = 0.0001f;
    private float iTempOriginal1 = 0.0001f;
    private float iTempOriginal3 = 0.0001f;
    private bool bProcessBLObject = true;
    private GameObject aTBObject;
    public Transform OldParticleWood;
    public Transform OldParticleMetal;
    public Transform Balcony_Smash;
    public Transform Board_Hit;
    public Transform Board_Fall;
    public Transform Board_Smash;
    public Transform Main_Building_Smash;
    public Transform Metal_Smash;
    public Transform Pole_Hit;
    public Transform Pole_Smash;
    public Transform Stick_Fall;
    public Transform Leaf_Fall;
    public Transform Leaf_Hit;
    public Transform Leaf_Smash;
    public Transform Leaf_Anim;
    public Transform Light_Smash;
    public Transform Tree_Fall;
    public Transform Tree_Smash;
    public Transform Tree_Smash_Smaller;
    public Transform Water_Fall;
    public Transform Water_Large_Fall;
    private float iTScalePalm1 = 0.0001f;
    private float iTScalePalm3 = 0.0001f;
    public float iPalmTopSizeTarget = 1.25f;
    private Transform TheTransform;
    private int iRotNegative = -1;
    private float iFanDistance = 0.57f;
    private float iLeaferDistance = 0.63f;
    private float iPalm1Distance = 1.77f;
    private float iPalm2Distance = 1.4f;
    private float iTreePositionPatch = 0.5f;
    public float iTempDistance = 0.001f;
    public float iTempDistance2 = 0.001f;
    private int iLightDistanceOffset = 1;
    private System.Object aSVarArray;
    private bool bFirstArrayItem = true;
    private int iArrayCount = 0;
    public string sTempArrayFloat = string.Empty;

    /// <summary>
    /// Must run after SetLocalScript has found a settings component, because every line below reads
    /// properties from LocalSettingsScript.
    /// </summary>
    public void fnFirstCheck()
    {
        this.SetLocalScript();
        // Reads the property by name through the Boo runtime and coerces it to Material,
        // overwriting any value assigned in the inspector.
        this.southern_wood_combined = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_wood_combined"), typeof(Material));
        this.southern_wood_combined_low = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_wood_combined_low"), typeof(Material));
        this.southern_wood_combined_ALTERNATE = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_wood_combined_ALTERNATE"), typeof(Material));
        this.southern_wood_combined_low_ALTERNATE = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_wood_combined_low_ALTERNATE"), typeof(Material));
        this.southern_straw_main = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_main"), typeof(Material));
        this.southern_straw_main_low = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_main_low"), typeof(Material));
        this.southern_straw_main_ALTERNATE = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_main_ALTERNATE"), typeof(Material));
        this.southern_straw_main_low_ALTERNATE = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_main_low_ALTERNATE"), typeof(Material));
        this.southern_straw_edge = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_edge"), typeof(Material));
        this.southern_straw_edge_low = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_edge_low"), typeof(Material));
        this.southern_straw_edge_ALTERNATE = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_edge_ALTERNATE"), typeof(Material));
        this.southern_straw_edge_low_ALTERNATE = (Material) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "southern_straw_edge_low_ALTERNATE"), typeof(Material));
        // Name prefix check only; other objects keep whatever AlternateTexture value they already
        // had.
        if (this.gameObject.name.StartsWith("fort_spawn"))
            this.AlternateTexture = true;
    }

    /// <summary>
    /// Called each frame in edit mode because of ExecuteInEditMode; the flag blocks below run in a
    /// fixed order, so several flags raised together all act in one frame.
    /// </summary>
    public void Update()
    {
        // Runs before the first-frame setup, so it runs on every Update before the materials are
        // copied.
        this.fnCheckForSectionVariantSeed();
        if (bFirst)
        {
            this.bFirst = false;
            this.fnFirstCheck();
        }
        // Example: a freshly added component has GlobalUpdate 0, so its first Update sets it to 35
        // and runs EXECUTE; later frames skip this block.
        if (GlobalUpdate != 35)
        {
            this.GlobalUpdate = 35;
            this.EXECUTE = true;
        }
        if (AlternateOffset)
        {
            this.AlternateOffset = false;
            // Values up to 2 switch to 4.8701 and larger values switch back to 1.112; for example
            // 1.112 becomes 4.8701, and 4.8701 becomes 1.112.
            if (!(FenceGroundOffset > 2))
                this.FenceGroundOffset = 4.8701f;
            else
                this.FenceGroundOffset = 1.112f;
        }
        if (EXECUTE)
        {
            this.fnPrepare();
            this.fnPosition();
            // Clearing these after the EXECUTE block means a GenerateUnique or RemoveUnique
            // request raised in the same frame is dropped rather than run.
            this.GenerateUnique = false;
            this.RemoveUnique = false;
            this.EXECUTE = false;
        }
        if (Position)
        {
            this.fnPosition();
            this.Position = false;
        }
        // Each randomizing step is followed by fnPosition, so the object is positioned again after
        // its size or rotation changes.
        if (RandomSize)
        {
            this.fnRandomSize();
            this.fnPosition();
            this.RandomSize = false;
        }
        if (RandomRotation)
        {
            this.fnRandomRotation();
            this.fnPosition();
            this.RandomRotation = false;
        }
        // GenerateUnique is raised before the pass and lowered after it, so the GenerateUnique
        // block below does not repeat the pass in this frame.
        if (OneShot)
        {
            this.fnRandomSize();
            this.fnRandomRotation();
            this.fnPosition();
            this.GenerateUnique = true;
            this.GenerateUniquePass();
            this.GenerateUnique = false;
            this.RemoveUnique = false;
            this.EXECUTE = false;
            this.OneShot = false;
        }
        if (GenerateUnique)
        {
            this.GenerateUniquePass();
            this.GenerateUnique = false;
        }
        // If both GenerateUnique and RemoveUnique are set, GenerateUniquePass runs twice in one
        // frame, first with both flags raised and then with only RemoveUnique.
        if (RemoveUnique)
        {
            this.GenerateUniquePass();
            this.RemoveUnique = false;
        }
        // In a player build this runs at the end of the first Update, so the commands above act at
        // most once there.
        if (!Application.isEditor)
            this.enabled = false;
    }

    /// <summary>
    /// Lazy lookup: the scene search by name and the component fetch each run only while their
    /// cached value is null.
    /// </summary>
    public void FindDistructoHub()
    {
        if ((UnityEngine.Object)this.DistructoHub == (UnityEngine.Object)null)
            this.DistructoHub = GameObject.Find("_Distructo_Hub");
        // The string form of GetComponent returns a Component, which is cast to the DistructoHub
        // type.
        if ((bool) (UnityEngine.Object) this.DistructoHub && RuntimeServices.EqualityOperator(DistructoHubScript, null))
            DistructoHubScript = (global::DistructoHub)this.DistructoHub.GetComponent("DistructoHub");
    }

    /// <summary>
    /// Does nothing once LocalSettingsScript is cached; otherwise it searches for the settings
    /// object and fetches its "LocalSettings" component.
    /// </summary>
    public void SetLocalScript()
    {
        if (RuntimeServices.EqualityOperator(LocalSettingsScript, null))
        {
            if ((UnityEngine.Object)this.LocalSettings == (UnityEngine.Object)null)
                this.LocalSettings = GameObject.Find("_Local_Settings");
            // Fallback name, tried only when "_Local_Settings" is not in the scene.
            if ((UnityEngine.Object)this.LocalSettings == (UnityEngine.Object)null)
                this.LocalSettings = GameObject.Find("_Local_Settings_Temp");
            // If neither object exists, LocalSettingsScript stays null and the search is tried
            // again on the next call.
            if ((bool) (UnityEngine.Object) this.LocalSettings && RuntimeServices.EqualityOperator(LocalSettingsScript, null))
                LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
        }
    }

    /// <summary>
    /// Steps run in order and are independent, so one child can match several of the name tests
    /// below, for example a "lowres_rock" child under a "rock" host passes both the first and the
    /// fourth test.
    /// </summary>
    public void fnDestroy()
    {
        // Under hosts whose name starts with "rock", only "lowres_rock" children are stripped;
        // every other host has this done to each target it receives.
        if (!this.gameObject.name.StartsWith("rock") || ((UnityEngine.Object)this.TheGameObject).name.StartsWith("lowres_rock"))
        {
            this.aTempDestory2 = this.TheGameObject.GetComponent(typeof(BoxCollider));
            if (RuntimeServices.ToBool(this.aTempDestory2))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory2, typeof(UnityEngine.Object)));
            this.aTempDestory3 = this.TheGameObject.GetComponent(typeof(CapsuleCollider));
            if (RuntimeServices.ToBool(this.aTempDestory3))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory3, typeof(UnityEngine.Object)));
            // Each GetComponent call removes only the first matching component, so this generic
            // Collider pass removes one more collider of any type left after the box and capsule
            // removals.
            this.aTempDestory4 = this.TheGameObject.GetComponent(typeof(Collider));
            if (RuntimeServices.ToBool(this.aTempDestory4))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory4, typeof(UnityEngine.Object)));
            this.aTempDestory5 = this.TheGameObject.GetComponent("DistructoObject");
            if (RuntimeServices.ToBool(this.aTempDestory5))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory5, typeof(UnityEngine.Object)));
            this.aTempDestory6 = this.TheGameObject.GetComponent("Boyancy");
            if (RuntimeServices.ToBool(this.aTempDestory6))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory6, typeof(UnityEngine.Object)));
            this.aTempDestory7 = this.TheGameObject.GetComponent(typeof(LensFlare));
            if (RuntimeServices.ToBool(this.aTempDestory7))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory7, typeof(UnityEngine.Object)));
            // Animation is fetched again on the next line, so the component destroyed is the one
            // just tested.
            this.TheAnimation = (Animation) this.TheGameObject.GetComponent(typeof(Animation));
            if ((bool) (UnityEngine.Object) this.TheAnimation)
                UnityEngine.Object.DestroyImmediate(this.TheGameObject.GetComponent(typeof(Animation)));
        }
        // A "dead" piece loses its rigidbody and is shrunk to zero scale, which hides it while
        // keeping it in the hierarchy.
        if (((UnityEngine.Object)this.TheGameObject).name.StartsWith("dead"))
        {
            if ((bool) (UnityEngine.Object) this.TheGameObject.rigidbody)
            {
                this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(Rigidbody));
                if (RuntimeServices.ToBool(this.aTempDestory1))
                    UnityEngine.Object.DestroyImmediate(this.TheGameObject.GetComponent(typeof(Rigidbody)));
            }
            this.TheGameObject.transform.localScale = new Vector3(0, 0, 0);
        }
        // Only records the reference; nothing on the "bn_" object is changed.
        if (this.gameObject.name.StartsWith("rock") && ((UnityEngine.Object)this.TheGameObject).name.StartsWith("bn_"))
            this.TheLastRockObject = this.TheGameObject;
        // A low-resolution rock is kept in place but has no physics, no shadows and no visible
        // renderer.
        if (((UnityEngine.Object)this.TheGameObject).name.StartsWith("lowres_rock"))
        {
            if ((bool) (UnityEngine.Object) this.TheGameObject.rigidbody)
            {
                this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(Rigidbody));
                if (RuntimeServices.ToBool(this.aTempDestory1))
                    UnityEngine.Object.DestroyImmediate(this.TheGameObject.GetComponent(typeof(Rigidbody)));
            }
            this.LowResRockMeshRenderer = (MeshRenderer) this.TheGameObject.GetComponent(typeof(MeshRenderer));
            if ((bool) (UnityEngine.Object) this.LowResRockMeshRenderer)
            {
                this.LowResRockMeshRenderer.castShadows = false;
                this.LowResRockMeshRenderer.receiveShadows = false;
                this.LowResRockMeshRenderer.enabled = false;
                this.LowResRock = this.TheGameObject;
                // Moves the low-resolution rock to layer 18.
                LowResRock.layer = 18;
            }
            this.aTempDestory2 = this.TheGameObject.GetComponent(typeof(BoxCollider));
            if (!RuntimeServices.ToBool(this.aTempDestory2))
                this.aTempDestory2 = this.TheGameObject.AddComponent(typeof(BoxCollider));
            if (RuntimeServices.ToBool(this.aTempDestory2))
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory2, typeof(UnityEngine.Object)));
        }
        // Proxy children of rock hosts have their mesh collider replaced with a simple collider
        // chosen by the host's name.
        if (this.gameObject.name.StartsWith("rock") && this.TheGameObject.name.StartsWith("proxy"))
        {
            // DestroyImmediate takes effect at once, so the collider test that follows already
            // sees the MeshCollider gone.
            if (RuntimeServices.ToBool(this.TheGameObject.collider))
            {
                this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(MeshCollider));
                if (RuntimeServices.ToBool(this.aTempDestory1))
                    UnityEngine.Object.DestroyImmediate((UnityEngine.Object) RuntimeServices.Coerce(this.aTempDestory1, typeof(UnityEngine.Object)));
            }
            // Runs only when no collider of any type remains, so an existing box or capsule
            // collider is left as it is.
            if (!RuntimeServices.ToBool(this.TheGameObject.collider))
            {
                // These name checks are not exclusive: a host name containing two keys, such as
                // "bigrock" and "pillar", gets both colliders.
                if (((UnityEngine.Object)this.gameObject).name.Contains("bigrock"))
                {
                    this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(BoxCollider));
                    if (!RuntimeServices.ToBool(this.aTempDestory1))
                        this.aTempDestory1 = this.TheGameObject.AddComponent(typeof(BoxCollider));
                }
                // A capsule is added only if none exists, and the child's scale is reset first so
                // the sizes below are measured at that scale.
                if (((UnityEngine.Object)this.gameObject).name.Contains("coverrock"))
                {
                    this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(CapsuleCollider));
                    if (!RuntimeServices.ToBool(this.aTempDestory1))
                    {
                        this.TheGameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        this.aTempDestory1 = this.TheGameObject.AddComponent(typeof(CapsuleCollider));
                        if (RuntimeServices.ToBool(this.aTempDestory1))
                        {
                            // Sizes are in the child's local space, so with the 0.6 scale set
                            // above the radius 0.031 becomes about 0.019 in the parent's units.
                            RuntimeServices.SetProperty(this.aTempDestory1, "radius", 0.031f);
                            RuntimeServices.SetProperty(this.aTempDestory1, "height", 0.09f);
                            // Vector3 is a struct, so center is read as a copy, one axis is
                            // changed, and PropagateValueTypeChanges writes it back to the
                            // collider; each axis repeats this so earlier axes are kept.
                            int newX = 0;
                            var centerX = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerX, "x", newX);
                            // Result after all three axis writes: center (0, 0.01, -0.01).
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerX) });
                            float newY = 0.01f;
                            var centerY = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerY, "y", newY);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerY) });
                            float newZ = 0.01f * -1;
                            var centerZ = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerZ, "z", newZ);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerZ) });
                        }
                    }
                }
                if (((UnityEngine.Object)this.gameObject).name.Contains("tallrock"))
                {
                    this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(CapsuleCollider));
                    if (!RuntimeServices.ToBool(this.aTempDestory1))
                    {
                        this.TheGameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        this.aTempDestory1 = this.TheGameObject.AddComponent(typeof(CapsuleCollider));
                        if (RuntimeServices.ToBool(this.aTempDestory1))
                        {
                            // Unity's CapsuleCollider direction 2 lays the capsule along the local
                            // Z axis; the resulting center is (0.006, -0.006, -0.01).
                            RuntimeServices.SetProperty(this.aTempDestory1, "direction", 2);
                            RuntimeServices.SetProperty(this.aTempDestory1, "radius", 0.05f);
                            RuntimeServices.SetProperty(this.aTempDestory1, "height", 0.31f);
                            float newX = 0.006f;
                            var centerX = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerX, "x", newX);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerX) });
                            float newY = 0.006f * -1;
                            var centerY = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerY, "y", newY);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerY) });
                            float newZ = 0.01f * -1;
                            var centerZ = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerZ, "z", newZ);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerZ) });
                        }
                    }
                }
                if (((UnityEngine.Object)this.gameObject).name.Contains("cliffrock"))
                {
                    this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(CapsuleCollider));
                    if (!RuntimeServices.ToBool(this.aTempDestory1))
                    {
                        // Smaller scale than the other rocks; only x and z of center are set,
                        // giving (-0.01, default y, -0.02).
                        this.TheGameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                        this.aTempDestory1 = this.TheGameObject.AddComponent(typeof(CapsuleCollider));
                        if (RuntimeServices.ToBool(this.aTempDestory1))
                        {
                            RuntimeServices.SetProperty(this.aTempDestory1, "radius", 0.06f);
                            RuntimeServices.SetProperty(this.aTempDestory1, "height", 0.17f);
                            float newX = 0.01f * -1;
                            var centerX = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerX, "x", newX);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerX) });
                            // Written as 0.02 * -1, so z is -0.02.
                            float newZ = 0.02f * -1;
                            var centerZ = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerZ, "z", newZ);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerZ) });
                        }
                    }
                }
                // Pillars keep unit scale and a much larger capsule: radius 10, height 25.3489,
                // along Z, centered at (-1, -14, 36).
                if (((UnityEngine.Object)this.gameObject).name.Contains("pillar"))
                {
                    this.aTempDestory1 = this.TheGameObject.GetComponent(typeof(CapsuleCollider));
                    if (!RuntimeServices.ToBool(this.aTempDestory1))
                    {
                        this.TheGameObject.transform.localScale = new Vector3(1, 1, 1);
                        this.aTempDestory1 = this.TheGameObject.AddComponent(typeof(CapsuleCollider));
                        if (RuntimeServices.ToBool(this.aTempDestory1))
                        {
                            // Direction 2 is the local Z axis, as for tallrock.
                            RuntimeServices.SetProperty(this.aTempDestory1, "direction", 2);
                            RuntimeServices.SetProperty(this.aTempDestory1, "radius", 10);
                            RuntimeServices.SetProperty(this.aTempDestory1, "height", 25.3489f);
                            int newX = -1;
                            var centerX = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerX, "x", newX);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerX) });
                            int newY = -14;
                            var centerY = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerY, "y", newY);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerY) });
                            int newZ = 36;
                            var centerZ = RuntimeServices.GetProperty(this.aTempDestory1, "center");
                            RuntimeServices.SetProperty(centerZ, "z", newZ);
                            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.aTempDestory1, "center", centerZ) });
                        }
                    }
                }
            }
            // The proxy stays as a collider only: its renderer is disabled and it casts and
            // receives no shadows.
            this.TheMeshRenderer = (MeshRenderer) this.TheGameObject.GetComponent(typeof(MeshRenderer));
            if ((bool) (UnityEngine.Object) this.TheMeshRenderer)
            {
                this.TheMeshRenderer.enabled = false;
                this.TheMeshRenderer.castShadows = false;
                this.TheMeshRenderer.receiveShadows = false;
            }
            // An existing rigidbody is kept with its settings; only a newly added one gets the
            // values below.
            this.TheRigidbody = (Rigidbody) this.TheGameObject.GetComponent(typeof(Rigidbody));
            if (!(bool) (UnityEngine.Object) this.TheRigidbody)
            {
                // Mass, drag and angular drag are all 1, with gravity off and isKinematic on, so
                // physics does not move the proxy; it moves only with its transform.
                this.TheRigidbody = (Rigidbody) this.TheGameObject.AddComponent(typeof(Rigidbody));
                if ((bool) (UnityEngine.Object) this.TheRigidbody)
                {
                    this.TheRigidbody.mass = (float) 1;
                    this.TheRigidbody.drag = (float) 1;
                    this.TheRigidbody.angularDrag = (float) 1;
                    this.TheRigidbody.useGravity = false;
                    this.TheRigidbody.isKinematic = true;
                }
            }
        }
    }
}
