/*
 * Trims the chat buffer and rebuilds the chat text from it when iNewChat is 1.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	public void  fnNewChat ()
	{
		// Keep the chat buffer short
		if( iNewChat == 1 )
		{
			// Only one line is dropped per call, so a buffer that grows by several lines shrinks
			// back to eight over several calls.
			if( aChat.length > 7 )
			aChat.RemoveAt(0);	

			// Rebuilt from scratch each call; every line ends with a newline, including the last.
			sChatAll = string.Empty ;
			if( !( aChat.length < 1 ) ) 
			{
				foreach( string sLine in aChat )
				{
					// Never reset here, so it keeps counting across calls.
					++iCSCount;
					sChatAll = sChatAll + sLine + "\n" ;
				}
			}
		}
	}
}
