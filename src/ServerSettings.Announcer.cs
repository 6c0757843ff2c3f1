/*
 * Plays announcer audio and spawns wave effects for checkpoint and last-call events. Each event
 * arrives through an [RPC] method on ServerSettings that wraps a Boo generator. Every generator
 * class only copies its arguments and the owning ServerSettings, and its nested enumerator does
 * the work in MoveNext. There, the opening step runs in the default branch, Yield(n, wait) records
 * the case to resume at and returns true, and Yield(1, null) followed by false ends the run. All
 * of them write straight into the owner's audio sources, clips, pitch mirrors and last-call
 * fields, so overlapping runs share that state.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ServerSettings : MonoBehaviour {

	/// <summary>
	/// Asks for a blue-wave capture prompt at checkpoint iTBPoint; only players whose
	/// offset-adjusted team equals iTBTeam hear or see anything.
	/// </summary>
	[RPC]
	public IEnumerator RPCRequirePointSound1(int iTBTeam, int iTBPoint) {
		return new ServerSettings.RPCRequirePointSound1Coroutine(iTBTeam, iTBPoint, this).GetEnumerator();
	}

	/// <summary>
	/// Same request as RPCRequirePointSound1, but the wave spawned at the checkpoint is the red
	/// prefab.
	/// </summary>
	[RPC]
	public IEnumerator RPCRequirePointSound2(int iTBTeam, int iTBPoint) {
		return new ServerSettings.RPCRequirePointSound2Coroutine(iTBTeam, iTBPoint, this).GetEnumerator();
	}

	/// <summary>
	/// Announces a checkpoint change of kind sCSoundSate for checkpoint iTCheck at vCSVec; the sign
	/// of iTPer picks the wave colour.
	/// </summary>
	[RPC]
	public IEnumerator SCSound(int sCSoundSate, Vector3 vCSVec, int iTCheck, float iTPer) {
		return new ServerSettings.SCSoundCoroutine(sCSoundSate, vCSVec, iTCheck, iTPer, this).GetEnumerator();
	}

	/// <summary>
	/// Five-minute warning; tiLastCallAlarmLast selects one of three voice clips.
	/// </summary>
	[RPC]
	public IEnumerator RPCLastCallWarning(int tiLastCallAlarmLast) {
		return new ServerSettings.RPCLastCallWarningCoroutine(tiLastCallAlarmLast, this).GetEnumerator();
	}

	/// <summary>
	/// Starts last-call music and the favored-team announcement; tiLastCallTeamFavor is a team
	/// number that still includes TheOffset.
	/// </summary>
	[RPC]
	public IEnumerator RPCLastCall(int tiLastCallMusicLast, int tiLastCallTeamFavor) {
		return new ServerSettings.RPCLastCallCoroutine(tiLastCallMusicLast, tiLastCallTeamFavor, this).GetEnumerator();
	}

	/// <summary>
	/// Ends last call, and on the owning instance starts the section end three seconds later.
	/// </summary>
	[RPC]
	public IEnumerator RPCLastCallEnd() {
		return new ServerSettings.RPCLastCallEndCoroutine(this).GetEnumerator();
	}

	internal sealed partial class RPCRequirePointSound1Coroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			// Each call builds a fresh enumerator from the stored arguments, so enumerating twice
			// plays the sequence twice with no shared progress.
			return new ServerSettings.RPCRequirePointSound1Coroutine.BlueCaptureRequestEnumerator(team, point, owner);
		}

		[SerializableAttribute]
		internal sealed class BlueCaptureRequestEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {

			internal int team;

			internal int point;

			internal ServerSettings owner;

			public BlueCaptureRequestEnumerator(int iTBTeam, int iTBPoint, ServerSettings self_) {
				this.team = iTBTeam;
				this.point = iTBPoint;
				this.owner = self_;
			}

			/// <summary>
			/// Two steps: first a team filter and soft beeps followed by a 2-second pause, then the
			/// point announcement and a blue wave. Players on another team, or with no local
			/// settings, finish at once with nothing played.
			/// </summary>
			public override bool MoveNext () {
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					// A point outside 1–4 leaves the previous clip and the previous vReqPointVec
					// on the owner, so the last announced point is replayed and gets the wave
					// again.
					if (this.point == 1)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint1RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck1Transform2.position;
					}
					else if (this.point == 2)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint2RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck2Transform2.position;
					}
					else if (this.point == 3)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint3RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck3Transform2.position;
					}
					else if (this.point == 4)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint4RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck4Transform2.position;
					}
					if (!RuntimeServices.EqualityOperator(this.owner.vReqPointVec, null))
					{
						// The wave uses the ServerSettings object's rotation; clone_wave_prefab
						// keeps only the most recently spawned instance.
						this.owner.clone_wave_prefab = (Transform)UnityEngine.Object.Instantiate(this.owner.WaveBluePrefab, this.owner.vReqPointVec, this.owner.transform.rotation);
					}
					// Pitch goes back to 1 because the beep step left a random pitch on the same
					// source.
					this.owner.AudioSource4.pitch = 1f;
					this.owner.AudioSource4Pitch = this.owner.AudioSource4.pitch;
					this.owner.AudioSource4.Play();
					break;
				default:
					// LocalSettingsScript is read by name through RuntimeServices. Example:
					// sPlayer1Team 12 with TheOffset 10 gives 2, so only a request with team 2
					// passes.
					bool bIsTeam = !RuntimeServices.EqualityOperator(this.owner.LocalSettingsScript, null) && RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.owner.LocalSettingsScript, "sPlayer1Team"), this.owner.TheOffset), this.team);
					if (bIsTeam)
					{
						this.owner.AudioSource4.clip = this.owner.SCSoftBeeps;
						// The random pitch from 0.7 to 1.3 varies the beeps per request, and
						// AudioSource4Pitch mirrors whatever pitch was applied.
						this.owner.AudioSource4.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
						this.owner.AudioSource4Pitch = this.owner.AudioSource4.pitch;
						this.owner.AudioSource4.Play();
						return Yield(2, new UnityEngine.WaitForSeconds(2f));
					}
					break;
				}
				// Marks the run finished; a later MoveNext lands in case 1 and returns false.
				Yield(1, null);
				return false;
			}
		}
	}

	[SerializableAttribute]
	internal sealed class RPCRequirePointSound2Coroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		internal int team;

		internal int point;

		internal ServerSettings owner;

		public RPCRequirePointSound2Coroutine(int iTBTeam, int iTBPoint, ServerSettings self_) {
			this.team = iTBTeam;
			this.point = iTBPoint;
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			return new ServerSettings.RPCRequirePointSound2Coroutine.RedCaptureRequestEnumerator(
				this.team, 
				this.point, 
				this.owner);
		}

		[SerializableAttribute]
		internal sealed class RedCaptureRequestEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {

			internal int team;

			internal int point;

			internal ServerSettings owner;

			public RedCaptureRequestEnumerator(int iTBTeam, int iTBPoint, ServerSettings self_) {
				this.team = iTBTeam;
				this.point = iTBPoint;
				this.owner = self_;
			}

			/// <summary>
			/// Same two-step sequence and team filter as the blue request; the only difference is
			/// that WaveRedPrefab is spawned.
			/// </summary>
			public override bool MoveNext () {
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					if (this.point == 1)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint1RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck1Transform2.position;
					}
					else if (this.point == 2)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint2RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck2Transform2.position;
					}
					else if (this.point == 3)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint3RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck3Transform2.position;
					}
					else if (this.point == 4)
					{
						this.owner.AudioSource4.clip = this.owner.SCPoint4RequiresCapture;
						this.owner.vReqPointVec = this.owner.iCheck4Transform2.position;
					}
					if (!RuntimeServices.EqualityOperator(this.owner.vReqPointVec, null))
					{
						this.owner.clone_wave_prefab = (Transform)UnityEngine.Object.Instantiate(this.owner.WaveRedPrefab, this.owner.vReqPointVec, this.owner.transform.rotation);
					}
					this.owner.AudioSource4.pitch = 1f;
					this.owner.AudioSource4Pitch = this.owner.AudioSource4.pitch;
					this.owner.AudioSource4.Play();
					break;
				default:
					bool bIsTeam = !RuntimeServices.EqualityOperator(this.owner.LocalSettingsScript, null) && RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.owner.LocalSettingsScript, "sPlayer1Team"), this.owner.TheOffset), this.team);
					if (bIsTeam)
					{
						this.owner.AudioSource4.clip = this.owner.SCSoftBeeps;
						this.owner.AudioSource4.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
						this.owner.AudioSource4Pitch = this.owner.AudioSource4.pitch;
						this.owner.AudioSource4.Play();
						return Yield(2, new UnityEngine.WaitForSeconds(2f));
					}
					break;
				}
				Yield(1, null);
				return false;
			}
		}
	}

	[SerializableAttribute]
	internal sealed class SCSoundCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		/// <summary>
		/// Arguments held until GetEnumerator copies them into each new enumerator.
		/// </summary>
		internal int soundState;

		internal Vector3 position;

		internal int checkpoint;

		internal float percent;

		internal ServerSettings owner;

		public SCSoundCoroutine(int sCSoundSate, Vector3 vCSVec, int iTCheck, float iTPer, ServerSettings self_) {
			this.soundState = sCSoundSate;
			this.position = vCSVec;
			this.checkpoint = iTCheck;
			this.percent = iTPer;
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			return new ServerSettings.SCSoundCoroutine.CheckpointSoundEnumerator(
				this.soundState, 
				this.position, 
				this.checkpoint, 
				this.percent, 
				this.owner);
		}

		[SerializableAttribute]
		internal sealed class CheckpointSoundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {

			internal int soundState;

			internal Vector3 position;

			internal int checkpoint;

			internal float percent;

			internal ServerSettings owner;

			public CheckpointSoundEnumerator(int sCSoundSate, Vector3 vCSVec, int iTCheck, float iTPer, ServerSettings self_) {
				this.soundState = sCSoundSate;
				this.position = vCSVec;
				this.checkpoint = iTCheck;
				this.percent = iTPer;
				this.owner = self_;
			}

			/// <summary>
			/// Local player's team with TheOffset removed. MoveNext reaches the callers only after
			/// confirming LocalSettingsScript is not null.
			/// </summary>
			private object LocalTeam () {
				return RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.owner.LocalSettingsScript, "sPlayer1Team"), this.owner.TheOffset);
			}

			/// <summary>
			/// Blue side covers every adjusted team at or below 1, including 0 and negatives, while
			/// red covers 2 and up, so any integer team falls on exactly one side.
			/// </summary>
			private bool IsBlueSide () {
				return RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", this.LocalTeam(), 1));
			}

			private bool IsRedSide () {
				return RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", this.LocalTeam(), 2));
			}

			/// <summary>
			/// Maps checkpoint 1–4 to the matching clip; any other checkpoint yields null, which
			/// later suppresses the voice line.
			/// </summary>
			private AudioClip CheckpointClip (AudioClip check1, AudioClip check2, AudioClip check3, AudioClip check4) {
				if (this.checkpoint == 1)
				{
					return check1;
				}
				if (this.checkpoint == 2)
				{
					return check2;
				}
				if (this.checkpoint == 3)
				{
					return check3;
				}
				if (this.checkpoint == 4)
				{
					return check4;
				}
				return null;
			}

			/// <summary>
			/// Picks the alarm for AudioSource7 and the voice line for AudioSource6. States 1 and 5
			/// mirror each other: state 1 is a capture for blue-side players and a loss for
			/// red-side players, and state 5 is the reverse. States 2/6 (falling) and 3/7 (rising)
			/// give every player the alarm but give the voice only to blue side for 2 and 3 and
			/// only to red side for 6 and 7. Any other state leaves both clips null.
			/// </summary>
			private void SelectClips () {
				if (this.soundState == 1 && this.IsBlueSide())
				{
					this.owner.AudioSource7.clip = this.owner.AlarmCaptured;
					this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Cap, this.owner.SCheck2Cap, this.owner.SCheck3Cap, this.owner.SCheck4Cap);
				}
				else if (this.soundState == 1 && this.IsRedSide())
				{
					this.owner.AudioSource7.clip = this.owner.AlarmLost;
					this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Lost, this.owner.SCheck2Lost, this.owner.SCheck3Lost, this.owner.SCheck4Lost);
				}
				else if (this.soundState == 5 && this.IsRedSide())
				{
					this.owner.AudioSource7.clip = this.owner.AlarmCaptured;
					this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Cap, this.owner.SCheck2Cap, this.owner.SCheck3Cap, this.owner.SCheck4Cap);
				}
				else if (this.soundState == 5 && this.IsBlueSide())
				{
					this.owner.AudioSource7.clip = this.owner.AlarmLost;
					this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Lost, this.owner.SCheck2Lost, this.owner.SCheck3Lost, this.owner.SCheck4Lost);
				}
				else if (this.soundState == 2)
				{
					this.owner.AudioSource7.clip = this.owner.AlarmFalling;
					if (this.IsBlueSide())
					{
						this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Falling, this.owner.SCheck2Falling, this.owner.SCheck3Falling, this.owner.SCheck4Falling);
					}
				}
				else if (this.soundState == 6)
				{
					this.owner.AudioSource7.clip = this.owner.AlarmFalling;
					if (this.IsRedSide())
					{
						this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Falling, this.owner.SCheck2Falling, this.owner.SCheck3Falling, this.owner.SCheck4Falling);
					}
				}
				else if (this.soundState == 3)
				{
					this.owner.AudioSource7.clip = this.owner.AlarmRising;
					if (this.IsBlueSide())
					{
						this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Rising, this.owner.SCheck2Rising, this.owner.SCheck3Rising, this.owner.SCheck4Rising);
					}
				}
				else if (this.soundState == 7)
				{
					this.owner.AudioSource7.clip = this.owner.AlarmRising;
					if (this.IsRedSide())
					{
						this.owner.AudioSource6.clip = this.CheckpointClip(this.owner.SCheck1Rising, this.owner.SCheck2Rising, this.owner.SCheck3Rising, this.owner.SCheck4Rising);
					}
				}
			}

			/// <summary>
			/// Sequence: gate, alarm and wave, 1.5 s pause, voice line, 5 s hold, then the gate
			/// reopens. A request that arrives while SCSoundDelayState is nonzero, or without local
			/// settings, is dropped rather than queued.
			/// </summary>
			public override bool MoveNext () {
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.owner.AudioSource6.pitch = 1f;
					this.owner.AudioSource6Pitch = this.owner.AudioSource6.pitch;
					// The voice plays 1.5 s after the alarm. It is skipped when no clip was chosen
					// or while a section end or section switch is in progress, but the 5-second
					// hold runs either way.
					bool bCanPlay = this.owner.AudioSource6.clip != null && !(this.owner.ifnSectionEndState > 0) && !(this.owner.iSectionEnd > 0) && !this.owner.bSwitchingSections;
					if (bCanPlay)
					{
						this.owner.AudioSource6.Play();
					}
					return Yield(3, new UnityEngine.WaitForSeconds(5f));
				case 3:
					// Reopens the gate for the next SCSound request.
					this.owner.SCSoundDelayState = 0;
					Yield(1, null);
					return false;
				}
				bool bBusy = this.owner.SCSoundDelayState != 0 || RuntimeServices.EqualityOperator(this.owner.LocalSettingsScript, null);
				if (bBusy)
				{
					Yield(1, null);
					return false;
				}
				// Closing the gate first makes every request during the whole 6.5-second run drop
				// out; only case 3 reopens it.
				this.owner.SCSoundDelayState = 1;
				// checked throws OverflowException instead of wrapping past int.MaxValue.
				this.owner.iTotalSCSounds = checked(this.owner.iTotalSCSounds + 1);
				// Clearing both clips means a state that SelectClips does not match plays nothing,
				// instead of repeating the previous announcement.
				this.owner.AudioSource6.clip = null;
				this.owner.AudioSource7.clip = null;
				this.SelectClips();
				// When the counter is still below 1 after the increment (for example it held -1
				// and is now 0), the alarm, wave and voice are all skipped and the run goes
				// straight to the 5-second hold.
				if (this.owner.iTotalSCSounds < 1)
				{
					return Yield(3, new UnityEngine.WaitForSeconds(5f));
				}
				this.owner.AudioSource7.pitch = 1f;
				this.owner.AudioSource7Pitch = this.owner.AudioSource7.pitch;
				if (this.owner.AudioSource7.clip != null)
				{
					this.owner.AudioSource7.Play();
					// An iTPer of 0 or less gives a blue wave and any positive value gives red; a
					// wave appears only when an alarm clip was chosen.
					if (this.percent <= 0f)
					{
						this.owner.clone_wave_prefab = (Transform)UnityEngine.Object.Instantiate(this.owner.WaveBluePrefab, this.position, this.owner.transform.rotation);
					}
					else
					{
						this.owner.clone_wave_prefab = (Transform)UnityEngine.Object.Instantiate(this.owner.WaveRedPrefab, this.position, this.owner.transform.rotation);
					}
				}
				return Yield(2, new UnityEngine.WaitForSeconds(1.5f));
			}
		}
	}

	[SerializableAttribute]
	internal sealed class RPCLastCallWarningCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		internal int alarmLast;

		internal ServerSettings owner;

		public RPCLastCallWarningCoroutine(int tiLastCallAlarmLast, ServerSettings self_) {
			this.alarmLast = tiLastCallAlarmLast;
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			return new ServerSettings.RPCLastCallWarningCoroutine.FiveMinuteWarningEnumerator(
				this.alarmLast, 
				this.owner);
		}

		[SerializableAttribute]
		internal sealed class FiveMinuteWarningEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {

			internal int alarmLast;

			internal ServerSettings owner;

			public FiveMinuteWarningEnumerator(int tiLastCallAlarmLast, ServerSettings self_) {
				this.alarmLast = tiLastCallAlarmLast;
				this.owner = self_;
			}

			/// <summary>
			/// Plays the alarm first on AudioSource3 at a random pitch, then after 1 second the
			/// voice line on AudioSource10 and a chat line.
			/// </summary>
			public override bool MoveNext () {
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					// Values 1 and 2 pick their own clips; every other value, including 0 and
					// negatives, falls back to the third clip.
					if (this.alarmLast == 1)
					{
						this.owner.AudioSource10.clip = this.owner.SC5MinWarning_1;
					}
					else if (this.alarmLast == 2)
					{
						this.owner.AudioSource10.clip = this.owner.SC5MinWarning_2;
					}
					else
					{
						this.owner.AudioSource10.clip = this.owner.SC5MinWarning_3;
					}
					this.owner.AudioSource10.pitch = 1f;
					this.owner.AudioSource10Pitch = this.owner.AudioSource10.pitch;
					this.owner.AudioSource10.Play();
					// Every instance that reaches this step sends the warning text, with two -1
					// arguments, to RPCChat on all peers through RPCMode.All.
					this.owner.networkView.RPC("RPCChat", RPCMode.All, new object[]
						{
							"*** FIVE MINUTE WARNING - CAPTURE ALL REMAINING CHECKPOINTS",
							-1,
							-1
						});
					Yield(1, null);
					return false;
				}
				this.owner.AudioSource3.clip = this.owner.SCLastCall_Alarm;
				this.owner.AudioSource3.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
				this.owner.AudioSource3Pitch = this.owner.AudioSource3.pitch;
				this.owner.AudioSource3.Play();
				return Yield(2, new UnityEngine.WaitForSeconds(1f));
			}
		}
	}

	[SerializableAttribute]
	internal sealed class RPCLastCallCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		internal int musicLast;

		internal int teamFavor;

		internal ServerSettings owner;

		public RPCLastCallCoroutine(int tiLastCallMusicLast, int tiLastCallTeamFavor, ServerSettings self_) {
			this.musicLast = tiLastCallMusicLast;
			this.teamFavor = tiLastCallTeamFavor;
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			return new ServerSettings.RPCLastCallCoroutine.LastCallEnumerator(
				this.musicLast, 
				this.teamFavor, 
				this.owner);
		}

		[SerializableAttribute]
		internal sealed class LastCallEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {

			internal int musicLast;

			internal int teamFavor;

			internal ServerSettings owner;

			public LastCallEnumerator(int tiLastCallMusicLast, int tiLastCallTeamFavor, ServerSettings self_) {
				this.musicLast = tiLastCallMusicLast;
				this.teamFavor = tiLastCallTeamFavor;
				this.owner = self_;
			}

			/// <summary>
			/// Three steps. First the music starts silently with a 5-second wait. Then the
			/// announcer clip plays and the favored team is settled, followed by a 3-second wait.
			/// Finally last call is marked active and the bonus is handed out.
			/// </summary>
			public override bool MoveNext () {
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.owner.AudioSource10.clip = this.owner.SCLastCall;
					this.owner.AudioSource10.pitch = 1f;
					this.owner.AudioSource10Pitch = this.owner.AudioSource10.pitch;
					this.owner.AudioSource10.Play();
					// Only the owning instance announces, using its own iLastCallTeamFavor; other
					// instances instead copy the received teamFavor into that field.
					if (this.owner.bIAmOwner)
					{
						// Favor values carry TheOffset. With TheOffset 10, a value of 10 or less
						// reads as both teams, 11 as blue, 12 as red, and anything above 12 sends
						// no chat.
						if (this.owner.iLastCallTeamFavor <= this.owner.TheOffset)
						{
							this.owner.networkView.RPC("RPCChat", RPCMode.All, new object[]
								{
									"*** LAST CALL - FAVOR WITH: BOTH TEAMS",
									-1,
									-1
								});
						}
						else if (this.owner.iLastCallTeamFavor == checked(1 + this.owner.TheOffset))
						{
							this.owner.networkView.RPC("RPCChat", RPCMode.All, new object[]
								{
									"*** LAST CALL - FAVOR WITH: BLUE TEAM",
									-1,
									-1
								});
						}
						else if (this.owner.iLastCallTeamFavor == checked(2 + this.owner.TheOffset))
						{
							this.owner.networkView.RPC("RPCChat", RPCMode.All, new object[]
								{
									"*** LAST CALL - FAVOR WITH: RED TEAM",
									-1,
									-1
								});
						}
					}
					else
					{
						this.owner.iLastCallTeamFavor = this.teamFavor;
					}
					return Yield(3, new UnityEngine.WaitForSeconds(3f));
				case 3:
					// An iInLastCall of TheOffset+1 marks last call as active; RPCLastCallEnd sets
					// it back to TheOffset.
					this.owner.iInLastCall = checked(1 + this.owner.TheOffset);
					this.owner.ifnRequireCount = 0;
					if (RuntimeServices.ToBool(this.owner.LocalSettingsScript))
					{
						// A teamFavor equal to TheOffset means both teams, so every player
						// qualifies; otherwise it must equal the raw sPlayer1Team. With TheOffset
						// 10, a teamFavor of 12 reaches only players whose sPlayer1Team is 12.
						bool bFavored = this.teamFavor == this.owner.TheOffset || RuntimeServices.EqualityOperator(this.teamFavor, RuntimeServices.GetProperty(this.owner.LocalSettingsScript, "sPlayer1Team"));
						if (bFavored)
						{
							// DontRequireReceiver keeps SendMessage from reporting an error when
							// no component on LocalSettings handles fnGetLastCallBullet.
							this.owner.LocalSettings.SendMessage("fnGetLastCallBullet", SendMessageOptions.DontRequireReceiver);
						}
					}
					Yield(1, null);
					return false;
				}
				this.owner.iLastCallMusicState = 1;
				if (RuntimeServices.ToBool(this.owner.LocalSettingsScript))
				{
					// bKong is reread only when LocalSettingsScript is truthy; otherwise the
					// owner's last stored value decides. When it is true, the first music track is
					// forced regardless of musicLast.
					this.owner.bKong = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(this.owner.LocalSettingsScript, "bKong"));
				}
				if (this.owner.bKong)
				{
					this.owner.AudioSource11.clip = this.owner.SCLastCall_Music_1;
				}
				else if (this.musicLast == 1)
				{
					this.owner.AudioSource11.clip = this.owner.SCLastCall_Music_1;
				}
				else if (this.musicLast == 2)
				{
					this.owner.AudioSource11.clip = this.owner.SCLastCall_Music_2;
				}
				else
				{
					this.owner.AudioSource11.clip = this.owner.SCLastCall_Music_3;
				}
				this.owner.AudioSource11.pitch = 1f;
				this.owner.AudioSource11Pitch = this.owner.AudioSource11.pitch;
				this.owner.AudioSource11.Play();
				// Playback begins at volume 0, so the track starts silent; nothing in this
				// enumerator raises it.
				this.owner.AudioSource11.volume = 0f;
				return Yield(2, new UnityEngine.WaitForSeconds(5f));
			}
		}
	}

	[SerializableAttribute]
	internal sealed class RPCLastCallEndCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		internal ServerSettings owner;

		public RPCLastCallEndCoroutine(ServerSettings self_) {
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			return new ServerSettings.RPCLastCallEndCoroutine.LastCallTimeEnumerator(this.owner);
		}

		[SerializableAttribute]
		internal sealed class LastCallTimeEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			
			internal ServerSettings owner;

			public LastCallTimeEnumerator(ServerSettings self_) {
				this.owner = self_;
			}

			/// <summary>
			/// Clears the last-call state and plays the time-up clip at once; after 3 s, only the
			/// owning instance starts fnSectionEnd with TheOffset.
			/// </summary>
			public override bool MoveNext () {
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					if (this.owner.bIAmOwner)
					{
						// StartCoroutine_Auto runs fnSectionEnd as a separate coroutine, so this
						// run finishes without waiting for it.
						this.owner.StartCoroutine_Auto(this.owner.fnSectionEnd(checked(0 + this.owner.TheOffset)));
					}
					Yield(1, null);
					return false;
				}
				this.owner.iInLastCall = checked(0 + this.owner.TheOffset);
				this.owner.iSinceLastCall = 0.0001f;
				// Music state 0 undoes the 1 that RPCLastCall set when it started the music.
				this.owner.iLastCallMusicState = 0;
				this.owner.AudioSource10.clip = this.owner.SCLastCall_Time;
				this.owner.AudioSource10.pitch = 1f;
				this.owner.AudioSource10Pitch = this.owner.AudioSource10.pitch;
				this.owner.AudioSource10.Play();
				return Yield(2, new UnityEngine.WaitForSeconds(3f));
			}
		}
	}
}
