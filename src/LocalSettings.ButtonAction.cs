/*
 * Handles settings-menu and main-menu buttons by action name. A plain action name changes the
 * matching LocalSettings field, usually stepping it forward, or backward when the current GUI
 * event comes from a mouse button other than the left, and wrapping at the ends of its range. Most
 * graphics changes end with fnApplySettings, and choosing a preset fills the individual graphics
 * fields from a fixed table before applying them once. Network, login and server-list actions set
 * shared state fields or start coroutines on this MonoBehaviour. A second pass turns an
 * underscore-prefixed name into that setting's display text, so one method both changes a value
 * and labels its button.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class LocalSettings : MonoBehaviour
{
    /// <summary>
    /// Returns null for plain action names, since only underscore-prefixed names match the lookup
    /// half. The change half is skipped entirely while bKeysJustChanged is set or the name is null,
    /// but the lookup half still runs.
    /// </summary>
    public string fnButtonAction(string sTempAction)
    {
        // Stored before the guard, so TheTempAction records the name even when bKeysJustChanged
        // blocks the change.
        TheTempAction = sTempAction;
        if (!bKeysJustChanged && sTempAction != null) {
            if (sTempAction == "quality") {
                // Each preset press raises the visibility floors to 70 and 60; lower distances are
                // lifted and higher ones kept.
                if (MaxVisibilityDistance < 80 - 10) MaxVisibilityDistance = 80 - 10;
                if (TreeMaxVisibilityDistance < 70 - 10) TreeMaxVisibilityDistance = 70 - 10;
                // Overrides the tree floor just set, putting tree distance at 50 when bKong is set
                // or the game runs in a web player.
                if (bKong || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) TreeMaxVisibilityDistance = 50;
                if (!bDontChangeQuality) {
                    // A left click, or no current GUI event at all, as when called from script,
                    // steps the preset up; any other mouse button steps it down.
                    if (Event.current != null) if (!(Event.current.button > 0)) iQuality = iQuality + 1; else iQuality = iQuality - 1; else iQuality = iQuality + 1;
                    // Wraps within 1..iQualityMax: stepping down from 1 gives 0, which becomes
                    // iQualityMax, and stepping past iQualityMax returns to 1, so stepping never
                    // lands on 0 (custom).
                    if (iQuality < 1) iQuality = iQualityMax;
                    if (iQuality > iQualityMax) iQuality = 1;
                }
                // bDontChangeQuality lasts for one call only, letting a caller re-apply the
                // current preset without stepping it.
                bDontChangeQuality = false;
                // Presets 4 and up need image effects and render textures, and presets 6 and up
                // need shadows; otherwise the choice falls back to 1. For example, picking 6 where
                // SystemInfo reports no shadow support gives the lowest preset.
                if (!(iQuality < 4)) if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures) iQuality = 1;
                if (!(iQuality < 6) && !SystemInfo.supportsShadows) iQuality = 1;
                // Runs with the new iQuality but before the table below copies preset values into
                // the individual fields.
                fnParticleQualityUpdate();
                // Preset 0 means custom, so the individual fields keep whatever the separate
                // buttons set.
                if (iQuality == 0) {
                } else if (iQuality == 1) {
                    // Each preset branch from 1 to 6 sets the same fifteen fields, so choosing a
                    // preset overwrites each of these individual graphics choices.
                    iGrass = 0;
                    iBuildings = 1;
                    iTerrain = 0;
                    iWaterQuality = 1;
                    iLighting = 1;
                    iExtraEffects = 0;
                    iSky = 0;
                    iTextureTempQuality = 1;
                    iRadar = 1;
                    iTrees = 2;
                    iObjects = 2;
                    iParticles = 0;
                    iViewDistance = 0;
                    iPhysics = 1;
                    iWeaponQuality = 0;
                } else if (iQuality == 2) {
                    iGrass = 1;
                    iBuildings = 1;
                    iTerrain = 1;
                    iWaterQuality = 2;
                    iLighting = 1;
                    iExtraEffects = 0;
                    iSky = 0;
                    iTextureTempQuality = 2;
                    iRadar = 1;
                    iTrees = 2;
                    iObjects = 2;
                    iParticles = 1;
                    iViewDistance = 1;
                    iPhysics = 1;
                    iWeaponQuality = 1;
                } else if (iQuality == 3) {
                    iGrass = 2;
                    iBuildings = 1;
                    iTerrain = 2;
                    iWaterQuality = 2;
                    iLighting = 1;
                    iExtraEffects = 0;
                    iSky = 0;
                    iTextureTempQuality = 2;
                    iRadar = 1;
                    iTrees = 2;
                    iObjects = 2;
                    iParticles = 1;
                    iViewDistance = 1;
                    iPhysics = 1;
                    iWeaponQuality = 1;
                } else if (iQuality == 4) {
                    iGrass = 3;
                    iBuildings = 1;
                    iTerrain = 2;
                    iWaterQuality = 2;
                    iLighting = 1;
                    iExtraEffects = 1;
                    iSky = 1;
                    iTextureTempQuality = 3;
                    iRadar = 1;
                    iTrees = 2;
                    iObjects = 2;
                    iParticles = 2;
                    iViewDistance = 1;
                    iPhysics = 1;
                    iWeaponQuality = 1;
                } else if (iQuality == 5) {
                    iGrass = 3;
                    iBuildings = 2;
                    iTerrain = 2;
                    iWaterQuality = 4;
                    if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) iLighting = 3; else iLighting = 3;
                    iExtraEffects = 2;
                    iSky = 1;
                    iTextureTempQuality = 3;
                    iRadar = 1;
                    iTrees = 2;
                    iObjects = 2;
                    iParticles = 2;
                    iViewDistance = 1;
                    iPhysics = 1;
                    iWeaponQuality = 2;
                } else if (iQuality == 6) {
                    // Only this top preset uses grass 4 and terrain 3. The separate grass and
                    // terrain buttons wrap at 3 and 2 and so cannot reach them.
                    iGrass = 4;
                    iBuildings = 2;
                    iTerrain = 3;
                    iWaterQuality = 4;
                    if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) iLighting = 4; else iLighting = 4;
                    iExtraEffects = 2;
                    iSky = 1;
                    iTextureTempQuality = 3;
                    iRadar = 1;
                    iTrees = 2;
                    iObjects = 2;
                    iParticles = 2;
                    iViewDistance = 1;
                    iPhysics = 1;
                    iWeaponQuality = 2;
                }
                // Applies once, after all fields of the chosen preset are set.
                fnApplySettings();
            }
            if (sTempAction == "resolution") {
                // Same click rule as the preset: left steps forward, other buttons step back, and
                // the index wraps within 0..iCurrentResolutionMax.
                if (!(Event.current.button > 0)) iCurrentResolution = iCurrentResolution + 1; else iCurrentResolution = iCurrentResolution - 1;
                if (iCurrentResolution > iCurrentResolutionMax) iCurrentResolution = 0;
                if (iCurrentResolution < 0) iCurrentResolution = iCurrentResolutionMax;
            } else if (sTempAction == "mutesound") {
                // Flips mute, then sets the global AudioListener volume to 0 or 0.9, but only when
                // one of the two intro listener objects exists.
                if (bMute) bMute = false; else bMute = true;
                if (bMute) {
                    if (IntroAudioListener1) AudioListener.volume = 0;
                    if (IntroAudioListener2) AudioListener.volume = 0;
                } else {
                    if (IntroAudioListener1) AudioListener.volume = 0.9f;
                    if (IntroAudioListener2) AudioListener.volume = 0.9f;
                }
            } else if (sTempAction == "fullscreen") {
                // Fullscreen toggling does nothing while bKong is set.
                if (!bKong) {
                    iFullscreen = iFullscreen + 1;
                    // Cleared before the temporary downgrades below, each of which calls
                    // fnApplySettings.
                    bNeedToApplySettings = false;
                    // Before the display mode switches, extra effects drop to 0 and are applied.
                    // Separate delayed flags record whether level 1 or level 2 was active.
                    if (iExtraEffects == 1) {
                        iExtraEffects = 0;
                        fnApplySettings();
                        iDelayedExtraEffects = 1;
                    }
                    if (iExtraEffects == 2) {
                        iExtraEffects = 0;
                        fnApplySettings();
                        iDelayedExtraEffects2 = 1;
                    }
                    // Water and terrain are lowered to 1 and 0 for the switch, with their previous
                    // values saved in the Last fields. The guard skips this while a lowering is
                    // already pending, so a second toggle cannot overwrite the saved values with
                    // the lowered 1 and 0.
                    if (!(iDelayedWaterQuality > 0)) {
                        iWaterQualityLast = iWaterQuality;
                        iTerrainQualityLast = iTerrain;
                        iWaterQuality = 1;
                        iTerrain = 0;
                        fnApplySettings();
                        iDelayedWaterQuality = 1;
                    }
                    // iFullscreen alternates 0 and 1, and fnApplyResolution runs only after the
                    // value is wrapped.
                    if (iFullscreen > 1) iFullscreen = 0;
                    fnApplyResolution();
                    // Going back to 0 (windowed) also sets iDelayedUnFullScreen.
                    if (iFullscreen != 1) iDelayedUnFullScreen = 1;
                }
            } else if (sTempAction == "texturequality") {
                // Any single graphics change sets iQuality to 0, so the preset label then reads
                // "custom".
                iQuality = 0;
                if (!(Event.current.button > 0)) iTextureTempQuality = iTextureTempQuality + 1; else iTextureTempQuality = iTextureTempQuality - 1;
                // Wraps within 1..3: 0 becomes 3 and 4 becomes 1.
                if (!(iTextureTempQuality > 0)) iTextureTempQuality = 3;
                if (iTextureTempQuality > 3) iTextureTempQuality = 1;
                // Also cycles Unity's built-in quality level Good, Beautiful, Fantastic, then Good
                // again on each press, whichever button is used; any other level is left
                // unchanged.
                if (QualitySettings.currentLevel == QualityLevel.Good) QualitySettings.currentLevel = QualityLevel.Beautiful; else if (QualitySettings.currentLevel == QualityLevel.Beautiful) QualitySettings.currentLevel = QualityLevel.Fantastic; else if (QualitySettings.currentLevel == QualityLevel.Fantastic) QualitySettings.currentLevel = QualityLevel.Good;
            } else if (sTempAction == "grass") {
                iQuality = 0;
                if (!(Event.current.button > 0)) iGrass = iGrass + 1; else iGrass = iGrass - 1;
                // Grass wraps within 0..3.
                if (iGrass < 0) iGrass = 3;
                if (iGrass > 3) iGrass = 0;
                fnApplySettings();
            } else if (sTempAction == "buildings") {
                iQuality = 0;
                if (!(Event.current.button > 0)) iBuildings = iBuildings + 1; else iBuildings = iBuildings - 1;
                // Buildings wraps within 1..2, so each press alternates between them.
                if (iBuildings < 1) iBuildings = 2;
                if (iBuildings > 2) iBuildings = 1;
                fnApplySettings();
            } else if (sTempAction == "water") {
                iQuality = 0;
                if (!(Event.current.button > 0)) iWaterQuality = iWaterQuality + 1; else iWaterQuality = iWaterQuality - 1;
                // Water wraps within 1..5; 5 is labelled "experimental", and no preset uses it.
                if (!(iWaterQuality > 0)) iWaterQuality = 5;
                if (iWaterQuality > 5) iWaterQuality = 1;
                fnApplySettings();
            } else if (sTempAction == "lighting") {
                iQuality = 0;
                if (!(Event.current.button > 0)) iLighting = iLighting + 1; else iLighting = iLighting - 1;
                // Going down from 1 gives 0, which wraps to 4.
                if (!(iLighting > 0)) iLighting = 4;
                // Lighting 2 is never kept; stepping up from 1 lands on 3, and down from 3 on 1.
                if (iLighting == 2) if (!(Event.current.button > 0)) iLighting = 3; else iLighting = 1;
                if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
                    if (iLighting > 4) iLighting = 1;
                } else if (iLighting > 4) iLighting = 1;
                // Level 4 requires shadow support; without it the level drops to 1 before
                // applying.
                if (!(iLighting < 4)) {
                    if (!SystemInfo.supportsShadows) iLighting = 1;
                    fnApplySettings();
                } else fnApplySettings();
            } else if (sTempAction == "extraeffects") {
                iQuality = 0;
                // Extra effects wraps within 0..2.
                if (!(Event.current.button > 0)) iExtraEffects = iExtraEffects + 1; else iExtraEffects = iExtraEffects - 1;
                if (iExtraEffects < 0) iExtraEffects = 2;
                if (iExtraEffects > 2) iExtraEffects = 0;
                fnApplySettings();
            } else if (sTempAction == "crosshair") {
                // This toggle and the HUD, radar, sky, camera-motion and tips toggles ignore the
                // mouse button and simply alternate 0 and 1.
                iCrosshair = iCrosshair + 1;
                if (iCrosshair > 1) iCrosshair = 0;
            } else if (sTempAction == "hud") {
                iHud = iHud + 1;
                if (iHud > 1) iHud = 0;
            } else if (sTempAction == "radar") {
                iQuality = 0;
                iRadar = iRadar + 1;
                if (iRadar > 1) iRadar = 0;
                fnApplySettings();
            } else if (sTempAction == "sky") {
                iQuality = 0;
                iSky = iSky + 1;
                if (iSky > 1) iSky = 0;
                // Switching sky to high raises view distance to at least 1.
                if (iSky == 1 && iViewDistance < 1) iViewDistance = 1;
                fnApplySettings();
            } else if (sTempAction == "cameramotion") {
                iCameraMotion = iCameraMotion + 1;
                if (iCameraMotion > 1) iCameraMotion = 0;
            } else if (sTempAction == "physics") {
                iQuality = 0;
                iPhysics = iPhysics + 1;
                if (iPhysics > 1) iPhysics = 0;
                iPhysics = 1;
            } else if (sTempAction == "terrain") {
                iQuality = 0;
                // Terrain wraps within 0..2.
                if (!(Event.current.button > 0)) iTerrain = iTerrain + 1; else iTerrain = iTerrain - 1;
                if (iTerrain < 0) iTerrain = 2;
                if (iTerrain > 2) iTerrain = 0;
                fnApplySettings();
            } else if (sTempAction == "tips") {
                iTips = iTips + 1;
                if (iTips > 1) iTips = 0;
            } else if (sTempAction == "lastcallmusic") {
                iLastCallMusic = iLastCallMusic + 1;
                if (iLastCallMusic > 1) iLastCallMusic = 0;
                // Each music source that exists is set to 0 or 0.5 to match the new setting.
                if (MusicAudioSource1) if (!(iLastCallMusic > 0)) MusicAudioSource1.volume = 0; else MusicAudioSource1.volume = 0.5f;
                if (MusicAudioSource2) if (!(iLastCallMusic > 0)) MusicAudioSource2.volume = 0; else MusicAudioSource2.volume = 0.5f;
            } else if (sTempAction == "customskins") {
                iCustomSkins = iCustomSkins + 1;
                if (iCustomSkins > 1) iCustomSkins = 0;
            } else if (sTempAction == "showcountry") {
                iShowCountry = iShowCountry + 1;
                if (iShowCountry > 1) iShowCountry = 0;
            } else if (sTempAction == "particles") {
                // Particles cycle 0, 1, 2 and back to 0 without applying.
                iQuality = 0;
                iParticles = iParticles + 1;
                if (iParticles > 2) iParticles = 0;
            } else if (sTempAction == "viewdistance") {
                iViewDistance = iViewDistance + 1;
                if (iViewDistance > 1) iViewDistance = 0;
                fnApplySettings();
            } else if (sTempAction == "weaponquality") {
                // Weapon quality wraps within 0..iWeaponQualityMax in both directions.
                if (!(Event.current.button > 0)) iWeaponQuality = iWeaponQuality + 1; else iWeaponQuality = iWeaponQuality - 1;
                if (iWeaponQuality < 0) iWeaponQuality = iWeaponQualityMax;
                if (iWeaponQuality > iWeaponQualityMax) iWeaponQuality = 0;
            } else if (sTempAction == "mousesensitivity") {
                if (!(Event.current.button > 0)) iMouseSensitivity = iMouseSensitivity + 1; else iMouseSensitivity = iMouseSensitivity - 1;
                if (iMouseSensitivity < 0) iMouseSensitivity = 15;
                if (iMouseSensitivity > 15) iMouseSensitivity = 1;
            } else if (sTempAction == "invertmouse") {
                iMouseInvert = iMouseInvert + 1;
                if (iMouseInvert > 1) iMouseInvert = 0;
            } else if (sTempAction == "serverport") {
                // Cycles the port through 25000, 27015, 80 and 1626, then back to 25000; any other
                // stored port is left unchanged.
                if (serverPort == 25000) serverPort = 27015; else if (serverPort == 27015) serverPort = 80; else if (serverPort == 80) serverPort = 1626; else if (serverPort == 1626) serverPort = 25000;
            } else if (sTempAction == "bypassnat") {
                // Cycles 0, 1, 2, which the lookup labels off, on and auto.
                iForceNat = iForceNat + 1;
                if (iForceNat > 2) iForceNat = 0;
            } else if (sTempAction == "okcomparison") iShowComparisonText = TheOffset; else if (sTempAction == "maxplayers") {
                // Steps through 4, 6, 8, 10, 12, 16 and 32, then back to 4. Values above 32 go to
                // 4, and any other value, such as 2 or 5, restarts at 10.
                if (iMaxPlayers > 32) iMaxPlayers = 4; else if (iMaxPlayers == 4) iMaxPlayers = 6; else if (iMaxPlayers == 6) iMaxPlayers = 8; else if (iMaxPlayers == 8) iMaxPlayers = 10; else if (iMaxPlayers == 10) iMaxPlayers = 12; else if (iMaxPlayers == 12) iMaxPlayers = 16; else if (iMaxPlayers == 16) iMaxPlayers = 32; else if (iMaxPlayers == 32) iMaxPlayers = 4; else iMaxPlayers = 10;
                // Exceeding iMaxPlayersMax, or iMaxPlayersAllowed less TheOffset, sends the choice
                // back to 4.
                if (iMaxPlayers > iMaxPlayersMax) iMaxPlayers = 4;
                if (iMaxPlayers > iMaxPlayersAllowed - TheOffset) iMaxPlayers = 4;
                // For example, with iHostMaxPlayerRestriction at 8, stepping from 12 gives 16,
                // which is cut to 8. Restrictions below 4 are ignored.
                if (iMaxPlayers > iHostMaxPlayerRestriction && !(iHostMaxPlayerRestriction < 4)) iMaxPlayers = iHostMaxPlayerRestriction;
            } else if (sTempAction == "sendrate") {
                // Wraps within 0..20, and 0 is labelled "auto".
                if (!(Event.current.button > 0)) iForceSendrate = iForceSendrate + 1; else iForceSendrate = iForceSendrate - 1;
                if (iForceSendrate < 0) iForceSendrate = 20;
                if (iForceSendrate > 20) iForceSendrate = 0;
            } else if (sTempAction == "unrated") {
                iUnrated = iUnrated + 1;
                // Wraps within 0..iUnratedPathType, then applies.
                if (iUnrated > iUnratedPathType) iUnrated = 0;
                fnApplySettings();
            } else if (sTempAction == "distructo-trees") {
                // Trees and objects each wrap within 0..2 in both directions.
                if (!(Event.current.button > 0)) iTrees = iTrees + 1; else iTrees = iTrees - 1;
                if (iTrees < 0) iTrees = 2;
                if (iTrees > 2) iTrees = 0;
            } else if (sTempAction == "distructo-objects") {
                if (!(Event.current.button > 0)) iObjects = iObjects + 1; else iObjects = iObjects - 1;
                if (iObjects < 0) iObjects = 2;
                if (iObjects > 2) iObjects = 0;
            } else if (sTempAction == "usearrows") {
                UseArrowKeys = UseArrowKeys + 1;
                if (UseArrowKeys > 1) UseArrowKeys = 0;
                // Turning the option on writes the arrow key names into the four arrow fields;
                // turning it off leaves those fields as they were.
                if (UseArrowKeys == 1) {
                    ArrowUp = "up";
                    ArrowDown = "down";
                    ArrowLeft = "left";
                    ArrowRight = "right";
                }
                fnApplySettings();
            } else if (sTempAction == "forward") {
                // Each rebinding button starts fnDelayediGetKeyState and stores its own action
                // name in sGetWhichKey. The fifteen cases differ only in that name.
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "back") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "left") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "right") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "fire1") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "zoom") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "rpg") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "reload") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "action") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "keyscores") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "keychat") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "keyteamchat") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "keyescape") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "keyfullscreen") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "keyhud") {
                StartCoroutine(fnDelayediGetKeyState());
                sGetWhichKey = sTempAction;
            } else if (sTempAction == "settings") {
                iShowSettings = iShowSettings + 1;
                // Toggles between TheOffset and TheOffset + 1.
                if (iShowSettings - TheOffset > 1) iShowSettings = 0 + TheOffset;
            } else if (sTempAction == "help") {
                // With bKong set, help only shows a message box. Web players open the page through
                // a browser-side NewBrowserWindow call, and other builds through
                // Application.OpenURL.
                if (bKong) fnMessageBox("Need help or more info? Want to send us SPAM? Need the latest PC or MAC build? Visit: game-studio.example");
                else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) Application.ExternalCall("NewBrowserWindow", "http://" + sDomain + "/forward/help/", "Info", "toolbar=yes,location=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,width=825,height=600");
                else Application.OpenURL("http://" + sDomain + "/forward/help/");
            }
            else if (sTempAction == "achievements") {
                // Achievements, forum and top scores use the same routing as help, except that
                // they do nothing while bKong is set.
                if (!bKong) if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) Application.ExternalCall("NewBrowserWindow", "http://" + sDomain + "/forward/achievements/", "Info", "toolbar=yes,location=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,width=825,height=600"); else Application.OpenURL("http://" + sDomain + "/forward/achievements/");
            } else if (sTempAction == "forum") {
                if (!bKong) if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) Application.ExternalCall("NewBrowserWindow", "http://" + sDomain + "/forward/forum/", "Info", "toolbar=yes,location=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,width=825,height=600"); else Application.OpenURL("http://" + sDomain + "/forward/forum/");
            } else if (sTempAction == "topscores") {
                if (!bKong) if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) Application.ExternalCall("NewBrowserWindow", "http://" + sDomain + "/forward/topscores/", "Info", "toolbar=yes,location=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,width=825,height=600"); else Application.OpenURL("http://" + sDomain + "/forward/topscores/");
            } else if (sTempAction == "logout") fnLogOut(); else if (sTempAction == "hostserver") {
                // A stored maximum of 2 is raised to 4 before hosting.
                if (iMaxPlayers == 2) iMaxPlayers = 4;
                // Hosting is refused for names beginning with "player", which the anonymous login
                // assigns, and when iHostMaxPlayerRestriction is 1. Each refusal only shows a
                // message.
                if (sPlayer1Name.StartsWith("player")) if (bKong) fnMessageBox("You cannot host game servers if you are logged in anonymously. Create a Kongregate account and try again."); else fnMessageBox("You cannot host game servers if you are logged in anonymously."); else if (iHostMaxPlayerRestriction == 1) fnMessageBox("Your computers network performance is below the minimum requirements needed to host a reliable game server. Try joining someone elses game instead."); else {
                    // Frame-rate gate: web players are refused when InitialFPS is below 20 and
                    // iFPS below 30; other platforms are refused when InitialFPS is below 24 and
                    // iFPS below 30. Both rates must be low to refuse.
                    if (InitialFPS < 20 && iFPS < 30 && (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)) fnMessageBox("Your computers graphical performance is below the minimum requirements needed to host a reliable game server. Try joining someone elses game instead.");
                    else if (InitialFPS < 24 && iFPS < 30 && !(Application.platform == RuntimePlatform.WindowsWebPlayer) && !(Application.platform == RuntimePlatform.OSXWebPlayer)) fnMessageBox("Your computers graphical performance is below the minimum requirements needed to host a reliable game server. Try joining someone elses game instead.");
                    else {
                        // The server is queued here, not started: iHostType becomes 2 and
                        // iCueStartServer becomes TheOffset + 1.
                        iHostType = 2;
                        iCueStartServer = 1 + TheOffset;
                    }
                }
                // bDedicated queues the server whatever the checks above decided, after any
                // message they showed.
                if (bDedicated) {
                    iHostType = 2;
                    iCueStartServer = 1 + TheOffset;
                }
            } else if (sTempAction == "practice") {
                // Practice starts a server at once with host type 1 instead of queueing one.
                iHostType = 1;
                fnStartServer();
            } else if (sTempAction == "disconnect") {
                // ChangeShowGUI is set to 0 before the disconnect coroutine starts.
                ChangeShowGUI = 0;
                StartCoroutine(fnDisconnect());
            } else if (sTempAction == "returntogame") {
                ChangeShowGUI = 0;
                // Also clears iGetKeyState.
                iGetKeyState = 0;
            } else if (sTempAction == "exit") Application.Quit();
            else if (sTempAction == "login") StartCoroutine(fnLogin());
            else if (sTempAction == "anonymous") {
                // A dedicated instance keeps its current name. Otherwise the name becomes
                // "player", which the hosting check then refuses.
                if (!bDedicated) sPlayer1Name = "player";
                StartCoroutine(fnLogin());
            } else if (sTempAction == "okmsg")
            {
                iShowMSG = 0 + TheOffset;
                // Clears windowMSGRect as well as resetting iShowMSG to its zero state.
                windowMSGRect = null;
            }
            else if (sTempAction == "newaccount") iShowLoginCreateNew = 1 + TheOffset;
            else if (sTempAction == "createaccount")
            {
                // Account creation starts only while the new-account state is 1 above TheOffset.
                if (iShowLoginCreateNew - TheOffset == 1) StartCoroutine(fnCreateNew());
            }
            else if (sTempAction == "cancelnewaccount") iShowLoginCreateNew = 0 + TheOffset;
            else if (sTempAction == "joingame") {
                // Toggles the list state relative to TheOffset; only the opening press refreshes.
                iShowServerList = iShowServerList + 1;
                if (iShowServerList - TheOffset > 1) iShowServerList = 0 + TheOffset; else {
                    StartCoroutine(fnGetIP());
                    ListToFront = false;
                    // Clears the master server's cached host list before requesting a fresh one
                    // for gameName. The request time uses real time, so Time.timeScale does not
                    // affect it.
                    MasterServer.ClearHostList();
                    // The local list copy is cleared only when iNewServerListData is at least 1.
                    if (!(iNewServerListData < 1)) fnClearNewHostListArray();
                    MasterServer.RequestHostList(gameName);
                    lastHostListRequest = Time.realtimeSinceStartup;
                    StartCoroutine(fnRefreshList(false));
                    StartCoroutine(fnTimedRefreshList());
                }
            } else if (sTempAction == "refreshlist") StartCoroutine(fnRefreshList(true));
            else if (sTempAction == "closelist") iShowServerList = 0 + TheOffset;
        }
        // The lookup half runs on every call, including when the change half was skipped. Names
        // without a matching underscore case leave the result null.
        string sGetSetting = null;
        if (sTempAction == "_resolution") {
            // A value of -1 in either index means no resolution is known, so the label is
            // "unknown".
            if (iCurrentResolution == -1 || iCurrentResolutionMax == -1) sGetSetting = "unknown";
            else {
                Resolution[] ra1 = resolutions;

                // Builds the width-x-height text from resolutions[iCurrentResolution], with Boo
                // runtime helpers doing the index normalisation and string concatenation. For
                // example, 1280 and 720 give "1280x720".
                string tempString = RuntimeServices.op_Addition(ra1[RuntimeServices.NormalizeArrayIndex((Array)ra1, iCurrentResolution)].width.ToString(), "x");
                Resolution[] ra2 = resolutions;

                sGetSetting = RuntimeServices.op_Addition(tempString, ra2[RuntimeServices.NormalizeArrayIndex((Array)ra2, iCurrentResolution)].height.ToString());
            }
        }
        else if (sTempAction == "_quality")
        {
            // Preset labels run from 0 "custom" to 6 "uber"; any other value leaves the result
            // null.
            if (iQuality == 0) sGetSetting = "custom";
            else if (iQuality == 1) sGetSetting = "lowest";
            else if (iQuality == 2) sGetSetting = "low";
            else if (iQuality == 3) sGetSetting = "medium";
            else if (iQuality == 4) sGetSetting = "high";
            else if (iQuality == 5) sGetSetting = "very high";
            else if (iQuality == 6) sGetSetting = "uber";
        }
        else if (sTempAction == "_fullscreen")
        {
            // Any iFullscreen of 1 or more reads "yes".
            if (!(iFullscreen < 1)) sGetSetting = "yes";
            else sGetSetting = "no";
        }
        else if (sTempAction == "_texturequality")
        {
            if (iTextureTempQuality == 1) sGetSetting = "low";
            else if (iTextureTempQuality == 2) sGetSetting = "medium";
            else if (iTextureTempQuality == 3) sGetSetting = "high";
        }

        else if (sTempAction == "_grass")
        {
            // Grass 4 ("uber") comes only from the top preset.
            if (iGrass == 0) sGetSetting = "off";
            else if (iGrass == 1) sGetSetting = "low";
            else if (iGrass == 2) sGetSetting = "medium";
            else if (iGrass == 3) sGetSetting = "high";
            else if (iGrass == 4) sGetSetting = "uber";
        }
        else if (sTempAction == "_buildings")
        {
            if (iBuildings == 0) sGetSetting = "off";
            else if (iBuildings == 1) sGetSetting = "low";
            else if (iBuildings == 2) sGetSetting = "high";
        }
        else if (sTempAction == "_water")
        {
            if (iWaterQuality == 1) sGetSetting = "low";
            else if (iWaterQuality == 2) sGetSetting = "medium";
            else if (iWaterQuality == 3) sGetSetting = "high";
            else if (iWaterQuality == 4) sGetSetting = "very high";
            else if (iWaterQuality == 5) sGetSetting = "experimental";
        }
        else if (sTempAction == "_lighting")
        {
            if (iLighting == 1) sGetSetting = "low";
            else if (iLighting == 2) sGetSetting = "medium";
            else if (iLighting == 3) sGetSetting = "high";
            else if (iLighting == 4) sGetSetting = "uber";
        }
        else if (sTempAction == "_extraeffects")
        {
            if (iExtraEffects == 0) sGetSetting = "off";
            else if (iExtraEffects == 1) sGetSetting = "medium";
            else if (iExtraEffects == 2) sGetSetting = "high";
        }
        else if (sTempAction == "_crosshair")
        {
            if (iCrosshair == 0) sGetSetting = "off";
            else if (iCrosshair == 1) sGetSetting = "on";
        }
        else if (sTempAction == "_hud")
        {
            if (iHud == 0) sGetSetting = "off";
            else if (iHud == 1) sGetSetting = "on";
        }
        else if (sTempAction == "_radar")
        {
            if (iRadar == 0) sGetSetting = "off";
            else if (iRadar == 1) sGetSetting = "on";
        }
        else if (sTempAction == "_tips")
        {
            // This lookup and the three like it below also clamp the stored value into 0..1 before
            // labelling, so reading a label can change the field.
            if (iTips < 0) iTips = 0;
            if (iTips > 1) iTips = 1;
            if (!(iTips > 0)) sGetSetting = "off";
            else if (!(iTips < 1)) sGetSetting = "on";
        }
        else if (sTempAction == "_mutesound")
        {
            // The label describes sound, so muted reads "off".
            if (bMute) sGetSetting = "off";
            else sGetSetting = "on";
        }
        else if (sTempAction == "_lastcallmusic")
        {
            if (iLastCallMusic < 0) iLastCallMusic = 0;
            if (iLastCallMusic > 1) iLastCallMusic = 1;
            if (!(iLastCallMusic > 0)) sGetSetting = "off";
            else if (!(iLastCallMusic < 1)) sGetSetting = "on";
        }
        else if (sTempAction == "_customskins")
        {
            if (iCustomSkins < 0) iCustomSkins = 0;
            if (iCustomSkins > 1) iCustomSkins = 1;
            if (!(iCustomSkins > 0)) sGetSetting = "off";
            else if (!(iCustomSkins < 1)) sGetSetting = "on";
        }
        else if (sTempAction == "_showcountry")
        {
            if (iShowCountry < 0) iShowCountry = 0;
            if (iShowCountry > 1) iShowCountry = 1;
            if (!(iShowCountry > 0)) sGetSetting = "off";
            else if (!(iShowCountry < 1)) sGetSetting = "on";
        }
        else if (sTempAction == "_sky")
        {
            if (iSky == 0) sGetSetting = "low";
            else if (iSky == 1) sGetSetting = "high";
        }
        else if (sTempAction == "_cameramotion")
        {
            if (iCameraMotion == 0) sGetSetting = "off";
            else if (iCameraMotion == 1) sGetSetting = "on";
        }
        else if (sTempAction == "_physics")
        {
            if (iPhysics == 0) sGetSetting = "low";
            else if (iPhysics == 1) sGetSetting = "high";
        }
        else if (sTempAction == "_terrain")
        {
            // Terrain 3 ("uber") comes only from the top preset.
            if (iTerrain == 0) sGetSetting = "lowest";
            else if (iTerrain == 1) sGetSetting = "low";
            else if (iTerrain == 2) sGetSetting = "medium";
            else if (iTerrain == 2) sGetSetting = "high";
            else if (iTerrain == 3) sGetSetting = "uber";
        }
        else if (sTempAction == "_particles")
        {
            if (iParticles == 0) sGetSetting = "none";
            else if (iParticles == 1) sGetSetting = "some";
            else if (iParticles == 2) sGetSetting = "lots";
        }
        else if (sTempAction == "_viewdistance")
        {
            if (iViewDistance == 0) sGetSetting = "low";
            else if (iViewDistance == 1) sGetSetting = "high";
        }
        else if (sTempAction == "_weaponquality")
        {
            if (iWeaponQuality == 0) sGetSetting = "low";
            else if (iWeaponQuality == 1) sGetSetting = "medium";
            else if (iWeaponQuality == 2) sGetSetting = "high";
        }
        else if (sTempAction == "_mousesensitivity") sGetSetting = iMouseSensitivity.ToString();
        else if (sTempAction == "_invertmouse")
        {
            if (iMouseInvert == 0) sGetSetting = "no";
            else if (iMouseInvert == 1) sGetSetting = "yes";
        }
        else if (sTempAction == "_serverport") sGetSetting = serverPort.ToString();
        else if (sTempAction == "_bypassnat")
        {
            if (iForceNat == 0) sGetSetting = "off";
            else if (iForceNat == 1) sGetSetting = "on";
            else if (iForceNat == 2) sGetSetting = "auto";
        }
        else if (sTempAction == "_maxplayers") sGetSetting = iMaxPlayers.ToString();
        else if (sTempAction == "_sendrate") {
            // Zero or below reads "auto"; otherwise the number itself is shown.
            if (!(iForceSendrate > 0)) sGetSetting = "auto";
            else sGetSetting = iForceSendrate.ToString();
        }
        else if (sTempAction == "_unrated")
        {
            // Values 1 and 2 share the "maximum" label.
            if (iUnrated == 0) sGetSetting = "off";
            else if (iUnrated == 1) sGetSetting = "maximum";
            else if (iUnrated == 2) sGetSetting = "maximum";
        }
        else if (sTempAction == "_distructo-trees")
        {
            if (iTrees == 0) sGetSetting = "off";
            else if (iTrees == 1) sGetSetting = "some";
            else if (iTrees == 2) sGetSetting = "lots";
        }
        else if (sTempAction == "_distructo-objects")
        {
            if (iObjects == 0) sGetSetting = "off";
            else if (iObjects == 1) sGetSetting = "some";
            else if (iObjects == 2) sGetSetting = "lots";
        }
        else if (sTempAction == "_usearrows")
        {
            if (UseArrowKeys == 0) sGetSetting = "no";
            else if (UseArrowKeys == 1) sGetSetting = "yes";
        }
        else if (sTempAction == "_forward") sGetSetting = KeyForward;
        else if (sTempAction == "_back") sGetSetting = KeyBack;
        else if (sTempAction == "_left") sGetSetting = KeyLeft;
        else if (sTempAction == "_right") sGetSetting = KeyRight;
        else if (sTempAction == "_fire1") sGetSetting = KeyFire1;
        else if (sTempAction == "_zoom") sGetSetting = KeyZoom;
        else if (sTempAction == "_rpg") sGetSetting = KeyRPG;
        else if (sTempAction == "_reload") sGetSetting = KeyReload;
        else if (sTempAction == "_action") sGetSetting = KeyAction;
        else if (sTempAction == "_keyscores") sGetSetting = KeyScores;
        else if (sTempAction == "_keychat") sGetSetting = KeyChat;
        else if (sTempAction == "_keyteamchat") sGetSetting = KeyTeamChat;
        else if (sTempAction == "_keyescape") sGetSetting = KeyEscape;
        else if (sTempAction == "_keyfullscreen") sGetSetting = KeyFullscreen;
        else if (sTempAction == "_keyhud") sGetSetting = KeyHud;
        // Null when the action has no lookup case or the stored value matches none of its labels.
        return sGetSetting;
    }
}
