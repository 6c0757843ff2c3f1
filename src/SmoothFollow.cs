using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour 
{

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	/// <summary>
	/// Larger damping values follow the target faster; each is multiplied by deltaTime as a lerp
	/// factor.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;

		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Moves back along the damped yaw, so the camera trails behind the target's facing.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		var tempOriginVector1 = transform.position;
		// Height is set separately so it damps independently of the yaw.
		tempOriginVector1.y= currentHeight;
		transform.position = tempOriginVector1;

		// Always look at the target
		transform.LookAt (target);
		
	}

	public void Main () 
	{
	}
}
