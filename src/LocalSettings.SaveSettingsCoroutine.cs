/*
 * Builds a pipe-delimited line of the player's controls, graphics options, counters and a score
 * record, uploads it with a WWW request, and reads the server's reply. It runs as a Boo generator.
 * MoveNext starts in the default case and builds the line, then either yields the WWW and moves to
 * state 2 or finishes at once. When Unity resumes it after the download, state 2 checks the reply
 * and updates the error counters and the rank, and state 1 ends the sequence. iSaveSettingsState
 * works as a busy flag: it is set to 1 when a build starts and cleared by fnFinishSaveSettings, so
 * a call made while an upload is pending does nothing. Dedicated servers skip the upload; they
 * only store the server limits and start fnGetDate.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class LocalSettings : MonoBehaviour
{
    internal sealed partial class SaveSettingsCoroutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            public override bool MoveNext()
            {
                // The default case is the first entry, case 2 is the resume after the WWW request
                // finishes, and case 1 is the finished state.
                switch (_state)
                {
                    // State 1 is set by the Yield(1, null) at the end, so calling MoveNext again
                    // after completion does nothing.
                    case 1:
                        return false;
                    case 2:
                        // Cleared first so a rank message from an earlier run is never sent again
                        // when this reply brings no rank change.
                        rankMessage = string.Empty;
                        // A null error means the transfer completed. What the server answered is
                        // judged by the text prefixes below.
                        if (self.wwwSettings.error == null)
                        {
                            replyText = self.wwwSettings.data;
                            // The reply is kept on the owner so other code can read the last
                            // server answer.
                            self.sSettingsReplyLine = self.wwwSettings.data.ToString();
                            if (Application.isEditor) UnityEngine.Debug.Log((object)RuntimeServices.op_Addition("fnSaveSettings: sSettingsReplyLine: ", self.sSettingsReplyLine));
                            // A reply starting with "ok ok" counts as success and clears both
                            // error counters.
                            if (self.sSettingsReplyLine.StartsWith("ok ok"))
                            {
                                self.iSaveSettingsErrorFound = 0;
                                self.iSaveSettingsErrorFoundMessage = 0;
                                self.sPlayer1ScoreLine = string.Empty;
                            }
                            else if (self.sSettingsReplyLine.StartsWith("oksettings ") && self.sSettingsReplyLine.ToLower().Contains(self.sPlayer1Name.ToLower()))
                            {
                                self.iSaveSettingsErrorFound = 0;
                                self.iSaveSettingsErrorFoundMessage = 0;
                                self.sPlayer1ScoreLine = string.Empty;
                            }
                            else
                            {
                                // iSaveSettingsErrorFound counts failures since the last success
                                // and is never reset here except on success.
                                // iSaveSettingsErrorFoundMessage only paces the warning dialog.
                                self.iSaveSettingsErrorFound = checked(self.iSaveSettingsErrorFound + 1);
                                self.iSaveSettingsErrorFoundMessage = checked(self.iSaveSettingsErrorFoundMessage + 1);
                                // The warning shows on every fifth failure in a row: the counter
                                // reaches 5, is reset to 0, and the count starts again. When bKong
                                // is set the dialog is suppressed, but the counting is the same.
                                if (self.iSaveSettingsErrorFoundMessage >= 5)
                                {
                                    self.iSaveSettingsErrorFoundMessage = 0;
                                    if (!self.bKong) self.fnMessageBox("Unable to contact Top Scores server. Check your connection and restart the game or your scores may not be saved.");
                                }
                            }
                            // Rank parsing is checked on its own, separate from the success test
                            // above, and needs the same "oksettings " prefix.
                            if (self.sSettingsReplyLine.StartsWith("oksettings "))
                            {
                                // The reply is split on single spaces with empty entries kept, so
                                // the expected form is "oksettings <name> <rank>". A double space
                                // would move the rank out of index 2.
                                replyParts = self.sSettingsReplyLine.Split(new string[] { " " }, StringSplitOptions.None);
                                // This guard needs at least three parts and a case-insensitive
                                // name match at index 1. For example, "oksettings Bob 12" for
                                // player "bob" passes, and the rank becomes 12 plus TheOffset.
                                if (Extensions.get_length(replyParts) >= 3 && replyParts[1].ToLower() == self.sPlayer1Name.ToLower())
                                {
                                    // The previous rank is kept before it is overwritten so the
                                    // change can be reported.
                                    self.sPlayer1RankLast = self.sPlayer1Rank;
                                    // Ranks are stored with TheOffset added, like the other
                                    // counters in this class, so the arithmetic below subtracts it
                                    // again before showing numbers.
                                    self.sPlayer1Rank = checked(UnityBuiltins.parseInt(replyParts[2]) + self.TheOffset);
                                    // A chat message is sent only when all of these hold:
                                    // ServerSettings exists, a network session is active, neither
                                    // the old nor the new raw rank is zero, and the rank actually
                                    // changed. This also keeps the first rank received in a
                                    // session from being announced.
                                    if ((bool)self.ServerSettings && Network.peerType != NetworkPeerType.Disconnected && self.sPlayer1RankLast != self.TheOffset && self.sPlayer1Rank != self.TheOffset && self.sPlayer1RankLast != self.sPlayer1Rank)
                                        if (self.sPlayer1Rank < self.sPlayer1RankLast)
                                        {
                                            // The text uses raw ranks with TheOffset removed, in
                                            // the form "** <name>'s rank increased from: A to: B".
                                            rankMessage = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("** ", self.sPlayer1Name), "'s rank increased from: "), checked(self.sPlayer1RankLast - self.TheOffset).ToString()), " to: "), checked(self.sPlayer1Rank - self.TheOffset).ToString());
                                            // SendChatTeam goes out before SendChat so the
                                            // receiver gets the team value, -1 shifted by
                                            // TheOffset, ahead of the text. DontRequireReceiver
                                            // means a missing handler raises no error.
                                            self.ServerSettings.SendMessage("SendChatTeam", checked(-1 + self.TheOffset), SendMessageOptions.DontRequireReceiver);
                                            self.ServerSettings.SendMessage("SendChat", rankMessage, SendMessageOptions.DontRequireReceiver);
                                        }
                                        else if (self.sPlayer1Rank > self.sPlayer1RankLast)
                                        {
                                            // This mirrors the branch above for a larger rank
                                            // number, reported as "lowered".
                                            rankMessage = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("** ", self.sPlayer1Name), "'s rank lowered from: "), checked(self.sPlayer1RankLast - self.TheOffset).ToString()), " to: "), checked(self.sPlayer1Rank - self.TheOffset).ToString());
                                            self.ServerSettings.SendMessage("SendChatTeam", checked(-1 + self.TheOffset), SendMessageOptions.DontRequireReceiver);
                                            self.ServerSettings.SendMessage("SendChat", rankMessage, SendMessageOptions.DontRequireReceiver);
                                        }
                                }
                            }
                        }
                        else
                        {
                            // A transport error counts the same as a rejected reply: both counters
                            // go up, and a warning follows on every fifth failure.
                            self.iSaveSettingsErrorFound = checked(self.iSaveSettingsErrorFound + 1);
                            self.iSaveSettingsErrorFoundMessage = checked(self.iSaveSettingsErrorFoundMessage + 1);
                            if (self.iSaveSettingsErrorFoundMessage >= 5)
                            {
                                self.iSaveSettingsErrorFoundMessage = 0;
                                if (!self.bKong) self.fnMessageBox("Unable to contact Top Scores server. Check your connection and restart the game or your scores may not be saved.");
                            }
                        }
                        self.sTempSettingsLineLast = self.sTempSettingsLine;
                        // This ends the upload run and clears iSaveSettingsState. Afterwards the
                        // shared break reaches the Yield(1, null) below.
                        fnFinishSaveSettings();
                        break;
                    // This is the first call, with _state at its initial value.
                    default:
                        if (Application.isEditor) UnityEngine.Debug.Log((object)"fnSaveSettings: STARTED");
                        // Dedicated servers, whether flagged by bDedicated or named with the
                        // "dedicated-" prefix, never build or upload a settings line. They also
                        // leave iSaveSettingsState untouched.
                        if (self.bDedicated || self.sPlayer1Name.StartsWith("dedicated-"))
                        {
                            self.sSettingsReplyLine = string.Empty;
                            PlayerPrefs.SetInt("servermaxplayersallowed", checked(self.iMaxPlayersAllowed - self.TheOffset));
                            PlayerPrefs.SetInt("servermaxplayers", self.iMaxPlayers);
                            self.StartCoroutine_Auto(self.fnGetDate());
                        }
                        else if (self.iSaveSettingsState == 0 && !self.sPlayer1Name.StartsWith("player"))
                        {
                            // Setting the busy flag first means overlapping calls fall through to
                            // the break until fnFinishSaveSettings clears it.
                            self.iSaveSettingsState = 1;
                            self.sSettingsReplyLine = string.Empty;
                            self.fnSaveAchievements();
                            self.iAutoSaveCount = 0.0001f;
                            // Every field below is followed by "|", so field position is the
                            // format. Inserting, removing or reordering a field shifts every later
                            // field.
                            self.sTempSettingsLine = string.Empty;
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iMouseSensitivity.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iMouseInvert.ToString(), "|"));
                            // Key bindings go through fnKeyName rather than a raw ToString.
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyForward), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyBack), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyRight), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyLeft), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.UseArrowKeys.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.ArrowUp), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.ArrowDown), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.ArrowLeft), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.ArrowRight), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyFire1), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyReload), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyAction), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iCurrentResolution.ToString(), "|"));
                            // Width and height are read only for an index within
                            // 0..iCurrentResolutionMax. Any other index writes "0|0|", so the
                            // field count stays the same.
                            if (self.iCurrentResolution >= 0 && self.iCurrentResolution <= self.iCurrentResolutionMax)
                            {
                                string sTempSettingsLine = self.sTempSettingsLine;
                                Resolution[] resolutions = self.resolutions;
                                self.sTempSettingsLine = RuntimeServices.op_Addition(sTempSettingsLine, RuntimeServices.op_Addition(resolutions[RuntimeServices.NormalizeArrayIndex(resolutions, self.iCurrentResolution)].width.ToString(), "|"));
                                sTempSettingsLine = self.sTempSettingsLine;
                                resolutions = self.resolutions;
                                self.sTempSettingsLine = RuntimeServices.op_Addition(sTempSettingsLine, RuntimeServices.op_Addition(resolutions[RuntimeServices.NormalizeArrayIndex(resolutions, self.iCurrentResolution)].height.ToString(), "|"));
                            }
                            else
                            {
                                self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, "0|");
                                self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, "0|");
                            }

                            // Any fullscreen value of 1 or more is written as "1", and anything
                            // lower as "0".
                            if (self.iFullscreen >= 1)
                                self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition("1", "|"));
                            else
                                self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition("0", "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iExtraEffects.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iLighting.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iWaterQuality.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iGrass.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iSky.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iTextureTempQuality.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iRadar.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iCrosshair.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iUnrated.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iMaxPlayers.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.serverPort.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iTrees.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iObjects.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyScores), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyChat), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyTeamChat), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyEscape), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iForceNat.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iTerrain.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iTips.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iParticles.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iViewDistance.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iPhysics.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iCameraMotion.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyFullscreen), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iWeaponQuality.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyZoom), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyRPG), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.sPlayer1Merit - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.sPlayer1Captures - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.sPlayer1RPGBullets - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.TheDate - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iQuality.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iLastCallMusic.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iShowCountry.ToString(), "|"));
                            // This is the only field taken from sTempAchieveLine, and it sits
                            // between iShowCountry and the allowed-players count.
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.sTempAchieveLine.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.iMaxPlayersAllowed - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.sPlayer1Char - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iBuildings.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.iCustomSkins.ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.fnKeyName(self.KeyHud), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.iTempCRCVar1 - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.iTempCRCVar2 - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.iTempCRCVar3 - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.iTempCRCVar4 - self.TheShortOffset).ToString(), "|"));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(checked(self.iTempCRCVar5 - self.TheShortOffset).ToString(), "|"));
                            // This value is the password length multiplied by the sum of the name
                            // length and seven counters with TheOffset removed. For example, with
                            // a password length of 6, a name length of 4 and all seven raw
                            // counters summing to 10, it is 6 * (4 + 10) = 84. An empty password
                            // gives 0, and because the arithmetic is checked, overflow throws.
                            self.sPlayer1CRC = checked(Extensions.get_length(self.sPassword) * (Extensions.get_length(self.sPlayer1Name) + (self.sPlayer1Merit - self.TheOffset) + (self.sPlayer1Captures - self.TheOffset) + (self.sPlayer1RPGBullets - self.TheOffset) + (self.TheDate - self.TheOffset) + (self.iMaxPlayersAllowed - self.TheOffset) + (self.iTempCRCVar1 - self.TheOffset) + (self.iTempCRCVar2 - self.TheOffset) + (self.iTempCRCVar3 - self.TheOffset) + (self.iTempCRCVar4 - self.TheOffset) + (self.iTempCRCVar5 - self.TheOffset)));
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, RuntimeServices.op_Addition(self.sPlayer1CRC.ToString(), "|"));
                            // Accuracy is hits over hits plus misses, times 100, with 0.0001 added
                            // on both sides of the division. For example, 3 hits and 1 miss gives
                            // 3.0001 / 4.0001 * 100, about 75, before TheOffset is added back.
                            if (checked(self.sPlayer1HitScore - self.TheOffset + (self.sPlayer1MissScore - self.TheOffset)) > 0)
                                self.sPlayer1AccuracyScore = checked((self.sPlayer1HitScore - self.TheOffset + 0.0001f) / (self.sPlayer1HitScore - self.TheOffset + (self.sPlayer1MissScore - self.TheOffset) + 0.0001f)) * 100 + self.TheOffset;
                            else
                                self.sPlayer1AccuracyScore = checked(100 + self.TheOffset);
                            // Both clamps work on the raw value, so accuracy ends up within 1..100
                            // before TheOffset is added.
                            if (self.sPlayer1AccuracyScore - self.TheOffset < 1) self.sPlayer1AccuracyScore = checked(1 + self.TheOffset);
                            if (self.sPlayer1AccuracyScore - self.TheOffset > 100) self.sPlayer1AccuracyScore = checked(100 + self.TheOffset);
                            self.sPlayer1AccuracyScoreString = self.sPlayer1AccuracyScore.ToString();
                            // When the float text contains a decimal point, its last two
                            // characters are dropped and the rest is parsed back into the value.
                            // For example, "n.5" becomes "n".
                            if (self.sPlayer1AccuracyScoreString.Contains(".")) { self.sPlayer1AccuracyScoreString = self.sPlayer1AccuracyScoreString.Substring(0, checked(self.sPlayer1AccuracyScoreString.Length - 2)); self.sPlayer1AccuracyScore = UnityBuiltins.parseInt(self.sPlayer1AccuracyScoreString); }
                            // A new score record is built only when there were no failures since
                            // the last success, or when none is pending. Otherwise the pending
                            // sPlayer1ScoreLine is sent unchanged, and the local scores are not
                            // reset again.
                            if (self.iSaveSettingsErrorFound <= 0 || self.sPlayer1ScoreLine == string.Empty)
                            {
                                // The score value is name length times password length times the
                                // sum of the name length and five raw scores. The accuracy score
                                // is a float, so the total is cast to int under checked
                                // arithmetic.
                                self.sPlayer1CRCScores = checked((int)(Extensions.get_length(self.sPlayer1Name) * (Extensions.get_length(self.sPassword) * (Extensions.get_length(self.sPlayer1Name) + (self.sPlayer1KillsScore - self.TheOffset) + (self.sPlayer1DeathsScore - self.TheOffset) + (self.sPlayer1CapturesScore - self.TheOffset) + (self.sPlayer1AccuracyScore - self.TheOffset) + (self.sPlayer1MinutesScore - self.TheOffset)))));
                                // The record is "_"-separated. Kills, deaths, captures, accuracy
                                // and minutes are raw values shifted by sPlayer1ScoreOffset, and
                                // fnRandom12 output sits between accuracy and weapon. The record
                                // ends with "_zzz".
                                self.sPlayer1ScoreLine = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(self.sPlayer1CRCScores.ToString(), "_"), checked(self.sPlayer1KillsScore - self.TheOffset + self.sPlayer1ScoreOffset).ToString()), "_"), checked(self.sPlayer1DeathsScore - self.TheOffset + self.sPlayer1ScoreOffset).ToString()), "_"), checked(self.sPlayer1CapturesScore - self.TheOffset + self.sPlayer1ScoreOffset).ToString()), "_"), (self.sPlayer1AccuracyScore - self.TheOffset + self.sPlayer1ScoreOffset).ToString()), "_"), self.fnRandom12()), "_"), checked(self.sPlayer1Weapon - self.TheOffset).ToString()), "_"), checked(self.sPlayer1Char - self.TheOffset).ToString()), "_"), self.iQuality.ToString()), "_"), checked(self.sPlayer1MinutesScore - self.TheOffset + self.sPlayer1ScoreOffset).ToString()), "_zzz");
                                // The finished record is passed through fnEvenString with 50
                                // before use.
                                self.sPlayer1ScoreLine = self.fnEvenString(self.sPlayer1ScoreLine, 50);
                                // With bKong set, the session scores are also added to running
                                // totals kept in PlayerPrefs.
                                if (self.bKong)
                                {
                                    self.iKongVar = PlayerPrefs.GetInt("kongkills");
                                    // A stored total outside TheOffset..TheOffset+3000 is reset to
                                    // TheOffset, and then the raw session kills are added. For
                                    // example, a stored TheOffset+10 plus 5 kills is saved as
                                    // TheOffset+15.
                                    if (self.iKongVar < self.TheOffset || self.iKongVar > checked(self.TheOffset + 3000)) self.iKongVar = self.TheOffset; self.iKongVar = checked(self.iKongVar - self.TheOffset + (self.sPlayer1KillsScore - self.TheOffset) + self.TheOffset);
                                    PlayerPrefs.SetInt("kongkills", self.iKongVar);
                                    self.iKongVar = PlayerPrefs.GetInt("kongdeaths");
                                    if (self.iKongVar < self.TheOffset || self.iKongVar > checked(self.TheOffset + 3000)) self.iKongVar = self.TheOffset; self.iKongVar = checked(self.iKongVar - self.TheOffset + (self.sPlayer1DeathsScore - self.TheOffset) + self.TheOffset);
                                    PlayerPrefs.SetInt("kongdeaths", self.iKongVar);
                                    self.iKongVar = PlayerPrefs.GetInt("kongcaptures");
                                    if (self.iKongVar < self.TheOffset || self.iKongVar > checked(self.TheOffset + 3000)) self.iKongVar = self.TheOffset; self.iKongVar = checked(self.iKongVar - self.TheOffset + (self.sPlayer1CapturesScore - self.TheOffset) + self.TheOffset);
                                    PlayerPrefs.SetInt("kongcaptures", self.iKongVar);
                                    self.iKongVar = PlayerPrefs.GetInt("kongminutesplayed");
                                    if (self.iKongVar < self.TheOffset || self.iKongVar > checked(self.TheOffset + 3000)) self.iKongVar = self.TheOffset; self.iKongVar = checked(self.iKongVar - self.TheOffset + (self.sPlayer1MinutesScore - self.TheOffset) + self.TheOffset);
                                    PlayerPrefs.SetInt("kongminutesplayed", self.iKongVar);
                                    // The totals are read back from PlayerPrefs and checked
                                    // against the same range before they are kept in the *Kong
                                    // fields.
                                    self.sPlayer1KillsScoreKong = PlayerPrefs.GetInt("kongkills");
                                    if (self.sPlayer1KillsScoreKong < self.TheOffset || self.sPlayer1KillsScoreKong > checked(self.TheOffset + 3000)) self.sPlayer1KillsScoreKong = self.TheOffset;
                                    self.sPlayer1DeathsScoreKong = PlayerPrefs.GetInt("kongdeaths");
                                    if (self.sPlayer1DeathsScoreKong < self.TheOffset || self.sPlayer1DeathsScoreKong > checked(self.TheOffset + 3000)) self.sPlayer1DeathsScoreKong = self.TheOffset;
                                    self.sPlayer1CapturesScoreKong = PlayerPrefs.GetInt("kongcaptures");
                                    if (self.sPlayer1CapturesScoreKong < self.TheOffset || self.sPlayer1CapturesScoreKong > checked(self.TheOffset + 3000)) self.sPlayer1CapturesScoreKong = self.TheOffset;
                                    self.sPlayer1MinutesScoreKong = PlayerPrefs.GetInt("kongminutesplayed");
                                    if (self.sPlayer1MinutesScoreKong < self.TheOffset || self.sPlayer1MinutesScoreKong > checked(self.TheOffset + 3000)) self.sPlayer1MinutesScoreKong = self.TheOffset;
                                    self.iKongMinutesPlayed = checked(self.sPlayer1MinutesScoreKong - self.TheOffset);
                                    // The minutes total is pushed to KongSettingsScript2 through a
                                    // dynamic property set, but only when that object is present.
                                    if (RuntimeServices.ToBool(self.KongSettingsScript2)) RuntimeServices.SetProperty(self.KongSettingsScript2, "iKongMinutesPlayed", self.iKongMinutesPlayed);
                                }
                                // This runs only after the current scores have been copied into
                                // sPlayer1ScoreLine, and only on the branch that builds a new
                                // record.
                                self.fnResetLocalScore2();
                            }
                            // The score record is the last field and has no trailing "|".
                            self.sTempSettingsLine = RuntimeServices.op_Addition(self.sTempSettingsLine, self.sPlayer1ScoreLine);
                            self.TheSettings = self.sTempSettingsLine;
                            self.fnSettingsOK();
                            // The name and password are put in front only for the request, as
                            // "name|password|" followed by the settings line.
                            self.sTempSettingsLine = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(self.sPlayer1Name, "|"), self.sPassword), "|"), self.sTempSettingsLine);
                            if (self.bLoggedIn && self.bSettingsOK && self.sTempSettingsLineLast != self.sTempSettingsLine)
                            {
                                // bSFX picks which of the two score hosts receives the request.
                                // The query format is the same for both.
                                if (self.bSFX)
                                {
                                    if (Application.isEditor) UnityEngine.Debug.Log((object)RuntimeServices.op_Addition("fnSaveSettings: URL: ", "http://scores-sfx.example/cgi-win/settings.exe?S1"));
                                    self.wwwSettings = new WWW(RuntimeServices.op_Addition("http://scores-sfx.example/cgi-win/settings.exe?S1", self.sTempSettingsLine));
                                }
                                else
                                {
                                    if (Application.isEditor) UnityEngine.Debug.Log((object)RuntimeServices.op_Addition("fnSaveSettings: URL: ", "http://scores.example/cgi-win/settings.exe?S1"));
                                    self.wwwSettings = new WWW(RuntimeServices.op_Addition("http://scores.example/cgi-win/settings.exe?S1", self.sTempSettingsLine));
                                }
                                // Unity resumes the coroutine when the WWW completes, and the next
                                // MoveNext enters case 2 with wwwSettings filled in.
                                return Yield(2, self.wwwSettings);
                            }
                            // With no upload, the busy flag is cleared here, since case 2 will
                            // never run.
                            fnFinishSaveSettings();
                        }
                        break;
                }
                // This records the finished state. Returning false tells Unity the coroutine is
                // done.
                Yield(1, (WWW)null);
                return false;
            }

            /// <summary>
            /// This runs exactly once for each save that got past the busy check: either right
            /// after building when nothing is sent, or in case 2 after the reply. It stores the
            /// server limits, starts fnGetDate, and clears iSaveSettingsState last so the next save
            /// can begin.
            /// </summary>
            private void fnFinishSaveSettings()
            {
                PlayerPrefs.SetInt("servermaxplayersallowed", checked(self.iMaxPlayersAllowed - self.TheOffset));
                PlayerPrefs.SetInt("servermaxplayers", self.iMaxPlayers);
                self.StartCoroutine_Auto(self.fnGetDate());
                self.iSaveSettingsState = 0;
            }
        }
    }
}
