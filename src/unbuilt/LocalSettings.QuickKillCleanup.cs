// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.QuickKillCleanup.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections ; 
using System; 
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	// Not built: the Boo generator QuickKillCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnQuickKillState, ages aHudKillArray1/2); this copy uses iQuickCount0, aHudKillArray0, sQuickLine0, bForceFalseAlarm, declared nowhere
	public IEnumerator fnQuickKillCleanup ()
	{
		// Unless a false alarm is forced, waits one frame first.
		if( !bForceFalseAlarm ) 
		yield return 0 ;

		// Clears when iQuickCount0 + 1 exceeds the length minus 7; with 10 entries, once the count
		// is 3 or more.
		if( iQuickCount0+1 > ( aHudKillArray0.length - 7 ) ) 
		{
			if( iShowSpawn - TheOffset > 0 ) 
			iQuickCount1 = 0 ;
			bForceFalseAlarm = false ;

			aHudKillArray0.Clear() ;

			iQuickCount0 = 0;
			aHudKillArray0 = new UnityScript.Lang.Array() ;
			sQuickLine0 = " ";
		}

		bForceFalseAlarm = false ;
		yield return 0 ;
	}
}
