/*
 * Sets up a networked player walker when it starts, keeps hit-direction rings aimed at the players
 * who hit it, and sends the owner's join details to the server settings object once. Start caches
 * transforms, cameras and the physics component (rigidbody or character controller) and seeds
 * counters from TheOffset. For the owned instance, Start also reads local settings, starts the
 * server vote, calls fnInitHitRing and loads achievement values. Local settings are read and
 * written by property name through the Boo runtime via fnLocalSetting and fnSetLocalSetting.
 * fnGetAchieveVars and fnSetAchieveVars move ten achievement flags between those settings and
 * fields.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

public partial class sFPSWalker : MonoBehaviour {

	// ****************************************************************
	// * HITRING
	// ****************************************************************
	public void fnHitRing () {
		// iHitRingState is 1 only while a pass runs and is reset at the end, so a call made during
		// a pass does nothing.
		if (iHitRingState == 0) {
			iHitRingState = 1;
			
			// With no entries in aHitRing there is nothing to walk, and the else branch calls
			// fnInitHitRing instead.
			if (aHitRing.length >= 1) {
				
				if (HitRingNode != null && (Camera)Camera1 != null) {
					// At a field of view of 17 or less the ring node sits at local z 0; at wider
					// views it moves to z -0.06.
					if (((Camera)Camera1).fieldOfView <= 17) {
						Vector3 TheRingPosition = HitRingNode.transform.localPosition;
						TheRingPosition.z = 0;
						HitRingNode.transform.localPosition = TheRingPosition;
						
					}else{
						Vector3 TheRingPosition = HitRingNode.transform.localPosition;
						TheRingPosition.z = 0.06f * -1;
						HitRingNode.transform.localPosition = TheRingPosition;
						
					}
				}
				
				// Starting at -1 makes the first increment yield 0, so iHC stays the shared slot
				// index into aHitRingPlayer, aHitRingCounter, aHitRing and aHitRingPlayerObject.
				iHC = -1;
				// Walked by index as UnityScript's for-in does, so freeing a slot below keeps the walk going.
				for (IEnumerator rings = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(aHitRingPlayer); rings.MoveNext();) {
					string i = (string)rings.Current;
					iHC++;
					// "nil" marks a free slot; such a slot only has its ring hidden.
					if (i != "nil") {
						// Each pass subtracts iHitRingWait from the slot's counter; a counter of
						// 1.0 with a wait of 0.25 is freed on the fourth pass, when it reaches 0.
						aHitRingCounter[iHC] = Convert.ToSingle(aHitRingCounter[iHC]) - iHitRingWait;
						
						// A slot is freed when its time is up or as soon as this player is not
						// alive, whatever time remains.
						if (Convert.ToSingle(aHitRingCounter[iHC]) <= 0 || !bAlive) {
							aHitRingPlayer[iHC] = "nil";
							((GameObject)aHitRing[iHC]).active = false;
						}else{
							if ((GameObject)aHitRingPlayerObject[iHC] != null) {
								// The ring is shown and aimed only when the iCrosshair setting is
								// 1 or more; otherwise its counter still runs down.
								if (Convert.ToSingle(fnLocalSetting("iCrosshair")) >= 1) {
									GameObject TheRing = (GameObject)aHitRing[iHC];
									if (!TheRing.active) TheRing.active = true;
									
									TheRing.transform.LookAt(((GameObject)aHitRingPlayerObject[iHC]).transform);
									// After LookAt, the ring's yaw is moved into z with x 0 and y
									// 180, turning the aim into a spin within the ring's own
									// plane.
									Vector3 TheVec = new Vector3( 0, 180, TheRing.transform.localEulerAngles.y);
									TheRing.transform.localEulerAngles = TheVec;
								}
							}else{
								// A slot whose hitting player's object is gone gets a counter well
								// below zero, so the next pass normally frees it.
								aHitRingCounter[iHC] = 1.0001f*-1;
							}
						}
					}else{
						if (((GameObject)aHitRing[iHC]).active) ((GameObject)aHitRing[iHC]).active = false;
					}
				}
			}else{
				fnInitHitRing();
			}
			
			iHitRingState = 0;
		} // end if
		
	} // end function




	// ****************************************************************
	// * LATEUPDATE
	// ****************************************************************
	public void LateUpdate () {
		// Once bTempRotation is set, the owner is forced to qTempRotation on ten LateUpdate calls;
		// on the tenth the counter reaches 10, resets and clears the flag, but the rotation is
		// still applied that frame.
		if (bTempRotation) {
			if (networkView.isMine) {
				iTempRotationCounter++;
				
				if (iTempRotationCounter >= 10) {
					iTempRotationCounter = 0;
					bTempRotation = false;
					
				}
				
				transform.localRotation = qTempRotation ;
				Vector3 TheVec;
				// Pitch (x) and then roll (z) are zeroed, keeping only the yaw of the stored
				// rotation.
				TheVec = transform.localEulerAngles;
				TheVec.x = 0;
				transform.localEulerAngles = TheVec;
				TheVec = transform.localEulerAngles;
				TheVec.z = 0;
				transform.localEulerAngles = TheVec;
			}
		}
		
		// Setting bJoinedTeam before any message is sent makes this block run once for the owner.
		if (ServerSettingsScript != null && !bJoinedTeam && !bJoinedTeam && networkView.isMine) {
			bJoinedTeam = true;
			if (RuntimeServices.ToBool(LocalSettingsScript)) {
				// The country is sent only when it is non-empty and iShowCountry is 1 or more;
				// status, status2 and rank need local settings, while the team name is always
				// sent.
				if (!object.Equals(fnLocalSetting("TheCountry"), "") && Convert.ToSingle(fnLocalSetting("iShowCountry")) >= 1) {
					ServerSettings.SendMessage("JoinedCountry", fnLocalSetting("TheCountry") );
				}
				ServerSettings.SendMessage("JoinedStatus", fnLocalSetting("sPlayer1Status") );
				ServerSettings.SendMessage("JoinedStatus2", fnLocalSetting("sPlayer1Status2") );
				ServerSettings.SendMessage("JoinedRank", fnLocalSetting("sPlayer1Rank") );
			}
			
			ServerSettings.SendMessage("JoinedTeam", sPlayer1Name );
		}
		
	} // end function
	
	
	// Use this for initialization
	public void Start () {
		// hide the rewind mechanism initially
		if (RewindObject) RewindObject.SetActiveRecursively(false);

		TheTransform = transform;
		
		// quickly determing if this client is a server or not
		if (Network.peerType == NetworkPeerType.Server) {
			bIAmServer = true;
		}else{
			bIAmServer = false;
		}
		
		if (networkView.isMine) {
			bIAmOwner = true;
		}else {
			bIAmOwner = false;
		}
		
		bRPCPositionUpdate = true;
		
		// Network.sendRate is sends per second, so this is the interval in seconds: a rate of 15
		// gives 1000 / 15 / 1000 ≈ 0.0667.
		TheSendrate = ((1000 / Network.sendRate) / 1000);
		if (Application.isEditor && bIAmServer) UnityEngine.Debug.Log("TheSendrate: " + TheSendrate + " TheSendrate*15: " + (TheSendrate*15));
		
		iSyncTestState = 0;
		
		iTheSync = TheOffset;
		
		bSpawnImmunity = false;
		
		// ****************************************************************************************
		// * Set Variables
		// ****************************************************************************************

		// determine first camera node transform only if it wasn't able to be previously set
		if ((FirstCameraNodeTransform == null)) {
			// Falls back to the first child when no camera node transform was assigned.
			FirstCameraNodeTransform = transform.GetChild(0).gameObject.transform;
		}
		
		if (CameraNode1 != null) {
			// Camera2 and Camera3 are read from CameraNode2 and CameraNode3 in this same branch,
			// so those nodes are needed whenever CameraNode1 is set.
			Camera1 = (Camera)CameraNode1.GetComponent("Camera");
			Camera2 = CameraNode2.GetComponent("Camera");
			Camera3 = CameraNode3.GetComponent("Camera");
			Camera1Transform = CameraNode1.transform;
		}
			
		if (WeaponGameObject != null) WeaponTransform = WeaponGameObject.transform;
		
		// determine which component of physics this server wants to use (rigidbody vs charactercontroller)
		if (rigidbody) {
			bPhysicsWalker = true;
			if (TheRigidBody == null) TheRigidBody = (Rigidbody)GetComponent(typeof(Rigidbody));
			if (TheCollider == null) TheCollider = (CapsuleCollider)GetComponent(typeof(CapsuleCollider));
			// iRigRadius comes from whichever shape moves the player: the capsule here, the
			// character controller in the else branch.
			iRigRadius = TheCollider.radius;
		}else{
			if (TheCharacterController == null) TheCharacterController = (CharacterController)GetComponent(typeof(CharacterController));
			bPhysicsWalker = false;
			TheCharacterController.height = 1.8f;
			iRigRadius = TheCharacterController.radius;
			TheCharacterController.slopeLimit = 40;
			TheCharacterController.stepOffset = 0;
		}
		
		// DontRequireReceiver keeps the broadcast from logging an error when no child handles
		// fnPhysicsWalker.
		CharRigNode.BroadcastMessage("fnPhysicsWalker", bPhysicsWalker, SendMessageOptions.DontRequireReceiver); // inform everyone what physics to use
		
		PrismBlur128.SetActiveRecursively(false);
		PrismBlur256.SetActiveRecursively(false);

		PrismBlurSimple.SetActiveRecursively(false);
		if (PrismBlur_TintRenderer_2k9) PrismBlur_TintRenderer_2k9.enabled = false;
		if (PrismBlur_RefractRenderer_2k9) PrismBlur_RefractRenderer_2k9.enabled = false;
		
		
		// ExplosionRenderType adds TheOffset to its current value, while the other fields are
		// overwritten with values built from TheOffset or TheOffset2.
		ExplosionRenderType += TheOffset;
		sPlayer1OnFire = TheOffset;
		sPlayer1Underdog = TheOffset;
		sPlayer1UnderdogCount = TheOffset;
		sPlayer1Ping = TheOffset;
		iSpawnImmunity = 4 + TheOffset;
		iSinceSpawn = TheOffset + 0.01f;
		sPlayer1KillCounter = 0.0001f + TheOffset2;
		
		// SetLocalScript is called before every use of LocalSettingsScript in Start.
		SetLocalScript();

		iTooFarAwayFromCheckpoints = TheOffset;

		// Only the owning instance touches local settings, votes, sets up hit rings, loads
		// achievements and sets its stats; remote copies only run fnAlive.
		if (networkView.isMine) {
			
			if (RuntimeServices.ToBool(LocalSettingsScript)) {
				fnSetLocalSetting("MainNode", transform);

				// Clear firepoints
				fnSetLocalSetting("ActiveFirePrefabs", 0);

				bDedicated = Convert.ToBoolean(fnLocalSetting("bDedicated"));
				bMute = Convert.ToBoolean(fnLocalSetting("bMute"));

			}

			// Only clients start the vote, which then repeats every frame.
			if (!bIAmServer) StartCoroutine(fnGoodServerVote());
			
			fnInitHitRing();
			
			
			fnGetAchieveVars();


			// A dedicated setup disables Camera1 and Camera2; Camera3 is left as it was.
			if (RuntimeServices.ToBool(LocalSettingsScript) && Convert.ToBoolean(fnLocalSetting("bDedicated")) && Camera1 != null) {
				((Camera)Camera1).enabled = false;
				((Camera)Camera2).enabled = false;
			}
			if (RuntimeServices.ToBool(LocalSettingsScript)) fnSetLocalSetting("iTotalSpawns", TheOffset); // used to see how many times a given player has spawned in this game


			iSinceKill = 60 + TheOffset;
			
			iTauntCount = 0 + TheOffset;
			iTauntCountMax = 5 + TheOffset;
			
			iSameTeamCount = 0 + TheOffset;
			iSameTeamMax = 3 + TheOffset;

			CameraRenderNode.SetActiveRecursively(false);
			iSinceHit = TheOffset + 100;
			iSinceFire = TheOffset + 100;
			if (RuntimeServices.ToBool(LocalSettingsScript)) fnSetLocalSetting("ChangeShowGUI", 0);

			// Both max and default health add TheOffset2 to the old default, so max equals the new
			// default and health starts full.
			sPlayer1HealthMax = sPlayer1HealthDefault + TheOffset2;

			sPlayer1HealthDefault = sPlayer1HealthDefault + TheOffset2;

			sPlayer1Health = sPlayer1HealthMax;
			sPlayer1Weapon = 2 + TheOffset;
			sPlayer1RPG = 2 + TheOffset;
			sPlayer1Scope = 1 + TheOffset;
			
			sPlayer1Char = Mathf.RoundToInt(UnityEngine.Random.Range(0, 1) + TheOffset);

			sPlayer1Team = 0 + TheOffset;
			
			iPhysics = 0 + TheOffset;
			sPlayer1Kills = TheOffset;
			sPlayer1Points = TheOffset;
			sPlayer1Deaths = TheOffset;
			
			fnAlive();
			
			// Broadcast after stats are set and fnAlive has run, so the sent info reflects the
			// fresh spawn.
			fnBroadcastInfo(true);
						
		}else{ 
			fnAlive();
			
		}
		
		fnUpdateMinimap(0);
		

		if (PlayerNode) PlayerNode.transform.localEulerAngles = new Vector3(0, 357, 0);
		// Relies on the hierarchy order: child 3 of the first child gets the same 357 degree yaw
		// as PlayerNode.
		transform.GetChild(0).transform.GetChild(3).transform.localEulerAngles = new Vector3(0, 357, 0);
		
		if (RuntimeServices.ToBool(LocalSettingsScript)) iHudSetup = Convert.ToInt32(fnLocalSetting("iHudSetup"));
		
	} // end function
	
	/// <summary>
	/// Per-game counters are always reset to TheOffset; the achievement status fields are loaded
	/// only when local settings exist.
	/// </summary>
	public void fnGetAchieveVars() {
	
		// reset some timers
		iACAssistCounter = TheOffset;
		iACPrimalKillCounter = TheOffset;
		iACGameTime = TheOffset;
		iACAutoReloadCounter = TheOffset;
		iACAmmoBoxCounter = TheOffset;
		iACChromeCounter = TheOffset;
		iACUnderdogCounter = TheOffset;
		iACOnFire = TheOffset;
		iACKillWithoutDyingCounter = TheOffset;
		iACIncendiaryFired = TheOffset;


		
		if (RuntimeServices.ToBool(LocalSettingsScript)) {
			// achievements status
			iACPrimal = Convert.ToInt32(fnLocalSetting("iACPrimal"));
			iACMasterAssistant = Convert.ToInt32(fnLocalSetting("iACMasterAssistant"));
			iACSecondsCount = Convert.ToInt32(fnLocalSetting("iACSecondsCount"));
			iACSpareBullet = Convert.ToInt32(fnLocalSetting("iACSpareBullet"));
			iACChromeLove = Convert.ToInt32(fnLocalSetting("iACChromeLove"));
			iACUnderdog = Convert.ToInt32(fnLocalSetting("iACUnderdog"));
			iACHotEnough = Convert.ToInt32(fnLocalSetting("iACHotEnough"));
			iACProfessional = Convert.ToInt32(fnLocalSetting("iACProfessional"));
			iACBerserker = Convert.ToInt32(fnLocalSetting("iACBerserker"));
			iACNoLife = Convert.ToInt32(fnLocalSetting("iACNoLife"));
		
		}
		
	}
	
	/// <summary>
	/// Writes back the same ten names that fnGetAchieveVars reads, so a get then a set round-trips
	/// the values.
	/// </summary>
	public void fnSetAchieveVars() {
		if (RuntimeServices.ToBool(LocalSettingsScript)) {
			// achievements status
			fnSetLocalSetting("iACPrimal", iACPrimal);
			fnSetLocalSetting("iACMasterAssistant", iACMasterAssistant);
			fnSetLocalSetting("iACSecondsCount", iACSecondsCount);
			fnSetLocalSetting("iACSpareBullet", iACSpareBullet);
			fnSetLocalSetting("iACChromeLove", iACChromeLove);
			fnSetLocalSetting("iACUnderdog", iACUnderdog);
			fnSetLocalSetting("iACHotEnough", iACHotEnough);
			fnSetLocalSetting("iACProfessional", iACProfessional);
			fnSetLocalSetting("iACBerserker", iACBerserker);
			fnSetLocalSetting("iACNoLife", iACNoLife);
		}
	}
	
	public IEnumerator fnAchievements () {
		yield break;
	} // end function
	
	
	public IEnumerator fnGoodServerVote () {
		
		while (true) {
			// Searches for "Player 1 Info" and broadcasts fnReselectGoodServer at the end of every
			// frame, for as long as the coroutine runs.
			GameObject.Find("Player 1 Info").gameObject.BroadcastMessage("fnReselectGoodServer", null, SendMessageOptions.DontRequireReceiver );
			yield return new WaitForEndOfFrame();
		}
	}
	
	
	
	/// <summary>
	/// Returns the DebugKeysGenerator sequence bound to this walker, to be run with StartCoroutine.
	/// </summary>
	public IEnumerator fnDebug() { return new DebugKeysGenerator(this).GetEnumerator(); }
	

	public void OnGUI() {
	}
	
	
	public void Respawn() {
		// Only the owner spawns; remote copies ignore Respawn.
		if (networkView.isMine) fnSpawn();
		
	} // end function
	
	
	/// <summary>
	/// Reads a setting by property name through the Boo runtime; callers convert the returned
	/// object with Convert.
	/// </summary>
	private object fnLocalSetting(string TheName) {
		return RuntimeServices.GetProperty(LocalSettingsScript, TheName);
	}
	
	private void fnSetLocalSetting(string TheName, object TheValue) {
		RuntimeServices.SetProperty(LocalSettingsScript, TheName, TheValue);
	}
}
