/*
 * A networked capture point. Each frame the owning peer moves a signed capture percent between
 * -100 and 100 and works out from it which team holds the point. It then writes these values by
 * name into a shared settings object and sends them to every peer by RPC. Player hits arrive as
 * RPCs, build up in a small clamped counter, and are applied in fnProcess every half second, where
 * the percent also drifts further toward the side it already leans. Designation, team and percent
 * are stored with TheOffset or TheOffset2 added, and that offset is subtracted before each use.
 * ResetCheckpoint, called from OnEnable and Start, sets the starting values.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Random = UnityEngine.Random;

[Serializable]
public class Checkpoint : MonoBehaviour {
    /// <summary>
    /// When true, Start turns off network state sync, and Update and fnNothing skip all work.
    /// </summary>
    private bool bEditMode = false;
    /// <summary>
    /// Checkpoint slot number. fnTheUpdate uses slots 1 to 6 for publishing and fnNothing uses 1 to
    /// 4 for the HUD. fnInitCheckpoint adds TheOffset once, so an inspector value of 2 is stored as
    /// TheOffset + 2.
    /// </summary>
    public  int Designation = 0;
    /// <summary>
    /// Capture percent stored with TheOffset2 added. The real value, iPercent - TheOffset2, is
    /// clamped to -100..100: negative leans to team 1 (blue icons) and positive to team 2 (red
    /// icons). An exact 0.0001f at init is read as 0.
    /// </summary>
    public float iPercent = 0.0001f;
    /// <summary>
    /// Stored (offset) percent saved by fnInitCheckpoint, which ResetCheckpoint restores before
    /// applying its per-slot preset.
    /// </summary>
    private float iPercentDefault = 0.0001f;
    /// <summary>
    /// While true, hits are ignored and there is no drift. fnTheUpdate overwrites it from the
    /// settings slot's bCheckNLocked on every publishing pass.
    /// </summary>
    public bool  bLocked = false;
    public Transform TheCenterModel;
    /// <summary>
    /// World position published as vCheckNVector. It comes from TheCenterModel, or from this
    /// transform when TheCenterModel is absent.
    /// </summary>
    public Vector3 ThePosition = new Vector3(0, 0, 0);
    public Transform TheSpawnModel;
    private Animation TheSpawnAnimation;
    /// <summary>
    /// Value of the shared iMaxCheckpoints with the offset removed, refreshed after each owner
    /// update.
    /// </summary>
    public  int iMaxCheckpoints = 0;
    /// <summary>
    /// Optional extra objects. When active, they receive the same messages as this object's
    /// children.
    /// </summary>
    public  GameObject Laptop1;
    public  GameObject Laptop2;
    public  GameObject Laptop3;
    /// <summary>
    /// Offset kept on Designation, iTeam and iHudSetup. Every comparison subtracts it first.
    /// </summary>
    private int TheOffset = 4310431;
    /// <summary>
    /// Offset kept on iPercent. At this size the gap between adjacent float values is 0.5, so only
    /// whole and half steps survive. The code only ever adds whole numbers.
    /// </summary>
    private float TheOffset2 = 4310431.0f;
    private GameObject ServerSettings;
    private object ServerSettingsScript;
    public  Texture2D BHalf;
    public  Texture2D Blue;
    public  Texture2D Gray;
    public  Texture2D LockBlue;
    public  Texture2D LockGray;
    public  Texture2D LockRed;
    public  Texture2D Red;
    public  Texture2D RHalf;
    /// <summary>
    /// Icon chosen by fnNothing on each call. The layout fields below are also recomputed on each
    /// call.
    /// </summary>
    private Texture2D TempTexture;
    private int iButtonX = 0;
    private int iButtonY = 0;
    private Rect rButtonRect = new Rect(0, 0, 0, 0);
    private int iButtonOffset = 0;
    private int iButtonOffset2 = 0;
    private int iButtonWidth = 0;
    /// <summary>
    /// When true, Start plays the animation on all peers, fnNothing draws nothing, and fnProcess
    /// never requests a stop.
    /// </summary>
    public bool IntroAnim = false;
    private int iSinceStart = 0;
    /// <summary>
    /// Set to 1 while fnCheckpointUpdateState1 waits. This limits fnUpdateCheckpointInfo to roughly
    /// one pass every 0.5 to 0.6 s.
    /// </summary>
    public  int iCheckpointUpdateState1 = 0;
    /// <summary>
    /// Designation with the offset removed. It selects the settings slot, the HUD position and the
    /// reset preset.
    /// </summary>
    public  int iTempDesignation = 0;
    /// <summary>
    /// Holding team with the offset added: 0 for none, 1 or 2 for a team.
    /// </summary>
    public  int iTeam = 0;
    public int iTempTeam = 0;
    public float iTempPercent = 0.0001f;
    /// <summary>
    /// Set to 1 while fnCheckpointUpdateState2 waits. This limits fnProcess to one pass every 0.5
    /// s.
    /// </summary>
    public  int iCheckpointUpdateState2 = 0;
    /// <summary>
    /// Set to 2 when hits are applied. Each fnProcess pass that finds it above zero counts it down
    /// and requests the animation.
    /// </summary>
    public  int iCheckPointAnimCount = 0;
    public  int iTeam1TotalPlayers = 0;
    public  int iTeam2TotalPlayers = 0;
    public  int iTeamTPlayers = 0;
    public  int iCheckMaxPointsHit = 4;
    /// <summary>
    /// Set to 1 while fnPlayAnim waits 3 to 4 s. Any animation request made in that time is
    /// dropped.
    /// </summary>
    private int ifnPlayAnimState = 0;
    /// <summary>
    /// fnProcess does nothing while this is nonzero. fnCreationBuffer clears it after 1 s, and
    /// ResetCheckpoint clears it at once.
    /// </summary>
    public  int iCreationBuffer = 1;
    private GameObject LocalSettings;
    private object LocalSettingsScript;
    /// <summary>
    /// SkinnedMeshRenderer of bone_spawn, held as object so its updateWhenOffscreen is set by name
    /// through Boo late binding.
    /// </summary>
    private object BoneSpawnSkinnedMesh;
    private GameObject TheGameObject;
    /// <summary>
    /// Children 2, 0 and 1 of the spawn model's parent. GenerateSpawn places child 2 on the segment
    /// from child 0 to child 1.
    /// </summary>
    private Transform ThePoleTransform0;
    private Transform ThePoleTransform1;
    private Transform ThePoleTransform2;
    private float ThePoleTransformDistance;
    private Quaternion ThePoleRotation;
    private float ThePoleZ;
    /// <summary>
    /// Its initial value minus TheOffset is 2, so fnNothing uses the screen-height-based layout
    /// until Start replaces it with the LocalSettings value.
    /// </summary>
    private int iHudSetup = 4310433;
    private int iTempTeam2 = 0;
    /// <summary>
    /// Net pending hits, clamped to ±iMaxCheckHit. Team 1 hits subtract and team 2 hits add. For
    /// example, two team 2 hits give +2, which fnProcess turns into +8 percent.
    /// </summary>
    public int iCheckHit = 0;
    private int iMaxCheckHit = 2;
    /// <summary>
    /// Counts resets, capped at 10000.
    /// </summary>
    public  int GotResetCheckpoint = 0;
    /// <summary>
    /// Mirrors networkView.isMine on every Update.
    /// </summary>
    public bool bIAmOwner = true;
    
    /// <summary>
    /// Draws this checkpoint's square HUD icon while connected. GUI.DrawTexture only works during
    /// OnGUI, so this must be called from there.
    /// </summary>
    public void fnNothing () {
        if (!bEditMode) {
            if (!IntroAnim) {
                if (Network.peerType != NetworkPeerType.Disconnected) {
                    // When locked, the icon shows the holding team. Otherwise it shows the sign of
                    // the percent and whether it has reached ±100.
                    if (bLocked) {
                        if (iTeam - TheOffset == 0) {
                            TempTexture = LockGray;
                        } else if (iTeam - TheOffset == 1) {
                            TempTexture = LockBlue;
                        } else if (iTeam - TheOffset == 2) {
                            TempTexture = LockRed;
                        } else {
                            TempTexture = LockGray;
                        }
                    } else {
                        // Worked mapping: 100 gives Red, 40 gives RHalf, 0 gives Gray, -100 gives
                        // Blue and -30 gives BHalf. The final else is reached only by NaN.
                        iTempPercent = iPercent - TheOffset2;
                        if (iTempPercent >= 100) {
                            TempTexture = Red;
                        } else if (iTempPercent > 0 && iTempPercent < 100) {
                            TempTexture = RHalf;
                        } else if (iTempPercent == 0) {
                            TempTexture = Gray;
                        } else if (iTempPercent <= -100) {
                            TempTexture = Blue;
                        } else if (iTempPercent < 0 && iTempPercent > -100) {
                            TempTexture = BHalf;
                        } else {
                            TempTexture = Gray;
                        }
                    }
                    // Layout 2 puts icons at y = Screen.height - 202, 40 px wide, 45 px apart,
                    // with a base offset of 45 + 40 - 110 + 26 = 1. Slot 3 therefore sits at x =
                    // 136. The other layout uses y = 1, 45 px icons and a 50 px step.
                    if (iHudSetup - TheOffset == 2) {
                        iButtonY = UnityEngine.Screen.height - 177 - 50 + 25;
                        iButtonWidth = 40;
                        iButtonOffset2 = 45;
                        iButtonOffset = iButtonOffset2 + 40 - 110 + 26;
                    } else {
                        iButtonY = 1;
                        iButtonWidth = 45;
                        iButtonOffset = 0 - iButtonOffset2 + 40;
                        iButtonOffset2 = 50;
                    }
                    // Only slots 1 to 4 get an x, computed as iButtonOffset + iButtonOffset2 *
                    // slot.
                    if (iTempDesignation == 1) {
                        iButtonX = iButtonOffset * 1 + iButtonOffset2 * iTempDesignation;
                    } else if (iTempDesignation == 2) {
                        iButtonX = iButtonOffset * 1 + iButtonOffset2 * iTempDesignation;
                    } else if (iTempDesignation == 3) {
                        iButtonX = iButtonOffset * 1 + iButtonOffset2 * iTempDesignation;
                    } else if (iTempDesignation == 4) {
                        iButtonX = iButtonOffset * 1 + iButtonOffset2 * iTempDesignation;
                    }
                    rButtonRect = new Rect(iButtonX, iButtonY, iButtonWidth, iButtonWidth);
                    // With no texture assigned for the case, nothing is drawn.
                    if (TempTexture != null) {
                        GUI.DrawTexture(rButtonRect, TempTexture);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Caches the _Server_Universe object and its ServerSettings component, searching again only
    /// while they are null. If the object is absent, ServerSettingsScript stays null and the owner
    /// update skips publishing.
    /// </summary>
    public void FindServerSettings () {
        if (this.ServerSettings == null) {
            this.ServerSettings = GameObject.Find("_Server_Universe");
        }
        if (this.ServerSettings) {
            if (ServerSettingsScript == null) {
                ServerSettingsScript = this.ServerSettings.GetComponent("ServerSettings");
            }
        }
    }
    
    /// <summary>
    /// Runs on every peer. Only the owner gets past the checks in fnUpdateCheckpointInfo.
    /// </summary>
    public void Update () {
        if (networkView.isMine) {
            bIAmOwner = true;
        } else {
            bIAmOwner = false;
        }
        if (!bEditMode) {
            // Capped at 10 so the counter cannot overflow.
            iSinceStart = iSinceStart + 1;
            if (iSinceStart >= 10) {
                iSinceStart = 10;
            }
            if (iSinceStart >= 0) {
                fnUpdateCheckpointInfo();
            }
        }
    }
    
    /// <summary>
    /// Raises the update throttle flag, waits a random 0.5 to 0.6 s, then lowers it.
    /// </summary>
    public IEnumerator fnCheckpointUpdateState1 () {
        iCheckpointUpdateState1 = 1;
        yield return new WaitForSeconds(Random.Range(0.5f, 0.6f));
        iCheckpointUpdateState1 = 0;
    }
    
    /// <summary>
    /// Owner-only pass: raise the shared slot count, change the percent (fnProcess), then publish
    /// and broadcast (fnTheUpdate). fnProcess must run first so the broadcast carries the new
    /// values.
    /// </summary>
    public void fnUpdateCheckpointInfo () {
        if (networkView.isMine) {
            if (Network.peerType != NetworkPeerType.Disconnected) {
                if (iCheckpointUpdateState1 == 0) {
                    FindServerSettings();
                    // The throttle starts before the settings check, so a missing settings object
                    // is retried only after the wait.
                    StartCoroutine_Auto(fnCheckpointUpdateState1());
                    if (ServerSettingsScript != null) {
                        // Both sides have the offset removed before comparing. If settings holds
                        // TheOffset + 3 and this is TheOffset + 5, settings becomes TheOffset + 5
                        // and iMaxCheckpoints reads back 5.
                        if (RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(ServerSettingsScript, "iMaxCheckpoints")) - TheOffset < Designation - TheOffset) {
                            RuntimeServices.SetProperty(ServerSettingsScript, "iMaxCheckpoints", Designation);
                        }
                        fnProcess();
                        fnTheUpdate();
                        iMaxCheckpoints = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(ServerSettingsScript, "iMaxCheckpoints")) - TheOffset;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Removes the offsets, derives the holding team, writes this checkpoint's settings slot, then
    /// sends the stored (offset) values to all peers.
    /// </summary>
    public void fnTheUpdate () {
        iTempDesignation = Designation - TheOffset;
        iTempPercent = iPercent - TheOffset2;
        iTempTeam = iTeam - TheOffset;
        // A percent of 0 means no team, ≤ -100 means team 1 and ≥ 100 means team 2. Between those
        // the previous team stays until the percent crosses to the other sign. For example, team 2
        // holding while the percent falls to -10 gives team 0, and -100 then gives team 1.
        if (iTempPercent == 0) {
            iTempTeam = 0;
        } else if (iTempPercent <= 100 * -1) {
            iTempTeam = 1;
        } else if (iTempPercent >= 100) {
            iTempTeam = 2;
        }
        if (iTempTeam == 1 && iTempPercent > 0) {
            iTempTeam = 0;
        } else if (iTempTeam == 2 && iTempPercent < 0) {
            iTempTeam = 0;
        }
        iTeam = iTempTeam + TheOffset;
        // Each slot follows the same pattern. A nonzero PercentForce replaces the percent once and
        // is zeroed so it applies only once. Then percent, position, team (offset removed) and
        // object are published and the lock is read back. A designation outside 1 to 6 publishes
        // nothing but still sends the RPC.
        if (iTempDesignation == 1) {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck1PercentForce"), 0)) {
                iPercent = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck1PercentForce"));
                RuntimeServices.SetProperty(ServerSettingsScript, "iCheck1PercentForce", 0);
            }
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck1Percent", iPercent);
            bLocked = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(ServerSettingsScript, "bCheck1Locked"));
            RuntimeServices.SetProperty(ServerSettingsScript, "vCheck1Vector", ThePosition);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck1Team", iTempTeam);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck1Object", TheGameObject);
        } else if (iTempDesignation == 2) {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck2PercentForce"), 0)) {
                iPercent = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck2PercentForce"));
                RuntimeServices.SetProperty(ServerSettingsScript, "iCheck2PercentForce", 0);
            }
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck2Percent", iPercent);
            bLocked = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(ServerSettingsScript, "bCheck2Locked"));
            RuntimeServices.SetProperty(ServerSettingsScript, "vCheck2Vector", ThePosition);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck2Team", iTempTeam);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck2Object", TheGameObject);
        } else if (iTempDesignation == 3) {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck3PercentForce"), 0)) {
                iPercent = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck3PercentForce"));
                RuntimeServices.SetProperty(ServerSettingsScript, "iCheck3PercentForce", 0);
            }
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck3Percent", iPercent);
            bLocked = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(ServerSettingsScript, "bCheck3Locked"));
            RuntimeServices.SetProperty(ServerSettingsScript, "vCheck3Vector", ThePosition);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck3Team", iTempTeam);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck3Object", TheGameObject);
        } else if (iTempDesignation == 4) {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck4PercentForce"), 0)) {
                iPercent = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck4PercentForce"));
                RuntimeServices.SetProperty(ServerSettingsScript, "iCheck4PercentForce", 0);
            }
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck4Percent", iPercent);
            bLocked = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(ServerSettingsScript, "bCheck4Locked"));
            RuntimeServices.SetProperty(ServerSettingsScript, "vCheck4Vector", ThePosition);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck4Team", iTempTeam);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck4Object", TheGameObject);
        } else if (iTempDesignation == 5) {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck5PercentForce"), 0)) {
                iPercent = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck5PercentForce"));
                RuntimeServices.SetProperty(ServerSettingsScript, "iCheck5PercentForce", 0);
            }
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck5Percent", iPercent);
            bLocked = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(ServerSettingsScript, "bCheck5Locked"));
            RuntimeServices.SetProperty(ServerSettingsScript, "vCheck5Vector", ThePosition);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck5Team", iTempTeam);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck5Object", TheGameObject);
        } else if (iTempDesignation == 6) {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck6PercentForce"), 0)) {
                iPercent = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(ServerSettingsScript, "iCheck6PercentForce"));
                RuntimeServices.SetProperty(ServerSettingsScript, "iCheck6PercentForce", 0);
            }
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck6Percent", iPercent);
            bLocked = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(ServerSettingsScript, "bCheck6Locked"));
            RuntimeServices.SetProperty(ServerSettingsScript, "vCheck6Vector", ThePosition);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck6Team", iTempTeam);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck6Object", TheGameObject);
        }
        // RPCMode.All also runs the handler on this peer. The values are sent with their offsets,
        // so receivers get offset values.
        networkView.RPC("RPCUpdateCheckInfo", RPCMode.All, new object[] {Designation, bLocked, iPercent, iTeam});
    }
    
    /// <summary>
    /// Stores the received state and forwards it as messages to this object, its children and any
    /// active laptop. DontRequireReceiver lets objects without handlers ignore them.
    /// </summary>
    [RPC]
    public void RPCUpdateCheckInfo (int tDesignation, bool tbLocked, float tiPercent, int tiTeam) {
        Designation = tDesignation;
        bLocked = tbLocked;
        iPercent = tiPercent;
        iTeam = tiTeam;
        BroadcastMessage("UpdateCheckpointNumber", Designation, SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("UpdateLock", bLocked, SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("UpdateScreen", iPercent, SendMessageOptions.DontRequireReceiver);
        if (Laptop1) {
            if (Laptop1.active == true) {
                Laptop1.BroadcastMessage("UpdateCheckpointNumber", Designation, SendMessageOptions.DontRequireReceiver);
                Laptop1.BroadcastMessage("UpdateLock", bLocked, SendMessageOptions.DontRequireReceiver);
                Laptop1.BroadcastMessage("UpdateScreen", iPercent, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Laptop2) {
            if (Laptop2.active == true) {
                Laptop2.BroadcastMessage("UpdateCheckpointNumber", Designation, SendMessageOptions.DontRequireReceiver);
                Laptop2.BroadcastMessage("UpdateLock", bLocked, SendMessageOptions.DontRequireReceiver);
                Laptop2.BroadcastMessage("UpdateScreen", iPercent, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Laptop3) {
            if (Laptop3.active == true) {
                Laptop3.BroadcastMessage("UpdateCheckpointNumber", Designation, SendMessageOptions.DontRequireReceiver);
                Laptop3.BroadcastMessage("UpdateLock", bLocked, SendMessageOptions.DontRequireReceiver);
                Laptop3.BroadcastMessage("UpdateScreen", iPercent, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// Turns off offscreen skinning when the spawn renderer was found.
    /// </summary>
    public void DisableSpawnOffscreenUpdate () {
        if (RuntimeServices.ToBool(BoneSpawnSkinnedMesh)) {
            RuntimeServices.SetProperty(BoneSpawnSkinnedMesh, "updateWhenOffscreen", false);
        }
    }
    
    /// <summary>
    /// Runs only on the owner or when offline. The Designation &lt; TheOffset guard makes the
    /// offset shift happen once, so later calls from ResetCheckpoint only reset the team and icon.
    /// </summary>
    public void fnInitCheckpoint () {
        if (networkView.isMine || Network.peerType == NetworkPeerType.Disconnected) {
            TempTexture = LockGray;
            iCheckpointUpdateState2 = 0;
            iTeam = 0 + TheOffset;
            if (Designation < TheOffset) {
                Designation = Designation + TheOffset;
                iTempDesignation = Designation - TheOffset;
                if (TheCenterModel != null) {
                    ThePosition = TheCenterModel.position;
                } else {
                    ThePosition = transform.position;
                }
                // 0.0001f is the field default and means "not set", so it becomes 0. An inspector
                // value of 50 is stored as 50 + TheOffset2 and becomes the default.
                if (iPercent == 0.0001f) {
                    iPercent = 0;
                }
                iPercent += TheOffset2;
                iPercentDefault = iPercent;
            }
        }
    }
    
    /// <summary>
    /// Raises the fnProcess throttle flag, waits exactly 0.5 s, then lowers it.
    /// </summary>
    public IEnumerator fnCheckpointUpdateState2 () {
        iCheckpointUpdateState2 = 1;
        yield return new WaitForSeconds(0.5f);
        iCheckpointUpdateState2 = 0;
    }
    
    /// <summary>
    /// Runs every half second once the creation buffer is clear. Order: drift, apply hits, clamp,
    /// then request animation.
    /// </summary>
    public void fnProcess () {
        if (iCreationBuffer == 0) {
            if (iCheckpointUpdateState2 == 0) {
                StartCoroutine_Auto(fnCheckpointUpdateState2());
                // A locked point throws away pending hits.
                if (bLocked) {
                    iCheckHit = 0;
                }
                if (bLocked == false) {
                    // Drift moves the percent one step further from zero once it is at least 2
                    // away. For example, 2 becomes 3 and -5 becomes -6 each pass. Values of -1, 0
                    // and 1 stay put, and ±100 stays at the limit.
                    if (iPercent - TheOffset2 >= 2) {
                        if (iPercent - TheOffset2 < 100) {
                            iPercent = iPercent + 1;
                        }
                    }
                    if (iPercent - TheOffset2 <= -2) {
                        if (iPercent - TheOffset2 > -100) {
                            iPercent = iPercent - 1;
                        }
                    }
                }
                // Each net hit moves the percent by 4 and schedules two animation passes.
                if (iCheckHit != 0) {
                    SetLocalScript();
                    iPercent = iPercent + (iCheckHit * 4);
                    iCheckHit = 0;
                    iCheckPointAnimCount = 2;
                }
                // Clamp to ±100. For example, 98 plus two hits gives 106, which is cut back to
                // 100.
                if (iPercent - TheOffset2 > 100) {
                    iPercent = 100 + TheOffset2;
                }
                if (iPercent - TheOffset2 < -100) {
                    iPercent = -100 + TheOffset2;
                }
                // When locked, any pending count is cleared and a single play request is made.
                if (bLocked) {
                    if (iCheckPointAnimCount != 0) {
                        iCheckPointAnimCount = 0;
                        if (networkView.isMine && Network.peerType != NetworkPeerType.Disconnected) {
                            StartCoroutine_Auto(fnPlayAnim(true));
                        }
                    }
                }
                // While the count is positive, play is requested. At zero, stop is requested
                // unless IntroAnim is set. fnPlayAnim's lock limits these to one RPC per 3 to 4 s
                // window.
                if (iCheckPointAnimCount > 0) {
                    iCheckPointAnimCount--;
                    if (networkView.isMine && Network.peerType != NetworkPeerType.Disconnected) {
                        StartCoroutine_Auto(fnPlayAnim(true));
                    }
                } else {
                    iCheckPointAnimCount = 0;
                    if (networkView.isMine && Network.peerType != NetworkPeerType.Disconnected) {
                        if (IntroAnim == false) {
                            StartCoroutine_Auto(fnPlayAnim(false));
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Sends play or stop to all peers, then keeps ifnPlayAnimState raised for 3 to 4 s so repeated
    /// calls in that window do nothing.
    /// </summary>
    public IEnumerator fnPlayAnim (bool bPlayAnimNow) {
        if (ifnPlayAnimState == 0) {
            ifnPlayAnimState = 1;
            if (bPlayAnimNow) {
                networkView.RPC("RPCPlayAnim", RPCMode.All);
            } else {
                networkView.RPC("RPCStopAnim", RPCMode.All);
            }
            yield return new WaitForSeconds(Random.Range(3, 4));
            ifnPlayAnimState = 0;
        }
    }
    
    /// <summary>
    /// Clears iCreationBuffer one second after Start.
    /// </summary>
    public IEnumerator fnCreationBuffer () {
        yield return new WaitForSeconds(1);
        iCreationBuffer = 0;
    }
    
    /// <summary>
    /// Caches the LocalSettings component from _Local_Settings. It does nothing once cached, and
    /// stays null if the object is absent.
    /// </summary>
    public void SetLocalScript () {
        if (LocalSettingsScript == null) {
            if (this.LocalSettings == null) {
                this.LocalSettings = GameObject.Find("_Local_Settings");
            }
            if (this.LocalSettings) {
                if (LocalSettingsScript == null) {
                    LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
                }
            }
        }
    }
    
    /// <summary>
    /// Turns off the spawn Animation component and offscreen skinning. RPCPlayAnim's
    /// BroadcastMessage also reaches this object, so this runs on every peer at each play RPC.
    /// </summary>
    public void PlayAnim () {
        if (TheSpawnAnimation) {
            if (RuntimeServices.ToBool(BoneSpawnSkinnedMesh)) {
                RuntimeServices.SetProperty(BoneSpawnSkinnedMesh, "updateWhenOffscreen", false);
            }
            TheSpawnAnimation.enabled = false;
        }
    }
    
    /// <summary>
    /// Puts pole 0 at a random point from 0.01 up to the full length along the line from pole 1
    /// toward pole 2. It keeps pole 0's own height and rotation, which are saved first and restored
    /// after the move.
    /// </summary>
    public void GenerateSpawn () {
        if (ThePoleTransform1) {
            ThePoleZ = ThePoleTransform0.position.y;
            ThePoleRotation = ThePoleTransform0.rotation;
            ThePoleTransform0.position = ThePoleTransform1.position;
            ThePoleTransform0.LookAt(ThePoleTransform2);
            ThePoleTransform0.Translate(Vector3.forward * Random.Range(0.01f, ThePoleTransformDistance));
            ThePoleTransform0.rotation = ThePoleRotation;
            Vector3 polePosition = ThePoleTransform0.position;
            polePosition.y = ThePoleZ;
            ThePoleTransform0.position = polePosition;
        }
    }
    
    /// <summary>
    /// In edit mode, only network sync is switched off. Otherwise, references are cached, the
    /// checkpoint is set up and published once, and it ends reset and locked.
    /// </summary>
    public void Start () {
        if (bEditMode) {
            if (networkView) {
                networkView.stateSynchronization = NetworkStateSynchronization.Off;
                networkView.observed = null;
            }
        }
        if (!bEditMode) {
            TheGameObject = gameObject;
            if (RuntimeServices.ToBool(BoneSpawnSkinnedMesh)) {
                RuntimeServices.SetProperty(BoneSpawnSkinnedMesh, "updateWhenOffscreen", true);
            }
            if (TheSpawnModel == null) {
                TheSpawnModel = transform.Find("bone_spawn");
            }
            if (TheSpawnModel) {
                // Assumes bone_spawn's parent has an Animation and at least three children.
                // GetChild fails with fewer.
                TheSpawnAnimation = (Animation)TheSpawnModel.parent.gameObject.GetComponent(typeof(Animation));
                ThePoleTransform0 = TheSpawnModel.parent.GetChild(2).gameObject.transform;
                ThePoleTransform1 = TheSpawnModel.parent.GetChild(0).gameObject.transform;
                ThePoleTransform2 = TheSpawnModel.parent.GetChild(1).gameObject.transform;
                // The pole distance is measured only here, so GenerateSpawn uses this length even
                // if the poles move later.
                ThePoleTransformDistance = Vector3.Distance(ThePoleTransform1.position, ThePoleTransform2.position);
                BoneSpawnSkinnedMesh = TheSpawnModel.gameObject.GetComponent(typeof(SkinnedMeshRenderer));
            }
            SetLocalScript();
            StartCoroutine_Auto(fnCreationBuffer());
            fnInitCheckpoint();
            // iCreationBuffer is still 1 at this point, so fnProcess is skipped and only
            // fnTheUpdate publishes.
            fnUpdateCheckpointInfo();
            PlayAnim();
            if (IntroAnim) {
                if (networkView.isMine && Network.peerType != NetworkPeerType.Disconnected) {
                    networkView.RPC("RPCPlayAnim", RPCMode.All);
                }
            }
            // Clears the throttle and buffer flags and applies the slot preset. That includes
            // iCreationBuffer, so fnProcess can run before fnCreationBuffer finishes.
            ResetCheckpoint();
            // fnNothing subtracts TheOffset from whatever value is read here.
            if (RuntimeServices.ToBool(LocalSettingsScript)) {
                iHudSetup = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iHudSetup"));
            }
        }
    }
    
    /// <summary>
    /// The team is passed with its offset. Only teams above 0 on an unlocked point send the hit,
    /// and only the owner counts it in RPCCheckpointHit.
    /// </summary>
    public void CheckHit (int iTempTeam) {
        iTempTeam2 = iTempTeam - TheOffset;
        if (iTempTeam2 > 0) {
            if (bLocked == false) {
                networkView.RPC("RPCCheckpointHit", RPCMode.All, new object[] {iTempTeam});
            }
        }
    }
    
    /// <summary>
    /// Team 1 subtracts and team 2 adds, clamped to ±2. Three team 1 hits in one window still leave
    /// -2.
    /// </summary>
    [RPC]
    public void RPCCheckpointHit (int iTempTeam) {
        if (networkView.isMine) {
            iTempTeam2 = iTempTeam - TheOffset;
            if (iTempTeam2 == 1) {
                iCheckHit= iCheckHit - 1;
            } else if (iTempTeam2 == 2) {
                iCheckHit = iCheckHit + 1;
            }
            if (iCheckHit > iMaxCheckHit) {
                iCheckHit = iMaxCheckHit;
            }
            if (iCheckHit < iMaxCheckHit * -1) {
                iCheckHit = iMaxCheckHit * -1;
            }
        }
    }
    
    /// <summary>
    /// Loops the "Take 001" clip on this object, then tells this object, its children and active
    /// laptops to run PlayAnim.
    /// </summary>
    [RPC]
    public void RPCPlayAnim () {
        bool bTrue = true;
        if (animation) {
            animation.wrapMode = WrapMode.Loop;
            animation.CrossFade("Take 001");
        }
        BroadcastMessage("PlayAnim", SendMessageOptions.DontRequireReceiver);
        if (Laptop1 != null) {
            if (Laptop1.active == bTrue) {
                Laptop1.BroadcastMessage("PlayAnim", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Laptop2 != null) {
            if (Laptop2.active == bTrue) {
                Laptop2.BroadcastMessage("PlayAnim", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Laptop3 != null) {
            if (Laptop3.active == bTrue) {
                Laptop3.BroadcastMessage("PlayAnim", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// WrapMode.Once lets the current clip run to its end instead of looping. No clip is started.
    /// </summary>
    [RPC]
    public void RPCStopAnim () {
        bool bTrue = true;
        if (animation) {
            animation.wrapMode = WrapMode.Once;
        }
        BroadcastMessage("StopAnim", SendMessageOptions.DontRequireReceiver);
        if (Laptop1 != null) {
            if (Laptop1.active == bTrue) {
                Laptop1.BroadcastMessage("StopAnim", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Laptop2 != null) {
            if (Laptop2.active == bTrue) {
                Laptop2.BroadcastMessage("StopAnim", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Laptop3 != null) {
            if (Laptop3.active == bTrue) {
                Laptop3.BroadcastMessage("StopAnim", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// Unity calls this whenever the component is enabled, including before Start on the first
    /// enable.
    /// </summary>
    public void OnEnable () {
        ResetCheckpoint();
    }
    
    /// <summary>
    /// Clears every throttle flag so waits left over from before the object was disabled cannot
    /// block it. The point is unlocked while fnInitCheckpoint runs, then set to the slot preset and
    /// locked.
    /// </summary>
    public void ResetCheckpoint () {
        FindServerSettings();
        GotResetCheckpoint = GotResetCheckpoint + 1;
        if (GotResetCheckpoint > 10000) {
            GotResetCheckpoint = 10000;
        }
        ifnPlayAnimState = 0;
        iCreationBuffer = 0;
        iCheckpointUpdateState1 = 0;
        iCheckpointUpdateState2 = 0;
        bLocked = false;
        SetLocalScript();
        fnInitCheckpoint();
        // Slots 1 and 2 start at +100 (team 2 side) and slots 3 and 4 at -100 (team 1 side). Other
        // slots keep the default saved at init.
        iPercent = iPercentDefault;
        if (iTempDesignation == 1) {
            iPercent = 100 + TheOffset2;
        } else if (iTempDesignation == 2) {
            iPercent = 100 + TheOffset2;
        } else if (iTempDesignation == 3) {
            iPercent = -100 + TheOffset2;
        } else if (iTempDesignation == 4) {
            iPercent = -100 + TheOffset2;
        }
        // Only the force fields for slots 1 to 4 are cleared.
        if (RuntimeServices.ToBool(ServerSettingsScript)) {
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck1PercentForce", 0);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck2PercentForce", 0);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck3PercentForce", 0);
            RuntimeServices.SetProperty(ServerSettingsScript, "iCheck4PercentForce", 0);
        }
        // This lock lasts only until the next fnTheUpdate reads bCheckNLocked from settings.
        bLocked = true;
    }
}
