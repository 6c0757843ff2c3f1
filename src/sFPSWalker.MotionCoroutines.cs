/*
 * Runs the walker's timed per-object routines as hand-built enumerators that Unity can drive as
 * coroutines: physics drag, animation resync, taunt and team voice lines, camera-option resets,
 * zoom toggling, frame-rate-based speed scaling and manual network position sync. Each enumerator
 * follows the same pattern: on its first step it checks an integer flag on the walker, returns
 * early if the flag is non-zero, sets it to 1, does its work and yields a WaitForSeconds. On the
 * next step it clears the flag and finishes. The flags live on the shared sFPSWalker instance, so
 * a routine started again while one run is still waiting ends immediately without repeating its
 * work. Several routines read settings from LocalSettingsScript through Boo RuntimeServices
 * late-bound property access, and some call RPCs through the walker's networkView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class sFPSWalker : MonoBehaviour
{
    internal sealed partial class UpdateRigidBodyDragGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Each enumeration gets a fresh enumerator bound to the same walker, so the per-run step
        /// state is never shared, while the guard flag on the walker is.
        /// </summary>
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new UpdateRigidBodyDragEnumerator(walker);

        [Serializable]
        internal sealed class UpdateRigidBodyDragEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public UpdateRigidBodyDragEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Yield stores the resume state and the yielded value, and its result is returned as
            /// this step's answer. A run therefore takes two real steps: the work plus the wait,
            /// then the flag reset.
            /// </summary>
            public override bool MoveNext()
            {
                // State 1 means finished; state 2 is the resume point after the wait; any other
                // value, including the initial one, is the first step.
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.iUpdateRigidBodyDragState = 0;
                        break;
                    default:
                        // A non-zero flag means another run is still inside its three-second hold,
                        // so this one skips straight to completion.
                        if (this.walker.iUpdateRigidBodyDragState != 0)
                            break;

                        this.walker.iUpdateRigidBodyDragState = 1;
                        // Drag and angularDrag are both set to 1 when Network.sendRate is 5 or
                        // lower and to 2 above that, for example 1 at sendRate 4 and 2 at sendRate
                        // 15. With no rigidbody, only the flag and the wait take effect.
                        if ((bool)this.walker.TheRigidBody)
                        {
                            if (UnityEngine.Network.sendRate <= 5)
                            {
                                this.walker.TheRigidBody.drag = 1;
                                this.walker.TheRigidBody.angularDrag = 1;
                            }
                            else
                            {
                                this.walker.TheRigidBody.drag = 2;
                                this.walker.TheRigidBody.angularDrag = 2;
                            }
                        }

                        // The flag stays at 1 for these three seconds, which limits drag updates
                        // to one per three seconds however often the routine is started.
                        return Yield(2, new WaitForSeconds(3f));
                }

                // Moves to state 1 so any further MoveNext returns false, then reports completion
                // for this step.
                Yield(1, null);
                return false;
            }
        }
    }

    /// <summary>
    /// Replays the walker's last animation to all peers one second after being started, guarded by
    /// iForceAnimSate.
    /// </summary>
    [Serializable]
    internal sealed class ForceAnimGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public ForceAnimGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new ForceAnimEnumerator(walker);

        [Serializable]
        internal sealed class ForceAnimEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public ForceAnimEnumerator(sFPSWalker self_) => walker = self_;

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.iForceAnimSate = 0;
                        // The checks run after the wait, so they see lastanimstate and bAlive as
                        // they are one second after the start. The "nil" marker and null both
                        // suppress the RPC, as does a dead walker.
                        if (((this.walker.lastanimstate != "nil" && this.walker.lastanimstate != null))
                            && this.walker.bAlive)
                        {
                            // RPCMode.All sends PlayAnim to every peer including this one, so the
                            // local copy is replayed too.
                            this.walker.networkView.RPC("PlayAnim", RPCMode.All, this.walker.lastanimstate);
                        }
                        break;
                    default:
                        if (this.walker.iForceAnimSate != 0)
                            break;

                        this.walker.iForceAnimSate = 1;
                        // The flag is set before the wait, so overlapping starts within this
                        // second are dropped rather than queued.
                        return Yield(2, new WaitForSeconds(1f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class SincePlayerAnimGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public SincePlayerAnimGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new SincePlayerAnimEnumerator(walker);

        [Serializable]
        internal sealed class SincePlayerAnimEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public SincePlayerAnimEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Increments iSincePlayerAnim one second after being started, at most once per second
            /// because of the ifnSincePlayerAnimState guard.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.ifnSincePlayerAnimState = 0;
                        // The counter changes only after the wait completes. A run that is stopped
                        // before resuming leaves the flag at 1 and does not count.
                        this.walker.iSincePlayerAnim += 1;
                        break;
                    default:
                        if (this.walker.ifnSincePlayerAnimState != 0)
                            break;

                        this.walker.ifnSincePlayerAnimState = 1;
                        return Yield(2, new WaitForSeconds(1f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    /// <summary>
    /// Keeps the team name given at start so each enumerator can look up that object by name when
    /// it runs.
    /// </summary>
    [Serializable]
    internal sealed class RPCSameTeamGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal string uniqueName;
        internal sFPSWalker walker;

        public RPCSameTeamGenerator(string sTUniqueName, sFPSWalker self_)
        {
            uniqueName = sTUniqueName;
            walker = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new SameTeamEnumerator(uniqueName, walker);

        [Serializable]
        internal sealed class SameTeamEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal string uniqueName;
            internal sFPSWalker walker;

            public SameTeamEnumerator(string sTUniqueName, sFPSWalker self_)
            {
                uniqueName = sTUniqueName;
                walker = self_;
            }

            /// <summary>
            /// Builds up iSameTeamCount by 3 whenever the named teammate is within 10 units, and
            /// plays a same-team voice line once the count reaches iSameTeamMax. After that it
            /// holds off for ten seconds.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.ifnSameTeamState = 0;
                        break;
                    default:
                        // Only the owning instance (networkView.isMine) runs this; on remote
                        // copies it finishes at once without touching the flag.
                        if ((!this.walker.networkView.isMine || this.walker.ifnSameTeamState != 0))
                            break;

                        this.walker.ifnSameTeamState = 1;
                        // The default distance of 0.001 is at most 10, so a teammate that cannot
                        // be found or has no transform is treated as close and still advances the
                        // count.
                        this.walker.iSameTeamDistance = 0.001f;
                        this.walker.SameTeamTarget = GameObject.Find(this.uniqueName);
                        if ((bool)this.walker.SameTeamTarget)
                        {
                            this.walker.SameTeamTransform = this.walker.SameTeamTarget.transform;
                            if ((bool)this.walker.SameTeamTransform)
                                this.walker.iSameTeamDistance = Vector3.Distance(this.walker.TheTransform.position, this.walker.SameTeamTransform.position);
                        }

                        // Anything farther than 10 units skips all counting; the flag is then
                        // cleared below and no wait happens.
                        if ((!(this.walker.iSameTeamDistance > 10)))
                        {
                            this.walker.iSameTeamCount += 3;
                            if (this.walker.iSameTeamCount < this.walker.TheOffset)
                                this.walker.iSameTeamCount = this.walker.TheOffset;

                            // The count is kept between TheOffset and iSameTeamMax + 1. For
                            // example, with a max of 9, a count of 6 becomes 9, assuming the lower
                            // clamp does not apply, which is not below 9, so the sound plays.
                            if (this.walker.iSameTeamCount > this.walker.iSameTeamMax + 1)
                                this.walker.iSameTeamCount = this.walker.iSameTeamMax + 1;

                            // At the threshold the count is reset to TheOffset before the sound,
                            // so the next build-up starts from the bottom.
                            if ((!(this.walker.iSameTeamCount < this.walker.iSameTeamMax)))
                            {
                                this.walker.iSameTeamCount = this.walker.TheOffset;
                                this.walker.CharRigNode.SendMessage("SoundSameTeam", SendMessageOptions.DontRequireReceiver);
                                // Only this branch leaves the flag set during a wait, so voice
                                // lines are at least ten seconds apart.
                                return Yield(2, new WaitForSeconds(10f));
                            }
                        }

                        // Without a sound, the flag is released immediately and the run ends, so
                        // the next start can count again straight away.
                        this.walker.ifnSameTeamState = 0;
                        break;
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class TauntGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public TauntGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new TauntEnumerator(walker);

        [Serializable]
        internal sealed class TauntEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public TauntEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Chooses and plays one taunt voice line on the owning instance, then holds the flag
            /// for five seconds after a taunt or seven after a stop-talking line. In both cases it
            /// starts fnLowerTauntCount when the hold ends.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    // Both waits resume here. Clearing the flag and starting fnLowerTauntCount
                    // happen for either path, so the count can decay after every run that got past
                    // the guard.
                    case 2:
                    case 3:
                        this.walker.ifnTauntState = 0;
                        this.walker.StartCoroutine(this.walker.fnLowerTauntCount());
                        break;
                    default:
                        if ((!this.walker.networkView.isMine || this.walker.ifnTauntState != 0))
                            break;

                        // Every run past the guard raises iTauntCount and keeps it between
                        // TheOffset and iTauntCountMax + 4. The upper cap limits how far repeated
                        // taunts can push the count above the threshold used below.
                        this.walker.iTauntCount += 1;
                        if (this.walker.iTauntCount > this.walker.iTauntCountMax + 4)
                            this.walker.iTauntCount = this.walker.iTauntCountMax + 4;

                        if (this.walker.iTauntCount < this.walker.TheOffset)
                            this.walker.iTauntCount = this.walker.TheOffset;

                        this.walker.ifnTauntState = 1;
                        this.walker.iTauntType = 0;
                        // A kill within the last 4 units of iSinceKill, after subtracting
                        // TheOffset, makes this an after-kill taunt (type 1).
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iSinceKill"), this.walker.TheOffset), 4)))
                            this.walker.iTauntType = 1;

                        // A recent spawn is checked after the kill, so when both are recent the
                        // spawn line (type 6) wins.
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iSinceSpawn"), this.walker.TheOffset), 4)))
                            this.walker.iTauntType = 6;

                        // The pointed-at target is used only when no kill or spawn type was
                        // chosen, a point name is present and the target is within 25 units.
                        if (RuntimeServices.ToBool(this.walker.LocalSettingsScript) && this.walker.iTauntType == 0 &&
                            !RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "sPointName"), String.Empty) &&
                            RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iPointDistance"), 25)))
                        {
                            // A dead target gives type 2. A target of the player's own team gives
                            // 3 when its animation state is "idle" and 4 otherwise. An enemy
                            // within a 60-unit iPointAngle gives 5. Any other enemy leaves type 0.
                            if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "bPointIsAlive")))
                                this.walker.iTauntType = 2;
                            else if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iPointNameColor"), this.walker.sPlayer1Team))
                            {
                                if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "sPointAnimState"), "idle"))
                                    this.walker.iTauntType = 3;
                                else
                                    this.walker.iTauntType = 4;
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iPointAngle"), 60)))
                                this.walker.iTauntType = 5;
                        }

                        // The line is spoken only while the count is below iTauntCountMax. For
                        // example, with a max of 3, counts 1 and 2 taunt, and 3 falls through to
                        // the stop-talking path.
                        if (this.walker.iTauntCount < this.walker.iTauntCountMax)
                        {
                            if ((!(this.walker.iTauntType > 0)))
                                this.walker.CharRigNode.SendMessage("SoundTaunt", SendMessageOptions.DontRequireReceiver);
                            else if (this.walker.iTauntType == 1)
                            {
                                this.walker.iKillTauntCounter += 1;
                                // The counter alternates between 0 and 1. Starting from 0, the
                                // first kill taunt plays SoundPointAtDead, the next
                                // SoundTauntAfterKill, and so on in turn.
                                if (this.walker.iKillTauntCounter > 1)
                                    this.walker.iKillTauntCounter = 0;

                                if ((this.walker.iKillTauntCounter == 0))
                                    this.walker.CharRigNode.SendMessage("SoundTauntAfterKill", SendMessageOptions.DontRequireReceiver);
                                else
                                    this.walker.CharRigNode.SendMessage("SoundPointAtDead", SendMessageOptions.DontRequireReceiver);
                            }
                            else if (this.walker.iTauntType == 2)
                                this.walker.CharRigNode.SendMessage("SoundPointAtDead", SendMessageOptions.DontRequireReceiver);
                            else if (this.walker.iTauntType == 3)
                                this.walker.CharRigNode.SendMessage("SoundFriendlyIdle", SendMessageOptions.DontRequireReceiver);
                            else if (this.walker.iTauntType == 4)
                                this.walker.CharRigNode.SendMessage("SoundFriendlyMoving", SendMessageOptions.DontRequireReceiver);
                            else if (this.walker.iTauntType == 5)
                                this.walker.CharRigNode.SendMessage("SoundBehindYou", SendMessageOptions.DontRequireReceiver);
                            else if (this.walker.iTauntType == 6)
                                this.walker.CharRigNode.SendMessage("SoundSpawn", SendMessageOptions.DontRequireReceiver);

                            return Yield(2, new WaitForSeconds(5f));
                        }

                        // Just over the limit, from iTauntCountMax to iTauntCountMax + 2, a
                        // stop-talking line plays. Beyond that the run stays silent but still
                        // waits seven seconds.
                        if ((this.walker.iTauntCount <= this.walker.iTauntCountMax + 2))
                            this.walker.CharRigNode.SendMessage("SoundStopTalking", SendMessageOptions.DontRequireReceiver);

                        return Yield(3, new WaitForSeconds(7f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class SlowTauntGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public SlowTauntGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new SlowTauntEnumerator(walker);

        [Serializable]
        internal sealed class SlowTauntEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public SlowTauntEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// On the owning instance, waits two seconds, starts fnTaunt, then keeps
            /// ifnSlowTauntState set for another three minutes. Taunts started through this routine
            /// are therefore at least 182 seconds apart.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    // fnTaunt has its own guard flag, so it may return without speaking if a taunt
                    // is already pending.
                    case 2:
                        this.walker.StartCoroutine(this.walker.fnTaunt());
                        // 60 times 3 gives a 180-second hold; the flag is released only at state
                        // 3.
                        return Yield(3, new WaitForSeconds((60)*3));
                    case 3:
                        this.walker.ifnSlowTauntState = 0;
                        break;
                    default:
                        if (((!this.walker.networkView.isMine || this.walker.ifnSlowTauntState != 0)))
                            break;

                        this.walker.ifnSlowTauntState = 1;
                        return Yield(2, new WaitForSeconds(2f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class CheckMotionOptionGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public CheckMotionOptionGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new CheckMotionOptionEnumerator(walker);

        [Serializable]
        internal sealed class CheckMotionOptionEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int zAngle;
            internal Vector3 eulerAngles;
            internal sFPSWalker walker;

            public CheckMotionOptionEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Every two seconds at most, compares the cached iCameraMotion with the setting in
            /// LocalSettingsScript and copies it over when they differ. The camera and weapon are
            /// reset only when the new value is 0.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.fnCheckMotionOptionState = 0;
                        break;
                    default:
                        if ((this.walker.fnCheckMotionOptionState != 0))
                            break;

                        this.walker.fnCheckMotionOptionState = 1;
                        // Only a change triggers work, so a setting that stays at 0 does not keep
                        // forcing the camera roll, weapon offset and field of view back.
                        if ((!RuntimeServices.EqualityOperator(this.walker.LocalSettingsScript, null))
                            && (!RuntimeServices.EqualityOperator(this.walker.iCameraMotion, RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iCameraMotion"))))
                        {
                            this.walker.iCameraMotion = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iCameraMotion"));
                            // Turning the motion option off clears the camera's z roll while
                            // keeping x and y, puts the weapon back at its local origin and sets
                            // the field of view to 60. Each part is skipped if its object is
                            // missing.
                            if (this.walker.iCameraMotion == 0)
                            {
                                if ((bool)this.walker.Camera1Transform)
                                {
                                    this.zAngle = 0;
                                    this.eulerAngles = this.walker.Camera1Transform.localEulerAngles;
                                    this.eulerAngles.z = this.zAngle;
                                    this.walker.Camera1Transform.localEulerAngles = this.eulerAngles;
                                }

                                if ((bool)this.walker.WeaponTransform)
                                    this.walker.WeaponTransform.localPosition = new Vector3(0f, 0f, 0f);

                                if (RuntimeServices.ToBool(this.walker.Camera1))
                                    RuntimeServices.SetProperty(this.walker.Camera1, "fieldOfView", (60));
                            }
                        }

                        return Yield(2, new WaitForSeconds(2f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class ZoomGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public ZoomGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new ZoomEnumerator(walker);

        [Serializable]
        internal sealed class ZoomEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public ZoomEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Toggles scoped zoom when the current player has a scope setting of at least 1 above
            /// TheOffset. It keeps iZoomState and the LocalSettingsScript copy of it in step, and
            /// blocks further toggles for half a second.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Runs after both zoom in and zoom out: the camera angles are zeroed and
                        // ShotCount and Reload2Count2 are reset again once the half-second lock
                        // ends.
                        this.walker.ifnZoomState = 0 + this.walker.TheOffset;
                        if ((bool)this.walker.Camera1Transform)
                            this.walker.Camera1Transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                        this.walker.ShotCount = 1e-07f;
                        this.walker.Reload2Count2 = 1.0000001f;
                        break;
                    default:
                        // Both ifnZoomState and iZoomState are stored offset by TheOffset, so they
                        // are compared after subtracting it. A lock still held, or no scope, ends
                        // the run without toggling.
                        if ((this.walker.ifnZoomState - this.walker.TheOffset > 0)
                            || (!RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "sPlayer1Scope"), this.walker.TheOffset), 1))))
                            break;

                        this.walker.ifnZoomState = 1 + this.walker.TheOffset;
                        // A zoom state at or below TheOffset means unzoomed, so this branch zooms
                        // in. Any higher value zooms out.
                        if (((!(this.walker.iZoomState - this.walker.TheOffset > 0))))
                        {
                            this.walker.iZoomState = 1 + this.walker.TheOffset;
                            if ((RuntimeServices.ToBool(this.walker.LocalSettingsScript)))
                                RuntimeServices.SetProperty(this.walker.LocalSettingsScript, "iZoomState", this.walker.iZoomState);

                            // BroadcastMessage passes 1 for zoom in and 0 for zoom out to every
                            // ZoomAnim receiver under the weapon, and tolerates objects without
                            // one.
                            this.walker.WeaponGameObject.transform.BroadcastMessage("ZoomAnim", (1), SendMessageOptions.DontRequireReceiver);
                            if ((bool)this.walker.Camera1Transform)
                                this.walker.Camera1Transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                            this.walker.ShotCount = 1e-07f;
                            this.walker.Reload2Count2 = 1.0000001f;
                        }
                        else
                        {
                            this.walker.iZoomState = 0 + this.walker.TheOffset;
                            if ((RuntimeServices.ToBool(this.walker.LocalSettingsScript)))
                                RuntimeServices.SetProperty(this.walker.LocalSettingsScript, "iZoomState", this.walker.iZoomState);

                            this.walker.WeaponGameObject.transform.BroadcastMessage("ZoomAnim", (0), SendMessageOptions.DontRequireReceiver);
                        }

                        // Both toggles wait here, so at most two toggles happen per second.
                        return Yield(2, new WaitForSeconds(0.5f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class UpdateFPSSpeedGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public UpdateFPSSpeedGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new FPSSpeedEnumerator(walker);

        [Serializable]
        internal sealed class FPSSpeedEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public FPSSpeedEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Every three seconds at most, reads the frame-rate setting, caps it by network send
            /// rate and derives SpeedRate and the iFPSPentalty speed factor from it.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.iFPSSpeedState = 0;
                        break;
                    default:
                        if ((this.walker.iFPSSpeedState != 0))
                            break;

                        this.walker.iFPSSpeedState = 1;
                        // LocalSettingsScript is read without a null check here, unlike the other
                        // routines.
                        this.walker.iFPS = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iFPS"));
                        if (UnityEngine.Network.sendRate <= 5)
                            if (this.walker.iFPS > 10)
                                this.walker.iFPS = 10;

                        // The caps run in order. At sendRate 3, an iFPS of 20 becomes 10 and then
                        // 7. At sendRate 4, it stops at 10.
                        if (UnityEngine.Network.sendRate <= 3)
                            if (this.walker.iFPS > 6)
                                this.walker.iFPS = 7;

                        // The higher step of 0.025 applies only when the send rate is above 5 and
                        // the capped rate is above 7. For example, sendRate 15 with iFPS 8 gives
                        // 0.025, and sendRate 4 with iFPS 10 gives 0.02.
                        if ((UnityEngine.Network.sendRate > 5 && this.walker.iFPS > 7))
                            this.walker.SpeedRate = 0.025f;
                        else
                            this.walker.SpeedRate = 0.02f;

                        // The factor is 1 at 15 and above, and 0.900001 from 11 to 14. At 10 or
                        // below it scales linearly, for example iFPS 7 gives about 0.7 and iFPS 10
                        // gives exactly 1.
                        this.walker.iFPSPentalty = 1;
                        if ((this.walker.iFPS >= 15))
                            this.walker.iFPSPentalty = 1;
                        else if (((this.walker.iFPS > 10 && this.walker.iFPS < 15)))
                            this.walker.iFPSPentalty = 0.900001f;
                        else if ((this.walker.iFPS <= 10))
                            this.walker.iFPSPentalty = (((float)this.walker.iFPS) + 1e-05f)/10.00001f;

                        return Yield(2, new WaitForSeconds(3f));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class ManualPositionUpdateGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public ManualPositionUpdateGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new ManualPositionUpdateEnumerator(walker);

        [Serializable]
        internal sealed class ManualPositionUpdateEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public ManualPositionUpdateEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Sends the walker's transform, rigidbody motion and camera pitch to all peers when
            /// they have changed since the last send. It then waits an interval set by the
            /// frame-rate setting and the network send rate.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.iManualPositionUpdateState = 0;
                        break;
                    default:
                        if ((this.walker.iManualPositionUpdateState != 0))
                            break;

                        this.walker.iManualPositionUpdateState = 1;
                        // Missing references are filled lazily on each run, so the routine can
                        // start before the cached fields are set.
                        if ((!(bool)this.walker.TheTransform))
                            this.walker.TheTransform = this.walker.transform;

                        if ((!(bool)this.walker.TheRigidBody))
                            this.walker.TheRigidBody = (Rigidbody)this.walker.GetComponent(typeof(Rigidbody));

                        if ((!(bool)this.walker.MCameraTransform))
                            this.walker.MCameraTransform = this.walker.FirstCameraNode.transform;

                        // 1 means position or rotation changed, 2 means only velocities changed
                        // and 3 means both. This picks which of the three RPCs to send, so an
                        // unchanged walker sends none.
                        this.walker.iMChangeRequired = 0;
                        if (((this.walker.iMLastPosition != this.walker.TheTransform.position)
                            || (this.walker.iMLastRotation != this.walker.TheTransform.rotation)))
                        {
                            this.walker.iMLastPosition = this.walker.TheTransform.position;
                            this.walker.iMLastRotation = this.walker.TheTransform.rotation;
                            this.walker.iMChangeRequired = 1;
                        }

                        // Velocity changes count only while the rigidbody uses gravity. Otherwise
                        // the cached iMVelocity values are left untouched and no velocity is sent.
                        if (((this.walker.iMVelocity != this.walker.TheRigidBody.velocity || this.walker.iMAngularVelocity != this.walker.TheRigidBody.angularVelocity))
                            && this.walker.TheRigidBody.useGravity)
                        {
                            this.walker.iMVelocity = this.walker.TheRigidBody.velocity;
                            this.walker.iMAngularVelocity = this.walker.TheRigidBody.angularVelocity;
                            if (this.walker.iMChangeRequired == 0)
                                this.walker.iMChangeRequired = 2;
                            else
                                this.walker.iMChangeRequired = 3;
                        }

                        // At most one of the three motion RPCs goes out per run, and RPCMBoth
                        // carries all four values in one call.
                        if (this.walker.iMChangeRequired == 1)
                        {
                            this.walker.networkView.RPC("RPCMPosition", RPCMode.All, this.walker.TheTransform.position, this.walker.TheTransform.rotation);
                        }
                        else if (this.walker.iMChangeRequired == 2)
                        {
                            this.walker.networkView.RPC("RPCMVelocity", RPCMode.All, this.walker.TheRigidBody.velocity, this.walker.TheRigidBody.angularVelocity);
                        }
                        else if (this.walker.iMChangeRequired == 3)
                        {
                            this.walker.networkView.RPC("RPCMBoth", RPCMode.All, this.walker.TheTransform.position, this.walker.TheTransform.rotation, this.walker.TheRigidBody.velocity, this.walker.TheRigidBody.angularVelocity);
                        }

                        // Camera pitch, the local x angle, is tracked separately from the body
                        // motion and sent only when it differs from the last sent value.
                        if ((this.walker.iMCameraRotation != this.walker.MCameraTransform.localEulerAngles.x))
                        {
                            this.walker.iMCameraRotation = this.walker.MCameraTransform.localEulerAngles.x;
                            this.walker.networkView.RPC("RPCMCameraRotation", RPCMode.All, this.walker.iMCameraRotation);
                        }

                        if ((RuntimeServices.ToBool(this.walker.LocalSettingsScript)))
                            this.walker.iFPS = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.walker.LocalSettingsScript, "iFPS"));

                        // Example: at sendRate 15, an iFPS of 5 gives 1/5 = 0.2 s and an iFPS of 1
                        // is raised to 3, giving about 0.333 s. An iFPS of 20 is not below 15, so
                        // the interval is 1/15, about 0.067 s.
                        if (this.walker.iFPS < UnityEngine.Network.sendRate)
                        {
                            this.walker.iFPSTemp = this.walker.iFPS;
                            if (this.walker.iFPSTemp < 3)
                                this.walker.iFPSTemp = 3;

                            this.walker.TheSendrate = (1000f/this.walker.iFPSTemp)/1000;
                        }
                        else
                            this.walker.TheSendrate = (1000/UnityEngine.Network.sendRate)/1000;

                        // The flag stays at 1 for this interval, which sets the effective update
                        // rate when the routine is restarted repeatedly.
                        return Yield(2, new WaitForSeconds(this.walker.TheSendrate));
                }

                Yield(1, null);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class CheckpointSendGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal sFPSWalker walker;

        public CheckpointSendGenerator(sFPSWalker self_) => walker = self_;

        public override IEnumerator<WaitForSeconds> GetEnumerator() => new CheckpointSendEnumerator(walker);

        [Serializable]
        internal sealed class CheckpointSendEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal sFPSWalker walker;

            public CheckpointSendEnumerator(sFPSWalker self_) => walker = self_;

            /// <summary>
            /// Has no guard: every start sets iCheckpointSendState to 1 and clears it half a second
            /// later, so overlapping runs can clear it before a later run's half second is up.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        this.walker.iCheckpointSendState = 0;
                        break;
                    default:
                        this.walker.iCheckpointSendState = 1;
                        return Yield(2, new WaitForSeconds(0.5f));
                }

                Yield(1, null);
                return false;
            }
        }
    }
}
