/*
 * Shows timed one-shot quick tips and a low-performance notice through properties on
 * LocalSettingsScript, and relays grenade state over the network. fnTips counts elapsed time in
 * iSinceTip and, once iTipSeconds have passed, picks the first tip whose flag is still unset.
 * NadeInfo sends the vTNade* fields and iNadeInfoType to every peer through RPCNadeBoth.
 * RPCNadeBoth finds the grenade by name, caches it, copies the sent motion onto it, and forwards
 * an event message. The vTNade* fields and iNadeInfoType must be set before NadeInfo is called,
 * because it sends them as they stand.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

public partial class sFPSWalker : MonoBehaviour
{
    public void fnTips()
    {
        // The timer grows by real seconds each call, so tip spacing does not depend on frame rate.
        iSinceTip += 1 * Time.deltaTime;
        // The low-performance notice bypasses the tip interval and the iTips setting, and only
        // runs while the cue property equals 2.
        if (!RuntimeServices.EqualityOperator(LocalSettingsScript, null) && bAwaitLowFPSCue &&
            RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "iCueLowFPS"), 2))
        {
            // The stored value is compared after TheOffset is subtracted. The cue becomes 3 or 0
            // on either branch, so the block cannot fire again until something sets it back to 2.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual",
                RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Debug"), TheOffset), 431)))
            {
                RuntimeServices.SetProperty(LocalSettingsScript, "iCueLowFPS", 3);
            }
            else
            {
                RuntimeServices.SetProperty(LocalSettingsScript, "iCueLowFPS", 0);
            }
            // Every shown message restarts the timer, so the next regular tip waits a full
            // interval after this notice.
            iSinceTip = 0.001f;
            ServerSettings.SendMessage("QuickTipSound");
            RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                "Your computer's performance seems to be lower than expected. as a result, the game's visual quality has been changed to a lower setting.");
            RuntimeServices.SetProperty(LocalSettingsScript, "sTipColor", "yellow");
        }
        // Tips are only considered while the player is alive and a full interval has passed since
        // the last message.
        if (!(iSinceTip < iTipSeconds) && bAlive && !RuntimeServices.EqualityOperator(LocalSettingsScript, null))
        {
            if (RuntimeServices.ToBool(LocalSettingsScript))
            {
                // The iTips setting is re-read on each check. Below 1, no regular tips are shown.
                iTips = Convert.ToInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iTips"));
            }
            if (!(iTips < 1))
            {
                // The interval is 60 seconds until more than three tips have been counted, then
                // 100. For example, with iTipsShow at 3 the wait is 60; after the fourth tip it is
                // 100.
                if (!(iTipsShow > 3))
                {
                    iTipSeconds = 60;
                }
                else
                {
                    iTipSeconds = 100;
                }
                // Each tip block resets iSinceTip to 0.001, below either interval, so every later
                // block in this call fails its timer test. At most one tip appears per interval,
                // in the order the blocks are listed.
                if (!bTipTeam && !(iSinceTip < iTipSeconds))
                {
                    bTipTeam = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    // A team value of 1 after the offset gets the blue message. Any other value
                    // gets the red one.
                    if ((sPlayer1Team - TheOffset) == 1)
                    {
                        RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                            "QUICK TIP: You have joined the BLUE TEAM. your mission is to eliminate the RED TEAM. This means: shoot anyone dressed in green.");
                    }
                    else
                    {
                        RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                            "QUICK TIP: You have joined the RED TEAM. Your mission is to eliminate the BLUE TEAM. This means: shoot anyone dressed in black.");
                    }
                }
                // This tip is skipped while ServerSettingsScript is null, and it is checked before
                // the later tips.
                if (!bTipAlone && !(iSinceTip < iTipSeconds) && !RuntimeServices.EqualityOperator(ServerSettingsScript, null))
                {
                    // The player count is the sum of the two team name arrays' lengths, read
                    // through late-bound property calls.
                    iTipTotalPlayers =
                        Convert.ToInt32(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetProperty(RuntimeServices.GetProperty(ServerSettingsScript, "aSNameT1"), "length"),
                            RuntimeServices.GetProperty(RuntimeServices.GetProperty(ServerSettingsScript, "aSNameT2"), "length")));
                    // With two or more players nothing is shown and bTipAlone stays false. The
                    // check repeats at later intervals, and the timer is not reset, so a later tip
                    // can still show in this same call.
                    if (!(iTipTotalPlayers > 1))
                    {
                        bTipAlone = true;
                        iTipsShow++;
                        iSinceTip = 0.001f;
                        ServerSettings.SendMessage("QuickTipSound");
                        RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                            "QUICK TIP: You are the only active player in the game. You can either wait for more opponents to join, find another server, or simply use this time to look around.");
                    }
                }
                if (!bTipScores && !(iSinceTip < iTipSeconds))
                {
                    bTipScores = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    // The tip text is built around the current KeyScores binding, so it names
                    // whatever key is configured now.
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "QUICK TIP: Press and hold the [", RuntimeServices.GetProperty(LocalSettingsScript, "KeyScores")), "] key at anytime to check your score, as well as to see who else is in the game."));
                }
                if (!bTipSettings && !(iSinceTip < iTipSeconds))
                {
                    bTipSettings = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        "QUICK TIP: Press the [escape] key to enter the settings menu. there you can change your mouse speed, configure your controls, as well as turn off these automatic tips.");
                }
                if (!bTipReload && !(iSinceTip < iTipSeconds))
                {
                    bTipReload = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    // The reload key is read from the settings at display time, like the score key
                    // above.
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "QUICK TIP: Remember to use the [", RuntimeServices.GetProperty(LocalSettingsScript, "KeyReload")), "] key to reload your weapon. This is faster than allowing your character to auto-reload."));
                }
                if (!bTipCheckpoints && !(iSinceTip < iTipSeconds))
                {
                    bTipCheckpoints = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        "QUICK TIP: There are a number of checkpoints scattered throughout the map. Stand beside each one until it reaches 100% in order to capture it.");
                }
                if (!bTipCharacter && !(iSinceTip < iTipSeconds))
                {
                    bTipCharacter = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        "QUICK TIP: You can change teams, change your character, or change your weapon, each time you die.");
                }
                if (!bTipBullets && !(iSinceTip < iTipSeconds))
                {
                    bTipBullets = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        "QUICK TIP: If you run out of bullets, look for green ammo boxes scattered throughout the map.");
                }
                if (!bTipMerit && !(iSinceTip < iTipSeconds))
                {
                    bTipMerit = true;
                    iTipsShow++;
                    iSinceTip = 0.001f;
                    ServerSettings.SendMessage("QuickTipSound");
                    // This is the last tip in the order. Once every flag is set, fnTips only
                    // accumulates time.
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip",
                        "QUICK TIP: You will increase your merit points each time you die or manage to kill an enemy. Higher merit levels will allow you to unlock new weapons.");
                }
            }
        }
    }

    public void NadeInfo(string tSNadeName)
    {
        // Only the client whose sPlayer1Name2 appears in the grenade's name sends updates, so a
        // grenade is relayed by one peer.
        if (tSNadeName.Contains(sPlayer1Name2))
        {
            // RPCMode.All also runs RPCNadeBoth on the sender.
            networkView.RPC("RPCNadeBoth", RPCMode.All, tSNadeName, vTNadePos, vTNadeRot, vTNadeVel,
                vTNadeAngVel, vTNadesPlayer1Team, iNadeInfoType);
        }
    }

    [RPC]
    public void RPCNadeBoth(string tSNadeName, Vector3 tMPosition, Quaternion tMRotation, Vector3 tMVelocity,
        Vector3 tMAngularVelocity, int tvTNadesPlayer1Team, int tiNadeInfoType)
    {
        // The scene is searched again only when a different name arrives or the cached object has
        // been destroyed. A repeated name reuses the cached references.
        if ((sLastNameObjectName != tSNadeName) || !NadeObject)
        {
            NadeObject = GameObject.Find(tSNadeName);
            if (NadeObject)
            {
                // The name is cached only after a successful find, so a failed lookup is retried
                // on the next call.
                sLastNameObjectName = tSNadeName;
                NadeRigidBody = (Rigidbody)NadeObject.GetComponent(typeof(Rigidbody));
                NadeTransform = NadeObject.transform;
            }
        }
        if (NadeObject)
        {
            // A client whose settings name appears in the grenade's name skips the copy and keeps
            // its own simulation of the grenade.
            if (!tSNadeName.Contains((string)RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name2"), typeof(string))))
            {
                if (NadeTransform && NadeRigidBody)
                {
                    NadeTransform.position = tMPosition;
                    NadeTransform.rotation = tMRotation;
                    // Velocities are only written to non-kinematic bodies. Position and rotation
                    // are set either way.
                    if (!NadeRigidBody.isKinematic)
                    {
                        NadeRigidBody.velocity = tMVelocity;
                        NadeRigidBody.angularVelocity = tMAngularVelocity;
                    }
                }
            }
            // The info type chooses which event message goes to the grenade. Values outside 0 to 3
            // send nothing, and DontRequireReceiver keeps a missing handler from raising an error.
            if (tiNadeInfoType == 0)
            {
                NadeTransform.SendMessage("UpdateTeam", tvTNadesPlayer1Team, SendMessageOptions.DontRequireReceiver);
            }
            else if (tiNadeInfoType == 1)
            {
                NadeTransform.SendMessage("TimedDeath", SendMessageOptions.DontRequireReceiver);
            }
            else if (tiNadeInfoType == 2)
            {
                NadeTransform.SendMessage("NetDestroy", SendMessageOptions.DontRequireReceiver);
            }
            else if (tiNadeInfoType == 3)
            {
                NadeTransform.SendMessage("fnExplosionForce", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
