/*
 * Runs timed ServerSettings sequences as Unity coroutines. Each public fn method builds a
 * generator whose nested Enumerator is a hand-written state machine: MoveNext switches on _state,
 * Yield(n, wait) stores the next state and the WaitForSeconds for Unity, and Yield(1, null)
 * followed by false ends the run. Every enumerator holds only a reference to its ServerSettings
 * and reads and writes that object's fields, so separate runs share state through flags such as
 * ifnRewindState, ifnUpdatebIamServerState and ifnCreateScoresState; while a flag is nonzero, a
 * new run exits at once. The largest sequence, CheckSections, switches the active section in the
 * level hierarchy under this transform, reloads checkpoint references, starts ResetCheckpoint
 * three times two seconds apart, and toggles scenery children from iTreesServer and
 * iObjectsServer. RPCTemporalIncursion leads into Rewind, and CheckSections may queue
 * CueSwitchEnd.
 */
using UnityEngine;
using System.Collections;
using System;


public partial class ServerSettings : MonoBehaviour
{
    /// <summary>
    /// A run started while ifnRewindState is still 1 or 2 ends on its first step without playing
    /// sound or touching any counter.
    /// </summary>
    public IEnumerator fnRewind()
    {
        return new ServerSettings.RewindCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// Declared as an RPC with an IEnumerator return, so on the receiving peer the call runs as a
    /// coroutine and its two-second wait delays the rewind there.
    /// </summary>
    [UnityEngine.RPC]
    public IEnumerator RPCTemporalIncursion()
    {
        return new ServerSettings.RPCTemporalIncursionCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// The three connection flags are refreshed at once. Further refreshes are then refused for
    /// five seconds.
    /// </summary>
    public IEnumerator fnUpdatebIamServer()
    {
        return new ServerSettings.UpdatebIamServerCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// Callers set bCueSwitchingEnd before starting this, so only one 30-second countdown is
    /// pending at a time. The run clears that flag when it ends.
    /// </summary>
    public IEnumerator funCueSwitchEnd()
    {
        return new ServerSettings.CueSwitchEndCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// The resets happen during the StartCoroutine call itself, because the body reaches its end
    /// before any wait.
    /// </summary>
    public IEnumerator fnResetCheckpoint()
    {
        return new ServerSettings.ResetCheckpointCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// When iSection still equals iSectionLast, only the tree and object toggles are rechecked, so
    /// repeated calls apply just the server values that changed.
    /// </summary>
    public IEnumerator fnCheckSections()
    {
        return new ServerSettings.CheckSectionsCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// Generator for fnSyncDelay, the throttle of fnSyncInfo: iSyncState stays up for one second,
    /// so the owner sends the full state (TheInfo) once a second.
    /// </summary>
    [System.Serializable]
    internal sealed class SyncDelayCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public SyncDelayCoroutine(ServerSettings self_) { owner = self_; }
        /// <summary>
        /// Each call builds a new Enumerator, so every started run gets its own state machine and
        /// shares only owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.SyncDelayCoroutine.Enumerator(owner); }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ServerSettings owner;
            public Enumerator(ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                // State 1 means finished and state 2 is the resume after the one-second wait. Any
                // other value is the first call and falls through to the code below the switch.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.iSyncState = 0;
                        // Yield(1, null) parks the enumerator in the finished state. Returning
                        // false tells Unity the coroutine is over, and any later MoveNext lands in
                        // case 1.
                        Yield(1, null);
                        return false;
                }
                owner.iSyncState = 1;
                return Yield(2, new UnityEngine.WaitForSeconds(1f));
            }
        }
    }

    /// <summary>
    /// Generator for fnRewind, the rewind sequence each peer runs on RPCRewind. The rewind sound
    /// plays; iRewindEffect and iRewind rise to TheOffset + 1 for 5 seconds (slow motion, the
    /// player's rewind effect, broken objects play their recording back); then iRepair rises to
    /// TheOffset + 1 for 1 second (objects still broken are repaired), and all three are back at
    /// TheOffset. ifnRewindState is 1 while it runs and 2 when done; callers set it to 0 first.
    /// </summary>
    [System.Serializable]
    internal sealed class RewindCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public RewindCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.RewindCoroutine.Enumerator(owner); }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ServerSettings owner;
            public Enumerator(ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Reached five seconds after the start. Rewind and its effect drop back to
                        // TheOffset while iRepair takes its raised value for one more second.
                        // Example: with TheOffset 0, iRewind is 1 for five seconds, then iRepair
                        // is 1 for one second.
                        owner.iRewind = owner.TheOffset;
                        owner.iRewindEffect = owner.TheOffset;
                        // checked arithmetic throws OverflowException instead of wrapping if
                        // TheOffset is int.MaxValue.
                        owner.iRepair = checked(1 + owner.TheOffset);
                        return Yield(3, new UnityEngine.WaitForSeconds(1f));
                    case 3:
                        owner.iRepair = owner.TheOffset;
                        owner.ifnRewindState = 2;
                        Yield(1, null);
                        return false;
                }
                // Any nonzero value makes this run end untouched, including the 2 left by a
                // finished run, not only the 1 of a running one.
                if (owner.ifnRewindState != 0)
                {
                    Yield(1, null);
                    return false;
                }
                owner.ifnRewindState = 1;
                // The sound starts on the same frame the two counters rise.
                owner.fnRewindSound();
                owner.iRewindEffect = checked(1 + owner.TheOffset);
                owner.iRewind = checked(1 + owner.TheOffset);
                return Yield(2, new UnityEngine.WaitForSeconds(5f));
            }
        }
    }

    internal sealed partial class RPCTemporalIncursionCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public RPCTemporalIncursionCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.RPCTemporalIncursionCoroutine.Enumerator(owner); }
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ServerSettings owner;
            public Enumerator(ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return Rewind();
                }
                // Outside the editor the incursion sound always plays. In the editor it plays only
                // when the two team totals add up to at least 2. Example: in the editor with 1 and
                // 0 players the sum is 1, so the run skips the sound and goes straight to Rewind.
                if (!UnityEngine.Application.isEditor || checked(owner.iTeam1TotalPlayers + owner.iTeam2TotalPlayers) >= 2)
                {
                    owner.AudioSource3.clip = owner.SCTemporalIncursion;
                    owner.AudioSource3.pitch = 1f;
                    // AudioSource3Pitch mirrors the pitch just set, so it holds 1 after this line.
                    owner.AudioSource3Pitch = owner.AudioSource3.pitch;
                    owner.AudioSource3.Play();
                    // The rewind starts two seconds after the sound. Case 2 resumes straight into
                    // Rewind.
                    return Yield(2, new UnityEngine.WaitForSeconds(2f));
                }
                return Rewind();
            }

            private bool Rewind()
            {
                // Clearing ifnRewindState first lets the new fnRewind run pass its guard. It also
                // means a new run starts even while an earlier one is still waiting.
                owner.ifnRewindState = 0;
                owner.StartCoroutine_Auto(owner.fnRewind());
                Yield(1, null);
                return false;
            }
        }

    }
	
	

    [System.Serializable]
    internal sealed class UpdatebIamServerCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public UpdatebIamServerCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.UpdatebIamServerCoroutine.Enumerator(owner); }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ServerSettings owner;
            public Enumerator (ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.ifnUpdatebIamServerState = 0;
                        return Finish();
                }
                // A refresh already holding the flag makes this run end without touching anything.
                if (owner.ifnUpdatebIamServerState != 0)
                {
                    return Finish();
                }
                // Set before the refresh so any run started during the five-second wait ends at
                // once. Case 2 clears it.
                owner.ifnUpdatebIamServerState = 1;
                // bDisconnected is true only for NetworkPeerType.Disconnected. A client, a server
                // or a connecting peer gets false.
                if (Network.peerType == NetworkPeerType.Disconnected)
                {
                    owner.bDisconnected = true;
                }
                else
                {
                    owner.bDisconnected = false;
                }
                // Only the Server peer type gives true. Clients and disconnected peers get false.
                if (Network.peerType == NetworkPeerType.Server)
                {
                    owner.bIAmServer = true;
                }
                else
                {
                    owner.bIAmServer = false;
                }
                // Ownership comes from this object's NetworkView, independent of the peer type
                // checked above.
                if (owner.networkView.isMine)
                {
                    owner.bIAmOwner = true;
                }
                else
                {
                    owner.bIAmOwner = false;
                }
                // The flags are not read again when the wait ends. The wait only keeps
                // ifnUpdatebIamServerState at 1, which limits refreshes to one per five seconds.
                return Yield(2, new UnityEngine.WaitForSeconds(5f));
            }

            private bool Finish()
            {
                Yield(1, null);
                return false;
            }
        }

    }

    [System.Serializable]
    internal sealed class CueSwitchEndCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public CueSwitchEndCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.CueSwitchEndCoroutine.Enumerator(owner); }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ServerSettings owner;
            public Enumerator (ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Clears the flag locally and mirrors it onto LocalSettingsScript's
                        // bSwitchingSections by name. SetProperty resolves that member at run
                        // time, so renaming it there is not caught when compiling.
                        owner.bSwitchingSections = false;
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "bSwitchingSections", owner.bSwitchingSections);
                        // Cleared last, so CheckSections can queue a new countdown only after this
                        // one has finished.
                        owner.bCueSwitchingEnd = false;
                        return Finish();
                }
                // When LocalSettingsScript tests false there is nothing to notify. The cue flag is
                // cleared at once so a later CheckSections can queue again.
                if (!Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript))
                {
                    owner.bCueSwitchingEnd = false;
                    return Finish();
                }
                // The thirty seconds count from when CheckSections queued the cue. Case 2 does not
                // test LocalSettingsScript again.
                return Yield(2, new UnityEngine.WaitForSeconds(30f));
            }

            private bool Finish()
            {
                Yield(1, null);
                return false;
            }
        }
		
    }

    [System.Serializable]
    internal sealed class ResetCheckpointCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public ResetCheckpointCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.ResetCheckpointCoroutine.Enumerator(owner); }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal ServerSettings owner;
            public Enumerator(ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                // The whole body runs on the first call. Once it marks state 1, later calls return
                // false.
                if (_state == 1)
                {
                    return false;
                }
                owner.iCheckpointLogicBuffer = 0;
                // iTotalSCSounds and the six SState2 values go to -1, while the buffer and the
                // four PercentForce values go to 0.
                owner.iTotalSCSounds = -1;
                owner.iCheck1SState2 = -1;
                owner.iCheck2SState2 = -1;
                owner.iCheck3SState2 = -1;
                owner.iCheck4SState2 = -1;
                owner.iCheck5SState2 = -1;
                owner.iCheck6SState2 = -1;
                owner.iCheck1PercentForce = 0;
                owner.iCheck2PercentForce = 0;
                owner.iCheck3PercentForce = 0;
                owner.iCheck4PercentForce = 0;
                // The field resets come first, so ResetCheckpoint handlers on this object and its
                // children see cleared values. DontRequireReceiver keeps the broadcast from
                // erroring when no component handles it.
                owner.BroadcastMessage("ResetCheckpoint", SendMessageOptions.DontRequireReceiver);
                Yield(1, null);
                return false;
            }
        }

    }

    [System.Serializable]
    internal sealed class CheckSectionsCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public CheckSectionsCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.CheckSectionsCoroutine.Enumerator(owner); }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Index of the checkpoint child LoadCheckpoints is reading.
            /// </summary>
            internal int checkpointIndex;
            internal ServerSettings owner;
            public Enumerator (ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                // Each resume state picks the step after its wait. State 2 goes to
                // LoadCheckpoints; 3, 4 and 5 go to the first, second and third checkpoint resets;
                // 6 goes to the object toggles; 7 goes to Finish.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return LoadCheckpoints();
                    case 3:
                        return ResetAfterSwitch();
                    case 4:
                        return ResetAgain();
                    case 5:
                        return ResetLast();
                    case 6:
                        return UpdateObjects();
                    case 7:
                        return Finish();
                }
                // Queues one CueSwitchEnd countdown when a switch is under way and iSectionEnd is
                // at or below zero. Setting bCueSwitchingEnd first stops later calls from queuing
                // another until that countdown ends.
                if (owner.bSwitchingSections && owner.iSectionEnd <= 0 && !owner.bCueSwitchingEnd)
                {
                    owner.bCueSwitchingEnd = true;
                    owner.StartCoroutine_Auto(owner.funCueSwitchEnd());
                }
                // Finish may clear this flag at the end of the run. The one-second pauses below
                // happen only while it is false and the peer is connected.
                owner.bFirstTimeSectionReset = true;
                // No section change, so the hierarchy is not touched and only the tree and object
                // toggles are rechecked.
                if (owner.iSection == owner.iSectionLast)
                {
                    return UpdateTrees();
                }
                // The switching flag is set and mirrored only when LocalSettingsScript tests true.
                // Otherwise the switch still goes ahead without it.
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(owner.LocalSettingsScript))
                {
                    owner.bSwitchingSections = true;
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(owner.LocalSettingsScript, "bSwitchingSections", owner.bSwitchingSections);
                }
                // Level and section numbers are offset by TheOffset, and subtracting it gives
                // child indices under this transform. Example: TheOffset 1, iLevelLast 1 and
                // iSectionLast 3 select level child 0 and section child 2.
                owner.iLevelTemp = checked(owner.iLevelLast - owner.TheOffset);
                owner.iSectionTemp = checked(owner.iSectionLast - owner.TheOffset);
                // Leaving section index 0 hides its children 0 and 2 to 5 but leaves child 1 and
                // the section object itself active.
                if (owner.iSectionTemp == 0)
                {
                    owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(0).gameObject.SetActiveRecursively(false);
                    owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(2).gameObject.SetActiveRecursively(false);
                    owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(3).gameObject.SetActiveRecursively(false);
                    owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(4).gameObject.SetActiveRecursively(false);
                    owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(5).gameObject.SetActiveRecursively(false);
                }
                else if (owner.iSectionTemp >= 1)
                {
                    // Leaving any later section resets checkpoints, tells listeners to stop
                    // offscreen spawn updates, and hides the whole section if it is active. A
                    // negative old index hides nothing.
                    owner.StartCoroutine_Auto(owner.fnResetCheckpoint());
                    owner.BroadcastMessage("DisableSpawnOffscreenUpdate", SendMessageOptions.DontRequireReceiver);
                    if (owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.active)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.SetActiveRecursively(false);
                    }
                }
                // Falls back to TheOffset, which stands for zero checkpoints, until
                // LoadCheckpoints counts those of the new section.
                owner.iMaxCheckpoints = owner.TheOffset;
                // From here iSectionTemp indexes the new section, but iLevelTemp still comes from
                // iLevelLast, so the new section is looked up under that level's child.
                owner.iSectionTemp = checked(owner.iSection - owner.TheOffset);
                // -1 forces UpdateTrees and UpdateObjects to apply the server values to the new
                // section, unless a server value is itself -1.
                owner.iTreesServerLast = -1;
                owner.iObjectsServerLast = -1;
                // Entering section index 0 reactivates only its child 0 and skips LoadCheckpoints.
                // The iCheck fields therefore keep the references read for an earlier section.
                if (owner.iSectionTemp == 0)
                {
                    owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(0).gameObject.SetActiveRecursively(true);
                    return ResetAfterSwitch();
                }
                // A negative index activates nothing and goes straight to the resets.
                if (owner.iSectionTemp < 1)
                {
                    return ResetAfterSwitch();
                }
                // Setting active turns on only the section object itself. Children hidden by an
                // earlier recursive deactivate stay off, except child 0, which is turned on
                // recursively next.
                owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.active = true;
                owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(0).gameObject.SetActiveRecursively(true);
                // A connected peer with bFirstTimeSectionReset false pauses one second before
                // reading checkpoints. Otherwise reading happens in this same step.
                if (Network.peerType != NetworkPeerType.Disconnected && !owner.bFirstTimeSectionReset)
                {
                    return Yield(2, new UnityEngine.WaitForSeconds(1f));
                }
                return LoadCheckpoints();
            }

            private bool LoadCheckpoints()
            {
                // Checkpoints are the children of child 0 of the new section, taken in sibling
                // order.
                owner.iTempTransform = owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(0).transform;
                owner.iMaxCheckpoints = owner.TheOffset;
                checkpointIndex = 0;
                // Every child adds one to iMaxCheckpoints, but only indices 0 to 5 are stored in
                // iCheck1 to iCheck6; further children are only counted. Example: TheOffset 1 and
                // four children give iMaxCheckpoints 5 and fill iCheck1 to iCheck4, leaving
                // iCheck5 and iCheck6 as they were.
                while (checkpointIndex < owner.iTempTransform.childCount)
                {
                    owner.iMaxCheckpoints = checked(owner.iMaxCheckpoints + 1);
                    if (checkpointIndex == 0)
                    {
                        owner.iTempTransform2 = owner.iTempTransform.GetChild(checkpointIndex).transform;
                        // Transform1 is the checkpoint itself. Transform2 is its TheCenterModel,
                        // or the checkpoint when that is null. Transform3 is its TheSpawnModel, or
                        // Transform2 when that tests false, so with neither model set all three
                        // point at the checkpoint.
                        owner.iCheck1Script = owner.iTempTransform2.GetComponent("Checkpoint");
                        owner.iCheck1Transform1 = owner.iTempTransform2;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck1Script, "TheCenterModel"), null))
                        {
                            owner.iCheck1Transform2 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck1Script, "TheCenterModel"), typeof(UnityEngine.Transform));
                        }
                        else
                        {
                            owner.iCheck1Transform2 = owner.iTempTransform2;
                        }
                        owner.iCheck1Transform3 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck1Script, "TheSpawnModel"), typeof(UnityEngine.Transform));
                        // Unlike the null comparison used for TheCenterModel, this uses the
                        // Transform's bool conversion, which is also false for a destroyed object.
                        if (!owner.iCheck1Transform3)
                        {
                            owner.iCheck1Transform3 = owner.iCheck1Transform2;
                        }
                    }
                    // Same steps for the second child, filling the iCheck2 fields.
                    if (checkpointIndex == 1)
                    {
                        owner.iTempTransform2 = owner.iTempTransform.GetChild(checkpointIndex).transform;
                        owner.iCheck2Script = owner.iTempTransform2.GetComponent("Checkpoint");
                        owner.iCheck2Transform1 = owner.iTempTransform2;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck2Script, "TheCenterModel"), null))
                        {
                            owner.iCheck2Transform2 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck2Script, "TheCenterModel"), typeof(UnityEngine.Transform));
                        }
                        else
                        {
                            owner.iCheck2Transform2 = owner.iTempTransform2;
                        }
                        owner.iCheck2Transform3 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck2Script, "TheSpawnModel"), typeof(UnityEngine.Transform));
                        if (!owner.iCheck2Transform3)
                        {
                            owner.iCheck2Transform3 = owner.iCheck2Transform2;
                        }
                    }
                    if (checkpointIndex == 2)
                    {
                        owner.iTempTransform2 = owner.iTempTransform.GetChild(checkpointIndex).transform;
                        owner.iCheck3Script = owner.iTempTransform2.GetComponent("Checkpoint");
                        owner.iCheck3Transform1 = owner.iTempTransform2;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck3Script, "TheCenterModel"), null))
                        {
                            owner.iCheck3Transform2 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck3Script, "TheCenterModel"), typeof(UnityEngine.Transform));
                        }
                        else
                        {
                            owner.iCheck3Transform2 = owner.iTempTransform2;
                        }
                        owner.iCheck3Transform3 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck3Script, "TheSpawnModel"), typeof(UnityEngine.Transform));
                        if (!owner.iCheck3Transform3)
                        {
                            owner.iCheck3Transform3 = owner.iCheck3Transform2;
                        }
                    }
                    if (checkpointIndex == 3)
                    {
                        owner.iTempTransform2 = owner.iTempTransform.GetChild(checkpointIndex).transform;
                        owner.iCheck4Script = owner.iTempTransform2.GetComponent("Checkpoint");
                        owner.iCheck4Transform1 = owner.iTempTransform2;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck4Script, "TheCenterModel"), null))
                        {
                            owner.iCheck4Transform2 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck4Script, "TheCenterModel"), typeof(UnityEngine.Transform));
                        }
                        else
                        {
                            owner.iCheck4Transform2 = owner.iTempTransform2;
                        }
                        owner.iCheck4Transform3 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck4Script, "TheSpawnModel"), typeof(UnityEngine.Transform));
                        if (!owner.iCheck4Transform3)
                        {
                            owner.iCheck4Transform3 = owner.iCheck4Transform2;
                        }
                    }
                    if (checkpointIndex == 4)
                    {
                        owner.iTempTransform2 = owner.iTempTransform.GetChild(checkpointIndex).transform;
                        owner.iCheck5Script = owner.iTempTransform2.GetComponent("Checkpoint");
                        owner.iCheck5Transform1 = owner.iTempTransform2;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck5Script, "TheCenterModel"), null))
                        {
                            owner.iCheck5Transform2 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck5Script, "TheCenterModel"), typeof(UnityEngine.Transform));
                        }
                        else
                        {
                            owner.iCheck5Transform2 = owner.iTempTransform2;
                        }
                        owner.iCheck5Transform3 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck5Script, "TheSpawnModel"), typeof(UnityEngine.Transform));
                        if (!owner.iCheck5Transform3)
                        {
                            owner.iCheck5Transform3 = owner.iCheck5Transform2;
                        }
                    }
                    // The sixth child is the last one whose references are kept.
                    if (checkpointIndex == 5)
                    {
                        owner.iTempTransform2 = owner.iTempTransform.GetChild(checkpointIndex).transform;
                        owner.iCheck6Script = owner.iTempTransform2.GetComponent("Checkpoint");
                        owner.iCheck6Transform1 = owner.iTempTransform2;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck6Script, "TheCenterModel"), null))
                        {
                            owner.iCheck6Transform2 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck6Script, "TheCenterModel"), typeof(UnityEngine.Transform));
                        }
                        else
                        {
                            owner.iCheck6Transform2 = owner.iTempTransform2;
                        }
                        owner.iCheck6Transform3 = (UnityEngine.Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(owner.iCheck6Script, "TheSpawnModel"), typeof(UnityEngine.Transform));
                        if (!owner.iCheck6Transform3)
                        {
                            owner.iCheck6Transform3 = owner.iCheck6Transform2;
                        }
                    }
                    checkpointIndex = checked(checkpointIndex + 1);
                }
                // Child 1 of the new section is turned on only after its checkpoints have been
                // read.
                owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(1).gameObject.SetActiveRecursively(true);
                // Same conditional one-second pause as before loading. Without it the resets start
                // in this step.
                if (Network.peerType != NetworkPeerType.Disconnected && !owner.bFirstTimeSectionReset)
                {
                    return Yield(3, new UnityEngine.WaitForSeconds(1f));
                }
                return ResetAfterSwitch();
            }

            private bool ResetAfterSwitch()
            {
                // First of three checkpoint resets two seconds apart. ResetAgain and ResetLast do
                // the other two.
                owner.StartCoroutine_Auto(owner.fnResetCheckpoint());
                // Recording the switch here makes later calls with the same iSection skip straight
                // to UpdateTrees.
                owner.iSectionLast = owner.iSection;
                // Finish needs this cue before it clears bFirstTimeSectionReset. This run sets it
                // only when it began with that flag and the peer is connected.
                if (owner.bFirstTimeSectionReset && Network.peerType != NetworkPeerType.Disconnected)
                {
                    owner.bFirstTimeSectionResetCue = true;
                }
                return Yield(4, new UnityEngine.WaitForSeconds(2f));
            }

            private bool ResetAgain()
            {
                owner.StartCoroutine_Auto(owner.fnResetCheckpoint());
                // Second reset, four seconds after the switch began. State 5 leads to the third.
                return Yield(5, new UnityEngine.WaitForSeconds(2f));
            }

            private bool ResetLast()
            {
                owner.StartCoroutine_Auto(owner.fnResetCheckpoint());
                // After the third reset the run goes straight on to the scenery toggles in the
                // same step.
                return UpdateTrees();
            }

            private bool UpdateTrees()
            {
                // The toggle runs only when iTreesServer differs from the value last applied.
                // Otherwise the run moves straight on to UpdateObjects.
                if (owner.iTreesServerLast != owner.iTreesServer)
                {
                    owner.iTreesServerLast = owner.iTreesServer;
                    // The indices are recomputed because this step is also reached directly when
                    // the section did not change, and the temp fields may then hold other values.
                    owner.iLevelTemp = checked(owner.iLevelLast - owner.TheOffset);
                    owner.iSectionTemp = checked(owner.iSection - owner.TheOffset);
                    // Zero or less hides children 2 and 3, 1 shows child 2 and hides child 3, and
                    // 2 shows both. A value above 2 changes nothing but is still recorded in
                    // iTreesServerLast. Example: iTreesServer going from 2 to 1 hides child 3
                    // only.
                    if (owner.iTreesServer <= 0)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(2).gameObject.SetActiveRecursively(false);
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(3).gameObject.SetActiveRecursively(false);
                    }
                    else if (owner.iTreesServer == 1)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(2).gameObject.SetActiveRecursively(true);
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(3).gameObject.SetActiveRecursively(false);
                    }
                    else if (owner.iTreesServer == 2)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(2).gameObject.SetActiveRecursively(true);
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(3).gameObject.SetActiveRecursively(true);
                    }
                    // The conditional pause resumes in state 6, which continues with
                    // UpdateObjects.
                    if (Network.peerType != NetworkPeerType.Disconnected && !owner.bFirstTimeSectionReset)
                    {
                        return Yield(6, new UnityEngine.WaitForSeconds(1f));
                    }
                }
                return UpdateObjects();
            }

            private bool UpdateObjects()
            {
                // Same rule as UpdateTrees, applied to children 4 and 5 and keyed on
                // iObjectsServer.
                if (owner.iObjectsServerLast != owner.iObjectsServer)
                {
                    owner.iObjectsServerLast = owner.iObjectsServer;
                    owner.iLevelTemp = checked(owner.iLevelLast - owner.TheOffset);
                    owner.iSectionTemp = checked(owner.iSection - owner.TheOffset);
                    if (owner.iObjectsServer <= 0)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(4).gameObject.SetActiveRecursively(false);
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(5).gameObject.SetActiveRecursively(false);
                    }
                    else if (owner.iObjectsServer == 1)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(4).gameObject.SetActiveRecursively(true);
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(5).gameObject.SetActiveRecursively(false);
                    }
                    else if (owner.iObjectsServer == 2)
                    {
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(4).gameObject.SetActiveRecursively(true);
                        owner.transform.GetChild(owner.iLevelTemp).gameObject.transform.GetChild(owner.iSectionTemp).gameObject.transform.GetChild(5).gameObject.SetActiveRecursively(true);
                    }
                    // The conditional pause resumes in state 7, which goes to Finish.
                    if (Network.peerType != NetworkPeerType.Disconnected && !owner.bFirstTimeSectionReset)
                    {
                        return Yield(7, new UnityEngine.WaitForSeconds(1f));
                    }
                }
                return Finish();
            }

            private bool Finish()
            {
                // bFirstTimeSectionReset stays true on a disconnected peer or when the cue was not
                // set.
                if (owner.bFirstTimeSectionReset && Network.peerType != NetworkPeerType.Disconnected && owner.bFirstTimeSectionResetCue)
                {
                    owner.bFirstTimeSectionReset = false;
                }
                Yield(1, null);
                return false;
            }
        }
		
    }
	
    [System.Serializable]
    internal sealed class CreateScoresCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public CreateScoresCoroutine(ServerSettings self_) { owner = self_; }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.CreateScoresCoroutine.Enumerator(owner); }
        
		[System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Current aTeam entry of the first pass, unboxed to int.
            /// </summary>
            internal int firstTeam;
            internal System.Collections.IEnumerator firstTeamEnumerator;
			internal int secondTeam;
			internal System.Collections.IEnumerator secondTeamEnumerator;
			internal ServerSettings owner;

            public Enumerator(ServerSettings self_) { owner = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.ifnCreateScoresState = 0;
                        return Finish();
                }
                // Exits at once while another run still holds the flag during its two-second hold,
                // or when aSName is empty.
                if (owner.ifnCreateScoresState != 0 || owner.aSName.length < 1)
                {
                    return Finish();
                }
                owner.ifnCreateScoresState = 1;
                // Team numbers follow TheOffset, so with TheOffset 0 the teams are 1 and 2.
                owner.iTeam1 = checked(1 + owner.TheOffset);
                owner.iTeam2 = checked(2 + owner.TheOffset);
                owner.iTeamNow = owner.iTeam1;
                owner.aTeam1Points.Clear();
                // iSCounter2 starts at -1 and is raised before each use, so it equals the index of
                // the current aTeam entry. aPoints is read at that same index and must be at least
                // as long as aTeam.
                owner.iSCounter2 = -1;
                firstTeamEnumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.aTeam);
                while (firstTeamEnumerator.MoveNext())
                {
                    // Example: with TheOffset 0, aTeam [1, 2, 1] and aPoints [10, 5, 7] give
                    // fnAddScore(1, 10) and fnAddScore(1, 7) in this pass, and fnAddScore(2, 5) in
                    // the second. Entries with any other team number are skipped by both passes.
                    firstTeam = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(firstTeamEnumerator.Current);
                    owner.iSCounter2 = checked(owner.iSCounter2 + 1);
                    if (firstTeam == owner.iTeamNow)
                    {
                        owner.iTPoints = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(owner.aPoints[owner.iSCounter2]);
                        owner.fnAddScore(owner.iTeamNow, owner.iTPoints);
                    }
                }
                // fnBuildStatsTeam runs once per team, after all of that team's scores have been
                // added.
                owner.fnBuildStatsTeam(owner.iTeamNow);
                owner.iTeamNow = owner.iTeam2;
                owner.aTeam2Points.Clear();
                owner.iSCounter2 = -1;
                // The second pass walks aTeam again from the start, with the counter reset to -1
                // just above.
                secondTeamEnumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.aTeam);
                while (secondTeamEnumerator.MoveNext())
                {
                    secondTeam = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(secondTeamEnumerator.Current);
                    owner.iSCounter2 = checked(owner.iSCounter2 + 1);
                    if (secondTeam == owner.iTeamNow)
                    {
                        owner.iTPoints = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(owner.aPoints[owner.iSCounter2]);
                        owner.fnAddScore(owner.iTeamNow, owner.iTPoints);
                    }
                }
                owner.fnBuildStatsTeam(owner.iTeamNow);
                // The wait keeps ifnCreateScoresState at 1, so requests during the next two
                // seconds are ignored until case 2 clears it.
                return Yield(2, new UnityEngine.WaitForSeconds(2f));
            }

            private bool Finish()
            {
                Yield(1, null);
                return false;
            }
        }
		
    }

	
    [System.Serializable]
    internal sealed partial class CleanupScoresCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal ServerSettings owner;
        public CleanupScoresCoroutine(ServerSettings self_) { owner = self_; }
        /// <summary>
        /// Each call gives a fresh enumerator over the same owner, as with the other generators
        /// here.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() { return new ServerSettings.CleanupScoresCoroutine.Enumerator(owner); }
        
    }

}
