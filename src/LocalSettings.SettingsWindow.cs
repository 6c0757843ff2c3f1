/*
 * Draws the content of the game's GUI windows from one callback that Unity's GUI.Window calls for
 * each window on each GUI event, and picks the window by its numeric ID. Each branch reads and
 * writes fields shared across the partial LocalSettings class. The TempButton* fields are scratch
 * layout values that most branches set before drawing. Player loadout, chat and login fields
 * persist between calls and change directly on clicks and key presses. Buttons are a texture plus
 * a smaller GUI.Button inside it, and most actions go to fnButtonAction as a command string. Many
 * stored counters are compared only after subtracting TheOffset, so a stored value of TheOffset +
 * n acts as n.
 */
using System;

using UnityEngine;

public partial class LocalSettings : MonoBehaviour
{
    /// <summary>
    /// Single window function shared by every window; the if/else chain chooses a branch from
    /// windowID and, for most IDs, also requires that window's nullable Rect to have a value. IDs
    /// 15, 12, 10 and 11 are matched on the number alone and read their Rect's Value directly.
    /// Because Unity calls this several times per frame (layout, repaint, input), any side effect
    /// in a branch also runs several times per frame.
    /// </summary>
    public void fnSettingsWindow(int windowID)
    {
        // Window 21 shows a single button labelled with sPleaseWaitMSG over a 70-pixel-tall
        // background strip.
        if ((windowID == 21) && windowPleaseWaitRect != null)
        {
            GUI.skin = SanctionedSkin;
            TempButtonCounter = 1;
            // The sum works out to 38; with TempButtonCounter 1 and TempButtonOffset 43, the
            // button row lands at Y = 38 + 43 = 81.
            TempButtonStart = 23 + 35 + 3 - 23;
            TempButtonX = 65;
            TempButtonOffset = 43;
            TempButtonWidth = 200;
            TempButtonHeight = 54;

            // The strip uses the green texture only when the message contains the substring
            // "kong"; any other message gets the plain window texture. The strip spans the full
            // window width at Y 70.
            if (sPleaseWaitMSG.Contains("kong"))
                GUI.DrawTexture(new Rect(0, (0 + 70), (windowPleaseWaitRect.Value.xMax - windowPleaseWaitRect.Value.xMin), 70), WindowTextureTrans_Green, ScaleMode.StretchToFill, true, 0);
            else
                GUI.DrawTexture(new Rect(0, (0 + 70), (windowPleaseWaitRect.Value.xMax - windowPleaseWaitRect.Value.xMin), 70), WindowTexture, ScaleMode.StretchToFill, true, 0);

            // TempButtonY = TempButtonStart + TempButtonOffset * TempButtonCounter is the row
            // formula used by every stacked button list in this method. Raising the counter by one
            // moves the next button down by one offset.
            TempButtonY = (TempButtonStart + (TempButtonOffset * TempButtonCounter));
            TempButtonLabel1 = sPleaseWaitMSG;
            // The texture is drawn 2 pixels above the row, and the clickable GUI.Button below sits
            // 11 pixels lower and 30 pixels shorter (24 px here). The hit area therefore falls
            // inside the drawn button art. The same pattern repeats for most buttons in this
            // method.
            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                fnButtonAction("please wait");
        }
        else if ((windowID == 20) && (windowPointNameRect != null))
        {
            // Window 20 draws nothing unless iHud is at least 1 or iShowScores exceeds TheOffset.
            // The window stays registered but is left empty otherwise.
            if ((iHud >= 1) || (iShowScores > TheOffset))
            {
                GUI.skin = SChatSkin;
                // The background choice depends only on iPointNameColor: more than 1 above
                // TheOffset selects WindowTextureTrans2, and anything else selects
                // WindowTextureTrans.
                if ((iPointNameColor - TheOffset > 1))
                    GUI.DrawTexture(new Rect(0, 0, (windowPointNameRect.Value.xMax - windowPointNameRect.Value.xMin), (windowPointNameRect.Value.yMax - windowPointNameRect.Value.yMin)), WindowTextureTrans2, ScaleMode.StretchToFill, true, 0);
                else
                    GUI.DrawTexture(new Rect(0, 0, (windowPointNameRect.Value.xMax - windowPointNameRect.Value.xMin), (windowPointNameRect.Value.yMax - windowPointNameRect.Value.yMin)), WindowTextureTrans, ScaleMode.StretchToFill, true, 0);
                GUI.skin = SanctionedSkinRedText;
                // The label starts 37 px in and is 73 px narrower than the window, which leaves a
                // margin of 37 on the left and 36 on the right for the text in sPointName3.
                GUI.Label(new Rect(+37, +2, (windowPointNameRect.Value.xMax - windowPointNameRect.Value.xMin - 73), (windowPointNameRect.Value.yMax - windowPointNameRect.Value.yMin)), sPointName3);
            }
        }
        else if ((windowID == 19) && (windowTipsRect != null))
        {
            // Window 19 (tips) uses the same visibility rule as window 20.
            if ((iHud >= 1) || (iShowScores > TheOffset))
            {
                GUI.skin = SChatSkin;

                // An achievement tip takes priority over every colour rule below. AchieveTemp is a
                // UnityEngine.Object, so the bare if tests that the texture exists. The 64x64 icon
                // is placed at X 298.
                if (bAchieveTip)
                {
                    GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowAchieveTrans, ScaleMode.StretchToFill, true, 0);
                    if (AchieveTemp)
                        GUI.DrawTexture(new Rect((297 + 1), 8, 64, 64), AchieveTemp, ScaleMode.StretchToFill, true, 0);
                }
                else if ((sPlayer1Team - TheOffset > 1))
                {
                    // sTipColor is compared case-sensitively to exact words. Any other value,
                    // including empty, falls through to the bTipWarning test and then to the
                    // default texture.
                    if (sTipColor == "green")
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans_Green, ScaleMode.StretchToFill, true, 0);
                    else if (sTipColor == "yellow")
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans_Yellow, ScaleMode.StretchToFill, true, 0);
                    else if (sTipColor == "orange")
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans_Orange, ScaleMode.StretchToFill, true, 0);
                    else if (bTipWarning)
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans, ScaleMode.StretchToFill, true, 0);
                    else
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans2, ScaleMode.StretchToFill, true, 0);
                }
                else
                {
                    if (sTipColor == "green")
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans_Green, ScaleMode.StretchToFill, true, 0);
                    else if (sTipColor == "yellow")
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans_Yellow, ScaleMode.StretchToFill, true, 0);
                    else if (sTipColor == "orange")
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans_Orange, ScaleMode.StretchToFill, true, 0);
                    else if (bTipWarning)
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans2, ScaleMode.StretchToFill, true, 0);
                    else
                        GUI.DrawTexture(new Rect(0, 0, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), WindowTextureTrans, ScaleMode.StretchToFill, true, 0);

                }
                GUI.skin = SanctionedSkinRedText;
                // For achievement tips the text box is a further 70 px narrower, so the wrapped
                // text stays left of the 64-px icon drawn from X 298.
                if (bAchieveTip)
                    GUI.Label(new Rect(+37, +3, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin - 73 - 70), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), sTip2);
                else
                    GUI.Label(new Rect(+37, +3, (windowTipsRect.Value.xMax - windowTipsRect.Value.xMin - 73), (windowTipsRect.Value.yMax - windowTipsRect.Value.yMin)), sTip2);
            }
        }
        else if ((windowID == 18) && (windowChatRect != null))
        {
            // Window 18 (chat) is visible in the same cases as the tips, and also whenever
            // iShowChat is at least 2 above TheOffset, which is the state where the input line is
            // open.
            if ((iHud >= 1) || (iShowScores > TheOffset) || (iShowChat - TheOffset >= 2))
            {
                // iNewChat chooses both the skin and, further down, how history is drawn. Values 2
                // and 0 draw aChat line by line, 1 draws the single string sChatAll, and any other
                // value leaves the previous skin in place and draws no history.
                if (iNewChat == 2)
                    GUI.skin = SChatSkinNew2;
                if (iNewChat == 1)
                    GUI.skin = SChatSkinNew;
                if (iNewChat == 0)
                    GUI.skin = SChatSkin;

                iChatTextX = 3;
                iChatTextY = 12;
                iChatWidth = 355;
                iChatSpacer = 15;
                // iCSCount starts at -1 because the loop increments it before use, so the first
                // chat line gets index 0 and Y = 12.
                iCSCount = -1;

                // The opaque chat background is used while typing and the transparent one
                // otherwise. In both cases the blue variant is chosen when sPlayer1Team is at most
                // 1 above TheOffset, and red otherwise.
                if (iShowChat - TheOffset >= 2)
                {
                    if ((sPlayer1Team - TheOffset <= 1))
                        GUI.DrawTexture(new Rect(0, 0, (windowChatRect.Value.xMax - windowChatRect.Value.xMin), (windowChatRect.Value.yMax - windowChatRect.Value.yMin)), ChatWindowBlue, ScaleMode.StretchToFill, true, 0);
                    else
                        GUI.DrawTexture(new Rect(0, 0, (windowChatRect.Value.xMax - windowChatRect.Value.xMin), (windowChatRect.Value.yMax - windowChatRect.Value.yMin)), ChatWindowRed, ScaleMode.StretchToFill, true, 0);
                }
                else
                {
                    if ((sPlayer1Team - TheOffset <= 1))
                        GUI.DrawTexture(new Rect(0, 0, (windowChatRect.Value.xMax - windowChatRect.Value.xMin), (windowChatRect.Value.yMax - windowChatRect.Value.yMin)), ChatWindowTransBlue, ScaleMode.StretchToFill, true, 0);
                    else
                        GUI.DrawTexture(new Rect(0, 0, (windowChatRect.Value.xMax - windowChatRect.Value.xMin), (windowChatRect.Value.yMax - windowChatRect.Value.yMin)), ChatWindowTransRed, ScaleMode.StretchToFill, true, 0);
                }
                // Each call removes at most one line when aChat holds more than 7. A list of 9
                // therefore drops to 8 and then 7 over the next two GUI events. The loop also
                // skips index 7 and beyond, so at most seven lines are drawn, at Y 12, 27, ...,
                // 102 with a 15-px spacer.
                if (iNewChat == 2)
                {
                    if (aChat.length > 7)
                    {
                        aChat.RemoveAt(0);
                    }
                    if (!(aChat.length < 1))
                    {
                        foreach (string sLine in aChat)
                        {
                            iCSCount++;
                            if ((iCSCount > 6))
                                continue;
                            GUI.Label(new Rect(iChatTextX, (iChatTextY + (iCSCount * iChatSpacer)), iChatWidth, (iChatSpacer + 5)), sLine);
                        }
                    }
                }
                // The whole history string is drawn in one label sized for seven rows: 15 * 7 + 5
                // = 110 px tall.
                if (iNewChat == 1)
                    GUI.Label(new Rect(iChatTextX, iChatTextY, iChatWidth, (iChatSpacer * 7 + 5)), sChatAll);
                if (iNewChat == 0)
                {
                    if (aChat.length > 7)
                    {
                        aChat.RemoveAt(0);
                    }
                    if (!(aChat.length < 1))
                    {
                        foreach (string sLine in aChat)
                        {
                            iCSCount++;
                            if ((iCSCount > 6))
                                continue;
                            GUI.Label(new Rect(iChatTextX, (iChatTextY + (iCSCount * iChatSpacer)), iChatWidth, (iChatSpacer + 5)), sLine);
                        }
                    }
                }
                // The input row is only built while chat entry is open. Lowering iChatTextY by 3
                // to 9 puts the prefix label at 9 + 15 * 9 - 3 = 141 and the text field a few
                // pixels higher.
                if (iShowChat - TheOffset >= 2)
                {
                    iChatTextY = (iChatTextY - 3);
                    // A positive iTeamChat (relative to TheOffset) makes this a team message and
                    // copies the player's team into iTeamChatTemp. Otherwise the prefix is "say :"
                    // and iTeamChatTemp gets -1 + TheOffset.
                    if (iTeamChat - TheOffset > 0)
                    {
                        sChatPrefix = "team :";
                        iTeamChatTemp = sPlayer1Team;
                    }
                    else
                    {
                        sChatPrefix = "say :";
                        iTeamChatTemp = -1 + TheOffset;
                    }
                    // With iNewChat 2 and a team prefix, the text field moves 5 px right and
                    // shrinks 5 px to clear the longer "team :" label. Every variant caps input at
                    // 150 characters, and the returned string replaces sChatLine on each pass.
                    if (iNewChat == 2)
                    {
                        GUI.skin = SChatSkin;
                        GUI.Label(new Rect(iChatTextX, (iChatTextY + (iChatSpacer * 9) - 3), iChatWidth, (iChatSpacer + 5)), sChatPrefix);
                        GUI.skin = SChatSkinNew;
                        // Naming the next control "chatinbox" lets the FocusControl calls below
                        // and at the end of the method target this text field by name.
                        GUI.SetNextControlName("chatinbox");
                        if (sChatPrefix == "team :")
                            sChatLine = GUI.TextField(new Rect((iChatTextX + 35 + 5), (iChatTextY + (iChatSpacer * 9) - 5), (iChatWidth - 25 - 5), (iChatSpacer + 5)), sChatLine, 150);
                        else
                            sChatLine = GUI.TextField(new Rect((iChatTextX + 35), (iChatTextY + (iChatSpacer * 9) - 5), (iChatWidth - 25), (iChatSpacer + 5)), sChatLine, 150);
                    }
                    else if (iNewChat == 1)
                    {
                        GUI.skin = SChatSkin;
                        GUI.Label(new Rect(iChatTextX, (iChatTextY + (iChatSpacer * 9) - 3), iChatWidth, (iChatSpacer + 5)), sChatPrefix);
                        GUI.skin = SChatSkinNew;
                        GUI.SetNextControlName("chatinbox");
                        sChatLine = GUI.TextField(new Rect((iChatTextX + 35), (iChatTextY + (iChatSpacer * 9) - 6), (iChatWidth - 25), (iChatSpacer + 5)), sChatLine, 150);
                    }
                    else
                    {
                        GUI.Label(new Rect(iChatTextX, (iChatTextY + (iChatSpacer * 9) - 3), iChatWidth, (iChatSpacer + 5)), sChatPrefix);
                        GUI.SetNextControlName("chatinbox");
                        sChatLine = GUI.TextField(new Rect((iChatTextX + 35), (iChatTextY + (iChatSpacer * 9) - 6), (iChatWidth - 25), (iChatSpacer + 5)), sChatLine, 150);
                    }
                    // Focus is forced on first open, or again whenever Unity's keyboard-control id
                    // no longer matches the one saved at the last forced focus. Saving the new id
                    // afterwards stops the code from refocusing on every call while the field
                    // keeps focus.
                    if (!bSetFocusToControl || (GUIUtility.keyboardControl != iLastFocusControl))
                    {
                        bSetFocusToControl = true;
                        GUI.BringWindowToFront(18);
                        GUI.FocusWindow(18);
                        GUI.FocusControl("chatinbox");
                        iLastFocusControl = GUIUtility.keyboardControl;
                    }
                    // Escape, or the rebindable KeyEscape, discards the draft and sets iShowChat
                    // to 1 + TheOffset, which falls below the open-entry threshold of 2. The
                    // action is skipped while bKeysJustChanged is set.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyEscape))
                    {
                        if (!(bKeysJustChanged))
                        {
                            sChatLine = string.Empty;
                            iShowChat = (1 + TheOffset);
                        }
                    }
                }
            }
        }
        else if ((windowID == 17) && (windowScoresRect != null))
        {
            // Window 17 draws only the inner scores panel and leaves the rows to fnDisplayScores.
            // The panel rect works out to X 61, Y 21, 668 by 237.
            GUI.skin = SanctionedScoresSkin;
            iScoresVertOffset = 19;
            Rect inner = new Rect(new Rect((+1 + 60), ((+0 + 40) - iScoresVertOffset), (1 + 667), 237));
            GUI.DrawTexture(inner, ScoresInner);
            fnDisplayScores();
        }
        else if ((windowID == 16) && (windowSpawnRect != null))
        {
            // Once iForceRenegadesTeam exceeds 50, a player on a team below 2 (relative to
            // TheOffset) is moved to team 2. On the next pass, when the team already equals 2, the
            // counter is reset to 0 so the move is not repeated.
            if ((iForceRenegadesTeam > 50) && (sPlayer1Team - TheOffset < 2))
                sPlayer1Team = (2 + TheOffset);
            else if ((iForceRenegadesTeam > 50) && (sPlayer1Team - TheOffset == 2))
                iForceRenegadesTeam = 0;

            if (!(bFirstTimeSpawn))
                bFirstTimeSpawn = true;
            // A new fnTeamBalance coroutine is started each time this branch runs, which is on
            // every GUI event while the spawn window is shown.
            StartCoroutine(fnTeamBalance(false));
            GUI.skin = SanctionedSkinMSG;
            // iAllowAccept starts at 1 + TheOffset. Each failing check below (dev or locked
            // weapon, or locked character) lowers it to TheOffset, and the accept button reads it
            // at the end.
            iAllowAccept = (1 + TheOffset);
            // These rects are the spawn screen's hit areas: character portrait, team banner, title
            // strip, primary-weapon bar and secondary-weapon panel. The buttons over them have
            // empty labels and are drawn before the textures, so the art painted later covers them
            // while they still take clicks.
            Rect outter = new Rect(new Rect(60 - 1, (40 - 2), 636, (402)));
            Rect l1 = new Rect(new Rect((+19 + 60), (+18 + 38), 213, 346));

            Rect team = new Rect(new Rect((+320 - 2), (+56 + 1), 352, 64));
            Rect tilt = new Rect(new Rect((+320 - 2), (+140 + 1), 352, 37));

            Rect barl1 = new Rect(new Rect((+320 - 2), (+197 + 1), 352, (53 + 53)));
            Rect l3 = new Rect(new Rect((+320 - 2), (+322 + 1), 352, 79));

            // fnCalcMerit is called before iTempMeritLevel and iTempMerPercent are read for the
            // weapon locks and the merit bar below.
            fnCalcMerit();

            // A left click (Event.current.button 0) steps forward, and any other mouse button
            // steps back. The same convention is used for team, primary and secondary selection.
            if (GUI.Button(l1, string.Empty))
            {
                if (!(Event.current.button > 0))
                    sPlayer1Char = (sPlayer1Char + 1);
                else
                    sPlayer1Char = (sPlayer1Char - 1);
            }
            // Character choices run from 0 to 2 relative to TheOffset and wrap both ways. Choice 2
            // needs bCustomSkinsAllowed, a positive iCustomSkins and bSFX. Stepping back from 0
            // lands on 1 when it is not allowed, and stepping forward from 1 then jumps to 0. For
            // example, with skins disallowed, 1 becomes 2 and is immediately reset to 0.
            if (sPlayer1Char - TheOffset > 2)
                sPlayer1Char = (0 + TheOffset);
            if (sPlayer1Char - TheOffset < 0)
            {
                sPlayer1Char = (2 + TheOffset);
                if (sPlayer1Char - TheOffset == 2)
                    if ((!(bCustomSkinsAllowed)) || (iCustomSkins <= 0) || (!(bSFX)))
                        sPlayer1Char = (1 + TheOffset);
            }
            if (sPlayer1Char - TheOffset == 2)
                if ((!(bCustomSkinsAllowed)) || (iCustomSkins <= 0) || (!(bSFX)))
                    sPlayer1Char = (TheOffset);

            // The team banner only accepts clicks while iTotalSpawns is at most TheOffset. After
            // that the team can still change through the forced move above or the main menu's
            // switch button.
            if (!(iTotalSpawns - TheOffset > 0))
            {
                if (GUI.Button(team, string.Empty))
                {
                    if (!(Event.current.button > 0))
                        sPlayer1Team = (sPlayer1Team + 1);
                    else
                        sPlayer1Team = (sPlayer1Team - 1);
                }
            }
            // Teams cycle between 1 and 2 relative to TheOffset: going past 2 returns to 1, and
            // dropping below 1 returns to 2.
            if ((sPlayer1Team - TheOffset > 2))
                sPlayer1Team = (1 + TheOffset);
            if (sPlayer1Team - TheOffset < 1)
                sPlayer1Team = (2 + TheOffset);

            // fnPickBestWeapon runs once each time the merit level changes to a non-zero value.
            // Saving the level in iLastSpawnMeritLevel keeps it from running again on later
            // passes.
            if ((iLastSpawnMeritLevel != iTempMeritLevel) && (iTempMeritLevel != 0))
            {
                iLastSpawnMeritLevel = iTempMeritLevel;
                fnPickBestWeapon();
            }
            // fnPickBestWeapon2 runs each time captures grow by at least 5 since the last pick.
            // For example, iLastCaptures 10 triggers it at 15 and then moves the mark to 15.
            if ((sPlayer1Captures >= (iLastCaptures + 5)))
            {
                iLastCaptures = sPlayer1Captures;
                fnPickBestWeapon2();
            }

            if (GUI.Button(barl1, string.Empty))
            {
                if (!(Event.current.button > 0))
                    sPlayer1Weapon = (sPlayer1Weapon + 1);
                else
                    sPlayer1Weapon = (sPlayer1Weapon - 1);
            }
            // Primary indices wrap within 2 + TheOffset to iTMax - 1. For example, with TheOffset
            // 0 and iTMax 10, stepping forward from 9 gives 2, and stepping back from 2 gives 9.
            if (sPlayer1Weapon - TheOffset > (iTMax - TheOffset) - 1)
                sPlayer1Weapon = (2 + TheOffset);
            if (sPlayer1Weapon - TheOffset < 2)
                sPlayer1Weapon = (iTMax - 1);

            if (GUI.Button(l3, string.Empty))
            {
                if (!(Event.current.button > 0))
                    sPlayer1SecWeapon = (sPlayer1SecWeapon + 1);
                else
                    sPlayer1SecWeapon = (sPlayer1SecWeapon - 1);
            }
            // The secondary selection wraps the same way between 2 + TheOffset and iTSecMax - 1.
            if ((sPlayer1SecWeapon - TheOffset > (iTSecMax - TheOffset) - 1))
                sPlayer1SecWeapon = (2 + TheOffset);
            if (sPlayer1SecWeapon - TheOffset < 2)
                sPlayer1SecWeapon = (iTSecMax - 1);

            // A primary weapon whose required level (relative to TheOffset) is negative counts as
            // a dev weapon. Otherwise it is locked while iTempMeritLevel is below the requirement.
            // Either case blocks accept. Both flags are recomputed from false on every pass.
            bLockedWeapon = false;
            bDevWeapon = false;
            if (((int)aWeapLevelReq[sPlayer1Weapon - TheOffset] - TheOffset <= -1))
            {
                iAllowAccept = (0 + TheOffset);
                bDevWeapon = true;
            }
            else if ((iTempMeritLevel < ((int)aWeapLevelReq[sPlayer1Weapon - TheOffset] - TheOffset)))
            {
                iAllowAccept = (0 + TheOffset);
                bLockedWeapon = true;
            }
            bLockedSecWeapon = false;
            bDevSecWeapon = false;
            // Secondary weapons are gated on captures rather than merit: with a requirement of 5,
            // the weapon stays locked until sPlayer1Captures - TheOffset reaches 5.
            if (((int)aSecLevelReq[sPlayer1SecWeapon - TheOffset] - TheOffset <= -1))
            {
                iAllowAccept = (0 + TheOffset);
                bDevSecWeapon = true;
            }
            else if ((sPlayer1Captures - (TheOffset) < ((int)aSecLevelReq[sPlayer1SecWeapon - TheOffset] - TheOffset)))
            {
                iAllowAccept = (0 + TheOffset);
                bLockedSecWeapon = true;
            }

            // The blue set is drawn for teams below 2 and the red set for team 2, and InRed
            // records which side was drawn for the lock, capture and merit art further down. The
            // weapon texture arrays swap roles between sides. Blue uses aWeapTexture1 and
            // aSecTexture1 for unlocked weapons and the *2 arrays for locked ones, and red does
            // the reverse.
            if (sPlayer1Team - TheOffset < 2)
            {
                InRed = false;
                GUI.DrawTexture(new Rect(0, 0, (windowSpawnRect.Value.xMax - windowSpawnRect.Value.xMin), (windowSpawnRect.Value.yMax - windowSpawnRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
                GUI.DrawTexture(outter, InnerBlue);
                GUI.DrawTexture(team, TeamBlue);
                GUI.DrawTexture(tilt, TiltBlue);
                if (sPlayer1Char - TheOffset == 0)
                    GUI.DrawTexture(l1, TyroneBlue);
                else if (sPlayer1Char - TheOffset == 1)
                    GUI.DrawTexture(l1, AndyBlue);
                else if (sPlayer1Char - TheOffset == 2)
                {
                    // Character 2 is drawn with a locked portrait while sPlayer1Status is at most
                    // TheOffset. That same status test later blocks accept for this character.
                    if ((sPlayer1Status <= TheOffset))
                        GUI.DrawTexture(l1, BlakumaRedLocked);
                    else
                        GUI.DrawTexture(l1, BlakumaBlue);
                }
                if ((!(bLockedWeapon)) && (!(bDevWeapon)))
                    GUI.DrawTexture(barl1, (Texture)aWeapTexture1[sPlayer1Weapon - TheOffset]);
                else
                    GUI.DrawTexture(barl1, (Texture)aWeapTexture2[sPlayer1Weapon - TheOffset]);
                GUI.skin = SanctionedSkinMSG;
                if ((!(bLockedSecWeapon)) && (!(bDevSecWeapon)))
                    GUI.DrawTexture(l3, (Texture)aSecTexture1[sPlayer1SecWeapon - TheOffset]);
                else
                    GUI.DrawTexture(l3, (Texture)aSecTexture2[sPlayer1SecWeapon - TheOffset]);
            }
            else if (sPlayer1Team - TheOffset == 2)
            {
                InRed = true;
                GUI.DrawTexture(new Rect(0, 0, (windowSpawnRect.Value.xMax - windowSpawnRect.Value.xMin), (windowSpawnRect.Value.yMax - windowSpawnRect.Value.yMin)), WindowTexture2, ScaleMode.StretchToFill, true, 0);
                GUI.DrawTexture(outter, InnerRed);
                GUI.DrawTexture(team, TeamRed);
                GUI.DrawTexture(tilt, TiltRed);
                if (sPlayer1Char - TheOffset == 0)
                    GUI.DrawTexture(l1, TyroneRed);
                else if (sPlayer1Char - TheOffset == 1)
                    GUI.DrawTexture(l1, AndyRed);
                else if (sPlayer1Char - TheOffset == 2)
                {
                    if ((sPlayer1Status <= TheOffset))
                        GUI.DrawTexture(l1, BlakumaBlueLocked);
                    else
                        GUI.DrawTexture(l1, BlakumaRed);
                }
                if ((!(bLockedWeapon)) && (!(bDevWeapon)))
                    GUI.DrawTexture(barl1, (Texture)aWeapTexture2[sPlayer1Weapon - TheOffset]);
                else
                    GUI.DrawTexture(barl1, (Texture)aWeapTexture1[sPlayer1Weapon - TheOffset]);
                GUI.skin = SanctionedSkinMSG;
                if ((!(bLockedSecWeapon)) && (!(bDevSecWeapon)))
                    GUI.DrawTexture(l3, (Texture)aSecTexture2[sPlayer1SecWeapon - TheOffset]);
                else
                    GUI.DrawTexture(l3, (Texture)aSecTexture1[sPlayer1SecWeapon - TheOffset]);
            }
            // Name, description and level all come from parallel arrays indexed by the selected
            // weapon minus TheOffset. A requirement of 5 yields "L5", and dev weapons (negative
            // requirement) get an empty level string.
            sPrimaryWeapLabel = (string)aWeapLevelDecription[sPlayer1Weapon - (TheOffset)];
            sPrimaryWeapFullName = (string)aWeapFullName[sPlayer1Weapon - (TheOffset)];
            if ((int)aWeapLevelReq[sPlayer1Weapon - (TheOffset)] - TheOffset >= 0)
                sPrimaryWeapLevel = ("L" + (((int)aWeapLevelReq[sPlayer1Weapon - (TheOffset)] - TheOffset)).ToString());
            else
                sPrimaryWeapLevel = string.Empty;
            sSecWeapLabel = (string)aSecDescription[sPlayer1SecWeapon - (TheOffset)];
            sSecWeapFullName = (string)aSecFullName[sPlayer1SecWeapon - (TheOffset)];
            sSecWeapLevel = ((int)aSecLevelReq[sPlayer1SecWeapon - (TheOffset)] - TheOffset);
            // The scope and RPG flags for the chosen secondary are copied into sPlayer1Scope and
            // sPlayer1RPG on every pass, so they always match the current selection.
            sPlayer1Scope = (int)aSecScope[sPlayer1SecWeapon - (TheOffset)];
            sPlayer1RPG = (int)aSecRPG[sPlayer1SecWeapon - (TheOffset)];
            // Lock messages replace the array descriptions. The secondary message includes the
            // required capture count, for example "capture 5 checkpoints to unlock this weapon".
            if ((bLockedSecWeapon))
                sSecWeapLabel = "capture " + sSecWeapLevel + " checkpoints to unlock this weapon";
            if ((bLockedWeapon))
                sPrimaryWeapLabel = "kill enemy players to increase your merit and unlock this weapon";
            // For character 2 with custom skins available, the listed secondary names get a
            // different display name and ammo text. When sPlayer1Status is at most TheOffset, the
            // weapon is also marked locked and shows a beta message that depends on bSFX. That
            // only changes the overlay and label; the accept gate for this case is set further
            // down.
            if ((sSecWeapFullName == "SCOPE / RPG") || (sSecWeapFullName == "RPG"))
            {
                if ((sPlayer1Char - TheOffset == 2) && (bCustomSkinsAllowed) && (!(iCustomSkins < 1)))
                {
                    sSecWeapFullName = "HADOUKEN";
                    sSecWeapFullName = sSecWeapFullName + " beta";
                    if ((bLockedSecWeapon))
                        sSecWeapLabel = "capture " + sSecWeapLevel + " checkpoints to unlock this weapon";
                    else
                        sSecWeapLabel = "capture checkpoints to increase your Hadou ammo";

                    if ((sPlayer1Status <= TheOffset))
                    {
                        bLockedSecWeapon = true;
                        if (!bSFX)
                            sSecWeapLabel = "this weapon is currently in beta testing";
                        else
                            sSecWeapLabel = "this weapon is currently in vip beta testing";
                    }
                }
            }
            else if ((sSecWeapFullName == "INCENDIARY RPG") && (sPlayer1Char - TheOffset == 2) && (bCustomSkinsAllowed) && (!(iCustomSkins < 1)))
            {
                sSecWeapFullName = "FLAME HADOUKEN";
                if ((bLockedSecWeapon))
                    sSecWeapLabel = "capture " + sSecWeapLevel + " checkpoints to unlock this weapon";
                else
                    sSecWeapLabel = "capture checkpoints to increase your Hadou ammo";

                if ((sPlayer1Status <= TheOffset))
                {
                    bLockedSecWeapon = true;
                    if (!bSFX)
                        sSecWeapLabel = "this weapon is currently in beta testing";
                    else
                        sSecWeapLabel = "this weapon is currently in vip beta testing";
                }
            }
            // Lock overlay for the primary weapon: 141 by 175 at X 498, Y 161, in the colour of
            // the side drawn above.
            Rect lockpic = new Rect(new Rect(498 + 25 - 20 - 5, 158 + 3, 141, 175));
            GUI.skin = SanctionedSkinRedText;
            if (bLockedWeapon)
            {
                if (!InRed)
                    GUI.DrawTexture(lockpic, LockBlue);
                else
                    GUI.DrawTexture(lockpic, LockRed);
            }

            Rect p1main = new Rect(new Rect((+330 - 3), (250 - 15 - 50), (153 + 250), (45 + 15)));
            // The arrow hint shows for iArrowHelp 2 or 4 (primary) until iAlreadyShowedArrowHelp
            // becomes positive. That happens once the primary index reaches 7 or more, relative to
            // TheOffset. Because the test runs before the display, the hint disappears on the same
            // pass the player reaches that weapon.
            if ((iArrowHelp == 2) || (iArrowHelp == 4))
                if (!(iAlreadyShowedArrowHelp > 0))
                    if (!(sPlayer1Weapon - TheOffset < 7))
                        iAlreadyShowedArrowHelp = 1;
            if ((iArrowHelp == 2) || (iArrowHelp == 4))
                if (!(iAlreadyShowedArrowHelp > 0))
                {
                    sPrimaryWeapLabel = "kill enemy players to unlock new weapons";
                    if (!(sPlayer1Weapon - TheOffset < 7))
                        iAlreadyShowedArrowHelp = 1;
                    // The arrow is offset left by iArrowHelpOffset. With an offset of 0 it sits at
                    // X 160, Y 205, pointing at the primary label area.
                    RectArrowTexture = new Rect(new Rect((+330 - 90 - 80 - iArrowHelpOffset), (250 - 15 + 50 + 23 + 16 - 105), 183, 91));

                    GUI.skin = Skin_Gunship_Spawn_Yellow;
                    GUI.Label(p1main, "click here to change");
                    GUI.DrawTexture(RectArrowTexture, ArrowTexture);
                }
                else
                {
                    GUI.skin = Skin_Gunship_Spawn_1;
                    GUI.Label(p1main, sPrimaryWeapFullName);
                }
            else
            {
                GUI.skin = Skin_Gunship_Spawn_1;
                GUI.Label(p1main, sPrimaryWeapFullName);
            }

            GUI.skin = Skin_Gunship_Spawn_2;
            // The level badge sits at X 503, Y 265, to the right of the primary description.
            Rect p1lvl = new Rect(new Rect(+330 - 5 - 2 + 180, (250 - 15 + 30), (153 + 5), (45 + 15)));
            GUI.Label(p1lvl, sPrimaryWeapLevel);

            // The secondary lock overlay is smaller (116 by 150) and sits lower at X 543, Y 286.
            // It is shown for both locked and dev secondaries, unlike the primary overlay, which
            // shows only when locked.
            Rect scopepic = new Rect(new Rect(498 + 25 - 20 + 40, 158 + 3 + 125, (141 - 25), (175 - 25)));
            if ((bLockedSecWeapon) || (bDevSecWeapon))
            {
                if (!InRed)
                    GUI.DrawTexture(scopepic, LockBlue);
                else
                    GUI.DrawTexture(scopepic, LockRed);
            }
            GUI.skin = SanctionedSkinRedText;
            Rect p2main = new Rect(new Rect((+330 - 5), (250 - 15), (153 - 5), (45 + 15)));
            GUI.Label(p2main, sPrimaryWeapLabel);

            RectSecWeapFullName = new Rect(new Rect((+330 - 5), (250 - 15 + 50 + 23), (153 + 250), (45 + 15)));
            // The secondary hint follows the primary hint's logic for iArrowHelp 3 or 5. It clears
            // once the secondary index reaches 3. Both hints share iAlreadyShowedArrowHelp, so
            // clearing either one hides the other.
            if ((iArrowHelp == 3) || (iArrowHelp == 5))
                if (!(iAlreadyShowedArrowHelp > 0))
                    if (!(sPlayer1SecWeapon - TheOffset < 3))
                        iAlreadyShowedArrowHelp = 1;
            if ((iArrowHelp == 3) || (iArrowHelp == 5))
                if (!(iAlreadyShowedArrowHelp > 0))
                {
                    sSecWeapLabel = "capture checkpoints to unlock new secondary weapons";
                    if (!(sPlayer1SecWeapon - TheOffset < 3))
                        iAlreadyShowedArrowHelp = 1;
                    // This arrow keeps the primary hint's X but is 105 px lower (Y 310), beside
                    // the secondary name.
                    RectArrowTexture = new Rect(new Rect((+330 - 90 - 80 - iArrowHelpOffset), (250 - 15 + 50 + 23 + 16), 183, 91));

                    GUI.skin = Skin_Gunship_Spawn_Yellow;
                    GUI.Label(RectSecWeapFullName, "click to change");
                    GUI.DrawTexture(RectArrowTexture, ArrowTexture);
                }
                else
                {
                    GUI.skin = Skin_Gunship_Spawn_1;
                    GUI.Label(RectSecWeapFullName, sSecWeapFullName);
                }
            else
            {
                GUI.skin = Skin_Gunship_Spawn_1;
                GUI.Label(RectSecWeapFullName, sSecWeapFullName);
            }

            GUI.skin = SanctionedSkinRedText;
            Rect p2sub = new Rect(new Rect((+330 - 5), (250 - 15 + 115 - 8), (153 + 50), (45 + 15)));
            GUI.Label(p2sub, sSecWeapLabel);

            // captures

            if (HudCap1_Blue)
            {
                // The capture panel is drawn only when HudCap1_Blue exists. It places a 139-wide
                // label panel at X 302 and a 77-wide count panel at X 412, both at Y 409–410, in
                // the colour of the current side.
                GUI.skin = AmmoSkin;
                CapRect1 = new Rect(312 - 5 - 5, 439 - 30, 139, 67);
                CapRect2 = new Rect(312 + 130 - 25 - 5, 439 - 29, 77, 67);
                if (!InRed)
                {
                    GUI.DrawTexture(CapRect1, HudCap1_Blue, ScaleMode.StretchToFill, true, 0);
                    GUI.DrawTexture(CapRect2, HudCap2_Blue, ScaleMode.StretchToFill, true, 0);
                }
                else
                {
                    GUI.DrawTexture(CapRect1, HudCap1_Red, ScaleMode.StretchToFill, true, 0);
                    GUI.DrawTexture(CapRect2, HudCap2_Red, ScaleMode.StretchToFill, true, 0);
                }
                CapRect3 = new Rect((CapRect1.xMin + 20), (CapRect1.yMin + 27 - 18), 100, 20);

                GUI.Label(CapRect3, "captures");

                GUI.skin = AmmoSkin2;
                CapRect4 = new Rect(CapRect2.xMin + 24, (CapRect2.yMin + 23), 35, 30);
                // The shown capture count is sPlayer1Captures minus TheOffset.
                GUI.Label(CapRect4, (sPlayer1Captures - TheOffset).ToString());

                // The loop draws one 3-px bar per step while ir is below sPlayer1CaptureCount *
                // 23, moving 5 px left each time from CapRect1.xMin + 121. For example, a count of
                // 0.5 gives a limit of 11.5 and draws 12 bars (ir 0 to 11).
                int iCapBars = 23;
                float fac = 0.001f;
                fac = sPlayer1CaptureCount;

                CapRect5 = new Rect(0, 0, 0, 0);
                for (var ir = 0; ir < fac * iCapBars; ir++)
                {
                    if (!(ir > (fac * iCapBars)))
                    {
                        CapRect5 = new Rect(CapRect1.xMin + 155 - 34 - (ir * 5), (CapRect1.yMin + 28), 3, 18);
                        if (!InRed)
                            GUI.DrawTexture(CapRect5, HudLine2, ScaleMode.StretchToFill, true, 0);
                        else
                            GUI.DrawTexture(CapRect5, HudLine, ScaleMode.StretchToFill, true, 0);
                    }
                }
            }


            // merit
            GUI.skin = AmmoSkin;
            // The merit panel uses the same bar layout as the capture panel, with its level text
            // shown as "L" plus iTempMeritLevel.
            AmmmoRect1 = new Rect(84 - 5, 424 - 15, 220, 67);
            if (InRed)
                GUI.DrawTexture(AmmmoRect1, HudAmmo2, ScaleMode.StretchToFill, true, 0);
            else
                GUI.DrawTexture(AmmmoRect1, HudAmmo, ScaleMode.StretchToFill, true, 0);
            AmmmoRect2 = new Rect((AmmmoRect1.xMin + 30), (AmmmoRect1.yMin + 9), 100, 20);

            GUI.Label(AmmmoRect2, "merit");

            GUI.skin = AmmoSkin2;
            AmmmoRect3 = new Rect(AmmmoRect1.xMin + 170 - 4, AmmmoRect1.yMin + 23, 35, 30);
            GUI.Label(AmmmoRect3, "L" + iTempMeritLevel);

            Rect aRect = new Rect(0, 0, 0, 0);

            // Merit bars start at AmmmoRect1.xMin + 155 and step 5 px left. The number drawn is
            // the count of whole numbers below iTempMerPercent * iMaxBars, so a product of 4.2
            // draws 5 bars.
            for (var si = 0; si < iTempMerPercent * iMaxBars; si++)
            {
                if (!(si > (iTempMerPercent * iMaxBars)))
                {
                    aRect = new Rect(AmmmoRect1.xMin + 155 - (si * 5), (AmmmoRect1.yMin + 28), 3, 18);
                    if (!InRed)
                        GUI.DrawTexture(aRect, HudLine2, ScaleMode.StretchToFill, true, 0);
                    else
                        GUI.DrawTexture(aRect, HudLine, ScaleMode.StretchToFill, true, 0);
                }
            }

            TempButtonCounter = 0;
            TempButtonStart = 0;
            TempButtonX = 0;
            TempButtonOffset = 0;
            TempButtonWidth = (370 - 10);
            TempButtonHeight = 80;
            TempButtonY = TempButtonStart + TempButtonOffset * TempButtonCounter;
            TempButtonLabel1 = sMSGBoxMessage;

            // The values that take effect place the accept-area button at X 484, Y 417, 200 by 54.
            // Its art comes from ButtonTexture3 on red and ButtonTexture on blue.
            TempButtonCounter = 0;
            TempButtonOffset = 0;
            TempButtonWidth = 200;
            TempButtonHeight = 54;
            TempButtonX = (480 + 4);
            TempButtonY = (430 - 13);
            // iTempTeamSpawn defaults to 1. When ServerSettingsScript is set, it is replaced by
            // that object's Team2Spawn or Team1Spawn, looked up through dynamic binding at run
            // time, so a missing member throws a RuntimeBinderException.
            iTempTeamSpawn = 1;
            GUI.skin = SanctionedSkinRedText;
            if (InRed)
            {
                TempButtonTexture = ButtonTexture3;
                if (!(ServerSettingsScript == null))
                    iTempTeamSpawn = ((dynamic)ServerSettingsScript).Team2Spawn;
            }
            else
            {
                TempButtonTexture = ButtonTexture;
                if (!(ServerSettingsScript == null))
                    iTempTeamSpawn = ((dynamic)ServerSettingsScript).Team1Spawn;
            }

            // Character 2 with low status or without bSFX always blocks accept here, whatever the
            // weapon checks decided.
            if (sPlayer1Char - TheOffset == 2)
                if ((sPlayer1Status <= TheOffset) || (!bSFX))
                    iAllowAccept = TheOffset;

            // A team spawn value of 0 replaces accept with a "please wait" button. Clicking it
            // sends "cantdeploy" and sets ShowGUI to 1.
            if ((iTempTeamSpawn != 0))
            {
                // Acceptance runs when the button is clicked, and also without any click whenever
                // iHud is not above 0. In that case it repeats on each GUI event that reaches this
                // point.
                if ((iAllowAccept - TheOffset >= 1))
                {
                    TempButtonLabel1 = "accept";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), TempButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    {
                        // fnButtonAction("acceptspawn") runs before a blocked character 2 is reset
                        // to character 0. It therefore sees the selection as it stood.
                        fnButtonAction("acceptspawn");
                        if (sPlayer1Char - TheOffset == 2)
                            if ((sPlayer1Status <= TheOffset) || (!bSFX))
                                sPlayer1Char = TheOffset;
                        // After accepting, iAccept is set to 1 + TheOffset, ShowGUI is cleared,
                        // and fnDelaySinceKeyChange(0.25f) is called. The bKeysJustChanged checks
                        // and this call appear together around key-driven actions throughout the
                        // method.
                        iAccept = (1 + TheOffset);
                        ShowGUI = 0;
                        fnDelaySinceKeyChange(0.25f);
                    }
                    if ((!(iHud > 0)))
                    {
                        fnButtonAction("acceptspawn");
                        if (sPlayer1Char - TheOffset == 2)
                            if ((sPlayer1Status <= TheOffset) || (!bSFX))
                                sPlayer1Char = TheOffset;
                        iAccept = (1 + TheOffset);
                        ShowGUI = 0;
                        fnDelaySinceKeyChange(0.25f);
                    }
                }
                else
                {
                    // When something is locked, the button offers to reset: primary to index 2 and
                    // secondary to 0 (relative to TheOffset), then both best-pick routines choose
                    // from those starting points. As with accept, this also runs automatically
                    // when iHud is not above 0.
                    TempButtonLabel1 = "select available";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), TempButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    {
                        sPlayer1Weapon = (2 + TheOffset);
                        sPlayer1SecWeapon = (0 + TheOffset);
                        fnPickBestWeapon();
                        fnPickBestWeapon2();
                        if (sPlayer1Char - TheOffset == 2)
                            if ((sPlayer1Status <= TheOffset) || (!bSFX))
                                sPlayer1Char = TheOffset;
                        fnDelaySinceKeyChange(0.25f);
                    }
                    if ((!(iHud > 0)))
                    {
                        sPlayer1Weapon = (2 + TheOffset);
                        sPlayer1SecWeapon = (0 + TheOffset);
                        fnPickBestWeapon();
                        fnPickBestWeapon2();
                        if (sPlayer1Char - TheOffset == 2)
                            if ((sPlayer1Status <= TheOffset) || (!bSFX))
                                sPlayer1Char = TheOffset;
                        fnDelaySinceKeyChange(0.25f);
                    }
                }
            }
            else
            {
                TempButtonLabel1 = "please wait";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), TempButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                {
                    fnButtonAction("cantdeploy");
                    ShowGUI = 1;
                }
            }
            // GUI.DragWindow with no rect makes the whole window a drag handle. It is called last
            // so controls drawn earlier get the mouse first.
            GUI.DragWindow();
        }
        else if ((windowID == 22) && (windowLoadingTextRect != null))
        {
            // Window 22 scrolls TheLoadingText. Each unit of mouse-wheel axis moves the view 50
            // px, with the sign flipped so rolling down scrolls down.
            GUI.skin = SanctionedSkin_LoadingText;
            GUI.DrawTexture(new Rect(0, 0, (windowLoadingTextRect.Value.xMax - windowLoadingTextRect.Value.xMin), (windowLoadingTextRect.Value.yMax - windowLoadingTextRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
            scrollPositionLoadingText.y = (scrollPositionLoadingText.y + Input.GetAxis("Mouse ScrollWheel") * 50 * -1);
            // The view is 68 px narrower and 82 px shorter than the window, at X 35, Y 40. The
            // content area is as wide as the window and 2001 px tall, and the 2000-px label fits
            // inside it.
            scrollPositionLoadingText = GUI.BeginScrollView(new Rect(60 - 25, 50 - 10 + +0, (windowLoadingTextRect.Value.xMax - windowLoadingTextRect.Value.xMin - 125) + 57, (windowLoadingTextRect.Value.yMax - windowLoadingTextRect.Value.yMin - 140) + 58), scrollPositionLoadingText, new Rect(0, 0, (windowLoadingTextRect.Value.xMax - windowLoadingTextRect.Value.xMin - 125) + 125, (1925) + 76), true, true);
            GUI.Label(new Rect(0, 0, 240, 2000), TheLoadingText);
            GUI.EndScrollView();
            GUI.DragWindow();
        }
        else if ((windowID == 23) && (windowComparisonTextRect != null))
        {
            GUI.skin = SanctionedSkinMSG;
            GUI.DrawTexture(new Rect(0, 0, (windowComparisonTextRect.Value.xMax - windowComparisonTextRect.Value.xMin), (windowComparisonTextRect.Value.yMax - windowComparisonTextRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
            // Window 23 shows ComparisonShot at 819 by 461 from X 77, Y 43, with the arrow at X
            // 457, Y 384. Its "ok" button at X 387, Y 496 sends "okcomparison".
            Rect inner = new Rect(new Rect((+124 - 47), (+73 - 30), 819, 461));
            GUI.DrawTexture(inner, ComparisonShot);
            RectArrowTexture = new Rect(new Rect((+330 - 90 - 80 + 312 - 15), (250 - 15 + 50 + 23 + 16 + (60)), 183, 91));
            GUI.DrawTexture(RectArrowTexture, ArrowTexture);
            TempButtonX = (390 - 3);
            TempButtonY = (500 - 4);
            TempButtonWidth = 200;
            TempButtonHeight = 60;
            TempButtonLabel1 = "ok";
            GUI.DrawTexture(new Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX, TempButtonY + 16, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                fnButtonAction("okcomparison");
            GUI.DragWindow();
        }
        else if (windowID == 15)
        {
            // Window 15 (server list) sets the scroll content height to 400 + 20 px per shown
            // server, so 10 servers give 600. fnBuildListData draws the rows between
            // BeginScrollView and EndScrollView so they scroll with the view.
            GUI.skin = SanctionedSkin;
            GUI.DrawTexture(new Rect(0, 0, (windowServerListRect.Value.xMax - windowServerListRect.Value.xMin), (windowServerListRect.Value.yMax - windowServerListRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
            scrollPositionList.y = (scrollPositionList.y + Input.GetAxis("Mouse ScrollWheel") * 50 * -1);
            scrollPositionList = GUI.BeginScrollView(new Rect(60, 40, (windowServerListRect.Value.xMax - windowServerListRect.Value.xMin - 125), (windowServerListRect.Value.yMax - windowServerListRect.Value.yMin - 135)), scrollPositionList, new Rect(0, 20, (windowServerListRect.Value.xMax - windowServerListRect.Value.xMin - 125), (400 + iShownServersCount * 20)), true, true);
            fnBuildListData();
            GUI.EndScrollView();
            GUI.skin = SanctionedSkin;
            TempButtonCounter = 1;
            // The buttons are placed from the window's bottom-right: "close" at width - 265,
            // "refresh list" 190 px further left, and the 140-wide filter toggle another 180 px
            // left. All sit at height - 89, which is height - 175 + 43 * 2.
            TempButtonX = (int)(windowServerListRect.Value.xMax - windowServerListRect.Value.xMin - 125 - 140);
            TempButtonStart = (int)(windowServerListRect.Value.yMax - windowServerListRect.Value.yMin - 130 - 45);
            TempButtonOffset = 43;
            TempButtonWidth = 200;
            TempButtonHeight = 54;
            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            TempButtonLabel1 = "close";
            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                fnButtonAction("closelist");
            TempButtonX = (TempButtonX - TempButtonWidth + 10);
            TempButtonLabel1 = "refresh list";
            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                StartCoroutine(fnRefreshList(false));
            TempButtonX = (TempButtonX - TempButtonWidth + 20);
            TempButtonWidth = 140;
            if ((iShowFilter <= 0))
                TempButtonLabel1 = "showing : best";
            else
                TempButtonLabel1 = "showing : all";
            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
            {
                // iShowFilter toggles between 0 ("best") and 1 ("all"). Any value above 1 also
                // wraps to 0 on the next click.
                iShowFilter = iShowFilter + 1;
                if ((iShowFilter > 1))
                    iShowFilter = 0;
            }
            GUI.DragWindow();
        }
        else if ((windowID == 1) && (windowMSGRect != null))
        {
            // Window 1 (message box) shows sMSGBoxMessage. When iLocked equals TheOffset, an "ok"
            // button is added and the window can be dragged. Any other value gives a label 35 px
            // taller in place of the button, with no drag.
            GUI.skin = SanctionedSkinMSG;
            GUI.DrawTexture(new Rect(0, 0, (windowMSGRect.Value.xMax - windowMSGRect.Value.xMin), (windowMSGRect.Value.yMax - windowMSGRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
            TempButtonCounter = 0;
            TempButtonStart = 0;
            TempButtonX = 0;
            TempButtonOffset = 0;
            TempButtonWidth = (370 - 10);
            TempButtonHeight = 80;
            TempButtonY = TempButtonStart + TempButtonOffset * TempButtonCounter;
            TempButtonLabel1 = sMSGBoxMessage;
            if ((iLocked == TheOffset))
                GUI.Label(new Rect(TempButtonX + (40 + 3), TempButtonY + (15 + 5), TempButtonWidth, TempButtonHeight), sMSGBoxMessage);
            else
                GUI.Label(new Rect(TempButtonX + (40 + 3), TempButtonY + (15 + 5), TempButtonWidth, TempButtonHeight + 35), sMSGBoxMessage);
            TempButtonCounter = 0;
            TempButtonOffset = 0;
            TempButtonWidth = 200;
            TempButtonHeight = 54;
            TempButtonLabel1 = "ok";
            TempButtonX = 125;
            TempButtonY = 90;

            if ((iLocked == TheOffset))
            {
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("okmsg");
                // Enter is read with GetKey, which stays true while held. The bKeysJustChanged
                // test with the fnDelaySinceKeyChange call guards repeats, and the shortcut is
                // ignored while chat entry is open.
                if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
                {
                    if (!(bKeysJustChanged) && (iShowChat - TheOffset <= 1))
                    {
                        fnButtonAction("okmsg");
                        fnDelaySinceKeyChange(0.25f);
                    }
                }
                GUI.DragWindow();
            }
        }
        else if (windowID == 12)
        {
            // Window 12 (login) starts a new fnLoadingAudio coroutine on every call. Until
            // bLoadingAudioPlaying is true, only a 70-px strip with a "please wait" button is
            // drawn at Y 81. Once it is true, the full background is used and rows start at 61.
            StartCoroutine(fnLoadingAudio());
            if (!(bLoadingAudioPlaying))
            {
                TempButtonCounter = 1;
                TempButtonStart = 23 + 35 + 3 - 23;
                TempButtonX = 65;
                TempButtonOffset = 43;
                TempButtonWidth = 200;
                TempButtonHeight = 54;
                GUI.DrawTexture(new Rect(0, (0 + 70), (windowLoginRect.Value.xMax - windowLoginRect.Value.xMin), 70), WindowTexture, ScaleMode.StretchToFill, true, 0);
            }
            else
            {
                TempButtonCounter = 1;
                TempButtonStart = 23 + 35 + 3;
                TempButtonX = 65;
                TempButtonOffset = 43;
                TempButtonWidth = 200;
                TempButtonHeight = 54;
                GUI.DrawTexture(new Rect(0, 0, (windowLoginRect.Value.xMax - windowLoginRect.Value.xMin), (windowLoginRect.Value.yMax - windowLoginRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
            }
            if (!(bLoadingAudioPlaying))
            {
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                TempButtonLabel1 = "please wait";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("please wait");
            }
            else if ((iLoginState == 0))
            {
                // Login state 0 builds the button column from counter 2 (Y = 61 + 43 * 2 = 147).
                // Each later row raises the counter by one.
                TempButtonCounter = TempButtonCounter + 1;
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);

                // In a dev build the login button appears only if the lower-cased name, with a
                // space on each side, occurs in the lower-cased sDevTeamFilter, and the name is
                // not empty. For example, a filter " ab cd " admits "cd" but not "c", and a name
                // at the very start of the filter needs a leading space there.
                if (bDevVersion)
                {
                    bShowLoginButton = false;
                    sDevTeamFilter = sDevTeamFilter.ToLower();
                    if ((sDevTeamFilter.Contains(" " + sPlayer1Name.ToLower() + " ")) && (sPlayer1Name != string.Empty))
                        bShowLoginButton = true;
                }
                else
                    bShowLoginButton = true;
                // iShowLoginCreateNew, relative to TheOffset, selects the form: 0 is normal login,
                // 1 is the account-creation form, and 2 or more is a waiting state. Login is
                // offered only at 0 and never on a dedicated host.
                if (bShowLoginButton && !(bDedicated) && (iShowLoginCreateNew - TheOffset == 0))
                {
                    TempButtonLabel1 = "login";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    {
                        // In the editor, the four filter-fetch coroutines are restarted and
                        // sBrokenFilter is cleared just before each login.
                        if (Application.isEditor)
                        {
                            StartCoroutine(fnGetSFXFilter());
                            StartCoroutine(fnGetInternalFilter());
                            StartCoroutine(fnGetDevTeamFilter());
                            StartCoroutine(fnGetUsernameFilter());
                            sBrokenFilter = string.Empty;
                        }
                        fnButtonAction("login");
                    }
                    if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
                    {
                        // Enter triggers login only in login state 0 with no message shown
                        // (iShowMSG equal to TheOffset) and no recent key change.
                        if (iLoginState == 0 && iShowMSG - TheOffset == 0 && !bKeysJustChanged)
                        {
                            if (Application.isEditor)
                            {
                                StartCoroutine(fnGetSFXFilter());
                                StartCoroutine(fnGetInternalFilter());
                                StartCoroutine(fnGetDevTeamFilter());
                                StartCoroutine(fnGetUsernameFilter());
                                sBrokenFilter = string.Empty;
                            }
                            fnButtonAction("login");
                            fnDelaySinceKeyChange(0.25f);
                        }
                    }
                }
                // The second row exists only on non-dedicated, non-dev builds. It offers "new
                // account" in login mode or "create account" in creation mode. Enter also submits
                // the creation form under the same conditions as login.
                if (!(bDedicated))
                {
                    TempButtonCounter = TempButtonCounter + 1;
                    TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                    if (!(bDevVersion))
                        if (iShowLoginCreateNew - TheOffset == 0)
                        {
                            TempButtonLabel1 = "new account";
                            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                                fnButtonAction("newaccount");
                        }
                        else if (iShowLoginCreateNew - TheOffset < 2)
                        {
                            TempButtonLabel1 = "create account";
                            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                                fnButtonAction("createaccount");
                            if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
                            {
                                if (iLoginState == 0 && iShowMSG - TheOffset == 0 && !bKeysJustChanged)
                                {
                                    fnButtonAction("createaccount");
                                    fnDelaySinceKeyChange(0.25f);
                                }
                            }
                        }
                }
                // The third row is at Y 233 normally and Y 190 on a dedicated host, because the
                // second row's increment is skipped there. It shows "start dedicated" or
                // "anonymous access" (both send "anonymous") in login mode, "cancel" while
                // creating, and "please wait" otherwise.
                TempButtonCounter = TempButtonCounter + 1;
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                if (!(bDevVersion))
                    if (iShowLoginCreateNew - TheOffset == 0)
                    {
                        if (bDedicated)
                            TempButtonLabel1 = "start dedicated";
                        else
                            TempButtonLabel1 = "anonymous access";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("anonymous");
                    }
                    else if (iShowLoginCreateNew - TheOffset < 2)
                    {
                        TempButtonLabel1 = "cancel";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("cancelnewaccount");
                    }
                    else
                    {
                        TempButtonCounter = TempButtonCounter + 1;
                        TempButtonLabel1 = "please wait";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("pleasewait");
                    }
            }
            else
            {
                // Any non-zero login state replaces the whole column with one "please wait" button
                // at counter 3, Y = 61 + 129 = 190.
                TempButtonCounter = TempButtonCounter + 1;
                TempButtonCounter = TempButtonCounter + 1;
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                TempButtonLabel1 = "please wait";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 11, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("pleasewait");
            }
            // Input boxes have their own layout: 270 by 70 at X 28, starting Y 25, one box every
            // 55 px. The name box is always drawn, the password box is drawn unless dedicated, and
            // a third box is drawn when not in plain login mode.
            if (bLoadingAudioPlaying)
            {
                TempButtonCounter = -1;
                TempButtonStart = (+20 + +10 - 5);
                TempButtonX = (+28);
                TempButtonOffset = (+55);
                TempButtonWidth = (+230 + 40);
                TempButtonHeight = (+70);

                TempButtonCounter = TempButtonCounter + 1;
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                GUI.DrawTexture(new Rect(TempButtonX + 0, (TempButtonOffset * 0 + TempButtonY - 2), TempButtonWidth, TempButtonHeight), LoginBox);
                if (!(bDedicated))
                    GUI.DrawTexture(new Rect(TempButtonX + 0, (TempButtonOffset * 1 + TempButtonY - 2), TempButtonWidth, TempButtonHeight), LoginBox);
                if (iShowLoginCreateNew - TheOffset != 0)
                    GUI.DrawTexture(new Rect(TempButtonX + 0, (TempButtonOffset * 2 + TempButtonY - 2), TempButtonWidth, TempButtonHeight), LoginBox);
                GUI.skin = SanctionedSkinAmmo;
                TempButtonLabel1 = "login";
                GUI.Label(new Rect(TempButtonX + 142 + 20 + 10, TempButtonY + 7, TempButtonWidth, TempButtonHeight), TempButtonLabel1);

                GUI.skin = SChatSkinLowercase;
                // The name field is editable only in login state 0, capped at 15 characters. In
                // other states the TextField is still drawn but its return value is dropped, so
                // typed changes are lost.
                if ((iLoginState == 0))
                    sPlayer1Name = GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPlayer1Name, 15);
                else
                    GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPlayer1Name, 15);
                GUI.skin = SanctionedSkin;
                if (!(bDedicated))
                {
                    TempButtonCounter = TempButtonCounter + 1;
                    TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                    // The masked label repeats "* " once per password character, so "abc" shows as
                    // "* * * ". It is drawn at the same spot as the password TextField that
                    // follows.
                    TempPWLabel = string.Empty;
                    foreach (char pwChar in sPassword)
                        TempPWLabel += "* ";
                    GUI.skin = SanctionedSkinAmmo;
                    TempButtonLabel1 = "password";
                    GUI.Label(new Rect(TempButtonX + 132 + 15, TempButtonY + 7, TempButtonWidth, TempButtonHeight), TempButtonLabel1);

                    GUI.skin = SanctionedSkinPassword;
                    GUI.Label(new Rect(TempButtonX + 20, TempButtonY + 27 + 3, TempButtonWidth - 15, TempButtonHeight - 40), TempPWLabel);
                    // The password cap is 25 characters when bSFX is set and the form is plain
                    // login. It is 15 when creating an account or without bSFX. As with the name,
                    // it is editable only in login state 0.
                    if ((bSFX))
                    {
                        if (!(iShowLoginCreateNew - TheOffset < 1))
                        {
                            if ((iLoginState == 0))
                                sPassword = GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPassword, 15);
                            else
                                GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPassword, 15);
                        }
                        else
                        {
                            if ((iLoginState == 0))
                                sPassword = GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPassword, 25);
                            else
                                GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPassword, 25);
                        }
                    }
                    else
                    {
                        if ((iLoginState == 0))
                            sPassword = GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPassword, 15);
                        else
                            GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sPassword, 15);
                    }
                    GUI.skin = SanctionedSkin;
                    // The email row appears in creation and waiting modes, but is editable only
                    // when iShowLoginCreateNew is exactly 1 above TheOffset, capped at 30
                    // characters.
                    if (!(iShowLoginCreateNew - TheOffset < 1))
                    {
                        TempButtonCounter = TempButtonCounter + 1;
                        TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                        GUI.skin = SanctionedSkinAmmo;
                        TempButtonLabel1 = "email";
                        GUI.Label(new Rect(TempButtonX + 142 + 20 + 10, TempButtonY + 7, TempButtonWidth, TempButtonHeight), TempButtonLabel1);
                        GUI.skin = SanctionedSkin;
                        if ((iShowLoginCreateNew - TheOffset == 1))
                            sEmail = GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sEmail, 30);
                        else
                            GUI.TextField(new Rect(TempButtonX + 15, TempButtonY + 27, TempButtonWidth - 15, TempButtonHeight - 40), sEmail, 30);
                        GUI.skin = SanctionedSkin;
                    }
                    // The password is lower-cased on every pass, so any capital typed becomes
                    // lower case before it is used anywhere.
                    sPassword = sPassword.ToLower();
                }
            }
            GUI.DragWindow();
        }
        else if (windowID == 10)
        {
            // Window 10 (main menu) stacks buttons from Y 33 every 45 px (33, 78, 123, ...). Its
            // button hit areas sit 14 px into the art instead of 11.
            GUI.DrawTexture(new Rect(0, 0, (windowMainRect.Value.xMax - windowMainRect.Value.xMin), (windowMainRect.Value.yMax - windowMainRect.Value.yMin)), WindowTexture, ScaleMode.StretchToFill, true, 0);
            TempButtonStart = 33;
            TempButtonOffset = (38 + 7);
            TempButtonCounter = -1;
            TempButtonX = (+28);
            TempButtonWidth = (+195 + 15 + 2);
            TempButtonHeight = (+60);
            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            // Network.peerType decides between the out-of-game menu (Disconnected) and the in-game
            // menu. A dedicated host gets disabled join and practice entries that send "nothing".
            if (Network.peerType == NetworkPeerType.Disconnected)
                if (bDedicated)
                {
                    TempButtonLabel1 = "join disabled";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                        fnButtonAction("nothing");
                }
                else
                {
                    TempButtonLabel1 = "join game";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    {
                        fnButtonAction("closelist");
                        fnButtonAction("joingame");
                    }
                }
            else
            {
                TempButtonLabel1 = "return to game";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("returntogame");
            }
            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            if (Network.peerType == NetworkPeerType.Disconnected)
                if (bDedicated)
                {
                    TempButtonLabel1 = "practice disabled";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                        fnButtonAction("nothing");
                }
                else
                {
                    TempButtonLabel1 = "practice";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                        fnButtonAction("practice");
                }
            else
            {
                // Team switching waits 60 counts of iSinceSuicide, or 600 right after a switch,
                // when bForceLongerSwitch is set. The label shows the time left, for example a
                // wait of 60 with 45 elapsed gives "switch locked: 15". Dead players cannot
                // switch.
                iSwitchTeamWait = 60;
                if ((bForceLongerSwitch))
                    iSwitchTeamWait = 60 * 10;
                if (iSinceSuicide < 0)
                    iSinceSuicide = 0;
                if ((iSinceSuicide >= iSwitchTeamWait) && (bAlive))
                {
                    TempButtonLabel1 = "switch teams";
                    // The longer-wait flag is cleared as soon as a switch becomes available again,
                    // so the 600 wait applies only to the first cooldown after each switch.
                    bForceLongerSwitch = false;
                }
                else if (!(bAlive))
                    TempButtonLabel1 = "dead can't switch";
                else if (((iSwitchTeamWait - iSinceSuicide) >= 0))
                    TempButtonLabel1 = "switch locked: " + (iSwitchTeamWait - iSinceSuicide).ToString();
                else
                    TempButtonLabel1 = "switch locked";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                // The click is acted on only if the wait and alive conditions still hold. It then
                // sets iCueSuicide, starts the longer cooldown, cycles the team 1→2→1 relative to
                // TheOffset, resets iSinceSuicide and returns to the game.
                if ((GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1)) && (iSinceSuicide >= iSwitchTeamWait) && (bAlive))
                {
                    iCueSuicide = 1;
                    bForceLongerSwitch = true;
                    sPlayer1Team = sPlayer1Team + 1;
                    if (sPlayer1Team - TheOffset > 2)
                        sPlayer1Team = 1 + TheOffset;
                    iSinceSuicide = 0;
                    fnButtonAction("returntogame");
                }
            }
            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            if (Network.peerType == NetworkPeerType.Disconnected)
            {
                if (bDedicated)
                    TempButtonLabel1 = "host dedicated";
                else
                    TempButtonLabel1 = "host server";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("hostserver");
            }
            else
            {
                TempButtonLabel1 = "disconnect";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("disconnect");
            }

            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            TempButtonLabel1 = "settings";

            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                fnButtonAction("settings");

            // "top scores" is added only when bKong is false, which shifts the later rows down by
            // one slot.
            if (!bKong)
            {
                TempButtonCounter = TempButtonCounter + 1;
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                TempButtonLabel1 = "top scores";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("topscores");
            }

            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            TempButtonLabel1 = "help & info";
            GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
            if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                fnButtonAction("help");

            TempButtonCounter = TempButtonCounter + 1;
            TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
            // With bKong set, this slot toggles mute while disconnected and exits to the menu
            // while connected. Otherwise it is a "fullscreen" button.
            if (bKong)
            {
                if (Network.peerType == NetworkPeerType.Disconnected)
                {
                    if (bMute)
                        TempButtonLabel1 = "un-mute sound";
                    else
                        TempButtonLabel1 = "mute sound";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    {
                        fnButtonAction("mutesound");
                    }
                }
                else
                {
                    TempButtonLabel1 = "exit to menu";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                        fnButtonAction("disconnect");
                }
            }
            else
            {
                TempButtonLabel1 = "fullscreen";
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                    fnButtonAction("fullscreen");
            }
            if (!bKong)
            {
                TempButtonCounter = TempButtonCounter + 1;
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                // On web-player platforms the last row is "log out" while disconnected. On other
                // platforms it is "exit" when iFullscreen equals 1 and "log out" otherwise. While
                // connected, every platform gets "exit to menu", which sends "disconnect".
                if ((Application.platform == RuntimePlatform.WindowsWebPlayer) || (Application.platform == RuntimePlatform.OSXWebPlayer))
                    if (Network.peerType == NetworkPeerType.Disconnected)
                    {
                        TempButtonLabel1 = "log out";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("logout");
                    }
                    else
                    {
                        TempButtonLabel1 = "exit to menu";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("disconnect");
                    }
                else if (Network.peerType == NetworkPeerType.Disconnected)
                    if (iFullscreen == 1)
                    {
                        TempButtonLabel1 = "exit";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("exit");
                    }
                    else
                    {
                        TempButtonLabel1 = "log out";
                        GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                        if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                            fnButtonAction("logout");
                    }
                else
                {
                    TempButtonLabel1 = "exit to menu";
                    GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY - 2, TempButtonWidth, TempButtonHeight), ButtonTexture);
                    if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 14, TempButtonWidth, (TempButtonHeight - 30)), TempButtonLabel1))
                        fnButtonAction("disconnect");
                }
            }
            GUI.DragWindow();
        }
        else if (windowID == 11)
        {
            // Window 11 (settings) has two modes. With iGetKeyState 0 it shows tabs, wheel
            // scrolling and the save button. With 1 it is waiting for a key binding, shows a
            // prompt box in place of those, and leaves the scroll position alone.
            GUI.DrawTexture(new Rect(0, 0, 500, 478), WindowTexture, ScaleMode.StretchToFill, true, 0);
            if (iGetKeyState == 0)
            {
                // Only the active tab's texture is drawn at full strength. An iTab outside 1 to 3
                // leaves the three tab textures as they were.
                if (iTab == 1)
                {
                    TempButtonTexture1 = ButtonTexture;
                    TempButtonTexture2 = ButtonFaded;
                    TempButtonTexture3 = ButtonFaded;
                }
                else if (iTab == 2)
                {
                    TempButtonTexture1 = ButtonFaded;
                    TempButtonTexture2 = ButtonTexture;
                    TempButtonTexture3 = ButtonFaded;
                }
                else if (iTab == 3)
                {
                    TempButtonTexture1 = ButtonFaded;
                    TempButtonTexture2 = ButtonFaded;
                    TempButtonTexture3 = ButtonTexture;
                }
                // The three 130-wide tabs sit side by side at X 53, 183 and 313, Y 45. Picking a
                // tab also resets the scroll position to the top.
                TempButtonX = (0 + 50 + 3);
                TempButtonY = (0 + 45);
                TempButtonWidth = 130;
                TempButtonHeight = 40;
                GUI.DrawTexture(new Rect(TempButtonX + 0, TempButtonY, TempButtonWidth, TempButtonHeight), TempButtonTexture1);
                if (GUI.Button(new Rect(TempButtonX + 0, TempButtonY + 6, TempButtonWidth, TempButtonHeight), "controls"))
                {
                    iTab = 1;
                    scrollPosition = new Vector2(0, 0);
                }
                GUI.DrawTexture(new Rect(TempButtonX + TempButtonWidth, TempButtonY, TempButtonWidth, TempButtonHeight), TempButtonTexture2);
                if (GUI.Button(new Rect(TempButtonX + TempButtonWidth, TempButtonY + 6, TempButtonWidth, TempButtonHeight), "graphics"))
                {
                    iTab = 2;
                    scrollPosition = new Vector2(0, 0);
                }
                GUI.DrawTexture(new Rect(TempButtonX + TempButtonWidth * 2, TempButtonY, TempButtonWidth, TempButtonHeight), TempButtonTexture3);
                if (GUI.Button(new Rect(TempButtonX + TempButtonWidth * 2, TempButtonY + 6, TempButtonWidth, TempButtonHeight), "gameplay"))
                {
                    iTab = 3;
                    scrollPosition = new Vector2(0, 0);
                }
                scrollPosition.y = (scrollPosition.y + Input.GetAxis("Mouse ScrollWheel") * 50 * -1);
            }
            // The tab content scrolls in a 389 by 289 view at X 57, Y 100, over a fixed content
            // height of 1229. fnShowTab draws inside it for the current iTab.
            scrollPosition = GUI.BeginScrollView(new Rect(0 + 57, (50 + 50), (384 + 5), (379 - 50 - 40)), scrollPosition, new Rect(0, 0, (384 + 5), (379 + 500 + 500 - 150 + 0)), true, true);
            fnShowTab(iTab);
            GUI.EndScrollView();
            if ((iGetKeyState == 1))
            {
                Rect TempRectObject1 = new Rect(90, (150), 300, (150 + 20));
                Rect TempRectObject2 = new Rect(90 + 28, 150, 300 - 60, (150 + 20));
                GUI.DrawTexture(TempRectObject1, WindowTexture, ScaleMode.StretchToFill, true, 0);
                // Internal key identifiers are turned into readable action names for the prompt.
                // Any unlisted identifier is shown as its raw sGetWhichKey text.
                if (sGetWhichKey == "fire1")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "primary fire");
                else if (sGetWhichKey == "zoom")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "zoom / scope");
                else if (sGetWhichKey == "rpg")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "nades / rpg");
                else if (sGetWhichKey == "keyscores")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "game scores");
                else if (sGetWhichKey == "keychat")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "global chat");
                else if (sGetWhichKey == "keyteamchat")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "team chat");
                else if (sGetWhichKey == "keyescape")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "exit menu");
                else if (sGetWhichKey == "keyfullscreen")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "fullscreen toggle");
                else if (sGetWhichKey == "keyhud")
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + "hud toggle");
                else
                    GUI.Label(TempRectObject2, "press the desired key or mouse-button to represent: " + sGetWhichKey);
            }
            else
            {
                // "save & apply" (180 by 45 at X 160, Y 393) calls fnApplyResolution and then sets
                // iShowSettings to TheOffset.
                TempButtonX = (380 - 90 - 130);
                TempButtonY = (405 - 12);
                TempButtonWidth = (150 + 30);
                TempButtonHeight = 45;
                GUI.DrawTexture(new Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), ButtonTexture2);
                if (GUI.Button(new Rect(TempButtonX, TempButtonY + 9, TempButtonWidth, TempButtonHeight), "save & apply"))
                {
                    fnApplyResolution();
                    iShowSettings = (0 + TheOffset);
                }
            }
            // The version and frame-rate label is placed from TempButtonY. After the save-button
            // layout above, that puts it at Y 418.
            GUI.Label(new Rect(45, TempButtonY + 25, (150 - 90 + 30), 20), sVersionShort + "  FPS: " + iFPS);
            GUI.DragWindow();
        }
        // This runs after whichever window was drawn. While chat entry is open, any focused
        // control other than "chatinbox" loses focus back to the chat input.
        if ((iShowChat - TheOffset >= 2) && (GUI.GetNameOfFocusedControl() != "chatinbox"))
            GUI.FocusControl("chatinbox");
    }
}
