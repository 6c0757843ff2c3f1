/*
 * Controls how one networked player model looks and moves in a Unity scene. Update runs every
 * frame: it raises a start counter capped at 100, starts coroutines that choose distance
 * thresholds from the frame rate, and sets bClose, bClose2 and bFar from the camera distance. When
 * those flags or iPhysics change, it picks which body, cloth, head and accessory objects are
 * active. Team, character and status arrive through the UpdatePlayer methods, which only set
 * bChangeIsNeeded; fnCueApply then applies them. Team, character, physics and on-fire values are
 * stored as TheOffset plus a small code. When iPhysics is TheOffset + 1, animation is off and the
 * owner sends eleven bone poses to other peers through RPCAllNet.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerNode : MonoBehaviour {
	/// <summary>
	/// While false, LateUpdate starts fnNetwork on the owner every frame, and fnNetwork's state
	/// flag limits it to one running wait.
	/// </summary>
	private bool bOldNetworkView = false;
	
	public Transform RootPlayerNode;
	public Transform WeaponNode;
	public Transform HipNode;
	public Transform WaistNode;
	public Transform AbdomenNode;
	public Transform ChestNode;
	public Transform FirstCameraTransform;
	public Rigidbody TheRigidBody;	
	public bool bDebugPhysics = false;
	
	/// <summary>
	/// Base added to the team, character, physics and on-fire codes. Every test subtracts it first,
	/// so a team value of TheOffset + 1 gives one outfit and TheOffset + 2 or more gives the other.
	/// </summary>
	private int TheOffset = 4310431;
	private float TheOffset2 = 4310431f;
	
	public GameObject Body1;
	public GameObject Body2;
	public GameObject Body3;
	public GameObject Cloth1;
	public GameObject Cloth2;
	public GameObject Cloth3;
	public GameObject AndyHead;
	public GameObject AndyFace1;
	public GameObject AndyFace2;
	public GameObject AndyHair;
	public GameObject AndyBeard;
	public GameObject TyroneHead;
	public GameObject TyroneFace1;
	public GameObject TyroneFace2;
	public GameObject TyroneHair;
	public GameObject Beret;
	public GameObject ShadesRed;
	public GameObject ShadesBlue;
	public GameObject Armband;
	public GameObject Belts;
	public GameObject BlakumaBeads;
	public GameObject BlakumaHair;
	/// <summary>
	/// Filled lazily by fnGetRenderes from Body1..3 and Cloth1..3. Set 1 is shown when close, set 2
	/// otherwise, and fnUpdateCloth turns set 3 off in every branch; only Start and fnSkinPatch
	/// switch set 3 on.
	/// </summary>
	private SkinnedMeshRenderer BodyRenderer1;
	private SkinnedMeshRenderer BodyRenderer2;
	private SkinnedMeshRenderer BodyRenderer3;
	private SkinnedMeshRenderer ClothRender1;
	private SkinnedMeshRenderer ClothRender2;
	private SkinnedMeshRenderer ClothRender3;

	public Material TyroneMaterial;
	public Material AndyMaterial;
	
	public Material MatClothRenengades;
	public Material MatClothBerets;
	public Material MatClothRenengadesFire;
	public Material MatClothBeretsFire;
	public Material MatClothRenDigi;
	public Material MatClothBerDigi;
	public Material TempMaterial;
	
	public bool IntroMode = false;
	
	private Renderer BodyRenderer;
	
	/// <summary>
	/// Set by fnUpdateDistance: bClose uses hysteresis between iCloseDistance and iFarDistance,
	/// bClose2 marks a very near camera, and bFar marks one beyond iReallyFarDistance.
	/// </summary>
	public bool bClose = true;
	public bool bClose2 = true;
	public bool bFar = false;
	/// <summary>
	/// The character and team that fnUpdateCharHead last applied; callers write -1 to iLastChar to
	/// force it to apply again.
	/// </summary>
	private int iLastChar = -1;
	private int iLastCharHeadTeam = -1;
	
	private bool bDidFirstVisible = false;
	private int iCueBodyUpdateToggle = 0;
	
	private int iLastUpdateCloth = -1;	
	
	private bool bGotReallyClose = false;
	
	/// <summary>
	/// Start at TheOffset - 1, so the team code is -1 until UpdatePlayerTeam supplies one, and
	/// every branch that tests the team code for 0 or less keeps the model hidden.
	/// </summary>
	private int sPlayer1Team = 4310430;
	private int sPlayer1Status = 4310430;
	private int sPlayer1Char = 4310430;
	private int sPlayer1CharLast = 4310430;
	
	private GameObject LocalSettings;
	private LocalSettings LocalSettingsScript;
	private Transform TheTransform;
	private bool bDedicated = false;
	private bool bIAmOwner = false;
	private bool bIAmServer = false;
	
	private string sLastAnimState = "idle";

	private float iTempX = 0.0001f;
	
	private bool bDidSpineUpdate = false;
	
	/// <summary>
	/// Guard flags for the coroutines that Update starts every frame: 1 while one is waiting, so
	/// the new starts return at once.
	/// </summary>
	private int ifnUpdateDistanceState = 0;
	
	public float iTempCameraDistance = 0.001f;
	
	/// <summary>
	/// Camera distances in world units. With the defaults, a model between 30 and 40 keeps its
	/// current bClose; fnFPS rewrites these values.
	/// </summary>
	private float iCloseDistance = 30f;
	private float iFarDistance = 40f;
	private float iReallyFarDistance = 140f;
	private float iReallyCloseDistance = 2f;
	
	private bool bLastBClose = false;
	private bool bLastBClose2 = false;
	private bool bLastBFar = false;
	private int iLastPhysics = -1;
	
	private bool bAlive = false;
	private int iUnrated = 0;
	
	private int iTimedSkinPatchCounter = 0;
	
	private Vector3 iAngleTargetPos;
	public float iHAngle = 0.001f;
	private float iCamXLast = 0.001f;
	private Transform CamTransform;
	private float iVAngle = 0.001f;
	
	private int iSinceSpawned = 0;

	private int ifnFPSState = 0;
	private float iFPSWait = 0.1f;
	
	/// <summary>
	/// Low-frame-rate time in seconds, built up in steps of iFPSWait; iLowFpsMax1 caps it and
	/// selects the lowest distance tier.
	/// </summary>
	private float iLowFPSCount = 0;
	private int iVeryLowFPSCount = 0;
	private int iLowFpsMax1 = 20;
	
	private int iFPS = 0;
	
	private bool bSwitchingSections = false;
	
	private int iWeaponQuality = 1;
	
	private Camera TheCamera;
	private int iCameraCounter1 = 0;
	
	private int ifnHumptyDumptyTestState = 0;
	
	private bool bFinishedSkinPatch = false;
	
	private Transform TheCameraTransform;	
	
	private float vTScale;
	
	private int iCameraCounter2 = 0;
	
	private int bCueTurnOffAnim = 0;
	
	private int iPhysCount = 0;
	
	private int sPlayer1OnFire = 0;
	private int ifnOnFireState = 0;
	
	public bool bChangeIsNeeded = false;
	
	private int iCustomSkins = 1;
	private int iCustomSkins2 = -1;
	private bool bCustomSkinsAllowed = true;
	
	/// <summary>
	/// -1 until fnPhysics or fnSkinPatch sets it. TheOffset selects animation and TheOffset + 1
	/// selects bone-driven posing; iPhysicsFirst keeps -100 until the first fnPhysics call.
	/// </summary>
	public int iPhysics = -1;
	private int iPhysicsLast = -1;
	private int iPhysicsLast2 = -1;
	private int iPhysicsFirst = -100;
	
	private bool bPhysicsWalker = false;

	private int iTempWeapon = 0;
	
	public int iSinceStart = 0;
	
	/// <summary>
	/// Bones whose local poses the owner sends and other peers receive in RPCAllNet; the matching
	/// Pos and Rot fields hold the last values sent, so unchanged poses are not sent again.
	/// </summary>
	public Transform NetHip;
	public Transform NetWaist;
	public Transform NetHead;
	public Transform NetLShldr;
	public Transform NetLForeArm;
	public Transform NetRShldr;
	public Transform NetRForeArm;
	public Transform NetLThigh;
	public Transform NetLShin;
	public Transform NetRThigh;
	public Transform NetRShin;
	
	private Vector3 NetHipPos;
	private Vector3 NetWaistPos;
	private Vector3 NetHeadPos;
	private Vector3 NetLShldrPos;
	private Vector3 NetLForeArmPos;
	private Vector3 NetRShldrPos;
	private Vector3 NetRForeArmPos;
	private Vector3 NetLThighPos;
	private Vector3 NetLShinPos;
	private Vector3 NetRThighPos;
	private Vector3 NetRShinPos;
	
	private Quaternion NetHipRot;
	private Quaternion NetWaistRot;
	private Quaternion NetHeadRot;
	private Quaternion NetLShldrRot;
	private Quaternion NetLForeArmRot;
	private Quaternion NetRShldrRot;
	private Quaternion NetRForeArmRot;
	private Quaternion NetLThighRot;
	private Quaternion NetLShinRot;
	private Quaternion NetRThighRot;
	private Quaternion NetRShinRot;
	
	private float TheSendrate;
	
	private int iSincefnNetwork = 0;
	private int ifnNetworkState = 0;
	private int iPhysicsCounter = 0;
	
	private bool bNeedNetUpdate = false;
	
	private int iFPSTemp = 60;
	
	/// <summary>
	/// Counts received RPCAllNet calls and wraps to 0 once it passes 100000.
	/// </summary>
	public int RPCRecieved = 0;

	/// <summary>
	/// First picks a face level. Both faces are off on a dedicated server, without a team, when
	/// far, or for the owner outside bone mode. Otherwise TyroneFace1 shows when bClose and
	/// TyroneFace2 when not. Accessories then go on only when bTurnOn is set, a team exists and the
	/// model is not the owner outside bone mode; in every other case all of them are switched off
	/// at the end.
	/// </summary>
	public void fnBlakumaParts(bool bTurnOn) {
		if (bDedicated || (sPlayer1Team - TheOffset <= 0) || bFar || (networkView.isMine && iPhysics <= TheOffset)) {
			TyroneFace1.active = false;
			TyroneFace2.active = false;
		} else if (bClose == true) {
			TyroneFace1.active = true;
			TyroneFace2.active = false;
		} else {
			TyroneFace1.active = false;
			TyroneFace2.active = true;
		}

 		if (!bDedicated) {
			// Team code 1 gets blue shades and team code 2 or more gets red. Example: sPlayer1Team
			// = TheOffset + 2 gives a difference of 2, so the else branch runs.
			if ((bTurnOn == true) && (sPlayer1Team - TheOffset >= 1))
				if (!networkView.isMine || (iPhysics > TheOffset)) {
					if (sPlayer1Team - TheOffset <= 1) {
						Beret.active = false;
						BlakumaHair.active = true;
						BlakumaBeads.active = true;
						ShadesRed.active = false;
						ShadesBlue.active = true;
						TyroneHair.active = false;
						Armband.active = false;
						Belts.active = false;
					} else {
						Beret.active = false;
						BlakumaHair.active = true;
						BlakumaBeads.active = true;
						ShadesRed.active = true;
						ShadesBlue.active = false;
						TyroneHair.active = false;
						Armband.active = false;
						Belts.active = false;
					}
					// The fire armband depends on which accessories were just set, so it is
					// re-checked before returning early.
					fnOnFireActual();
					return;
				}
		}
		BlakumaHair.active = false;
		BlakumaBeads.active = false;
		Beret.active = false;
		ShadesRed.active = false;
		ShadesBlue.active = false;
		TyroneHair.active = false;
		Armband.active = false;
		Belts.active = false;
	}
	
	/// <summary>
	/// Same structure as fnBlakumaParts. Team code 1 wears the beret and blue shades; higher codes
	/// wear TyroneHair, red shades and belts.
	/// </summary>
	public void fnTyroneParts(bool bTurnOn) {
		if (bDedicated || (sPlayer1Team - TheOffset <= 0) || bFar || (networkView.isMine && iPhysics <= TheOffset)) {
			TyroneFace1.active = false;
			TyroneFace2.active = false;
		} else if (bClose == true) {
			TyroneFace1.active = true;
			TyroneFace2.active = false;
		} else {
			TyroneFace1.active = false;
			TyroneFace2.active = true;
		}

		if (!bDedicated) {
			if ((bTurnOn == true) && (sPlayer1Team - TheOffset >= 1))
				if (!networkView.isMine || (iPhysics > TheOffset)) {
					if (sPlayer1Team - TheOffset <= 1) {
						BlakumaHair.active = false;
						BlakumaBeads.active = false;
						Beret.active = true;
						ShadesRed.active = false;
						ShadesBlue.active = true;
						TyroneHair.active = false;
						Armband.active = false;
						Belts.active = false;
					} else {
						BlakumaHair.active = false;
						BlakumaBeads.active = false;
						Beret.active = false;
						ShadesRed.active = true;
						ShadesBlue.active = false;
						TyroneHair.active = true;
						Armband.active = false;
						Belts.active = true;
					}		
					fnOnFireActual();
					return;
				}
		}
		BlakumaHair.active = false;
		BlakumaBeads.active = false;
		Beret.active = false;
		ShadesRed.active = false;
		ShadesBlue.active = false;
		TyroneHair.active = false;
		Armband.active = false;
		Belts.active = false;
	}
	
	/// <summary>
	/// Same structure as fnTyroneParts, using the Andy face, hair and beard; the beard is on for
	/// both teams and is switched off by the final fallback.
	/// </summary>
	public void fnAndyParts(bool bTurnOn) {
		if (bDedicated) {
			AndyFace1.active = false;
			AndyFace2.active = false;
		} else if ((sPlayer1Team - TheOffset <= 0) || bFar || (networkView.isMine && iPhysics <= TheOffset)) {
			AndyFace1.active = false;
			AndyFace2.active = false;
		} else if (bClose == true) {
			AndyFace1.active = true;
			AndyFace2.active = false;
		} else {
			AndyFace1.active = false;
			AndyFace2.active = true;
		}

		if (!bDedicated) {
			if ((bTurnOn == true) && (sPlayer1Team - TheOffset >= 1))
				if (!networkView.isMine || (iPhysics > TheOffset)) {
					if (sPlayer1Team - TheOffset <= 1) {
						BlakumaHair.active = false;
						BlakumaBeads.active = false;
						Beret.active = true;
						ShadesRed.active = false;
						ShadesBlue.active = true;
						AndyHair.active = false;
						Armband.active = false;
						Belts.active = false;
						AndyBeard.active = true;
					} else {
						BlakumaHair.active = false;
						BlakumaBeads.active = false;
						Beret.active = false;
						ShadesRed.active = true;
						ShadesBlue.active = false;
						AndyHair.active = true;
						Armband.active = false;
						Belts.active = true;
						AndyBeard.active = true;
					} 
					fnOnFireActual();
					return;
				}
		}
		BlakumaHair.active = false;
		BlakumaBeads.active = false;
		Beret.active = false;
		ShadesRed.active = false;
		ShadesBlue.active = false;
		AndyHair.active = false;
		Armband.active = false;
		Belts.active = false;
		AndyBeard.active = false;
	}
	
	/// <summary>
	/// Runs only when the character changed, or the team changed and the renderers exist; the last
	/// values are recorded even when the hidden branch runs. Character codes 0 and 2 both use
	/// TyroneHead and TyroneMaterial, code 1 uses the Andy versions, and any other code changes
	/// nothing.
	/// </summary>
	public void fnUpdateCharHead() {
		fnGetRenderes();
		if ((iLastChar != sPlayer1Char) || ((iLastCharHeadTeam != sPlayer1Team) && (BodyRenderer1 != null))) {
			iLastChar = sPlayer1Char;
			iLastCharHeadTeam = sPlayer1Team;
			
			// The hidden branch switches both heads off but leaves the body materials unchanged.
			if (bDedicated || (sPlayer1Team - TheOffset <= 0) || bFar || (networkView.isMine && iPhysics <= TheOffset)) {
				AndyHead.SetActiveRecursively(false);
				TyroneHead.SetActiveRecursively(false);
			} else if (sPlayer1Char - TheOffset == 0) {
				AndyHead.SetActiveRecursively(false);
				TyroneHead.SetActiveRecursively(true);
				BodyRenderer1.material = TyroneMaterial;					
				BodyRenderer2.material = TyroneMaterial;
				BodyRenderer3.material = TyroneMaterial;
			} else if (sPlayer1Char - TheOffset == 1) {
				TyroneHead.SetActiveRecursively(false);
				AndyHead.SetActiveRecursively(true);
				BodyRenderer1.material = AndyMaterial;					
				BodyRenderer2.material = AndyMaterial;
				BodyRenderer3.material = AndyMaterial;
			} else if (sPlayer1Char - TheOffset == 2) {
				AndyHead.SetActiveRecursively(false);
				TyroneHead.SetActiveRecursively(true);
				BodyRenderer1.material = TyroneMaterial;					
				BodyRenderer2.material = TyroneMaterial;
				BodyRenderer3.material = TyroneMaterial;
			}
		}
	}

	/// <summary>
	/// Team code 1 or less selects the Berets cloth, and 2 or more selects Renengades. Character
	/// code 2 takes the Fire variant of either. The two tests cover every integer, so TempMaterial
	/// is always set before all three cloth renderers get the same material.
	/// </summary>
	public void fnClothTextureUpdate() {
		if (sPlayer1Team - TheOffset <= 1) {
			if (sPlayer1Char - TheOffset == 2)
				TempMaterial = MatClothBeretsFire;
			else
				TempMaterial = MatClothBerets;
		} else if (sPlayer1Team - TheOffset >= 2) {
			if (sPlayer1Char - TheOffset == 2) 
				TempMaterial = MatClothRenengadesFire;
			else
				TempMaterial = MatClothRenengades;
		}
		
		if (ClothRender1.material != TempMaterial) {
		}
		ClothRender1.material = TempMaterial;

		if (ClothRender2.material != TempMaterial) {
		}
		ClothRender2.material = TempMaterial;

		if (ClothRender3.material != TempMaterial) {
		}
		ClothRender3.material = TempMaterial;
	}
	
	/// <summary>
	/// Does nothing until iSinceStart reaches 31, after the 30-frame window of fnSkinPatch. The
	/// branches are tried in order, so the hidden case and the owner's own model outside bone mode
	/// win before any distance test.
	/// </summary>
	public void fnUpdateCloth() {
		if (iSinceStart >= 31) {
			fnGetRenderes();
			fnClothTextureUpdate();
			
			if (bDedicated || (sPlayer1Team - TheOffset <= 0) || bFar) {
				Body1.active = false;
				Body2.active = false;
				Body3.active = false;
			
				Cloth1.active = false;
				Cloth2.active = false;
				Cloth3.active = false;
				
				// updateWhenOffscreen keeps a skinned mesh animating when its bounds leave the
				// view; it is turned on only in the close cases below.
				BodyRenderer1.updateWhenOffscreen = false;
				ClothRender1.updateWhenOffscreen = false;
				BodyRenderer3.updateWhenOffscreen = false;
				ClothRender3.updateWhenOffscreen = false;
				
			} else if (networkView.isMine && (iPhysics <= TheOffset)) {
				Body1.active = false;
				Body2.active = true;
				Body3.active = false;
			
				Cloth1.active = false;
				Cloth2.active = true;
				Cloth3.active = false;
				
				BodyRenderer1.updateWhenOffscreen = false;
				ClothRender1.updateWhenOffscreen = false;
				BodyRenderer3.updateWhenOffscreen = false;
				ClothRender3.updateWhenOffscreen = false;
			} else if (bClose && bClose2 && (iPhysics <= TheOffset)) {
				Body1.active = true;
				Body2.active = false;
				Body3.active = false;
				
				Cloth1.active = true;
				Cloth2.active = false;
				Cloth3.active = false;
				
				BodyRenderer1.updateWhenOffscreen = true;
				ClothRender1.updateWhenOffscreen = true;
				BodyRenderer3.updateWhenOffscreen = false;
				ClothRender3.updateWhenOffscreen = false;
			} else if (bClose && (iPhysics <= TheOffset)) {
				if (bGotReallyClose) {
					Body1.active = true;
					Body2.active = false;
					Body3.active = false;
					
					Cloth1.active = true;
					Cloth2.active = false;
					Cloth3.active = false;
					
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
					BodyRenderer3.updateWhenOffscreen = false;
					ClothRender3.updateWhenOffscreen = false;
				} else {
					Body1.active = true;
					Body2.active = false;
					Body3.active = false;
					
					Cloth1.active = true;
					Cloth2.active = false;
					Cloth3.active = false;
					
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
					BodyRenderer3.updateWhenOffscreen = false;
					ClothRender3.updateWhenOffscreen = false;
				}
			} else if (bClose && bClose2 && (iPhysics - TheOffset >= 1)) {
				Body1.active = true;
				Body2.active = false;
				Body3.active = false;
				
				Cloth1.active = true;
				Cloth2.active = false;
				Cloth3.active = false;
				
				if (bIAmOwner) {
					BodyRenderer1.updateWhenOffscreen = true;
					ClothRender1.updateWhenOffscreen = true;
				} else {
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
				}
				BodyRenderer3.updateWhenOffscreen = false;
				ClothRender3.updateWhenOffscreen = false;
			
			} else if (bClose && (iPhysics - TheOffset >= 1)) {
				Body1.active = true;
				Body2.active = false;
				Body3.active = false;
				
				Cloth1.active = true;
				Cloth2.active = false;
				Cloth3.active = false;
				
				if (bIAmOwner) {
					BodyRenderer1.updateWhenOffscreen = true;
					ClothRender1.updateWhenOffscreen = true;
				} else {
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
				}
				BodyRenderer3.updateWhenOffscreen = false;
				ClothRender3.updateWhenOffscreen = false;
			} else {
				Body1.active = false;
				Body2.active = true;
				Body3.active = false;
				
				Cloth1.active = false;
				Cloth2.active = true;
				Cloth3.active = false;
				
				BodyRenderer1.updateWhenOffscreen = false;
				ClothRender1.updateWhenOffscreen = false;
				BodyRenderer3.updateWhenOffscreen = false;
				ClothRender3.updateWhenOffscreen = false;
			}
		}
	}

	/// <summary>
	/// The lookups run only while BodyRenderer1 is null, so once it is found none of the six is
	/// searched again. If a GameObject has no SkinnedMeshRenderer, the as cast leaves that field
	/// null.
	/// </summary>
	public void fnGetRenderes() {
		if (BodyRenderer1 == null) {
			if (BodyRenderer1 == null) BodyRenderer1 = Body1.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			if (BodyRenderer2 == null) BodyRenderer2 = Body2.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			if (BodyRenderer3 == null) BodyRenderer3 = Body3.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
	
			if (ClothRender1 == null) ClothRender1 = Cloth1.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			if (ClothRender2 == null) ClothRender2 = Cloth2.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			if (ClothRender3 == null) ClothRender3 = Cloth3.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		}
	}
	
	/// <summary>
	/// Start calls this before fnApplyChange, so the later selection starts with every mesh and
	/// accessory switched off.
	/// </summary>
	public void fnDisableAll() {
		fnGetRenderes();
		Body1.active = false;
		Body2.active = false;
		Body3.active = false;
		
		Cloth1.active = false;
		Cloth2.active = false;
		Cloth3.active = false;
		
		AndyHead.active = false;
		AndyFace1.active = false;
		AndyFace2.active = false;
		AndyHair.active = false;
		AndyBeard.active = false;
		TyroneHead.active = false;
		TyroneFace1.active = false;
		TyroneFace2.active = false;
		TyroneHair.active = false;
		Beret.active = false;
		ShadesRed.active = false;
		ShadesBlue.active = false;
		Armband.active = false;
		Belts.active = false;
		BlakumaHair.active = false;
		BlakumaBeads.active = false;
	}
	
	/// <summary>
	/// Skipped while the hip object is inactive or in IntroMode; the cloth step still waits for
	/// iSinceStart 31.
	/// </summary>
	public void fnApplyChange() {
		if (HipNode.gameObject.active && !IntroMode) {
			fnUpdateCloth();
			fnUpdateCharHead();
		}
	}
		
	/// <summary>
	/// The GameObject.Find by name runs only until the settings object is found, and the component
	/// lookup runs only while the script is missing, so repeated calls cost little.
	/// </summary>
	public void SetLocalScript() {
		if (LocalSettingsScript == null) {
			if (!LocalSettings) LocalSettings = GameObject.Find("_Local_Settings");
			if (LocalSettings && LocalSettingsScript == null) LocalSettingsScript = LocalSettings.GetComponent("LocalSettings") as LocalSettings;
		}
	}
	
	/// <summary>
	/// bDedicated is read only at the end, so fnDisableAll and fnApplyChange here run with it still
	/// false.
	/// </summary>
	public void Start() {
		TheTransform = transform;
		
		if (Network.peerType == NetworkPeerType.Server) bIAmServer = true; else bIAmServer = false;
		if (networkView.isMine) bIAmOwner = true; else bIAmOwner = false;
		
		if (LocalSettingsScript == null) SetLocalScript();
		
		if (!IntroMode) {
			fnDisableAll();
			fnApplyChange();
		}
		
		// The owner's copy starts with animation off. Other peers switch all three mesh sets on,
		// with offscreen skinning on set 3 only, until fnSkinPatch and fnUpdateCloth choose.
		if (networkView.isMine) {
			animation.enabled = false;
		} else {
			if (Body1) {
				Body1.active = true;		
				Body2.active = true;		
				Body3.active = true;		
				
				Cloth1.active = true;		
				Cloth2.active = true;		
				Cloth3.active = true;		
				
				BodyRenderer1.updateWhenOffscreen = false;
				ClothRender1.updateWhenOffscreen = false;
				BodyRenderer3.updateWhenOffscreen = true;	
				ClothRender3.updateWhenOffscreen = true;
			}
		}
			
		if (LocalSettingsScript) bDedicated = LocalSettingsScript.bDedicated;
	}
	
	/// <summary>
	/// The state is stored every time, but the cross-fade runs only in animation mode (iPhysics
	/// exactly TheOffset) and after the start window; it first re-enables the Animation component
	/// if another method turned it off.
	/// </summary>
	public void PlayerNodeAnim(string animstate) {
		sLastAnimState = animstate;
		if (iPhysics == TheOffset && iSinceStart >= 31) {
			if (!animation.enabled) animation.enabled = true;
			animation.CrossFade(sLastAnimState);
		}
	}
	
	/// <summary>
	/// LateUpdate runs after animation has posed the bones, so the waist pitch written here is not
	/// overwritten in the same frame.
	/// </summary>
	public void LateUpdate () {
		if (!bDedicated) {
			Vector3 iTempVec3;
			if (iPhysics == TheOffset) {
				if (LocalSettingsScript != null) bAlive = LocalSettingsScript.bAlive;
				iTempX = FirstCameraTransform.localEulerAngles.x;
				// localEulerAngles.x lies in 0 to 360. Pitches above 269 and below 320 become 320
				// (40 degrees up), and pitches below 91 and above 70 become 70. Example: 300
				// becomes 320, 85 becomes 70, and 10 passes unchanged.
				if ((iTempX > 269) && (iTempX < 320)) iTempX = 320; else if ((iTempX < 91 ) && (iTempX > 70 )) iTempX = 70;
				iTempVec3 = WaistNode.localEulerAngles;
				iTempVec3.x = iTempX;
				WaistNode.localEulerAngles = iTempVec3;
				bDidSpineUpdate = true;
			} else if (bDidSpineUpdate) {
				bDidSpineUpdate = false;
				iTempVec3 = WaistNode.localEulerAngles;
				iTempVec3.x = 0;
				WaistNode.localEulerAngles = iTempVec3;
			}
		}
		if ((!bOldNetworkView) && (networkView.isMine)) StartCoroutine(fnNetwork());
	}
	
	/// <summary>
	/// For non-owner models that are close but not very close, every third call after seven calls
	/// since spawn, this measures the angle between the camera's level forward direction and the
	/// model. Within 70 degrees, or when bClose2, the set 1 meshes show with offscreen skinning;
	/// otherwise set 2 shows. Example: a model directly behind the camera gives about 180 degrees
	/// and gets set 2.
	/// </summary>
	public void fnCameraAnglePatch() {
		iSinceSpawned = iSinceSpawned + 1;
		// Capped so the counter cannot overflow; fnPhysicsUpdate resets it to 0 whenever the model
		// leaves bone mode.
		if (iSinceSpawned > 100) iSinceSpawned = 100;
		
		//Switch to close/far model to fix camera angles
		if (!bIAmOwner && bClose && !bGotReallyClose && iSinceStart >= 31 && iSinceSpawned >= 7) {
			iTimedSkinPatchCounter = iTimedSkinPatchCounter + 1;
			if (iTimedSkinPatchCounter >= 3) {
				iTimedSkinPatchCounter = 0;
				//Compensate for first person camera
				if (Camera.main) {
					CamTransform = Camera.main.transform;
					if (CamTransform) {
						// In bone mode the hip marks the body position, so the angle is measured
						// to it rather than to the root.
						if (iPhysics - TheOffset >= 1) {
							iAngleTargetPos = HipNode.position - CamTransform.position;
						} else {
							iAngleTargetPos = TheTransform.position - CamTransform.position;
						}
						iCamXLast = CamTransform.eulerAngles.x;
						int iTempNum = 0;
						// Writing x as 0 levels the camera so that forward has no pitch; the pitch
						// saved in iCamXLast is written back below, after the test.
						Vector3 iTempVec3 = CamTransform.eulerAngles;
						iTempVec3.x = iTempNum;
						CamTransform.eulerAngles = iTempVec3;
						iHAngle = Vector3.Angle(iAngleTargetPos, CamTransform.forward);
						if ((iHAngle <= 70) || bClose2 || (bIAmOwner && iPhysics - TheOffset >= 1)) {
							if (Body1) {
								if (!Body1.active) {
									Body2.active = false;
									Cloth2.active = false;
									Body1.active = true;
									Cloth1.active = true;
								}
								if (BodyRenderer1) {
									if (!BodyRenderer1.updateWhenOffscreen) {
										BodyRenderer1.updateWhenOffscreen = true;
										ClothRender1.updateWhenOffscreen = true;
									}
								}
							}
						} else {
							if (BodyRenderer1) {
								if (!Body2.active) {
									Body1.active = false;
									Cloth1.active = false;
									Body2.active = true;
									Cloth2.active = true;
								}
								if (BodyRenderer1.updateWhenOffscreen) {
									BodyRenderer1.updateWhenOffscreen = false;
									ClothRender1.updateWhenOffscreen = false;						
								}
							}
						}
						// Clears offscreen skinning if set 1 ended inactive by either path.
						if ((!Body1.active) && BodyRenderer1 && BodyRenderer1.updateWhenOffscreen) {
							BodyRenderer1.updateWhenOffscreen = false;
							ClothRender1.updateWhenOffscreen = false;						
						}
					}			
					Vector3 iRestoreVec3 = CamTransform.eulerAngles;
					iRestoreVec3.x = iCamXLast;
					CamTransform.eulerAngles = iRestoreVec3;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs at most about 20 times a second: the state flag blocks new runs until the 0.05 second
	/// wait ends. The distance is measured to the hip in bone mode and to RootPlayerNode otherwise.
	/// </summary>
	public IEnumerator fnUpdateDistance() {
		if (ifnUpdateDistanceState == 0) {
			ifnUpdateDistanceState = 1;
			if (Camera.main != null) {
				if (iPhysics - TheOffset >= 1 && HipNode) iTempCameraDistance = Vector3.Distance(Camera.main.transform.position, HipNode.position); else iTempCameraDistance = Vector3.Distance(Camera.main.transform.position, RootPlayerNode.position);
				
				// A narrow view counts as closer. Example: 100 units at a field of view of 35 or
				// less becomes 40, which is not beyond iFarDistance 40, so a close model does not
				// turn far.
				if (Camera.main.fieldOfView <= 35) iTempCameraDistance = iTempCameraDistance / 2.5f;
			}
			
			if (LocalSettingsScript != null) {
				iUnrated = LocalSettingsScript.iUnrated;
				bAlive = LocalSettingsScript.bAlive;
			}
			
			//Switch state between dynamic feet or not
			if (bClose && (iTempCameraDistance >= iFarDistance)) {
				// With close 30 and far 40, a distance of 35 leaves bClose as it was, which
				// prevents flicker at one edge.
				bClose = false;
			}
			else if (!bClose && (iTempCameraDistance <= iCloseDistance)) {
				bClose = true;
			}
			// The very-near radius is 6 units in bone mode and 3 otherwise; both bAlive branches
			// give 3.
			if (iPhysics - TheOffset >= 1) {
				iReallyCloseDistance = 6;
			} else if (bAlive) {
				iReallyCloseDistance = 3;
			} else {
				iReallyCloseDistance = 3;
			}
			
			//Turn off very near updates
			if (iTempCameraDistance <= iReallyCloseDistance) {
				bClose2 = true;
			} else {
				bClose2 = false;
			}
			
			//Turn off very far updates
			if (iTempCameraDistance >= iReallyFarDistance) {
				bFar = true;
			} else {
				bFar = false;
			}
			
			//Check if cloth/head team colors need updating
			if (bLastBClose != bClose || bLastBClose2 != bClose2 || iLastPhysics != iPhysics || bLastBFar != bFar) {
				bLastBClose = bClose;
				bLastBClose2 = bClose2;
				iLastPhysics = iPhysics;
				bLastBFar = bFar;
				// The owner shows accessories only in bone mode; other peers show them only when
				// close.
				if (networkView.isMine) {
					if (iPhysics - TheOffset >= 1) {
						fnUpdateCloth();
						iLastChar = -1;
						fnUpdateCharHead();
						fnUpdateParts(true);
					} else {
						fnUpdateCloth();
						iLastChar = -1;
						fnUpdateCharHead();
						fnUpdateParts(false);
					}
				} else {
					fnUpdateCloth();
					iLastChar = -1;
					fnUpdateCharHead();
					if (bClose == true) fnUpdateParts(true); else fnUpdateParts(false);
				}
			}
			yield return new WaitForSeconds (0.05f);
			ifnUpdateDistanceState = 0;
		}
	}
	
	/// <summary>
	/// Picks the parts method by character code 0, 1 or 2; any other code leaves the parts as they
	/// are.
	/// </summary>
	public void fnUpdateParts(bool bUpdateParts) {
		if (sPlayer1Char - TheOffset == 0) {
			fnTyroneParts(bUpdateParts);
		} else if (sPlayer1Char - TheOffset == 1) {
			fnAndyParts(bUpdateParts);
		} else if (sPlayer1Char - TheOffset == 2) {
			fnBlakumaParts(bUpdateParts);
		}
	}
	
	/// <summary>
	/// Every 0.1 seconds this copies FPS, weapon quality and section-switch state from
	/// LocalSettings. Using the count explained below, it picks the distance tiers that
	/// fnUpdateDistance uses. Nothing changes while sections are switching or while LocalSettings
	/// is missing.
	/// </summary>
	public IEnumerator fnFPS() {
		if (ifnFPSState == 0) {
			ifnFPSState = 1;
			yield return new WaitForSeconds(iFPSWait);
			if (LocalSettingsScript != null) {
				iFPS = LocalSettingsScript.iFPS;
				iWeaponQuality = LocalSettingsScript.iWeaponQuality;
				bSwitchingSections = LocalSettingsScript.bSwitchingSections;
				iCameraCounter1 = iCameraCounter1 + 1;
				//Fixes missing camera if it loads after level
				if (!TheCamera || iCameraCounter1 == 100) if (Camera.main) TheCamera = Camera.main;
				if (!(iCameraCounter1 < 100 )) iCameraCounter1 = 0; 
				if (!bSwitchingSections) {
					// The count is the time in seconds spent below 15 FPS, kept between 0 and
					// iLowFpsMax1 below; LocalSettings gets its whole part.
					if (iFPS < 15) iLowFPSCount += iFPSWait; else iLowFPSCount -= iFPSWait;
					// The whole part is published before the count is floored at 0 below.
					LocalSettingsScript.iLowFPSCount = (int)iLowFPSCount;
					LocalSettingsScript.iLowFpsMax1 = iLowFpsMax1;
					if (iLowFPSCount < 0) iLowFPSCount = 0;
					if ((iLowFPSCount <= 0) && (iFPS >= 25)) {
						iCloseDistance = 50;
						iFarDistance = 55;
						iReallyFarDistance = 120f - 0.5f;
					}
					if (iLowFPSCount <= 10) {
						iCloseDistance = 40;
						iFarDistance = 45;
						iReallyFarDistance = 120f - 0.5f;
					}
					if (iVeryLowFPSCount >= iLowFpsMax1) {
						iCloseDistance = 20;
						iFarDistance = 25;
						iReallyFarDistance = 70f - 0.5f;
						iVeryLowFPSCount = iLowFpsMax1;
					} else if (iLowFPSCount >= iLowFpsMax1) {
						iCloseDistance = 30;
						iFarDistance = 35;
						iReallyFarDistance = 90f - 0.5f;
						iLowFPSCount = iLowFpsMax1;
					}
					//Weapon quality override
					iReallyFarDistance = LocalSettingsScript.MaxVisibilityDistance - 6;
					// With weapon quality 2 or higher and a field of view of 20 or less, close and
					// far sit just under the visibility limit. Example: MaxVisibilityDistance 200
					// gives a really-far distance of 194, close 193 and far 193.5.
					if ((iWeaponQuality >= 2) && TheCamera && TheCamera.fieldOfView <= 20) {
						iCloseDistance = iReallyFarDistance - 1;
						iFarDistance = iReallyFarDistance - 0.5f;
					}
				}
			}
			ifnFPSState = 0;
		}
	}
	
	/// <summary>
	/// After the start window, keeps the Animation component off whenever the model is in bone
	/// mode.
	/// </summary>
	public void fnHumptyDumptyTest() {
		if (ifnHumptyDumptyTestState == 0) {
			if (iSinceStart >= 31) {
				ifnHumptyDumptyTestState = 1;
				if (iPhysics - TheOffset >= 1 && animation.enabled) animation.enabled = false;
				ifnHumptyDumptyTestState = 0;
			}
		}
	}
	
	/// <summary>
	/// Update raises iSinceStart before calling this, so the first branch covers calls 1 to 30.
	/// During them, animation mode is forced and, for non-owners, all meshes cycle through renderer
	/// states in five-frame steps. The model also sits 0.2 units in front of the camera at scale 0.
	/// On the first later call it returns to its normal place just once.
	/// </summary>
	public void fnSkinPatch() {
		if (iSinceStart <= 30) {
			animation.enabled = true;
			// Forced every frame of the window, which is why fnPhysics records iPhysicsFirst for
			// the later restore.
			iPhysics = TheOffset;
			if (Body1 && BodyRenderer1 && !bIAmOwner) {
				Body1.active = true;
				Body2.active = true;
				Body3.active = true;
				
				Cloth1.active = true;
				Cloth2.active = true;
				Cloth3.active = true;
				if (iSinceStart <= 5) {
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
					BodyRenderer3.updateWhenOffscreen = false;
					ClothRender3.updateWhenOffscreen = false;
					BodyRenderer2.updateWhenOffscreen = false;
					ClothRender2.updateWhenOffscreen = false;
					
					BodyRenderer1.enabled = true;
					ClothRender1.enabled = true;
					ClothRender3.enabled = true;
					BodyRenderer3.enabled = true;
					ClothRender2.enabled = true;
					BodyRenderer2.enabled = true;
				} else if (iSinceStart <= 10) {
					BodyRenderer1.updateWhenOffscreen = true;
					ClothRender1.updateWhenOffscreen = true;
					BodyRenderer3.updateWhenOffscreen = true;
					ClothRender3.updateWhenOffscreen = true;
					BodyRenderer2.updateWhenOffscreen = true;
					ClothRender2.updateWhenOffscreen = true;
					
					BodyRenderer1.enabled = true;
					ClothRender1.enabled = true;
					ClothRender3.enabled = true;
					BodyRenderer3.enabled = true;
					ClothRender2.enabled = true;
					BodyRenderer2.enabled = true;
				} else if (iSinceStart <= 15) {
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
					BodyRenderer3.updateWhenOffscreen = false;
					ClothRender3.updateWhenOffscreen = false;
					BodyRenderer2.updateWhenOffscreen = false;
					ClothRender2.updateWhenOffscreen = false;
					
					BodyRenderer1.enabled = false;
					ClothRender1.enabled = false;
					ClothRender3.enabled = false;
					BodyRenderer3.enabled = false;
					ClothRender2.enabled = false;
					BodyRenderer2.enabled = false;
				} else if (iSinceStart <= 20) {
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
					BodyRenderer3.updateWhenOffscreen = false;
					ClothRender3.updateWhenOffscreen = false;
					BodyRenderer2.updateWhenOffscreen = false;
					ClothRender2.updateWhenOffscreen = false;
					
					BodyRenderer1.enabled = true;
					ClothRender1.enabled = true;
					ClothRender3.enabled = true;
					BodyRenderer3.enabled = true;
					ClothRender2.enabled = true;
					BodyRenderer2.enabled = true;
				} else {
					BodyRenderer1.updateWhenOffscreen = true;
					ClothRender1.updateWhenOffscreen = true;
					BodyRenderer3.updateWhenOffscreen = true;
					ClothRender3.updateWhenOffscreen = true;
					BodyRenderer2.updateWhenOffscreen = false;
					ClothRender2.updateWhenOffscreen = false;
					
					BodyRenderer1.enabled = true;
					ClothRender1.enabled = true;
					ClothRender3.enabled = true;
					BodyRenderer3.enabled = true;
					ClothRender2.enabled = true;
					BodyRenderer2.enabled = true;
				}
			}
			if (Camera.main != null) TheCameraTransform = Camera.main.transform;
			if (iCameraCounter2 >= 100) iCameraCounter2 = 0;
			if (TheCameraTransform) {
				vTScale = 0;
				// Needs a parent transform, since the parent is moved onto the camera; a scale of
				// 0 keeps the mesh from being seen.
				transform.parent.position = TheCameraTransform.position;
				transform.parent.rotation = TheCameraTransform.rotation;
				transform.parent.Translate(Vector3.forward*0.2f);
				transform.parent.Translate(Vector3.up*(vTScale*-1));
				transform.localScale = new Vector3(vTScale, vTScale, vTScale);
			}
		
			transform.localPosition = new Vector3 (0, 0, 0);
		} else if (!bFinishedSkinPatch) {
			bFinishedSkinPatch = true;
			
			// The parent's fixed offset under its own parent after the start window: 0.86 down and
			// 0.10 back, with rotation zeroed.
			transform.parent.localPosition = new Vector3(0, 0.86f * -1, 0.10f * -1);
			
			Quaternion TempRotation = transform.parent.localRotation;
			TempRotation.eulerAngles = new Vector3(0, 0, 0);
			transform.parent.localRotation = TempRotation;
			
			transform.localPosition = new Vector3 (0, 0, 0);	
			transform.localScale = new Vector3(1, 1, 1);	
			
			// Restores the first value ever passed to fnPhysics, if any, and repeats it on this
			// object and all children through BroadcastMessage.
			if (iPhysicsFirst != -100) {
				iPhysics = iPhysicsFirst;
				if (iPhysics != TheOffset) animation.enabled = false;
				fnPhysics(iPhysics);	
				BroadcastMessage("fnPhysics", iPhysics, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Order per frame: FPS check, bone-mode animation check, start counter, iPhysics change
	/// handling, debug toggle, distance check, angle test, start-window patch and fire check.
	/// </summary>
	public void Update () {
		if (iCueBodyUpdateToggle >= 1 && iSinceStart >= 31) {
			iCueBodyUpdateToggle = iCueBodyUpdateToggle + 1;
			if (BodyRenderer1 && ClothRender1 && iCueBodyUpdateToggle >= 3 && iCueBodyUpdateToggle < 10) {
				iCueBodyUpdateToggle = 0;
				
				if (!bClose2) {
					BodyRenderer1.updateWhenOffscreen = false;
					ClothRender1.updateWhenOffscreen = false;
				}
			}
			if (BodyRenderer1 && ClothRender1 && iCueBodyUpdateToggle >= 12) {
				iCueBodyUpdateToggle = 1;
				BodyRenderer1.updateWhenOffscreen = true;
				ClothRender1.updateWhenOffscreen = true;
			}
		}
		StartCoroutine(fnFPS());
		fnHumptyDumptyTest();
		// The counter stops at 100, which keeps every test of 30 or 31 true from then on.
		iSinceStart = iSinceStart + 1;
		if (iSinceStart > 100) iSinceStart = 100;
		
		fnPhysicsUpdate();
		
		// The inspector toggle cycles the mode. Example: TheOffset becomes TheOffset + 1,
		// TheOffset + 1 becomes +2 and is sent back to TheOffset, and the starting -1 is below
		// TheOffset, so it becomes TheOffset.
		if (bDebugPhysics) {
			bDebugPhysics = false;
			iPhysics = iPhysics + 1;
			if (iPhysics < TheOffset) iPhysics = TheOffset;
			if (iPhysics - TheOffset > 1) iPhysics = TheOffset;
		}
		
		StartCoroutine(fnUpdateDistance());

		fnCameraAnglePatch();		
		fnSkinPatch();
		StartCoroutine(fnOnFire());
	}
	
	/// <summary>
	/// Starts fnOnFireActual at most once per second however often Update starts this.
	/// </summary>
	public IEnumerator fnOnFire() {
		//Prevent redundant updates since OnFire is pinged as though it is a one-shot
		if (ifnOnFireState == 0) {
			ifnOnFireState = 1;
			fnOnFireActual();
			yield return new WaitForSeconds(1);
			ifnOnFireState = 0;
		}
	}

	/// <summary>
	/// Acts only when close and Body1 is active. Any on-fire value above TheOffset turns the
	/// armband on, and the cloth material is refreshed only when the armband's state actually
	/// changes.
	/// </summary>
	public void fnOnFireActual() {
		if (bClose) {
			if (sPlayer1OnFire > TheOffset) {
				if (Body1.active && !Armband.active) {
					Armband.active = true;
					fnClothTextureUpdate();
				}
			} else {
				if (Body1.active && Armband.active) {
					Armband.active = false;
					fnClothTextureUpdate();
				}
			}
		}
	}

	/// <summary>
	/// Runs once per change of iPhysics, since iPhysicsLast is updated at once. Code 1 turns
	/// animation off and, for the owner, switches the parts on. Any other value turns animation on
	/// and restarts the spawn counter; other peers also get set 2 active and offscreen skinning on
	/// set 1.
	/// </summary>
	public void fnPhysicsUpdate() {
		if (iPhysics != iPhysicsLast && !IntroMode) {
			iPhysCount = iPhysCount + 1;
			iPhysCount = 0; 
			iPhysicsLast = iPhysics;
			
			if (iPhysics - TheOffset == 1) {
				fnUpdateCloth();
				if (networkView.isMine) fnUpdateParts(true);
				
				animation.enabled = false;
			} else {
				iSinceSpawned = 0;		
				if (networkView.isMine) {
					fnUpdateCloth();
					animation.enabled = true;
				} else {
					fnUpdateCloth();
					animation.enabled = true;

					if (BodyRenderer1) {
						BodyRenderer1.updateWhenOffscreen = true;
						ClothRender1.updateWhenOffscreen = true;
						
						Body2.active = true;
						Cloth2.active = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Character code 2 is replaced by TheOffset (code 0) when custom skins are disallowed or
	/// iCustomSkins is 0 or less. Example: a request for TheOffset + 2 with skins off while already
	/// at TheOffset flags a change only if the custom-skin setting changed since last time.
	/// </summary>
	public void UpdatePlayerChar(int iTempChar) {
		if (LocalSettingsScript == null) SetLocalScript();
		if ((sPlayer1Char != iTempChar) || (iCustomSkins != LocalSettingsScript.iCustomSkins) || (bCustomSkinsAllowed != LocalSettingsScript.bCustomSkinsAllowed)) {
		
			bCustomSkinsAllowed = LocalSettingsScript.bCustomSkinsAllowed;
			iCustomSkins = LocalSettingsScript.iCustomSkins;
			sPlayer1CharLast = sPlayer1Char;
			sPlayer1Char = iTempChar;
			//Force original role-model
			if (sPlayer1Char - TheOffset == 2) if (!bCustomSkinsAllowed || iCustomSkins <= 0) sPlayer1Char = TheOffset;
			
			if ((sPlayer1Char != sPlayer1CharLast) || iCustomSkins2 != LocalSettingsScript.iCustomSkins) bChangeIsNeeded = true;	
	
			iCustomSkins2 = LocalSettingsScript.iCustomSkins;
		}
	}
	
	/// <summary>
	/// Only a real change sets bChangeIsNeeded; the look is applied later by fnCueApply.
	/// </summary>
	public void UpdatePlayerTeam(int iTempTeam) {
		
		if (sPlayer1Team != iTempTeam) {
			sPlayer1Team = iTempTeam;
			
			bChangeIsNeeded = true;
		}
	}

	public void UpdatePlayerStatus(int iTempStatus) {
		if (sPlayer1Status != iTempStatus) {
			sPlayer1Status = iTempStatus;

			bChangeIsNeeded = true;
		}
	}
	
	/// <summary>
	/// Clears the flag before applying, so each change is applied once; passing true applies even
	/// without a pending change.
	/// </summary>
	public void fnCueApply(bool bFoprceInfo) {
		if (bChangeIsNeeded || bFoprceInfo) {
			bChangeIsNeeded = false;
			
			fnApplyChange();
		}
	}
	
	/// <summary>
	/// Records the first value for fnSkinPatch and switches animation once the start window ends. A
	/// new value resets the send counter, so fnNetwork waits one call again. Entering bone mode
	/// also clears the distance guard so a new check can start at once.
	/// </summary>
	public void fnPhysics(int iPhysicsTemp)  {
		if (iPhysicsFirst == -100) iPhysicsFirst = iPhysicsTemp;
		iPhysics = iPhysicsTemp;
		
		if (iPhysics - TheOffset >= 1) {		
			//Does not run in of its own accord
			if (animation.enabled && iSinceStart >= 31) animation.enabled = false;
		} else {
			//Runs in of its own accord
			if (!animation.enabled && iSinceStart >= 31) animation.enabled = true;
		}
		
		if (iPhysics != iPhysicsLast2) {
			iPhysicsCounter = 0;
			if (iPhysics - TheOffset >= 1) ifnUpdateDistanceState = 0;
			iPhysicsLast2 = iPhysics;
			fnPhysicsUpdate();
		}
	}
	
	/// <summary>
	/// Sets the mode without side effects; the fnPhysicsUpdate call in the next Update reacts to
	/// the change.
	/// </summary>
	public void fnPhysics1(int iPhysicsTemp)  {
		iPhysics = iPhysicsTemp;
	}	
	
	public void fnPhysicsWalker(bool tbPhysicsWalker)  {
		bPhysicsWalker = tbPhysicsWalker;
	}
	
	/// <summary>
	/// The index is forced to 0 when not close, for the owner's model outside bone mode, or without
	/// a team; the result is forwarded to WeaponNode.
	/// </summary>
	public void ActiveSecondary(int iTSecWeapon) {
		if (!bClose) iTempWeapon = 0; else iTempWeapon = iTSecWeapon;
		if (networkView.isMine && iPhysics <= TheOffset) iTempWeapon = 0;
		if (sPlayer1Team - TheOffset <= 0) iTempWeapon = 0;
		WeaponNode.SendMessage("ActiveSecondary", iTempWeapon, SendMessageOptions.DontRequireReceiver);	
	}

	/// <summary>
	/// Same filtering as ActiveSecondary, for the primary weapon.
	/// </summary>
	public void ActiveWeapon(int iTWeapon) {
		if (!bClose) iTempWeapon = 0; else iTempWeapon = iTWeapon;
		if (networkView.isMine && iPhysics <= TheOffset) iTempWeapon = 0;
		if (sPlayer1Team - TheOffset <= 0) iTempWeapon = 0;	
		WeaponNode.SendMessage("ActiveWeapon", iTempWeapon, SendMessageOptions.DontRequireReceiver);	
	}
	
	/// <summary>
	/// Flashes are forwarded only for close models.
	/// </summary>
	public void MuzzleFlash() {
		if (bClose) WeaponNode.SendMessage("MuzzleFlash", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Only stores the value; fnOnFire applies it within about a second.
	/// </summary>
	public void OnFire(int iTOnFire) {
		sPlayer1OnFire = iTOnFire;
	}
	
	/// <summary>
	/// Runs only in bone mode and from the second call after entering it; the counter stops at 10.
	/// The eleven bones are sent only when any of them changed since the last send. Then it waits 1
	/// / rate seconds, with rate the lower of Network.sendRate and the local FPS, but at least 3.
	/// Example: sendRate 15 and FPS 10 wait 0.1 seconds, and FPS 2 waits about 0.33.
	/// </summary>
	public IEnumerator fnNetwork() {
		if ((iPhysics - TheOffset == 1) && ifnNetworkState == 0) {
			iPhysicsCounter = iPhysicsCounter + 1;
			if (iPhysicsCounter > 10) iPhysicsCounter = 10;
			if (iPhysicsCounter >= 2) {
				ifnNetworkState = 1;
				bNeedNetUpdate = false;
				if (NetHipPos != NetHip.localPosition || NetHipRot != NetHip.localRotation) bNeedNetUpdate = true;
				if (NetWaistPos != NetWaist.localPosition || NetWaistRot != NetWaist.localRotation) bNeedNetUpdate = true;
				if (NetHeadPos != NetHead.localPosition || NetHeadRot != NetHead.localRotation) bNeedNetUpdate = true;
				if (NetLShldrPos != NetLShldr.localPosition || NetLShldrRot != NetLShldr.localRotation) bNeedNetUpdate = true;
				if (NetLForeArmPos != NetLForeArm.localPosition || NetLForeArmRot != NetLForeArm.localRotation) bNeedNetUpdate = true;
				if (NetRShldrPos != NetRShldr.localPosition || NetRShldrRot != NetRShldr.localRotation) bNeedNetUpdate = true;
				if (NetRForeArmPos != NetRForeArm.localPosition || NetRForeArmRot != NetRForeArm.localRotation) bNeedNetUpdate = true;
				if (NetLThighPos != NetLThigh.localPosition || NetLThighRot != NetLThigh.localRotation) bNeedNetUpdate = true;
				if (NetLShinPos != NetLShin.localPosition || NetLShinRot != NetLShin.localRotation) bNeedNetUpdate = true;
				if (NetRThighPos != NetRThigh.localPosition || NetRThighRot != NetRThigh.localRotation) bNeedNetUpdate = true;
				if (NetRShinPos != NetRShin.localPosition || NetRShinRot != NetRShin.localRotation) bNeedNetUpdate = true;
				
				if (bNeedNetUpdate) {
					NetHipPos = NetHip.localPosition;
					NetHipRot = NetHip.localRotation;
					NetWaistPos = NetWaist.localPosition;
					NetWaistRot = NetWaist.localRotation;
					NetHeadPos = NetHead.localPosition;
					NetHeadRot = NetHead.localRotation;
					NetLShldrPos = NetLShldr.localPosition;
					NetLShldrRot = NetLShldr.localRotation;
					NetLForeArmPos = NetLForeArm.localPosition;
					NetLForeArmRot = NetLForeArm.localRotation;
					NetRShldrPos = NetRShldr.localPosition;
					NetRShldrRot = NetRShldr.localRotation;
					NetRForeArmPos = NetRForeArm.localPosition;
					NetRForeArmRot = NetRForeArm.localRotation;
					NetLThighPos = NetLThigh.localPosition;
					NetLThighRot = NetLThigh.localRotation;
					NetLShinPos = NetLShin.localPosition;
					NetLShinRot = NetLShin.localRotation;
					NetRThighPos = NetRThigh.localPosition;
					NetRThighRot = NetRThigh.localRotation;
					NetRShinPos = NetRShin.localPosition;
					NetRShinRot = NetRShin.localRotation;
					// RPCMode.All also runs the call on the sender, which is why RPCAllNet ignores
					// it on the owner.
					networkView.RPC("RPCAllNet", RPCMode.All, NetHipPos, NetHipRot, NetWaistPos, NetWaistRot, NetHeadPos, NetHeadRot, NetLShldrPos, NetLShldrRot, NetLForeArmPos, NetLForeArmRot, NetRShldrPos, NetRShldrRot, NetRForeArmPos, NetRForeArmRot, NetLThighPos, NetLThighRot, NetLShinPos, NetLShinRot, NetRThighPos, NetRThighRot, NetRShinPos, NetRShinRot);
				}
				
				if (!LocalSettingsScript) SetLocalScript();
				if (LocalSettingsScript) iFPSTemp = LocalSettingsScript.iFPS;
				TheSendrate = Network.sendRate;
				if (iFPSTemp < TheSendrate) TheSendrate = iFPSTemp;
				if (TheSendrate < 3) TheSendrate = 3;
				yield return new WaitForSeconds(1000 / TheSendrate/1000);
				
				ifnNetworkState = 0;
			}
		}
	}
	
	/// <summary>
	/// Applies the received bone poses only on copies this peer does not own; the owner already
	/// holds them.
	/// </summary>
	[RPC]
	public void RPCAllNet(
		Vector3 tNetHipPos, Quaternion tNetHipRot,
		Vector3 tNetWaistPos, Quaternion tNetWaistRot,
		Vector3 tNetHeadPos, Quaternion tNetHeadRot,
		Vector3 tNetLShldrPos, Quaternion tNetLShldrRot,
		Vector3 tNetLForeArmPos, Quaternion tNetLForeArmRot,
		Vector3 tNetRShldrPos, Quaternion tNetRShldrRot,
		Vector3 tNetRForeArmPos, Quaternion tNetRForeArmRot,
		Vector3 tNetLThighPos, Quaternion tNetLThighRot,
		Vector3 tNetLShinPos, Quaternion tNetLShinRot,
		Vector3 tNetRThighPos, Quaternion tNetRThighRot,
		Vector3 tNetRShinPos, Quaternion tNetRShinRot
	) {
		RPCRecieved = RPCRecieved + 1;
		if (RPCRecieved > 100000) RPCRecieved = 0;
		if (!networkView.isMine) {
			NetHip.localPosition = tNetHipPos;
			NetHip.localRotation = tNetHipRot;
			NetWaist.localPosition = tNetWaistPos;
			NetWaist.localRotation = tNetWaistRot;
			NetHead.localPosition = tNetHeadPos;
			NetHead.localRotation = tNetHeadRot;
			NetLShldr.localPosition = tNetLShldrPos;
			NetLShldr.localRotation = tNetLShldrRot;
			NetLForeArm.localPosition = tNetLForeArmPos;
			NetLForeArm.localRotation = tNetLForeArmRot;
			NetRShldr.localPosition = tNetRShldrPos;
			NetRShldr.localRotation = tNetRShldrRot;
			NetRForeArm.localPosition = tNetRForeArmPos;
			NetRForeArm.localRotation = tNetRForeArmRot;
			NetLThigh.localPosition = tNetLThighPos;
			NetLThigh.localRotation = tNetLThighRot;
			NetLShin.localPosition = tNetLShinPos;
			NetLShin.localRotation = tNetLShinRot;
			NetRThigh.localPosition = tNetRThighPos;
			NetRThigh.localRotation = tNetRThighRot;
			NetRShin.localPosition = tNetRShinPos;
			NetRShin.localRotation = tNetRShinRot;
		}
	}
}
