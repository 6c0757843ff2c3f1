/*
 * Sets up a networked player object according to networkView.isMine. The owner's copy hides
 * PlayerNode. Every other copy turns off the first two children of child 0 and the camera render
 * node, shows PlayerNode, and disables mouse look, animation and the audio listener.
 */
using UnityEngine;

[System.Serializable]
public class NetworkDisableIdent : MonoBehaviour 
{
	SkinnedMeshRenderer PlayerModelMesh;
	public GameObject PlayerNode = null;
	public GameObject WeaponGameObject = null;
	public GameObject CameraRenderNode = null;
	
	public void Start () 
	{
		if (Application.isEditor)
			UnityEngine.Debug.Log("NetworkDisableIdent is script on: " + gameObject.name);
		
		if (networkView.isMine)
		{
			//own object
			if (PlayerNode)
				PlayerNode.SetActiveRecursively(false);
		}
		else
		{
			//enemy object
			transform.GetChild(0).transform.GetChild(0).gameObject.SetActiveRecursively(false);
			transform.GetChild(0).transform.GetChild(1).gameObject.SetActiveRecursively(false);
			transform.GetChild(0).gameObject.active = true;

			((Behaviour)transform.GetChild(0).gameObject.GetComponent("MouseLook")).enabled = false;
			
			PlayerNode.SetActiveRecursively(true);
			// Turning off the listener on other players' copies leaves the local player's as the
			// only active AudioListener, which Unity expects.
			CameraRenderNode.SetActiveRecursively(false);
			((Behaviour)this.gameObject.GetComponent("MouseLook")).enabled = false;
			((Behaviour)this.gameObject.GetComponent("PlayerAnimation")).enabled = false;
			((Behaviour)this.gameObject.GetComponent("AudioListener")).enabled = false;
		}
	}
	
	public void Main () {}
}
