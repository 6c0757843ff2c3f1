/*
 * Runs a set of timed coroutines on a ServerSettings component. They age and prune the parallel
 * score lists, play new-mission audio, and broadcast capture and checkpoint sounds over RPC. They
 * also count down a dedicated-server restart in chat. Each coroutine is a hand-written state
 * machine whose MoveNext switches on _state and resumes after each WaitForSeconds. Most of them
 * guard against overlapping runs with an integer flag on the owner, set to 1 at the start of a
 * pass and cleared after the final wait. A second start during that window ends at once. The
 * pauses only take effect when Unity's coroutine scheduler drives the returned enumerator.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class ServerSettings : MonoBehaviour
	{
		/// <summary>
		/// Returns a fresh enumerator on each call, so every start begins at the initial state; the
		/// run is still blocked while iNewMissionState is nonzero.
		/// </summary>
		public System.Collections.IEnumerator fnNewMissionSamples()
		{
			// The generator object exists only to hand out one Enumerator bound to this component.
			return new ServerSettings.NewMissionSamplesCoroutine(this).GetEnumerator();
		}

		/// <summary>
		/// Starts one pass of the periodic "capture required" announcement; only the owner of the
		/// network view does any work.
		/// </summary>
		public System.Collections.IEnumerator fnRequiresCaptureSounds()
		{
			return new ServerSettings.RequiresCaptureSoundsCoroutine(this).GetEnumerator();
		}

		/// <summary>
		/// Starts one pass of the per-checkpoint capture-progress sound check, which ends with a
		/// one-second wait.
		/// </summary>
		public System.Collections.IEnumerator fnCheckpointCaptureSounds()
		{
			return new ServerSettings.CheckpointCaptureSoundsCoroutine(this).GetEnumerator();
		}

		/// <summary>
		/// Starts the 30-second chat countdown that ends by setting a property on
		/// LocalSettingsScript.
		/// </summary>
		public System.Collections.IEnumerator fnRestartDedicated()
		{
			return new ServerSettings.RestartDedicatedCoroutine(this).GetEnumerator();
		}

		/// <summary>
		/// Wraps SendRateCoroutine the same way as the other starters.
		/// </summary>
		public System.Collections.IEnumerator fnSendRate()
		{
			return new ServerSettings.SendRateCoroutine(this).GetEnumerator();
		}

		internal sealed partial class CleanupScoresCoroutine : GenericGenerator<WaitForSeconds>
		{
			/// <summary>
			/// Ages every row of the score lists by one and removes rows whose counter reaches 3.
			/// On the server it first copies rows with enough points into the backup lists. It then
			/// waits 3 seconds before another pass may run.
			/// </summary>
			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
			{
				/// <summary>
				/// Holds the unboxed current counter; the loop reads and writes the value through
				/// aCounter[iCleanCounter1] instead.
				/// </summary>
				internal int counterValue;

				internal string backupName;

				/// <summary>
				/// Walks aSNameBackup when a removed row is being checked against existing backup
				/// rows.
				/// </summary>
				internal System.Collections.IEnumerator backupEnumerator;

				/// <summary>
				/// Walks aCounter; iCleanCounter1 tracks the matching index in every parallel list.
				/// </summary>
				internal System.Collections.IEnumerator counterEnumerator;

				internal ServerSettings owner;

				public Enumerator(ServerSettings self_)
				{
					owner = self_;
				}

				/// <summary>
				/// State 0 (default) does the whole pass and yields a 3-second wait as state 2.
				/// State 2 clears the guard flag and falls through to finish. State 1 means already
				/// finished.
				/// </summary>
				public override bool MoveNext()
				{
					while (true)
					{
						switch (_state)
						{
						default:
							// Skips the pass if another is still inside its 3-second wait or there
							// are no rows.
							if (owner.ifnCleanupState != 0 || owner.aCounter.length < 1)
							{
								break;
							}
							owner.ifnCleanupState = 1;
							// Starts at -1 because the index is incremented before first use,
							// giving 0 for the first row.
							owner.iCleanCounter1 = -1;
							counterEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.aCounter);
							while (counterEnumerator.MoveNext())
							{
								counterValue = RuntimeServices.UnboxInt32(counterEnumerator.Current);
								// Checked arithmetic: an overflow throws instead of wrapping to a
								// negative index.
								owner.iCleanCounter1 = checked(owner.iCleanCounter1 + 1);
								// Ages the row by one through the runtime's dynamic addition,
								// since the list holds boxed values. Example: a counter of 2
								// becomes 3 and the row is removed this pass; a counter of 0
								// becomes 1 and the row stays.
								owner.aCounter[owner.iCleanCounter1] = RuntimeServices.InvokeBinaryOperator(
                                        "op_Addition",
                                        owner.aCounter[owner.iCleanCounter1],
                                        1
                                    );
								// Rows below 3 are kept; only rows at 3 or more go on to backup
								// and removal.
								if (!RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator(
                                    "op_GreaterThanOrEqual",
                                    owner.aCounter[owner.iCleanCounter1],
                                    3
                                )))
								{
									continue;
								}
								// Only the server keeps backup copies; clients just drop the row.
								if (owner.bIAmServer)
								{
									if (!(owner.aSNameBackup.length < 1))
									{
										// Backup rows use their own index, so the eight backup
										// lists must stay the same length and order.
										owner.iBackCounter1 = -1;
										backupEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.aSNameBackup);
										while (backupEnumerator.MoveNext())
										{
											backupName = (string)RuntimeServices.Coerce(backupEnumerator.Current, typeof(string));
											owner.iBackCounter1 = checked(owner.iBackCounter1 + 1);
											// Drops an older backup row with the same name before
											// a newer copy is added. It does so only when the live
											// row qualifies, meaning its points minus TheOffset
											// are at least 1. This keeps at most one backup per
											// name along that path.
											if (RuntimeServices.EqualityOperator(backupName, owner.aSName[owner.iCleanCounter1]) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator(
                                                "op_GreaterThanOrEqual",
                                                RuntimeServices.InvokeBinaryOperator(
                                                    "op_Subtraction",
                                                    owner.aPoints[owner.iCleanCounter1],
                                                    owner.TheOffset
                                                ),
                                                1
                                            )))
											{
												((System.Collections.CollectionBase)owner.aSNameBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aSNameUniqueBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aTeamBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aPointsBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aKillsBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aDeathsBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aPingBackup).RemoveAt(owner.iBackCounter1);
												((System.Collections.CollectionBase)owner.aCounterBackup).RemoveAt(owner.iBackCounter1);
											}
										}
									}
									// Example: 5 points with TheOffset 4 gives 1, so the row is
									// backed up; 4 points gives 0, so it is discarded without a
									// copy.
									if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator(
                                        "op_GreaterThanOrEqual",
                                        RuntimeServices.InvokeBinaryOperator(
                                            "op_Subtraction",
                                            owner.aPoints[owner.iCleanCounter1],
                                            owner.TheOffset
                                        ),
                                        1
                                    )))
									{
										// Appends to all eight backup lists in the same order as
										// the live lists, so one backup index addresses one whole
										// row.
										owner.aSNameBackup.Add(owner.aSName[owner.iCleanCounter1]);
										owner.aSNameUniqueBackup.Add(owner.aSNameUnique[owner.iCleanCounter1]);
										owner.aTeamBackup.Add(owner.aTeam[owner.iCleanCounter1]);
										owner.aPointsBackup.Add(owner.aPoints[owner.iCleanCounter1]);
										owner.aKillsBackup.Add(owner.aKills[owner.iCleanCounter1]);
										owner.aDeathsBackup.Add(owner.aDeaths[owner.iCleanCounter1]);
										owner.aPingBackup.Add(owner.aPing[owner.iCleanCounter1]);
										owner.aCounterBackup.Add(owner.aCounter[owner.iCleanCounter1]);
									}
								}
								((System.Collections.CollectionBase)owner.aSName).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aSNameUnique).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aTeam).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aPoints).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aKills).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aDeaths).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aPing).RemoveAt(owner.iCleanCounter1);
								((System.Collections.CollectionBase)owner.aCounter).RemoveAt(owner.iCleanCounter1);
								// Steps the index back so the next row, which has shifted down
								// into this slot, is read at the correct position.
								owner.iCleanCounter1 = checked(owner.iCleanCounter1 - 1);
							}
							_state = 2;
							// Holds ifnCleanupState at 1 for 3 seconds so passes are spaced at
							// least that far apart.
							return Yield(2, new WaitForSeconds(3));
						case 1:
							return false;
						case 2:
							// Reopens the guard so the next start can run a pass.
							owner.ifnCleanupState = 0;
							break;
						}
						break;
					}
					// Parks the enumerator in state 1 so any later MoveNext also reports the end.
					Yield(1, null);
					return false;
				}
			}
		}

		/// <summary>
		/// Plays the new-mission audio, but only when neither team list has more than one name. It
		/// then blocks repeats for 3 or 15 minutes.
		/// </summary>
		[Serializable]
		internal sealed class NewMissionSamplesCoroutine : GenericGenerator<WaitForSeconds>
		{
			internal ServerSettings owner;

			public NewMissionSamplesCoroutine(ServerSettings self_)
			{
				owner = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				// Each call yields an independent enumerator sharing the same owner fields.
				return new Enumerator(owner);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
			{
				internal ServerSettings owner;

				public Enumerator(ServerSettings self_)
				{
					owner = self_;
				}

				/// <summary>
				/// Path: the guard, then a 6-second wait (state 2). If the team lists are still
				/// small, it plays soft beeps and waits 2 seconds (state 3), then plays the mission
				/// clip. It ends with a cooldown wait (state 4 or 5) that clears iNewMissionState.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
					default:
						// Ends immediately if a run or its cooldown is active, or if either team
						// already has two or more names.
						if (owner.iNewMissionState != 0 || owner.aSNameT1.length > 1 || owner.aSNameT2.length > 1)
						{
							Yield(1, null);
							return false;
						}
						// Advances the clip selector on every accepted run, so the two mission
						// clips alternate.
						owner.iNewMissionCount = checked(owner.iNewMissionCount + 1);
						owner.iNewMissionState = 1;
						_state = 2;
						// Sets iNewMissionState to 1 before the wait, and it stays 1 through the
						// cooldown, blocking overlapping runs.
						return Yield(2, new WaitForSeconds(6));
					case 1:
						return false;
					case 2:
						// Rechecks after 6 seconds; if players joined meanwhile, the audio is
						// skipped and the code goes straight to the cooldown.
						if (!(owner.aSNameT1.length > 1 || owner.aSNameT2.length > 1))
						{
							owner.AudioSource2.clip = owner.SCSoftBeeps;
							// Random pitch between 0.7 and 1.3 varies the beeps; AudioSource2Pitch
							// mirrors whatever pitch was applied.
							owner.AudioSource2.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
							owner.AudioSource2Pitch = owner.AudioSource2.pitch;
							owner.AudioSource2.Play();
							_state = 3;
							return Yield(3, new WaitForSeconds(2));
						}
						break;
					case 3:
						// Keeps the selector in 1..2: values below 1 become 1, and 3 wraps back to
						// 1. Example: 1 plays clip 1, the next run's 2 plays clip 2, and the run
						// after that gets 3, which is reset to 1.
						if (owner.iNewMissionCount < 1)
						{
							owner.iNewMissionCount = 1;
						}
						if (owner.iNewMissionCount > 2)
						{
							owner.iNewMissionCount = 1;
						}
						if (owner.iNewMissionCount == 1)
						{
							owner.AudioSource2.clip = owner.SCNewMission1;
						}
						else if (owner.iNewMissionCount == 2)
						{
							owner.AudioSource2.clip = owner.SCNewMission2;
						}
						// Once set, every later cooldown uses the longer 15-minute wait.
						owner.bDidNewMissionOnce = true;
						// Resets pitch to 1 so the mission clip is not played at the random beep
						// pitch.
						owner.AudioSource2.pitch = 1;
						owner.AudioSource2Pitch = owner.AudioSource2.pitch;
						owner.AudioSource2.Play();
						break;
					case 4:
					case 5:
						// Cooldown over: clears the guard so the next start may run.
						owner.iNewMissionState = 0;
						Yield(1, null);
						return false;
					}
					// Reached after the clip plays or when the recheck fails. The 900-second wait
					// applies once any mission clip has played; otherwise the wait is 180 seconds.
					if (owner.bDidNewMissionOnce)
					{
						_state = 5;
						return Yield(5, new WaitForSeconds(checked(60 * 15)));
					}
					_state = 4;
					return Yield(4, new WaitForSeconds(checked(60 * 3)));
				}
			}
		}

		/// <summary>
		/// Periodically tells all clients which checkpoint each team should capture next, based on
		/// the current checkpoint ownership.
		/// </summary>
		[Serializable]
		internal sealed class RequiresCaptureSoundsCoroutine : GenericGenerator<WaitForSeconds>
		{
			internal ServerSettings owner;

			public RequiresCaptureSoundsCoroutine(ServerSettings self_)
			{
				owner = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(owner);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
			{
				internal ServerSettings owner;

				public Enumerator(ServerSettings self_)
				{
					owner = self_;
				}

				public override bool MoveNext()
				{
					while (true)
					{
						switch (_state)
						{
						default:
							// Only the network-view owner broadcasts, and only when no earlier
							// pass is still in its 60-second wait.
							if (!owner.networkView.isMine || owner.ifnRequiresCaptureState != 0)
							{
								break;
							}
							owner.ifnRequiresCaptureState = 1;
							// Builds a fingerprint of the six checkpoint team values; example:
							// teams 1,1,2,2,0,0 give "112200".
							owner.sCheckString = string.Empty;
							owner.sCheckString = RuntimeServices.op_Addition(
                                owner.sCheckString,
                                owner.iCheck1Team.ToString()
                            );
							owner.sCheckString = RuntimeServices.op_Addition(
                                owner.sCheckString,
                                owner.iCheck2Team.ToString()
                            );
							owner.sCheckString = RuntimeServices.op_Addition(
                                owner.sCheckString,
                                owner.iCheck3Team.ToString()
                            );
							owner.sCheckString = RuntimeServices.op_Addition(
                                owner.sCheckString,
                                owner.iCheck4Team.ToString()
                            );
							owner.sCheckString = RuntimeServices.op_Addition(
                                owner.sCheckString,
                                owner.iCheck5Team.ToString()
                            );
							owner.sCheckString = RuntimeServices.op_Addition(
                                owner.sCheckString,
                                owner.iCheck6Team.ToString()
                            );
							// Any change in ownership restarts the count, so the announcement
							// waits a full interval after each change.
							if (owner.sCheckString != owner.sLastCheckString)
							{
								owner.sLastCheckString = owner.sCheckString;
								owner.ifnRequireCount = 0;
							}
							// The interval in passes is 1 the first time, 7 when neither team has
							// more than two names, and 14 otherwise.
							if (owner.bFirstRequiresCaptureSound)
							{
								owner.ifnReqMaxCount = 1;
							}
							else if (!(owner.aSNameT1.length > 2) && !(owner.aSNameT2.length > 2))
							{
								owner.ifnReqMaxCount = 7;
							}
							else
							{
								owner.ifnReqMaxCount = 14;
							}
							// Example: with a maximum of 1, the first pass finds count 0 and only
							// waits, raising the count to 1. The next pass finds 1 and broadcasts,
							// resets the count, and leaves the first-sound mode.
							if (!(owner.ifnRequireCount < owner.ifnReqMaxCount))
							{
								owner.ifnRequireCount = 0;
								owner.bFirstRequiresCaptureSound = false;
								owner.iRCT1 = 1;
								// Team 1 is pointed at the unowned checkpoint just below its
								// frontmost one, 3, 2 or 1; the else-if chain sends at most one
								// RPC.
								if (owner.iCheck4Team == owner.iRCT1 && owner.iCheck3Team != owner.iRCT1)
								{
									owner.networkView.RPC("RPCRequirePointSound1", RPCMode.All, owner.iRCT1, 3);
								}
								else if (owner.iCheck3Team == owner.iRCT1 && owner.iCheck2Team != owner.iRCT1)
								{
									owner.networkView.RPC("RPCRequirePointSound1", RPCMode.All, owner.iRCT1, 2);
								}
								else if (owner.iCheck2Team == owner.iRCT1 && owner.iCheck1Team != owner.iRCT1)
								{
									owner.networkView.RPC("RPCRequirePointSound1", RPCMode.All, owner.iRCT1, 1);
								}
								owner.iRCT1 = 2;
								// Team 2 works the other way, being pointed at checkpoint 2, 3 or
								// 4 just past its held one; no match sends nothing for that team.
								if (owner.iCheck1Team == owner.iRCT1 && owner.iCheck2Team != owner.iRCT1)
								{
									owner.networkView.RPC("RPCRequirePointSound2", RPCMode.All, owner.iRCT1, 2);
								}
								else if (owner.iCheck2Team == owner.iRCT1 && owner.iCheck3Team != owner.iRCT1)
								{
									owner.networkView.RPC("RPCRequirePointSound2", RPCMode.All, owner.iRCT1, 3);
								}
								else if (owner.iCheck3Team == owner.iRCT1 && owner.iCheck4Team != owner.iRCT1)
								{
									owner.networkView.RPC("RPCRequirePointSound2", RPCMode.All, owner.iRCT1, 4);
								}
							}
							_state = 2;
							return Yield(2, new WaitForSeconds(60));
						case 1:
							return false;
						case 2:
							// The count only rises after a full 60-second wait, so it measures
							// completed passes.
							owner.ifnRequireCount = checked(owner.ifnRequireCount + 1);
							owner.ifnRequiresCaptureState = 0;
							break;
						}
						break;
					}
					Yield(1, null);
					return false;
				}
			}
		}

		/// <summary>
		/// Tracks capture progress on checkpoints 1 to 4 and broadcasts a sound when a checkpoint's
		/// progress band changes. It waits 1 second per pass.
		/// </summary>
		[Serializable]
		internal sealed class CheckpointCaptureSoundsCoroutine : GenericGenerator<WaitForSeconds>
		{
			internal ServerSettings owner;

			public CheckpointCaptureSoundsCoroutine(ServerSettings self_)
			{
				owner = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(owner);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
			{
				internal ServerSettings owner;

				public Enumerator(ServerSettings self_)
				{
					owner = self_;
				}

				public override bool MoveNext()
				{
					while (true)
					{
						switch (_state)
						{
						default:
							// Skips the pass while the previous one is still inside its 1-second
							// wait.
							if (owner.ifnCheckpointCaptureSoundState != 0)
							{
								break;
							}
							owner.ifnCheckpointCaptureSoundState = 1;
							// Checks a slot only if its temp value is no greater than
							// iMaxCheckpoints.
							if (!(owner.iMaxCheckpoints < owner.iCheck1Temp))
							{
								// iCPer is the signed progress relative to TheOffset2; the chain
								// below maps it to a band in SState1, using the previous band in
								// SState2.
								owner.iCPer = owner.iCheck1Percent - owner.TheOffset2;
								// Bands: 1 at -100 or lower; 3 from -20 to -1 after a positive
								// band (5 or more); 2 from -75 to -1 after band 1. Then 5 at 100
								// or higher; 7 from 1 to 20 after a band below 5; 6 from 1 to 75
								// after band 5. Zero or any other case leaves SState1 unchanged.
								if (!(owner.iCPer > -100) && owner.iCPer < 0)
								{
									owner.iCheck1SState1 = 1;
								}
								else if (!(owner.iCPer < -20) && owner.iCPer < 0 && !(owner.iCheck1SState2 < 5))
								{
									owner.iCheck1SState1 = 3;
								}
								else if (!(owner.iCPer < -75) && owner.iCPer < 0 && owner.iCheck1SState2 == 1)
								{
									owner.iCheck1SState1 = 2;
								}
								else if (!(owner.iCPer < 100) && owner.iCPer > 0)
								{
									owner.iCheck1SState1 = 5;
								}
								else if (!(owner.iCPer > 20) && owner.iCPer > 0 && owner.iCheck1SState2 < 5)
								{
									owner.iCheck1SState1 = 7;
								}
								else if (!(owner.iCPer > 75) && owner.iCPer > 0 && owner.iCheck1SState2 == 5)
								{
									owner.iCheck1SState1 = 6;
								}
								// Only a change of band is considered; a steady band sends
								// nothing.
								if (owner.iCheck1SState2 != owner.iCheck1SState1)
								{
									// A previous band of -1 records the first band silently, and a
									// null Transform2 means there is no position to send.
									if (owner.iCheck1SState2 != (-1) && owner.iCheck1Transform2 != null)
									{
										owner.bSendCheckSound = false;
										if (owner.iCheck1SState1 == 1 && owner.iCheck1SState2 != 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck1SState1 == 2 && owner.iCheck1SState2 == 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck1SState1 == 3 && !(owner.iCheck1SState2 < 5))
										{
											// The rising count is reset whenever it reaches 1 or
											// more, which then allows the sound.
											owner.iCheck1RisingCount = checked(owner.iCheck1RisingCount + 1);
											if (!(owner.iCheck1RisingCount < 1))
											{
												owner.iCheck1RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										else if (owner.iCheck1SState1 == 5 && owner.iCheck1SState2 != 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck1SState1 == 6 && owner.iCheck1SState2 == 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck1SState1 == 7 && owner.iCheck1SState2 < 5)
										{
											owner.iCheck1RisingCount = checked(owner.iCheck1RisingCount + 1);
											if (!(owner.iCheck1RisingCount < 1))
											{
												owner.iCheck1RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										if (owner.bSendCheckSound)
										{
											// Sends the new band, the checkpoint position, its
											// temp value and the offset progress to every client.
											owner.networkView.RPC("SCSound", RPCMode.All, owner.iCheck1SState1, owner.iCheck1Transform2.position, owner.iCheck1Temp, owner.iCPer);
										}
									}
									// Storing the band here is what lets the next pass detect a
									// change.
									owner.iCheck1SState2 = owner.iCheck1SState1;
								}
							}
							// Checkpoint 2 repeats the checkpoint 1 logic with its own percent,
							// band, rising-count and transform fields.
							if (!(owner.iMaxCheckpoints < owner.iCheck2Temp))
							{
								owner.iCPer = owner.iCheck2Percent - owner.TheOffset2;
								if (!(owner.iCPer > -100) && owner.iCPer < 0)
								{
									owner.iCheck2SState1 = 1;
								}
								else if (!(owner.iCPer < -20) && owner.iCPer < 0 && !(owner.iCheck2SState2 < 5))
								{
									owner.iCheck2SState1 = 3;
								}
								else if (!(owner.iCPer < -75) && owner.iCPer < 0 && owner.iCheck2SState2 == 1)
								{
									owner.iCheck2SState1 = 2;
								}
								else if (!(owner.iCPer < 100) && owner.iCPer > 0)
								{
									owner.iCheck2SState1 = 5;
								}
								else if (!(owner.iCPer > 20) && owner.iCPer > 0 && owner.iCheck2SState2 < 5)
								{
									owner.iCheck2SState1 = 7;
								}
								else if (!(owner.iCPer > 75) && owner.iCPer > 0 && owner.iCheck2SState2 == 5)
								{
									owner.iCheck2SState1 = 6;
								}
								if (owner.iCheck2SState2 != owner.iCheck2SState1)
								{
									if (owner.iCheck2SState2 != (-1) && owner.iCheck2Transform2 != null)
									{
										owner.bSendCheckSound = false;
										if (owner.iCheck2SState1 == 1 && owner.iCheck2SState2 != 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck2SState1 == 2 && owner.iCheck2SState2 == 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck2SState1 == 3 && !(owner.iCheck2SState2 < 5))
										{
											owner.iCheck2RisingCount = checked(owner.iCheck2RisingCount + 1);
											if (!(owner.iCheck2RisingCount < 1))
											{
												owner.iCheck2RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										else if (owner.iCheck2SState1 == 5 && owner.iCheck2SState2 != 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck2SState1 == 6 && owner.iCheck2SState2 == 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck2SState1 == 7 && owner.iCheck2SState2 < 5)
										{
											owner.iCheck2RisingCount = checked(owner.iCheck2RisingCount + 1);
											if (!(owner.iCheck2RisingCount < 1))
											{
												owner.iCheck2RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										if (owner.bSendCheckSound)
										{
											owner.networkView.RPC("SCSound", RPCMode.All, owner.iCheck2SState1, owner.iCheck2Transform2.position, owner.iCheck2Temp, owner.iCPer);
										}
									}
									owner.iCheck2SState2 = owner.iCheck2SState1;
								}
							}
							// Checkpoint 3 uses the same band rules with its own fields.
							if (!(owner.iMaxCheckpoints < owner.iCheck3Temp))
							{
								owner.iCPer = owner.iCheck3Percent - owner.TheOffset2;
								if (!(owner.iCPer > -100) && owner.iCPer < 0)
								{
									owner.iCheck3SState1 = 1;
								}
								else if (!(owner.iCPer < -20) && owner.iCPer < 0 && !(owner.iCheck3SState2 < 5))
								{
									owner.iCheck3SState1 = 3;
								}
								else if (!(owner.iCPer < -75) && owner.iCPer < 0 && owner.iCheck3SState2 == 1)
								{
									owner.iCheck3SState1 = 2;
								}
								else if (!(owner.iCPer < 100) && owner.iCPer > 0)
								{
									owner.iCheck3SState1 = 5;
								}
								else if (!(owner.iCPer > 20) && owner.iCPer > 0 && owner.iCheck3SState2 < 5)
								{
									owner.iCheck3SState1 = 7;
								}
								else if (!(owner.iCPer > 75) && owner.iCPer > 0 && owner.iCheck3SState2 == 5)
								{
									owner.iCheck3SState1 = 6;
								}
								if (owner.iCheck3SState2 != owner.iCheck3SState1)
								{
									if (owner.iCheck3SState2 != (-1) && owner.iCheck3Transform2 != null)
									{
										owner.bSendCheckSound = false;
										if (owner.iCheck3SState1 == 1 && owner.iCheck3SState2 != 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck3SState1 == 2 && owner.iCheck3SState2 == 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck3SState1 == 3 && !(owner.iCheck3SState2 < 5))
										{
											owner.iCheck3RisingCount = checked(owner.iCheck3RisingCount + 1);
											if (!(owner.iCheck3RisingCount < 1))
											{
												owner.iCheck3RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										else if (owner.iCheck3SState1 == 5 && owner.iCheck3SState2 != 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck3SState1 == 6 && owner.iCheck3SState2 == 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck3SState1 == 7 && owner.iCheck3SState2 < 5)
										{
											owner.iCheck3RisingCount = checked(owner.iCheck3RisingCount + 1);
											if (!(owner.iCheck3RisingCount < 1))
											{
												owner.iCheck3RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										if (owner.bSendCheckSound)
										{
											owner.networkView.RPC("SCSound", RPCMode.All, owner.iCheck3SState1, owner.iCheck3Transform2.position, owner.iCheck3Temp, owner.iCPer);
										}
									}
									owner.iCheck3SState2 = owner.iCheck3SState1;
								}
							}
							// Checkpoint 4 uses the same band rules and is the last slot this
							// coroutine checks.
							if (!(owner.iMaxCheckpoints < owner.iCheck4Temp))
							{
								owner.iCPer = owner.iCheck4Percent - owner.TheOffset2;
								if (!(owner.iCPer > -100) && owner.iCPer < 0)
								{
									owner.iCheck4SState1 = 1;
								}
								else if (!(owner.iCPer < -20) && owner.iCPer < 0 && !(owner.iCheck4SState2 < 5))
								{
									owner.iCheck4SState1 = 3;
								}
								else if (!(owner.iCPer < -75) && owner.iCPer < 0 && owner.iCheck4SState2 == 1)
								{
									owner.iCheck4SState1 = 2;
								}
								else if (!(owner.iCPer < 100) && owner.iCPer > 0)
								{
									owner.iCheck4SState1 = 5;
								}
								else if (!(owner.iCPer > 20) && owner.iCPer > 0 && owner.iCheck4SState2 < 5)
								{
									owner.iCheck4SState1 = 7;
								}
								else if (!(owner.iCPer > 75) && owner.iCPer > 0 && owner.iCheck4SState2 == 5)
								{
									owner.iCheck4SState1 = 6;
								}
								if (owner.iCheck4SState2 != owner.iCheck4SState1)
								{
									if (owner.iCheck4SState2 != (-1) && owner.iCheck4Transform2 != null)
									{
										owner.bSendCheckSound = false;
										if (owner.iCheck4SState1 == 1 && owner.iCheck4SState2 != 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck4SState1 == 2 && owner.iCheck4SState2 == 1)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck4SState1 == 3 && !(owner.iCheck4SState2 < 5))
										{
											owner.iCheck4RisingCount = checked(owner.iCheck4RisingCount + 1);
											if (!(owner.iCheck4RisingCount < 1))
											{
												owner.iCheck4RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										else if (owner.iCheck4SState1 == 5 && owner.iCheck4SState2 != 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck4SState1 == 6 && owner.iCheck4SState2 == 5)
										{
											owner.bSendCheckSound = true;
										}
										else if (owner.iCheck4SState1 == 7 && owner.iCheck4SState2 < 5)
										{
											owner.iCheck4RisingCount = checked(owner.iCheck4RisingCount + 1);
											if (!(owner.iCheck4RisingCount < 1))
											{
												owner.iCheck4RisingCount = 0;
												owner.bSendCheckSound = true;
											}
										}
										if (owner.bSendCheckSound)
										{
											owner.networkView.RPC("SCSound", RPCMode.All, owner.iCheck4SState1, owner.iCheck4Transform2.position, owner.iCheck4Temp, owner.iCPer);
										}
									}
									owner.iCheck4SState2 = owner.iCheck4SState1;
								}
							}
							_state = 2;
							// The 1-second wait keeps the guard set, limiting the check to about
							// once per second.
							return Yield(2, new WaitForSeconds(1));
						case 1:
							return false;
						case 2:
							owner.ifnCheckpointCaptureSoundState = 0;
							break;
						}
						break;
					}
					Yield(1, null);
					return false;
				}
			}
		}

		/// <summary>
		/// Announces a restart in chat at 30, 20, 10 and 5 seconds and plays sounds along the way.
		/// After the last wait it sets a value on LocalSettingsScript.
		/// </summary>
		[Serializable]
		internal sealed class RestartDedicatedCoroutine : GenericGenerator<WaitForSeconds>
		{
			internal ServerSettings owner;

			public RestartDedicatedCoroutine(ServerSettings self_)
			{
				owner = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(owner);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
			{
				internal ServerSettings owner;

				public Enumerator(ServerSettings self_)
				{
					owner = self_;
				}

				public override bool MoveNext()
				{
					while (true)
					{
						switch (_state)
						{
						default:
							// The values -1, -1 are passed to RPCChat along with each countdown
							// line.
							owner.networkView.RPC("RPCChat", RPCMode.All, "*** this DEDICATED server is about to restart in: 30 seconds.", -1, -1);
							// Uses TheOffset minus 1 as the argument, computed with checked
							// arithmetic.
							owner.networkView.RPC(
                                "fnSectionEndSounds",
                                RPCMode.All,
                                checked(owner.TheOffset - 1)
                            );
							_state = 2;
							// Waits of 10, 10, 5 and 5 seconds add up to the 30 seconds announced
							// here.
							return Yield(2, new WaitForSeconds(10));
						case 1:
							return false;
						case 2:
							owner.networkView.RPC("RPCChat", RPCMode.All, "*** this DEDICATED server is about to restart in: 20 seconds.", -1, -1);
							// Each later announcement is paired with RPCQuickSound using argument
							// 1.
							owner.networkView.RPC("RPCQuickSound", RPCMode.All, 1);
							_state = 3;
							return Yield(3, new WaitForSeconds(10));
						case 3:
							owner.networkView.RPC("RPCChat", RPCMode.All, "*** this DEDICATED server is about to restart in: 10 seconds.", -1, -1);
							owner.networkView.RPC("RPCQuickSound", RPCMode.All, 1);
							_state = 4;
							return Yield(4, new WaitForSeconds(5));
						case 4:
							owner.networkView.RPC("RPCChat", RPCMode.All, "*** this DEDICATED server is about to restart in: 5 seconds.", -1, -1);
							owner.networkView.RPC("RPCQuickSound", RPCMode.All, 1);
							_state = 5;
							return Yield(5, new WaitForSeconds(5));
						case 5:
							// Sets the property by name through the runtime, so a misspelled name
							// is only caught when the call runs; the value is 60 * 1000 = 60000.
							RuntimeServices.SetProperty(
                                owner.LocalSettingsScript,
                                "iFDedicatedEmptyServer",
                                checked(60 * 1000)
                            );
							break;
						}
						break;
					}
					Yield(1, null);
					return false;
				}
			}
		}

		[Serializable]
		internal sealed partial class SendRateCoroutine : GenericGenerator<WaitForSeconds>
		{
			/// <summary>
			/// Holds the component this generator was created for; each Enumerator it hands out
			/// receives the same owner.
			/// </summary>
			internal ServerSettings owner;

			public SendRateCoroutine(ServerSettings self_)
			{
				owner = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(owner);
			}

			[Serializable]
			internal sealed partial class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
			{
				internal ServerSettings owner;

				public Enumerator(ServerSettings self_)
				{
					owner = self_;
				}
			}
		}
	}
