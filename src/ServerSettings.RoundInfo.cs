/*
 * Runs the per-frame round flow for a networked match. Update eases Time.timeScale toward a target
 * and picks the starting section for the owner. It then pushes round state to peers through
 * fnSyncInfo, scores checkpoints in fnCheckpointLogic, and rescales audio pitch to match the time
 * scale. The owner packs every round field into one TheInfo RPC, and other peers copy it into the
 * same fields, so the send and receive argument lists must stay in the same order. Several values
 * are read by name from the LocalSettings component that FindLocalSettings locates. The Joined*
 * methods hold per-player text between calls until JoinedTeam uses and clears it.
 */
using System;

public partial class ServerSettings : global::UnityEngine.MonoBehaviour
{
	public void fnSyncInfo()
	{
		// Only the owning peer broadcasts, and only while iSyncState is 0; fnSyncDelay is started
		// before the send.
		if (networkView.isMine && iSyncState == 0)
		{
			this.StartCoroutine_Auto(this.fnSyncDelay());
			// iTime2 is sent as the negation of iTime, so a receiver gets both the value and its
			// negative, e.g. 30 and -30.
			iTime2 = iTime * (float)-1;
			iMaxPlayers = global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iMaxPlayersTemp"));
			sServerVoteStatus = ((string)global::Boo.Lang.Runtime.RuntimeServices.Coerce(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sServerVoteStatus"), typeof(string)));
			iSectionVariant = global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iSectionVariant"));
			// The arguments are positional and must match the TheInfo parameter list one for one
			// in order and type. RPCMode.All also delivers the call back to the sender.
			networkView.RPC("TheInfo", global::UnityEngine.RPCMode.All, iTime, iLevel, iSection, ServerMaxLife, ServerMultiplyHealth, iTreesServer, iObjectsServer, iMaxCheckpoints, iMaxSections, iCheck1Percent, bCheck1Locked, vCheck1Vector, iCheck1Team, iCheck2Percent, bCheck2Locked, vCheck2Vector, iCheck2Team, iCheck3Percent, bCheck3Locked, vCheck3Vector, iCheck3Team, iCheck4Percent, bCheck4Locked, vCheck4Vector, iCheck4Team, iCheck5Percent, bCheck5Locked, vCheck5Vector, iCheck5Team, iCheck6Percent, bCheck6Locked, vCheck6Vector, iCheck6Team, Team1Spawn, Team2Spawn, iTeam1Wins, iTeam2Wins, PlayerTeamReq, iInLastCall, iLastCallTeamFavor, iSendRate, iLastCallMusicState, iMaxPlayers, sServerVoteStatus, iSectionVariant, iTime2);
		}
	}

	[global::UnityEngine.RPC]
	public void TheInfo(float tiTime, int tiLevel, int tiSection, int tServerMaxLife, float tServerMultiplyHealth, int tiTreesServer, int tiObjectsServer, int tiMaxCheckpoints, int tiMaxSections, float tiCheck1Percent, bool tbCheck1Locked, global::UnityEngine.Vector3 tvCheck1Vector, int tiCheck1Team, float tiCheck2Percent, bool tbCheck2Locked, global::UnityEngine.Vector3 tvCheck2Vector, int tiCheck2Team, float tiCheck3Percent, bool tbCheck3Locked, global::UnityEngine.Vector3 tvCheck3Vector, int tiCheck3Team, float tiCheck4Percent, bool tbCheck4Locked, global::UnityEngine.Vector3 tvCheck4Vector, int tiCheck4Team, float tiCheck5Percent, bool tbCheck5Locked, global::UnityEngine.Vector3 tvCheck5Vector, int tiCheck5Team, float tiCheck6Percent, bool tbCheck6Locked, global::UnityEngine.Vector3 tvCheck6Vector, int tiCheck6Team, int tTeam1Spawn, int tTeam2Spawn, int tiTeam1Wins, int tiTeam2Wins, int tPlayerTeamReq, int tiInLastCall, int tiLastCallTeamFavor, int tiSendRate, int tiLastCallMusicState, int tiMaxPlayers, string tsServerVoteStatus, float tiSectionVariant, float tiTime2)
	{
		// Both fields are updated on every peer, including the owner that sent the call, before
		// the ownership check below.
		iSinceServerInfo = 0;
		bGotFirstServerPacket = true;
		// The owner already holds these values, so only remote peers copy the payload into their
		// fields.
		if (!networkView.isMine)
		{
			iSectionVariant = tiSectionVariant;
			sServerVoteStatus = tsServerVoteStatus;
			iMaxPlayers = tiMaxPlayers;
			iLastCallMusicState = tiLastCallMusicState;
			iSendRate = tiSendRate;
			iInLastCall = tiInLastCall;
			iLastCallTeamFavor = tiLastCallTeamFavor;
			iTime = tiTime;
			iLevel = tiLevel;
			iSection = tiSection;
			ServerMaxLife = tServerMaxLife;
			ServerMultiplyHealth = tServerMultiplyHealth;
			iTreesServer = tiTreesServer;
			iObjectsServer = tiObjectsServer;
			iMaxCheckpoints = tiMaxCheckpoints;
			iMaxSections = tiMaxSections;
			iCheck1Percent = tiCheck1Percent;
			bCheck1Locked = tbCheck1Locked;
			vCheck1Vector = tvCheck1Vector;
			iCheck1Team = tiCheck1Team;
			iCheck2Percent = tiCheck2Percent;
			bCheck2Locked = tbCheck2Locked;
			vCheck2Vector = tvCheck2Vector;
			iCheck2Team = tiCheck2Team;
			iCheck3Percent = tiCheck3Percent;
			bCheck3Locked = tbCheck3Locked;
			vCheck3Vector = tvCheck3Vector;
			iCheck3Team = tiCheck3Team;
			iCheck4Percent = tiCheck4Percent;
			bCheck4Locked = tbCheck4Locked;
			vCheck4Vector = tvCheck4Vector;
			iCheck4Team = tiCheck4Team;
			iCheck5Percent = tiCheck5Percent;
			bCheck5Locked = tbCheck5Locked;
			vCheck5Vector = tvCheck5Vector;
			iCheck5Team = tiCheck5Team;
			iCheck6Percent = tiCheck6Percent;
			bCheck6Locked = tbCheck6Locked;
			vCheck6Vector = tvCheck6Vector;
			iCheck6Team = tiCheck6Team;
			Team1Spawn = tTeam1Spawn;
			Team2Spawn = tTeam2Spawn;
			iTeam1Wins = tiTeam1Wins;
			iTeam2Wins = tiTeam2Wins;
			PlayerTeamReq = tPlayerTeamReq;
			iTime2 = tiTime2;
		}
	}

	public void LateUpdate()
	{
		// This fires only on the frame where Update has just brought the counter to 1, so sections
		// are switched off once after startup. After that the counter stays clamped at 10.
		if (iStartCount == 1)
		{
			this.fnSetAllSections(false);
		}
	}

	public void fnRewindSound()
	{
		AudioSource9.clip = SCRewind;
		// The random pitch is kept in AudioSource9Pitch as the base value, so fnAudioPitch can
		// rescale it with the time scale without losing the random choice.
		AudioSource9.pitch = global::UnityEngine.Random.Range(0.7f, 1.3f);
		AudioSource9Pitch = AudioSource9.pitch;
		AudioSource9.Play();
	}

	[global::UnityEngine.RPC]
	public void RPCRewind()
	{
		// The state is cleared before fnRewind starts, so each new rewind begins from state 0.
		ifnRewindState = 0;
		this.StartCoroutine_Auto(this.fnRewind());
	}

	public void fnDebug()
	{
		// Chat state is refreshed from LocalSettings only when the component has been found.
		// Otherwise the last values are kept.
		if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript))
		{
			iSinceChat = global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iSinceChat"));
			iShowChat = global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iShowChat"));
		}
		// The debug keys act only when iShowChat minus TheOffset is below 2 and at least 0.5
		// seconds have passed since the last chat, so typing does not trigger them.
		if (iShowChat - TheOffset < 2 && !(iSinceChat < 0.5f))
		{
			if (global::UnityEngine.Input.GetKeyDown("6"))
			{
				networkView.RPC("RPCTemporalIncursion", global::UnityEngine.RPCMode.All);
			}
			if (global::UnityEngine.Input.GetKey("q"))
			{
				// Holding q overrides the target that Update set earlier in the same frame, so
				// time eases toward 0.19 only while the key is held.
				iTargetTime = 0.19f;
			}
		}
	}

