/*
 * Decides, for each object, whether its children are active for the server's current section and
 * variant, and which level of detail its renderers show. Start appends a space to InSection and
 * calls fnInit. fnInit reads server and local settings components that it finds by scene object
 * name, sets flags from the object's name and its assigned renderers, and schedules fnSectionCheck
 * every two seconds with a start delay staggered across instances. fnSectionCheck matches the
 * server section and variant against InSection and SectionVariant, toggles the children when the
 * result changes, and then runs fnDistructoVisibility, through TimedDistructoVisibility unless the
 * object is an intro object. fnDistructoVisibility turns camera distance, zoom, view angle and
 * quality settings into state 0, 1 or 2, and reapplies renderers, layers and materials only when
 * that state or the forced flag changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

/// <summary>
/// Both settings components are held as object and read or written by property name through
/// RuntimeServices, so a misspelled property name fails only when that line runs.
/// </summary>
[Serializable]
public class AlterChildren : MonoBehaviour
{
	/// <summary>
	/// Space-separated list of section numbers this object belongs to; empty or a single space
	/// means every section. Set it before Start runs, since the trailing space that lets the last
	/// entry match is added only there.
	/// </summary>
	public string InSection = String.Empty;
	/// <summary>
	/// 0 ignores the variant. 1 keeps the object only when the variant digit is 5 or less, and 2
	/// only when it is above 5. Any other positive value deactivates the object for every variant.
	/// </summary>
	public int SectionVariant = 0;
	/// <summary>
	/// Multiplied by the server's iSectionVariant; the last character of the printed product
	/// becomes the variant digit.
	/// </summary>
	public float SectionSeed = 0.0001f;
	private string sTSecVarMultiply = String.Empty;
	private string sTSecMultiLastDigit = String.Empty;
	private int iTSecMultiLastDigit = 0;
	private float iSectionVariant = 1;
	/// <summary>
	/// Starts at 0.0001 rather than a real variant, so the first check computes the variant digit
	/// unless the server value equals exactly that.
	/// </summary>
	private float iSectionVariantLast = 0.0001f;
	public bool Tree = false;
	public bool NoWaterRender = false;
	private int iSection = -1;
	private int iSectionLast = -1;
	private int iRewindState = 4310431;
	public bool bActive = true;
	/// <summary>
	/// Activity last applied to the children. It starts true, so the first check changes the
	/// children only if the object turns out inactive.
	/// </summary>
	public bool bActive2 = true;
	/// <summary>
	/// Counts calls to fnSectionCheck and is held at 10000, so the checked addition cannot
	/// overflow.
	/// </summary>
	private int iLastSectionCheck = 0;
	/// <summary>
	/// Subtracted from the server's iSection to give the number matched against InSection.
	/// </summary>
	private int TheOffset = 4310431;
	private float TheOffset2 = 4310431;
	/// <summary>
	/// Camera height at or below which state 2 is downgraded to state 1.
	/// </summary>
	private float WaterUnderPosition = 88.98789f;
	public bool UseServerMaxLife = false;
	public bool UseServerHealth = false;
	public float MultiplyHealth = 0;
	public int SetMaxLife = 0;
	/// <summary>
	/// A negative value sends no SetDetachFromParent message.
	/// </summary>
	public int DetachFromParent = -1;
	public bool AlwaysVisible = false;
	/// <summary>
	/// When the trunk's local x scale is exactly 0, the object is hidden (state 0) whatever its
	/// distance.
	/// </summary>
	public Transform TheTreeTrunk;
	public bool IntroObject = false;
	/// <summary>
	/// Skips the view-angle test in fnDistructoVisibility; fnInit sets it for every name starting
	/// with "rock_".
	/// </summary>
	public bool IgnoreCameraRotation = false;
	/// <summary>
	/// Added to MinHighQualityDistance when iBuildings is 2 or more, and taken off again while
	/// zoomed. Rocks with a positive value also gain 5 units of maximum distance.
	/// </summary>
	public float ExtraHighQualityDistance = 0;
	private GameObject ServerSettings;
	private object ServerSettingsScript;
	private Transform TheTransform;
	/// <summary>
	/// Position used for the camera distance; it defaults to this object's transform. The
	/// view-angle test uses TheTransform instead.
	/// </summary>
	public Transform TheDistanceTransform;
	private GameObject TheGameObject;
	private bool bUseSkinMesh = true;
	/// <summary>
	/// Only when true does the object get the repeating section check and any visibility changes.
	/// </summary>
	private bool bAlterVisibility = true;
	private bool bRock = false;
	private bool bLightPole = false;
	private bool bCheckpoint = false;
	private bool bRequiresRepair = false;
	private bool bLoggedIn = false;
	private GameObject LocalSettings;
	private object LocalSettingsScript;
	private bool InSectionIsBlank = false;
	private bool InSectionContainsTemp = false;
	private string sTSecName = String.Empty;
	/// <summary>
	/// When both skinned renderers are set, visibility switches between them. Otherwise it works
	/// through ChangeLayer broadcasts and the rock renderers.
	/// </summary>
	public SkinnedMeshRenderer DistructoHigh;
	public SkinnedMeshRenderer DistructoLow;
	public GameObject DistructoHighObject;
	public GameObject DistructoLowObject;
	public GameObject HighResRock;
	public MeshRenderer HighResRockMeshRenderer;
	public GameObject LowResRock;
	public MeshRenderer LowResRockMeshRenderer;
	/// <summary>
	/// 0 disables both skinned renderers, 1 enables only the low one, and 2 enables only the high
	/// one.
	/// </summary>
	public int iVisibilityState = 0;
	/// <summary>
	/// -1 is never a computed state, so the next visibility pass always applies; fnSectionCheck
	/// resets it whenever activity changes.
	/// </summary>
	private int iVisibilityStateLast = -1;
	/// <summary>
	/// Horizontal distance to the camera, halved while zoomed once it is past
	/// MinHighQualityDistance.
	/// </summary>
	public float iTempCameraDistance = 0.0001f;
	/// <summary>
	/// At or under this distance, bForceVisibility is set and the enabled skinned renderer keeps
	/// updating when offscreen.
	/// </summary>
	public float ForceVisibilityDistance = 15.0001f;
	/// <summary>
	/// This and the two fields below are overwritten from LocalSettings on every
	/// fnDistructoVisibility call.
	/// </summary>
	public float MaxVisibilityDistance = 0.0001f;
	public float TreeMaxVisibilityDistance = 0.0001f;
	public float MinHighQualityDistance = 0.0001f;
	private float TempMaxVisibilityDistance = 0.0001f;
	private int iLighting = -1;
	private int iLighting2 = -1;
	private int iLightingPatch = -1;
	/// <summary>
	/// Last applied material choice. It starts at 1, so the first pass starts a material patch only
	/// when iLighting is below 3.
	/// </summary>
	private int iLightingPatch2 = 1;
	private int iBuildings = -1;
	private int iGrass = -1;
	private int iGrass2 = -1;
	private int iGrass3 = -1;
	/// <summary>
	/// Camera.main's transform. While it is null, fnDistructoVisibility leaves the state at 0 and
	/// so hides the object.
	/// </summary>
	private object CamTransform;
	private object iAngleTargetPos;
	private object iCamXLast;
	public float iHAngle = 0.0001f;
	private bool bForceVisibility = false;
	/// <summary>
	/// Starts true against a false bForceVisibility, so the first pass always applies.
	/// </summary>
	private bool bForceVisibilityLast = true;
	private Vector3 iCamPosition = new Vector3(0, 0, 0);
	private Vector3 iTransformPosition = new Vector3(0, 0, 0);
	private int iCamRotMinDistance = 3;
	/// <summary>
	/// Makes the first applied pass check once more whether both skinned renderers exist.
	/// </summary>
	private bool bSecondarybUseSkinMeshCheck = false;
	private bool bCam35 = false;
	private int iFPS = 0;
	private int tMatCount = 0;
	/// <summary>
	/// Must stay a member named tSharedMat, because the indexed reads and writes in both material
	/// methods look it up by that name.
	/// </summary>
	public object tSharedMat;
	private int iSectionTemp = 0;
	/// <summary>
	/// Expects both "_Local_Settings" and "_Server_Universe" to be findable, since fnInit and
	/// fnSectionCheck read their components.
	/// </summary>
	public void Start() {	
		this.InSection = this.InSection + " ";
		this.fnInit();
	}

	/// <summary>
	/// Searches for the scene object only while none is cached, and fetches its component only once
	/// the object is found. If the object is absent, ServerSettingsScript stays null.
	/// </summary>
	public void FindServerSettings() {
		if(this.ServerSettings == null) {
			this.ServerSettings = GameObject.Find("_Server_Universe");
		}
		if(this.ServerSettings && RuntimeServices.EqualityOperator(ServerSettingsScript,null)) {
			ServerSettingsScript = this.ServerSettings.GetComponent("ServerSettings");
		}
	}
	
	public void fnInit() {
		this.TheTransform = gameObject.transform;
		if(!this.TheDistanceTransform) {
			this.TheDistanceTransform = this.TheTransform;
		}
		this.TheGameObject = gameObject;
		if(!RuntimeServices.ToBool(LocalSettingsScript)) {
			SetLocalScript();
		}
		// Server values override the inspector's SetMaxLife and MultiplyHealth only when the
		// server settings are found; otherwise the inspector values stay.
		if(this.UseServerMaxLife) {
			FindServerSettings();
			if(!RuntimeServices.EqualityOperator(ServerSettingsScript,null)) {
				this.SetMaxLife = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(ServerSettingsScript,"ServerMaxLife"));
			}
		}
		if(this.UseServerHealth) {
			FindServerSettings();
			if(!RuntimeServices.EqualityOperator(ServerSettingsScript,null)) {
				this.MultiplyHealth = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript,"ServerMultiplyHealth"));
			}
		}
		// Objects whose names start with this prefix skip everything below, so they never get the
		// repeating check.
		if(!this.TheGameObject.name.StartsWith("01_sanctioned_objects")) {
			if(this.MultiplyHealth > 0) {
				this.TheGameObject.BroadcastMessage("MultiplyHealth",this.MultiplyHealth,SendMessageOptions.DontRequireReceiver);
			}
			if(!(this.DetachFromParent < 0)) {
				this.TheGameObject.BroadcastMessage("SetDetachFromParent",this.DetachFromParent,SendMessageOptions.DontRequireReceiver);
			}
			this.bAlterVisibility = false;
			if((bool)DistructoHigh && (bool)DistructoLow) {
				this.bUseSkinMesh = true;
				this.bAlterVisibility = true;
				// Moves non-tree renderers to their nowater layers. A layer that is not one of the
				// listed ones is left unchanged.
				if(!this.Tree && this.NoWaterRender && (bool)this.DistructoHighObject && (bool)this.DistructoLowObject) {
					if(this.DistructoHighObject.layer == LayerMask.NameToLayer("trees_high")) {
						this.DistructoHighObject.layer = LayerMask.NameToLayer("trees_high_nowater");
					} else if(this.DistructoHighObject.layer == LayerMask.NameToLayer("distructo_high")) {
						this.DistructoHighObject.layer = LayerMask.NameToLayer("distructo_high_nowater");
					}
					if(this.DistructoLowObject.layer == LayerMask.NameToLayer("trees_low")) {
						this.DistructoLowObject.layer = LayerMask.NameToLayer("distructo_low_nowater");
					} else if(this.DistructoLowObject.layer == LayerMask.NameToLayer("distructo_low")) {
						this.DistructoLowObject.layer = LayerMask.NameToLayer("distructo_low_nowater");
					}
				}
			}
			// Without both skinned renderers, only names starting with "light" or "rock" get
			// visibility control. "light" also marks a light pole, which shortens the maximum
			// distance by 5.
			if(this.DistructoHigh==null||this.DistructoLow==null)
			{
				this.bUseSkinMesh = false;
				if(this.TheGameObject.name.StartsWith("light")||this.TheGameObject.name.StartsWith("rock")) {
					this.bAlterVisibility = true;
				}
				if(this.TheGameObject.name.StartsWith("light")) {
					this.bLightPole = true;
				}
			}
			// Each instance adds 0.05 to a counter shared on LocalSettings and wraps it by
			// subtracting 2 once it passes 2, for example 1.98 to 2.03 to 0.03. That value becomes
			// this object's first fnSectionCheck delay, spreading instances over the 2-second
			// period.
			RuntimeServices.SetProperty(LocalSettingsScript,"iAlterChildrenCounter",RuntimeServices.InvokeBinaryOperator("op_Addition",RuntimeServices.GetProperty(LocalSettingsScript,"iAlterChildrenCounter"),0.05f));
			if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",RuntimeServices.GetProperty(LocalSettingsScript,"iAlterChildrenCounter"),2))) {
				RuntimeServices.SetProperty(LocalSettingsScript,"iAlterChildrenCounter",RuntimeServices.InvokeBinaryOperator("op_Subtraction",RuntimeServices.GetProperty(LocalSettingsScript,"iAlterChildrenCounter"),2));
			}
			if(this.TheGameObject.name.StartsWith("rock_")) {
				this.bRock = true;
				this.IgnoreCameraRotation = true;
			}
			// This sets NoWaterRender after the layer swap above, so for poles it only affects the
			// layers chosen later. ApplySettings also skips pole_ objects.
			if(this.TheGameObject.name.StartsWith("pole_")) {
				this.bCheckpoint = true;
				this.NoWaterRender = true;
			}
			if(RuntimeServices.ToBool(LocalSettingsScript)) {
				this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript,"iLighting"));
				this.iBuildings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript,"iBuildings"));
			}
			if(this.bAlterVisibility) {
				this.InvokeRepeating("fnSectionCheck",RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(LocalSettingsScript,"iAlterChildrenCounter")),2f);
			}
		}
	}

	/// <summary>
	/// For intro objects, runs a section check and a visibility pass immediately instead of waiting
	/// for the schedule. Because fnSectionCheck already runs a visibility pass for intro objects,
	/// the visibility runs twice here.
	/// </summary>
	public void Nothing() {
		if(this.IntroObject) {
			if(!RuntimeServices.ToBool(LocalSettingsScript)) {
				SetLocalScript();
			}
			fnSectionCheck();
			fnDistructoVisibility();
		}
	}

	/// <summary>
	/// Runs a single visibility pass at once, skipping sanctioned objects, pole_ objects and
	/// AlwaysVisible objects. fnDistructoVisibility itself does nothing unless bActive and
	/// bAlterVisibility are set.
	/// </summary>
	public void ApplySettings() {
		if(!this.TheGameObject) {
			this.TheGameObject = gameObject;
		}
		if(!this.TheGameObject.name.StartsWith("01_sanctioned_objects") && !this.TheGameObject.name.StartsWith("pole_") && !this.AlwaysVisible) {
			fnDistructoVisibility();
		}
	}

	public void fnSectionCheck() {
		this.iLastSectionCheck = checked(this.iLastSectionCheck+1);
		if(this.iLastSectionCheck > 10000) {
			this.iLastSectionCheck = 10000;
		}
		// Re-caches references so the method still works if it is called before fnInit has stored
		// them.
		if(!this.TheTransform) {
			this.TheTransform = gameObject.transform;
		}
		if(!this.TheDistanceTransform) {
			this.TheDistanceTransform = this.TheTransform;
		}
		if(!this.TheGameObject) {
			this.TheGameObject = gameObject;
		}
		if(!RuntimeServices.ToBool(ServerSettingsScript)) {
			FindServerSettings();
		}
		if(!RuntimeServices.ToBool(LocalSettingsScript)) {
			SetLocalScript();
		}
		this.iGrass = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript,"iGrass"));
		this.bLoggedIn = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(LocalSettingsScript,"bLoggedIn"));
		this.iSection = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(ServerSettingsScript,"iSection"));
		this.iSectionVariant = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript,"iSectionVariant"));
		// Example: a server iSection of 4310443 gives 12, which becomes the key "12 ".
		this.iSectionTemp = (int)(checked(this.iSection-this.TheOffset));
		// The trailing space, and a leading one put before InSection where it is matched, make the
		// key a whole token, so section 1 looks for " 1 " and does not match inside " 11 ". Start
		// appends a space to InSection so that its last entry also ends with one.
		this.sTSecName = this.iSectionTemp.ToString() + " ";
		// Activity is recomputed only when the server section or variant differs from the stored
		// value, or iGrass differs from iGrass2.
		if(this.iSectionVariantLast != this.iSectionVariant || this.iSectionLast != this.iSection || this.iGrass != this.iGrass2) {
			this.iSectionLast = this.iSection;
			if(this.iSectionVariantLast != this.iSectionVariant) {
				this.iSectionVariantLast = this.iSectionVariant;
				// The last character of the printed product becomes the variant digit. For a
				// product printing as 2.5 the digit is 5, which keeps SectionVariant 1 objects and
				// drops SectionVariant 2 objects.
				this.sTSecVarMultiply = ((this.SectionSeed*this.iSectionVariant)).ToString();
				foreach(char c in this.sTSecVarMultiply) {
					this.sTSecMultiLastDigit = c.ToString();
				}
				this.iTSecMultiLastDigit = UnityScript.Lang.UnityBuiltins.parseInt(this.sTSecMultiLastDigit);
			}
			if(this.InSection==string.Empty||this.InSection==" ") {
				this.InSectionIsBlank = true;
			} else {
				this.InSectionIsBlank = false;
			}
			if((" " + this.InSection).Contains(" " + this.sTSecName)) {
				this.InSectionContainsTemp = true;
			} else {
				this.InSectionContainsTemp = false;
			}
			// An InSection that started empty is a single space after Start, so the blank test
			// catches it and the object is active in every section.
			if(this.InSection==" "||this.InSection==""||(" " + this.InSection).Contains(" " + this.sTSecName)) {
				this.bActive = true;
			} else {
				this.bActive = false;
			}
			// Non-intro trees are off while iGrass is 2 or less. Intro trees are off in that case
			// only when logged in. AlwaysVisible overrides both cases.
			if(this.Tree) {
				if(this.IntroObject) {
					if(!(this.iGrass > 2)) {
						if(this.bLoggedIn) {
							this.bActive = false;
						}
					}
				} else {
					if(!(this.iGrass > 2)) {
						this.bActive = false;
					}
				}
				if(this.AlwaysVisible) {
					this.bActive = true;
				}
			}
			// The variant filter runs after the AlwaysVisible override, so an AlwaysVisible tree
			// can still be switched off by variant.
			if(this.bActive) {
			if(this.SectionVariant > 0) {
				if(!(this.iTSecMultiLastDigit > 5)) {
					if(this.SectionVariant!=1) {
						this.bActive = false;
					}
				}
				else {
					if(this.SectionVariant!=2) {
						this.bActive = false;
					}
				}
			}
			}
			// Camera.main is re-read only when this block runs. If there is no main camera, the
			// previous CamTransform stays.
			if(Camera.main) {
				this.CamTransform = Camera.main.transform;
			}
			// When activity flips, the last state is reset so the next visibility pass reapplies
			// renderers. On deactivation, skinned renderers are switched off first.
			if(this.bActive2 != this.bActive) {
				this.bActive2 = this.bActive;
				this.iVisibilityStateLast = -1;
				this.bForceVisibility = false;
				if(!this.bActive && this.bUseSkinMesh) {
					this.DistructoHigh.enabled = false;
					this.DistructoHigh.updateWhenOffscreen = false;
					this.DistructoLow.enabled = false;
					this.DistructoLow.updateWhenOffscreen = false;
				}
				// Only the children are switched; this object itself stays active.
				for(int i=0; i < this.TheTransform.childCount; i++) {
					if(!(this.TheTransform.childCount < i)) {
						this.TheTransform.GetChild(i).gameObject.SetActiveRecursively(this.bActive);
					}
				}
				// On reactivation, ResetCheckpoint goes to every receiver below. When
				// bRequiresRepair is set, Repair is sent ten times and the flag is cleared.
				if(this.bActive) {
					this.TheGameObject.BroadcastMessage("ResetCheckpoint",SendMessageOptions.DontRequireReceiver);
					if(this.bRequiresRepair) {
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.TheGameObject.BroadcastMessage("Repair",SendMessageOptions.DontRequireReceiver);
						this.bRequiresRepair = false;
					}
				}
			}
		}
		// This runs after every check, not only after a change. Non-intro objects spread the
		// passes over a coroutine, while intro objects get one pass at once.
		if( this.bActive && this.bAlterVisibility && !this.AlwaysVisible ) {
			if(!this.IntroObject) {
				StartCoroutine(TimedDistructoVisibility());
			} else { 
				fnDistructoVisibility();
			}
		}
	}

	/// <summary>
	/// Same lookup pattern as FindServerSettings, using "_Local_Settings" and its "LocalSettings"
	/// component.
	/// </summary>
	public void SetLocalScript() {
		if(RuntimeServices.EqualityOperator(LocalSettingsScript,null)) {
			if(this.LocalSettings == null) {
				this.LocalSettings = GameObject.Find("_Local_Settings");
			}
			if(this.LocalSettings && RuntimeServices.EqualityOperator(LocalSettingsScript,null)) {
				LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
			}
		}
	}

	/// <summary>
	/// Swaps materials on the high renderer by exact name. With iLightingPatch 1, low versions are
	/// replaced with full ones; with 0, full versions are replaced with low ones. ALTERNATE
	/// materials stay within their own pair. Trees are skipped.
	/// </summary>
	public IEnumerator fnPatchReflectiveLighting() {
		if(this.DistructoHigh && !this.Tree) {
			// With integer arguments, Random.Range excludes 3, so the delay is 0, 1 or 2 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0, 3));
			tSharedMat = this.DistructoHigh.sharedMaterials;
			// Starting at -1 makes the first increment give index 0, keeping tMatCount equal to
			// the loop element's index.
			tMatCount = -1;
			foreach(object mat in RuntimeServices.GetEnumerable(tSharedMat)) {
				tMatCount++;
				if(!(this.iLightingPatch < 1)) {
					if(RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] { tMatCount }),"name"),"southern_wood_combined_low_ALTERNATE"))
					RuntimeServices.SetSlice(this, "tSharedMat", new object[] { tMatCount, RuntimeServices.GetProperty(LocalSettingsScript,"southern_wood_combined_ALTERNATE") });
				else if(RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] { tMatCount }),"name"),"southern_wood_combined_low"))
					RuntimeServices.SetSlice(this, "tSharedMat", new object[] { tMatCount, RuntimeServices.GetProperty(LocalSettingsScript,"southern_wood_combined") });
				} else {
					if(RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] { tMatCount }),"name"),"southern_wood_combined_ALTERNATE"))
					RuntimeServices.SetSlice(this, "tSharedMat", new object[] { tMatCount, RuntimeServices.GetProperty(LocalSettingsScript,"southern_wood_combined_low_ALTERNATE") });
				else if(RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] { tMatCount }),"name"),"southern_wood_combined"))
					RuntimeServices.SetSlice(this, "tSharedMat", new object[] { tMatCount, RuntimeServices.GetProperty(LocalSettingsScript,"southern_wood_combined_low") });
				}
			}
			// There is no yield between reading and writing tSharedMat, so this cannot interleave
			// with fnForceLowQualityVertexLitSurface even though both use the same fields. The
			// swap takes effect only when the array is assigned back here.
			this.DistructoHigh.sharedMaterials = (Material[])RuntimeServices.Coerce(tSharedMat,typeof(Material[]));
		}
	}

	/// <summary>
	/// With true, swaps the plain low wood material on the low renderer to its VERTEXLIT version;
	/// with false, swaps it back. Trees and rocks are skipped.
	/// </summary>
	public void fnForceLowQualityVertexLitSurface(bool bFLQV) {
		if(this.DistructoLow && !this.Tree && !this.bRock) {
			tSharedMat = this.DistructoLow.sharedMaterials;
			tMatCount = -1;
			foreach(object mat in RuntimeServices.GetEnumerable(tSharedMat)) {
				tMatCount++;
				if(bFLQV) {
					if(RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] { tMatCount }),"name"),"southern_wood_combined_low")) {
						RuntimeServices.SetSlice(this, "tSharedMat", new object[] { tMatCount, RuntimeServices.GetProperty(LocalSettingsScript,"southern_wood_combined_low_VERTEXLIT") });
					}
				} else {
					if(RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] { tMatCount }),"name"),"southern_wood_combined_low_VERTEXLIT")) {
						RuntimeServices.SetSlice(this, "tSharedMat", new object[] { tMatCount, RuntimeServices.GetProperty(LocalSettingsScript,"southern_wood_combined_low") });
					}
				}
			}
			this.DistructoLow.sharedMaterials = (Material[])RuntimeServices.Coerce(tSharedMat,typeof(Material[]));
		}
	}

	/// <summary>
	/// Computes a visibility state from settings and camera, then applies it only if it differs
	/// from the last applied state.
	/// </summary>
	public void fnDistructoVisibility() {
		if(this.bActive && this.bAlterVisibility) {
			if(!RuntimeServices.ToBool(LocalSettingsScript)) {
				SetLocalScript();
			}
			// Settings are reread on every call, so the additions to and subtractions from
			// MinHighQualityDistance below start fresh each time.
			if(RuntimeServices.ToBool(LocalSettingsScript)) {
				this.MaxVisibilityDistance = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(LocalSettingsScript,"MaxVisibilityDistance"));
				this.TreeMaxVisibilityDistance = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(LocalSettingsScript,"TreeMaxVisibilityDistance"));
				this.MinHighQualityDistance = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(LocalSettingsScript,"MinHighQualityDistance"));
				this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript,"iLighting"));
				this.iBuildings = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript,"iBuildings"));
				this.iGrass = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript,"iGrass"));
				this.iVisibilityState = 0;
				this.bForceVisibility = false;
				// Example: MinHighQualityDistance 40 with an extra of 10 and iBuildings 2 gives
				// 50. Zoom brings it back to 40, and a tree then gets 37.
				if(!(this.iBuildings < 2)) {
					this.MinHighQualityDistance += this.ExtraHighQualityDistance;
				}
				if(!this.TheDistanceTransform) {
					this.TheDistanceTransform = gameObject.transform;
				}
				
				if(!(this.iLighting < 3)) {
					this.iLightingPatch = 1;
				} else {
					this.iLightingPatch = 0;
				}
				if(this.iLightingPatch2 != this.iLightingPatch) {
					this.iLightingPatch2 = this.iLightingPatch;
					StartCoroutine(fnPatchReflectiveLighting());
				}
				if(RuntimeServices.ToBool(CamTransform)) {
					this.iCamPosition = (Vector3)RuntimeServices.GetProperty(CamTransform,"position");
					// Zeroing y gives horizontal distance: a camera at (0,50,0) and an object at
					// (30,0,40) are 50 apart.
					this.iCamPosition.y = 0;
					this.iTransformPosition = this.TheDistanceTransform.position;
					this.iTransformPosition.y = 0;
					this.iTempCameraDistance = Vector3.Distance(this.iCamPosition,this.iTransformPosition);
					this.bCam35 = false;
					// A field of view of 35 or less counts as zoomed. A distance of 70 with a
					// threshold of 40 is halved to 35, which puts it in high-quality range.
					if(Camera.main && !(Camera.main.fieldOfView > 35)) {
						this.bCam35 = true;
						if(!(this.iBuildings < 2)) {
							this.MinHighQualityDistance -= this.ExtraHighQualityDistance;
						}
						if(this.iTempCameraDistance > this.MinHighQualityDistance) {
							this.iTempCameraDistance /= 2;
						}
					}
					if(this.Tree) {
						this.TempMaxVisibilityDistance = this.TreeMaxVisibilityDistance;
						this.MinHighQualityDistance -= 3;
					} else {
						this.TempMaxVisibilityDistance = this.MaxVisibilityDistance;
					}
					// Light poles lose 5 units of range. Rocks gain 12 units, are raised to at
					// least 75, and gain 5 more with a positive ExtraHighQualityDistance. For
					// example, a maximum of 50 becomes 62, then 75, then 80.
					if(this.bLightPole) {
						this.TempMaxVisibilityDistance -= 5;
					} else if(this.bRock) {
						this.TempMaxVisibilityDistance += 12;
						if(this.TempMaxVisibilityDistance < 75) {
							this.TempMaxVisibilityDistance = 75;
						}
						if(this.ExtraHighQualityDistance > 0) {
							this.TempMaxVisibilityDistance += 5;
						}
					}
					if(!(this.iTempCameraDistance > this.TempMaxVisibilityDistance)) {
						// Beyond the high-quality threshold, the state is 1, with vertex-lit low
						// materials when iLighting is below 3. Inside it, plain materials are
						// restored and the state is 2 unless one of the tests below downgrades it.
						if(!(this.iTempCameraDistance < this.MinHighQualityDistance)) {
							if(!(this.iLighting < 3)) {
								fnForceLowQualityVertexLitSurface(false);
							} else {
								fnForceLowQualityVertexLitSurface(true);
							}
							this.iVisibilityState = 1;
						} else {
							fnForceLowQualityVertexLitSurface(false);
							this.iVisibilityState = 2;
							// iBuildings 1 or less downgrades to state 1, except for rocks.
							// Checkpoints, a camera at or below WaterUnderPosition, and zoomed
							// trees also downgrade to state 1.
							if(!(this.iBuildings > 1)) {
								this.iVisibilityState = 1;
							}
							if(!(this.iBuildings > 1) && this.bRock) {
								this.iVisibilityState = 2;
							}
							if(this.bCheckpoint) {
								this.iVisibilityState = 1;
							}
							if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual",RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.CamTransform,"position"),"y"),this.WaterUnderPosition))) {
								this.iVisibilityState = 1;
							}
							if(this.Tree && this.bCam35) {
								this.iVisibilityState = 1;
							}
						}
						// The force flag is set within 15.0001 units even when the state is 1.
						if(!(this.iTempCameraDistance > this.ForceVisibilityDistance)) {
							this.bForceVisibility = true;
						} else {
							this.bForceVisibility = false;
						}
					} else {
						this.iVisibilityState = 0;
					}
					if((bool)this.TheTreeTrunk) {
						if(this.TheTreeTrunk.localScale.x == 0) {
							this.iVisibilityState = 0;
							this.bForceVisibility = false;
						}
					}

					// The view-angle test runs only for high, forced or zoomed-tree cases, and
					// only once the camera is at least iCamRotMinDistance away.
					if(!this.IgnoreCameraRotation) {
						if((this.iVisibilityState >= 2 || this.bForceVisibility || (this.Tree && this.bCam35))) {
							if(this.Tree && this.iVisibilityState > 0) {
								if(!(this.iLighting < 4)) {
									this.iCamRotMinDistance = 17;
								} else {
									this.iCamRotMinDistance = 3;
								}
								if(this.iTempCameraDistance >= this.iCamRotMinDistance || (this.Tree && this.bCam35)) {
									// Vector from the camera to this object, using TheTransform
									// rather than TheDistanceTransform.
									this.iAngleTargetPos = RuntimeServices.InvokeBinaryOperator("op_Subtraction",this.TheTransform.position,RuntimeServices.GetProperty(this.CamTransform,"position"));
									this.iCamXLast = RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.CamTransform,"eulerAngles"),"x");
									// Temporarily zeroes the camera's pitch so that forward is
									// level. The edited boxed euler copy is written back to the
									// transform, since changing x on the copy alone changes
									// nothing. The pitch is restored below.
									int zeroX = 0;
									object flatEuler = RuntimeServices.GetProperty(this.CamTransform,"eulerAngles");
									RuntimeServices.SetProperty(flatEuler,"x",zeroX);
									UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.CamTransform, "eulerAngles", flatEuler) });
									this.iHAngle = Vector3.Angle((Vector3)this.iAngleTargetPos,(Vector3)RuntimeServices.GetProperty(this.CamTransform,"forward"));
									// Objects more than 90 degrees off the view are dropped to
									// state 1 without forcing. While zoomed, objects within 30
									// degrees are raised to state 2, subject to the iBuildings and
									// water downgrades.
									if(this.iHAngle > 90) {
										this.iVisibilityState = 1;
										this.bForceVisibility = false;
									} else if(!(this.iHAngle > 30)) {
										if(this.bCam35) {
											this.iVisibilityState = 2;
											if(!(this.iBuildings > 1)) {
												this.iVisibilityState = 1;
											}
											if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual",RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.CamTransform,"position"),"y"),this.WaterUnderPosition))) {
												this.iVisibilityState = 1;
											}
											this.bForceVisibility = false;
										}
									}
									object restoredEuler = RuntimeServices.GetProperty(this.CamTransform,"eulerAngles");
									RuntimeServices.SetProperty(restoredEuler,"x",this.iCamXLast);
									UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.CamTransform, "eulerAngles", restoredEuler) });
								}
							} else if(this.iVisibilityState > 0) {
								if(!(this.iLighting < 4)) {
									this.iCamRotMinDistance = 14;
								} else {
									this.iCamRotMinDistance = 10;
								}
								if(!(this.iTempCameraDistance < this.iCamRotMinDistance)) {
									this.iAngleTargetPos = RuntimeServices.InvokeBinaryOperator("op_Subtraction",this.TheTransform.position,RuntimeServices.GetProperty(this.CamTransform,"position"));
									this.iCamXLast = RuntimeServices.GetProperty(RuntimeServices.GetProperty(this.CamTransform,"eulerAngles"),"x");
									int zeroX = 0;
									object flatEuler = RuntimeServices.GetProperty(this.CamTransform,"eulerAngles");
									RuntimeServices.SetProperty(flatEuler,"x",zeroX);
									UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.CamTransform, "eulerAngles", flatEuler) });
									this.iHAngle = Vector3.Angle((Vector3)this.iAngleTargetPos,(Vector3)RuntimeServices.GetProperty(this.CamTransform,"forward"));
									if(this.iHAngle > 90) {
										this.iVisibilityState = 1;
										this.bForceVisibility = false;
									}
									object restoredEuler = RuntimeServices.GetProperty(this.CamTransform,"eulerAngles");
									RuntimeServices.SetProperty(restoredEuler,"x",this.iCamXLast);
									UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.CamTransform, "eulerAngles", restoredEuler) });
								}
							}
						}
					}
				}
				// Renderers, layers and messages change only when the state or the force flag
				// differs from the last applied values.
				if(!(this.iVisibilityState == this.iVisibilityStateLast)
					 || !(this.bForceVisibilityLast == this.bForceVisibility)) {
					this.iVisibilityStateLast = this.iVisibilityState;
					this.bForceVisibilityLast = this.bForceVisibility;
					if(!this.TheGameObject) {
						this.TheGameObject = gameObject;
					}
					if(!this.bSecondarybUseSkinMeshCheck) {
						this.bSecondarybUseSkinMeshCheck = true;
						if((bool)this.DistructoHigh && (bool)this.DistructoLow) {
							this.bUseSkinMesh = true;
						} else {
							this.bUseSkinMesh = false;
						}
					}
					// State 0 turns off both skinned renderers, or else sends ChangeLayer 8 and
					// hides a rock's low renderer.
					if(!(this.iVisibilityState > 0)) {
						if(this.bUseSkinMesh) {
							this.DistructoHigh.enabled = false;
							this.DistructoHigh.updateWhenOffscreen = false;
							this.DistructoLow.enabled = false;
							this.DistructoLow.updateWhenOffscreen = false;
						} else {
							this.TheGameObject.BroadcastMessage("ChangeLayer",8,SendMessageOptions.DontRequireReceiver);
							if(this.bRock ) {
								if((bool)this.LowResRockMeshRenderer) {
									this.LowResRockMeshRenderer.enabled = false;
								}
							}
						}
					} else {
						// State 1 shows only the low skinned renderer. The fallback layers use 23
						// or 24 when NoWaterRender is set, and 18 or 19 otherwise.
						if(this.iVisibilityState == 1) {
							if(this.bUseSkinMesh) {
								this.DistructoHigh.enabled = false;
								this.DistructoHigh.updateWhenOffscreen = false;
								this.DistructoLow.enabled = true;
								this.DistructoLow.updateWhenOffscreen = this.bForceVisibility;
							} else if(this.bRock && (bool)this.LowResRockMeshRenderer) {
								this.LowResRockMeshRenderer.castShadows = false;
								this.LowResRockMeshRenderer.receiveShadows = false;
								if(this.NoWaterRender) {
									this.LowResRock.layer = 23;
								} else {
									this.LowResRock.layer = 18;
								}
								// At iLighting 3 or above, the rock's low renderer is hidden and
								// the children get ChangeLayer 23 or 18. Below that, the low
								// renderer is shown and the children get ChangeLayer 8.
								if(!(this.iLighting < 3)) {
									this.LowResRockMeshRenderer.enabled = false;
									if(this.NoWaterRender) {
										this.TheGameObject.BroadcastMessage("ChangeLayer",23,SendMessageOptions.DontRequireReceiver);
									} else {
										this.TheGameObject.BroadcastMessage("ChangeLayer",18,SendMessageOptions.DontRequireReceiver);
									}
								} else {
									this.LowResRockMeshRenderer.enabled = true;
									this.TheGameObject.BroadcastMessage("ChangeLayer",8,SendMessageOptions.DontRequireReceiver);
								}
							} else {
								if(this.NoWaterRender) {
									this.TheGameObject.BroadcastMessage("ChangeLayer",23,SendMessageOptions.DontRequireReceiver);
								} else {
									this.TheGameObject.BroadcastMessage("ChangeLayer",18,SendMessageOptions.DontRequireReceiver);
								}
							}
						} else if(this.iVisibilityState == 2) {
							if(this.bUseSkinMesh) {
								this.DistructoHigh.enabled = true;
								this.DistructoHigh.updateWhenOffscreen = this.bForceVisibility;
								this.DistructoLow.enabled = false;
								this.DistructoLow.updateWhenOffscreen = false;
							} else if(this.bRock && (bool)this.LowResRockMeshRenderer) {
								// Rock shadows copy the high renderer's settings at iLighting 4 or
								// above when that renderer is set. Without it they are on at
								// iLighting 4 or above and off below.
								if(!(this.iLighting < 4) && (bool)this.HighResRockMeshRenderer) {
									this.LowResRockMeshRenderer.castShadows = this.HighResRockMeshRenderer.castShadows;
									this.LowResRockMeshRenderer.receiveShadows = this.HighResRockMeshRenderer.receiveShadows;
								} else if(!(this.iLighting < 4)) {
									this.LowResRockMeshRenderer.castShadows = true;
									this.LowResRockMeshRenderer.receiveShadows = true;
								} else {
									this.LowResRockMeshRenderer.castShadows = false;
									this.LowResRockMeshRenderer.receiveShadows = false;
								}
								if(this.NoWaterRender) {
									this.LowResRock.layer = 24;
								} else {
									this.LowResRock.layer = 19;
								}
								this.LowResRockMeshRenderer.enabled = false;
								if(this.NoWaterRender) {
									this.TheGameObject.BroadcastMessage("ChangeLayer",24,SendMessageOptions.DontRequireReceiver);
								} else {
									this.TheGameObject.BroadcastMessage("ChangeLayer",19,SendMessageOptions.DontRequireReceiver);
								}
							} else {
								if(this.NoWaterRender) {
									this.TheGameObject.BroadcastMessage("ChangeLayer",24,SendMessageOptions.DontRequireReceiver);
								} else {
									this.TheGameObject.BroadcastMessage("ChangeLayer",19,SendMessageOptions.DontRequireReceiver);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Makes eight visibility passes over 1.5 seconds, 0.25 seconds apart. Four of them are skipped
	/// while the state is already 2. The two passes around the middle run in the same frame.
	/// </summary>
	public IEnumerator TimedDistructoVisibility() {
		fnDistructoVisibility();
		yield return new WaitForSeconds(0.25f);
		if(this.iVisibilityState < 2) {
			fnDistructoVisibility();
		}
		yield return new WaitForSeconds(0.25f);
		fnDistructoVisibility();
		yield return new WaitForSeconds(0.25f);
		if(this.iVisibilityState < 2) {
			fnDistructoVisibility();
		}
		fnDistructoVisibility();
		yield return new WaitForSeconds(0.25f);
		if(this.iVisibilityState < 2) {
			fnDistructoVisibility();
		}
		yield return new WaitForSeconds(0.25f);
		fnDistructoVisibility();
		yield return new WaitForSeconds(0.25f);
		if(this.iVisibilityState < 2) {
			fnDistructoVisibility();
		}
	}

	public void Main() {
	}
}
