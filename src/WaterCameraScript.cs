/*
 * Compares the main camera's height with this object's and drives an IslandWater component on
 * WaterObject through dynamic field writes. Every third frame it re-finds the camera when it is
 * missing or on a periodic count, and sets the water's clip-plane offset by whether the camera is
 * above the surface. Every frame it stops the water's updating once the camera is at or below
 * WaterUnderPosition.
 */
using UnityEngine;

[System.Serializable]
public class WaterCameraScript : MonoBehaviour {
	
	//WHERE IS THE HERO?
	[HideInInspector]
	public bool	IsAbove = true;
	
	public GameObject WaterObject;
	private Component WaterObjectScript;
	
	public bool AdjustUpdateUnderWater = false;
	public float iCameraY = 0.0001f;
	public float iSelfY = 0.0001f;
	public float iDiff = 0.0001f;
	
	
	public float ClipPlaneOffset = 0.0001f;
	/// <summary>
	/// Starts at a value ClipPlaneOffset never takes (it is only 0.2 or 0), so the first pass
	/// always pushes an offset to the water.
	/// </summary>
	public float ClipPlaneOffsetLast = (0.0001f * -1);
	
	//FORCE ILLUMIN UNDERNEATH STUFF	
	public MonoBehaviour	TopLayer;
	public MonoBehaviour	BottomLayer;
	
	public float WaterUnderPosition = 88.98789f;
	public Camera TheCamera;
	public int	iUpdateToggle = 0;

	public int	iTotalUpdates = 0;

	public void Update () {
		//  ONLY UPDATE EVERY 3rd FRAME!
		iUpdateToggle++;
		if (iUpdateToggle >= 3) {
			iUpdateToggle = 0;
			// ========== FIND THE CAMERA in case the player dies and has to respawn!	
			if (!TheCamera || iTotalUpdates == 30) {
				if (Camera.main)
					TheCamera = Camera.main;
				
			}
			
			if (TheCamera) {
				
				if (!TheTransform)	TheTransform = transform;
				
				iCameraY = TheCamera.transform.position.y;
				iSelfY = TheTransform.position.y;
				
				iDiff = iCameraY - iSelfY;
			
				iTotalUpdates++;
				if (iTotalUpdates >= 31)
					iTotalUpdates = 0;
		//=== FLIP CLIPPING PLANE
				if (iCameraY > (TheTransform.position.y + 0.5f))
				{
					ClipPlaneOffset = 0.2f;
				} else {
					ClipPlaneOffset = 0;
				}
				
				
				if (!WaterObjectScript && WaterObject) {
					WaterObjectScript = WaterObject.GetComponent("IslandWater");
				}
				
				if ( ClipPlaneOffsetLast != ClipPlaneOffset && WaterObjectScript) {	
					ClipPlaneOffsetLast = ClipPlaneOffset;
					((dynamic)WaterObjectScript).m_ClipPlaneOffset = ClipPlaneOffset;
				}
			}
		}
		
		
		// Runs every frame, but WaterObjectScript is only looked up inside the throttled block, so
		// this waits for that first lookup.
		if (WaterObjectScript && AdjustUpdateUnderWater && TheCamera) {
			iCameraY = TheCamera.transform.position.y;
			if (iCameraY <= WaterUnderPosition) {
				((dynamic)WaterObjectScript).m_Update = false;
			} else {
				((dynamic)WaterObjectScript).m_Update = true;
				((dynamic)WaterObjectScript).m_UpdateOffset = 100;
			}
		}
		
		
	}
	
	private Transform	TheTransform;
	public void Start () {
		if (!TheTransform)
			TheTransform = transform;
	}
	
	/// <summary>
	/// Activates only the child at index and deactivates the rest; an index outside the range
	/// deactivates them all.
	/// </summary>
	public void SelectChild(int index)
	{
		for (int i = 0; i < transform.childCount; i++)
			if (i == index)
				transform.GetChild(i).gameObject.SetActiveRecursively(true);
			else
				transform.GetChild(i).gameObject.SetActiveRecursively(false);
	}
	public void Main(){}
}