	/// <summary>
	/// Each playing source gets its stored base pitch times Time.timeScale. For example, a base of
	/// 1.1 at a time scale of 0.45 gives 0.495, so sounds slow down along with the game.
	/// </summary>
	public void fnAudioPitch()
	{
		if (AudioSource1.isPlaying)
		{
			AudioSource1.pitch = AudioSource1Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource2.isPlaying)
		{
			AudioSource2.pitch = AudioSource2Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource3.isPlaying)
		{
			AudioSource3.pitch = AudioSource3Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource4.isPlaying)
		{
			AudioSource4.pitch = AudioSource4Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource5.isPlaying)
		{
			AudioSource5.pitch = AudioSource5Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource6.isPlaying)
		{
			AudioSource6.pitch = AudioSource6Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource7.isPlaying)
		{
			AudioSource7.pitch = AudioSource7Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource8.isPlaying)
		{
			AudioSource8.pitch = AudioSource8Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource9.isPlaying)
		{
			AudioSource9.pitch = AudioSource9Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource10.isPlaying)
		{
			AudioSource10.pitch = AudioSource10Pitch * global::UnityEngine.Time.timeScale;
		}
		if (AudioSource11.isPlaying)
		{
			AudioSource11.pitch = AudioSource11Pitch * global::UnityEngine.Time.timeScale;
		}
	}

