/*
 * Runs the per-frame logic for this walker. Update refreshes settings references, then on the
 * locally owned instance it advances timers, decides through fnBScoresCheck whether scores count,
 * and drives effects through fnExplosionRender; fnAlive and two coroutines run on every copy.
 * fnExplosionRender applies fire damage and runs a five-frame rewind overlay state machine fed by
 * the server's rewind flag. Only while that rewind is idle does it run a fade-in/fade-out
 * explosion overlay. State values are stored as offsets from TheOffset and compared relative to
 * it. Three RPCs form a round trip in which the server checks the owner's position and the owner
 * clears iTheSync on reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class sFPSWalker : MonoBehaviour
{
	/// <summary>
	/// Called from Update on the owning instance, after fnCameraMotion. It consumes the fire
	/// positions and explosion transform posted on LocalSettingsScript and clears both, so each is
	/// acted on in one call only.
	/// </summary>
	public void fnExplosionRender()
	{
		bool aid;
		aid = true;
		// Each queued fire point within 3.0431 units costs 5 health, so two points in range cost
		// 10 in one call, but only while the health test still reads above 60.
		if (LocalSettingsScript.aFire.length >= 1)
		{
			foreach (Vector3 a in LocalSettingsScript.aFire)
			{
				iTempFireDistance = Vector3.Distance(a, TheTransform.position);
				if (!(iTempFireDistance > 3.0431f))
				{
					if (sPlayer1Health - TheOffset2 > 60)
					{
						sPlayer1Health -= 5;
					}
					// Resetting iSinceFire to TheOffset holds back regeneration in fnRegen, which
					// counts seconds from this value.
					iSinceFire = TheOffset;
				}
			}
			// The count is recorded before Clear empties the list for the next frame's fires.
			iDebugFireTotal = LocalSettingsScript.aFire.length;
			LocalSettingsScript.aFire.Clear();
		}

		// Both highlight renderers are switched off on each call, gated only on DistructoHighlight
		// being present.
		if (DistructoHighlight)
		{
			if (DistructoTreeHighlight.enabled == aid)
			{
				DistructoTreeHighlight.enabled = false;
			}
			if (DistructoHighlight.enabled == aid)
			{
				DistructoHighlight.enabled = false;
			}
		}

		if (ServerSettingsScript)
		{
			iRewind = ServerSettingsScript.iRewindEffect;
			// A rewind starts only from the idle state (0 relative to TheOffset) when the server's
			// iRewindEffect is 1. Setting frame 1 with iRewindFrameLast at -1 makes the first
			// materials apply later in this same call.
			if (iRewindState - TheOffset <= 0 && iRewind - TheOffset == 1)
			{
				iRewindState = 1 + TheOffset;
				iRewindCounter = 0.0001f;
				iRewindFrame = 1;
				iRewindFrameLast = -1;
				iRewindRate = 0.05f;
				iRewindOffNow = false;
				iRewindTargetBlur = 0;
				if (!MotionBlurScript && CameraNode2)
				{
					MotionBlurScript = (MotionBlur)CameraNode2.GetComponent("MotionBlur");
				}
				if (RewindObject)
				{
					RewindObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					RewindObject.SetActiveRecursively(true);
				}
				if (RewindRenderer)
				{
					// The animated overlay shows only when iExtraEffects is 2 or more. With less
					// it stays hidden, but tint changes and state transitions still proceed, since
					// those hang on RewindTintRenderer.
					if (LocalSettingsScript.iExtraEffects >= 2)
					{
						RewindRenderer.enabled = true;
						if (iRewindTargetBlur > 0)
						{
							MotionBlurScript.enabled = true;
							MotionBlurScript.blurAmount = 0;
							MotionBlurScript.extraBlur = true;
						}
					}
					else
					{
						RewindRenderer.enabled = false;
					}
				}
			}
			if (iRewindState - TheOffset >= 1 && Camera1)
			{
				// Scales the overlay's x and y with the field of view: at 60 degrees each is 60 /
				// 100.0001 ≈ 0.6, matching the start scale, while a zoomed 30 gives about 0.3.
				RewindObject.transform.localScale = new Vector3(Camera1.fieldOfView / 100.0001f, Camera1.fieldOfView / 100.0001f, 0.6f);
			}
			if (iRewindState - TheOffset >= 1)
			{
				// Time.deltaTime already scales with Time.timeScale, so scaling the threshold by
				// it keeps a step near 0.05 s of real time. Frames run 1 to 5 and wrap, so 5 + 1 =
				// 6 becomes 1.
				iRewindCounter += 1.0001f * Time.deltaTime;
				if (iRewindCounter >= iRewindRate * Time.timeScale)
				{
					iRewindFrame = iRewindFrame + 1;
					iRewindCounter = 0.0001f;
					if (iRewindFrame > 5)
					{
						iRewindFrame = 1;
					}
				}
			}
			// State 1 plays the opening forward, Four_1 to Four_5 with matching tints, and
			// iRewindFrameLast limits material changes to frame changes. Reaching frame 5 with
			// RendTint_5 moves to state 2, so the tint renderer and that material are what end
			// this phase.
			if (iRewindState - TheOffset == 1)
			{
				if (iRewindFrameLast != iRewindFrame && RewindRenderer)
				{
					iRewindFrameLast = iRewindFrame;
					if (RewindRenderer.enabled)
					{
						if (iRewindFrame == 1 && ExpRendMat_Four_1)
						{
							RewindRenderer.material = ExpRendMat_Four_1;
						}
						else if (iRewindFrame == 2 && ExpRendMat_Four_2)
						{
							RewindRenderer.material = ExpRendMat_Four_2;
						}
						else if (iRewindFrame == 3 && ExpRendMat_Four_3)
						{
							RewindRenderer.material = ExpRendMat_Four_3;
						}
						else if (iRewindFrame == 4 && ExpRendMat_Four_4)
						{
							RewindRenderer.material = ExpRendMat_Four_4;
						}
						if (iRewindFrame >= 5 && ExpRendMat_Four_5)
						{
							RewindRenderer.material = ExpRendMat_Four_5;
						}
					}
					if (RewindTintRenderer)
					{
						if (iRewindFrame == 1 && RendTint_1)
						{
							RewindTintRenderer.material = RendTint_1;
						}
						else if (iRewindFrame == 2 && RendTint_2)
						{
							RewindTintRenderer.material = RendTint_2;
						}
						else if (iRewindFrame == 3 && RendTint_3)
						{
							RewindTintRenderer.material = RendTint_3;
						}
						else if (iRewindFrame == 4 && RendTint_4)
						{
							RewindTintRenderer.material = RendTint_4;
						}
						if (iRewindFrame >= 5 && RendTint_5)
						{
							RewindTintRenderer.material = RendTint_5;
							iRewindState = 2 + TheOffset;
							iRewindCounter = 0.0001f;
							iRewindFrame = 5;
							iRewindFrameLast = -1;
						}
					}
				}
			}
			else if (iRewindState - TheOffset == 2)
			{
				// State 2 loops RewindMat_1 to _5 while the server flag stays on. Blur creeps
				// toward iRewindTargetBlur once per frame change, by that call's deltaTime, rather
				// than on every call.
				if (iRewindFrameLast != iRewindFrame && RewindRenderer)
				{
					iRewindFrameLast = iRewindFrame;
					if (RewindRenderer.enabled)
					{
						if (iRewindFrame == 1 && RewindMat_1)
						{
							RewindRenderer.material = RewindMat_1;
						}
						else if (iRewindFrame == 2 && RewindMat_2)
						{
							RewindRenderer.material = RewindMat_2;
						}
						else if (iRewindFrame == 3 && RewindMat_3)
						{
							RewindRenderer.material = RewindMat_3;
						}
						else if (iRewindFrame == 4 && RewindMat_4)
						{
							RewindRenderer.material = RewindMat_4;
						}
						else if (iRewindFrame == 5 && RewindMat_5)
						{
							RewindRenderer.material = RewindMat_5;
						}
						if (MotionBlurScript.enabled == true && MotionBlurScript.blurAmount < iRewindTargetBlur)
						{
							MotionBlurScript.blurAmount = MotionBlurScript.blurAmount + 1.0001f * Time.deltaTime;
							if (MotionBlurScript.blurAmount > iRewindTargetBlur)
							{
								MotionBlurScript.blurAmount = iRewindTargetBlur;
							}
						}
					}
					// The exit waits for frame 4 after the flag drops to 0. Resetting to frame 1
					// with last at -1 forces the closing sequence's first material at once.
					if (iRewindFrame == 4 && iRewind - TheOffset == 0)
					{
						iRewindState = 3 + TheOffset;
						iRewindCounter = 0.0001f;
						iRewindFrame = 1;
						iRewindFrameLast = -1;
					}
				}
			}
			else if (iRewindState - TheOffset == 3)
			{
				// State 3 replays the opening in reverse, Four_5 back to Four_1 and tints 5 back
				// to 1, while blur drops toward 0 on each frame change.
				if (iRewindFrameLast != iRewindFrame && RewindRenderer)
				{
					iRewindFrameLast = iRewindFrame;
					if (MotionBlurScript.enabled == true && MotionBlurScript.blurAmount > 0)
					{
						MotionBlurScript.blurAmount = MotionBlurScript.blurAmount - 1.0001f * Time.deltaTime;
						if (MotionBlurScript.blurAmount < 0)
						{
							MotionBlurScript.blurAmount = 0;
						}
					}
					if (RewindRenderer.enabled)
					{
						if (iRewindFrame == 1 && ExpRendMat_Four_5)
						{
							RewindRenderer.material = ExpRendMat_Four_5;
						}
						else if (iRewindFrame == 2 && ExpRendMat_Four_4)
						{
							RewindRenderer.material = ExpRendMat_Four_4;
						}
						else if (iRewindFrame == 3 && ExpRendMat_Four_3)
						{
							RewindRenderer.material = ExpRendMat_Four_3;
						}
						else if (iRewindFrame == 4 && ExpRendMat_Four_2)
						{
							RewindRenderer.material = ExpRendMat_Four_2;
						}
						if (iRewindFrame >= 5 && ExpRendMat_Four_1)
						{
							RewindRenderer.material = ExpRendMat_Four_1;
						}
					}
					if (RewindTintRenderer)
					{
						if (iRewindFrame == 1 && RendTint_5)
						{
							RewindTintRenderer.material = RendTint_5;
						}
						else if (iRewindFrame == 2 && RendTint_4)
						{
							RewindTintRenderer.material = RendTint_4;
						}
						else if (iRewindFrame == 3 && RendTint_3)
						{
							RewindTintRenderer.material = RendTint_3;
						}
						else if (iRewindFrame == 4 && RendTint_2)
						{
							RewindTintRenderer.material = RendTint_2;
						}
						// The last tint ends the rewind: the state returns to idle, blur is turned
						// off and the overlay object is deactivated, which lets the explosion
						// overlay below run again.
						if (iRewindFrame >= 5 && RendTint_1)
						{
							RewindTintRenderer.material = RendTint_1;
							iRewindState = 0 + TheOffset;
							if (MotionBlurScript.enabled == true)
							{
								MotionBlurScript.enabled = false;
							}
							if (RewindObject)
							{
								RewindObject.SetActiveRecursively(false);
							}
						}
					}
				}
			}
		}

		// Any explosion state below TheOffset is raised to it, so the idle tests below hold.
		if (iRewindState - TheOffset <= 0 && LocalSettingsScript && ExplosionRenderType - TheOffset <= 1)
		{
			if (!MotionBlurScript && CameraNode2)
			{
				MotionBlurScript = (MotionBlur)CameraNode2.GetComponent("MotionBlur");
			}
			if (!(iExplosionRenderState > TheOffset))
			{
				iExplosionRenderState = TheOffset;
			}
			if (LocalSettingsScript.iExtraEffects >= 1 && ExplosionRenderCamera && ExplosionRenderRender && LocalSettingsScript.ExplosionTransform != null)
			{
				if (!(iExplosionRenderState > TheOffset))
				{
					// A new explosion is taken only from idle and only within
					// ExplosionRenderDistance. One posted while the overlay is still fading is
					// dropped, because ExplosionTransform is cleared at the end of this method.
					iToExplosionDistance = Vector3.Distance(LocalSettingsScript.ExplosionTransform.position, TheTransform.position);
					if (iToExplosionDistance <= ExplosionRenderDistance)
					{
						// Past spawn immunity and inside ExplosionMildHurtDistance, health above
						// 75 is cut to 75, so a player at 100 drops to 75 while one at 40 is
						// unchanged. iSinceFire is reset as with fire.
						if (iSinceSpawn - TheOffset > iSpawnImmunity - TheOffset && iToExplosionDistance <= ExplosionMildHurtDistance)
						{
							if (sPlayer1Health - TheOffset > 75)
							{
								sPlayer1Health = 75 + TheOffset;
							}
							iSinceFire = TheOffset;
						}
						iExplosionRenderState = 1 + TheOffset;
						iExplosionRenderCounter = 0.0001f;
						// Version 1 or lower fades a second camera's overlay alpha over 1 / 2.5 =
						// 0.4 s each way. Version 2 or higher steps ExpRendMat_1 to _5 with motion
						// blur over 1 / 3 ≈ 0.33 s each way.
						if (!(ExplosionRenderVersion > 1))
						{
							iExplosionRenderLength = 2.5f;
							ExplosionRenderCamera.enabled = true;
							ExplosionRenderRender.enabled = true;
						}
						else if (!(ExplosionRenderVersion < 2))
						{
							iExplosionRenderLength = 3;
							if (MotionBlurScript && ExplosionRenderRender)
							{
								MotionBlurScript.enabled = true;
								MotionBlurScript.blurAmount = 0;
								MotionBlurScript.extraBlur = true;
								ExplosionRenderRender2.enabled = true;
								ExplosionRenderRender2.material = ExpRendMat_1;
							}
						}
						// The toggle restarts at 0, so the first increment below makes it 1 and
						// the camera renders on the first frame.
						iExplosionRenderToggle = 0;
						Reload2Count = 6;
					}
				}
			}
			// For version 1 or lower the extra camera is enabled on one call in three: the toggle
			// runs 1, 2, 3 and wraps to 1.
			if (iExplosionRenderState - TheOffset >= 1 && ExplosionRenderVersion <= 1)
			{
				iExplosionRenderToggle++;
				if (!(iExplosionRenderToggle < 4))
				{
					iExplosionRenderToggle = 1;
				}
				if (iExplosionRenderToggle == 1)
				{
					ExplosionRenderCamera.enabled = true;
				}
				else
				{
					if (ExplosionRenderCamera.enabled)
					{
						ExplosionRenderCamera.enabled = false;
					}
				}
			}
			if (iExplosionRenderState - TheOffset == 1)
			{
				// The counter rises from 0.0001 by iExplosionRenderLength per second and is
				// clamped at 1, which switches to fade-out.
				iExplosionRenderCounter += iExplosionRenderLength * Time.deltaTime;
				if (iExplosionRenderCounter >= 1)
				{
					iExplosionRenderCounter = 1;
					iExplosionRenderState = 2 + TheOffset;
				}
				if (!(ExplosionRenderVersion > 1))
				{
					Color fadeInColor;
					fadeInColor = ExplosionRenderRender.material.color;
					fadeInColor.a = iExplosionRenderCounter;
					ExplosionRenderRender.material.color = fadeInColor;
				}
				else if (!(ExplosionRenderVersion < 2))
				{
					// The material is chosen in 0.2 steps, so a counter of 0.5 gives ExpRendMat_3.
					// Blur follows the counter up to a 0.8 cap.
					if (iExplosionRenderCounter >= 0.8f)
					{
						ExplosionRenderRender2.material = ExpRendMat_5;
					}
					else if (iExplosionRenderCounter >= 0.6f)
					{
						ExplosionRenderRender2.material = ExpRendMat_4;
					}
					else if (iExplosionRenderCounter >= 0.4f)
					{
						ExplosionRenderRender2.material = ExpRendMat_3;
					}
					else if (iExplosionRenderCounter >= 0.2f)
					{
						ExplosionRenderRender2.material = ExpRendMat_2;
					}
					else
					{
						ExplosionRenderRender2.material = ExpRendMat_1;
					}
					MotionBlurScript.blurAmount = iExplosionRenderCounter;
					if (MotionBlurScript.blurAmount > 0.8f)
					{
						MotionBlurScript.blurAmount = 0.8f;
					}
				}
			}
			if (iExplosionRenderState - TheOffset == 2)
			{
				// Fade-out mirrors fade-in downward. At 0 the state returns to idle and the
				// overlay pieces are switched off before the final alpha or ExpRendMat_1 is
				// applied.
				iExplosionRenderCounter -= iExplosionRenderLength * Time.deltaTime;
				if (iExplosionRenderCounter <= 0)
				{
					iExplosionRenderCounter = 0;
					iExplosionRenderState = 0 + TheOffset;
					if (!(ExplosionRenderVersion > 1))
					{
						ExplosionRenderCamera.enabled = false;
						ExplosionRenderRender.enabled = false;
					}
					else if (!(ExplosionRenderVersion < 2))
					{
						if (MotionBlurScript && ExplosionRenderRender)
						{
							MotionBlurScript.blurAmount = 0;
							MotionBlurScript.enabled = false;
							ExplosionRenderRender2.enabled = false;
							ExplosionRenderRender2.material = ExpRendMat_1;
						}
					}
				}
				if (!(ExplosionRenderVersion > 1))
				{
					Color fadeOutColor;
					fadeOutColor = ExplosionRenderRender.material.color;
					fadeOutColor.a = iExplosionRenderCounter;
					ExplosionRenderRender.material.color = fadeOutColor;
				}
				else if (!(ExplosionRenderVersion < 2))
				{
					if (iExplosionRenderCounter >= 0.8f)
					{
						ExplosionRenderRender2.material = ExpRendMat_5;
					}
					else if (iExplosionRenderCounter >= 0.6f)
					{
						ExplosionRenderRender2.material = ExpRendMat_4;
					}
					else if (iExplosionRenderCounter >= 0.4f)
					{
						ExplosionRenderRender2.material = ExpRendMat_3;
					}
					else if (iExplosionRenderCounter >= 0.2f)
					{
						ExplosionRenderRender2.material = ExpRendMat_2;
					}
					else
					{
						ExplosionRenderRender2.material = ExpRendMat_1;
					}
					MotionBlurScript.blurAmount = iExplosionRenderCounter;
					if (MotionBlurScript.blurAmount > 0.8f)
					{
						MotionBlurScript.blurAmount = 0.8f;
					}
				}
			}
		}
		if (LocalSettingsScript)
		{
			// This is cleared on each call, whatever branch ran, so an explosion posted for this
			// frame is considered once.
			LocalSettingsScript.ExplosionTransform = null;
		}
	}

	/// <summary>
	/// Sets bScores and publishes it to LocalSettingsScript. Scoring is off before the first spawn,
	/// on servers of at most 2 players, while either team is empty, and once iIdleCount reaches 60
	/// * 3 = 180. ServerSettingsScript is read once the player has spawned.
	/// </summary>
	public void fnBScoresCheck()
	{
		if (iSpawnCount <= 0)
		{
			bScores = false;
		}
		else
		{
			bScores = true;
			iMaxPlayers = ServerSettingsScript.iMaxPlayers;
			iTeam1TotalPlayers = ServerSettingsScript.iTeam1TotalPlayers;
			iTeam2TotalPlayers = ServerSettingsScript.iTeam2TotalPlayers;
			iTips = LocalSettingsScript.iTips;
			if (iMaxPlayers <= 2)
			{
				bScores = false;
				// The practice tip fires once, as bTipPractice is not cleared here. It also needs
				// 45 since the last tip, tips enabled and 10 since spawn.
				if (!bTipPractice && iSinceTip >= 45 && iTips >= 1 && iSinceSpawn - TheOffset >= 10)
				{
					bTipPractice = true;
					iTipsShow = iTipsShow + 1;
					iSinceTip = 0.001f;
					ServerSettings.SendMessage("QuickTipSound");
					LocalSettingsScript.sTip = "This is practice game server. Your score and game progress will NOT be counted.";
				}
			}
			else if (iTeam1TotalPlayers <= 0 || iTeam2TotalPlayers <= 0)
			{
				bScores = false;
				// The empty-team tip can return after both teams fill, since bTipEmptyTeam is
				// cleared below, but stops once ibTipEmptyTeamCount exceeds 3.
				if (!bTipEmptyTeam && ibTipEmptyTeamCount <= 3 && iSinceTip >= 45 && iTips >= 1 && iSinceSpawn - TheOffset >= 10)
				{
					bTipEmptyTeam = true;
					ibTipEmptyTeamCount = ibTipEmptyTeamCount + 1;
					iTipsShow = iTipsShow + 1;
					iSinceTip = 0.001f;
					ServerSettings.SendMessage("QuickTipSound");
					LocalSettingsScript.sTip = "One of the teams is currently empty. Your score and game progress will NOT be counted until both teams have players in them.";
				}
			}
			else
			{
				bTipEmptyTeam = false;
			}
		}
		if (iIdleCount >= 60 * 3)
		{
			bScores = false;
		}
		LocalSettingsScript.bScores = bScores;
	}

	// Update is called once per frame
	public void Update()
	{
		// Counts Update calls rather than seconds.
		iSinceStart = iSinceStart + 1;
		// Capped at 100; fnPlayerModel waits for 31 and fnCheckpoints for 30.
		if (iSinceStart > 100)
		{
			iSinceStart = 100;
		}
		// References are refreshed before anything below reads LocalSettingsScript or
		// ServerSettingsScript.
		SetLocalScript();
		FindServerSettings();
		// Only the instance this peer owns runs timers, scoring, effects and tips; fnAlive and the
		// last two coroutines run on every copy.
		if (networkView.isMine == true)
		{
			// Seconds since grounded, held at about 120 so the float stops growing.
			iSinceGrounded += 1.001f * Time.deltaTime;
			if (iSinceGrounded > 120.0001f)
			{
				iSinceGrounded = 120.0001f;
			}
			iRegenStateCounter += 1.001f * Time.deltaTime;
			// bScores is refreshed before the minute tally, so time alive counts only while
			// scoring is on. Each 60 s of such time adds one minute and restarts the count from
			// 0.0001.
			fnBScoresCheck();
			if (bAlive && bScores)
			{
				ibAlive += 1.001f * Time.deltaTime;
				if (!(ibAlive < 60))
				{
					ibAlive = 0.0001f;
					LocalSettingsScript.sPlayer1MinutesScore = LocalSettingsScript.sPlayer1MinutesScore + 1;
				}
			}
			// StartCoroutine here launches a new instance of each of these coroutines on every
			// frame.
			StartCoroutine(fnDebug());
			StartCoroutine(fnSyncInfo());
			StartCoroutine(fnAchievements());
			if (bAlive)
			{
				fnCheckpoints();
				if (LocalSettingsScript)
				{
					// While alive, the spawn and accept values on LocalSettingsScript are held at
					// their zero state.
					LocalSettingsScript.iShowSpawn = 0 + TheOffset;
					LocalSettingsScript.iAccept = 0 + TheOffset;
				}
			}
			fnCameraMotion();
			fnExplosionRender();
			StartCoroutine(fnNadeWarning());
			fnTips();
			if (LocalSettingsScript)
			{
				// Publishes alive and since-spawn values for other scripts and pulls the chat
				// timer back in.
				LocalSettingsScript.bAlive = bAlive;
				LocalSettingsScript.iSinceSpawn = iSinceSpawn;
				iSinceChat = LocalSettingsScript.iSinceChat;
			}
			StartCoroutine(fnOnFire());
			StartCoroutine(fnUnderdog());
		}
		fnAlive();
		StartCoroutine(fnSyncTest());
		StartCoroutine(UpdateRigidBodyDrag());
	}

	/// <summary>
	/// Wraps a generator object built around this walker as the enumerator StartCoroutine runs.
	/// </summary>
	public IEnumerator fnUnderdog() { return new UnderdogGenerator(this).GetEnumerator(); }

	public IEnumerator fnOnFire() { return new OnFireGenerator(this).GetEnumerator(); }

	public IEnumerator fnSyncTest() { return new SyncTestGenerator(this).GetEnumerator(); }

	/// <summary>
	/// First step of the sync round trip: the owner broadcasts its current position so the server's
	/// copy can compare it with its own.
	/// </summary>
	[RPC]
	public void RCPAddSync1()
	{
		if (bIAmOwner)
		{
			if (!TheTransform)
			{
				TheTransform = transform;
			}
			networkView.RPC("RCPAddSync2", RPCMode.All, TheTransform.position);
		}
	}

	[RPC]
	public void RCPAddSync2(Vector3 tTheTransformSync)
	{
		// The server replies when the player is dead or the two positions are at most 35 units
		// apart. A live player 40 units off gets no reply, leaving iTheSync unchanged on the
		// owner.
		if (bIAmServer)
		{
			if (!TheTransform)
			{
				TheTransform = transform;
			}
			iTempSyncDistance = Vector3.Distance(tTheTransformSync, TheTransform.position);
			if (!(iTempSyncDistance > 35) && bAlive)
			{
				networkView.RPC("RCPAddSync3", RPCMode.All);
			}
			else if (!bAlive)
			{
				networkView.RPC("RCPAddSync3", RPCMode.All);
			}
		}
	}

	[RPC]
	public void RCPAddSync3()
	{
		// Only the owner acts on the reply, clearing iTheSync back to its zero state.
		if (bIAmOwner)
		{
			iTheSync = 0 + TheOffset;
		}
	}

	/// <summary>
	/// Not started from Update here; it wraps its generator like the others.
	/// </summary>
	public IEnumerator fnForceAnim() { return new ForceAnimGenerator(this).GetEnumerator(); }

	public IEnumerator fnSincePlayerAnim() { return new SincePlayerAnimGenerator(this).GetEnumerator(); }
}
