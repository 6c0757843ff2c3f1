/*
 * Runs admin chat commands and a timed dedicated-server restart warning for the ServerSettings
 * component. A command line is lowercased, split on single spaces and kept in shared fields,
 * together with who sent it. One-word commands change the server (restart, player limits) and run
 * only where bIAmServer is true. Longer commands name a target player, and only the instance whose
 * own player name contains that fragment acts on it. Every setting is read and written through
 * late-bound property lookups on LocalSettingsScript, and announcements go out to all peers
 * through networkView.RPC.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ServerSettings : MonoBehaviour
{
    /// <summary>
    /// Coroutine so the dedicated-restart countdown can wait between announcements. Because the
    /// whole line is lowercased before matching, commands and name fragments are case-insensitive.
    /// Matching uses StartsWith, so any word that begins with a command name triggers it. A line
    /// that does not start with "/" does nothing beyond storing the fields.
    /// </summary>
    [RPC]
    public IEnumerator RPCAdminCommand(string sCommandLine, string strPlayerOneIP)
    {
        string sAdmin;
        IEnumerator enumerator;
        if (Application.isEditor) UnityEngine.Debug.Log(RuntimeServices.op_Addition("RPCAdminCommand: ", sCommandLine));
        // These fields keep the latest command and its originator for the kick, eject and ip
        // messages below. A newer call overwrites them, even while an earlier countdown is still
        // waiting.
        sAdminCommandLine = sCommandLine;
        sAdminCommandLineOriginator = strPlayerOneIP;
        sAdminCommandLineLowercase = sAdminCommandLine.ToLower();
        if (sAdminCommandLineLowercase.StartsWith("/"))
        {
            // Splitting on single spaces with StringSplitOptions.None keeps empty entries, so
            // doubled spaces add extra words to the count. For example, "/kick bob" gives length
            // 2, but "/kick  bob" gives length 3 with an empty second word.
            aAdminCommand = (System.Array)sAdminCommandLineLowercase.Split(new string[] { " " }, StringSplitOptions.None);
            if (Application.isEditor) UnityEngine.Debug.Log(RuntimeServices.op_Addition("RPCAdminCommand: aAdminCommand.length: ", (object)aAdminCommand.length));
            // A single word acts only on the server. A single word on a client falls through both
            // branches and does nothing.
            if (aAdminCommand.length == 1 && bIAmServer)
            {
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/restartdedicated" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/resetdedicated" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/resetserver" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/resetartserver" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/endserver" })))
                {
                    // Dedicated servers broadcast a 30-second countdown: waits of 10, 10, 5 and 5
                    // seconds with a chat line and sound at each step. After that the restart is
                    // handed off by setting iFDedicatedEmptyServer to 60000. A hosted game instead
                    // cues its own disconnect at once, with the lost-sync message hidden.
                    if (RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bDedicated")))
                    {
                        networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** this DEDICATED server is about to restart in: 30 seconds.", -1, -1 });
                        networkView.RPC("fnSectionEndSounds", RPCMode.All, new object[] { checked(TheOffset - 1) });
                        yield return new WaitForSeconds(10);
                        networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** this DEDICATED server is about to restart in: 20 seconds.", -1, -1 });
                        networkView.RPC("RPCQuickSound", RPCMode.All, new object[] { 1 });
                        yield return new WaitForSeconds(10);
                        networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** this DEDICATED server is about to restart in: 10 seconds.", -1, -1 });
                        networkView.RPC("RPCQuickSound", RPCMode.All, new object[] { 1 });
                        yield return new WaitForSeconds(5);
                        networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** this DEDICATED server is about to restart in: 5 seconds.", -1, -1 });
                        networkView.RPC("RPCQuickSound", RPCMode.All, new object[] { 1 });
                        yield return new WaitForSeconds(5);
                        RuntimeServices.SetProperty(LocalSettingsScript, "iFDedicatedEmptyServer", checked(60 * 1000));
                    }
                    else
                    {
                        RuntimeServices.SetProperty(LocalSettingsScript, "bDontShowLostSyncMessage", true);
                        RuntimeServices.SetProperty(LocalSettingsScript, "bCueDisconnect", true);
                    }
                }
                else if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/force4" })))
                {
                    // The limit is set to 4, and iMaxPlayersAllowed is raised when it sits too
                    // low. For example, if iMaxPlayersAllowed minus TheOffset is 5, it becomes
                    // TheOffset + 6; if that difference is 7, it is left alone.
                    RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayers", 4);
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "iMaxPlayersAllowed"), TheOffset), 6)))
                        RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayersAllowed", checked(6 + TheOffset));
                    RuntimeServices.SetProperty(LocalSettingsScript, "iAutoSaveCount", 10000);
                    networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** server MaxPlayer limit has been changed to: 4", -1, -1 });
                }
                else if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/force6" })))
                {
                    // Same pattern as /force4, but with a floor of TheOffset + 8 on
                    // iMaxPlayersAllowed.
                    RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayers", 6);
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "iMaxPlayersAllowed"), TheOffset), 8)))
                        RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayersAllowed", checked(8 + TheOffset));
                    RuntimeServices.SetProperty(LocalSettingsScript, "iAutoSaveCount", 10000);
                    networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** server MaxPlayer limit has been changed to: 6", -1, -1 });
                }
                else if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/force8" })))
                {
                    // Same pattern, with a floor of TheOffset + 10.
                    RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayers", 8);
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "iMaxPlayersAllowed"), TheOffset), 10)))
                        RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayersAllowed", checked(10 + TheOffset));
                    RuntimeServices.SetProperty(LocalSettingsScript, "iAutoSaveCount", 10000);
                    networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** server MaxPlayer limit has been changed to: 8", -1, -1 });
                }
                else if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/force10" })))
                {
                    // Unlike the smaller sizes, the floor here equals the requested limit,
                    // TheOffset + 10, rather than the limit plus two.
                    RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayers", 10);
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "iMaxPlayersAllowed"), TheOffset), 10)))
                        RuntimeServices.SetProperty(LocalSettingsScript, "iMaxPlayersAllowed", checked(10 + TheOffset));
                    RuntimeServices.SetProperty(LocalSettingsScript, "iAutoSaveCount", 10000);
                    networkView.RPC("RPCChat", RPCMode.All, new object[] { "*** server MaxPlayer limit has been changed to: 10", -1, -1 });
                }
            }
            else if (!(aAdminCommand.length < 2))
            {
                // The target is matched against this instance's own player name, lowercased to
                // match the already lowercased command. So each receiver decides on its own
                // whether it is the one being named.
                sTempsPlayer1Name = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name"), typeof(string));
                sTempsPlayer1Name = sTempsPlayer1Name.ToLower();
                if (Application.isEditor)
                {
                    UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "RPCAdminCommand: aAdminCommand[0] ", aAdminCommand[0]));
                    UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "RPCAdminCommand: aAdminCommand[1] ", aAdminCommand[1]));
                }
                // The second word must be a substring of the local name and at least 3 characters
                // long. For example, "bob" matches "Bobby", but "bo" is rejected even though it is
                // contained.
                if (sTempsPlayer1Name.Contains((string)RuntimeServices.Coerce(aAdminCommand[1], typeof(string))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(aAdminCommand[1], "length"), 3)))
                {
                    // The reason stays empty when only a command and a name are given, so the
                    // messages end right after the originator.
                    sAdminReason = string.Empty;
                    if (!(aAdminCommand.length < 3))
                    {
                        // The reason starts with a space so it reads as a suffix to the originator
                        // in the chat text.
                        sAdminReason = " ";
                        iAdminReasonCounter = 0;
                        enumerator = UnityRuntimeServices.GetEnumerator(aAdminCommand);
                        while (enumerator.MoveNext())
                        {
                            sAdmin = (string)RuntimeServices.Coerce(enumerator.Current, typeof(string));
                            iAdminReasonCounter = checked(iAdminReasonCounter + 1);
                            // The counter is 1-based, so words 1 and 2 (command and name) are
                            // skipped. The last word gets no trailing space. For example, "/kick
                            // bob being rude" has length 4: counter 3 adds "being " and counter 4
                            // adds "rude", giving " being rude".
                            if (!(iAdminReasonCounter < 3))
                                if (iAdminReasonCounter == aAdminCommand.length)
                                {
                                    sAdminReason = RuntimeServices.op_Addition(sAdminReason, sAdmin);
                                    UnityRuntimeServices.Update(enumerator, sAdmin);
                                }
                                else
                                {
                                    sAdminReason = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sAdminReason, sAdmin), " ");
                                    UnityRuntimeServices.Update(enumerator, sAdmin);
                                }
                        }
                    }
                    // When the target is the server itself, the first eject or kick only warns and
                    // sets bWarnedKickServer. A repeat then passes, because the flag is true. The
                    // flag is shared by /eject and /kick and is not cleared here, so one warning
                    // covers both commands.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/eject" })))
                        if (bIAmServer && !bWarnedKickServer)
                        {
                            bWarnedKickServer = true;
                            networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** ", sAdminCommandLineOriginator), " is about to EJECT this game's owner: "), RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), ". This action will end the game for everyone here. Repeat the EJECT command to proceed."), -1, -1 });
                        }
                        else
                        {
                            // On a client target, or on a repeat against the server, the removal
                            // is announced to everyone. The local disconnect is queued next.
                            networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "*** ", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), " is being removed from the game by: "), sAdminCommandLineOriginator), sAdminReason), -1, -1 });
                            // If a disconnect is already cued, the buffered message and eject log
                            // line are not overwritten. The message and flags are set only by the
                            // first eject that lands.
                            if (!RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bCueDisconnect")))
                            {
                                // The message is buffered before bCueDisconnect is set. This lets
                                // the disconnect path show it, and the same text is copied into
                                // sEjectLogLine.
                                RuntimeServices.SetProperty(LocalSettingsScript, "SMSGBufferedMessage", RuntimeServices.op_Addition(RuntimeServices.op_Addition("You have been removed from the game by: ", sAdminCommandLineOriginator), sAdminReason));
                                RuntimeServices.SetProperty(LocalSettingsScript, "sEjectLogLine", RuntimeServices.GetProperty(LocalSettingsScript, "SMSGBufferedMessage"));
                                RuntimeServices.SetProperty(LocalSettingsScript, "bDontShowLostSyncMessage", true);
                                RuntimeServices.SetProperty(LocalSettingsScript, "bCueDisconnect", true);
                            }
                        }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/kick" })))
                        if (bIAmServer && !bWarnedKickServer)
                        {
                            bWarnedKickServer = true;
                            networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** ", sAdminCommandLineOriginator), " is about to KICK this game's owner: "), RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), ". This action will end the game for everyone here. Repeat the KICK command to proceed."), -1, -1 });
                        }
                        else
                        {
                            networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "*** ", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), " is being kicked from the game by: "), sAdminCommandLineOriginator), sAdminReason), -1, -1 });
                            // A kick does not disconnect here. It marks the local game locked with
                            // iLocked = TheOffset + 1 and stores the message to show the kicked
                            // player.
                            RuntimeServices.SetProperty(LocalSettingsScript, "iLocked", checked(1 + TheOffset));
                            RuntimeServices.SetProperty(LocalSettingsScript, "sLockedMessage", RuntimeServices.op_Addition(RuntimeServices.op_Addition("You have been kicked from the game by: ", sAdminCommandLineOriginator), sAdminReason));
                        }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(aAdminCommand[0], "StartsWith", new object[] { "/ip" })))
                        networkView.RPC("RPCReturnInfo", RPCMode.All, new object[] { strPlayerOneIP, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "*** ", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), " has an IP of: "), RuntimeServices.GetProperty(LocalSettingsScript, "myIP")) });
                }
            }
        }
    }

    /// <summary>
    /// Warns every peer that a dedicated server has run past its configured hours, then starts
    /// fnRestartDedicated. iDedicatedMaxHours is copied from LocalSettingsScript into the field
    /// once at the start, so all three messages show the same number. Messages go out announcing
    /// 10, 5 and 1 minutes, each with a sound, followed by waits of 300, 240 and 30 seconds. The
    /// restart therefore starts 570 seconds after the first announcement. A second call while one
    /// is running would start a second, overlapping countdown.
    /// </summary>
    public
    IEnumerator fnRestartDedicatedRunningTooLong()
    {
        iDedicatedMaxHours = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iDedicatedMaxHours"));
        networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** this DEDICATED server has been running for ", iDedicatedMaxHours.ToString()), " hours, and is in need of a restart in: 10 minutes."), -1, -1 });
        networkView.RPC("RPCQuickSound", RPCMode.All, new object[] { 1 });
        yield return new WaitForSeconds(checked(60 * 5));
        networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** this DEDICATED server has been running for ", iDedicatedMaxHours.ToString()), " hours, and is in need of a restart in: 5 minutes."), -1, -1 });
        networkView.RPC("RPCQuickSound", RPCMode.All, new object[] { 1 });
        yield return new WaitForSeconds(checked(60 * 4));
        networkView.RPC("RPCChat", RPCMode.All, new object[] { RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** this DEDICATED server has been running for ", iDedicatedMaxHours.ToString()), " hours, and is in need of a restart in: 1 minute."), -1, -1 });
        networkView.RPC("RPCQuickSound", RPCMode.All, new object[] { 1 });
        yield return new WaitForSeconds(30);
        StartCoroutine_Auto(fnRestartDedicated());
    }
}
