/*
 * Handles a player's spawning, periodic healing, incoming-damage bookkeeping and death over the
 * legacy networkView RPCs. fnSpawn reads the loadout from LocalSettingsScript, picks a checkpoint
 * by team and spawn index, and sends RPCSpawn, which resets health, position and counters on every
 * peer. fnRegen runs each tick but does its main work only when iRegenStateCounter reaches 1; it
 * advances the since-hit, since-fire and since-spawn counters and heals. Hits arrive as a run of
 * DamageBy* calls, gated by bSameName (set by DamageByUniqueName) and bSameTeam (set by
 * DamageByTeam), then ApplyOwnerDamage sends RPCDamage, which on the owner calls ApplyDamage and
 * may send RPCKill. Most counters are stored with TheOffset or TheOffset2 added, and that offset
 * is subtracted before comparing.
 */
using System.Collections;
using UnityEngine;

public partial class sFPSWalker : MonoBehaviour
{
public void fnSpawn() {
	// These two calls run before anything below reads ServerSettingsScript or LocalSettingsScript.
	FindServerSettings();
	SetLocalScript();

	iZoomState = TheOffset;
	ifnZoomState = TheOffset;
	ifnTauntState = 0;

	LocalSettingsScript.bRemoveTip = true;
	// Zero is written as 0 + TheOffset, matching the offset storage of the other state values.
	LocalSettingsScript.iShowSpawn = 0 + TheOffset;
	LocalSettingsScript.iAccept = 0 + TheOffset;
	
	sPlayer1Team = LocalSettingsScript.sPlayer1Team;
	sPlayer1Weapon = LocalSettingsScript.sPlayer1Weapon;
	sPlayer1RPG = LocalSettingsScript.sPlayer1RPG;
	sPlayer1Scope = LocalSettingsScript.sPlayer1Scope;
	sPlayer1Char = LocalSettingsScript.sPlayer1Char;
	
	// Each checkpoint object that exists gets GenerateSpawn; DontRequireReceiver means a
	// checkpoint with no handler raises no error.
	if(ServerSettingsScript.iCheck1Object)
		ServerSettingsScript.iCheck1Object.SendMessage("GenerateSpawn",SendMessageOptions.DontRequireReceiver);
	if(ServerSettingsScript.iCheck2Object)
		ServerSettingsScript.iCheck2Object.SendMessage("GenerateSpawn",SendMessageOptions.DontRequireReceiver);
	if(ServerSettingsScript.iCheck3Object)
		ServerSettingsScript.iCheck3Object.SendMessage("GenerateSpawn",SendMessageOptions.DontRequireReceiver);
	if(ServerSettingsScript.iCheck4Object)
		ServerSettingsScript.iCheck4Object.SendMessage("GenerateSpawn",SendMessageOptions.DontRequireReceiver);
	if(ServerSettingsScript.iCheck5Object)
		ServerSettingsScript.iCheck5Object.SendMessage("GenerateSpawn",SendMessageOptions.DontRequireReceiver);
	if(ServerSettingsScript.iCheck6Object)
		ServerSettingsScript.iCheck6Object.SendMessage("GenerateSpawn",SendMessageOptions.DontRequireReceiver);
	
	
	// Team 1 reads Team1Spawn and team 2 reads Team2Spawn; any other team value leaves
	// iTempSpawnPoint as it was from before.
	iTempTeamSpawn = sPlayer1Team - TheOffset;

	if ( iTempTeamSpawn == 1 )
		iTempSpawnPoint = ServerSettingsScript.Team1Spawn; //get the spawn point
	else
	if ( iTempTeamSpawn == 2 )
		iTempSpawnPoint = ServerSettingsScript.Team2Spawn; //get the spawn point
	
	// Cleared so that a spawn index outside 1 to 6 leaves it null and no RPCSpawn is sent.
	SpawnTransform = null;
	// Removes the offset only when the value is above it, e.g. TheOffset 100 and Team1Spawn 103
	// give point 3; a value at or below TheOffset is kept and then must be above 0.
	if(iTempSpawnPoint > TheOffset)
		iTempSpawnPoint = iTempSpawnPoint - TheOffset;

	if ( iTempSpawnPoint > 0 )
	{
		// Both branches spawn at checkpoint N, but team 1 and below look toward checkpoint N-1
		// (points 1 and 2 both use checkpoint 1), while other teams look toward N+1 (point 6 uses
		// 6). Point 3 gives look-at iCheck2Transform2 for team 1 and iCheck4Transform2 otherwise.
		if ( (sPlayer1Team - TheOffset) <= 1 )
		{
			if (iTempSpawnPoint == 1)
			{
				SpawnTransform = ServerSettingsScript.iCheck1Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck1Transform2;	//default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 2)
			{
				SpawnTransform = ServerSettingsScript.iCheck2Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck1Transform2; //default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 3)
			{
				SpawnTransform = ServerSettingsScript.iCheck3Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck2Transform2; //default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 4)
			{
				SpawnTransform = ServerSettingsScript.iCheck4Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck3Transform2;	//default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 5)
			{
				SpawnTransform = ServerSettingsScript.iCheck5Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck4Transform2;	//default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 6)
			{
				SpawnTransform = ServerSettingsScript.iCheck6Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck5Transform2; //default spawn camera view, and spawn forward
			}
		}
		else
		{
		
			if (iTempSpawnPoint == 1)
			{
				SpawnTransform = ServerSettingsScript.iCheck1Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck2Transform2;	//default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 2)
			{
				SpawnTransform = ServerSettingsScript.iCheck2Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck3Transform2; //default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 3)
			{
				SpawnTransform = ServerSettingsScript.iCheck3Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck4Transform2;	//default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 4)
			{
				SpawnTransform = ServerSettingsScript.iCheck4Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck5Transform2; //default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 5)
			{
				SpawnTransform = ServerSettingsScript.iCheck5Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck6Transform2; //default spawn camera view, and spawn forward
			}
			if (iTempSpawnPoint == 6)
			{
				SpawnTransform = ServerSettingsScript.iCheck6Transform3; //default spawn point
				SpawnTransformLookAt = ServerSettingsScript.iCheck6Transform2; 	//default spawn camera view, and spawn forward
			}
		}

		
		if (SpawnTransform != null)
		{
			TempOriginalRotation = transform.localRotation;
			SpawnTransformPosition = SpawnTransform.position;

			if(CameraNode1)
				CameraNode1.transform.localEulerAngles = new Vector3(0,0,0);

			LocalSettingsScript.ChangeShowGUI = 0;
			// Sends SpawnTransformRotation as it currently stands; this method does not assign it.
			networkView.RPC( "RPCSpawn", RPCMode.All, SpawnTransformPosition, SpawnTransformRotation );
		}
		
		// Runs whenever the spawn point is above 0, even if no transform matched.
		fnSendActualThePlayerInfo();
	}
}

public void fnRegen() {
	// During the spawn-immunity window every call adds 100 health, clamped to the maximum.
	if (iSinceSpawn - TheOffset <= iSpawnImmunity - TheOffset)
	{
		sPlayer1Health +=100;
		bSpawnImmunity =true;
		if ( sPlayer1Health > sPlayer1HealthMax )
			sPlayer1Health = sPlayer1HealthMax;
	}
	else
	{
		bSpawnImmunity =false;
	}
	
	// In last call, when the favoured team is this player's or has no offset value (0 after
	// subtraction), OnFire is set to five above TheOffset, which the per-tick countdown below uses
	// up in five ticks.
	if ( ServerSettingsScript && ServerSettingsScript.iInLastCall - TheOffset == 1 )
		if ( ServerSettingsScript.iLastCallTeamFavor == sPlayer1Team || ServerSettingsScript.iLastCallTeamFavor - TheOffset == 0 )
		{
			sPlayer1OnFire = TheOffset + 5;
			bRealOnFire = false;
			// Logs only once in the editor, guarded by bDebugOnFireTrigger.
			if ( Application.isEditor && !bDebugOnFireTrigger )
			{
				UnityEngine.Debug.Log("*****  OnFire triggered via: LAST CALL");
				bDebugOnFireTrigger = true;
			}
		}
	
	if ( iRegenStateCounter >= 1 )
	{
		// Reset to just above zero, so this body runs again only once the counter is back at 1 or
		// more.
		iRegenStateCounter = 0.0001f;
		iRegenState = 1;
	
		// Each counter is raised to TheOffset first, so it counts ticks up from the offset base.
		if( iSinceHit < TheOffset )
			iSinceHit = TheOffset;
		if( iSinceFire < TheOffset )
			iSinceFire = TheOffset;
		if( iSinceSpawn < TheOffset )
			iSinceSpawn = TheOffset;
		
		iSinceHit ++;
		iSinceFire ++;
		iSinceSpawn ++;
		
		sPlayer1OnFire --;
		
		if ( sPlayer1OnFire < TheOffset )
			sPlayer1OnFire = TheOffset;
			
		// The kill counter decays by 0.1 per tick, with a floor just above TheOffset2.
		sPlayer1KillCounter = sPlayer1KillCounter - 0.1f;
		if ( sPlayer1KillCounter < TheOffset2 + 0.0001f ) sPlayer1KillCounter = TheOffset2 + 0.0001f;

		if ( LocalSettingsScript)
		{
			LocalSettingsScript.sPlayer1OnFire = sPlayer1OnFire;
			
			if ( LocalSettingsScript.iSinceKill < TheOffset )
				LocalSettingsScript.iSinceKill = TheOffset;
			LocalSettingsScript.iSinceKill += 1;
		}
		
		iSameTeamCount --;
		if ( iSameTeamCount < TheOffset )
			iSameTeamCount = TheOffset;
	
		// Healing waits about 5 ticks after the last hit, or about 2.5 ticks while on fire.
		if ( sPlayer1Health - TheOffset2 < sPlayer1HealthMax )
		{
			iRegenWait = 5.00431f;
			if ( sPlayer1OnFire > TheOffset ) iRegenWait = 2.50431f;
	
			if ( (iSinceHit - TheOffset) >= iRegenWait )
			{
				if ( iSinceSpawn - TheOffset <= iSpawnImmunity - TheOffset )
				{
					sPlayer1Health +=100;
				}
				else
				{ 
					// On fire, the check runs twice, so up to 20 per tick; the second check sees
					// the health after the first gain. Example: health 35 above TheOffset2 with a
					// recent fire gains 10 to 45, then the second check fails.
					if ( sPlayer1OnFire > TheOffset )
					{
						if ( (iSinceFire - TheOffset >= iRegenWait) ||  ( sPlayer1Health - TheOffset2 <= 40 ) ) 
							sPlayer1Health += 10;
							
						if ( (iSinceFire - TheOffset >= iRegenWait) ||  ( sPlayer1Health - TheOffset2 <= 40 ) ) 
							sPlayer1Health += 10;
					}
					else
					{
						if ( (iSinceFire - TheOffset >= iRegenWait) ||  ( sPlayer1Health - TheOffset2 <= 40 ) ) 
							sPlayer1Health += 10;
					}
				}

				if ( sPlayer1Health > sPlayer1HealthMax )
					sPlayer1Health = sPlayer1HealthMax;
			}
		}

		iRegenState = 0;
	}

	// A new check coroutine starts on every call, whether or not the tick body ran.
	StartCoroutine(fnTooFarFromCheck());
}

public IEnumerator GiveAmmo(int iAmmo) { return new GiveAmmoGenerator(iAmmo, this).GetEnumerator(); }

/// <summary>
/// bSameTeam changes only when alive and bSameName is set; otherwise it keeps its last value, which
/// also gates the other DamageBy* methods.
/// </summary>
public void DamageByTeam(int iTempTeam) {
	if ( bAlive && bSameName)
	{
		if ( iTempTeam - TheOffset == sPlayer1Team - TheOffset )
			bSameTeam = true;
		else
			bSameTeam = false;

		if ( !bSameTeam )
		{
			// Keeps the last two enemy teams, A newest and B previous.
			iLDTeamB = iLDTeamA;
			iLDTeamA = iTempTeam;
		}
	}

	if ( bSameTeam && bAlive && bSameName)
		StartCoroutine(fnSameTeamTrigger(sLDUniqueNameA));
}	

/// <summary>
/// This and the next four methods shift the A value into B and store the new one in A, only for an
/// enemy hit on a live player.
/// </summary>
public void DamageByName(string sTempName) {
	if ( !bSameTeam && bAlive && bSameName)
	{
		sLDNameB = sLDNameA;
		sLDNameA = sTempName;
	}
}	

public void DamageByHealth(float iTempHealth) {
	if ( !bSameTeam && bAlive && bSameName)
	{
		iLDHealthB = iLDHealthA;
		iLDHealthA = iTempHealth;
	}
}

public void DamageByUniqueName(string sTempName2) {
	// bSameName is decided by comparing against LocalSettingsScript.sPlayer1Name2; the other
	// DamageBy* methods record nothing until it is true.
	bSameName = false;
	
	if ( sTempName2 == LocalSettingsScript.sPlayer1Name2 )
		bSameName = true;
	else
		bSameName = false;
		
	if ( bAlive && bSameName )
	{
		sLDUniqueNameB = sLDUniqueNameA;
		sLDUniqueNameA = sTempName2;
	}
}

public void DamageByWeapon(string sTempName3) {
	if ( !bSameTeam && bAlive && bSameName)
	{
		sLDWeaponB = sLDWeaponA;
		sLDWeaponA = sTempName3;
	}
}

public void DamageByOnFire(int sTempName4) {
	if ( !bSameTeam && bAlive && bSameName)
	{
		sLDOnFireB = sLDOnFireA;
		sLDOnFireA = sTempName4;
	}
}

public void DamageByUnderdog(int sTempName5) {
	if ( !bSameTeam && bAlive && bSameName)
	{
		sLDUnderdogB = sLDUnderdogA;
		sLDUnderdogA = sTempName5;
	}
}

/// <summary>
/// Sends the recorded A values, then clears both flags so the next hit must set them again.
/// </summary>
public void ApplyOwnerDamage(float damage) {
	if ( !bSameTeam && bAlive && bSameName)
		networkView.RPC( "RPCDamage", RPCMode.All, damage, sLDUniqueNameA, sLDWeaponA, sLDNameA, iLDHealthA, sLDOnFireA, sLDUnderdogA );

	bSameName = false;
	bSameTeam = false;
}

[RPC]
public void RPCDamage(float tDamage, string tsLDUniqueNameA, string tsLDWeaponA, string tsLDNameA, float tiLDHealthA, int tsLDOnFireA, int tsLDUnderdogA)
{
	// Only the owning, live instance records the hit; each A/B pair shifts as in the DamageBy*
	// methods.
	if ( bAlive && networkView.isMine ){
			sLDUniqueNameB = sLDUniqueNameA;
			sLDUniqueNameA = tsLDUniqueNameA;
			sLDWeaponB = sLDWeaponA;
			sLDWeaponA = tsLDWeaponA;
			sLDNameB = sLDNameA;
			sLDNameA = tsLDNameA;
			iLDHealthB = iLDHealthA;
			iLDHealthA = tiLDHealthA;
			sLDOnFireB = sLDOnFireA;
			sLDOnFireA = tsLDOnFireA;
			sLDUnderdogB = sLDUnderdogA;
			sLDUnderdogA = tsLDUnderdogA;
		if(LocalSettingsScript)
		{
			// With custom skins off, a skin count of zero or less, or SFX off, weapon names are
			// mapped by lowercase match; flame-hadouken is tested first because it also contains
			// hadouken.
			if ( LocalSettingsScript.bCustomSkinsAllowed == false ||
				 LocalSettingsScript.iCustomSkins <= 0 ||
				 LocalSettingsScript.bSFX == false )
			{
				if (sLDWeaponA.ToLower().Contains("flame-hadouken"))
				{
					sLDWeaponA = "incendiary-rpg";
				}
				else
				if (sLDWeaponA.ToLower().Contains("hadouken"))
				{
					sLDWeaponA = "rpg";
				}
				
				if (sLDWeaponB.ToLower().Contains("flame-hadouken"))
				{
					sLDWeaponB = "incendiary-rpg";
				}
				else
				if (sLDWeaponB.ToLower().Contains("hadouken"))
				{
					sLDWeaponB = "rpg";
				}
			}
		}

		// Damage and the hit ring apply only after the spawn-immunity window.
		if (iSinceSpawn - TheOffset > iSpawnImmunity - TheOffset)
		{
			ApplyDamage (tDamage);
			fnAddHitRing(sLDUniqueNameA);
		}
	}
}

public void ApplyDamage(float damage) {
	if ( bAlive && networkView.isMine && iSinceSpawn - TheOffset > iSpawnImmunity - TheOffset )
	{
		// Underdog armor below 1 scales the damage, e.g. 40 damage with armor 0.5 takes about 20
		// health.
		if ( sPlayer1Underdog - TheOffset >= 1 && sPlayer1UnderdogArmor < 1 )
			sPlayer1Health -= (damage + 0.0001f) * sPlayer1UnderdogArmor;
		else
			sPlayer1Health -= damage;
			
		// Restarts the since-hit count, so regeneration waits its full delay again.
		iSinceHit	= TheOffset;
		if ( sPlayer1Health - TheOffset2 <= 0 )
		{
			bAlive = false;
			
			// On death, weapon parts are switched off, the kill is sent with both recorded
			// attackers, and the rig gets the physics state 1 + TheOffset.
			gameObject.BroadcastMessage("fnAllWeaponPartsOff",SendMessageOptions.DontRequireReceiver);
			
			networkView.RPC("RPCKill", RPCMode.All, sLDUniqueNameA, sLDUniqueNameB, sLDWeaponA, sLDWeaponB, sLDNameA, sLDNameB);
			
			iPhysics = 1 + TheOffset;
			
			CharRigNode.BroadcastMessage("fnPhysics",iPhysics,SendMessageOptions.DontRequireReceiver);
		}
	}

	// Cleared whether or not damage applied.
	bSameTeam = false;
}

public IEnumerator fnTooFarFromCheck() { return new TooFarFromCheckGenerator(this).GetEnumerator(); }

public void Drown() {
	if ( bAlive && networkView.isMine ) 
	{
		// Drowning costs 15 per call, with no immunity or armor check.
		sPlayer1Health -= 15;
		iSinceHit = TheOffset;
		if ( sPlayer1Health - TheOffset2 <= 0 )
		{
			bAlive = false;

				// Random.Range on ints returns 0 to 99, so each of the two kill messages is chosen
				// half of the time; they differ only in the last argument.
				if ( UnityEngine.Random.Range(0,100) >= 50 )
					networkView.RPC( "RPCKill", RPCMode.All, "drowndrown431drown", "nullnull431null", "drowndrown431drown", "drowndrown431drown", "drowndrown431drown", "drowndrown431drown" );
				else
					networkView.RPC( "RPCKill", RPCMode.All, "drowndrown431drown", "nullnull431null", "drowndrown431drown", "drowndrown431drown", "drowndrown431drown", "drowndrown431drown2" );
		}
	}
}

[RPC]
public void RPCSpawn(Vector3 tSpawnTransformPosition, float tSpawnTransformRotation) {
	iZoomState = 0 + TheOffset;

	bSpawnImmunity = true;
	// Starts the spawn-immunity window that fnRegen and ApplyDamage compare against
	// iSpawnImmunity.
	iSinceSpawn = TheOffset + 0.01f;
	iSpawnCount += 1;
	// The spawn count is capped at 10000.
	if ( iSpawnCount > 10000 )
		iSpawnCount = 10000;
		
	iLastUpdateMinimapState = -1;
	fnAllDotsOff ();
	
	iGiveAmmoState = 0;
	
	iCheckpointSendState = 0;

	sPlayer1Health = sPlayer1HealthMax;
	
	iPhysics = TheOffset;

	transform.position = tSpawnTransformPosition;

	bAlive = true;

	fnBroadcastInfo(true); //Broadcast new playerinformation

	CharRigNode.transform.localEulerAngles = new Vector3(0,0,0);
	HipNode.transform.localEulerAngles = new Vector3(270,19.95435f,0);

	// This relies on the first child existing, and that child having at least four children.
	transform.GetChild(0).transform.localPosition = vFirstCameraNode;
	transform.GetChild(0).transform.localEulerAngles = new Vector3(0,0,0);
	transform.GetChild(0).transform.GetChild(3).transform.localPosition = new Vector3(0,0,0);
	transform.GetChild(0).transform.GetChild(3).transform.localEulerAngles = new Vector3(0,357,0);

	if ( PlayerNode)
		PlayerNode.transform.localEulerAngles = new Vector3(0,357,0);

	// Only the owner counts the spawn in iTotalSpawns.
	if (networkView.isMine)
		LocalSettingsScript.iTotalSpawns = LocalSettingsScript.iTotalSpawns + 1;
}
}
