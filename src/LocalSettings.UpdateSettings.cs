/*
 * Reads a pipe-separated settings string held in TheSettings and copies each field into the
 * class's input, graphics, server and player-stat fields, each one checked against the values it
 * accepts. Fields are read by fixed position, and later groups are read only when the field count
 * is large enough, so shorter strings still load their leading fields. A "zzz" marker must appear
 * somewhere in the string, and in the later fields it also shows where a shorter packet ends. If
 * the string is missing or malformed, fnAutoDetectQuality runs instead. Either way, the escape key
 * is checked last.
 */
using UnityEngine;
using System;

public partial class LocalSettings : MonoBehaviour
{
	public void fnUpdateSettings()
	{
		// InitialFPS is captured only once: any later call finds it non-zero and leaves it as it
		// is.
		if (InitialFPS == 0)
		{
			UnityEngine.Debug.Log("Initial FPS: " + iFPS);
			InitialFPS = iFPS;
		}
		
		if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("server settings: " + TheSettings);
		
		// The string is parsed only if it is not null, not "nil" or "null", and contains both the
		// "|" separator and the "zzz" marker. The else branch for this test is the only path to
		// fnAutoDetectQuality.
		if ((TheSettings != "nil") && (TheSettings != "null") && (TheSettings != null) && (TheSettings.Contains("|")) && (TheSettings.Contains("zzz")))
		{
			// Splitting on the '|' character gives one chunk per field, so "5|0|w|..." puts "5" in
			// aSet[0].
			aSet = TheSettings.Split("|"[0]);
			
			iTotCount = 0;
			
			foreach (string sChunk in aSet) 
			{	iTotCount++; } 
		
			// If the string is well formed but has fewer than 35 chunks, nothing is loaded and
			// auto-detection is also skipped, because the else belongs to the outer test.
			if (iTotCount >= 35)
			{
				if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("server settings: STARTING, iTotCount: " + iTotCount);
				
				// The default is set before the comparison chain, so any text other than "1" to
				// "20" leaves sensitivity at 7. For example, "25" gives 7.
				iMouseSensitivity = 7;
				if (aSet[0] == "1") iMouseSensitivity = 1;
				else if (aSet[0] == "2") iMouseSensitivity = 2;
				else if (aSet[0] == "3") iMouseSensitivity = 3;
				else if (aSet[0] == "4") iMouseSensitivity = 4;
				else if (aSet[0] == "5") iMouseSensitivity = 5;
				else if (aSet[0] == "6") iMouseSensitivity = 6;
				else if (aSet[0] == "7") iMouseSensitivity = 7;
				else if (aSet[0] == "8") iMouseSensitivity = 8;
				else if (aSet[0] == "9") iMouseSensitivity = 9;
				else if (aSet[0] == "10") iMouseSensitivity = 10;
				else if (aSet[0] == "11") iMouseSensitivity = 11;
				else if (aSet[0] == "12") iMouseSensitivity = 12;
				else if (aSet[0] == "13") iMouseSensitivity = 13;
				else if (aSet[0] == "14") iMouseSensitivity = 14;
				else if (aSet[0] == "15") iMouseSensitivity = 15;
				else if (aSet[0] == "16") iMouseSensitivity = 16;
				else if (aSet[0] == "17") iMouseSensitivity = 17;
				else if (aSet[0] == "18") iMouseSensitivity = 18;
				else if (aSet[0] == "19") iMouseSensitivity = 19;
				else if (aSet[0] == "20") iMouseSensitivity = 20;
				
				// A value other than "0" or "1" leaves iMouseInvert unchanged from before the
				// call.
				if (aSet[1] == "0") iMouseInvert = 0;
				else if (aSet[1] == "1") iMouseInvert = 1;
			
				KeyForward = fnKeyName(aSet[2]);
				KeyBack = fnKeyName(aSet[3]);
				KeyRight = fnKeyName(aSet[4]);
				KeyLeft = fnKeyName(aSet[5]);
			
				// The value "9" also sets arrow keys on and clears both server vote counters. Any
				// unknown value turns arrow keys on.
				if (aSet[6] == "1") UseArrowKeys = 1;
				else if (aSet[6] == "0") UseArrowKeys = 0;
				
				else if (aSet[6] == "9")
				{
					UseArrowKeys = 1;
					iServerGoodVote = 0;
					iServerBadVote = 0;
				}
				
				else UseArrowKeys = 1;
				
				ArrowUp = fnKeyName(aSet[7]);
				ArrowDown = fnKeyName(aSet[8]);
				ArrowLeft = fnKeyName(aSet[9]);
				ArrowRight = fnKeyName(aSet[10]);
				KeyFire1 = fnKeyName(aSet[11]);
				KeyReload = fnKeyName(aSet[12]);
				KeyAction = fnKeyName(aSet[13]);
				
				// Unlike most fields below, an unrecognised value here has no fallback, so
				// iCurrentResolution keeps its previous value.
				if (aSet[14] == "0") iCurrentResolution = 0;
				else if (aSet[14] == "1") iCurrentResolution = 1;
				else if (aSet[14] == "2") iCurrentResolution = 2;
				else if (aSet[14] == "3") iCurrentResolution = 3;
				else if (aSet[14] == "4") iCurrentResolution = 4;
				else if (aSet[14] == "5") iCurrentResolution = 5;
				else if (aSet[14] == "6") iCurrentResolution = 6;
				else if (aSet[14] == "7") iCurrentResolution = 7;
				else if (aSet[14] == "8") iCurrentResolution = 8;
				else if (aSet[14] == "9") iCurrentResolution = 9;
				else if (aSet[14] == "10") iCurrentResolution = 10;
				else if (aSet[14] == "11") iCurrentResolution = 11;
				else if (aSet[14] == "12") iCurrentResolution = 12;
				else if (aSet[14] == "13") iCurrentResolution = 13;
				else if (aSet[14] == "14") iCurrentResolution = 14;
				else if (aSet[14] == "15") iCurrentResolution = 15;
				else if (aSet[14] == "16") iCurrentResolution = 16;
				else if (aSet[14] == "17") iCurrentResolution = 17;
				else if (aSet[14] == "18") iCurrentResolution = 18;
				else if (aSet[14] == "19") iCurrentResolution = 19;
				else if (aSet[14] == "20") iCurrentResolution = 20;

				// The index is range-checked before it is used in resolutions. A value above
				// iCurrentResolutionMax, or a previous negative value, sets it to -1 instead of
				// indexing the array.
				if ((iCurrentResolution >= 0) && (iCurrentResolution <= iCurrentResolutionMax))
				{
					sTempWidth = resolutions[iCurrentResolution].width.ToString();
				
					sTempHeight = resolutions[iCurrentResolution].height.ToString();

					if ((sTempWidth == aSet[15]) && (sTempHeight == aSet[16]) && (aSet[17] == "1"))
					{
					}
				}
				
				else iCurrentResolution = -1;
				
				// From here on, each quality field that has an unrecognised value falls back to a
				// fixed default, and that default differs from field to field.
				if (aSet[18] == "0") iExtraEffects = 0;
				else if (aSet[18] == "1") iExtraEffects = 1;
				else if (aSet[18] == "2") iExtraEffects = 2;
				else if (aSet[18] == "3") iExtraEffects = 3;
				else iExtraEffects = 0;
				
				if (aSet[19] == "0") iLighting = 0;
				else if (aSet[19] == "1") iLighting = 1;
				else if (aSet[19] == "2") iLighting = 2;
				else if (aSet[19] == "3") iLighting = 3;
				else if (aSet[19] == "4") iLighting = 4;
				else if (aSet[19] == "5") iLighting = 5;
				else iLighting = 0;
				
				if (aSet[20] == "0") iWaterQuality = 0;
				else if (aSet[20] == "1") iWaterQuality = 1;
				else if (aSet[20] == "2") iWaterQuality = 2;
				else if (aSet[20] == "3") iWaterQuality = 3;
				else if (aSet[20] == "4") iWaterQuality = 4;
				else if (aSet[20] == "5") iWaterQuality = 5;
				else iWaterQuality = 0;
				
				if (aSet[21] == "0") iGrass = 0;
				else if (aSet[21] == "1") iGrass = 1;
				else if (aSet[21] == "2") iGrass = 2;
				else if (aSet[21] == "3") iGrass = 3;
				else if (aSet[21] == "4") iGrass = 4;
				else iGrass = 0;
				
				if (aSet[22] == "0") iSky = 0;
				else if (aSet[22] == "1") iSky = 1;
				else if (aSet[22] == "2") iSky = 2;
				else if (aSet[22] == "3") iSky = 3;
				else iSky = 0;
				
				if (aSet[23] == "0") iTextureTempQuality = 0;
				else if (aSet[23] == "1") iTextureTempQuality = 1;
				else if (aSet[23] == "2") iTextureTempQuality = 2;
				else if (aSet[23] == "3") iTextureTempQuality = 3;
				else iTextureTempQuality = 2;
				
				if (aSet[24] == "0") iRadar = 0;
				else if (aSet[24] == "1") iRadar = 1;
				else if (aSet[24] == "2") iRadar = 2;
				else if (aSet[24] == "3") iRadar = 3;
				else iRadar = 1;
				
				if (aSet[25] == "0") iCrosshair = 0;
				else if (aSet[25] == "1") iCrosshair = 1;
				else if (aSet[25] == "2") iCrosshair = 2;
				else if (aSet[25] == "3") iCrosshair = 3;
				else iCrosshair = 1;
				
				if (aSet[26] == "0") iUnrated = 0;
				else if (aSet[26] == "1") iUnrated = 1;
				else if (aSet[26] == "2") iUnrated = 2;
				else if (aSet[26] == "3") iUnrated = 3;
				else iUnrated = 0;
				
				// Whatever field 26 holds, iUnrated always ends at 1.
				iUnrated = 1;
				
				// Only 2–17, 32 and 33 are accepted. Any other value gives 10, so "18" becomes 10,
				// and the result is then capped by iMaxPlayersMax.
				if (aSet[27] == "2") iMaxPlayers = 2;
				else if (aSet[27] == "3") iMaxPlayers = 3;
				else if (aSet[27] == "4") iMaxPlayers = 4;
				else if (aSet[27] == "5") iMaxPlayers = 5;
				else if (aSet[27] == "6") iMaxPlayers = 6;
				else if (aSet[27] == "7") iMaxPlayers = 7;
				else if (aSet[27] == "8") iMaxPlayers = 8;
				else if (aSet[27] == "9") iMaxPlayers = 9;
				else if (aSet[27] == "10") iMaxPlayers = 10;
				else if (aSet[27] == "11") iMaxPlayers = 11;
				else if (aSet[27] == "12") iMaxPlayers = 12;
				else if (aSet[27] == "13") iMaxPlayers = 13;
				else if (aSet[27] == "14") iMaxPlayers = 14;
				else if (aSet[27] == "15") iMaxPlayers = 15;
				else if (aSet[27] == "16") iMaxPlayers = 16;
				else if (aSet[27] == "17") iMaxPlayers = 17;
				else if (aSet[27] == "32") iMaxPlayers = 32;
				else if (aSet[27] == "33") iMaxPlayers = 33;
				else iMaxPlayers = 10;
				
				if (iMaxPlayers > iMaxPlayersMax)
				{
					iMaxPlayers = iMaxPlayersMax;
				}
				
				// Only these four ports are accepted; anything else falls back to 25000.
				if (aSet[28] == "25000") serverPort = 25000;
				else if (aSet[28] == "27015") serverPort = 27015;
				else if (aSet[28] == "80") serverPort = 80;
				else if (aSet[28] == "1626") serverPort = 1626;
				else serverPort = 25000;
				
				if (aSet[29] == "0") iTrees = 0;
				else if (aSet[29] == "1") iTrees = 1;
				else if (aSet[29] == "2") iTrees = 2;
				else if (aSet[29] == "3") iTrees = 3;
				else iTrees = 2;
				
				iTrees = 2; //disable trees for now
				
				if (aSet[30] == "0") iObjects = 0;
				else if (aSet[30] == "1") iObjects = 1;
				else if (aSet[30] == "2") iObjects = 2;
				else if (aSet[30] == "3") iObjects = 3;
				else iObjects = 2;
				
				iObjects = 2; //disable some objects for now
				
				//now store the settings that were added to the variable later
				if (iTotCount >= 35)
				{
					KeyScores = fnKeyName(aSet[31]);
					KeyChat = fnKeyName(aSet[32]);
					KeyTeamChat = fnKeyName(aSet[33]);
					KeyEscape = fnKeyName(aSet[34]);
				}
				
				//0 forced nat, off, reg, reg2, client pc, client versions
				if (iTotCount >= 37)
				if (aSet[35] == "0") iForceNat = 0;
				else if (aSet[35] == "1") iForceNat = 1;
				else if (aSet[35] == "2") iForceNat = 2;
				else if (aSet[35] == "3") iForceNat = 3;
				else iForceNat = 1;

				//2 new server settings
				if (iTotCount >= 39)
				{
					if (aSet[36] == "0") iTerrain = 0;
					else if (aSet[36] == "1") iTerrain = 1;
					else if (aSet[36] == "2") iTerrain = 2;
					else if (aSet[36] == "3") iTerrain = 3;
					else iTerrain = 0;
					
					if (aSet[37] == "0") iTips = 0;
					else if (aSet[37] == "1") iTips = 1;
					else if (aSet[37] == "2") iTips = 2;
					else if (aSet[37] == "3") iTips = 3;
					else iTips = 1;
				}
				
				//optimization options
				if (iTotCount >= 42)
				{
					if (aSet[38] == "0") iParticles = 0;
					else if (aSet[38] == "1") iParticles = 1;
					else if (aSet[38] == "2") iParticles = 2;
					else if (aSet[38] == "3") iParticles = 3;
					else iParticles = 2;
					
					if (aSet[39] == "0") iViewDistance = 0;
					else if (aSet[39] == "1") iViewDistance = 1;
					else if (aSet[39] == "2") iViewDistance = 2;
					else if (aSet[39] == "3") iViewDistance = 3;
					else iViewDistance = 1;
					
					if (aSet[40] == "0") iPhysics = 0;
					else if (aSet[40] == "1") iPhysics = 1;
					else if (aSet[40] == "2") iPhysics = 2;
					else if (aSet[40] == "3") iPhysics = 3;
					else iPhysics = 1;
					
					// The value parsed for iPhysics is overwritten, so it always ends at 1 once
					// this group is read.
					iPhysics = 1;
				}
				
				//new server settings for other stuff
				if (iTotCount >= 43)
				if (aSet[41] == "0") iCameraMotion = 0;
				else if (aSet[41] == "1") iCameraMotion = 1;
				else if (aSet[41] == "2") iCameraMotion = 2;
				else if (aSet[41] == "3") iCameraMotion = 3;
				else iCameraMotion = 1;
				
				if (iTotCount >= 45)
				{
					KeyFullscreen = fnKeyName(aSet[42]);
					
					if (aSet[43] == "0") iWeaponQuality = 0;
					else if (aSet[43] == "1") iWeaponQuality = 1;
					else if (aSet[43] == "2") iWeaponQuality = 2;
					else if (aSet[43] == "3") iWeaponQuality = 3;
					else iWeaponQuality = 1;
					
					if (iWeaponQuality > iWeaponQualityMax)
					{
						iWeaponQuality = iWeaponQualityMax; //high end is max weapon quality until something else comes up
					}
				}
				
				if (iTotCount >= 47)
				{
					KeyZoom = fnKeyName(aSet[44]);
					KeyRPG = fnKeyName(aSet[45]);
	
					// The RPG key is moved off the reload key when they clash. With both set to
					// "r", KeyRPG becomes "e"; with both "e", it becomes "r"; otherwise it becomes
					// "g".
					if (KeyReload == KeyRPG)
					{ 
						if (KeyReload == "r") KeyRPG = "e"; 
						else if (KeyReload == "e") KeyRPG = "r"; 
						else KeyRPG = "g";
					}
				}
				
				if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("KeyRPG: " + KeyRPG);
				
				if (iTotCount >= 54)
				{
					// int.Parse throws on non-numeric text. The exception would leave the method
					// here, so earlier fields stay assigned and every later step, including the
					// escape-key check, is skipped. Each parsed value has TheShortOffset added
					// before it is stored.
					sPlayer1Merit = int.Parse(aSet[46]) + TheShortOffset;
					sPlayer1Captures = int.Parse(aSet[47]) + TheShortOffset;
					sPlayer1RPGBullets = int.Parse(aSet[48]) + TheShortOffset;
					TheOldDate = int.Parse(aSet[49]) + TheShortOffset;

					bLoadedOldDate = true;
					
					if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("P1Merit: " + (sPlayer1Merit - TheOffset) + " P1Captures: " + (sPlayer1Captures - TheOffset) + " P1RPGBullets: " + (sPlayer1RPGBullets - TheOffset) + " TheOldDate: " + TheOldDate);
					
					if (aSet[50] == "0") iQuality = 0;
					else if (aSet[50] == "1") iQuality = 1;
					else if (aSet[50] == "2") iQuality = 2;
					else if (aSet[50] == "3") iQuality = 3;
					else if (aSet[50] == "4") iQuality = 4;
					else if (aSet[50] == "5") iQuality = 5;
					else if (aSet[50] == "6") iQuality = 6;
					else if (aSet[50] == "7") iQuality = 7;
					else if (aSet[50] == "8") iQuality = 8;
					else if (aSet[50] == "9") iQuality = 9;
					else iQuality = 0;
					
					// This runs after iQuality is assigned, so it sees the new level.
					fnParticleQualityUpdate();
					
					if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("iQuality: " + iQuality);
					
					// These two fields have no fallback, so an unrecognised value keeps the
					// previous setting.
					if (aSet[51] == "0") iLastCallMusic = 0;
					else if (aSet[51] == "1") iLastCallMusic = 1;
					else if (aSet[51] == "2") iLastCallMusic = 2;
					else if (aSet[51] == "3") iLastCallMusic = 3;
					
					if (aSet[52] == "0") iShowCountry = 0;
					else if (aSet[52] == "1") iShowCountry = 1;
					else if (aSet[52] == "2") iShowCountry = 2;
					else if (aSet[52] == "3") iShowCountry = 3;
					
					TheAchievements = (string)aSet[53];
					
					if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("TheAchievements: " + TheAchievements);
				}
				
				if (iTotCount >= 56)
				{
					iMaxPlayersAllowed = int.Parse(aSet[54]) + TheShortOffset;
					
					// PlayerPrefs.GetInt returns 0 for a missing key, so the range test below
					// fails and the stored value is ignored.
					iServerMaxPlayersAllowed = PlayerPrefs.GetInt("servermaxplayersallowed");
					
					// A locally stored cap of 6 to 10 raises both the allowed count and
					// iMaxPlayers when it is above the count sent in the string.
					if ((iServerMaxPlayersAllowed >= 6) && (iServerMaxPlayersAllowed <= 10) && ((iMaxPlayersAllowed - TheOffset) < iServerMaxPlayersAllowed))
					{
						iMaxPlayersAllowed = iServerMaxPlayersAllowed + TheOffset;
						iMaxPlayers = iServerMaxPlayersAllowed;
					}
					
					if (bForceMaxPlayers)
					{
						// bForceMaxPlayers overrides the value just set above and forces the
						// allowed count to 10.
						iMaxPlayersAllowed = 10 + TheOffset;
					}
					
					sPlayer1Char = int.Parse(aSet[55]) + TheShortOffset;
				}
				
				// This is reset on each call, then set to true if "zzz" appears where one of the
				// later fields is expected, which stops the fields after it from being read.
				bOldSettingsPacket = false;
				
				if (iTotCount >= 57)
				if (aSet[56] != "zzz") iBuildings = int.Parse(aSet[56]); else bOldSettingsPacket = true;
				
				if (iTotCount >= 58 && !bOldSettingsPacket)
				if (aSet[57] != "zzz") iCustomSkins = int.Parse(aSet[57]); else bOldSettingsPacket = true;
				
				if (iTotCount >= 65 && !bOldSettingsPacket)
				{
					// Fields 58 and 63 are both checked for the marker, so the five values between
					// them are parsed only as a complete group.
					if (aSet[58] != "zzz" && aSet[63] != "zzz")
					{
						KeyHud = fnKeyName(aSet[58]);
						iTempCRCVar1 = int.Parse(aSet[59]) + TheShortOffset;
						iTempCRCVar2 = int.Parse(aSet[60]) + TheShortOffset;
						iTempCRCVar3 = int.Parse(aSet[61]) + TheShortOffset;
						iTempCRCVar4 = int.Parse(aSet[62]) + TheShortOffset;
						iTempCRCVar5 = int.Parse(aSet[63]) + TheShortOffset;
					}
					
					else bOldSettingsPacket = true;
				}
				

				// The allowed count is compared with the offset removed. It is raised to at least
				// iMaxPlayers and then clamped to 4–10. For example, an allowed count of 3 with
				// iMaxPlayers 2 becomes 4 plus TheOffset.
				if ((iMaxPlayersAllowed - TheOffset) < iMaxPlayers) iMaxPlayersAllowed = iMaxPlayers + TheOffset;
				
				if ((iMaxPlayersAllowed - TheOffset) < 4) iMaxPlayersAllowed = 4 + TheOffset;
				// The upper clamp runs last, so an iMaxPlayers above 10 still leaves the allowed
				// count at 10.
				if ((iMaxPlayersAllowed - TheOffset) > 10) iMaxPlayersAllowed = 10 + TheOffset;
				
				// Quality level 6 forces water quality up to at least 4.
				if (iQuality == 6 && iWaterQuality < 4) iWaterQuality = 4;
				
				// These copies are taken after every adjustment above, so they hold the final
				// loaded values.
				iWaterQualityLast = iWaterQuality;
				iTerrainQualityLast = iTerrain;
				
				iForceQualitySettingsAgain = 0.001f;
				
				// Achievements are loaded only after TheAchievements may have been set from field
				// 53.
				fnLoadAchievements();
				
				// This flag is set only when the whole parse completes; an exception thrown
				// earlier leaves it unchanged.
				bLoadedSettings = true;
				
				fnShowMeritDebug();
				
				if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("server settings: ENDED (all is good)");
			} //total settings
		} //check empty

		
		else
		{
			fnAutoDetectQuality();
		}
		
		// The flag is set before the detection call, so the escape key is replaced unless
		// fnDetectEscapeFailure sets it back to false. This check runs whether or not settings
		// were loaded.
		bEscapeFailure = true;
		
		fnDetectEscapeFailure();
		
		if (bEscapeFailure)
		{
			if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("bEscapeFailure: " + bEscapeFailure + " (the key has been changed)");
			// The replacement key is passed through fnKeyName, the same way as every key read from
			// the string.
			KeyEscape = fnKeyName("=");
		}
		
		else
		{
			if (Application.isEditor || bDevVersion) UnityEngine.Debug.Log("bEscapeFailure: " + bEscapeFailure);
		}
	}
}
