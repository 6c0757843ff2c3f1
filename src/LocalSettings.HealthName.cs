/*
 * Maps a health value to the label shown for it, removing TheOffset before testing the ranges.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	public string fnGetHealthName( float iTHealth )
	{
		// Health is stored with TheOffset added, so it is subtracted before any threshold is
		// checked.
		iFGHTempHealth = iTHealth - TheOffset ;
		if( iFGHTempHealth >= 777 ) // Spawn Immunity Conditional
		return("spawn immunity") ;
		else
		if( iFGHTempHealth >= 99 )
		return("perfect health") ;
		else
		if( iFGHTempHealth <= 30 ) 
		return("almost dead") ;
		else
		if( iFGHTempHealth <= 60 ) 
		return("low health") ;
		else
		if( iFGHTempHealth <= 90 )
		return("good health") ;
		else
		return("good health") ;
	}
}
