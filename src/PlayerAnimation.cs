/*
 * Picks a movement animation from the input axes on the owning client and broadcasts it to every
 * peer by RPC whenever it changes. Each peer cross-fades to that animation on a loop. A health
 * value is kept and reduced by ApplyDamage.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAnimation : MonoBehaviour {
	
	public float sPlayer1Health = 99;
		
	public Animation playeranim;
		
	/// <summary>
	/// "nil" is never broadcast, and on non-owners it never changes, so only the owner sends RPCs.
	/// </summary>
	string animstate = "nil";
	string lastanimstate = "";
	
	public void ApplyDamage (float damage) {

		sPlayer1Health -= damage;
		//Subtract the received damage from our HP
	}

	public void OnGUI () {
	}

	public void TempDeath() {
	}

	
	// Update is called once per frame
	public void Update () {
		if(networkView.isMine)
		{
			// Straight directions need the other axis to be exactly zero, and diagonals need both
			// axes beyond 0.1. Anything else falls through to idle, so Vertical 0.5 with
			// Horizontal 0.05 gives idle.
			if (Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") > 0.1f)
				animstate = "right";
			
			else if (Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") < 0.1f * -1)
				animstate = "left";
			
			else if (Input.GetAxis("Vertical") > 0.1f && Input.GetAxis("Horizontal") == 0)
				animstate = "forward";

			else if (Input.GetAxis("Vertical") < 0.1f*-1 && Input.GetAxis("Horizontal") == 0)
				animstate = "back";
			
			else if (Input.GetAxis("Vertical")>0.1f && Input.GetAxis("Horizontal") > 0.1f)
				animstate = "forwardright";
			
			else if (Input.GetAxis("Vertical") < 0.1f*-1 && Input.GetAxis("Horizontal") > 0.1f)
				animstate = "backright";
					
			else if (Input.GetAxis("Vertical")>0.1f && Input.GetAxis("Horizontal") < 0.1f * -1)
				animstate = "forwardleft";
					
			else if (Input.GetAxis("Vertical") < 0.1f*-1 && Input.GetAxis("Horizontal") < 0.1f*-1)
				animstate = "backleft";

			else
				animstate = "idle";
		}
			
		if(lastanimstate != animstate)
		{
			lastanimstate = animstate;
			if(lastanimstate != "nil" && lastanimstate != null){
				networkView.RPC("PlayAnim",RPCMode.All,lastanimstate);
            }
		}		
	}
	
	[RPC]
	public void PlayAnim(string animstate)
	{
		// The name must match a clip on playeranim.
		playeranim.CrossFade(animstate);
		playeranim.wrapMode = WrapMode.Loop;
	}
}
