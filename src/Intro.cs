/*
 * Runs an intro scene. It shows a loading camera briefly and, while not on a network, watches a
 * separate LocalSettings component for login and armband changes. When login turns true, it starts
 * music, a camera animation and the character animations. LocalSettings is found by object name
 * and read or written only through the reflection helpers, so its members are named by string.
 * Each coroutine keeps a state flag at 1 through a one-second wait, so LateUpdate can start them
 * every frame without runs overlapping.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Intro : MonoBehaviour
{
    public bool ControlCamera = false;
    public bool ControlAmbientSounds = false;
    public bool TurnOffBlur = false;
    public Animation CameraAnim;
    public GameObject LoadingCamera;
    public GameObject Camera1Node;
    public GameObject Camera2Node;
    object Camera1;
    object Camera2;
    object TempCameraBlur;
    public GameObject AmbientNode1;
    public GameObject AmbientNode2;
    public GameObject AmbientNode3;
    public AudioSource MusicTrack1;
    public AudioSource MusicTrack2;
    public GameObject Char1;
    public GameObject Char2;
    public GameObject Char3;
    public GameObject Char1Body;
    public GameObject Char2Body;
    public GameObject Char3Body;
    public GameObject Char1Cloth;
    public GameObject Char2Cloth;
    public GameObject Char3Cloth;
    public GameObject CharArmband;
	Animation Char1Animation;
    Animation Char2Animation;
    Animation Char3Animation;
    Renderer Char1RendererA;
    Renderer Char1RendererB;
    Renderer Char2RendererA;
    Renderer Char2RendererB;
    Renderer Char3RendererA;
    Renderer Char3RendererB;
    GameObject LocalSettings;
    object LocalSettingsScript;
    int iLoginState = -1;
    int iLastLoginState = -1;
    int ifnArmbandState = 0;
    int iUnrated = 0;
    int iUnratedLast = -1;
    int ifnTurnCameraOnState = 0;
    bool bLastCameraTurnOn = false;
    int iFirstOffset = 0;
    int ifnTurnOnAmbientSoundsState = 0;
    bool bLastTurnOn = true;
    bool bKong = false;

    /// <summary>
    /// Reads a public field of this name, falling back to a public property, using the target's
    /// runtime type so components fetched by string name work. If neither member exists, the
    /// property lookup yields null and the call throws.
    /// </summary>
    static object GetMember(object target, string name)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name);
        if (field != null)
            return field.GetValue(target);
        return type.GetProperty(name).GetValue(target, null);
    }

    /// <summary>
    /// Writes the same way GetMember reads, field first, then property; the value must suit the
    /// member's type, such as an int for iLastMusic.
    /// </summary>
    static void SetMember(object target, string name, object value)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name);
        if (field != null)
            field.SetValue(target, value);
        else
            type.GetProperty(name).SetValue(target, value, null);
    }

    /// <summary>
    /// Looks up the settings object and component by name until found, then keeps the cached
    /// reference. It is called from Start and from every offline LateUpdate, so the object may
    /// appear after this script starts.
    /// </summary>
    public void SetLocalScript()
    {
        if (LocalSettingsScript == null)
        {
            if (LocalSettings == null)
                LocalSettings = GameObject.Find("_Local_Settings");
            if (LocalSettings && LocalSettingsScript == null)
                LocalSettingsScript = LocalSettings.GetComponent("LocalSettings");
        }
    }

	// Use this for initialization
	public void Start () {
        // Shown at start and hidden again by Update on the second frame.
        if (LoadingCamera) {
            LoadingCamera.active = true;
        }
        SetLocalScript();
        
        if (Camera1Node != null)
        {
            Camera1 = Camera1Node.GetComponent("Camera");
            Camera2 = Camera2Node.GetComponent("Camera");
            // A dedicated instance renders nothing, so both cameras are disabled.
            if ((bool)GetMember(LocalSettingsScript, "bDedicated"))
            {
                SetMember(Camera1, "enabled", false);
                SetMember(Camera2, "enabled", false);
            }
        }
	}	
	
    /// <summary>
    /// The flag is set before the one-second wait and cleared after it, so the starts LateUpdate
    /// makes each frame return at once while it is 1. iUnratedLast starts at -1, so the first read
    /// of any other value counts as a change and activates the armband; nothing here deactivates
    /// it.
    /// </summary>
    public System.Collections.IEnumerator fnArmbandCheck()
    {
        if (ifnArmbandState == 0)
        {
            ifnArmbandState = 1;
            if (CharArmband != null && LocalSettingsScript != null)
            {
            iUnrated = Convert.ToInt32(GetMember(LocalSettingsScript, "iUnrated"));
            if (iUnratedLast != iUnrated)
            {
                iUnratedLast = iUnrated;
                CharArmband.active = true;
            }
            }
            yield return new WaitForSeconds(1);
            ifnArmbandState = 0;
        }
    }

    /// <summary>
    /// Offline, login is polled each frame. Since iLastLoginState starts at -1, the first frame
    /// always counts as a change, but only a change to 1 starts the sound and camera coroutines.
    /// Once connected, ambient sounds are requested with true instead.
    /// </summary>
    public void LateUpdate()
    {
        if (Network.peerType == NetworkPeerType.Disconnected)
        {
            SetLocalScript();
            StartCoroutine(fnArmbandCheck());
            if (LocalSettingsScript != null)
            {
            if ((bool)GetMember(LocalSettingsScript, "bLoggedIn"))
                iLoginState = 1;
            else
                iLoginState = 0;
            if (iLastLoginState != iLoginState)
            {
                iLastLoginState = iLoginState;
                if (iLoginState == 1)
                {
                    StartCoroutine(fnTurnOnAmbientSounds(false));
					StartCoroutine(fnTurnCamera(true));
                }
            }
            }
        }
        else
        {
            StartCoroutine(fnTurnOnAmbientSounds(true));
        }
    }
	/// <summary>
	/// Runs only with ControlCamera set, with no earlier run still in its wait, and for a request
	/// differing from the last. bLastCameraTurnOn starts false and LateUpdate only passes true, so
	/// from that caller the sequence plays at most once.
	/// </summary>
	public System.Collections.IEnumerator fnTurnCamera(bool bCamTurn)
	{
		if (ControlCamera && ifnTurnCameraOnState == 0 && bLastCameraTurnOn!=bCamTurn)
		{
            bLastCameraTurnOn = bCamTurn;
            ifnTurnCameraOnState = 1;
            if (Camera2Node != null && TurnOffBlur && TempCameraBlur == null)
                TempCameraBlur = Camera2Node.GetComponent("BlurEffect");
            if (TempCameraBlur!=null)
			    SetMember(TempCameraBlur, "enabled", false);
            // Rotates the stored track index and writes it back so the next call alternates.
            // Values of 1 or more advance by one and wrap above 2 to 1, and values below 1 become
            // 1. For example, 1 becomes 2 and plays MusicTrack2; 2 becomes 3, then 1, and plays
            // MusicTrack1; 0 becomes 1.
            if (MusicTrack1 != null)
            {
                if (Convert.ToInt32(GetMember(LocalSettingsScript, "iLastMusic")) >= 1)
                    SetMember(LocalSettingsScript, "iLastMusic", Convert.ToInt32(GetMember(LocalSettingsScript, "iLastMusic")) + 1);
                if (Convert.ToInt32(GetMember(LocalSettingsScript, "iLastMusic")) > 2)
                    SetMember(LocalSettingsScript, "iLastMusic", 1);
                if (Convert.ToInt32(GetMember(LocalSettingsScript, "iLastMusic")) < 1)
                    SetMember(LocalSettingsScript, "iLastMusic", 1);

                // bKong overrides the rotation and always plays the second track.
                if ((bool)GetMember(LocalSettingsScript, "bKong"))
                {
                    MusicTrack1.enabled = false;
                    MusicTrack2.enabled = true;
                    MusicTrack2.Play();
                }
                else if (Convert.ToInt32(GetMember(LocalSettingsScript, "iLastMusic")) == 1)
                {
                    MusicTrack1.enabled = true;
                    MusicTrack2.enabled = false;
                    MusicTrack1.Play();
                }
                else if (Convert.ToInt32(GetMember(LocalSettingsScript, "iLastMusic")) == 2)
                {
                    MusicTrack1.enabled = false;
                    MusicTrack2.enabled = true;
                    MusicTrack2.Play();
                }
            }
			CameraAnim.Play();
            // Each present character's animation is enabled and played. Its body and cloth
            // renderers are cached for the shadow step in Update.
            if (Char1 != null)
            {
                Char1Animation = (Char1.GetComponent(typeof(Animation)) as Animation);
                Char1Animation.enabled = true;
                Char1Animation.Play();
                if (Char1Body != null)
                    Char1RendererA = (Char1Body.GetComponent(typeof(SkinnedMeshRenderer)) as Renderer);
                if (Char1Cloth != null)
                    Char1RendererB = (Char1Cloth.GetComponent(typeof(SkinnedMeshRenderer)) as Renderer);
            }
            if (Char2 != null)
            {
                Char2Animation = (Char2.GetComponent(typeof(Animation)) as Animation);
                Char2Animation.enabled = true;
                Char2Animation.Play();
                if (Char2Body != null)
                    Char2RendererA = (Char2Body.GetComponent(typeof(SkinnedMeshRenderer)) as Renderer);
                if (Char2Cloth != null)
                    Char2RendererB = (Char2Cloth.GetComponent(typeof(SkinnedMeshRenderer)) as Renderer);
            }
            if (Char3 != null)
            {
                Char3Animation = (Char3.GetComponent(typeof(Animation)) as Animation);
                Char3Animation.enabled = true;
                Char3Animation.Play();
                if (Char3Body != null)
                    Char3RendererA = (Char3Body.GetComponent(typeof(SkinnedMeshRenderer)) as Renderer);
                if (Char3Cloth != null)
                    Char3RendererB = (Char3Cloth.GetComponent(typeof(SkinnedMeshRenderer)) as Renderer);
            }
            // Reaches this object and its children; DontRequireReceiver keeps it silent when none
            // handles the message.
            BroadcastMessage("StartScreenDebug", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(1);
			ifnTurnCameraOnState = 0;
		}
	}
	/// <summary>
	/// Uses the same one-run-per-second guard as fnTurnCamera. bLastTurnOn starts true, so the
	/// login call with false runs first, and the connected call with true runs again afterwards.
	/// The parameter only drives this change check; with bKong only the first ambient node is
	/// active, otherwise all three are.
	/// </summary>
	public System.Collections.IEnumerator fnTurnOnAmbientSounds(bool bTurnOn)
	{
		if (ifnTurnOnAmbientSoundsState == 0 && bLastTurnOn!=bTurnOn && ControlAmbientSounds)
		{
            bLastTurnOn = bTurnOn;
            ifnTurnOnAmbientSoundsState = 1;
            if (AmbientNode1 != null)
            {
                // The cast lets Unity's object truth test skip a missing or destroyed component,
                // keeping the previous bKong.
                if (LocalSettingsScript as UnityEngine.Object)
                    bKong = (bool)GetMember(LocalSettingsScript, "bKong");
                if (bKong)
                {
                    if (AmbientNode1) AmbientNode1.active = true;
                    if (AmbientNode2) AmbientNode2.active = false;
                    if (AmbientNode3) AmbientNode3.active = false;
                }
                else
                {
                    if (AmbientNode1) AmbientNode1.active = true;
                    if (AmbientNode2) AmbientNode2.active = true;
                    if (AmbientNode3) AmbientNode3.active = true;
                }
            }
            yield return new WaitForSeconds(1);
			ifnTurnOnAmbientSoundsState = 0;
		}
	}
	
	// Update is called once per frame
	public void Update () {
        // Frame counter: frame 2 hides the loading camera, frame 3 enables shadows on whichever
        // renderers are cached by then. The clamp at 10 keeps those cases from repeating.
        iFirstOffset = iFirstOffset + 1;
        if (iFirstOffset == 2)
        {
         if (LoadingCamera) {
            LoadingCamera.active = false;
         }
        }
        else if (iFirstOffset == 3)
        {
		if (Char1RendererA != null)
				Char1RendererA.castShadows = true;
		if (Char1RendererB != null)
			Char1RendererB.castShadows = true;
		if (Char2RendererA != null)
			Char2RendererA.castShadows = true;
		if (Char2RendererB != null)
			Char2RendererB.castShadows = true;
		if (Char3RendererA != null)
			Char3RendererA.castShadows = true;
		if (Char3RendererB != null)
			Char3RendererB.castShadows = true;
        }
        if (iFirstOffset > 10)
            iFirstOffset = 10;
	}

    public void Main()
    {
    }
}
