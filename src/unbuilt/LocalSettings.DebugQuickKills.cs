// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.DebugQuickKills.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	// Not built: the Boo generator DebugQuickKillsCoroutine (LocalSettings.GameCoroutines.cs) is the body (iFnDebugQuickKillsState, feeds aHudKillArray1/2); this copy uses aHudKillArray0, sQuickLine0, iQuickCount0, bAPTrust, playerColoring0(AP), sColor1R/G/B, sQuickColor(End), declared nowhere
	//DEBUGTESTFAKE
	public IEnumerator fnDebugQuickKills()
	{
		// The first fake line arrives after 1 to 3 seconds, since the random offset of -1 to 1 is
		// added to 2.
		yield return new WaitForSeconds(2.0f + UnityEngine.Random.Range(-1.0f, 1.0f));
		// The count and the list are reset before the loop, so each run starts with an empty kill
		// list.
		iQuickCount0 = 0;
		aHudKillArray0 = new UnityScript.Lang.Array() ;
		sQuickLine0 = " ";
		do 
		{
				sQuickLine0 = sQuickLine1 ;
				// The check ignores case, but the two replacements turn only the all-capital and
				// all-lowercase colon forms into the hyphen form.
				if( sQuickLine0.ToLower().Contains("[br:renegades]") )
				{
					sQuickLine0 = sQuickLine0.Replace("[BR:Renegades]", "[BR-Renegades]");
					sQuickLine0 = sQuickLine0.Replace("[br:renegades]", "[BR-Renegades]");
				}
				if( sQuickLine0.ToLower().Contains("[sr:renegades]") )
				{
					sQuickLine0 = sQuickLine0.Replace("[SR:Renegades]", "[SR-Renegades]");
					sQuickLine0 = sQuickLine0.Replace("[sr:renegades]", "[SR-Renegades]");

				}
		
		
				// The flag picks which coloring routine runs before the color tag is built from
				// sColor1R/G/B.
				switch( bAPTrust )
				{
			
				
					case true:
					playerColoring0AP() ;
					break;
				
					case false:
					playerColoring0() ;
					break;		
				}


			// ToHtmlStringRGB gives six hex digits without a '#', so Color(1,0,0) becomes "FF0000"
			// and the prefix reads <color="#FF0000">.
			sQuickColor = "<color=\"#"+ ColorUtility.ToHtmlStringRGB( new Color(sColor1R,sColor1G,sColor1B) ) +"\">";
			sQuickColorEnd = "<color=\"#FFFFFF\">";

			// Either article triggers the check, but only the "an" form is swapped for the colored
			// tag; the same holds for the five checks below.
			if( sQuickLine0.Contains("a flame") 
			|| sQuickLine0.Contains("an flame") ) 
			sQuickLine0 = sQuickLine0.Replace("an flame", "<color=\"#FF5511\">" + "[ignite]" +"</color>" ) ;

			if( sQuickLine0.Contains("a hadouken") 
			|| sQuickLine0.Contains("an hadouken") )
			sQuickLine0 = sQuickLine0.Replace("an hadouken", "<color=\"#FF8822\">" + "[energy]" +"</color>" ) ;

			if( sQuickLine0.Contains("a tracer") 
			|| sQuickLine0.Contains("an tracer") ) 
			sQuickLine0 = sQuickLine0.Replace("an tracer", "<color=\"#FFFF22\">" + "[bullet]" +"</color>" ) ;


			if( sQuickLine0.Contains("a nuclear") 
			|| sQuickLine0.Contains("an nuclear") ) 
			sQuickLine0 = sQuickLine0.Replace("an nuclear", "<color=\"#22FF00\">" + "[radiation]" +"</color>" ) ;

			if( sQuickLine0.Contains("a plasma") 
			|| sQuickLine0.Contains("an plasma") ) 
			sQuickLine0 = sQuickLine0.Replace("an plasma", "<color=\"#2255FF\">" + "[electrical]" +"</color>" ) ;

			if( sQuickLine0.Contains("a warp") 
			|| sQuickLine0.Contains("an warp") ) 
			sQuickLine0 = sQuickLine0.Replace("an warp", "<color=\"#FF22FF\">" + "[warp]" +"</color>" ) ;

			++iQuickCount0;

			// Each pass adds one line, wrapped in the chosen color and ending with a white color
			// tag.
			aHudKillArray0.Add( sQuickColor + sQuickLine0 + sQuickColorEnd ) ;

// The next line comes after a random wait of 2.7 to 5.5 seconds.
yield return new WaitForSeconds(UnityEngine.Random.Range(2.7f, 5.5f));

}
		while (iQuickCount0 != 0);
	}
}
