/*
 * Deactivates its game object, optionally with all children, in Start, in LateUpdate when
 * DeactivateOnLateUpdate is set, or after Delay seconds through Invoke when Delay is positive.
 */
using UnityEngine;

[System.Serializable]
public class DisableSelfOnStart : MonoBehaviour
{
	public bool DeactivateRecursively = false;
	public float Delay = 0;
	public bool DeactivateOnLateUpdate = false;
	
	public void Start()
	{
		if(!DeactivateOnLateUpdate && Delay <= 0) fnDeactivate();
		if(Delay > 0) Invoke("fnDeactivate",Delay);
	}
	
	public void LateUpdate()
	{
		if(DeactivateOnLateUpdate && Delay <= 0) fnDeactivate();
	}
	
	public void fnDeactivate()
	{
		if(DeactivateRecursively)gameObject.SetActiveRecursively(false);
		else gameObject.active = false;
	}
}
