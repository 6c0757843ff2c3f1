/*
 * Handles this partial class's account and progress chores: picking a graphics quality from
 * measured FPS, converting achievement flags to and from an underscore-separated line ending in
 * "zzz", checking a pipe-separated settings line against a checksum, anonymous login, and boosting
 * stats for listed names. Counters here are stored with TheOffset added, so a flag is "set" when
 * value minus TheOffset equals 1, and resets write TheOffset itself. The long-running jobs are
 * coroutine wrappers that must be driven by StartCoroutine. fnLoadAchievements and
 * fnSaveAchievements must keep the same ten-flag order.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public partial class LocalSettings : MonoBehaviour
{
    /// <summary>
    /// Tiers are checked from the top down, so the first match wins; each branch sets iQuality and
    /// then applies it through fnButtonAction("quality"). Example: iFPS 35 with shadows, image
    /// effects and render textures gives 4; the same FPS without shadow support falls through to
    /// the iFPS &gt;= 24 branch and gives 3.
    /// </summary>
    public void fnAutoDetectQuality(){
        if (iFPS <= 5 || bDedicated == true){ // must be a potato or a server
            iQuality = 1;
            fnButtonAction("quality");
        }else if (iFPS >= 39 && SystemInfo.supportsShadows == true
        && SystemInfo.supportsImageEffects == true
        && SystemInfo.supportsRenderTextures == true){
            iQuality = 5;
            fnButtonAction("quality");
        }else if (iFPS >= 30 && SystemInfo.supportsShadows == true
        && SystemInfo.supportsImageEffects == true
        && SystemInfo.supportsRenderTextures == true){
            iQuality = 4;
            fnButtonAction("quality");
        }else if (iFPS >= 24){
            iQuality = 3;
            fnButtonAction("quality");
        }else if (iFPS >= 18){
            iQuality = 2;
            fnButtonAction("quality");
        }else {
            iQuality = 1;
            fnButtonAction("quality");
        }
    }

    /// <summary>
    /// Writes TheOffset into every achievement counter, which is the stored form of zero for the
    /// checks in fnSaveAchievements.
    /// </summary>
    public void fnResetAchieveVars(){
        iACGametimeCounter = TheOffset;
        iACPrimal = TheOffset ;
        iACMasterAssistant = TheOffset ;
        iACSecondsCount = TheOffset ;
        iACSpareBullet = TheOffset ;
        iACChromeLove = TheOffset ;
        iACUnderdog = TheOffset ;
        iACHotEnough = TheOffset ;
        iACProfessional = TheOffset ;
        iACBerserker = TheOffset ;
        iACNoLife = TheOffset ;
    }

    /// <summary>
    /// In the editor an empty line is replaced by ten zero flags plus the terminator, so testing
    /// works without a server value.
    /// </summary>
    public void fnLoadAchievements(){
        if(Application.isEditor && TheAchievements == ""){
            TheAchievements = "0_0_0_0_0_0_0_0_0_0_zzz";
        }
        // Both the "_" separator and the "zzz" terminator must be present; anything else leaves
        // every flag untouched.
        if (TheAchievements != "nil" && TheAchievements != "null" && TheAchievements != null
        && TheAchievements.Contains("_") && TheAchievements.Contains("zzz")){
            aAchi = TheAchievements.Split('_');
            string[] aAchiItems = (string[])aAchi;
            // iTotAchieveCount ends up as the plain token count, since the loop adds one for every
            // element whatever its value.
            iTotAchieveCount = 0 ;
            foreach(var iZc1 in aAchiItems){
                if(iZc1 == "1" && bAlteredMeritBasedOnAchievements == false){
                }
                iTotAchieveCount = iTotAchieveCount + 1;
            }
            bAlteredMeritBasedOnAchievements = true;
            if(Application.isEditor){UnityEngine.Debug.Log("server achievements, total: "+iTotAchieveCount+" : "+TheAchievements);}
            // Ten flags plus the trailing "zzz" token make eleven, so a full line from
            // fnSaveAchievements passes. Items 0 to 9 map to the flags in the same order the save
            // writes them; a shorter line changes nothing.
            if(iTotAchieveCount >= 11){ // <- remember, one too many! see string in fnSaveAchievements.
                if(aAchiItems[0] == "1"){iACPrimal = 1+TheOffset;   } else {iACPrimal = 0+TheOffset;}
                if(aAchiItems[1] == "1"){iACMasterAssistant = 1+TheOffset;   } else {iACMasterAssistant = 0+TheOffset;}
                if(aAchiItems[2] == "1"){iACSecondsCount = 1+TheOffset;   } else {iACSecondsCount = 0+TheOffset;}
                if(aAchiItems[3] == "1"){iACSpareBullet = 1+TheOffset;   } else {iACSpareBullet = 0+TheOffset;}
                if(aAchiItems[4] == "1"){iACChromeLove = 1+TheOffset;   } else {iACChromeLove = 0+TheOffset;}
                if(aAchiItems[5] == "1"){iACUnderdog = 1+TheOffset;   } else {iACUnderdog = 0+TheOffset;}
                if(aAchiItems[6] == "1"){iACHotEnough = 1+TheOffset;   } else {iACHotEnough = 0+TheOffset;}
                if(aAchiItems[7] == "1"){iACProfessional = 1+TheOffset;   } else {iACProfessional = 0+TheOffset;}
                if(aAchiItems[8] == "1"){iACBerserker = 1+TheOffset;   } else {iACBerserker = 0+TheOffset;}
                if(aAchiItems[9] == "1"){iACNoLife = 1+TheOffset;   } else {iACNoLife = 0+TheOffset;}
            }
        }
    }
    /// <summary>
    /// Runs only while no build is in progress and the name is not an anonymous "player" name from
    /// fnAnonLogin. Example: with only iACPrimal and iACNoLife set, the line is
    /// "1_0_0_0_0_0_0_0_0_1_zzz".
    /// </summary>
    public void fnSaveAchievements(){
        if(iSaveAchievementsState == 0 && sPlayer1Name.StartsWith("player") == false ){ // acheive save only works with set game vars
            iSaveAchievementsState = 1 ;
            sTempAchieveLine = "";
            if(iACPrimal-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACMasterAssistant-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACSecondsCount-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACSpareBullet-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACChromeLove-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACUnderdog-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACHotEnough-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACProfessional-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACBerserker-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            if(iACNoLife-TheOffset == 1){ sTempAchieveLine += "1" + "_"; }else{ sTempAchieveLine += "0" + "_"; }
            sTempAchieveLine += "zzz" ;
            if(Application.isEditor){UnityEngine.Debug.Log("fnSaveAchievements: sTempAchieveLine: "+sTempAchieveLine);}
            iSaveAchievementsState = 0;
        }
     }

    /// <summary>
    /// These wrappers each return the enumerator of a helper object built around this instance;
    /// they do nothing until passed to StartCoroutine.
    /// </summary>
    public IEnumerator fnLoadingText() { return new LoadingTextCoroutine(this).GetEnumerator(); }

    public IEnumerator fnAutoSaveSettings() { return new AutoSaveSettingsCoroutine(this).GetEnumerator(); }

    public IEnumerator fnSaveSettings() { return new SaveSettingsCoroutine(this).GetEnumerator(); }

    public IEnumerator fnCheckVersion() { return new CheckVersionCoroutine(this).GetEnumerator(); }


	public IEnumerator fnGetIP() { return new GetIPCoroutine(this).GetEnumerator(); }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so each of the seven digits is 0 to 8,
    /// followed by a period, for example "3071825.". The result is also kept in sRandom.
    /// </summary>
    public string fnRandom(){
        sRandom = Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+".";
        return sRandom;
    }

    /// <summary>
    /// bSettingsOK starts false and becomes true only if the line has at least 54 pipe-separated
    /// items and item 53 contains "_zzz".
    /// </summary>
    public void fnSettingsOK(){
        bSettingsOK =false;
        if (TheSettings != "nil" && TheSettings != "null" && TheSettings != null && TheSettings.Contains("|") && TheSettings.Contains("zzz")){
            aSet = TheSettings.Split('|');
            string[] aSetItems = (string[])aSet;
            iTotCount = 0 ;
            foreach(var iZc1 in aSetItems){
                iTotCount = iTotCount + 1;
            }
            if(iTotCount >= 54 && aSetItems[53].Contains("_zzz") == true){ bSettingsOK = true;}
            // Both checksum values are cleared first, so a short line logs zeros rather than stale
            // values from an earlier call.
            sPlayer1CRC = 0;
            sPlayer1CRC2 = 0;
            // With 65 or more items, item 64 must equal password length times (name length plus
            // ten numeric fields, each shifted by TheShortOffset minus TheOffset). Example: a
            // 4-character password, a 6-character name and fields whose shifts all cancel to 0
            // give 4 × 6 = 24. A non-numeric field makes int.Parse throw FormatException.
            if(iTotCount >= 65 && bSettingsOK == true){
                sPlayer1CRC = int.Parse(aSetItems[64]);
                sPlayer1CRC2 = (
                ( sPassword.Length * ( sPlayer1Name.Length + ( int.Parse(aSetItems[46]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[47]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[48]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[49]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[54]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[59]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[60]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[61]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[62]) + TheShortOffset - TheOffset ) + ( int.Parse(aSetItems[63]) + TheShortOffset - TheOffset ) ) )
                );
                if (sPlayer1CRC == sPlayer1CRC2){ bSettingsOK = true;
                } else { bSettingsOK = false;}
            }
        }
        if (Application.isEditor || bDevVersion){UnityEngine.Debug.Log("fnSettingsOK bSettingsOK: "+bSettingsOK+" sPlayer1CRC: "+sPlayer1CRC+" sPlayer1CRC2: "+sPlayer1CRC2);}
    }

    /// <summary>
    /// Sets up a session with nothing saved: a two-player limit, a fresh IP lookup and a random
    /// name.
    /// </summary>
    public void fnAnonLogin(){ // all settings which = zero
        bShowJoinGameMenu = true;
        // On the Kong path the guest state is read by reflection; Convert.ToBoolean turns a
        // missing member (null) into false.
        if(bKong == true){ if( Application.isEditor || bKongDebugMessages){
                if(Convert.ToBoolean(fnKongValue("isGuest"))){ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: isGuest = TRUE"); }else{ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: isGuest = FALSE"); }
                if(KongLoginDebug){ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: KongLoginDebug = TRUE"); }else{ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: KongLoginDebug = FALSE"); } 
        }}
        iMaxPlayers = 2;
        bAnonJustLoggedIn = true;
        // iGetIPState is reset before the coroutine starts so the lookup begins from its first
        // state.
        iGetIPState = 0;
        StartCoroutine(fnGetIP());
        bLoggedIn = true ;
        iLoginState = 0;
        // Four digits, each 0 to 8, after "player"; that prefix is what makes fnSaveAchievements
        // skip saving for this session.
        sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
        ServerName = sPlayer1Name+"`s Uber n00b Game" ;
        if(bKong == true){ fnMessageBox("You have been granted anonymous access. Please log into your Kongregate account if you wish for your game progress to be saved."); }else{ fnMessageBox("You have chosen to login anonymously. As a result, your settings and game progress will NOT be saved."); }
        // Quality is picked automatically because an anonymous session has no saved quality
        // setting.
        fnAutoDetectQuality();
    }


    public IEnumerator fnGetUnknownTeamFilter() { return new GetUnknownTeamFilterCoroutine(this).GetEnumerator(); }

    /// <summary>
    /// Puts a "|" after every character and stores the result in PlayerPrefs, for example "abc"
    /// becomes "a|b|c|".
    /// </summary>
    public void fnStoreAlteredPlayerName(){
        sCTempPlayerName = "";
        foreach (var zI in sPlayer1Name){
            sCTempPlayerName += zI + "|";
        }
        PlayerPrefs.SetString( "sanctionedname" , sCTempPlayerName );
        if( Application.isEditor){UnityEngine.Debug.Log("fnStoreAlteredPlayerName sCTempPlayerName: "+sCTempPlayerName);}
    }

    /// <summary>
    /// Reverses fnStoreAlteredPlayerName by splitting on "|" and joining the pieces, so "a|b|c|"
    /// becomes "abc"; a name without "|" is left as is.
    /// </summary>
    public void fnReStoreAlteredPlayerName(){
        if(sPlayer1Name.Contains("|")){
            aRes = sPlayer1Name.Split('|');
            sCTempPlayerName = "";
            foreach (var zI in (string[])aRes){
                sCTempPlayerName += zI;
            }
            sPlayer1Name = sCTempPlayerName;
            if( Application.isEditor){UnityEngine.Debug.Log("fnReStoreAlteredPlayerName sPlayer1Name: "+sPlayer1Name);}
        }
    }

    /// <summary>
    /// The allowed maximum is stored with TheOffset added, while iMaxPlayers holds the plain value
    /// 10.
    /// </summary>
    public void fnDevMaxSettings(){
        iMaxPlayersAllowed = 10+TheOffset;
        iMaxPlayers = iMaxPlayersAllowed-TheOffset;
    }

    /// <summary>
    /// Every stat boost below only raises a value to a floor and never lowers a higher one.
    /// </summary>
    public void fnDevVars(){ // dev only, sets super vars for those who mess up settings or for me to test chat
        if (Application.isEditor == true){sPlayer1Debug = 431+TheOffset;}
        // Outside the editor, Kong sessions skip all name-based boosts.
        if (bKong == false || (bKong == true && Application.isEditor == true)){
        if(sPlayer1Name.ToLower() == "devalpha" || sPlayer1Name.ToLower() == "devbravo" || sPlayer1Name.ToLower() == "test" || sPlayer1Name.ToLower() == "warez" || sPlayer1Name.ToLower() == "sanctionedtest" || sPlayer1Name.ToLower() == "devbravodebug" || sPlayer1Name.ToLower() == "devbravomoney" || sPlayer1Name.ToLower() == "007" || sPlayer1Name.ToLower() == "sanctioned"){
                if(bSFX){bCustomSkinsAllowed = true;}
                sPlayer1Debug = 431+TheOffset;
                if(sPlayer1Captures < 99+TheOffset){sPlayer1Captures = 99+TheOffset;}
                if(sPlayer1Merit < 997+TheOffset){sPlayer1Merit = 997+TheOffset;}
                if(sPlayer1RPGBullets-TheOffset < 99){sPlayer1RPGBullets = 99+TheOffset;}
                iShowCountry = 0;
                bShowFPS = true ;
            }
        if(sPlayer1Name.ToLower() == "devcharlie"){
                if(bSFX){bCustomSkinsAllowed = true;}
                if(sPlayer1Captures < 99+TheOffset){sPlayer1Captures = 99+TheOffset;}
                if(sPlayer1Merit < 997+TheOffset){sPlayer1Merit = 997+TheOffset;}
                if(sPlayer1RPGBullets-TheOffset < 50){sPlayer1RPGBullets = 50+TheOffset;}
            }
            // This third group gets lower floors than the first: 50 captures, 500 merit and 30 RPG
            // bullets.
            if(sPlayer1Name.ToLower() == "laptop" ||  sPlayer1Name.ToLower() == "devcharlie67" || sPlayer1Name.ToLower() == "devcharlie69" || sPlayer1Name.ToLower() == "sanctioneddelta"){
                if(bSFX){bCustomSkinsAllowed = true;}
                if(sPlayer1Captures < 50+TheOffset){sPlayer1Captures = 50+TheOffset;}
                if(sPlayer1Merit < 500+TheOffset){sPlayer1Merit = 500+TheOffset;}
                if(sPlayer1RPGBullets-TheOffset < 30){sPlayer1RPGBullets = 30+TheOffset;}
            }
            // The filter is lowercased so matching ignores case; a name must appear padded by
            // spaces, or followed by "[" for an entry carrying a rank tag.
            sDevTeamFilter = sDevTeamFilter.ToLower() ;
            if(sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+" ")
            || sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+"[")
            ){
                if(sPlayer1Name != ""){
                    if(sBrokenFilter != ""){ fnMessageBox("STAFF MESSAGE: please inform a SYSOP that the following game filter(s) are broken:"+sBrokenFilter);}
                    if(bSFX){bCustomSkinsAllowed = true;}
                    // 11 + TheOffset is the default status; the named lists and then the bracket
                    // tags below may replace it, and the tags are checked last so they win.
                    sPlayer1Status = 10+TheOffset;
                    sPlayer1Status = 11+TheOffset;
                    if(bKong == false){
                        if(sPlayer1Name.ToLower() == "staffecho1"
                        || sPlayer1Name.ToLower() == "staffecho2"
                        || sPlayer1Name.ToLower() == "staffecho3"
                        || sPlayer1Name.ToLower() == "staffecho4"){sPlayer1Status = 12+TheOffset;}
                        if(sPlayer1Name.ToLower() == "stafffoxtrot"){sPlayer1Status = 14+TheOffset;}
                        if(sPlayer1Name.ToLower() == "devalpha" || sPlayer1Name.ToLower() == "staffgolf1" || sPlayer1Name.ToLower() == "staffgolf2" || sPlayer1Name.ToLower() == "staffgolf3" || sPlayer1Name.ToLower() == "staffgolf4"){sPlayer1Status = 15+TheOffset;}
                        // Tags [0], [1], [2] and [3] map to statuses 10, 11, 12 and 14, each plus
                        // TheOffset.
                        if(sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+"[0] ")){sPlayer1Status = 10+TheOffset;}
                        if(sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+"[1] ")){sPlayer1Status = 11+TheOffset;}
                        if(sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+"[2] ")){sPlayer1Status = 12+TheOffset;}
                        if(sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+"[3] ")){sPlayer1Status = 14+TheOffset;}
                    } // KOng handles the team part
                    if(sPlayer1Merit < 997+TheOffset){sPlayer1Merit = 997+TheOffset;}
                    if(sPlayer1Captures < 99+TheOffset){sPlayer1Captures = 99+TheOffset;}
                    if(sPlayer1RPGBullets-TheOffset < 99){sPlayer1RPGBullets = 99+TheOffset;}
                }
            }
        }
    }


    /// <summary>
    /// Reads a member of KongSettingsScript by name through reflection, trying a public property
    /// first and then a public field, and returns null if neither exists.
    /// </summary>
    private object fnKongValue(string sMember){
        var tKong = KongSettingsScript.GetType();
        var pKong = tKong.GetProperty(sMember);
        if (pKong != null){ return pKong.GetValue(KongSettingsScript, null); }
        var fKong = tKong.GetField(sMember);
        return fKong != null ? fKong.GetValue(KongSettingsScript) : null;
    }
}
