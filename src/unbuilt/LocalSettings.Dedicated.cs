// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.Dedicated.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	// Not built: the Boo generator DedicatedCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnDedicatedState watchdog); this copy uses iExploitStop, iForceIntro and fnLoadInwardSettings, defined nowhere
	public IEnumerator fnDedicated ()
	{
		// Started every frame: dedicated instances wait 5 seconds, others go on after one frame
		// and only reset iForceIntro.
		if( bDedicated ) 
		yield return new WaitForSeconds( 5 ) ;
		else
		yield return 0;
		if( bDedicated )
		{
			if( Network.peerType == NetworkPeerType.Disconnected )
			{
				sPleaseWaitMSG = "auto connecting server" ;
				iShowMSG = 10 + TheOffset ;
				windowPleaseWaitRect = null ;

				// Two 10-second waits pass while the please-wait message shows, before the
				// settings reload and the login.
				yield return new WaitForSeconds( 5+5 ) ;

				if( Application.platform == RuntimePlatform.WindowsWebPlayer 
				    || Application.platform == RuntimePlatform.OSXWebPlayer )
				fnButtonAction("quality") ;
				else
				fnDedicatedQuality() ;


				//Reset the chat and any static variables required
				iExploitStop = 0 ;
				fnLoadInwardSettings();

				iShowScores = 0 + TheOffset ;
				bScoresButtonPressed = false ;

				yield return new WaitForSeconds( 5+5 ) ;
				
				StartCoroutine( fnLogin()) ;
			}
			else
			if( Network.peerType == NetworkPeerType.Connecting )
			{
				iForceIntro = 1 + TheOffset ;

			}
			// Restart the dedicated server
			else
			if( Network.peerType == NetworkPeerType.Server )
			if( iExploitStop > TheOffset ) 
			fnResetDedicated();
		}
		else
		iForceIntro = 0 + TheOffset ;
	}
}
