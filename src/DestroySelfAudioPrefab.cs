/*
 * Removes its game object once its audio source stops playing, and until then scales the pitch
 * captured at Start by the time scale; Start also copies a velocity update mode from the scene's
 * local settings object if one is found.
 */
using UnityEngine;

[System.Serializable]
public class DestroySelfAudioPrefab : MonoBehaviour
{
	int iSoundBuffer = 0;
	GameObject LocalSettings;
	LocalSettings LocalSettingsScript;
	float iOriginalAudioPitch = 1.0001f;
	
    public void GetLocalSettings()
    {
        if(LocalSettings==null)LocalSettings = GameObject.Find("_Local_Settings");
        if(LocalSettings && LocalSettingsScript==null)LocalSettingsScript = LocalSettings.GetComponent("LocalSettings") as LocalSettings;
    }
	
    public void fnSoundBuffer()
    {
		iSoundBuffer = 0;
        // Update acts only while this flag is at least 1, so the self-destroy check begins once
        // Start has called this.
        iSoundBuffer = 1;
    }
	
	AudioSource TheAudioSource;
	
	public void Start()
	{
		GetLocalSettings();
        fnSoundBuffer();
        TheAudioSource = audio;
		iOriginalAudioPitch = TheAudioSource.pitch;
		if(LocalSettingsScript && TheAudioSource)TheAudioSource.velocityUpdateMode = (AudioVelocityUpdateMode)LocalSettingsScript.TheAudioVelocityUpdateMode;
	}
	
	public void Update()
	{
		if(iSoundBuffer >= 1)
		{
			if (!TheAudioSource.isPlaying)Destroy(gameObject);
			else TheAudioSource.pitch = iOriginalAudioPitch * Time.timeScale;
		}
	}
}
