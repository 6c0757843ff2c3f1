/*
 * On web player builds it opens a dedicated page in the browser; on other platforms it
 * disconnects.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public partial class LocalSettings
{
	public void  fnResetDedicated ()
	{
		if( Application.platform == RuntimePlatform.WindowsWebPlayer 
		    || Application.platform == RuntimePlatform.OSXWebPlayer )
		{
			// Seven digits, each from Range(0, 9), which for ints excludes 9, so each is 0 to 8.
			// The result is appended as a query string so each opened address differs.
			sRandom = UnityEngine.Random.Range(0, 9).ToString()+ UnityEngine.Random.Range(0, 9).ToString()+ UnityEngine.Random.Range(0, 9).ToString()+ UnityEngine.Random.Range(0, 9).ToString()+ UnityEngine.Random.Range(0, 9).ToString()+ UnityEngine.Random.Range(0, 9).ToString()+ UnityEngine.Random.Range(0, 9).ToString();

			// The host is chosen by bSFX.
			if( bSFX )
			{
				sDedicatedURL = "http://dedicated.alpha.example/index.html?"+ sRandom ;
			}
			else
			{
				sDedicatedURL = "http://dedicated.beta.example/index.html?"+ sRandom ;
			}
			Application.OpenURL( sDedicatedURL) ;
		}
		else
		fnButtonAction("disconnect") ;
	}
}
