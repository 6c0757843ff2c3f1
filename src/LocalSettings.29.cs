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
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        tg = string.Empty;
                        if (tm.wwwSettings.error == null)
                        {
                            th = tm.wwwSettings.data;
                            tm.sSettingsReplyLine = tm.wwwSettings.data.ToString();
                            if (Application.isEditor) UnityEngine.Debug.Log((object)RuntimeServices.op_Addition("fnSaveSettings: sSettingsReplyLine: ", tm.sSettingsReplyLine));
                            if (tm.sSettingsReplyLine.StartsWith("ok ok"))
                            {
                                tm.iSaveSettingsErrorFound = 0;
                                tm.iSaveSettingsErrorFoundMessage = 0;
                                tm.sPlayer1ScoreLine = string.Empty;
                            }
                            else if (tm.sSettingsReplyLine.StartsWith("oksettings ") && tm.sSettingsReplyLine.ToLower().Contains(tm.sPlayer1Name.ToLower()))
                            {
                                tm.iSaveSettingsErrorFound = 0;
                                tm.iSaveSettingsErrorFoundMessage = 0;
                                tm.sPlayer1ScoreLine = string.Empty;
                            }
                            else
                            {
                                tm.iSaveSettingsErrorFound = checked(tm.iSaveSettingsErrorFound + 1);
                                tm.iSaveSettingsErrorFoundMessage = checked(tm.iSaveSettingsErrorFoundMessage + 1);
                                if (tm.iSaveSettingsErrorFoundMessage >= 5)
                                {
                                    tm.iSaveSettingsErrorFoundMessage = 0;
                                    if (!tm.bKong) tm.fnMessageBox("Unable to contact Top Scores server. Check your connection and restart the game or your scores may not be saved.");
                                }
                            }
                            if (tm.sSettingsReplyLine.StartsWith("oksettings "))
                            {
                                ti = tm.sSettingsReplyLine.Split(new string[] { " " }, StringSplitOptions.None);
                                if (Extensions.get_length(ti) >= 3 && ti[1].ToLower() == tm.sPlayer1Name.ToLower())
                                {
                                    tm.sPlayer1RankLast = tm.sPlayer1Rank;
                                    tm.sPlayer1Rank = checked(UnityBuiltins.parseInt(ti[2]) + tm.TheOffset);
                                    if ((bool)tm.ServerSettings && Network.peerType != NetworkPeerType.Disconnected && tm.sPlayer1RankLast != tm.TheOffset && tm.sPlayer1Rank != tm.TheOffset && tm.sPlayer1RankLast != tm.sPlayer1Rank)
                                        if (tm.sPlayer1Rank < tm.sPlayer1RankLast)
                                        {
                                            tg = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("** ", tm.sPlayer1Name), "'s rank increased from: "), checked(tm.sPlayer1RankLast - tm.TheOffset).ToString()), " to: "), checked(tm.sPlayer1Rank - tm.TheOffset).ToString());
                                            tm.ServerSettings.SendMessage("SendChatTeam", checked(-1 + tm.TheOffset), SendMessageOptions.DontRequireReceiver);
                                            tm.ServerSettings.SendMessage("SendChat", tg, SendMessageOptions.DontRequireReceiver);
                                        }
                                        else if (tm.sPlayer1Rank > tm.sPlayer1RankLast)
                                        {
                                            tg = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("** ", tm.sPlayer1Name), "'s rank lowered from: "), checked(tm.sPlayer1RankLast - tm.TheOffset).ToString()), " to: "), checked(tm.sPlayer1Rank - tm.TheOffset).ToString());
                                            tm.ServerSettings.SendMessage("SendChatTeam", checked(-1 + tm.TheOffset), SendMessageOptions.DontRequireReceiver);
                                            tm.ServerSettings.SendMessage("SendChat", tg, SendMessageOptions.DontRequireReceiver);
                                        }
                                }
                            }
                        }
                        else
                        {
                            tm.iSaveSettingsErrorFound = checked(tm.iSaveSettingsErrorFound + 1);
                            tm.iSaveSettingsErrorFoundMessage = checked(tm.iSaveSettingsErrorFoundMessage + 1);
                            if (tm.iSaveSettingsErrorFoundMessage >= 5)
                            {
                                tm.iSaveSettingsErrorFoundMessage = 0;
                                if (!tm.bKong) tm.fnMessageBox("Unable to contact Top Scores server. Check your connection and restart the game or your scores may not be saved.");
                            }
                        }
                        tm.sTempSettingsLineLast = tm.sTempSettingsLine;
                        fnFinishSaveSettings();
                        break;
                    default:
                        if (Application.isEditor) UnityEngine.Debug.Log((object)"fnSaveSettings: STARTED");
                        if (tm.bDedicated || tm.sPlayer1Name.StartsWith("dedicated-"))
                        {
                            tm.sSettingsReplyLine = string.Empty;
                            PlayerPrefs.SetInt("servermaxplayersallowed", checked(tm.iMaxPlayersAllowed - tm.TheOffset));
                            PlayerPrefs.SetInt("servermaxplayers", tm.iMaxPlayers);
                            tm.StartCoroutine_Auto(tm.fnGetDate());
                        }
                        else if (tm.iSaveSettingsState == 0 && !tm.sPlayer1Name.StartsWith("player"))
                        {
                            tm.iSaveSettingsState = 1;
                            tm.sSettingsReplyLine = string.Empty;
                            tm.fnSaveAchievements();
                            tm.iAutoSaveCount = 0.0001f;
                            tm.sTempSettingsLine = string.Empty;
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iMouseSensitivity.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iMouseInvert.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyForward), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyBack), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyRight), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyLeft), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.UseArrowKeys.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.ArrowUp), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.ArrowDown), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.ArrowLeft), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.ArrowRight), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyFire1), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyReload), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyAction), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iCurrentResolution.ToString(), "|"));
                            if (tm.iCurrentResolution >= 0 && tm.iCurrentResolution <= tm.iCurrentResolutionMax)
                            {
                                LocalSettings localSettings = tm;
                                string sTempSettingsLine = tm.sTempSettingsLine;
                                Resolution[] resolutions = tm.resolutions;
                                localSettings.sTempSettingsLine = RuntimeServices.op_Addition(sTempSettingsLine, RuntimeServices.op_Addition(resolutions[RuntimeServices.NormalizeArrayIndex(resolutions, tm.iCurrentResolution)].width.ToString(), "|"));
                                LocalSettings localSettings2 = tm;
                                sTempSettingsLine = tm.sTempSettingsLine;
                                resolutions = tm.resolutions;
                                localSettings2.sTempSettingsLine = RuntimeServices.op_Addition(sTempSettingsLine, RuntimeServices.op_Addition(resolutions[RuntimeServices.NormalizeArrayIndex(resolutions, tm.iCurrentResolution)].height.ToString(), "|"));
                            }
                            else
                            {
                                tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, "0|");
                                tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, "0|");
                            }

                            if (tm.iFullscreen >= 1)
                                tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition("1", "|"));
                            else
                                tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition("0", "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iExtraEffects.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iLighting.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iWaterQuality.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iGrass.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iSky.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iTextureTempQuality.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iRadar.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iCrosshair.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iUnrated.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iMaxPlayers.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.serverPort.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iTrees.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iObjects.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyScores), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyChat), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyTeamChat), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyEscape), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iForceNat.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iTerrain.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iTips.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iParticles.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iViewDistance.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iPhysics.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iCameraMotion.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyFullscreen), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iWeaponQuality.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyZoom), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyRPG), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.sPlayer1Merit - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.sPlayer1Captures - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.sPlayer1RPGBullets - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.TheDate - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iQuality.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iLastCallMusic.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iShowCountry.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.sTempAchieveLine.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.iMaxPlayersAllowed - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.sPlayer1Char - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iBuildings.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.iCustomSkins.ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.fnKeyName(tm.KeyHud), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.iTempCRCVar1 - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.iTempCRCVar2 - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.iTempCRCVar3 - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.iTempCRCVar4 - tm.TheShortOffset).ToString(), "|"));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(checked(tm.iTempCRCVar5 - tm.TheShortOffset).ToString(), "|"));
                            tm.sPlayer1CRC = checked(Extensions.get_length(tm.sPassword) * (Extensions.get_length(tm.sPlayer1Name) + (tm.sPlayer1Merit - tm.TheOffset) + (tm.sPlayer1Captures - tm.TheOffset) + (tm.sPlayer1RPGBullets - tm.TheOffset) + (tm.TheDate - tm.TheOffset) + (tm.iMaxPlayersAllowed - tm.TheOffset) + (tm.iTempCRCVar1 - tm.TheOffset) + (tm.iTempCRCVar2 - tm.TheOffset) + (tm.iTempCRCVar3 - tm.TheOffset) + (tm.iTempCRCVar4 - tm.TheOffset) + (tm.iTempCRCVar5 - tm.TheOffset)));
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, RuntimeServices.op_Addition(tm.sPlayer1CRC.ToString(), "|"));
                            if (checked(tm.sPlayer1HitScore - tm.TheOffset + (tm.sPlayer1MissScore - tm.TheOffset)) > 0)
                                tm.sPlayer1AccuracyScore = checked((tm.sPlayer1HitScore - tm.TheOffset + 0.0001f) / (tm.sPlayer1HitScore - tm.TheOffset + (tm.sPlayer1MissScore - tm.TheOffset) + 0.0001f)) * 100 + tm.TheOffset;
                            else
                                tm.sPlayer1AccuracyScore = checked(100 + tm.TheOffset);
                            if (tm.sPlayer1AccuracyScore - tm.TheOffset < 1) tm.sPlayer1AccuracyScore = checked(1 + tm.TheOffset);
                            if (tm.sPlayer1AccuracyScore - tm.TheOffset > 100) tm.sPlayer1AccuracyScore = checked(100 + tm.TheOffset);
                            tm.sPlayer1AccuracyScoreString = tm.sPlayer1AccuracyScore.ToString();
                            if (tm.sPlayer1AccuracyScoreString.Contains(".")) { tm.sPlayer1AccuracyScoreString = tm.sPlayer1AccuracyScoreString.Substring(0, checked(tm.sPlayer1AccuracyScoreString.Length - 2)); tm.sPlayer1AccuracyScore = UnityBuiltins.parseInt(tm.sPlayer1AccuracyScoreString); }
                            if (tm.iSaveSettingsErrorFound <= 0 || tm.sPlayer1ScoreLine == string.Empty)
                            {
                                tm.sPlayer1CRCScores = checked((int)(Extensions.get_length(tm.sPlayer1Name) * (Extensions.get_length(tm.sPassword) * (Extensions.get_length(tm.sPlayer1Name) + (tm.sPlayer1KillsScore - tm.TheOffset) + (tm.sPlayer1DeathsScore - tm.TheOffset) + (tm.sPlayer1CapturesScore - tm.TheOffset) + (tm.sPlayer1AccuracyScore - tm.TheOffset) + (tm.sPlayer1MinutesScore - tm.TheOffset)))));
                                tm.sPlayer1ScoreLine = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tm.sPlayer1CRCScores.ToString(), "_"), checked(tm.sPlayer1KillsScore - tm.TheOffset + tm.sPlayer1ScoreOffset).ToString()), "_"), checked(tm.sPlayer1DeathsScore - tm.TheOffset + tm.sPlayer1ScoreOffset).ToString()), "_"), checked(tm.sPlayer1CapturesScore - tm.TheOffset + tm.sPlayer1ScoreOffset).ToString()), "_"), (tm.sPlayer1AccuracyScore - tm.TheOffset + tm.sPlayer1ScoreOffset).ToString()), "_"), tm.fnRandom12()), "_"), checked(tm.sPlayer1Weapon - tm.TheOffset).ToString()), "_"), checked(tm.sPlayer1Char - tm.TheOffset).ToString()), "_"), tm.iQuality.ToString()), "_"), checked(tm.sPlayer1MinutesScore - tm.TheOffset + tm.sPlayer1ScoreOffset).ToString()), "_zzz");
                                tm.sPlayer1ScoreLine = tm.fnEvenString(tm.sPlayer1ScoreLine, 50);
                                if (tm.bKong)
                                {
                                    tm.iKongVar = PlayerPrefs.GetInt("kongkills");
                                    if (tm.iKongVar < tm.TheOffset || tm.iKongVar > checked(tm.TheOffset + 3000)) tm.iKongVar = tm.TheOffset; tm.iKongVar = checked(tm.iKongVar - tm.TheOffset + (tm.sPlayer1KillsScore - tm.TheOffset) + tm.TheOffset);
                                    PlayerPrefs.SetInt("kongkills", tm.iKongVar);
                                    tm.iKongVar = PlayerPrefs.GetInt("kongdeaths");
                                    if (tm.iKongVar < tm.TheOffset || tm.iKongVar > checked(tm.TheOffset + 3000)) tm.iKongVar = tm.TheOffset; tm.iKongVar = checked(tm.iKongVar - tm.TheOffset + (tm.sPlayer1DeathsScore - tm.TheOffset) + tm.TheOffset);
                                    PlayerPrefs.SetInt("kongdeaths", tm.iKongVar);
                                    tm.iKongVar = PlayerPrefs.GetInt("kongcaptures");
                                    if (tm.iKongVar < tm.TheOffset || tm.iKongVar > checked(tm.TheOffset + 3000)) tm.iKongVar = tm.TheOffset; tm.iKongVar = checked(tm.iKongVar - tm.TheOffset + (tm.sPlayer1CapturesScore - tm.TheOffset) + tm.TheOffset);
                                    PlayerPrefs.SetInt("kongcaptures", tm.iKongVar);
                                    tm.iKongVar = PlayerPrefs.GetInt("kongminutesplayed");
                                    if (tm.iKongVar < tm.TheOffset || tm.iKongVar > checked(tm.TheOffset + 3000)) tm.iKongVar = tm.TheOffset; tm.iKongVar = checked(tm.iKongVar - tm.TheOffset + (tm.sPlayer1MinutesScore - tm.TheOffset) + tm.TheOffset);
                                    PlayerPrefs.SetInt("kongminutesplayed", tm.iKongVar);
                                    tm.sPlayer1KillsScoreKong = PlayerPrefs.GetInt("kongkills");
                                    if (tm.sPlayer1KillsScoreKong < tm.TheOffset || tm.sPlayer1KillsScoreKong > checked(tm.TheOffset + 3000)) tm.sPlayer1KillsScoreKong = tm.TheOffset;
                                    tm.sPlayer1DeathsScoreKong = PlayerPrefs.GetInt("kongdeaths");
                                    if (tm.sPlayer1DeathsScoreKong < tm.TheOffset || tm.sPlayer1DeathsScoreKong > checked(tm.TheOffset + 3000)) tm.sPlayer1DeathsScoreKong = tm.TheOffset;
                                    tm.sPlayer1CapturesScoreKong = PlayerPrefs.GetInt("kongcaptures");
                                    if (tm.sPlayer1CapturesScoreKong < tm.TheOffset || tm.sPlayer1CapturesScoreKong > checked(tm.TheOffset + 3000)) tm.sPlayer1CapturesScoreKong = tm.TheOffset;
                                    tm.sPlayer1MinutesScoreKong = PlayerPrefs.GetInt("kongminutesplayed");
                                    if (tm.sPlayer1MinutesScoreKong < tm.TheOffset || tm.sPlayer1MinutesScoreKong > checked(tm.TheOffset + 3000)) tm.sPlayer1MinutesScoreKong = tm.TheOffset;
                                    tm.iKongMinutesPlayed = checked(tm.sPlayer1MinutesScoreKong - tm.TheOffset);
                                    if (RuntimeServices.ToBool(tm.KongSettingsScript2)) RuntimeServices.SetProperty(tm.KongSettingsScript2, "iKongMinutesPlayed", tm.iKongMinutesPlayed);
                                }
                                tm.fnResetLocalScore2();
                            }
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(tm.sTempSettingsLine, tm.sPlayer1ScoreLine);
                            tm.TheSettings = tm.sTempSettingsLine;
                            tm.fnSettingsOK();
                            tm.sTempSettingsLine = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tm.sPlayer1Name, "|"), tm.sPassword), "|"), tm.sTempSettingsLine);
                            if (tm.bLoggedIn && tm.bSettingsOK && tm.sTempSettingsLineLast != tm.sTempSettingsLine)
                            {
                                if (tm.bSFX)
                                {
                                    if (Application.isEditor) UnityEngine.Debug.Log((object)RuntimeServices.op_Addition("fnSaveSettings: URL: ", "http://scores-sfx.example/cgi-win/settings.exe?S1"));
                                    tm.wwwSettings = new WWW(RuntimeServices.op_Addition("http://scores-sfx.example/cgi-win/settings.exe?S1", tm.sTempSettingsLine));
                                }
                                else
                                {
                                    if (Application.isEditor) UnityEngine.Debug.Log((object)RuntimeServices.op_Addition("fnSaveSettings: URL: ", "http://scores.example/cgi-win/settings.exe?S1"));
                                    tm.wwwSettings = new WWW(RuntimeServices.op_Addition("http://scores.example/cgi-win/settings.exe?S1", tm.sTempSettingsLine));
                                }
                                return Yield(2, tm.wwwSettings);
                            }
                            fnFinishSaveSettings();
                        }
                        break;
                }
                Yield(1, (WWW)null);
                return false;
            }

            private void fnFinishSaveSettings()
            {
                PlayerPrefs.SetInt("servermaxplayersallowed", checked(tm.iMaxPlayersAllowed - tm.TheOffset));
                PlayerPrefs.SetInt("servermaxplayers", tm.iMaxPlayers);
                tm.StartCoroutine_Auto(tm.fnGetDate());
                tm.iSaveSettingsState = 0;
            }
        }
    }
}
