/*
 * Called by Update when the screen size changes. It clears every window rectangle field to null
 * and puts iBetaYPos 90 px below the screen's bottom edge.
 */
using UnityEngine;
using System.Security.Cryptography;

public partial class LocalSettings
{
	public void fnRestWindowPositions()
	{
		windowRect = null ;
		windowMainRect = null ;
		windowLoginRect = null ;
		windowPleaseWaitRect = null ;
		windowMSGRect = null ;
		windowServerListRect = null ;
		windowSpawnRect = null ;
		windowScoresRect = null ;
		windowChatRect = null ;
		windowTipsRect = null ;
		windowPointNameRect = null ;
		windowLoadingTextRect = null ;
		windowComparisonTextRect = null ;
		iBetaYPos = UnityEngine.Screen.height + 90;
	}
}
