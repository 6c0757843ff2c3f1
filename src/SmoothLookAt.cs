/*
 * Turns this object to face target each LateUpdate, either eased with Slerp by damping times
 * deltaTime or snapped with LookAt; Start freezes any attached rigidbody's rotation so physics
 * cannot turn it.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour {
	
	public Transform target;
	
	public float damping = 6.0f;
	public bool smooth = true;
	
	public void LateUpdate () {
		if (target) {
			if (smooth)
			{
				// Look at and dampen the rotation
				var rotation = Quaternion.LookRotation(target.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				// Just lookat
				transform.LookAt(target);
			}
		}
	}
	
	public void Start () 
	{
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}

	public void Main () 
	{
	}
}
