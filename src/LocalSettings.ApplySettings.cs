/*
 * Applies the locally stored graphics and input settings to the running game. fnApplySettings
 * normalises the effect and grass levels, changes texture quality when not networked, and
 * broadcasts an "ApplySettings" message to every GameObject. fnApplyResolution briefly drops
 * effects, water and terrain quality when a fullscreen resolution differs from the screen, sets
 * counters for the delayed steps, and then starts the save coroutine. LateUpdate keeps iFullscreen
 * in step with the real screen state. fnGetKeyDown and fnKeyName turn key presses into stored key
 * names and convert between long and short forms.
 */
using UnityEngine;
using System;

public partial class LocalSettings : MonoBehaviour {

    /// <summary>
    /// Runs only on an object named "_Local_Settings_Temp". If no "_Local_Settings" object exists
    /// yet, this copy becomes the primary: it is renamed, kept across scene loads and flagged with
    /// primaryScript. Otherwise this copy deactivates itself, so only one settings object stays
    /// active. Objects with any other name are left alone.
    /// </summary>
    public void fnCheckIfTemp() {
        if(name == "_Local_Settings_Temp"){
            ro = GameObject.Find("_Local_Settings"); //if the _Local_Setting object does not exist, no settings were loaded.  Must be our first run
            if (ro == null) {
                name = "_Local_Settings";
                DontDestroyOnLoad(this);
                primaryScript = true;
            } else {
                gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// Raises dependent levels before broadcasting. Example: with iLighting = 3, iExtraEffects = 0
    /// and iGrass = 0, extra effects stay at 0 but grass becomes 1. With iLighting = 4, extra
    /// effects become 2, and that also raises grass to at least 1.
    /// </summary>
    public void fnApplySettings() {
        if (bDidUber == true) {
            iExtraEffects = 2;
        }
        if (iLighting >= 4) { //This should be Ultra or higher
            iExtraEffects = 2; //This should be turnend on in Uber and Fantastic
        }
        // This check runs after the two above, so an extra-effects level forced to 2 by bDidUber
        // or Ultra lighting also turns grass on.
        if ((iExtraEffects >= 1) && (iGrass < 1)) { //Extra effects enables grass
            iGrass = 1;
        }
        if ((iLighting >= 3) && (iGrass < 1)) { //Fantastic turns on grass
            iGrass = 1;
        }
        // Texture quality is changed here only while not in a network session.
        if (Network.peerType == NetworkPeerType.Disconnected) { //Only client side gets offically notified of network connection/disconnection
            fnApplyTextureQuality(); //Only do local texture change
        }
        // SendMessage with DontRequireReceiver skips objects that have no ApplySettings method
        // without raising an error. Each receiver reads the levels adjusted above.
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) {
            go.SendMessage("ApplySettings", SendMessageOptions.DontRequireReceiver);
        }
        // This is assigned after the broadcast, so receivers still see the previous lighting level
        // in iLightingLast and can compare it with iLighting.
        iLightingLast = iLighting;
    }

    /// <summary>
    /// Sends "UpdateTreesAndObjects" to every GameObject that FindObjectsOfType returns. Objects
    /// without a matching method are ignored.
    /// </summary>
    public void fnUpdateTreesAndObjects() {
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) {
            go.SendMessage("UpdateTreesAndObjects", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Does nothing unless the requested level differs from the applied one. Example: with temp 2
    /// and actual 1, actual becomes 2 and the quality level becomes Beautiful unless it already is.
    /// Any value other than 1, 2 or 3 updates iTextureActualQuality but leaves QualitySettings
    /// unchanged.
    /// </summary>
    public void fnApplyTextureQuality() {
        if(iTextureTempQuality != iTextureActualQuality){
            iTextureActualQuality = iTextureTempQuality;
            if (iTextureTempQuality == 1 && QualitySettings.currentLevel != QualityLevel.Good) {
                QualitySettings.currentLevel = QualityLevel.Good;
            } else if (iTextureTempQuality == 2 && QualitySettings.currentLevel != QualityLevel.Beautiful) {
                QualitySettings.currentLevel = QualityLevel.Beautiful;
            } else if (iTextureTempQuality == 3 && QualitySettings.currentLevel != QualityLevel.Fantastic) {
                QualitySettings.currentLevel = QualityLevel.Fantastic;
            }
        }
    }

    /// <summary>
    /// Called after a resolution choice. It always refreshes trees and objects, checks texture
    /// quality and starts the save coroutine. The effect, water and delay work happens only in
    /// fullscreen, and only when the chosen resolution differs from the current screen size.
    /// </summary>
    public void fnApplyResolution() {
        fnUpdateTreesAndObjects(); //Update this here so that we make sure it gets applied everywhere all the time
        bMadeResolutionChange = false;
        fnApplyTextureQuality();
        if (iFullscreen >= 1) {
            iDelayedFullScreen = 1;
            // An index of -1 means no resolution is selected. This guard keeps resolutions from
            // being indexed with -1.
            if ((iCurrentResolution != -1) && (iCurrentResolutionMax != -1)) {
                // The change is detected by comparing the live screen size with the chosen entry,
                // for example a 1280x720 screen against a 1920x1080 entry.
                if ((UnityEngine.Screen.width != resolutions[iCurrentResolution].width) || (UnityEngine.Screen.height != resolutions[iCurrentResolution].height)) {
                    bMadeResolutionChange = true;
                    bNeedToApplySettings = false;
                    // When iExtraEffects is 1, this block sets it to 0, so the check for 2 below
                    // then sees 0.
                    if (iExtraEffects == 1) { //Only adjust these settings if that hotspot is active
                        iExtraEffects = 0; //Disable Bloom and Aura while the resolution changes for errrrs
                        fnApplySettings();
                        iDelayedExtraEffects = 1; //And reactivate them after 1 sec
                    }
                    if (iExtraEffects == 2) { //Only adjust these settings if that hotspot is active
                        iExtraEffects = 0; //Disable Bloom and Aura while the resolution changes for errrrs
                        fnApplySettings();
                        iDelayedExtraEffects2 = 1; //And reactivate them after 1 sec
                    }
                    // A value above zero means a water restore is already pending. In that case
                    // the saved water and terrain levels are not overwritten with the temporary
                    // low values.
                    if (iDelayedWaterQuality <= 0) { //No water render targets hackyness
                        // The current levels are kept in the Last fields so they can be restored
                        // after the change. Water then drops to 1 and terrain to 0.
                        iWaterQualityLast = iWaterQuality;
                        iTerrainQualityLast = iTerrain;
                        iWaterQuality = 1;
                        iTerrain = 0;
                        fnApplySettings();
                        iDelayedWaterQuality = 1;
                    }
                    // These counters mark the unfullscreen, fullscreen and resolution steps as
                    // pending after the change.
                    iDelayedUnFullScreen = 1;
                    iDelayedFullScreen = 1;
                    iDelayedResolutionChange = 1;
                }
            }
        }
        if (bMadeResolutionChange == true) {
            bMadeResolutionChange = false;
        }
        // Saving runs as a coroutine on every call, whether or not the resolution changed.
        StartCoroutine(fnSaveSettings());
    }

    /// <summary>
    /// LateUpdate runs after every Update in a frame, so any iFullscreen value written earlier in
    /// the frame is replaced by the real Screen.fullScreen state.
    /// </summary>
    public void LateUpdate() {
        if (UnityEngine.Screen.fullScreen == true) {
            iFullscreen = 1;
        } else {
            iFullscreen = 0;
        }
    }

    /// <summary>
    /// Returns the Input name of the first key found pressed this frame, in the fixed order below,
    /// or "" if none was. Only one key is reported. For example, if "a" and "left shift" go down in
    /// the same frame, "a" is returned because letters are tested before modifiers.
    /// </summary>
    public String fnGetKeyDown() {
        if (Input.GetKeyDown("backspace")) {
            return "backspace";
        } else if (Input.GetKeyDown("numlock")) {
            return "numlock";
        } else if (Input.GetKeyDown("pause")) {
            return "pause";
        }
        //Mouse
        else if (Input.GetKeyDown("mouse 0")) {
            return "mouse 0";
        } else if (Input.GetKeyDown("mouse 1")) {
            return "mouse 1";
        } else if (Input.GetKeyDown("mouse 2")) {
            return "mouse 2";
        } else if (Input.GetKeyDown("mouse 3")) {
            return "mouse 3";
        }
        //Numbers pad
        else if (Input.GetKeyDown("[1]")) {
            return "[1]";
        } else if (Input.GetKeyDown("[2]")) {
            return "[2]";
        } else if (Input.GetKeyDown("[3]")) {
            return "[3]";
        } else if (Input.GetKeyDown("[4]")) {
            return "[4]";
        } else if (Input.GetKeyDown("[5]")) {
            return "[5]";
        } else if (Input.GetKeyDown("[6]")) {
            return "[6]";
        } else if (Input.GetKeyDown("[7]")) {
            return "[7]";
        } else if (Input.GetKeyDown("[8]")) {
            return "[8]";
        } else if (Input.GetKeyDown("[9]")) {
            return "[9]";
        } else if (Input.GetKeyDown("[0]")) {
            return "[0]";
        } else if (Input.GetKeyDown("[+]")) {
            return "[+]";
        } else if (Input.GetKeyDown("[-]")) {
            return "[-]";
        } else if (Input.GetKeyDown("[.]")) {
            return "[.]";
        } else if (Input.GetKeyDown("[/]")) {
            return "[/]";
        } else if (Input.GetKeyDown("[*]")) {
            return "[*]";
        }
        //Brackets
        else if (Input.GetKeyDown("[")) {
            return "[";
        } else if (Input.GetKeyDown("]")) {
            return "]";
        }
        //Stuff
        else if (Input.GetKeyDown(";")) {
            return ";";
        } else if (Input.GetKeyDown("'")) {
            return "'";
        } else if (Input.GetKeyDown(",")) {
            return ",";
        } else if (Input.GetKeyDown(".")) {
            return ".";
        } else if (Input.GetKeyDown("/")) {
            return "/";
        } else if (Input.GetKeyDown("`")) {
            return "`";
        }
        //Numbers no pad
        else if (Input.GetKeyDown("1")) {
            return "1";
        } else if (Input.GetKeyDown("2")) {
            return "2";
        } else if (Input.GetKeyDown("3")) {
            return "3";
        } else if (Input.GetKeyDown("4")) {
            return "4";
        } else if (Input.GetKeyDown("5")) {
            return "5";
        } else if (Input.GetKeyDown("6")) {
            return "6";
        } else if (Input.GetKeyDown("7")) {
            return "7";
        } else if (Input.GetKeyDown("8")) {
            return "8";
        } else if (Input.GetKeyDown("9")) {
            return "9";
        } else if (Input.GetKeyDown("0")) {
            return "0";
        } else if (Input.GetKeyDown("=")) {
            return "=";
        } else if (Input.GetKeyDown("-")) {
            return "-";
        }
        //Letters
        else if (Input.GetKeyDown("a")) {
            return "a";
        } else if (Input.GetKeyDown("b")) {
            return "b";
        } else if (Input.GetKeyDown("c")) {
            return "c";
        } else if (Input.GetKeyDown("d")) {
            return "d";
        } else if (Input.GetKeyDown("e")) {
            return "e";
        } else if (Input.GetKeyDown("f")) {
            return "f";
        } else if (Input.GetKeyDown("g")) {
            return "g";
        } else if (Input.GetKeyDown("h")) {
            return "h";
        } else if (Input.GetKeyDown("i")) {
            return "i";
        } else if (Input.GetKeyDown("j")) {
            return "j";
        } else if (Input.GetKeyDown("k")) {
            return "k";
        } else if (Input.GetKeyDown("l")) {
            return "l";
        } else if (Input.GetKeyDown("m")) {
            return "m";
        } else if (Input.GetKeyDown("n")) {
            return "n";
        } else if (Input.GetKeyDown("o")) {
            return "o";
        } else if (Input.GetKeyDown("p")) {
            return "p";
        } else if (Input.GetKeyDown("q")) {
            return "q";
        } else if (Input.GetKeyDown("r")) {
            return "r";
        } else if (Input.GetKeyDown("s")) {
            return "s";
        } else if (Input.GetKeyDown("t")) {
            return "t";
        } else if (Input.GetKeyDown("u")) {
            return "u";
        } else if (Input.GetKeyDown("v")) {
            return "v";
        } else if (Input.GetKeyDown("w")) {
            return "w";
        } else if (Input.GetKeyDown("x")) {
            return "x";
        } else if (Input.GetKeyDown("y")) {
            return "y";
        } else if (Input.GetKeyDown("z")) {
            return "z";
        }
        //Directional
        else if (Input.GetKeyDown("up")) {
            return "up";
        } else if (Input.GetKeyDown("down")) {
            return "down";
        } else if (Input.GetKeyDown("left")) {
            return "left";
        } else if (Input.GetKeyDown("right")) {
            return "right";
        }
        //Modifiers
        else if (Input.GetKeyDown("right shift")) {
            return "right shift";
        } else if (Input.GetKeyDown("left shift")) {
            return "left shift";
        } else if (Input.GetKeyDown("right ctrl")) {
            return "right ctrl";
        } else if (Input.GetKeyDown("left ctrl")) {
            return "left ctrl";
        } else if (Input.GetKeyDown("right alt")) {
            return "right alt";
        } else if (Input.GetKeyDown("left alt")) {
            return "left alt";
        } else if (Input.GetKeyDown("right cmd")) {
            return "right cmd";
        } else if (Input.GetKeyDown("left cmd")) {
            return "left cmd";
        } else if (Input.GetKeyDown("caps lock")) {
            return "caps lock";
        }
        //Other non-letter keys
        else if (Input.GetKeyDown("page up")) {
            return "page up";
        } else if (Input.GetKeyDown("page down")) {
            return "page down";
        } else if (Input.GetKeyDown("tab")) {
            return "tab";
        } else if (Input.GetKeyDown(KeyCode.KeypadEnter)) {
            return "enter";
        } else if (Input.GetKeyDown(KeyCode.Return)) {
            return "return";
        } else if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape leaves fullscreen in the web players, so the flag is cleared at once;
            // LateUpdate sets it again from UnityEngine.Screen.fullScreen.
            if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
                iFullscreen = 0;
            }
            return "escape";
        } else if (Input.GetKeyDown("space")) {
            return "space";
        } else if (Input.GetKeyDown("delete")) {
            return "delete";
        } else if (Input.GetKeyDown("insert")) {
            return "insert";
        } else if (Input.GetKeyDown("home")) {
            return "home";
        } else if (Input.GetKeyDown("end")) {
            return "end";
        }
        //Functions
        else if (Input.GetKeyDown("f1")) {
            return "f1";
        } else if (Input.GetKeyDown("f2")) {
            return "f2";
        } else if (Input.GetKeyDown("f3")) {
            return "f3";
        } else if (Input.GetKeyDown("f4")) {
            return "f4";
        } else if (Input.GetKeyDown("f5")) {
            return "f5";
        } else if (Input.GetKeyDown("f6")) {
            return "f6";
        } else if (Input.GetKeyDown("f7")) {
            return "f7";
        } else if (Input.GetKeyDown("f8")) {
            return "f8";
        } else if (Input.GetKeyDown("f9")) {
            return "f9";
        } else if (Input.GetKeyDown("f10")) {
            return "f10";
        } else if (Input.GetKeyDown("f11")) {
            return "f11";
        } else if (Input.GetKeyDown("f12")) {
            return "f12";
        } else {
            return "";
        }
    }

    /// <summary>
    /// Converts between full Input key names and short stored forms, in both directions. For
    /// example, "left shift" gives "lshift" and "lshift" gives "left shift"; "mouse 0" gives "m0".
    /// Names not in the table are returned unchanged. A null argument passes the first comparison
    /// and then throws at StartsWith.
    /// </summary>
    public String fnKeyName(String sTempKey) {
        if (sTempKey == "%60") {
            return "`";
        } else if (sTempKey.StartsWith("%")) {
            return WWW.UnEscapeURL(sTempKey);
        } else if (sTempKey == "mouse 0") {
            return "m0";
        } else if (sTempKey == "mouse 1") {
            return "m1";
        } else if (sTempKey == "mouse 2") {
            return "m2";
        } else if (sTempKey == "mouse 3") {
            return "m3";
        } else if (sTempKey == "m0") {
            return "mouse 0";
        } else if (sTempKey == "m1") {
            return "mouse 1";
        } else if (sTempKey == "m2") {
            return "mouse 2";
        } else if (sTempKey == "m3") {
            return "mouse 3";
        } else if (sTempKey == "right shift") {
            return "rshift";
        } else if (sTempKey == "left shift") {
            return "lshift";
        } else if (sTempKey == "right ctrl") {
            return "rctrl";
        } else if (sTempKey == "left ctrl") {
            return "lctrl";
        } else if (sTempKey == "right alt") {
            return "ralt";
        } else if (sTempKey == "left alt") {
            return "lalt";
        } else if (sTempKey == "right cmd") {
            return "rcmd";
        } else if (sTempKey == "left cmd") {
            return "lcmd";
        } else if (sTempKey == "caps lock") {
            return "clock";
        } else if (sTempKey == "page up") {
            return "pup";
        } else if (sTempKey == "page down") {
            return "pdown";
        } else if (sTempKey == "rshift") {
            return "right shift";
        } else if (sTempKey == "lshift") {
            return "left shift";
        } else if (sTempKey == "rctrl") {
            return "right ctrl";
        } else if (sTempKey == "lctrl") {
            return "left ctrl";
        } else if (sTempKey == "ralt") {
            return "right alt";
        } else if (sTempKey == "lalt") {
            return "left alt";
        } else if (sTempKey == "rcmd") {
            return "right cmd";
        } else if (sTempKey == "lcmd") {
            return "left cmd";
        } else if (sTempKey == "clock") {
            return "caps lock";
        } else if (sTempKey == "pup") {
            return "page up";
        } else if (sTempKey == "pdown") {
            return "page down";
        } else {
            return sTempKey;
        }
    }

    /// <summary>
    /// Replaces a stored escape key that begins with "%" with the backquote key, so KeyEscape holds
    /// a plain key name. bEscapeFailure is always cleared at the end.
    /// </summary>
    public void fnDetectEscapeFailure() {
        if (KeyEscape.StartsWith("%")) { //An error somewhere got the system to save an unescaped name (bug)
            KeyEscape = "`";
        }
        if (Input.GetKeyDown(KeyEscape)) {
        }
        bEscapeFailure = false;
    }
}
