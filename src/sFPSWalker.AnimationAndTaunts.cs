/*
 * Drives the player's movement animation and first-person camera behaviour. fnPlayerAnim maps the
 * XDirection/YDirection axes to one of nine animation state strings and, on a change or after a
 * counter is reached, broadcasts it through the PlayAnim RPC, which forwards it to the character
 * rig on every peer. fnCameraMotion looks up missing camera references, starts the zoom coroutine
 * on the zoom key, and moves the field of view toward either the unzoomed 60 or the zoom targets.
 * When camera motion is enabled it also applies a roll, a weapon bob and a field-of-view kick that
 * fades with ShotCount. Many state fields are compared against TheOffset as their baseline, and
 * the coroutine methods only return the enumerator of a generator object built around this
 * instance.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
public partial class sFPSWalker : MonoBehaviour {
public void fnPlayerAnim() {
        // Cleared on every call and set again only by the four diagonal branches, so it is true
        // only while moving diagonally.
        b45Direction = false;
        // A straight direction needs the other axis to be exactly 0, and a moving axis must be
        // beyond ±0.1. For example, X=0.05, Y=0 or X=0.5, Y=0.05 matches no branch and falls
        // through to idle.
        if ((YDirection == 0) && (XDirection > 0.1f)) {
                animstate = "right";
            } else {
                if ((YDirection == 0) && (XDirection < (0.1f * -1))) {
                        animstate = "left";
                    } else {
                        if ((YDirection > 0.1f) && (XDirection == 0)) {
                                animstate = "forward";
                            } else {
                                if ((YDirection < (0.1f * -1)) && (XDirection == 0)) {
                                        animstate = "back";
                                    } else {
                                        if ((YDirection > 0.1f) && (XDirection > 0.1f)) {
                                                animstate = "forwardright";
                                                b45Direction = true;
                                            } else {
                                                if ((YDirection < (0.1f * -1)) && (XDirection > 0.1f)) {
                                                        animstate = "backright";
                                                        b45Direction = true;
                                                    } else {
                                                        if ((YDirection > 0.1f) && (XDirection < (0.1f * -1))) {
                                                                animstate = "forwardleft";
                                                                b45Direction = true;
                                                            } else {
                                                                if ((YDirection < (0.1f * -1)) && (XDirection < (0.1f * -1))) {
                                                                        animstate = "backleft";
                                                                        b45Direction = true;
                                                                    } else {
                                                                        animstate = "idle";
                                                                    }
                                                            }
                                                    }
                                            }
                                    }
                            }
                    }
            }
        // A new fnSincePlayerAnim coroutine is started on every call, not once.
        StartCoroutine_Auto(fnSincePlayerAnim());
        // An unchanged state is resent only after iSincePlayerAnim reaches 1. Either way the
        // counter is reset and lastanimstate remembers what was chosen.
        if ((lastanimstate != animstate) || !(iSincePlayerAnim < 1)) {
                iSincePlayerAnim = 0;
                lastanimstate = animstate;
                // The broadcast is skipped for a null or "nil" state, for a dead player, and
                // whenever iPhysics differs from TheOffset.
                if (((lastanimstate != "nil") && (lastanimstate != null)) && (bAlive && (iPhysics == TheOffset))) {
                        // RPCMode.All includes the sender, so PlayAnim also runs on this machine
                        // and drives the local rig.
                        networkView.RPC("PlayAnim", RPCMode.All, new object[] {lastanimstate});
                    }
            }
    }
[RPC]
public void PlayAnim(string tanimstate) {
        // The owner already set animstate in fnPlayerAnim, so only remote copies adopt the
        // received state.
        if (!networkView.isMine) {
                animstate = tanimstate;
            }
        // DontRequireReceiver keeps this from raising an error when nothing on the rig handles
        // PlayerNodeAnim.
        CharRigNode.SendMessage("PlayerNodeAnim", tanimstate, SendMessageOptions.DontRequireReceiver);
    }
/// <summary>
/// Each call builds a fresh generator, so the result does nothing until it is handed to
/// StartCoroutine.
/// </summary>
public IEnumerator fnLowerTauntCount() { return new LowerTauntCountGenerator(this).GetEnumerator(); }
public IEnumerator fnSameTeamTrigger(string sTTUniqueName) { return new SameTeamTriggerGenerator(sTTUniqueName, this).GetEnumerator(); }
/// <summary>
/// An RPC entry point that returns an enumerator rather than doing its work directly.
/// </summary>
[RPC]
public IEnumerator RPCSameTeam(string sTUniqueName) { return new RPCSameTeamGenerator(sTUniqueName, this).GetEnumerator(); }
public IEnumerator fnTaunt() { return new TauntGenerator(this).GetEnumerator(); }
public IEnumerator fnSlowTaunt() { return new SlowTauntGenerator(this).GetEnumerator(); }
public IEnumerator fnCheckMotionOption() { return new CheckMotionOptionGenerator(this).GetEnumerator(); }
public IEnumerator fnZoom() { return new ZoomGenerator(this).GetEnumerator(); }
public void fnCameraMotion() {
        // Camera references are looked up only while still null, so the lookup repeats each call
        // until the node exists. Camera1 is cast to Camera, but Camera2 and Camera3 stay untyped
        // and are read and written through RuntimeServices property calls.
        if (RuntimeServices.EqualityOperator(Camera1, null)) {
                if (CameraNode1 != null) {
                        Camera1 = (Camera)CameraNode1.GetComponent("Camera");
                    }
            }
        if (RuntimeServices.EqualityOperator(Camera2, null)) {
                if (CameraNode2 != null) {
                        Camera2 = CameraNode2.GetComponent("Camera");
                    }
            }
        if (RuntimeServices.EqualityOperator(Camera3, null)) {
                if (CameraNode3 != null) {
                        Camera3 = CameraNode3.GetComponent("Camera");
                    }
            }
        // Cached once from CameraNode1 and reused for the roll applied further down.
        if (Camera1Transform == null) {
                Camera1Transform = CameraNode1.transform;
            }
        if (FirstCameraNodeTransform == null) {
                // The first child of this object is taken as the camera pivot. Its x rotation
                // later sets the weapon's vertical offset.
                FirstCameraNodeTransform = this.transform.GetChild(0).gameObject.transform;
            }
        // The zoom key is read only when the settings object exists and its sPlayer1Scope is at
        // least 1 above TheOffset. The weapon must also be at its baseline state or iFireState
        // must be 1.
        if (RuntimeServices.ToBool(LocalSettingsScript) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Scope"), TheOffset), 1))) {
                if ((WeaponState - TheOffset) <= 0 || (iFireState == 1)) {
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(UnityEngine.Input), "GetKeyDown", new object[] {RuntimeServices.GetProperty(LocalSettingsScript, "KeyZoom")}))) {
                                if (bAlive && bOkToMove) {
                                        StartCoroutine_Auto(fnZoom());
                                    }
                            }
                    }
            }
        // Dying forces the zoom state back to baseline, so the unzoomed branch below restores the
        // view.
        if (!bAlive) {
                iZoomState = TheOffset;
            }
        // When not zoomed, the view widens at iZoomSpeed degrees per second. For example, 40 + 100
        // × 0.02 gives 42. With ifnZoomState at baseline, widening happens only while the FOV is
        // below 50, so a view between 50 and 60 is left alone.
        if (!((iZoomState - TheOffset) > 0)) {
                if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) < 60) && !(ifnZoomState == TheOffset)) {
                        RuntimeServices.SetProperty(Camera1, "fieldOfView", ((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) + (iZoomSpeed * Time.deltaTime));
                    } else {
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) < 50)) {
                                if (ifnZoomState == TheOffset) {
                                        RuntimeServices.SetProperty(Camera1, "fieldOfView", ((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) + (iZoomSpeed * Time.deltaTime));
                                    }
                            }
                    }
                // The FOV is capped at 60 and then mirrored onto Camera2, so both cameras share
                // the unzoomed view.
                if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) > 60)) {
                        RuntimeServices.SetProperty(Camera1, "fieldOfView", 60);
                    }
                RuntimeServices.SetProperty(Camera2, "fieldOfView", RuntimeServices.GetProperty(Camera1, "fieldOfView"));
            } else {
                // Zoomed branch, entered when iZoomState is at least 1 above TheOffset. Both
                // targets are reset to 15.0001 on every call before stepping.
                if (!((iZoomState - TheOffset) < 1)) {
                        iCameraZoomLowestTargetA = 15.0001f;
                        iCameraZoomLowestTargetB = 15.0001f;
                        // The zoom is dropped when the weapon is in a non-baseline state other
                        // than 3, unless iFireState is 1.
                        if (((WeaponState - TheOffset) > 0) && !((WeaponState - TheOffset) == 3) && !(iFireState == 1)) {
                                iZoomState = TheOffset;
                            }
                        // The FOV steps toward target A from either side and snaps on overshoot.
                        // For example, at speed 100 and dt 0.02 it goes 20 → 18 → 16, then 14 is
                        // snapped to 15.0001.
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) > iCameraZoomLowestTargetA)) {
                                RuntimeServices.SetProperty(Camera1, "fieldOfView", ((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) - (iZoomSpeed * Time.deltaTime));
                                if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) < iCameraZoomLowestTargetA)) {
                                        RuntimeServices.SetProperty(Camera1, "fieldOfView", iCameraZoomLowestTargetA);
                                    }
                            }
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) < iCameraZoomLowestTargetA)) {
                                RuntimeServices.SetProperty(Camera1, "fieldOfView", ((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) + (iZoomSpeed * Time.deltaTime));
                                if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) > iCameraZoomLowestTargetA)) {
                                        RuntimeServices.SetProperty(Camera1, "fieldOfView", iCameraZoomLowestTargetA);
                                    }
                            }
                        // iCameraZoomLowestTarget1 acts as a hard floor even below target A.
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera1, "fieldOfView")) < iCameraZoomLowestTarget1)) {
                                RuntimeServices.SetProperty(Camera1, "fieldOfView", iCameraZoomLowestTarget1);
                            }
                        // Camera2 follows the same approach-and-snap rule toward target B, with
                        // iCameraZoomLowestTarget2 as its floor.
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) > iCameraZoomLowestTargetB)) {
                                RuntimeServices.SetProperty(Camera2, "fieldOfView", ((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) - (iZoomSpeed * Time.deltaTime));
                                if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) < iCameraZoomLowestTargetB)) {
                                        RuntimeServices.SetProperty(Camera2, "fieldOfView", iCameraZoomLowestTargetB);
                                    }
                            }
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) < iCameraZoomLowestTargetB)) {
                                RuntimeServices.SetProperty(Camera2, "fieldOfView", ((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) + (iZoomSpeed * Time.deltaTime));
                                if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) > iCameraZoomLowestTargetB)) {
                                        RuntimeServices.SetProperty(Camera2, "fieldOfView", iCameraZoomLowestTargetB);
                                    }
                            }
                        if (RuntimeServices.ToBool(((float)RuntimeServices.GetProperty(Camera2, "fieldOfView")) < iCameraZoomLowestTarget2)) {
                                RuntimeServices.SetProperty(Camera2, "fieldOfView", iCameraZoomLowestTarget2);
                            }
                        // After shots, when ifnZoomState is not above baseline, both cameras jump
                        // straight to their lowest targets. ShotCount then returns to its tiny
                        // resting value.
                        if (ShotCount > 1e-07f) {
                                if (!((ifnZoomState - TheOffset) > 0)) {
                                        iCameraZoomLowestTargetA = iCameraZoomLowestTarget1;
                                        iCameraZoomLowestTargetB = iCameraZoomLowestTarget2;
                                        RuntimeServices.SetProperty(Camera1, "fieldOfView", iCameraZoomLowestTarget1);
                                        RuntimeServices.SetProperty(Camera2, "fieldOfView", iCameraZoomLowestTarget2);
                                        ShotCount = 1e-07f;
                                    }
                            }
                        // ShotCount is kept between 1e-07 and 10 so the FOV kick applied later
                        // stays bounded.
                        if (ShotCount < 1e-07f) {
                                ShotCount = 1e-07f;
                            }
                        if (ShotCount > 10) {
                                ShotCount = 10f;
                            }
                        // While zoomed, the weapon is recentred and the bob offset cleared, so
                        // motion resumes from rest after unzooming.
                        WeaponTransform.localPosition = new Vector3(0, 0, 0);
                        iCamMove = 0;
                    }
            }
        // Records Camera1's FOV after the zoom step, before the motion block can overwrite it with
        // CamTargetFOV.
        iCamFOV = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(Camera1, "fieldOfView"));
        StartCoroutine_Auto(fnCheckMotionOption());
        // Motion effects run only when camera motion is enabled in the settings and neither zoom
        // state is active.
        if (!(iCameraMotion < 1) && !((iZoomState - TheOffset) > 0) && !((ifnZoomState - TheOffset) > 0)) {
                // Reload2Count2 chases Reload2Count at 3 units per second while Reload2Count
                // decays at 1 per second. Both are floored at 1.0000001, and Reload2Count2 later
                // scales the roll.
                if (Reload2Count > Reload2Count2) {
                        Reload2Count2 += 3 * Time.deltaTime;
                    } else {
                        Reload2Count2 -= 3 * Time.deltaTime;
                    }
                if (Reload2Count > (1.0000001f)) {
                        Reload2Count -= 1 * Time.deltaTime;
                    }
                if (Reload2Count < (1.0000001f)) {
                        Reload2Count = 1.0000001f;
                    }
                if (Reload2Count2 < (1.0000001f)) {
                        Reload2Count2 = 1.0000001f;
                    }
                // While any input is held, the bob swings iCamMove between +0.15 and −0.15 at 0.5
                // per second. Going from 0 to 0.15 takes 0.3 s before the direction flips.
                iCamMoveMax = 0.15f;
                iCamMoveSpeed = 0.5f;
                if (!bNothingIsPressed) {
                        if (iCamMoveState == 1) {
                                iCamMove += iCamMoveSpeed * Time.deltaTime;
                                if (!(iCamMove < iCamMoveMax)) {
                                        iCamMove = iCamMoveMax;
                                        iCamMoveState = 2;
                                    }
                            } else {
                                iCamMove -= iCamMoveSpeed * Time.deltaTime;
                                if (!(iCamMove > (iCamMoveMax * -1))) {
                                        iCamMove = iCamMoveMax * -1;
                                        iCamMoveState = 1;
                                    }
                            }
                    } else {
                        // With no input, iCamMove drifts toward 0.01 and is snapped to 0.01 when
                        // it crosses zero, so it settles there rather than at 0.
                        iCamMoveState = 2;
                        if (iCamMove > 0.01f) {
                                iCamMove -= iCamMoveSpeed * Time.deltaTime;
                                if (iCamMove < 0) {
                                        iCamMove = 0.01f;
                                    }
                            } else {
                                if (iCamMove < 0.01f) {
                                        iCamMove += iCamMoveSpeed * Time.deltaTime;
                                        if (iCamMove > 0) {
                                                iCamMove = 0.01f;
                                            }
                                    }
                            }
                    }
                // The FOV kick decays at 4.5 per second, and a negative result is reset to 1e-07.
                ShotCount -= 4.500001f * Time.deltaTime;
                if (ShotCount < 0) {
                        ShotCount = 1e-07f;
                    }
                XCameraDirection = XDirection;
                // The target FOV narrows with forward input and recent shots. For example, Y=1 and
                // ShotCount=4 give 60.0001 − 0.5 − 2 = 57.5001. A dead player gets 60 and no roll.
                CamTargetFOV = (60.0001f - YDirection / 2) - ShotCount / 2;
                if (!bAlive) {
                        XCameraDirection = 0;
                        CamTargetFOV = 60;
                    }
                if ((bool)Camera1Transform) {
                        // Angles are zeroed first so the next line keeps x and y at 0 and sets
                        // only the roll. The roll is −XCameraDirection × 2 × Reload2Count2, about
                        // −2 degrees at X=1 when Reload2Count2 is at its floor.
                        Camera1Transform.localEulerAngles = new Vector3(0, 0, 0);
                        Camera1Transform.localEulerAngles = new Vector3(Camera1Transform.localEulerAngles.x, Camera1Transform.localEulerAngles.y, XCameraDirection * (3 - 4) * (Reload2Count2 * 2));
                    }
                if ((bool)WeaponTransform) {
                        // Euler x comes back in [0, 360). Values from 260 up are mapped to
                        // negatives, so 350 becomes −10, and the result is scaled by 0.002 into a
                        // vertical offset of −0.02. The offset is then capped at 0.077.
                        CamRotation = FirstCameraNodeTransform.localEulerAngles.x;
                        if (!(CamRotation < 260)) {
                                CamRotation = (360 - CamRotation) * -1;
                            }
                        CamRotation *= 0.002f;
                        WeaponTransform.localPosition = new Vector3(XCameraDirection * 0.1f, CamRotation, iCamMove);
                        if (WeaponTransform.localPosition.y > 0.077f) {
                                WeaponTransform.localPosition = new Vector3(WeaponTransform.localPosition.x, 0.077f, WeaponTransform.localPosition.z);
                            }
                    }
                if (RuntimeServices.ToBool(Camera1)) {
                        // With motion enabled, this replaces any FOV set by the unzoomed widening
                        // above on every call.
                        RuntimeServices.SetProperty(Camera1, "fieldOfView", CamTargetFOV);
                    }
            }
        // Camera3 copies Camera2's FOV only while Camera3 is enabled.
        if (RuntimeServices.ToBool(Camera3) && (RuntimeServices.ToBool(Camera2) && RuntimeServices.ToBool(RuntimeServices.GetProperty(Camera3, "enabled")))) {
                RuntimeServices.SetProperty(Camera3, "fieldOfView", RuntimeServices.GetProperty(Camera2, "fieldOfView"));
            }
    }
/// <summary>
/// Each call builds a fresh generator, so the result must be run with StartCoroutine to have any
/// effect.
/// </summary>
public IEnumerator UpdateRigidBodyDrag() { return new UpdateRigidBodyDragGenerator(this).GetEnumerator(); }
public IEnumerator fnUpdateFPSSpeed() { return new UpdateFPSSpeedGenerator(this).GetEnumerator(); }
}
