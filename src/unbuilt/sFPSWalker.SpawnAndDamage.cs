// Copies of sFPSWalker members not built (see README.md). Moved here unchanged from
// src/sFPSWalker.SpawnAndDamage.cs; src/unbuilt/ is not compiled.
using System.Collections;
using UnityEngine;

public partial class sFPSWalker
{
// Not built: the Boo generator GiveAmmoGenerator (sFPSWalker.SpawnWindow.cs) is the body (removes TheOffset, sends ApplyAddAmmo to the weapon, 2 s lock); this copy sets LocalSettings.iAmmoLeft and fGiveAmmo, declared nowhere
public IEnumerator GiveAmmo(int iAmmo) {
	// The wait lasts 0.05 s per unit, so 100 ammo takes about 5 s. Values of 1 or less, and 2000
	// or more, skip the wait but still trigger the refill.
	if ( iAmmo > 1 && iAmmo < 2000 ) {
		for (int k = 0; k < iAmmo; k ++) {
			yield return new WaitForSeconds (0.05f);
		}
	}
		if( LocalSettingsScript )
		{
			LocalSettingsScript.iAmmoLeft = 0;
			LocalSettingsScript.fGiveAmmo = 1;
		}

		iGiveAmmoState = 0;
}

// Not built: the Boo generator TooFarFromCheckGenerator (sFPSWalker.SpawnWindow.cs) is the body (20 damage every 3 s while iTooFarAwayFromCheckpoints is set, then RPCKill "toofarcheck431toofar"); this copy uses PhotonNetwork and LocalSettings.nets, which exist nowhere
public IEnumerator fnTooFarFromCheck() {
	// The range check is skipped while disconnected, while presence is updating, and during spawn
	// immunity.
	if ( ( !LocalSettingsScript.nets || !LocalSettingsScript.nets.disconnectedFromPhoton ) && 
		 ( !LocalSettingsScript.nets || !LocalSettingsScript.nets.updateNetworkPresence ) && 
		 bAlive && 
		 networkView.isMine && 
		 iSinceSpawn - TheOffset > iSpawnImmunity - TheOffset )
	{
		// A player is killed if farther from the world origin than 1500 units online or 600 units
		// offline. Health is set to 1 so that 9999 damage is always lethal.
		if ( !PhotonNetwork.offlineMode && Vector3.Distance(transform.position,Vector3.zero) > 1500)
		{
			sPlayer1Health = 1;
			ApplyDamage(9999);
			yield return new WaitForSeconds (0.1f);
		}
		else if ( PhotonNetwork.offlineMode && Vector3.Distance(transform.position,Vector3.zero) > 600)
		{
			sPlayer1Health = 1;
			ApplyDamage(9999);
			yield return new WaitForSeconds (0.1f);
		}
	}

	yield return null;
}
}