	public void Update()
	{
		if (!global::Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript))
		{
			this.FindLocalSettings();
		}
		// The target is reset every frame, so any slowdown from iRewindEffect or the debug key
		// lasts only while its condition holds.
		iTimeChangeRate = 0.5001f;
		if (iRewindEffect - TheOffset == 1)
		{
			iTargetTime = 0.45f;
		}
		else
		{
			iTargetTime = 1f;
		}
		// Debug input is enabled in the editor, or when sPlayer1Debug minus TheOffset is at least
		// 431.
		if ((global::UnityEngine.Application.isEditor) || global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Debug"), TheOffset), 431)))
		{
			this.fnDebug();
		}
		// iActualTime moves toward the target at iTimeChangeRate per second and is clamped so it
		// never overshoots. Going from 1 to 0.45 takes about 0.55 / 0.5001 ≈ 1.1 seconds of
		// deltaTime. Because Time.deltaTime is itself scaled by timeScale, the approach slows as
		// time slows.
		if (iActualTime < iTargetTime)
		{
			iActualTime += iTimeChangeRate * global::UnityEngine.Time.deltaTime;
			if (iActualTime > iTargetTime)
			{
				iActualTime = iTargetTime;
			}
		}
		else if (iActualTime > iTargetTime)
		{
			iActualTime -= iTimeChangeRate * global::UnityEngine.Time.deltaTime;
			if (iActualTime < iTargetTime)
			{
				iActualTime = iTargetTime;
			}
		}
		// The startup counter is clamped at 10 so it cannot overflow, and LateUpdate can test for
		// the single frame where it equals 1.
		iStartCount++;
		if (iStartCount > 10)
		{
			iStartCount = 10;
		}
		this.fnTime();
		// StartCoroutine is called every frame here and below, so a new coroutine instance starts
		// each frame.
		this.StartCoroutine_Auto(this.fnUpdatebIamServer());
		if (global::UnityEngine.Time.timeScale != iActualTime)
		{
			global::UnityEngine.Time.timeScale = iActualTime;
		}
		if (iStartCount >= 0)
		{
			if (global::UnityEngine.Network.peerType != global::UnityEngine.NetworkPeerType.Disconnected)
			{
				// When connected, the owner picks a starting section whenever none is set (section
				// minus TheOffset is 0 or less).
				if (bIAmOwner && iSection - TheOffset <= 0)
				{
					if ((global::UnityEngine.Application.isEditor) || global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Debug"), TheOffset), 431)))
					{
						iSection = iMaxSections;
					}
					else if (!(global::UnityEngine.Random.Range(0.0001f, 2.0001f) > (float)1))
					{
						iSection = 1 + TheOffset;
					}
					else
					{
						iSection = iMaxSections;
					}
					// The integer Random.Range excludes its upper bound, so Range(1, 2) always
					// returns 1 and the direction is 1 plus TheOffset.
					iSectionDirection = global::UnityEngine.Random.Range(1, 2) + TheOffset;
					iTreesServerLast = -1;
					iObjectsServerLast = -1;
				}
			}
			else if (iSection - TheOffset != 0)
			{
				iSection = 0 + TheOffset;
				iTreesServerLast = -1;
				iObjectsServerLast = -1;
			}
			// The sync, section, checkpoint and score steps run only when the startup counter is
			// at or above 0.
			this.fnSyncInfo();
			this.StartCoroutine_Auto(this.fnCheckSections());
			this.fnCheckpointLogic();
			this.StartCoroutine_Auto(this.fnCreateScores());
			this.StartCoroutine_Auto(this.fnCleanupScores());
			if (global::UnityEngine.Network.peerType != global::UnityEngine.NetworkPeerType.Disconnected)
			{
				this.StartCoroutine_Auto(this.fnNewMissionSamples());
				this.StartCoroutine_Auto(this.fnRequiresCaptureSounds());
				this.StartCoroutine_Auto(this.fnCheckpointCaptureSounds());
				if (bIAmOwner)
				{
					this.LastCallCount();
				}
			}
		}
		this.fnLastCallMusic();
		this.fnAudioPitch();
		this.StartCoroutine_Auto(this.fnSendRate());
		this.fnNewChat();
		// iNewChat is read after fnNewChat has run, so that method sees the value from the
		// previous frame.
		iNewChat = global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iNewChat"));
		if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "bSFX")))
		{
			iSFX = 1;
		}
		else
		{
			iSFX = 0;
		}
		// On a connected server the local seconds counter grows by scaled deltaTime times 1.0001
		// each frame, and the server timing coroutines are started.
		if (bIAmServer && !bDisconnected)
		{
			object dedicated = global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "bDedicated");
			iServerLocalSecondsCount += (float)1.0001 * global::UnityEngine.Time.deltaTime;
			this.StartCoroutine_Auto(this.fnServerSpeedCheckPHP());
			this.StartCoroutine_Auto(this.fnServerTime());
		}
	}

	public void ForceSectionEnd()
	{
		// The request goes to every peer, but only the owner's RPCForceSectionEnd acts on it.
		networkView.RPC("RPCForceSectionEnd", global::UnityEngine.RPCMode.All);
	}

	[global::UnityEngine.RPC]
	public void RPCForceSectionEnd()
	{
		if (bIAmOwner)
		{
			// Section end is started with 0 plus TheOffset, unlike the checkpoint logic, which
			// passes 1 or 2 plus TheOffset.
			this.StartCoroutine_Auto(this.fnSectionEnd(0 + TheOffset));
		}
	}

	[global::UnityEngine.RPC]
	public void RPCSectionUpdate(int tiSection)
	{
		// The received section is stored before fnCheckSections starts, so that coroutine sees the
		// new value.
		iSection = tiSection;
		this.StartCoroutine_Auto(this.fnCheckSections());
	}

	[global::UnityEngine.RPC]
	public void RPCRespawn()
	{
		// Sends Respawn to this object and all its children. DontRequireReceiver means objects
		// without a Respawn method are skipped without an error.
		BroadcastMessage("Respawn", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

	public void fnCheckpointLogic()
	{
		// Runs only on the owner, while connected, inside an active section, with no buffer
		// pending and no section end in progress. The buffer coroutine is started first, so later
		// calls wait on iCheckpointLogicBuffer.
		if (networkView.isMine && iSection - TheOffset > 0 && global::UnityEngine.Network.peerType != global::UnityEngine.NetworkPeerType.Disconnected && iCheckpointLogicBuffer == 0 && iSectionEnd == 0)
		{
			this.StartCoroutine_Auto(this.fnCheckpointLogicBuffer());
			ifnCheckpointLogic++;
			if (ifnCheckpointLogic > 10000)
			{
				ifnCheckpointLogic = 10000;
			}
			// All locks are cleared at the start of each pass and recomputed from current
			// ownership, so a lock lasts only while its condition holds.
			bCheck1Locked = false;
			bCheck2Locked = false;
			bCheck3Locked = false;
			bCheck4Locked = false;
			bCheck5Locked = false;
			bCheck6Locked = false;
			iBeretsPointsTotal = 0;
			iRenegadesPointsTotal = 0;
			// Point totals count only checkpoints 1 to 4. A team value of 1 adds to
			// iBeretsPointsTotal and 2 adds to iRenegadesPointsTotal.
			if (iCheck1Team == 1)
			{
				iBeretsPointsTotal++;
			}
			if (iCheck2Team == 1)
			{
				iBeretsPointsTotal++;
			}
			if (iCheck3Team == 1)
			{
				iBeretsPointsTotal++;
			}
			if (iCheck4Team == 1)
			{
				iBeretsPointsTotal++;
			}
			if (iCheck1Team == 2)
			{
				iRenegadesPointsTotal++;
			}
			if (iCheck2Team == 2)
			{
				iRenegadesPointsTotal++;
			}
			if (iCheck3Team == 2)
			{
				iRenegadesPointsTotal++;
			}
			if (iCheck4Team == 2)
			{
				iRenegadesPointsTotal++;
			}
			// Spawn and lock rules apply only when the checkpoint count minus TheOffset is 4. With
			// any other count, both spawn fields keep their previous values.
			if (iMaxCheckpoints - TheOffset == 4)
			{
				Team1Spawn = 0;
				iTT = 1;
				// Team 1 winning takes checkpoints 1, 3 and 4. It locks 2 to 4, forces their
				// percent to -100 plus TheOffset, spawns at 2, and starts a section end for team
				// 1.
				if (iCheck1Team == iTT && iCheck3Team == iTT && iCheck4Team == iTT)
				{
					bCheck2Locked = true;
					bCheck3Locked = true;
					bCheck4Locked = true;
					iCheck2PercentForce = -100 + TheOffset;
					iCheck3PercentForce = -100 + TheOffset;
					iCheck4PercentForce = -100 + TheOffset;
					Team1Spawn = 2;
					this.StartCoroutine_Auto(this.fnSectionEnd(1 + TheOffset));
				}
				else if (iCheck2Team == iTT && iCheck4Team == iTT)
				{
					bCheck3Locked = true;
					bCheck4Locked = true;
					iCheck3PercentForce = -100 + TheOffset;
					iCheck4PercentForce = -100 + TheOffset;
					// With 2 and 4 held, the spawn moves forward to 2 only once checkpoint 2's
					// percent minus TheOffset is at or below -50. Otherwise it stays at 3.
					if (!(iCheck2Percent - (float)TheOffset > (float)-50))
					{
						Team1Spawn = 2;
					}
					else
					{
						Team1Spawn = 3;
					}
				}
				else if (iCheck3Team == iTT && iCheck4Team == iTT)
				{
					bCheck4Locked = true;
					iCheck4PercentForce = -100 + TheOffset;
					if (!(iCheck3Percent - (float)TheOffset > (float)-50))
					{
						Team1Spawn = 3;
					}
					else
					{
						Team1Spawn = 4;
					}
				}
				else if (iCheck4Team == iTT)
				{
					Team1Spawn = 4;
				}
				else
				{
					Team1Spawn = 4;
				}
				Team2Spawn = 0;
				iTT = 2;
				// Team 2 mirrors team 1 from the other end. Holding 1, 2 and 4 locks 1 to 3,
				// forces +100 plus TheOffset, spawns at 3 and ends the section for team 2.
				if (iCheck1Team == iTT && iCheck2Team == iTT && iCheck4Team == iTT)
				{
					bCheck1Locked = true;
					bCheck2Locked = true;
					bCheck3Locked = true;
					iCheck1PercentForce = 100 + TheOffset;
					iCheck2PercentForce = 100 + TheOffset;
					iCheck3PercentForce = 100 + TheOffset;
					Team2Spawn = 3;
					this.StartCoroutine_Auto(this.fnSectionEnd(2 + TheOffset));
				}
				else if (iCheck1Team == iTT && iCheck3Team == iTT)
				{
					bCheck1Locked = true;
					bCheck2Locked = true;
					iCheck1PercentForce = 100 + TheOffset;
					iCheck2PercentForce = 100 + TheOffset;
					// With 1 and 3 held, team 2 spawns at 3 once checkpoint 3's percent minus
					// TheOffset reaches 50 or more. Otherwise it spawns at 2.
					if (!(iCheck3Percent - (float)TheOffset < (float)50))
					{
						Team2Spawn = 3;
					}
					else
					{
						Team2Spawn = 2;
					}
				}
				else if (iCheck1Team == iTT && iCheck2Team == iTT)
				{
					bCheck1Locked = true;
					iCheck1PercentForce = 100 + TheOffset;
					if (!(iCheck2Percent - (float)TheOffset < (float)50))
					{
						Team2Spawn = 2;
					}
					else
					{
						Team2Spawn = 1;
					}
				}
				else if (iCheck1Team == iTT)
				{
					Team2Spawn = 1;
				}
				else
				{
					Team2Spawn = 1;
				}
			}
			// The outer condition requires iSectionEnd to be 0, so this block runs only if a
			// section-end coroutine started above changed iSectionEnd before its first yield.
			if (iSectionEnd != 0)
			{
				bCheck1Locked = true;
				bCheck2Locked = true;
				bCheck3Locked = true;
				bCheck4Locked = true;
				bCheck5Locked = true;
				bCheck6Locked = true;
			}
		}
	}

	public void fnSetAllSections(bool bTDisable)
	{
		// Offline, the section count comes from the level's child transform at index iLevelLast
		// minus TheOffset. Child 0 is skipped, and every other child is counted and set to the
		// passed active state.
		if (global::UnityEngine.Network.peerType == global::UnityEngine.NetworkPeerType.Disconnected)
		{
			iLevelTemp = iLevelLast - TheOffset;
			iTempTransform3 = ((global::UnityEngine.Component)transform.GetChild(iLevelTemp)).transform;
			iMaxSections = 0;
			for (int i = 0; i < iTempTransform3.childCount; i++)
			{
				if (i != 0)
				{
					iMaxSections++;
					((global::UnityEngine.Component)((global::UnityEngine.Component)iTempTransform3.GetChild(i)).transform).gameObject.SetActiveRecursively(bTDisable);
				}
			}
			// For example, a level transform with 5 children gives 4 sections plus TheOffset.
			// Online, the count is fixed at 7 plus TheOffset.
			iMaxSections += TheOffset;
		}
		else
		{
			iMaxSections = 7 + TheOffset;
		}
	}

	public void FindLocalSettings()
	{
		// The object lookup by name and the component lookup each run only while their reference
		// is still empty.
		if (this.LocalSettings == null)
		{
			this.LocalSettings = global::UnityEngine.GameObject.Find("_Local_Settings");
		}
		if ((bool)this.LocalSettings && global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(LocalSettingsScript, null))
		{
			LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
		}
	}

	public void UpdateTreesAndObjects()
	{
		this.FindLocalSettings();
		// Only the owner, or any instance when offline, copies the tree and object settings from
		// LocalSettings.
		if (networkView.isMine || global::UnityEngine.Network.peerType == global::UnityEngine.NetworkPeerType.Disconnected)
		{
			if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(LocalSettingsScript, null))
			{
				iTreesServer = global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iTrees"));
				iObjectsServer = global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(global::Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iObjects"));
			}
		}
	}

	public void fnPhysicsOn(bool bTurnPOn)
	{
		if (bTurnPOn)
		{
			// On means standard downward gravity and a small penetration penalty threshold. Off
			// means zero gravity and a threshold of 10000.
			global::UnityEngine.Physics.gravity = new global::UnityEngine.Vector3(0, 9.81f * (float)-1, 0);
			global::UnityEngine.Physics.minPenetrationForPenalty = 0.01f;
		}
		else
		{
			global::UnityEngine.Physics.gravity = new global::UnityEngine.Vector3(0, 0, 0);
			global::UnityEngine.Physics.minPenetrationForPenalty = (float)10000;
		}
	}

	public void fnResetVars()
	{
		// Most fields are reset relative to TheOffset, while the spawn fields and PlayerTeamReq
		// are set to plain values.
		iTimeViolation = TheOffset;
		iSinceServerInfo = 0;
		iChatTeam = -1 + TheOffset;
		iLevel = TheOffset + 1;
		iLevelLast = TheOffset + 1;
		iSection = TheOffset;
		iSectionLast = TheOffset;
		iSectionDirection = TheOffset;
		iMaxCheckpoints = TheOffset + 0;
		iMaxSections = TheOffset + 1;
		Team1Spawn = 0;
		Team2Spawn = 0;
		// This adds rather than assigns, so each call shifts iCheckpointDistance by TheOffset
		// again.
		iCheckpointDistance += TheOffset;
		PlayerTeamReq = 1;
		iTeam1Wins = TheOffset;
		iTeam2Wins = TheOffset;
	}

	public void Start()
	{
		((global::UnityEngine.Component)OldDistructoObjects).gameObject.SetActiveRecursively(false);
		((global::UnityEngine.Component)NewDistructoObjects).gameObject.SetActiveRecursively(true);
		// The integer Random.Range excludes its upper bound, so the starting music choice is 1 or
		// 2.
		iLastCallMusicLast = global::UnityEngine.Random.Range(1, 3);
		this.FindLocalSettings();
		this.StartCoroutine_Auto(this.fnUpdatebIamServer());
		// Variables are reset after LocalSettings is looked up and before trees and objects are
		// read, so UpdateTreesAndObjects works on freshly reset state.
		this.fnResetVars();
		this.UpdateTreesAndObjects();
		this.StartCoroutine_Auto(this.fnResetCheckpoint());
	}

	public void JoinedCountry(string tTempCountry)
	{
		sTempCountry = tTempCountry;
	}

	public void JoinedStatus(int tsTempStatus)
	{
		// Codes with no matching branch, such as 4, 7 to 9, or 13, leave the status empty, so no
		// status bracket is added.
		sTempStatus = string.Empty;
		if (tsTempStatus - TheOffset == 1)
		{
			sTempStatus = "Sponsored";
		}
		else if (tsTempStatus - TheOffset == 2)
		{
			sTempStatus = "VIP";
		}
		else if (tsTempStatus - TheOffset == 3)
		{
			sTempStatus = "ELITE";
		}
		else if (tsTempStatus - TheOffset == 5)
		{
			sTempStatus = "Event Winner";
		}
		else if (tsTempStatus - TheOffset == 6)
		{
			sTempStatus = "Tournament Winner";
		}
		else if (tsTempStatus - TheOffset == 10)
		{
			sTempStatus = "STAFF";
		}
		else if (tsTempStatus - TheOffset == 11)
		{
			sTempStatus = "NWO";
		}
		else if (tsTempStatus - TheOffset == 12)
		{
			sTempStatus = "MODERATOR";
		}
		else if (tsTempStatus - TheOffset == 14)
		{
			sTempStatus = "ADMIN";
		}
		else if (tsTempStatus - TheOffset == 15)
		{
			sTempStatus = "SYSOP";
		}
	}

	public void JoinedStatus2(int tsTempStatus2)
	{
		sTempStatus2 = string.Empty;
		// Only codes 4, 5 and 6 minus TheOffset produce a second label. Any other code leaves it
		// empty.
		if (tsTempStatus2 - TheOffset == 4)
		{
			sTempStatus2 = "Ambassador";
		}
		else if (tsTempStatus2 - TheOffset == 5)
		{
			sTempStatus2 = "Event Winner";
		}
		else if (tsTempStatus2 - TheOffset == 6)
		{
			sTempStatus2 = "Tournament Winner";
		}
	}

	public void JoinedRank(int tiTempRank)
	{
		// A rank of 0 or below minus TheOffset is left out of the join line.
		iTempRank = tiTempRank - TheOffset;
	}

	public void JoinedTeam(string sTempName)
	{
		// The first line includes both status labels, the rank and the country. For example, VIP
		// at rank 7 reads "** X (VIP) (rank 7) joined the game from: C". It is sent with a final
		// argument of 1.
		sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("** ", sTempName);
		if (sTempStatus != string.Empty)
		{
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " ("), sTempStatus), ")");
		}
		if (sTempStatus2 != string.Empty)
		{
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " ("), sTempStatus2), ")");
		}
		if (iTempRank > 0)
		{
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " (rank "), iTempRank.ToString()), ")");
		}
		sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " joined the game");
		if (sTempCountry != string.Empty)
		{
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " from: "), sTempCountry);
		}
		networkView.RPC("RPCChat", global::UnityEngine.RPCMode.All, sJoinedLine, -1, 1);
		sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("** ", sTempName);
		// The second line replaces any non-empty status with "Beta Tester", omits the second
		// status, ends with a period, and is sent with a final argument of 0.
		if (sTempStatus != string.Empty)
		{
			sTempStatus = "Beta Tester";
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " ("), sTempStatus), ")");
		}
		if (iTempRank > 0)
		{
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " (rank "), iTempRank.ToString()), ")");
		}
		sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " joined the game");
		if (sTempCountry != string.Empty)
		{
			sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, " from: "), sTempCountry);
		}
		sJoinedLine = global::Boo.Lang.Runtime.RuntimeServices.op_Addition(sJoinedLine, ".");
		networkView.RPC("RPCChat", global::UnityEngine.RPCMode.All, sJoinedLine, -1, 0);
		// The per-player temporaries are cleared here, so JoinedCountry, JoinedStatus,
		// JoinedStatus2 and JoinedRank must be called again before the next JoinedTeam.
		sTempCountry = string.Empty;
		sTempStatus = string.Empty;
		sTempStatus2 = string.Empty;
		iTempRank = 0;
		networkView.RPC("RPCJoinedTeam", global::UnityEngine.RPCMode.All, sTempName);
		if (bIAmServer)
		{
			iSincePlayerActivity = 0;
		}
	}
}
