/*
 * Orbits the camera around a target with the mouse. LateUpdate reads the local settings. While
 * ShowGUI and the offset iShowSpawn are both at or below zero, it turns mouse axes into clamped
 * yaw and pitch, moves to a target named in sTarget after a delay and sends Woosh to the server
 * object once. Otherwise it keeps the last angles and only follows target. Start seeds the angles
 * from the current rotation.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class MouseOrbit : MonoBehaviour {

	public Transform target;
	public Transform target2;
	public string sTarget;
	public GameObject TempGameObject;
	public float distance = 10.0f; 

	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	
	private float x = 0.0f;
	private float y = 0.0f;
	/// <summary>
	/// Subtracted from iShowSpawn before it is tested, so that value counts as off only at
	/// TheOffset or less.
	/// </summary>
	private int TheOffset = 4310431;
	private float TheOffset2 = 4310431;
	
	private GameObject LocalSettings = null;
	private LocalSettings LocalSettingsScript;
	private GameObject ServerSettings = null;
	private Component ServerSettingsScript;
	private Transform TheTransform = null;
	
	/// <summary>
	/// Rises about one per second from near zero once a new target is named; it times the switch to
	/// target2 at 2 and the eased move until 3.
	/// </summary>
	public float iFloaterCounter = .0001f;
	private bool bOkToRotate = false;
	public Vector3 vOffset1 = new Vector3(0, .7f, 0);
	private bool bSentWoosh = false;
	
	public void GetLocalSettings() 
	{
		// Only the locally owned view reads local settings, so LocalSettingsScript stays null
		// elsewhere and LateUpdate then only follows the target.
		if(!networkView.isMine) return;
	    if(LocalSettings == null) LocalSettings = GameObject.Find("_Local_Settings");
	    if(LocalSettings != null && (LocalSettingsScript == null)) 
	    {
	        LocalSettingsScript = LocalSettings.GetComponent("LocalSettings") as LocalSettings;
	    }
	}
	
	public void FindServerSettings() 
	{
	    if(ServerSettings == null) ServerSettings = GameObject.Find("_Server_Universe");
	    if(ServerSettings != null && (ServerSettingsScript == null)) 
	    {
	        ServerSettingsScript = ServerSettings.GetComponent("ServerSettings");
	    }
	}
	
    public void Start () 
    { 
   		FindServerSettings();
    	
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
 
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
    
 	public void LateUpdate () 
 	{
 		GetLocalSettings();
 		
		if(TheTransform == null) TheTransform = transform;
		if(LocalSettingsScript != null && LocalSettingsScript.ShowGUI <= 0 && (LocalSettingsScript.iShowSpawn - TheOffset <= 0))
		{
 				//get us where we need to go
				if(sTarget != null && sTarget != "nil")
				{
					iFloaterCounter = .0001f;
					// sTarget is read once per request: after the lookup it becomes "nil", and a
					// name that finds nothing leaves target2 unchanged.
					TempGameObject = GameObject.Find(sTarget);
					if(TempGameObject != null) target2 = TempGameObject.transform;
					sTarget = "nil";
					bSentWoosh = false;
				}

				//lerp to our new spawning point over 3 seconds
				iFloaterCounter += 1.0001f * Time.deltaTime;
				if(iFloaterCounter >= 2 && target2 != null)
				{
					target = target2;
					target2 = null;
 					if(ServerSettings == null) FindServerSettings();
					if(!bSentWoosh && ServerSettings != null)
					{
						ServerSettings.SendMessage("Woosh");
						bSentWoosh = true;
					}
				}
				
				// Between 2 and 3 the mouse is ignored and the camera eases toward the new target
				// at deltaTime times 3 instead of snapping.
				if((iFloaterCounter <= 2) || (iFloaterCounter >= 3)) bOkToRotate = true;
				else bOkToRotate = false;
				
				//set default offset
				if(target2 != null)
				{
					if(iFloaterCounter <= 2) vOffset1 = new Vector3(0, 0, 0);
					else vOffset1 = new Vector3(0, .7f, 0);
				}
				else if(UnityEngine.Screen.height >= 960) vOffset1 = new Vector3(0, .7f, 0);
				else vOffset1 = new Vector3(0, 1, 0);

				if (target) 
				{
					if(bOkToRotate)
					{
						// With the 0.02 scaling, an axis reading of 1 and xSpeed 250 turn the
						// camera 5 degrees in one frame.
						x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
						if(LocalSettingsScript)
						{
							// A nonzero iMouseInvert flips the vertical axis.
							if(LocalSettingsScript.iMouseInvert != 0) y += Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
							else y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
						}
						else y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		
						y = ClampAngle(y, yMinLimit, yMaxLimit);
					}
		
					var rotation = Quaternion.Euler(y, x, 0);
					// Puts the camera distance units behind the target along its view: with both
					// angles 0 and distance 10 it sits at the target minus 10 on z, before
					// vOffset1 raises it.
					var position = rotation * new Vector3(0.0f, 0.0f, distance*-1) + target.position;
	
					TheTransform.rotation = rotation;
					if(bOkToRotate) TheTransform.position = position + vOffset1;
					else TheTransform.position = Vector3.Lerp(TheTransform.position, position + vOffset1, Time.deltaTime * 3);
				} 
		}
		else
		{
			 if (target) 
			{
				var rotation2 = Quaternion.Euler(y, x, 0);
				var position2 = rotation2 * new Vector3(0.0f, 0.0f, distance*-1) + target.position;

				TheTransform.position = position2 + vOffset1;
			} 
		}

	}
	
	/// <summary>
	/// Wraps the angle by 360 once when it lies beyond ±360, then clamps it; 370 becomes 10 and
	/// stays 10, while -400 becomes -40 and is clamped to -20 with the default limits.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) 
	{
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
    public void Main () 
    {
    }

}
