/*
 * Runs a randomly sized fire effect from Start to self-destruction. Start scales the emitters, the
 * refraction quad and the audio pitch by one random factor, cuts emission on low particle or
 * frame-rate settings, and starts the fnMaxDeath lifetime coroutine. Each Update moves objects
 * between two layers based on camera field of view, turns the refraction wave toward the camera,
 * and switches to steam and sizzle once the transform sinks to WaterUnderPosition. After the
 * emitters stop, the main audio fades out. Shared state lives in the LocalSettings component on
 * the "_Local_Settings" object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Particle_Fire : MonoBehaviour
{
	public bool AlterLayers = false;
	public int MaxDeath = 12;
	public int LifeAfterDeath = 5;
	public float MinSize = .3f;
	public float MaxSize =1.5f;
	public float WaterUnderPosition = 88.98789f;	//any y map position below this will early kill out some particle stuff and possibly turn off the whole effect
	public bool RefractAir = true;
	public bool HurtPlayer=false; 
	
	public ParticleEmitter Fire1;
	public ParticleEmitter Fire2;
	public ParticleEmitter Fire3;
	public ParticleEmitter Fire4;
	public ParticleEmitter WhiteSmoke;
	public ParticleEmitter FireSteam;
	public AudioSource TheAudioSource;
	public AudioSource TheSizzleAudioSource;
	private float iRandomSize=.0001f;
	private Transform TheTransform;
	public int FirstLayer=17;
	public int SecondLayer=9;
	public GameObject ExplosionObject1;
	public GameObject ExplosionObject2;
	public GameObject ExplosionObject3;
	public GameObject ExplosionObject4;
	public GameObject ExplosionObject5;
	public Transform RefractWaveTransform;
	private int RefractScale = 50;
	public int RefractSpeed = 1;
	private GameObject LocalSettings;
	private LocalSettings LocalSettingsScript;
	private bool bForceRefractOff=false;
	private int iParticles=2;
	private int iFPS = 0;
	private int ifnMaxDeathState=0;
	private Camera TheCamera;
	private int iLastLayer=0;
	private bool bChangeLayer=false;
	private bool bTurnedOffParticles=false;
	private bool bShowRefraction=true;
	private float iTempZAngle = .0001f;
	private int ifnHurtPlayerState=0;
	
	/// <summary>
	/// Finds the scene object by name and caches its LocalSettings component; each lookup is
	/// skipped once cached, and both stay null when the object is absent, so callers test
	/// LocalSettingsScript first.
	/// </summary>
	public void GetLocalSettings()
	{
		if (!LocalSettings) 
				LocalSettings = GameObject.Find("_Local_Settings");
		if ((LocalSettings)	&& (LocalSettingsScript==null))
			LocalSettingsScript = LocalSettings.GetComponent("LocalSettings") as LocalSettings;
		
		
	}

	// Use this for initialization
	public void Start ()
	{	
		GetLocalSettings();
		
		if (LocalSettingsScript)
			iParticles = LocalSettingsScript.iParticles;

		
		TheTransform = transform;
		// One factor scales everything below; with the defaults it lies between 0.3 and 1.5, so a
		// factor of 0.5 turns a minSize of 2 into 1.
		iRandomSize = Random.Range(MinSize,MaxSize);	//added randomness to size
		
		if (LocalSettingsScript)
			iFPS = LocalSettingsScript.iFPS;
		// iFPS stays 0 when no LocalSettings is found, so refraction is also turned off in that
		// case.
		if (iFPS<30)
			RefractAir=false;

		if (RefractWaveTransform)
			{
			// Multiplies the existing scale on each axis, so (2,2,2) with a factor of 0.5 becomes
			// (1,1,1).
			RefractWaveTransform.transform.localScale = new Vector3(iRandomSize*RefractWaveTransform.transform.localScale.x,iRandomSize*RefractWaveTransform.transform.localScale.y,iRandomSize*RefractWaveTransform.transform.localScale.z);
			
			if (!RefractAir)
				RefractWaveTransform.gameObject.active=false;
			}
		
		if (Fire1)
			{
			Fire1.minSize = Fire1.minSize * iRandomSize;		//added randomness to size
			Fire1.maxSize = Fire1.maxSize * iRandomSize;		//added randomness to size
			}
		if (Fire2)
			{
			Fire2.minSize = Fire2.minSize * iRandomSize;		//added randomness to size
			Fire2.maxSize = Fire2.maxSize * iRandomSize;		//added randomness to size
			}
		if (Fire3)
			{
			Fire3.minSize = Fire3.minSize * iRandomSize;		//added randomness to size
			Fire3.maxSize = Fire3.maxSize * iRandomSize;		//added randomness to size
			}
		if (Fire4)
			{
			Fire4.minSize = Fire4.minSize * iRandomSize;		//added randomness to size
			Fire4.maxSize = Fire4.maxSize * iRandomSize;		//added randomness to size
			}
		if (WhiteSmoke)
			{
			WhiteSmoke.minSize = WhiteSmoke.minSize * iRandomSize;		//added randomness to size
			WhiteSmoke.maxSize = WhiteSmoke.minSize * iRandomSize;		//added randomness to size
			}
			
		if (FireSteam)
			{
			FireSteam.minSize = FireSteam.minSize * iRandomSize;		//added randomness to size
			FireSteam.maxSize = FireSteam.minSize * iRandomSize;		//added randomness to size
			// Steam starts off and is switched on only by the underwater branch in Update.
			FireSteam.emit = false;
			}
		
		if (TheAudioSource)
			TheAudioSource.pitch = Random.Range(.7f,1.3f);
		
		if (TheSizzleAudioSource)
			{
			TheSizzleAudioSource.pitch = Random.Range(.7f,1.3f);
			// The sizzle source stays disabled until the fire reaches water.
			TheSizzleAudioSource.enabled = false;
			}
		
		// The int overload of Random.Range excludes its upper bound, so the lifetime is MaxDeath
		// plus 1 or 2 seconds; with the default of 12 that is 13 or 14.
		StartCoroutine(fnMaxDeath(MaxDeath+Random.Range(1,3)));
		
		// When the shared count of active fire prefabs has reached its cap, refraction is forced
		// off for this instance; otherwise, if refraction is on, an InsantiatedFirePrefab message
		// is sent to the settings object.
		if ((LocalSettingsScript) && (LocalSettingsScript.ActiveFirePrefabs>=LocalSettingsScript.MaxActiveFirePrefabs))
			bForceRefractOff = true;
		
		else
		if (	(LocalSettings)	&& (RefractAir)	)
				LocalSettings.SendMessage("InsantiatedFirePrefab");
		
		// Taken when the particle setting is 1 or less or the frame rate is 30 or less, including
		// 0 when no settings exist. Above 20 FPS, Fire2 and Fire3 each lose one unit of minimum
		// emission; at 20 or below they stop emitting.
		if ((iParticles<=1) || (iFPS<=30))
			{
			if (Fire1)
				{
				Fire1.minEmission--;
				Fire1.maxEmission--;
				}
			
			if (iFPS>20)
				{
				if (Fire2)
					Fire2.minEmission--;
				
				if (Fire3)
					Fire3.minEmission--;
				}
			else
				{
				if (Fire2)
					Fire2.emit = false;
				
				if (Fire3)
					Fire3.emit = false;
				}
			if (Fire4)
				Fire4.maxEmission--;
			}
		
		// Smoke and steam begin with zero emission whatever the quality level.
		if (WhiteSmoke)
			{
			WhiteSmoke.emit = false;
			WhiteSmoke.minEmission = 0;
			WhiteSmoke.maxEmission = 0;
			}
		
		if (FireSteam)
			{
			FireSteam.emit = false;
			FireSteam.minEmission = 0;
			FireSteam.maxEmission = 0;
			}
		

	}
	
	public IEnumerator fnMaxDeath(object iMaxDeath)
	{
		// The state guard runs the body once: 1 while the lifetime counts down, 2 after the
		// emitters stop, 3 during cleanup. The underwater check in Update acts only while the
		// state is 1 or less.
		if (ifnMaxDeathState==0)
			{
			ifnMaxDeathState=1;
			yield return new WaitForSeconds(System.Convert.ToSingle(iMaxDeath));	//after this amount of seconds, kill particle prefab
			ifnMaxDeathState=2;
			fnEmitterOff();
			yield return new WaitForSeconds(LifeAfterDeath);	//wait till all particles have removed, hopefully
			ifnMaxDeathState=3;
			if (LocalSettingsScript)
				{
				LocalSettingsScript.TotalActiveParticles-=1;
				// Clamped so the shared count never goes below zero.
				if (LocalSettingsScript.TotalActiveParticles<0)
					LocalSettingsScript.TotalActiveParticles=0;
				}
			Destroy(gameObject);
			}
	}
	
	/// <summary>
	/// Only stops the emitters; destruction still waits for fnMaxDeath.
	/// </summary>
	public void Repair()
	{
		fnEmitterOff();
	}
	
	public void fnEmitterOff()
	{
		// This flag also disables refraction and player damage in Update and starts the audio
		// fade.
		bTurnedOffParticles = true;
		
		if (Fire1)
			Fire1.emit = false;
		
		if (Fire2)
			Fire2.emit = false;
		
		if (Fire3)
			Fire3.emit = false;
		
		if (Fire4)
			Fire4.emit = false;
		
		// FireSteam is left alone, so steam started underwater keeps going.
		if (WhiteSmoke)
			WhiteSmoke.emit = false;
	}
	
	public void  fnCameraLayerChange()
	{
		// FOV of 30 or less selects SecondLayer, above 40 selects FirstLayer, and between them the
		// last layer is kept. Because iLastLayer starts at 0, a first frame at FOV 60 assigns
		// FirstLayer (17).
		if (AlterLayers)
			{
			if (!TheCamera)
				if (Camera.main)
					TheCamera = Camera.main;
			
			if (TheCamera)
				if ( (TheCamera.fieldOfView<=30) && (iLastLayer!=SecondLayer) )
					{
					iLastLayer=SecondLayer;
					bChangeLayer = true;
					}
				else if ((TheCamera.fieldOfView>40) && (iLastLayer!=FirstLayer))
					{
					iLastLayer=FirstLayer;
					bChangeLayer = true;
					}
			
			if (bChangeLayer)
				{
				bChangeLayer=false;
				if (ExplosionObject1)
					ExplosionObject1.layer = iLastLayer;
				if (ExplosionObject2)
					ExplosionObject2.layer = iLastLayer;
				if (ExplosionObject3)
					ExplosionObject3.layer = iLastLayer;
				if (ExplosionObject4)
					ExplosionObject4.layer = iLastLayer;
				if (ExplosionObject5)
					ExplosionObject5.layer = iLastLayer;
				}
			}
	}
	
	
	// Update is called once per frame
	public void Update ()
	{
		fnCameraLayerChange();
		
		// Refraction is shown only at an extra-effects level of 2 or higher.
		if (LocalSettingsScript)
			if (LocalSettingsScript.iExtraEffects>=2)	
				bShowRefraction=true;
			else
				bShowRefraction=false;
		else
			bShowRefraction=false;
		
		if ((!bTurnedOffParticles) && (RefractAir))
				{
				if ((RefractWaveTransform)
					&& (bShowRefraction)
					&& (!bForceRefractOff)	)
					{
					if (Camera.main!=null)
						if (RefractWaveTransform.gameObject.active)
							{
							// Copying the camera's rotation keeps the refraction quad facing the
							// viewer.
							RefractWaveTransform.rotation = Camera.main.transform.rotation;
							
							// The offset grows with time and scrolls the bump map vertically; at
							// RefractSpeed 1 it moves one unit per second.
							float offset = Time.time * RefractSpeed;
							RefractWaveTransform.renderer.material.SetTextureOffset("_BumpMap", new Vector2(0, offset));
							}
					
					}
				else
				if ((RefractWaveTransform) && (RefractWaveTransform.gameObject.active))
					RefractWaveTransform.gameObject.active=false;
				}
		else
		if ((RefractWaveTransform) && (RefractWaveTransform.gameObject.active))
			RefractWaveTransform.gameObject.active=false;
		
		
		//********************************************************************
		

		if (TheTransform)		
			if ((TheTransform.position.y<= WaterUnderPosition)
				&& (!bTurnedOffParticles)
				&& (ifnMaxDeathState<=1)
				)
				{
			    //for some reason this code is only executed once, via a flag so it does not execute again
				bTurnedOffParticles = true;
				fnEmitterOff();

				// Steam is enabled only here, after the flames are stopped.
				if (FireSteam)
					FireSteam.emit = true;

				if (TheSizzleAudioSource)
					{
					TheSizzleAudioSource.enabled = true;
					TheSizzleAudioSource.Play();
					}
				}
		
		if (bTurnedOffParticles)
			{
			if (	(TheAudioSource)
				 && (TheAudioSource.enabled)	)
				{
				// Volume drops by 0.5 per second, so a source at 1 goes silent in about two
				// seconds and is then disabled and destroyed.
				if (TheAudioSource.volume>0)
					TheAudioSource.volume-=(.5f*Time.deltaTime);
				else
					if (TheAudioSource.enabled)
						{
						TheAudioSource.enabled =false;
						Destroy(TheAudioSource);
						}
				if (TheAudioSource.volume<0)
					TheAudioSource.volume=0;
				}
			
			
			}
		else
		if (HurtPlayer)
			{
			// Called every frame while burning; the guard in fnHurtPlayer lets only one run per
			// second.
			StartCoroutine( fnHurtPlayer() );
			}

	}
	
	/// <summary>
	/// Adds the fire's current position to the shared aFire list at most once per second per
	/// instance.
	/// </summary>
	public IEnumerator fnHurtPlayer()
	{
		if (ifnHurtPlayerState==0)
			{
			ifnHurtPlayerState=1;
			if (LocalSettingsScript)
				LocalSettingsScript.aFire.Add(TheTransform.position);
			yield return new WaitForSeconds(1);
			ifnHurtPlayerState=0;
			}
		
	}
	
	/// <summary>
	/// Waits five seconds, then removes the sizzle source if it still exists.
	/// </summary>
	public IEnumerator fnKillSizzleAudioSource()
	{
		yield return new WaitForSeconds(5);
		if (TheSizzleAudioSource)
			Destroy(TheSizzleAudioSource);
	}
}
