/*
 * On Start, optionally switches an assigned AudioListener and AudioSource to dynamic velocity
 * updates, each gated by its own flag.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AlterAudioListener : MonoBehaviour
{

    public AudioListener AListenerInstance;
    public bool ChangeListner;
    public AudioSource AAudioSource;

    public bool ChangeSource;

    public AlterAudioListener()
    {
        ChangeListner = false;
        ChangeSource = false;
    }

    // Use this for initialization
    public void Start()
    {

        // Each flag needs its matching reference assigned, since the reference is used here
        // without a null check.
        if (ChangeListner)
            AListenerInstance.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;

        if (ChangeSource)
            AAudioSource.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;
    }

    public void Main()
    {
		
    }

}
