/*
 * Hands ammo to colliders whose name contains player_ while they stay in this trigger, at most
 * once per AmmoInterval seconds. OnTriggerStay starts fnGiveOutAmmo each physics step, and
 * iGiveAmmoState blocks repeats during the wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ammo : MonoBehaviour
{
    public int ToGiveAmmo = 10;
    public int AmmoInterval = 1;
    /// <summary>
    /// Start adds this to ToGiveAmmo and AmmoInterval; the wait subtracts it back, so the default
    /// interval is 1 second, while GiveAmmo receives the stored amount with the offset still in it.
    /// </summary>
    private int TheOffset = 4310431;
    private float TheOffset2 = 4310431;
    
    public int iGiveAmmoState = 0;

    	public IEnumerator fnGiveOutAmmo(Collider target2) 
    	{
            if(iGiveAmmoState == 0 && target2.name.Contains("player_"))
            {
            	if(this.ToGiveAmmo < TheOffset) this.ToGiveAmmo = 10 + TheOffset;
            	target2.SendMessage("GiveAmmo", this.ToGiveAmmo, SendMessageOptions.DontRequireReceiver);
            	iGiveAmmoState = 1;
            	yield return new WaitForSeconds(this.AmmoInterval - TheOffset);
            	iGiveAmmoState = 0;
            }
        	yield return null;
        }

        public void ResetCheckpoint()
        {
        	// A give-out still waiting would clear the state again in the middle of the next one.
        	StopAllCoroutines();
        	iGiveAmmoState = 0;
        }

        public void OnTriggerStay(Collider target1) 
        {
        	StartCoroutine(fnGiveOutAmmo(target1));
        }
    
        public void Start () 
        {
        	this.ToGiveAmmo = this.ToGiveAmmo + TheOffset;
        	this.AmmoInterval = this.AmmoInterval + TheOffset;
        }

        public void Main () 
        {
        }
}
