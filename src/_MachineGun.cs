/*
 * Runs a networked first-person automatic weapon in Unity: firing, recoil spread, reloading, the
 * ammo HUD, switching between hand and body models, and gun sounds. Most counters and stats are
 * stored with TheOffset (or TheOffset2) added and read back by subtracting it, so a stored value
 * equal to TheOffset means zero, and Init must run before any of them are read. On the owning
 * client, Update, LateUpdate and Fire decide when to shoot and send FireOneShot as an RPC to every
 * peer. Each peer then raycasts, sends damage messages, decrements ammo and may start Reload. Hand
 * visibility follows LocalSettings.iWeaponQuality through fnUpdateHands, and fnOffscreenTrigger
 * forces the skinned renderers to update offscreen a few frames later.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;

[Serializable]
public class _MachineGun : MonoBehaviour
{
	public Transform MainNode;
	public string WeaponName = "unknown";
	public float range = 200.0f;
	public float fireRate = 0.15f;
	public int force = 10000;
	public int damage = 20;
	public int bulletsPerClip = 30;
	/// <summary>
	/// Set to 5+TheOffset by Init.
	/// </summary>
	int clips = 5;
	public int ammo = 120;
	public int AmmoMax = 120;
	public int reloadTime = 3;
	public int reloadTime2 = 5;
	public int drawTime = 1;
	public int fireTime = 1;
	public float SuperShotSeconds = 4;
	/// <summary>
	/// Counts roughly half-second ticks since the last shot or reload, stored with TheOffset2
	/// added. fnShotCount advances it, and Fire and Reload reset it to TheOffset2.
	/// </summary>
	float iSinceShotCount = 0.0f;
	private ParticleEmitter hitParticles;

	private Renderer muzzleFlash;
	AudioSource AudioSource1;
	public AudioClip snd_fire;
	public AudioClip snd_reload;
	public AudioClip snd_reload2;
	public Transform snd_fire_prefab;
	public Transform snd_reload_prefab;
	public AudioSource AudioFireSource;
	public AudioSource AudioReloadSource;

	public NetworkView ParentNetworkView;

	public Vector3 TempParticlePosition;
	public Quaternion TempParticleRotation;

	public Transform PlayerWeaponTransform;
	public Transform LocalMuzzleFlash;
	Transform TerrainHitPrefab;
	Transform WaterHitPrefab;

	/// <summary>
	/// Recoil level, stored with TheOffset added. Each shot raises it, LateUpdate lowers it one
	/// step per ShotCountDelay, and it is capped at MaxShotCount.
	/// </summary>
	public int ShotCount = 0;
	public int MaxShotCount = 10;
	public float ShotCountDelay = 0.5f;
	/// <summary>
	/// Degrees of deflection per recoil step. For example, a level of 5 with 0.3 tilts the ray 1.5
	/// degrees on each axis.
	/// </summary>
	public float SprayOffset = 0.3f;
	public Transform BulletOrigin;

	/// <summary>
	/// Stored with TheOffset added: 0 is ready, 1 is drawing and 2 is reloading. Update only
	/// restarts idle at 0, and Reload refuses to start at 2.
	/// </summary>
	public int WeaponState = 0;

	/// <summary>
	/// Added to most integer stats and counters. Every read subtracts it again.
	/// </summary>
	int TheOffset = 4310431;
	float TheOffset2 = (4310431.0f);
	int sDebug = 0;
	
	public int bulletsLeft = 0;
	public float nextFireTime = 0;
	private int m_LastFrameShot = -1;
	/// <summary>
	/// Gate for recoil decay in LateUpdate. At TheOffset a step may be taken; at 1+TheOffset it
	/// waits for DelayShotCounter to reopen it.
	/// </summary>
	int ShotCountState = 0;
	public float TempDebug = 0.001f;
	public int TempWeaponState = 0;

	public GameObject BodyObject;

	public GameObject Hands500Root;
	public Animation Hands500Anim;
	public GameObject Hands500;
	public object Hands500Renderer;

	public GameObject Hands1000Root;
	public Animation Hands1000Anim;
	public GameObject Hands1000;
	public object Hands1000Renderer;

	SkinnedMeshRenderer BodyRenderer;
	public Material TyroneMaterial;
	public Material AndyMaterial;
	String sLastAnimationPlayed = "idle";

	GameObject LocalSettings;
	global::LocalSettings LocalSettingsScript;

	int iLastChar = 0;
	/// <summary>
	/// Copied from LocalSettings in fnUpdateHands. Setting iWeaponQualityLast to -1 makes the next
	/// pass reapply visibility even when the quality is unchanged.
	/// </summary>
	public int iWeaponQuality = -1;
	public int iWeaponQualityLast = -2;

	public GameObject GunMag;
	SkinnedMeshRenderer GunMagRenderer;
	public GameObject GunCock;
	SkinnedMeshRenderer GunCockRenderer;
	public GameObject GunStock;
	SkinnedMeshRenderer GunStockRenderer;

	int iOffscreenTrigger = 0;
	
	int TheDefaultLayer = 0;
	int InvisibleLayer = 8;
	GameObject TheGameObject;

	string sDrawAnim = "draw";

	/// <summary>
	/// Runs only for the owner. It finds the "_Local_Settings" object and its LocalSettings
	/// component once each and keeps them cached.
	/// </summary>
	public void GetLocalSettings ()
	{
		if(GetComponent<NetworkView>().isMine)
		{
			if (LocalSettings == null) LocalSettings = GameObject.Find("_Local_Settings");
			if (LocalSettings && LocalSettingsScript == null)LocalSettingsScript = LocalSettings.GetComponent("LocalSettings") as global::LocalSettings;
		}
	}

	sFPSWalker sFPSWalkerScript;

	int iShotCountState = 0;
	public bool TempAnimationPlaying = false;
	public int TShotCount = 0;
	public int TMaxShotCount = 0;
	/// <summary>
	/// The incoming number carries TheOffset. After subtracting it, 0 or 1 picks one of two
	/// materials for the body and both hand renderers, and other values change nothing. Because
	/// Start sets iLastChar to TheOffset, a first call for character 0 is treated as already
	/// applied. fnUpdateHands runs on every owner call.
	/// </summary>
	public void UpdateFirstPersonChar (int iTempCharNumber)
	{
		if(GetComponent<NetworkView>().isMine)
		{
			if (iLastChar != iTempCharNumber)
			{
				if (!BodyRenderer) BodyRenderer = BodyObject.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
				iLastChar = iTempCharNumber;
				if (iTempCharNumber-TheOffset == 0)
				{
					BodyRenderer.material = TyroneMaterial;
					// The hand renderers are held as object and cast here. A null reference casts
					// to null and the test fails.
					if ((SkinnedMeshRenderer)Hands1000Renderer) ((SkinnedMeshRenderer)Hands1000Renderer).material = TyroneMaterial;
					if ((SkinnedMeshRenderer)Hands500Renderer) ((SkinnedMeshRenderer)Hands500Renderer).material = TyroneMaterial;
				}
				else if (iTempCharNumber-TheOffset == 1)
				{
					BodyRenderer.material = AndyMaterial;
					if ((SkinnedMeshRenderer)Hands1000Renderer) ((SkinnedMeshRenderer)Hands1000Renderer).material = AndyMaterial;
					if ((SkinnedMeshRenderer)Hands500Renderer) ((SkinnedMeshRenderer)Hands500Renderer).material = AndyMaterial;
				}
			}
			fnUpdateHands();
		}
	}

	/// <summary>
	/// Looks up the magazine, cock and stock renderers on the first call, keyed on the magazine
	/// renderer being missing. It then sets updateWhenOffscreen so these skinned parts keep
	/// animating when their bounds leave the camera.
	/// </summary>
	public void fnActualGunForceUpdate ()
	{
		if (!GunMagRenderer)
		{
			GunMagRenderer = GunMag.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			GunCockRenderer = GunCock.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			GunStockRenderer = GunStock.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		}
		if (GunMagRenderer) GunMagRenderer.updateWhenOffscreen = true;
		if (GunCockRenderer) GunCockRenderer.updateWhenOffscreen = true;
		if (GunStockRenderer) GunStockRenderer.updateWhenOffscreen = true;
	}

	/// <summary>
	/// Called every Update on every copy. fnUpdateHands arms the counter at 10 or 20, and it then
	/// rises by one per frame. At 12 it sets the 500 hands offscreen flag plus the gun parts, at 22
	/// the 1000 hands plus the gun parts, at 32 only the gun parts. Each of these stops it, and a
	/// value of 0 keeps it idle.
	/// </summary>
	public void fnOffscreenTrigger ()
	{
		if (iOffscreenTrigger >= 1)
		{
			iOffscreenTrigger += 1;
			if (iOffscreenTrigger == 12)
			{
				iOffscreenTrigger = 0;
				if ((SkinnedMeshRenderer)Hands500Renderer) ((SkinnedMeshRenderer)Hands500Renderer).updateWhenOffscreen = true;
				fnActualGunForceUpdate();
			}
			if (iOffscreenTrigger == 22)
			{
				iOffscreenTrigger = 0;
				if ((SkinnedMeshRenderer)Hands1000Renderer) ((SkinnedMeshRenderer)Hands1000Renderer).updateWhenOffscreen = true;
				fnActualGunForceUpdate();
			}
			if (iOffscreenTrigger == 32)
			{
				iOffscreenTrigger = 0;
				fnActualGunForceUpdate();
			}
		}
	}


	int iLateUpdateCount = 0;
	/// <summary>
	/// The first block checks whether the model that the current quality should hide is still
	/// active. For example, at quality 1 an active 500 hands root forces a reapply.
	/// </summary>
	public void fnUpdateHands ()
	{
		if(GetComponent<NetworkView>().isMine)
		{
			if (iWeaponQuality <= 0)
			{
				if (BodyObject && BodyObject.active) iWeaponQualityLast = -1;
			}
			else if (iWeaponQuality == 1)
			{
				if (Hands500Root && Hands500Root.active) iWeaponQualityLast = -1;
			}
			else if (iWeaponQuality >= 2)
			{
				if (Hands1000Root && Hands1000Root.active) iWeaponQualityLast = -1;
			}
			
			if (LocalSettingsScript)
			{
				iWeaponQuality = LocalSettingsScript.iWeaponQuality;
				// Reapplies only when the quality changed or was forced, and only when both hand
				// roots exist.
				if (iWeaponQualityLast != iWeaponQuality)
				if (Hands1000Root && Hands500Root)
				if (iWeaponQualityLast != iWeaponQuality)
				{
					iWeaponQualityLast = iWeaponQuality;
					PlayerWeaponTransform.SendMessage("ResetHands", SendMessageOptions.DontRequireReceiver);
	
					// Resolves the hand renderers lazily, in case fnInitHands ran before the hand
					// objects existed.
					if (Hands1000Renderer == null && Hands1000) Hands1000Renderer = Hands1000.GetComponent(typeof(SkinnedMeshRenderer));
					if (Hands500Renderer == null && Hands500) Hands500Renderer = Hands500.GetComponent(typeof(SkinnedMeshRenderer));
					
					// setting real user hand visibility
					if (iWeaponQuality <= 0)
					{
						BodyObject.layer = InvisibleLayer;
						BodyObject.active = false;
						Hands1000Root.SetActiveRecursively (false);
						Hands500Root.SetActiveRecursively (true);
						
						if ((SkinnedMeshRenderer)Hands500Renderer)
						{
							// Arming at 10 makes fnOffscreenTrigger apply the offscreen flag two
							// frames later, at 12.
							iOffscreenTrigger = 10;
							((SkinnedMeshRenderer)Hands500Renderer).enabled = true;
						}
					}
					else if (iWeaponQuality == 1)
					{
						BodyObject.layer = InvisibleLayer;
						BodyObject.active = false;
						Hands1000Root.SetActiveRecursively (true);
						Hands500Root.SetActiveRecursively (false);
						
						if ((SkinnedMeshRenderer)Hands1000Renderer)
						{
							iOffscreenTrigger = 20;
							((SkinnedMeshRenderer)Hands1000Renderer).enabled = true;
						}
					}
					else if (iWeaponQuality >= 2)
					{
						BodyObject.active = true;
						BodyObject.layer = TheDefaultLayer;
						Hands1000Root.SetActiveRecursively (false);
						Hands500Root.SetActiveRecursively (false);
						if (!BodyRenderer && BodyObject) BodyRenderer = BodyObject.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
						if (BodyRenderer) BodyRenderer.updateWhenOffscreen = true;
						fnActualGunForceUpdate();
					}
					// updating loaded weapon model
					GetComponent<Animation>().Rewind(sLastAnimationPlayed);
					GetComponent<Animation>().Play(sLastAnimationPlayed);
					
					if (Hands1000Anim)
					{
						Hands1000Anim.enabled = false;
						Hands1000Anim.enabled = true;
						Hands1000Anim.Rewind(sLastAnimationPlayed);
						Hands1000Anim.Play(sLastAnimationPlayed);
					}
					if (Hands500Anim)
					{
						Hands500Anim.enabled = false;
						Hands500Anim.enabled = true;
						Hands500Anim.Rewind(sLastAnimationPlayed);
						Hands500Anim.Play(sLastAnimationPlayed);
					}
				}
			}
		}	
	}

	/// <summary>
	/// Applies the offsets exactly once. The guard skips them when damage and bulletsPerClip are
	/// already at least TheOffset. For example, damage 20 becomes 20+TheOffset, and a later Init
	/// leaves it alone. Ammo and the clip are then refilled from the offset values, and recoil is
	/// cleared.
	/// </summary>
	public void Init ()
	{
		GetLocalSettings();
		fnGetWalkerScript();
		// Falls back to the first reload sound when no second one is assigned.
		if (snd_reload2 == null) snd_reload2 = snd_reload;
		if (ParentNetworkView == null) ParentNetworkView = GetComponent<NetworkView>();
		nextFireTime = 0;
		clips = 5+TheOffset;
		
		iShotCountState = TheOffset;
		
		if (damage < TheOffset || bulletsPerClip < TheOffset)
		{
			iSinceShotCount = TheOffset2;
			SuperShotSeconds += TheOffset2;
			AmmoMax = AmmoMax+TheOffset;
			iFireState = 0;
			damage = damage+TheOffset;
			drawTime = drawTime+TheOffset;
			reloadTime = reloadTime+TheOffset;
			reloadTime2 = reloadTime2+TheOffset;
			fireTime = fireTime+TheOffset;
			MaxShotCount = MaxShotCount+TheOffset;
			bulletsPerClip = bulletsPerClip+TheOffset;
			WeaponState = 0+TheOffset;
		}
			
		ammo = AmmoMax;
		bulletsLeft = bulletsPerClip;
		ShotCount = 0+TheOffset;
		ShotCountState = TheOffset;
	}

	/// <summary>
	/// Fills any unassigned hand references by searching the scene by object name. It then caches
	/// each root's Animation and its body's SkinnedMeshRenderer.
	/// </summary>
	public void fnInitHands ()
	{
		if (!Hands1000Root) Hands1000Root = GameObject.Find("hands_1000_prefab");
		if (Hands1000Root)
		{
			if (!Hands1000Anim) Hands1000Anim = (Animation)Hands1000Root.GetComponent("Animation");
			if (!Hands1000) Hands1000 = GameObject.Find("body");
			if (Hands1000) Hands1000Renderer = Hands1000.GetComponent(typeof(SkinnedMeshRenderer));
		}
		if (!Hands500Root) Hands500Root = GameObject.Find("hands_500_prefab");
		if (Hands500Root)
		{
			if (!Hands500Anim) Hands500Anim = (Animation)Hands500Root.GetComponent("Animation");
			if (!Hands500) Hands500 = GameObject.Find("body");
			if (Hands500) Hands500Renderer = Hands500.GetComponent(typeof(SkinnedMeshRenderer));
		}
	}

	/// <summary>
	/// Records the object's own layer as the visible layer for the body. It sets the character
	/// marker, runs Init and looks up the hands. Copies owned by other players also disable their
	/// Animation component.
	/// </summary>
	public void Start () 
	{
		iLateUpdateCount = 0;

		TheGameObject = gameObject;
		TheDefaultLayer = TheGameObject.layer;

		GetLocalSettings();
		iLastChar = TheOffset;
		Init();
		iWeaponQuality = -1;
		fnInitHands();
		
		if (GetComponent<NetworkView>().isMine == false)
		if (GetComponent<Animation>()) GetComponent<Animation>().enabled = false;
	}

	/// <summary>
	/// Deactivates every direct child together with its descendants.
	/// </summary>
	public void DisableChildren()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Coroutine run when the weapon is drawn. Resetting iLateUpdateCount makes LateUpdate call
	/// fnUpdateHands on the next two frames. For the owner it plays "idle" as the draw animation
	/// and hides the first-person flashes. After drawTime seconds it marks the weapon ready and
	/// starts a type 2 reload if the clip is empty and reserve ammo remains.
	/// </summary>
	public IEnumerator DrawWeapon (){
		iLateUpdateCount = 0;
		GetLocalSettings();
		iWeaponQuality = -1;
		iShotCountState = TheOffset;
		iSinceShotCount = TheOffset2;
		iAnnoyedSoundState = 0;
		nextFireTime = 0f;
		if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
		{
			WeaponState = 1+TheOffset;
			
			sDrawAnim = "idle";
			GetComponent<Animation>().Rewind(sDrawAnim);
			GetComponent<Animation>().Play(sDrawAnim);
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

			LocalMuzzleFlash.SendMessage ("HideFlashesFirstPerson", SendMessageOptions.DontRequireReceiver);
	
			yield return new WaitForSeconds(drawTime-TheOffset);
			WeaponState = 0+TheOffset;
			ShotCountState = TheOffset;
			
			if (bulletsLeft-TheOffset <= 0 && ammo-TheOffset > 0) StartCoroutine(Reload(2));
		}
	}

	public void fnGetWalkerScript ()
	{
		if (sFPSWalkerScript == null) sFPSWalkerScript = MainNode.gameObject.GetComponent("sFPSWalker") as sFPSWalker;
	}

	/// <summary>
	/// The owner restarts idle on the gun and hands whenever the weapon is ready and nothing is
	/// playing. fnShotCount is started every frame but lets only one wait run at a time.
	/// </summary>
	public void Update ()
	{ 
		if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
		{
			fnGetWalkerScript();
			TempAnimationPlaying = GetComponent<Animation>().isPlaying;
		  if (WeaponState-TheOffset == 0)
		  if (!GetComponent<Animation>().isPlaying)
		  {
			GetComponent<Animation>().Rewind("idle"); 
			GetComponent<Animation>().Play("idle");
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
		  StartCoroutine (fnShotCount());
		  TempWeaponState = WeaponState-TheOffset;
		}
		fnOffscreenTrigger();
	}

	/// <summary>
	/// While a wait is pending, iShotCountState holds 1+TheOffset, so the other calls started each
	/// frame exit at once. As a result iSinceShotCount rises about once per half second plus a
	/// frame. With SuperShotSeconds at 4, that is about two seconds.
	/// </summary>
	public IEnumerator fnShotCount (){
		if (iShotCountState < TheOffset) iShotCountState = TheOffset;
		if (iShotCountState-TheOffset == 0)
		{
			iShotCountState = 1+TheOffset;
			iSinceShotCount += 1;
			yield return new WaitForSeconds(0.5f);
			iShotCountState = 0+TheOffset;
		}
	}

	/// <summary>
	/// Waits the boxed float delay, reopens the recoil-decay gate and re-aims BulletOrigin for the
	/// lowered recoil.
	/// </summary>
	public IEnumerator DelayShotCounter (object TempDelayShot)
	{
	  if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
	  {
		yield return new WaitForSeconds((float)TempDelayShot);
		ShotCountState = TheOffset;
		RotateBulletOrigin();
	  }
	}

	/// <summary>
	/// The first two frames after a reset refresh the hands. Recoil then drops one step each time
	/// the gate is open and DelayShotCounter closes it again. For example, a level of 10 with a 0.5
	/// delay decays in about five seconds. SuperShotCheck holds it at 1 while the recent-shot
	/// window lasts.
	/// </summary>
	public void LateUpdate () 
	{ 
	  if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
	  {
	  
		iLateUpdateCount++;
		if (iLateUpdateCount <= 2) fnUpdateHands();
	  
		TShotCount = ShotCount-TheOffset;
		TMaxShotCount = MaxShotCount-TheOffset;
		if (ShotCount-TheOffset > 0)
		{
			if (ShotCount > MaxShotCount) ShotCount = MaxShotCount;
			if (ShotCountState-TheOffset == 0)
			{
				ShotCountState = 1+TheOffset;
				ShotCount -= 1;
				SuperShotCheck();
				StartCoroutine(DelayShotCounter(ShotCountDelay));
			}
		}
	  }
	}

	int TempShotCount1 = 0;
	int TempShotCount2 = 0;
	int TempRandom = 0;
	int TempMaxShotCount = 0;
	/// <summary>
	/// Rebuilds the spread from identity. Pitch uses the recoil level until it reaches 80% of the
	/// maximum, then a random value between 70% and 100% of it; yaw switches to that random range
	/// only at the maximum. For example, with a maximum of 10 and a level of 8, pitch is 7 to 10
	/// steps and yaw is 8 steps, which is 2.4 degrees at SprayOffset 0.3. Random values 51 to 99
	/// give a positive sign and 0 to 50 a negative one.
	/// </summary>
	public void RotateBulletOrigin ()
	{
		BulletOrigin.localRotation = Quaternion.identity;

		TempShotCount1 = ShotCount-TheOffset;
		TempMaxShotCount = MaxShotCount-TheOffset;

		if (!(TempShotCount1 < (TempMaxShotCount) * 0.8f))
		TempShotCount1 = (int)(UnityEngine.Random.Range (TempMaxShotCount*0.7f,TempMaxShotCount));

		TempShotCount2 = ShotCount-TheOffset;

		if (!(TempShotCount2 < TempMaxShotCount))
		TempShotCount2 = (int)(UnityEngine.Random.Range (TempMaxShotCount*0.7f,TempMaxShotCount));

		TempRandom = UnityEngine.Random.Range (0, 100);
		if (TempRandom > 50) BulletOrigin.Rotate(Vector3.right * (TempShotCount1 * SprayOffset), Space.Self);
		else BulletOrigin.Rotate(-Vector3.right * (TempShotCount1 * SprayOffset), Space.Self);

		TempRandom = UnityEngine.Random.Range (0, 100);
		if (TempRandom > 50) BulletOrigin.Rotate(Vector3.up * (TempShotCount2 * SprayOffset), Space.Self);
		else BulletOrigin.Rotate(-Vector3.up * (TempShotCount2 * SprayOffset), Space.Self);

		BulletOrigin.Rotate(Vector3.forward * (float)UnityEngine.Random.Range (0, 360), Space.Self);
	}

	/// <summary>
	/// If recoil is at zero and fewer than SuperShotSeconds ticks have passed since the last shot,
	/// recoil is set to 1. Fire calls this before adding its own step, so a shot in that window
	/// starts from 2.
	/// </summary>
	public void SuperShotCheck ()
	{
		if (ShotCount-TheOffset <= 0)
		if (iSinceShotCount-TheOffset2 < SuperShotSeconds-TheOffset2)
		{
			ShotCount = 1+TheOffset;
		}
	}

	/// <summary>
	/// Keeps Fire from re-entering while its loop runs.
	/// </summary>
	public int iFireState = 0;
	/// <summary>
	/// Returns at once on an empty clip. If the trigger was idle for longer than fireRate,
	/// nextFireTime restarts one frame back, so a single shot fires now instead of a burst for the
	/// missed time. The loop then fires once per elapsed fireRate. For example, at 0.15 and a 0.4
	/// second frame during sustained fire, up to three shots go out. On non-owner copies it only
	/// advances nextFireTime.
	/// </summary>
	public void Fire () 
	{ 
		if (iFireState == 0)
		{
			if (bulletsLeft-TheOffset <= 0) return;
			
			if (Time.time - fireRate > nextFireTime)
				nextFireTime = Time.time - Time.deltaTime;
			iFireState = 1;
			while( nextFireTime < Time.time && bulletsLeft-TheOffset > 0 )
			{
				if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
				{
					SuperShotCheck();
					ShotCount = ShotCount+1;
					if (sFPSWalkerScript) sFPSWalkerScript.ShotCount += 1.000001f;
					
					RotateBulletOrigin();
					
					iSinceShotCount = TheOffset2;
					iShotCountState = 0+TheOffset;
					GetComponent<Animation>().Rewind("fire");
					GetComponent<Animation>().Play("fire");
					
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
					// Sends the spread rotation and a pitch between 0.9 and 1.1, so every peer
					// raycasts along the same direction and plays the same pitch.
					GetComponent<NetworkView>().RPC("FireOneShot", RPCMode.All, BulletOrigin.localRotation, UnityEngine.Random.Range(0.9f, 1.1f));
				}
				nextFireTime += fireRate;
			}
			iFireState = 0;
		}
	}

	public Texture2D HudAmmo;
	public Texture2D HudAmmo2;
	public Texture2D HudLine;
	public Texture2D HudLine2;
	public GUISkin AmmoSkin;
	public GUISkin AmmoSkin2;
	int OffsetX = 0;
	int OffsetY = 0;
	/// <summary>
	/// Draws only for the owner. The 220 by 67 panel sits in the bottom-right corner with a 3 pixel
	/// margin, and its background follows the team. Each round in the clip is a 3 by 18 bar placed
	/// 5 pixels further left, up to 30 bars. HudLine2 is used at 30% of clip size or less, so 9 or
	/// fewer rounds for a 30-round clip, unless the team check set InRed.
	/// </summary>
	public void OnGUI()
	{
		if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
		{

			int iMaxMag = 29;
			// Also clamps the stored reserve to 777 while drawing.
			if (ammo-TheOffset > 777) ammo = 777+TheOffset;
			GUI.skin = AmmoSkin;
			Rect TheRect = new Rect(UnityEngine.Screen.width-OffsetX-220-3, UnityEngine.Screen.height-OffsetY-67-3, 220, 67);

			fnGetWalkerScript();
			if (sFPSWalkerScript.sPlayer1Team-TheOffset <= 1) InRed = false;
			else InRed = true;
			
			if (InRed) GUI.DrawTexture(TheRect, HudAmmo2);
			else GUI.DrawTexture(TheRect, HudAmmo);

			Rect TheTextRect = new Rect(TheRect.xMin + 30, TheRect.yMin + 9, 100, 20);
			GUI.Label(TheTextRect, "ammo");

			GUI.skin = AmmoSkin2;
			Rect TheTextRect2 = new Rect(TheRect.xMin + 170-4, TheRect.yMin + 23, 35, 30);
			GUI.Label(TheTextRect2, (ammo-TheOffset).ToString());
			
			Rect TheBulletsRect = new Rect(0,0,0,0);
			var CheckBullets = bulletsLeft;
			for (var i = 0; i < CheckBullets-TheOffset; i++)
			{
				if (i <= iMaxMag)
				{
				TheBulletsRect = new Rect(TheRect.xMin + 155 - (i*5), TheRect.yMin + 28, 3, 18);
				if (!(CheckBullets-TheOffset <= (bulletsPerClip-TheOffset) * 0.3f) || CheckBullets-TheOffset > iMaxMag
				|| InRed) GUI.DrawTexture(TheBulletsRect, HudLine);
				else GUI.DrawTexture(TheBulletsRect, HudLine2);
				}
			}
		}
	}

	string TempLastCollider = "";
	bool InRed = false;
	Transform clone_fire_prefab;
	/// <summary>
	/// Filled by the raycast in FireOneShot and read by fnHitRay, so fnHitRay only works right
	/// after that raycast.
	/// </summary>
	RaycastHit hit;
	Vector3 direction;
	float sPlayer1Health = 0f;

	/// <summary>
	/// A hit counts as a player when the collider name contains "player_". Only the owner sends the
	/// attacker's name, team, health, weapon and status before ApplyOwnerDamage, while a non-player
	/// target gets ApplyDamage from every peer. Under spawn immunity, 777+TheOffset goes out as the
	/// health value. Force is applied only to non-player rigidbodies.
	/// </summary>
	public void fnHitRay()
	{	
		fnGetWalkerScript();
		if (TempLastCollider.Contains("player_")) // HIT A PLAYER
		{
			if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
			{
				hit.collider.SendMessageUpwards("DamageByUniqueName", sFPSWalkerScript.sPlayer1Name2, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessageUpwards("DamageByTeam", sFPSWalkerScript.sPlayer1Team, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessageUpwards("DamageByName", sFPSWalkerScript.sPlayer1Name, SendMessageOptions.DontRequireReceiver);
				sPlayer1Health = sFPSWalkerScript.sPlayer1Health;
				if (sFPSWalkerScript.bSpawnImmunity)
				hit.collider.SendMessageUpwards("DamageByHealth", 777+TheOffset, SendMessageOptions.DontRequireReceiver);
				else
				hit.collider.SendMessageUpwards("DamageByHealth", sPlayer1Health, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessageUpwards("DamageByWeapon", WeaponName, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessageUpwards("DamageByOnFire", sFPSWalkerScript.sPlayer1OnFire, SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessageUpwards("DamageByUnderdog", sFPSWalkerScript.sPlayer1Underdog, SendMessageOptions.DontRequireReceiver);
				
				hit.collider.SendMessageUpwards("ApplyOwnerDamage", (float)(damage-TheOffset), SendMessageOptions.DontRequireReceiver );
			}
		}
		else // HIT A NON PLAYER
		{
			hit.collider.SendMessageUpwards("ApplyDamage", (float)(damage-TheOffset), SendMessageOptions.DontRequireReceiver );
		}

		if (hit.rigidbody && !TempLastCollider.Contains("player_"))
		{
			hit.rigidbody.AddForceAtPosition(force * direction, hit.point);
		}

		TempParticlePosition = hit.point;
		TempParticleRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
		hit.collider.SendMessageUpwards("HitRotation", TempParticleRotation, SendMessageOptions.DontRequireReceiver );
		hit.collider.SendMessageUpwards("HitPosition", TempParticlePosition, SendMessageOptions.DontRequireReceiver );
	}

	float FireShotPitch;

	/// <summary>
	/// Runs on every peer. It adopts the sender's spread and pitch, plays the shot sound and the
	/// first- or third-person muzzle flash, raycasts up to range, and then decrements the clip and
	/// reserve on that copy. Emptying the clip bumps the walker's auto-reload counter and starts a
	/// type 2 reload.
	/// </summary>
	[RPC]
	public void FireOneShot(Quaternion TempShotRotation, float RandomRange)
	{
		FireShotPitch = RandomRange;
		BulletOrigin.localRotation = TempShotRotation;
		InstantSound(snd_fire);
		
		if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
		LocalMuzzleFlash.SendMessage ("MuzzleFlash", SendMessageOptions.DontRequireReceiver);
		else
		PlayerWeaponTransform.SendMessage ("MuzzleFlash", SendMessageOptions.DontRequireReceiver);
		
		direction = BulletOrigin.TransformDirection(Vector3.forward);
		if (Physics.Raycast (BulletOrigin.position, direction, out hit, range)) // hit something
		{
			TempLastCollider = (string)(hit.collider.name as string);
				if(hit.rigidbody || hit.collider) fnHitRay();

		}
		
		bulletsLeft -= 1;
		ammo -= 1;
		
		m_LastFrameShot = Time.frameCount;
		enabled = true;
		
		if (bulletsLeft-TheOffset <= 0) 
		{
			if (sFPSWalkerScript) sFPSWalkerScript.iACAutoReloadCounter += 1;
			StartCoroutine(Reload(2));
		}
	}

	/// <summary>
	/// Runs only for the owner. The pickup counter and sound fire only when the reserve was below
	/// maximum. For example, 100 of 120 plus 30 clamps to 120.
	/// </summary>
	public void ApplyAddAmmo (int iTempAddAmmo)
	{
		if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
		{
			if (ammo < AmmoMax)
			{
				if (sFPSWalkerScript) sFPSWalkerScript.iACAmmoBoxCounter += 1;
				MainNode.BroadcastMessage("SoundAmmoReload", SendMessageOptions.DontRequireReceiver);
			}
			ammo += iTempAddAmmo;
			if (ammo > AmmoMax) ammo = AmmoMax;
		}
	}

	int iAnnoyedSoundState = 0;
	/// <summary>
	/// Broadcasts SoundAnnoyed. The state flag is set and cleared within the same call.
	/// </summary>
	public void fnAnnoyedSound ()
	{
		if (iAnnoyedSoundState == 0)
		{
			iAnnoyedSoundState = 1;
			MainNode.BroadcastMessage("SoundAnnoyed", SendMessageOptions.DontRequireReceiver);
			iAnnoyedSoundState = 0;
		}
	}
	
	int TempReloadTime = 5;
	int sPlayer1OnFire = 0;
	/// <summary>
	/// The type is boxed and compared with object.Equals, so an int 1 selects the quick reload. The
	/// walker's on-fire value above TheOffset forces that type. Reload starts only with reserve
	/// left and no reload already running. Type 1 uses reloadTime and "reload". Any other type uses
	/// reloadTime2 and "reload2", plus the annoyed sound and the walker's Reload2Count.
	/// </summary>
	public IEnumerator Reload (object TheReloadType)
	{
		if (sFPSWalkerScript) sPlayer1OnFire = sFPSWalkerScript.sPlayer1OnFire;
		if (sPlayer1OnFire > TheOffset) TheReloadType = 1;
		
		if (ammo-TheOffset > 0 && WeaponState-TheOffset != 2)
		{
			WeaponState = 2+TheOffset;
			
			if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
			{
				if (object.Equals(TheReloadType, 1))
				{
					TempReloadTime = reloadTime-TheOffset;
					GetComponent<Animation>().Rewind("reload");
					GetComponent<Animation>().Play("reload");
					
					if (Hands1000Anim)
					{
						Hands1000Anim.Rewind("reload");
						Hands1000Anim.Play("reload");
					}
					
					if (Hands500Anim)
					{
						Hands500Anim.Rewind("reload");
						Hands500Anim.Play("reload");
					}
				}
				else
				{
					TempReloadTime = reloadTime2-TheOffset;
					GetComponent<Animation>().Rewind("reload2");
					GetComponent<Animation>().Play("reload2");
					
					if (Hands1000Anim)
					{
						Hands1000Anim.Rewind("reload2");
						Hands1000Anim.Play("reload2");
					}
					
					if (Hands500Anim)
					{
						Hands500Anim.Rewind("reload2");
						Hands500Anim.Play("reload2");
					}
					
					fnAnnoyedSound();
					sFPSWalkerScript.Reload2Count = 6;
				}
				iSinceShotCount = TheOffset2;
				iShotCountState = TheOffset;
			}
			// Only the owner sends the reload sound RPC, because the else pairs with the inner if.
			if (GetComponent<NetworkView>().isMine)
			if (object.Equals(TheReloadType, 1)) GetComponent<NetworkView>().RPC("RPCReloadSound", RPCMode.All, 1);
			else GetComponent<NetworkView>().RPC("RPCReloadSound", RPCMode.All, 2);
			yield return new WaitForSeconds(TempReloadTime);
			WeaponState = 0+TheOffset;

			// The reserve already includes the clip, since each shot lowers both, so reloading
			// takes nothing from it. For example, 20 left with a 30-round clip refills to 20.
			if (!(ammo-TheOffset < bulletsPerClip-TheOffset)) 
				bulletsLeft = bulletsPerClip;
			else if (ammo-TheOffset > 0)
				bulletsLeft = ammo;
		}
	}

	/// <summary>
	/// Returns the clip count without the offset.
	/// </summary>
	public int GetBulletsLeft()
	{
		return bulletsLeft-TheOffset;
	}

	/// <summary>
	/// The owner spawns a snd_fire_prefab copy parented to the gun and enables its AudioSource and
	/// DestroySelfAudioPrefab behaviour. Other copies reuse AudioFireSource, so each new shot
	/// restarts that one source.
	/// </summary>
	public void InstantSound (AudioClip TempSound)
	{
	  if(GetComponent<NetworkView>().isMine) //returns true if this object is owned by the local player instance
	  {
		clone_fire_prefab = (Transform)Instantiate(snd_fire_prefab, transform.position, transform.rotation);
		
		var TheSound = clone_fire_prefab.GetComponent("AudioSource") as AudioSource;
		TheSound.enabled = true;
		TheSound.clip = TempSound;
		TheSound.pitch = FireShotPitch;
		TheSound.Play();
		
		var TheDes = clone_fire_prefab.GetComponent("DestroySelfAudioPrefab") as Behaviour;
		TheDes.enabled = true;
		
		clone_fire_prefab.parent = transform;
	  }
	  else
	  {
		AudioFireSource.clip = TempSound;
		AudioFireSource.pitch = FireShotPitch;
		AudioFireSource.Play ();
	  }
	}

	/// <summary>
	/// Same pattern as InstantSound, for reload sounds at a fixed pitch of 1.
	/// </summary>
	public void InstantSound2 (AudioClip TempSound)
	{
	  if(GetComponent<NetworkView>().isMine)
	  {
		clone_fire_prefab = (Transform)Instantiate(snd_reload_prefab, transform.position, transform.rotation);
		
		var TheSound = clone_fire_prefab.GetComponent("AudioSource") as AudioSource;
		TheSound.enabled = true;
		TheSound.clip = TempSound;
		TheSound.pitch = 1.0f;
		TheSound.Play();
		
		var TheDes = clone_fire_prefab.GetComponent("DestroySelfAudioPrefab") as Behaviour;
		TheDes.enabled = true;
		
		clone_fire_prefab.parent = transform;
	  }
	  else
	  {
		AudioReloadSource.clip = TempSound;
		AudioReloadSource.pitch = 1.0f;
		AudioReloadSource.Play ();
	  }
	}

	/// <summary>
	/// 1 plays snd_reload; any other value plays snd_reload2.
	/// </summary>
	[RPC]
	public void RPCReloadSound (int sTempSound1)
	{
		if (sTempSound1 == 1) InstantSound2(snd_reload);
		else InstantSound2(snd_reload2);
	}
	
	public void Main () {}
}
