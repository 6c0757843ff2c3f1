/*
 * Draws the most recent kill-feed lines in a right-aligned GUI area. It moves below the scoreboard
 * while scores are shown and picks a skin from the player's team. It lists up to the last four
 * entries of aHudKillArray1, hiding flame and hadouken kills unless custom skins are allowed,
 * enabled and bSFX is on.
 */
using UnityEngine;
using System; 
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	//QuickKillDisplayGui
	public void  fnQuickKillShow ()
	{
		iQuickWidth = 600 ;
		iQuickHeight = 35 ;
		iQuickOffset = 0 ;

		// With scores showing, the feed starts 228 px down so it clears the scoreboard.
		if( iShowScores - TheOffset >= 1 ) 
		iQuickOffset = 228 ;

		if( sPlayer1Team - TheOffset <= 1 )
		GUI.skin = SanctionedScoresSkin2 ;
		else
		GUI.skin = SanctionedScoresSkin3 ;

		// The area is 600 wide but starts 540 from the right edge, so its last 60 px lie off
		// screen. The height is 183.
		GUILayout.BeginArea( new Rect(UnityEngine.Screen.width - iQuickWidth+60,
		iQuickOffset -2,
		iQuickWidth, 
		200-17 )) ;

		iQuickCount1 = -1 ;
		if( !( aHudKillArray1.length < 1) ) 
		{
		foreach( string sLine in aHudKillArray1 ) 
		{
			++iQuickCount1;
			// Only the last four entries pass. With 10 entries, indices 6 to 9 are drawn.
			if( iQuickCount1 >= ( aHudKillArray1.length - 1 )-3 )
			{
				sQuickLine1 = sLine;
				bAllowQuickLine = true ;
				// The word filter applies when any one of the three custom-skin conditions fails.
				if( !bCustomSkinsAllowed || iCustomSkins <= 0 || !bSFX )
				if( sQuickLine1.Contains("a hadouken") 
				|| sQuickLine1.Contains("a flame") 
				|| sQuickLine1.Contains("an hadouken") 
				|| sQuickLine1.Contains("an flame") 
				|| sQuickLine1.Contains("[flame") 
				|| sQuickLine1.Contains("[hadouken") )
				bAllowQuickLine = false ;

				if( bAllowQuickLine )
				{
					// The flexible space pushes each label to the right edge of the area.
					GUILayout.BeginHorizontal() ;
					GUILayout.FlexibleSpace();
					GUILayout.Label(sQuickLine1, GUILayout.ExpandWidth(false));
					GUILayout.EndHorizontal();
				}
			}
		}
		}
		GUILayout.EndArea();
	}
}
