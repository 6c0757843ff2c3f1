/*
 * Plays this object's AudioSource once at start, after FirstDelay seconds and at a random pitch if
 * enabled, or repeatedly when PeriodicalSeconds is positive. In that mode Update restarts
 * StartSound every frame, and iStartSoundState makes those extra starts return at once until the
 * current period ends, so the clip replays about every PeriodicalSeconds. Start can also schedule
 * the object's destruction, run the particle emitter for EmitSelfOnceFor seconds, and move the
 * object to a fixed height.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParticleAudio : MonoBehaviour {
	public bool RandomPitch = true;
	public float PitchMin = 0.5f;
	public float PitchMax = 1.5f;
	public int PeriodicalSeconds = 0;
	public int FirstDelay = 0;
	public float DestroyIn = 0;
	public float EmitSelfOnceFor = 0;
	public bool SetWaterYPos = false;
	
	private int iStartSoundState = 0;
	private float iOriginalAudioPitch = 1.0001f;
	private AudioSource TheAudioSource;

	public IEnumerator StartSound ()
	{
		if (iStartSoundState == 0)
		{
			//control state
			iStartSoundState = 1;
			
			//set delay
			if (FirstDelay > 0)
			{
				yield return new WaitForSeconds(FirstDelay);
				// Zeroed so that only the first play waits.
				FirstDelay = 0;
			}
			
			//random pitch
			if (RandomPitch)
				TheAudioSource.pitch = Random.Range(PitchMin, PitchMax);
				
			//save original pitch
			iOriginalAudioPitch = TheAudioSource.pitch;
		
			if (PeriodicalSeconds > 0 && TheAudioSource.enabled)
			{
				// Looping is turned off so each period plays the clip once.
				TheAudioSource.loop = false;
				TheAudioSource.Play();
				
				yield return new WaitForSeconds(PeriodicalSeconds);
			}
			else
			{
				if (TheAudioSource.enabled)
					TheAudioSource.Play();
			}
			
			//done
			iStartSoundState = 0;
		}

		//network fix
		yield return null;
	}
	
	public void Update()
	{
		if (PeriodicalSeconds > 0)
		{
			// While the clip plays, its pitch follows Time.timeScale: a saved pitch of 1.2 at
			// timeScale 0.5 becomes 0.6.
			StartCoroutine(StartSound());
			
			//change pitch according to time scale
			if (TheAudioSource.isPlaying)
				TheAudioSource.pitch = iOriginalAudioPitch*Time.timeScale;
		}
	}
	
	public void Start()
	{
		TheAudioSource = this.audio;
		TheAudioSource.playOnAwake = false;
		
		//save original pitch
		iOriginalAudioPitch = TheAudioSource.pitch;

		StartCoroutine(StartSound());
		
		if (DestroyIn > 0)
			Destroy(this.gameObject, DestroyIn);

		if (EmitSelfOnceFor > 0)
			StartCoroutine(fnEmitSelfOnce());

		if (SetWaterYPos)
		{
			const float BaseWaterLevel = 88.88788f -0.01f;

			Vector3 tPosition = transform.position;
			tPosition.y = BaseWaterLevel;
			transform.position = tPosition;
		}
	}
	
	public IEnumerator fnEmitSelfOnce ()
	{
		if (particleEmitter)
		{
			particleEmitter.emit = true;
			
			yield return new WaitForSeconds(EmitSelfOnceFor);
			
			particleEmitter.emit = false;
		}

		//network fix
		yield return null;
	}

	public void Main () {}
}
