/*
 * Handles one player's death on every client and keeps each client's copy of that player in step.
 * RPCKill takes the two killers' unique names, weapons and display names. It picks a death message
 * for the HUD, gives merit to the local player if they are one of the killers, and puts the walker
 * into its dead, physics-driven state. fnSendActualThePlayerInfo packs the walker's state into a
 * 22-argument ThePlayerInfo RPC. On copies the local client does not own, ThePlayerInfo writes
 * that state back into the fields, and fnBroadcastInfo then pushes it to the character rig through
 * Unity messages. P1Control turns mouse look on or off and reapplies the sensitivity settings.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class sFPSWalker : MonoBehaviour
{
    /// <summary>
    /// Runs on the object of the player who died, so sPlayer1Name here is the victim. Killer A is
    /// the main killer and killer B is a second contributor. Death causes that aren't real kills
    /// arrive as special strings in tsLDNameB.
    /// </summary>
    [RPC]
    public void RPCKill(string tsLDUniqueNameA, string tsLDUniqueNameB, string tsLDWeaponA, string tsLDWeaponB, string tsLDNameA, string tsLDNameB)
    {
        // These three fields are reset on every call so that merit from an earlier kill never
        // carries over into this one.
        bJustKilledSomeone = false;
        bOKToIncreaseMerit = true;
        iKillMeritWorth = 0;
        // Each killer slot that matches the local player's unique name adds one point. If the
        // local player fills both A and B and is not the victim, iKillMeritWorth ends at 2.
        if (RuntimeServices.EqualityOperator((object)tsLDUniqueNameA, (object)RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name2")))
        {
            bJustKilledSomeone = true;
            iKillMeritWorth = checked(iKillMeritWorth + 1);
        }
        if (RuntimeServices.EqualityOperator((object)tsLDUniqueNameB, (object)RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name2")))
        {
            bJustKilledSomeone = true;
            iKillMeritWorth = checked(iKillMeritWorth + 1);
        }
        // If custom skins are turned off, there are none, or SFX is off, hadouken weapon names are
        // rewritten to rpg names before any text is built, so both the HUD line and the tip show
        // the rewritten name.
        if (RuntimeServices.ToBool(LocalSettingsScript) && (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "bCustomSkinsAllowed"), (object)false) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetProperty(LocalSettingsScript, "iCustomSkins"), (object)0)) || RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "bSFX"), (object)false)))
        {
            // "flame-hadouken" must be checked first because it also contains "hadouken".
            // Reversing the order would turn it into plain "rpg".
            if (tsLDWeaponA.ToLower().Contains("flame-hadouken"))
            {
                tsLDWeaponA = "incendiary-rpg";
            }
            else if (tsLDWeaponA.ToLower().Contains("hadouken"))
            {
                tsLDWeaponA = "rpg";
            }
            if (tsLDWeaponB.ToLower().Contains("flame-hadouken"))
            {
                tsLDWeaponB = "incendiary-rpg";
            }
            else if (tsLDWeaponB.ToLower().Contains("hadouken"))
            {
                tsLDWeaponB = "rpg";
            }
        }
        // Sentinel strings in tsLDNameB mark deaths with no real killer. Each one adds a fixed
        // message about the victim and blocks merit.
        if (tsLDNameB == "toofarcheck431toofar")
        {
            // aHudKillArray1 gets the text and aHudKillArray2 gets a 0. Every branch in this
            // method appends exactly one entry to each list.
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
            {
                RuntimeServices.op_Addition(sPlayer1Name, " has strayed too far from the checkpoints")
            }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray2"), "Add", new object[1]
            {
                0
            }, typeof(MonoBehaviour));
            // This blocks merit even when a killer slot matched the local player above.
            bOKToIncreaseMerit = false;
        }
        else if (tsLDNameB == "drowndrown431drown")
        {
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
            {
                RuntimeServices.op_Addition(sPlayer1Name, " has gobbled down his last batch of sea water")
            }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray2"), "Add", new object[1]
            {
                0
            }, typeof(MonoBehaviour));
            bOKToIncreaseMerit = false;
        }
        else if (tsLDNameB == "drowndrown431drown2")
        {
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
            {
                RuntimeServices.op_Addition(sPlayer1Name, " decided to drown himself")
            }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray2"), "Add", new object[1]
            {
                0
            }, typeof(MonoBehaviour));
            bOKToIncreaseMerit = false;
        }
        else if (tsLDNameB == "killself431killself")
        {
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
            {
                RuntimeServices.op_Addition(sPlayer1Name, " has switched teams")
            }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray2"), "Add", new object[1]
            {
                0
            }, typeof(MonoBehaviour));
            bOKToIncreaseMerit = false;
        }
        else if (tsLDUniqueNameA == tsLDUniqueNameB)
        {
            // A single killer fills both slots. The literal "rpg" is compared against the weapon
            // to choose "an" or "a" in the suicide message.
            sTempWeapNameCheck = "rpg";
            // Killer equals victim means suicide: a self-owned message and no merit. Any other
            // name gets the normal "killer - [weapon] - victim" line.
            if (tsLDNameA == sPlayer1Name)
            {
                if (tsLDWeaponA == sTempWeapNameCheck)
                {
                    UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
                    {
                        RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tsLDNameA, "  owned himself with an "), tsLDWeaponA), string.Empty)
                    }, typeof(MonoBehaviour));
                }
                else
                {
                    UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
                    {
                        RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tsLDNameA, "  owned himself with a "), tsLDWeaponA), string.Empty)
                    }, typeof(MonoBehaviour));
                }
                bOKToIncreaseMerit = false;
            }
            else
            {
                UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
                {
                    RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tsLDNameA, "  -  ["), tsLDWeaponA), "]  -  "), sPlayer1Name)
                }, typeof(MonoBehaviour));
            }
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray2"), "Add", new object[1]
            {
                0
            }, typeof(MonoBehaviour));
            // Only the client that owns the dead walker records its killer, plays the sound and
            // sets the personal kill tip.
            if (networkView.isMine)
            {
                sLastKilledByUnique = tsLDUniqueNameA;
                // The killer's health is turned into words by fnGetHealthName. iLDHealthA is read
                // from state outside this method's arguments.
                sKHealthA = fnGetHealthName(iLDHealthA);
                ServerSettings.SendMessage("KilledByWooshSound");
                if (tsLDNameA == sPlayer1Name)
                {
                    if (tsLDWeaponA == sTempWeapNameCheck)
                    {
                        RuntimeServices.SetProperty(LocalSettingsScript, "sTip", (object)RuntimeServices.op_Addition("You have owned yourself with an ", tsLDWeaponA));
                    }
                    else
                    {
                        RuntimeServices.SetProperty(LocalSettingsScript, "sTip", (object)RuntimeServices.op_Addition("You have owned yourself with a ", tsLDWeaponA));
                    }
                    bOKToIncreaseMerit = false;
                }
                else if (sLDUnderdogA > TheOffset)
                {
                    // The else-if order means underdog status wins over on-fire when both are
                    // above TheOffset.
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip", (object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("You were killed by: ", tsLDNameA), " ("), sKHealthA), " UNDERDOG) with: "), tsLDWeaponA));
                }
                else if (sLDOnFireA > TheOffset)
                {
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip", (object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("You were killed by: ", tsLDNameA), " ("), sKHealthA), " & ON FIRE) with: "), tsLDWeaponA));
                }
                else
                {
                    RuntimeServices.SetProperty(LocalSettingsScript, "sTip", (object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("You were killed by: ", tsLDNameA), " ("), sKHealthA), ") with: "), tsLDWeaponA));
                }
                // The flag marks the tip as a kill tip rather than an ordinary one.
                RuntimeServices.SetProperty(LocalSettingsScript, "bIsKillTip", (object)true);
            }
        }
        else
        {
            // With two distinct killers, both names go into the HUD line, but only weapon A is
            // shown there. The owner's tip lists both weapons.
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray1"), "Add", new object[1]
            {
                RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tsLDNameA, " + "), tsLDNameB), "  -  ["), tsLDWeaponA), "]  -  "), sPlayer1Name)
            }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "aHudKillArray2"), "Add", new object[1]
            {
                0
            }, typeof(MonoBehaviour));
            if (networkView.isMine)
            {
                sLastKilledByUnique = tsLDUniqueNameA;
                sKHealthA = fnGetHealthName(iLDHealthA);
                sKHealthB = fnGetHealthName(iLDHealthB);
                ServerSettings.SendMessage("KilledByWooshSound");
                RuntimeServices.SetProperty(LocalSettingsScript, "sTip", (object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("You were killed by: ", tsLDNameA), " ("), sKHealthA), ") with: "), tsLDWeaponA), " and "), tsLDNameB), " ("), sKHealthB), ") with: "), tsLDWeaponB));
            }
        }
        // Merit is given only if the local player was a killer and no branch blocked it. Points
        // grow by iKillMeritWorth (1 or 2), while kills grow by exactly 1.
        if (bJustKilledSomeone && bOKToIncreaseMerit)
        {
            RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1Points", (object)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Points"), (object)iKillMeritWorth));
            RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1Kills", (object)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Kills"), (object)1));
            RuntimeServices.SetProperty(LocalSettingsScript, "iCueSlowTaunt", (object)1);
            // The score-tracking counters change only while bScores is set. Plain points and kills
            // above change regardless.
            if (bScores)
            {
                // The weapon index is taken relative to TheOffset, and only index 10 advances
                // iACPrimalKillCounter.
                if (checked(sPlayer1Weapon - TheOffset) == 10)
                {
                    iACPrimalKillCounter = checked(iACPrimalKillCounter + 1);
                }
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1KillsScore", (object)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1KillsScore"), (object)1));
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1Merit", (object)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Merit"), (object)1));
                iACKillWithoutDyingCounter = checked(iACKillWithoutDyingCounter + 1);
                // This unchecked increment sits among checked ones.
                sPlayer1KillCounter++;
                // A kill shared with a different second killer also counts as an assist.
                if (tsLDUniqueNameA != tsLDUniqueNameB)
                {
                    iACAssistCounter = checked(iACAssistCounter + 1);
                }
            }
            // Resets the time-since-kill counter in the settings to TheOffset.
            RuntimeServices.SetProperty(LocalSettingsScript, "iSinceKill", (object)TheOffset);
        }
        // Every client marks the walker dead and sends the new iPhysics value to every receiver
        // under the rig, so the body switches to physics everywhere.
        bAlive = false;
        iPhysics = checked(1 + TheOffset);
        CharRigNode.BroadcastMessage("fnPhysics", (object)iPhysics, SendMessageOptions.DontRequireReceiver);
        // Only the owning client resets its kill streak, counts the death, plays the death sound
        // and starts the respawn flow.
        if (networkView.isMine)
        {
            iACKillWithoutDyingCounter = TheOffset;
            sPlayer1Deaths = checked(sPlayer1Deaths + 1);
            if (bScores)
            {
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1DeathsScore", (object)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1DeathsScore"), (object)1));
            }
            CharRigNode.SendMessage("SoundDie", SendMessageOptions.DontRequireReceiver);
            // iSpawnWindowState is cleared before fnSpawnWindow starts so the coroutine begins
            // from state 0.
            iSpawnWindowState = 0;
            StartCoroutine_Auto(fnSpawnWindow());
        }
        // fnAlive runs last, after bAlive and iPhysics are already set for the dead state.
        fnAlive();
    }

    /// <summary>
    /// Turns a health value into the words used in kill tips. The thresholds are checked from top
    /// to bottom and the first match wins.
    /// </summary>
    public string fnGetHealthName(float iTHealth)
    {
        // Health is measured relative to TheOffset. For example, a result of 50 is below 777 and
        // 99 and above 30 but not above 60, so it returns "low health".
        iFGHTempHealth = checked(iTHealth - TheOffset);
        // Values of 777 or more are read as spawn immunity. Values from 99 up to 777 are "perfect
        // health".
        if (!(iFGHTempHealth < 777f))
        {
            return "spawn immunity";
        }
        if (!(iFGHTempHealth < 99f))
        {
            return "perfect health";
        }
        // 30 or less is "almost dead". Anything above 60 and below 99 falls through to "good
        // health", for example 75 or 95.
        if (!(iFGHTempHealth > 30f))
        {
            return "almost dead";
        }
        if (!(iFGHTempHealth > 60f))
        {
            return "low health";
        }
        if (!(iFGHTempHealth > 90f))
        {
            return "good health";
        }
        return "good health";
    }

    /// <summary>
    /// Broadcasts the owner's authoritative state to all clients. The argument order must match
    /// ThePlayerInfo's parameter list exactly.
    /// </summary>
    public void fnSendActualThePlayerInfo()
    {
        // Kills and points are copied from the settings into the fields so both hold the same
        // values. The RPC itself sends the settings values.
        sPlayer1Kills = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Kills"));
        sPlayer1Points = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Points"));
        RuntimeServices.SetProperty(LocalSettingsScript, "bAlive", (object)bAlive);
        // The Rigidbody and Transform are fetched lazily, and only if they haven't been cached
        // yet. If there is no Rigidbody, gravity is sent as false.
        if (TheRigidBody == null && (bool)(UnityEngine.Object)rigidbody)
        {
            TheRigidBody = (Rigidbody)(object)GetComponent(typeof(Rigidbody));
        }
        if ((bool)(UnityEngine.Object)TheRigidBody)
        {
            bTempUseGravity = TheRigidBody.useGravity;
        }
        else
        {
            bTempUseGravity = false;
        }
        if (!TheTransform)
        {
            TheTransform = transform;
        }
        // RPCMode.All sends this back to the sender too. ThePlayerInfo then skips the state copy
        // on the owner but still refreshes the visuals.
        networkView.RPC("ThePlayerInfo", RPCMode.All, new object[22]
        {
            sPlayer1Name,
            sPlayer1Name2,
            sPlayer1Team,
            sPlayer1Status,
            sPlayer1Health,
            sPlayer1Weapon,
            sPlayer1Char,
            bAlive,
            iPhysics,
            iSinceHit,
            sPlayer1Ping,
            RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Kills"),
            RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Points"),
            sPlayer1Deaths,
            bTempUseGravity,
            bSpawnImmunity,
            TheTransform.position,
            TheTransform.localEulerAngles.y,
            sPlayer1OnFire,
            sPlayer1Underdog,
            sPlayer1Scope,
            sPlayer1RPG
        });
    }

    /// <summary>
    /// Receives the state sent by fnSendActualThePlayerInfo. It runs on every client, including the
    /// owner.
    /// </summary>
    [RPC]
    public void ThePlayerInfo(string tsPlayer1Name, string tsPlayer1Name2, int tsPlayer1Team, int tsPlayer1Status, float tsPlayer1Health, int tsPlayer1Weapon, int tsPlayer1Char, bool tbAlive, int tiPhysics, float tiSinceHit, int tsPlayer1Ping, int tsPlayer1Kills, int tsPlayer1Points, int tsPlayer1Deaths, bool tUseGravity, bool tbSpawnImmunity, Vector3 tThePos, float tTheRot, int tsPlayer1OnFire, int tsPlayer1Underdog, int tsPlayer1Scope, int tsPlayer1RPG)
    {
        // sPlayer1RagdollActiveSecondary ranges from 0 to 2. It is rebuilt each call: one for a
        // scope value at least 1 above TheOffset, and one for an RPG value at least 2 above it.
        // Scope and RPG are not stored in any field.
        sPlayer1RagdollActiveSecondary = 0;
        if (!(checked(tsPlayer1Scope - TheOffset) < 1))
        {
            sPlayer1RagdollActiveSecondary = checked(sPlayer1RagdollActiveSecondary + 1);
        }
        if (!(checked(tsPlayer1RPG - TheOffset) < 2))
        {
            sPlayer1RagdollActiveSecondary = checked(sPlayer1RagdollActiveSecondary + 1);
        }
        // Only copies the local client does not own take the sent state, so the owner's own values
        // are never overwritten by its echo.
        if (!networkView.isMine)
        {
            sPlayer1Name = tsPlayer1Name;
            sPlayer1Name2 = tsPlayer1Name2;
            sPlayer1Team = tsPlayer1Team;
            sPlayer1Status = tsPlayer1Status;
            sPlayer1Health = tsPlayer1Health;
            sPlayer1Weapon = tsPlayer1Weapon;
            sPlayer1Char = tsPlayer1Char;
            bAlive = tbAlive;
            iPhysics = tiPhysics;
            iSinceHit = tiSinceHit;
            sPlayer1Ping = tsPlayer1Ping;
            sPlayer1Deaths = tsPlayer1Deaths;
            sPlayer1Kills = tsPlayer1Kills;
            sPlayer1Points = tsPlayer1Points;
            // Gravity is applied to the Rigidbody only if one exists. The value is dropped
            // otherwise.
            if (TheRigidBody == null && (bool)(UnityEngine.Object)rigidbody)
            {
                TheRigidBody = (Rigidbody)(object)GetComponent(typeof(Rigidbody));
            }
            if ((bool)(UnityEngine.Object)TheRigidBody)
            {
                TheRigidBody.useGravity = tUseGravity;
            }
            bSpawnImmunity = tbSpawnImmunity;
            if (!TheTransform)
            {
                TheTransform = transform;
            }
            // Position and yaw are snapped only when the copy has drifted 1 unit or more. Smaller
            // differences leave the transform, and its rotation, untouched.
            iTempInfoDistance = Vector3.Distance(tThePos, TheTransform.position);
            if (!(iTempInfoDistance < 1f))
            {
                TheTransform.position = tThePos;
                Vector3 localEulerAngles = TheTransform.localEulerAngles;
                localEulerAngles.y = tTheRot;
                TheTransform.localEulerAngles = localEulerAngles;
            }
            sPlayer1OnFire = tsPlayer1OnFire;
            sPlayer1Underdog = tsPlayer1Underdog;
        }
        // Runs for the owner as well, so rig visuals update after each send even though no fields
        // changed.
        fnBroadcastInfo(false);
        // The GameObject is renamed to sPlayer1Name2 only when the name differs.
        if (name != sPlayer1Name2)
        {
            name = sPlayer1Name2;
        }
    }

    /// <summary>
    /// Pushes character, team, status and weapon state to the rig. bFoprceInfo is only passed on
    /// with fnCueApply.
    /// </summary>
    public void fnBroadcastInfo(bool bFoprceInfo)
    {
        // Character, team, status and cue messages go out only when the rig exists. The weapon,
        // fire and physics messages after this block always run.
        if (CharRigNode != null)
        {
            // bSDoRPCChange is false while the character and team messages are sent and true
            // before the status message is sent. sPlayer1TeamLast and sPlayer1StatusLast record
            // the values just sent.
            bSDoRPCChange = false;
            sPlayer1TeamLast = sPlayer1Team;
            // The first-person weapon model is updated only on the owning client.
            if (networkView.isMine && WeaponGameObject != null)
            {
                WeaponGameObject.BroadcastMessage("UpdateFirstPersonChar", sPlayer1Char, SendMessageOptions.DontRequireReceiver);
            }
            CharRigNode.SendMessage("UpdatePlayerChar", sPlayer1Char, SendMessageOptions.DontRequireReceiver);
            CharRigNode.SendMessage("UpdatePlayerTeam", sPlayer1Team, SendMessageOptions.DontRequireReceiver);
            bSDoRPCChange = true;
            sPlayer1StatusLast = sPlayer1Status;
            CharRigNode.SendMessage("UpdatePlayerStatus", sPlayer1Status, SendMessageOptions.DontRequireReceiver);
            bSDoRPCChange = true;
            CharRigNode.SendMessage("fnCueApply", bFoprceInfo, SendMessageOptions.DontRequireReceiver);
        }
        // The weapon index is sent relative to TheOffset, just as RPCKill compares it.
        CharRigNode.SendMessage("ActiveSecondary", sPlayer1RagdollActiveSecondary, SendMessageOptions.DontRequireReceiver);
        CharRigNode.SendMessage("ActiveWeapon", checked(sPlayer1Weapon - TheOffset), SendMessageOptions.DontRequireReceiver);
        CharRigNode.SendMessage("OnFire", sPlayer1OnFire, SendMessageOptions.DontRequireReceiver);
        CharRigNode.BroadcastMessage("fnPhysics", iPhysics, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Enables or disables player mouse look. Sensitivity is reapplied on every enabling call, but
    /// the components are toggled only when the requested state changes.
    /// </summary>
    public void P1Control(bool bEnableControl)
    {
        bool bTrue = true;
        // The request is stored as 1 or 0 and compared with iLastP1Control2, which holds the last
        // state that was actually applied.
        iLastP1Control = (bEnableControl ? 1 : 0);
        // LocalSettingsScript is set up on first use because the sensitivity settings are read
        // from it below.
        if (RuntimeServices.EqualityOperator(LocalSettingsScript, (object)null))
        {
            SetLocalScript();
        }
        if (bEnableControl)
        {
            // Both axes use half of iMouseSensitivity, and Y is negated when iMouseInvert is 1 or
            // more. For example, a sensitivity of 6 gives 3 on X and -3 on Y when inverted.
            RuntimeServices.SetProperty(MouseLook1, "sensitivityX", (object)RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(LocalSettingsScript, "iMouseSensitivity"), (object)2));
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(LocalSettingsScript, "iMouseInvert"), (object)1)))
            {
                RuntimeServices.SetProperty(MouseLook2, "sensitivityY", (object)RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(LocalSettingsScript, "iMouseSensitivity"), (object)2)));
            }
            else
            {
                RuntimeServices.SetProperty(MouseLook2, "sensitivityY", (object)RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(LocalSettingsScript, "iMouseSensitivity"), (object)2));
            }
        }
        // Repeated calls with the same state stop here, so enabled is written only on a change.
        if (iLastP1Control2 == iLastP1Control)
        {
            return;
        }
        iLastP1Control2 = iLastP1Control;
        // bTrue is always true, so this simply tests whether control is being enabled.
        if (bEnableControl == bTrue)
        {
            RuntimeServices.SetProperty(MouseLook1, "enabled", (object)true);
            RuntimeServices.SetProperty(MouseLook2, "enabled", (object)true);
            return;
        }
        RuntimeServices.SetProperty(MouseLook1, "enabled", (object)false);
        RuntimeServices.SetProperty(MouseLook2, "enabled", (object)false);
    }
}
