/*
 * Switches underwater rendering and a drowning timer by comparing the parent's height with
 * WaterUnderPosition. Start turns the renderer and the IslandWater component off; Update flips
 * them when the parent crosses that height, sets the water texture size from a quality setting,
 * tells the sFPSWalker component whether it is under water, and starts fnUnderWater every frame.
 * That coroutine keeps a breath value, sends water sounds on transitions and sends Drown when
 * breath runs out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaterFirstPerson : MonoBehaviour {
	
	public MeshRenderer	MeshRender;
	public bool	bUnderWater = false;
	public bool	bUnderWater2 = true;
	
	public Transform	MasterTransform;
	private Transform RootTransform;
	
	public MonoBehaviour	IslandWaterScript;
	
	public Transform	TheTransform;
	public float	WaterUnderPosition = 88.98789f;
	public float	ThePosition = 0.001f;
	
	/// <summary>
	/// Stored health is kept offset by this value; the real breath is iUnderWaterHealth minus
	/// TheOffset, which is 99 once Start adds it.
	/// </summary>
	private int TheOffset = 4310431;
	private float TheOffset2 = 4310431;
	
	private GameObject LocalSettings;
	private Component LocalSettingsScript;
	
	private int	iUnderWaterHealth = (0 + 99);
	public int	iUnderWaterHealthTemp	   		= 0;
	public int	ifnUnderWaterState				= 0;
	private int	iSentOWaterSound	= 0;
	private int	iSentOWaterSound2	= 0;
	
	private Component sFPSWalkerScript;
	
	private Component WaterScript;
	
	/// <summary>
	/// Looks the settings object up by name only while the script is missing; Update retries this
	/// under water if it was not found.
	/// </summary>
	public void	SetLocalScript() {

		if (LocalSettingsScript == null) {
			if (LocalSettings == null)
				LocalSettings = GameObject.Find("_Local_Settings");
			
			if (LocalSettings	&& LocalSettingsScript == null)
				LocalSettingsScript	= LocalSettings.GetComponent("LocalSettings");
	
		}
	}
	
	public void Start () {
		if (WaterScript == null)
			WaterScript	= gameObject.GetComponent("IslandWater");
		((dynamic)WaterScript).enabled = false;
		RootTransform = transform.parent;
		
		SetLocalScript();
		
		iUnderWaterHealth = (iUnderWaterHealth + TheOffset);
		
		bUnderWater = false;
		bUnderWater2 = true;
		
		if (TheTransform == null)	TheTransform = transform;
		if (MeshRender == null)		MeshRender = (MeshRenderer)TheTransform.GetComponent("MeshRenderer");
		if (MeshRender != null)		MeshRender.enabled = false;
	}
	
	public IEnumerator fnUnderWater () {
		fnGetWalkerScript();
		
		// Clamps real breath to -99..99 before any change, so a +30 made above water can sit at
		// 129 until the next call.
		if ((iUnderWaterHealth - TheOffset) < -99)	iUnderWaterHealth = (TheOffset - 99);
		if ((iUnderWaterHealth - TheOffset) > 99)		iUnderWaterHealth = (TheOffset + 99);

		// 0 under water, 1 above; comparing with the last sent value makes each sound message go
		// out once per transition rather than every frame.
		if (bUnderWater2) iSentOWaterSound = 0;
		else			  iSentOWaterSound = 1;
		
		if (!bUnderWater2 && iSentOWaterSound != iSentOWaterSound2) {
			iSentOWaterSound2 = iSentOWaterSound;
			MasterTransform.BroadcastMessage("SoundOWater", iUnderWaterHealth, SendMessageOptions.DontRequireReceiver);
			MasterTransform.BroadcastMessage("SoundUnderWaterOff", SendMessageOptions.DontRequireReceiver);
		} else if (bUnderWater2 && iSentOWaterSound != iSentOWaterSound2 && ((dynamic)sFPSWalkerScript).bAlive) {
			iSentOWaterSound2 = iSentOWaterSound;
			MasterTransform.BroadcastMessage("SoundUnderWaterOn", SendMessageOptions.DontRequireReceiver);
		}
		
		// Surfacing with breath at or below 0 resets it to 0, so recovery starts from empty rather
		// than from a negative value.
		if (!bUnderWater2 && iUnderWaterHealthTemp <= 0) {
			iUnderWaterHealth	   		= TheOffset;
			iUnderWaterHealthTemp = iUnderWaterHealth - TheOffset;

		}
		
		// A coroutine starts every frame, but only one at a time passes this gate; the rest yield
		// once and end. With the two-second wait, breath moves 30 per step: from 99 under water it
		// goes 69, 39, 9, -21, and Drown is sent on that fourth step.
		if (ifnUnderWaterState == 0){
			ifnUnderWaterState	=	1;
	
			if (bUnderWater2 && ((dynamic)sFPSWalkerScript).bAlive) 
			       iUnderWaterHealth = iUnderWaterHealth - 30;
			else iUnderWaterHealth = iUnderWaterHealth + 30;
			
			iUnderWaterHealthTemp = iUnderWaterHealth - TheOffset;

			
			// Drowning also needs the walker alive and its spawn counter, minus the same offset,
			// at 2 or more.
			if (bUnderWater2 && iUnderWaterHealthTemp <= 0 && ((dynamic)sFPSWalkerScript).bAlive && (((dynamic)sFPSWalkerScript).iSinceSpawn - TheOffset) >= 2	 ) {
				MasterTransform.BroadcastMessage("SoundDrown", SendMessageOptions.DontRequireReceiver);
				MasterTransform.SendMessage("Drown", SendMessageOptions.DontRequireReceiver);
			}
			
		
			yield return new WaitForSeconds(2);
			ifnUnderWaterState = 0;	
		}
		yield return null;
	}

	public void fnGetWalkerScript() {
		if (sFPSWalkerScript == null)
			sFPSWalkerScript = MasterTransform.gameObject.GetComponent("sFPSWalker");
	}	
	
	private int iOldPixelCount = 4;
	private int iLastWaterQuality1 = -1;
	private int iLastWaterQuality2 = -1;
	
	public void Update () {

		// Nothing runs without a MeshRenderer, and the height tested is the parent's, not this
		// object's.
		if (MeshRender != null) {
		
			ThePosition = RootTransform.position.y;
			
			if (ThePosition <= WaterUnderPosition) {
				
			 		bUnderWater2 = true;

				if (LocalSettingsScript == null)
					SetLocalScript();
			
				if (WaterScript == null)
					WaterScript	= gameObject.GetComponent("IslandWater");				
					
				// Quality at or below 1 gives 128, 5 or above gives 1024, otherwise 512; the size
				// is written only when the quality value changes.
				if (LocalSettingsScript != null && WaterScript != null) {
					iLastWaterQuality1 = (int)((dynamic)LocalSettingsScript).iWaterQuality;
					if (iLastWaterQuality1 != iLastWaterQuality2) {
						iLastWaterQuality2 = iLastWaterQuality1;

						if (iLastWaterQuality1 <= 1 )		((dynamic)WaterScript).m_TextureSize = 128;
						else if (iLastWaterQuality1 >= 5 )	((dynamic)WaterScript).m_TextureSize = 1024;
						else 					((dynamic)WaterScript).m_TextureSize = 512;
					}
				}
				
				if (sFPSWalkerScript	!= null)	((dynamic)sFPSWalkerScript).bUnderWater = bUnderWater2;
				
				// bUnderWater holds the last applied state, so renderer and water script are
				// toggled only on a change; since Start sets it false, the first frame under water
				// turns them on.
				if (bUnderWater != bUnderWater2) {

					bUnderWater = bUnderWater2;
					
					MeshRender.enabled = bUnderWater;
					
					IslandWaterScript.enabled = bUnderWater;
				}

					
			} else {
		
			 		bUnderWater2 = false;
					
					if (sFPSWalkerScript	!= null)	((dynamic)sFPSWalkerScript).bUnderWater = bUnderWater2;
					if (bUnderWater != bUnderWater2) {
						
							
						bUnderWater = bUnderWater2;
						
						MeshRender.enabled = bUnderWater;
	
						IslandWaterScript.enabled = bUnderWater;
					}
						
			}
			
			StartCoroutine(fnUnderWater());
		
		}
	}
	
	public void Main(){}
}
