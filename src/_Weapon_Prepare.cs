/*
 * Wires a first-person weapon model to its sibling `_Weapon` component once play starts, then
 * trims and tags the model's child objects. Update calls fnPrepare once. fnPrepare first pushes
 * transforms, the Animation, a NetworkView and audio sources into `_Weapon` through dynamic member
 * writes. It then walks the scene's GameObjects, keeps only this object's descendants, strips or
 * destroys some, sets layers and renderer flags, builds the weapon light, and hands named parts to
 * `_Weapon`. fnWait is a separate coroutine that disables the component after two seconds.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
[ExecuteInEditMode]
public class _Weapon_Prepare : MonoBehaviour {
	/// <summary>
	/// Number of objects under this transform seen in the last fnPrepare pass. IsChildOf also
	/// counts this object itself, so a model with three children gives 4.
	/// </summary>
	public int iTempCount;
	/// <summary>
	/// Starts as the scene-wide find result for 'hands_high'. It is then overwritten by each
	/// descendant that carries a MeshFilter, so it ends as the last such object visited.
	/// </summary>
	public GameObject Hands_High;
	public Material Scope_Simple_Material;

	/// <summary>
	/// Guard for fnWait: 1 while a wait is running, 0 after it ends. The 0.001 start value only
	/// needs to differ from 1 so the first call runs.
	/// </summary>
	private float iWaitState;
	private object GameObjectArray;
	private object aGameObject;
	/// <summary>
	/// Names of descendants that fnPrepare destroys outright; the list is refilled at the start of
	/// every pass.
	/// </summary>
	private UnityScript.Lang.Array aDestoryArray;
	private object sMeshFilter;
	private object aLight;
	private SkinnedMeshRenderer aSkinMesh;
	private object WeaponScript;
	private NetworkView TheNetworkView;
	private AudioSource AudioSource1;
	private AudioSource AudioSource2;
	private Animation TheAnimation;
	private object WeaponLightLight;

	public _Weapon_Prepare () {
		iTempCount = 0;
		iWaitState = 0.001f;
		aDestoryArray = new UnityScript.Lang.Array();
	}
	/// <summary>
	/// Runs fnPrepare once on the first Update and then disables the component. ExecuteInEditMode
	/// also calls it in the editor, where the destroys below would change the scene for good, so
	/// it waits for play.
	/// </summary>
	public void Update () {
		if (!Application.isPlaying) return;
		fnPrepare();
		enabled = false;
	}
	public void fnPrepare () {
	// The component is found by type name and every write to it goes through dynamic, so members
	// are bound at run time. A missing or renamed member on `_Weapon` throws instead of failing to
	// compile. MainNode is three parents up and BulletOrigin is child index 3 of the grandparent,
	// so this object must sit at exactly that depth.
	WeaponScript = this.gameObject.GetComponent("_Weapon");
		if (!ReferenceEquals(WeaponScript, null)) {
			((WeaponScript as MonoBehaviour) as dynamic).MainNode = this.transform.parent.transform.parent.transform.parent.transform;
			((WeaponScript as MonoBehaviour) as dynamic).ParentNetworkView = ((WeaponScript as MonoBehaviour) as dynamic).MainNode.gameObject.GetComponent(typeof(NetworkView));
			((WeaponScript as MonoBehaviour) as dynamic).PlayerWeaponTransform = this.transform.parent.transform;
			((WeaponScript as MonoBehaviour) as dynamic).BulletOrigin = this.transform.parent.transform.parent.GetChild(3).transform;
			// Only the first child is searched for the Animation. Whatever `_Weapon` already holds
			// is kept when none is found there.
			TheAnimation = (Animation)this.gameObject.transform.GetChild(0).gameObject.GetComponent(typeof(Animation));
			if (!ReferenceEquals(TheAnimation, null)) ((WeaponScript as MonoBehaviour) as dynamic).TheAnimation = TheAnimation;
			TheNetworkView = ((NetworkView)this.gameObject.GetComponent(typeof(NetworkView)));
			// A NetworkView is added when absent, then set to synchronize no state and observe
			// nothing.
			if (TheNetworkView == null) TheNetworkView = ((NetworkView)this.gameObject.AddComponent(typeof(NetworkView)));
			TheNetworkView = ((NetworkView)this.gameObject.GetComponent(typeof(NetworkView)));
			if (TheNetworkView != null) {
				TheNetworkView.stateSynchronization = NetworkStateSynchronization.Off;
				TheNetworkView.observed = null;
			}
			// Sources already set on `_Weapon` take priority. If the fire source is unset, an
			// AudioSource on this object is reused; only when there is none are two new ones
			// added, for fire and reload. When one is reused, the reload source stays whatever
			// `_Weapon` held, and the later null check skips it if unset.
			AudioSource1 = ((WeaponScript as MonoBehaviour) as dynamic).AudioFireSource;
			AudioSource2 = ((WeaponScript as MonoBehaviour) as dynamic).AudioReloadSource;
			if (ReferenceEquals(AudioSource1, null)) {
				AudioSource1 = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
				if (ReferenceEquals(AudioSource1, null)) {
					AudioSource1 = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
					AudioSource2 = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
				}
			}
			if (!ReferenceEquals(AudioSource1, null)) {
				(AudioSource1 as dynamic).volume = 0.8f;
				((WeaponScript as MonoBehaviour) as dynamic).AudioFireSource = AudioSource1;
			}
			if (!ReferenceEquals(AudioSource2, null)) {
				(AudioSource2 as dynamic).volume = 0.8f;
				((WeaponScript as MonoBehaviour) as dynamic).AudioReloadSource = AudioSource2;
			}
		}
		// Clearing before adding keeps the list at two names if fnPrepare runs more than once.
		aDestoryArray.Clear();
		aDestoryArray.Add("IK Chain03");
		aDestoryArray.Add("IK Chain04");
		iTempCount = 0;
		Hands_High = GameObject.Find("hands_high");
		// Every GameObject in the scene is fetched and then filtered by IsChildOf, so the cost
		// grows with scene size. FindObjectsOfType returns only active objects, so inactive
		// descendants are not processed.
		GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		foreach (object o in (IEnumerable)GameObjectArray) {
			GameObject a = ((GameObject)(((object)(o))));
			if (a.transform.IsChildOf(this.transform)) {
				iTempCount = ((iTempCount) + (1));
				// MeshFilter and MeshRenderer are removed from any descendant that has a
				// MeshFilter, so static mesh rendering is gone from those objects.
				sMeshFilter = a.GetComponent(typeof(MeshFilter));
				if (!ReferenceEquals(sMeshFilter, null)) {
					Hands_High = a;
					UnityEngine.Object.DestroyImmediate(a.GetComponent(typeof(MeshFilter)));
					UnityEngine.Object.DestroyImmediate(a.GetComponent(typeof(MeshRenderer)));
				}
				// The length check skips the loop only for an empty list; here it always holds two
				// names.
				if (!(aDestoryArray.length < 1)) {
					foreach (string s in (IEnumerable)aDestoryArray) {
						if ((null != (a)) && (a.name == s)) {
							// DestroyImmediate is used so the object is gone at once. Setting a
							// to null makes every later check in this pass skip the destroyed
							// object.
							UnityEngine.Object.DestroyImmediate(a);
							a = null;
						}
					}
				}
				// Each surviving descendant gets a layer: the two refraction objects go on
				// 'refraction_camera', every other one on 'playerweapon'.
				if ((null != (a))) {
					if (a.name == "scope_lense_refract") {
						a.layer = LayerMask.NameToLayer("refraction_camera");
					}
					else {
						if (a.name == "muzzle_flash_refract") {
							a.layer = LayerMask.NameToLayer("refraction_camera");
						}
						else {
							a.layer = LayerMask.NameToLayer("playerweapon");
						}
					}
					// aSkinMesh is reassigned for every object, so the checks below see this
					// object's skinned renderer or null, never one left from the previous
					// iteration. Names containing 'low' are hidden, such as 'hands_low' and
					// 'scope_low', and muzzle meshes start hidden with no shadows.
					aSkinMesh = (SkinnedMeshRenderer)a.GetComponent(typeof(SkinnedMeshRenderer));
					if (!ReferenceEquals(aSkinMesh, null)) {
						if ((a.name).Contains("low")) (aSkinMesh as dynamic).enabled = false;
						if ((a.name).Contains("muzzle")) {
							(aSkinMesh as dynamic).enabled = false;
							(aSkinMesh as dynamic).castShadows = false;
							(aSkinMesh as dynamic).receiveShadows = false;
						}
					}
					// Renaming first lets the next check turn this object into the weapon light in
					// the same pass.
					if (a.name == "fps_camera_01") {
						a.name = "weapon_light";
					}
					if (a.name == "weapon_light") {
						aLight = a.GetComponent(typeof(Light));
						// A Light is added if missing, then read again so aLight refers to the
						// component either way.
						if (ReferenceEquals(aLight, null)) a.AddComponent(typeof(Light));
						aLight = a.GetComponent(typeof(Light));
						// The light starts disabled, directional and per-pixel. Its culling mask 1
						// << 9 (512) lights only layer 9. The default angles are replaced when
						// WeaponName matches one of the listed names.
						if (!ReferenceEquals(aLight, null)) {
							(aLight as dynamic).enabled = false;
							(aLight as dynamic).color = new Color(0.69f, 0.611f, 0.36f, 1f);
							(aLight as dynamic).type = LightType.Directional;
							(aLight as dynamic).cullingMask = (1 << 9);
							a.transform.localPosition = new Vector3(0, 0, 0);
							(aLight as dynamic).renderMode = LightRenderMode.ForcePixel;
							a.transform.localEulerAngles = new Vector3(356, 174, 343);
							// The cast to bool uses Unity's object test, which is false for a
							// missing or destroyed component.
							if ((bool)(WeaponScript as UnityEngine.Object)) {
								((WeaponScript as MonoBehaviour) as dynamic).WeaponLightLight = aLight;
								// Angles outside 0 to 360 give the same rotation as their wrapped
								// value, so 711 acts like 351 and 377.29 like 17.29. The blowback
								// yaw works out to -210.96.
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "chrome") {
									a.transform.localEulerAngles = new Vector3(711, -188, 1);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "universal") {
									a.transform.localEulerAngles = new Vector3(356, 146, 343);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "sump") {
									a.transform.localEulerAngles = new Vector3(0.1f, 167.8f, 343);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "fortyone") {
									a.transform.localEulerAngles = new Vector3(14.3f, 161.3f, 343);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "thirtysix") {
									a.transform.localEulerAngles = new Vector3(8.14f, 145.83f, 343);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "blowback") {
									a.transform.localEulerAngles = new Vector3(377.29f, 210.96f * -1, 343);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "carbine") {
									a.transform.localEulerAngles = new Vector3(351.49f, 152.34f, 343);
								}
								if (((WeaponScript as MonoBehaviour) as dynamic).WeaponName == "prime") {
									a.transform.localEulerAngles = new Vector3(325.67f, 165.38f, 343);
								}
							}
						}
					}
					// Descendants are handed to `_Weapon` by exact name, and unlisted names are
					// left untouched. When two objects share a name, the one visited later
					// overwrites the earlier reference.
					if (!ReferenceEquals(WeaponScript, null)) {
						if (a.name == "bone_muzzle_flash") {
							((WeaponScript as MonoBehaviour) as dynamic).LocalMuzzleFlash = a.transform;
						}
						if (a.name == "muzzle_flash") {
							((WeaponScript as MonoBehaviour) as dynamic).LocalMuzzleFlashSkin = (SkinnedMeshRenderer)a.GetComponent(typeof(SkinnedMeshRenderer));
						}
						if (a.name == "muzzle_flash_refract") {
							((WeaponScript as MonoBehaviour) as dynamic).LocalMuzzleFlashRefractSkin = (SkinnedMeshRenderer)a.GetComponent(typeof(SkinnedMeshRenderer));
						}
						if (a.name == "weapon_light") {
							((WeaponScript as MonoBehaviour) as dynamic).WeaponLight = a;
						}
						// 'scope_low' gets the simple material only when both the material and a
						// skinned renderer exist, even though its renderer was disabled above.
						if ((a.name == "scope_low")&&((bool)(this.Scope_Simple_Material))&&(bool)(aSkinMesh as UnityEngine.Object)) (aSkinMesh as dynamic).material = Scope_Simple_Material;
						// The scope refract bone is recorded only when it has no skinned renderer.
						if ((!(bool)(aSkinMesh as UnityEngine.Object))&&(a.name == "bone_scope_refract")) {
							((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Refract_Transform = a.transform;
						}
						// Each hands, weapon, rpg, scope and rails part is stored as an object
						// plus renderer pair, which requires a skinned renderer on the object. The
						// four lens and reflector parts also lose shadow casting and receiving.
						if ((bool)(aSkinMesh as UnityEngine.Object)) {
							if (a.name == "hands_high") {
								((WeaponScript as MonoBehaviour) as dynamic).HandsHigh_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).HandsHigh_Renderer = aSkinMesh;
							}
							if (a.name == "hands_low") {
								((WeaponScript as MonoBehaviour) as dynamic).HandsLow_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).HandsLow_Renderer = aSkinMesh;
							}
							if (a.name == "weapon_high") {
								((WeaponScript as MonoBehaviour) as dynamic).WeaponHigh_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).WeaponHigh_Renderer = aSkinMesh;
							}
							if (a.name == "weapon_low") {
								((WeaponScript as MonoBehaviour) as dynamic).WeaponLow_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).WeaponLow_Renderer = aSkinMesh;
							}
							if (a.name == "rpg_high") {
								((WeaponScript as MonoBehaviour) as dynamic).RPGHigh_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).RPGHigh_Renderer = aSkinMesh;
							}
							if (a.name == "rpg_low") {
								((WeaponScript as MonoBehaviour) as dynamic).RPGLow_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).RPGLow_Renderer = aSkinMesh;
							}
							if (a.name == "rpg_bullet") {
								((WeaponScript as MonoBehaviour) as dynamic).RPGBullet_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).RPGBullet_Renderer = aSkinMesh;
							}
							if (a.name == "scope_high") {
								((WeaponScript as MonoBehaviour) as dynamic).ScopeHigh_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).ScopeHigh_Renderer = aSkinMesh;
							}
							if (a.name == "scope_low") {
								((WeaponScript as MonoBehaviour) as dynamic).ScopeLow_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).ScopeLow_Renderer = aSkinMesh;
							}
							if (a.name == "rails_low") {
								((WeaponScript as MonoBehaviour) as dynamic).RailsLow_Object = a;
								 ((WeaponScript as MonoBehaviour) as dynamic).RailsLow_Renderer = aSkinMesh;
							}
							if (a.name == "scope_lense_dot") {
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Dot_Object = a;
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Dot_Renderer = aSkinMesh;
								(aSkinMesh as dynamic).castShadows = false;
								(aSkinMesh as dynamic).receiveShadows = false;
							}
							if (a.name == "scope_lense_refract") {
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Refract_Object = a;
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Refract_Renderer = aSkinMesh;
								(aSkinMesh as dynamic).castShadows = false;
								(aSkinMesh as dynamic).receiveShadows = false;
							}
							if (a.name == "scope_reflector") {
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Reflector_Object = a;
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Reflector_Renderer = aSkinMesh;
								(aSkinMesh as dynamic).castShadows = false;
								(aSkinMesh as dynamic).receiveShadows = false;
							}
							if (a.name == "scope_reflector_low") {
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Reflector_Low_Object = a;
								((WeaponScript as MonoBehaviour) as dynamic).Scope_Lense_Reflector_Low_Renderer = aSkinMesh;
								(aSkinMesh as dynamic).castShadows = false;
								(aSkinMesh as dynamic).receiveShadows = false;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs only when started with StartCoroutine. A second start within the two seconds returns at
	/// once because iWaitState is already 1. After the wait the component is disabled and the guard
	/// is reset.
	/// </summary>
	public IEnumerator fnWait () {
		if (!(iWaitState == 1)) {
			iWaitState = 1;
			yield return new WaitForSeconds(2);
			enabled = false;
			iWaitState = 0;
		}
	}
	public void Main () {
	}
}
