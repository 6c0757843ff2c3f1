/*
 * Applies a fixed low-quality profile for dedicated mode. It pins quality and grass, turns country
 * display and forced nationality off for a few player names, then applies the settings.
 */
using UnityEngine;
using System; 
using System.Security.Cryptography;

public partial class LocalSettings
{
	public void  fnDedicatedQuality ()
	{
		// The flag is raised before the "quality" action runs, the same order Update uses when it
		// re-applies quality.
		bDontChangeQuality = true;
		iQuality = 1;
		fnButtonAction("quality") ;
		iGrass = 2 ;

		// Only names containing one of these five four-digit tags have country display and forced
		// nationality switched off.
		if( sPlayer1Name.ToLower().Contains("0001") || 
		    sPlayer1Name.ToLower().Contains("0002") || 
		    sPlayer1Name.ToLower().Contains("0003") || 
		    sPlayer1Name.ToLower().Contains("0004") || 
		    sPlayer1Name.ToLower().Contains("0005") )
		{
			iShowCountry = 0 ;
			iForceNat = 0 ;
		}
		// Runs last, so the values set above are all in place when the settings are applied.
		fnApplySettings() ;
	}
}
