// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.Suicide.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	// Not built: the Boo generator SuicideCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnSuicideState, counts iSinceSuicide); this copy uses iSuicide, declared nowhere
	public IEnumerator fnSuicide ()
	{
		yield return 0;

		// Waits 3 seconds, or 10 with forced NAT, or none when iShowCountry is set; quits only if
		// iSuicide is 1.
		if( iShowCountry == 0 )
		if( iForceNat == 0 )
		yield return new WaitForSeconds( 3 ) ;
		else
		yield return new WaitForSeconds( 10 ) ; // Wait time for NAT
		else
		yield return new WaitForSeconds(0);

		if( iSuicide == 1 ) 
		Application.Quit();

	}
}
