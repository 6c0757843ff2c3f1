// Copies of LocalSettings members not built (see README.md). Moved here from
// src/LocalSettings.PointName.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	// Not built: the Boo generator PointNameCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnPointNameCount, builds the point-at label); this copy uses GetLayerMask, defined nowhere
	public IEnumerator fnPointName ()
	{
		// Comparison text shows only when layer mask 0 returns an object named other than empty,
		// AudioListener or Background.
		if( GetLayerMask(0) )
		{
			if( GetLayerMask(0).transform.name != string.Empty )
			if( GetLayerMask(0).transform.name != "AudioListener" )
			if( GetLayerMask(0).transform.name != "Background" )
			iShowComparisonText = 1 + TheOffset ;
			else
			iShowComparisonText = 0 + TheOffset ;
			else
			iShowComparisonText = 0 + TheOffset ;
			else
			iShowComparisonText = 0 + TheOffset ;
		}
		else
		iShowComparisonText = 0 + TheOffset ;

		// A null rect is placed again the next time it opens.
		if( iShowComparisonText - TheOffset < 1 )
		windowComparisonTextRect = null ;

		yield return 0;
	}
}
