// Copies of sFPSWalker members not built (see README.md). Moved here unchanged from
// src/sFPSWalker.AnimationAndTaunts.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

public partial class sFPSWalker
{
// Not built: the Boo generator LowerTauntCountGenerator/LowerTauntCountEnumerator (sFPSWalker.StatusCoroutines.cs) is the body (lowers iTauntCount by 1 every 15 s); this copy decays ShotCount, which fnCameraMotion already decays
public System.Collections.IEnumerator fnLowerTauntCount() {
        // One call lowers ShotCount by one frame's worth at 4.5 per second. It only runs while
        // ShotCount is above the 1e-07 floor.
        if (ShotCount > 1e-07f) {
                ShotCount -= (4.5f * Time.deltaTime);
            }
        yield break;
    }

// Not built: the Boo generator SameTeamTriggerGenerator (sFPSWalker.SpawnWindow.cs) is the body (the same RPC, at most once a second)
public System.Collections.IEnumerator fnSameTeamTrigger(string sTTUniqueName) {
        // This is sent to all peers, including this one, so each peer runs the team check against
        // its own player list.
        networkView.RPC("RPCSameTeam", RPCMode.All, new object[] {sTTUniqueName});
        yield break;
    }

// Not built: the Boo generator RPCSameTeamGenerator (sFPSWalker.MotionCoroutines.cs) is the body (SoundSameTeam when the teammate is within 10 units, counter and 10 s lock); this copy reads LocalSettings on "Player"-tagged objects and sends TCESameTeamDetected, which nothing receives
[RPC]
public System.Collections.IEnumerator RPCSameTeam(string sTUniqueName) {
        bool BoolSameTeam = false;
        GameObject[] AllPlayers = GameObject.FindGameObjectsWithTag("Player");
        GameObject[] arrayGameObject = AllPlayers;
        for ( int i = 0; i < arrayGameObject.Length; i++ ) {
                GameObject APlayer = (GameObject)arrayGameObject[i];
                // The match uses each player's LocalSettings sPlayer1Scope, looked up dynamically
                // by name. Every player whose value equals the given name gets
                // TCESameTeamDetected, so several may match.
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(APlayer.GetComponent("LocalSettings"), "sPlayer1Scope"), sTUniqueName)) {
                        BoolSameTeam = true;
                        APlayer.SendMessage("TCESameTeamDetected", SendMessageOptions.DontRequireReceiver);
                    }
            }
        yield break;
    }

// Not built: the Boo generator TauntGenerator (sFPSWalker.MotionCoroutines.cs) is the body (context voice lines to CharacterVoice, 5 or 7 s lock); this copy uses PlayerPrefs "TauntPackIndex", sModelNodeAnimationScript and fnTaunt0-2, which exist nowhere
public System.Collections.IEnumerator fnTaunt() {
        // Taunts are allowed only when standing still with no input at all.
        if (bNothingIsPressed && ((YDirection == 0) && (XDirection == 0))) {
                if (PlayerPrefs.GetInt("TauntPackIndex") == 0) {
                        // Pack 0 plays a random taunt from fnTaunt0 to fnTaunt2 (the integer
                        // Random.Range excludes 3) when sTauntCount is above 0. Otherwise, once
                        // the count is below 1e-07, it is reset to 10.
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "sTauntCount"), 0))) {
                                CharRigNode.SendMessage("fnTaunt" + Random.Range(0, 3).ToString(), SendMessageOptions.DontRequireReceiver);
                                RuntimeServices.SetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "sTauntCount", 0.0001f);
                            } else {
                                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "sTauntCount"), 1e-07f))) {
                                        RuntimeServices.SetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "sTauntCount", 10f);
                                    }
                            }
                    } else {
                        // Packs 1 and 2 are ready only when the rig's TauntID matches the pack
                        // number. Pack 3 is always ready. Keys 7, 8 and 9 then pick taunts 0, 1
                        // and 2.
                        bool BoolTauntReady = false;
                        if ((PlayerPrefs.GetInt("TauntPackIndex") == 1) && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "TauntID"), 1)) {
                                BoolTauntReady = true;
                            }
                        if ((PlayerPrefs.GetInt("TauntPackIndex") == 2) && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "TauntID"), 2)) {
                                BoolTauntReady = true;
                            }
                        if (PlayerPrefs.GetInt("TauntPackIndex") == 3) {
                                BoolTauntReady = true;
                            }
                        if (BoolTauntReady) {
                                if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha7)) {
                                        CharRigNode.SendMessage("fnTaunt0", SendMessageOptions.DontRequireReceiver);
                                    }
                                if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha8)) {
                                        CharRigNode.SendMessage("fnTaunt1", SendMessageOptions.DontRequireReceiver);
                                    }
                                if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha9)) {
                                        CharRigNode.SendMessage("fnTaunt2", SendMessageOptions.DontRequireReceiver);
                                    }
                            }
                    }
            }
        yield break;
    }

// Not built: the Boo generator SlowTauntGenerator (sFPSWalker.MotionCoroutines.cs) is the body (waits 2 s, taunts, locks 180 s); this copy uses sModelNodeAnimationScript and fnTaunt0-2, which exist nowhere
public System.Collections.IEnumerator fnSlowTaunt() {
        // The random taunt fires one second after this starts.
        yield return new WaitForSeconds(1);
        CharRigNode.SendMessage("fnTaunt" + Random.Range(0, 3).ToString(), SendMessageOptions.DontRequireReceiver);
        RuntimeServices.SetProperty(CharRigNode.GetComponent("sModelNodeAnimationScript"), "sTauntCount", 0.0001f);
    }

// Not built: the Boo generator CheckMotionOptionGenerator (sFPSWalker.MotionCoroutines.cs) is the body (polls LocalSettings.iCameraMotion every 2 s); this copy reads PlayerPrefs "MotionState", which nothing writes
public System.Collections.IEnumerator fnCheckMotionOption() {
        if (PlayerPrefs.GetInt("MotionState") == 0) {
                iCameraMotion = 0;
            } else {
                iCameraMotion = 1;
            }
        yield break;
    }

// Not built: the Boo generator ZoomGenerator (sFPSWalker.MotionCoroutines.cs) is the body (toggles iZoomState with TheOffset, 0.5 s debounce, LocalSettings.iZoomState, ZoomAnim); this copy toggles the raw values 1/-1, so the zoom never engages
public System.Collections.IEnumerator fnZoom() {
        // This toggles between 1 (zoomed) and -1. It compares against raw 0 and 1, not TheOffset.
        if (iZoomState < 1) {
                iZoomState = 1;
            } else {
                if (iZoomState > 0) {
                        iZoomState = -1;
                    }
            }
        yield break;
    }

// Not built: empty; the Boo generator UpdateRigidBodyDragGenerator (sFPSWalker.StatusCoroutines.cs and sFPSWalker.MotionCoroutines.cs) is the body (drag 1 or 2 by the send rate)
public System.Collections.IEnumerator UpdateRigidBodyDrag() {
        yield break;
    }

// Not built: empty; the Boo generator UpdateFPSSpeedGenerator (sFPSWalker.MotionCoroutines.cs) is the body (SpeedRate and iFPSPentalty from LocalSettings.iFPS)
public System.Collections.IEnumerator fnUpdateFPSSpeed() {
        yield break;
    }
}
