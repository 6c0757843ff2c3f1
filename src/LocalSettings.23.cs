using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public partial class LocalSettings : MonoBehaviour
{
    public void fnAutoDetectQuality(){
        LocalSettings LS = this;
        if (iFPS <= 5 || bDedicated == true){ // must be a potato or a server
            iQuality = 1;
            LS.fnButtonAction("quality");
        }else if (iFPS >= 39 && SystemInfo.supportsShadows == true
        && SystemInfo.supportsImageEffects == true
        && SystemInfo.supportsRenderTextures == true){
            iQuality = 5;
            LS.fnButtonAction("quality");
        }else if (iFPS >= 30 && SystemInfo.supportsShadows == true
        && SystemInfo.supportsImageEffects == true
        && SystemInfo.supportsRenderTextures == true){
            iQuality = 4;
            LS.fnButtonAction("quality");
        }else if (iFPS >= 24){
            iQuality = 3;
            LS.fnButtonAction("quality");
        }else if (iFPS >= 18){
            iQuality = 2;
            LS.fnButtonAction("quality");
        }else {
            iQuality = 1;
            LS.fnButtonAction("quality");
        }
    }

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

    public void fnLoadAchievements(){
        if(Application.isEditor && TheAchievements == ""){
            TheAchievements = "0_0_0_0_0_0_0_0_0_0_zzz";
        }
        if (TheAchievements != "nil" && TheAchievements != "null" && TheAchievements != null
        && TheAchievements.Contains("_") && TheAchievements.Contains("zzz")){
            aAchi = TheAchievements.Split('_');
            string[] aAchiItems = (string[])aAchi;
            iTotAchieveCount = 0 ;
            foreach(var iZc1 in aAchiItems){
                if(iZc1 == "1" && bAlteredMeritBasedOnAchievements == false){
                }
                iTotAchieveCount = iTotAchieveCount + 1;
            }
            bAlteredMeritBasedOnAchievements = true;
            if(Application.isEditor){UnityEngine.Debug.Log("server achievements, total: "+iTotAchieveCount+" : "+TheAchievements);}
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

    public IEnumerator fnLoadingText(){
        for (var iI = 0;iI < 5;iI++){
            LocalSettings.instance.bRoomLoading = true;
            LocalSettings.instance.iRoomLoadingTracker=0;
            LocalSettings.instance.iRoomLoadingTrackerDone=0;
            LocalSettings.instance.RoomLoadTextMaster();
            yield return new WaitForSeconds(5);
            if(LocalSettings.instance.RoomLoadLoadingObject != null && LocalSettings.instance.RoomLoadNoMap != null && Network.peerType == NetworkPeerType.Disconnected){
                LocalSettings.instance.RoomLoadLoadingObject.guiText.enabled = false;
                LocalSettings.instance.RoomLoadLoadingText.guiText.enabled = false;
                LocalSettings.instance.RoomLoadNoMap.guiText.enabled = false;
                LocalSettings.instance.RoomLoadNoMapText.guiText.enabled = false;
                iI = 5;
            }
        }
        yield return null;
    }

    public IEnumerator fnAutoSaveSettings(){
        UnityEngine.Debug.Log("fnAutoSaveSettings: iACSecondsCount-TheOffset == : "+(iACSecondsCount-TheOffset));
        do{
            yield return new WaitForSeconds(10);
            if(LSSkins.instance.bGiveItems == false){
                yield return StartCoroutine(fnSaveSettings());
            }
        }while(iLoginState != 0 );
    }

    public IEnumerator fnSaveSettings(){
        string query;
        UnityWebRequest form;
        if(LS.instance.bKong == false){
            if(Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Client){ // should work for anyone joining svrs now
            do{
                yield return new WaitForSeconds(2.14f);
            }while(LettersInQuestionBox.instance.iMessageState != 0);
            LettersInQuestionBox.instance.iMessageState = 5;
            iLoginState = 1;
            fnLoginSettings();
                if(Application.isEditor == false){fnShowActivityStatus(90);}
            query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
            "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)
            + "&TheSettings="+fnEncrypt()+"";
            if(fnRandom().Contains(".")){
                if(Application.isEditor == false){fnShowActivityStatus(91);}
                form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/svrstng.php/"+fnRandom()+WWW.EscapeURL(query+"&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"")) ;
                if(Application.isEditor == false){fnShowActivityStatus(92);}
                yield return form.SendWebRequest(); // save settings after login
                    if(Application.isEditor == false){fnShowActivityStatus(93);}
                    if (form.isDone == false) {
                        UnityEngine.Debug.LogWarning("LS: fnSaveSettings/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                        iLoginState = 2; // toggle to a finished state to let the rest of the game run
                        yield break;
                    }
                if(form.error == "" || form.error == null){
                    LS.instance.fnCheckLoginDetails(form.downloadHandler.text);
                }else if(form.error == "Request timeout" || form.error == "Cannot connect to destination host" || form.error == "Unable to complete SSL connection"){
                    if(form.error == "Unable to complete SSL connection"){
                        LS.instance.fnMessageBox("Server connection issue: fnCheckLoginDetails, error: "+form.error+")");
                        UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckLoginDetails, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                    } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckLoginDetails, error: "+form.error+")"); }
                iLoginState = 2;
                } else {
                print("fnLoginSettings: "+form.error);
                iLoginState = 2;
                }
                if(Application.isEditor == false){fnShowActivityStatus(94);}
            } else // failed just grab last save settings
            if(Application.isEditor == false){fnShowActivityStatus(97);}
            query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
            "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)
            + "&TheSettings="+fnEncrypt()+"";
            if(fnRandom().Contains(".")){
                if(Application.isEditor == false){fnShowActivityStatus(98);}
                form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/svrstng.php/"+fnRandom()+WWW.EscapeURL(query+"&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"")) ;
                if(Application.isEditor == false){fnShowActivityStatus(99);}
                yield return form.SendWebRequest(); // save settings after login
                    if(Application.isEditor == false){fnShowActivityStatus(100);}
                    if (form.isDone == false) {
                        UnityEngine.Debug.LogWarning("LS: fnSaveSettings/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                        iLoginState = 2; // toggle to a finished state to let the rest of the game run
                        yield break;
                    }
                if(form.error == "" || form.error == null){
                    LS.instance.fnCheckLoginDetails(form.downloadHandler.text);
                }else if(form.error == "Request timeout" || form.error == "Cannot connect to destination host" || form.error == "Unable to complete SSL connection"){
                    if(form.error == "Unable to complete SSL connection"){
                        LS.instance.fnMessageBox("Server connection issue: fnCheckLoginDetails, error: "+form.error+")");
                        UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckLoginDetails, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                    } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckLoginDetails, error: "+form.error+")"); }
                iLoginState = 2;
                } else {
                print("fnLoginSettings: "+form.error);
                iLoginState = 2;
                }
                if(Application.isEditor == false){fnShowActivityStatus(101);}
            }
            }
        }else{ // kong saving online
            if(iLoginState != 0){
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings, Kong: iLoginState not 0, abort, return.");}
                yield break;
            }
            if(Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Client){
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings, Kong: Network.peerType ok");}
                yield return new WaitForSeconds(5);
                do{
                    if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings, Kong: After wait 5 second loop = "+iLoginState);}
                    yield return new WaitForSeconds(2.14f);
                }while(LettersInQuestionBox.instance.iMessageState != 0);
                LettersInQuestionBox.instance.iMessageState = 5;
                iLoginState = 1;
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: before fnLoginSettings");}
                fnLoginSettings();
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: query string");}
                query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
                "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)
                + "&TheSettings="+fnEncrypt()+"";
                if(fnRandom().Contains(".")){
                    form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/svrstng.php/"+fnRandom()+WWW.EscapeURL(query+"&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"")) ;
                    if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: mid web form");}
                    yield return form.SendWebRequest(); // save settings after login
                        if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: mid web form 2");}
                        if(form.isDone == false){
                            iLoginState = 2; // toggle to a finished state to let the rest of the game run
                            UnityEngine.Debug.LogWarning("LS: fnSaveSettings/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                            yield break;
                        }
                    if(form.error == "" || form.error == null){
                        if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: before fnCheckLoginDetails");}
                        LS.instance.fnCheckLoginDetails(form.downloadHandler.text);
                        if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: after fnCheckLoginDetails");}
                    }else if (form.error == "Request timeout" || form.error == "Cannot connect to destination host" || form.error == "Unable to complete SSL connection"){
                        if(form.error == "Unable to complete SSL connection"){
                            LS.instance.fnMessageBox("Server connection issue: fnCheckLoginDetails, error: "+form.error+")");
                            UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckLoginDetails, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                        } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckLoginDetails, error: "+form.error+")"); }
                        if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: Cannot connect to destination host");}
                        iLoginState = 2; // toggle to a finished state to let the rest of the game run if login fail - No Connect
                    }else{
                        if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: fnLoginSettings: form.error");}
                        if(form.error == "Server is already running"){
                            UnityEngine.Debug.LogWarning("LS: fnSaveSettings/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish, sever is already running.");
                        } else { 
                            UnityEngine.Debug.LogWarning("LS: fnSaveSettings/fnLoginSettings for "+sPlayer1Name.ToLower()+" is "+form.error);
                        }
                        iLoginState = 2; // toggle to a finished state to let the rest of the game run if login fail - in again
                    }
                } else {
                    if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: fnLoginSettings: alt form.error");}
                    iLoginState = 2; // toggle to a finished state to let the rest of the game run if login fail - alt .isDone..
                }
            } else {
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: fnLoginSettings: Network.peerType ERROR");}
                iLoginState = 2; // toggle to a finished state to let the rest of the game run
            }
        }
        if( Application.isEditor || bDevVersion){UnityEngine.Debug.Log("fnSaveSettings: bSavedSettings = "+LS.instance.bSavedSettings);}
    }

    public IEnumerator fnCheckVersion(){
        string query;
        if(LS.instance.bKong == false){
            query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
            "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)
            + "&TheSettings="+fnEncrypt()+"";
            if(fnRandom().Contains(".")){
                UnityWebRequest form106 = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/svrstng.php/"+fnRandom()+WWW.EscapeURL(query+""));
                yield return form106.SendWebRequest();
                    if (form106.isDone == false)
                        {
                            LS.instance.fnMessageBox("Server connection issue - Version check NOT done.");
                            UnityEngine.Debug.LogWarning("LS: fnCheckVersion/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                            iLoginState = 2; // toggle to a finished state to let the rest of the game run
                            yield break;
                        }
                    if(form106.error == "" || form106.error == null){
                        LS.instance.fnCheckLoginDetails(form106.downloadHandler.text);
                    }else if(form106.error == "Request timeout" || form106.error == "Cannot connect to destination host" || form106.error == "Unable to complete SSL connection"){
                    if(form106.error == "Unable to complete SSL connection"){
                        LS.instance.fnMessageBox("Server connection issue: fnCheckVersion, error: "+form106.error+")");
                        UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckVersion, error: "+form106.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                    } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckVersion, error: "+form106.error+")"); }
                    iLoginState = 2;
                    } else {
                        if(form106.error != "Server is already running"){
                        UnityEngine.Debug.LogWarning("LS: fnCheckVersion/fnLoginSettings for "+sPlayer1Name.ToLower()+" is "+form106.error);
                        iLoginState = 2;
                        } else {
                            UnityEngine.Debug.LogWarning("LS: fnCheckVersion/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish, sever is already running.");
                            iLoginState = 2; // toggle to a finished state to let the rest of the game run
                        }
                    }
            }
        }
        if(LS.instance.TheScript.iVersionFail != 0){
        if( Application.isEditor || bDevVersion){UnityEngine.Debug.Log("fnCheckVersion: iVersionFail = "+LS.instance.TheScript.iVersionFail);}
        }
    }


	public IEnumerator fnGetIP() {
		iGetIPState = 1;
		string url = "http://api.ipify.org";
		UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
		yield return new WaitForSeconds(.3f);
		LS.instance.sIpAddress = www.downloadHandler.text;
            if (www.isDone == false)
               {
                   UnityEngine.Debug.LogWarning("LS: fnGetIP: ipify.org has failed to finish within 15 seconds, aborting.");
                    iGetIPState = 2;
                   yield break;
               }
            if(www.error == "" || www.error == null){
              // it worked.
            } else  if(www.error == "Request timeout" || www.error == "Cannot connect to destination host" || www.error == "Unable to complete SSL connection"){
            if(www.error == "Unable to complete SSL connection"){
                LS.instance.fnMessageBox("Server connection issue: fnGetIP, error: "+www.error+")");
                UnityEngine.Debug.LogWarning("LS: Server connection issue: fnGetIP, error: "+www.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
            } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnGetIP, error: "+www.error+")"); }
            }
        iGetIPState = 2;
	}

    public string fnRandom(){
        sRandom = Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+".";
        return sRandom;
    }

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
            sPlayer1CRC = 0;
            sPlayer1CRC2 = 0;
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

    public void fnAnonLogin(){ // all settings which = zero
        LocalSettings LS = this;
        bShowJoinGameMenu = true;
        if(bKong == true){ if( Application.isEditor || bKongDebugMessages){
                if(Convert.ToBoolean(fnKongValue("isGuest"))){ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: isGuest = TRUE"); }else{ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: isGuest = FALSE"); }
                if(KongLoginDebug){ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: KongLoginDebug = TRUE"); }else{ UnityEngine.Debug.Log("KONG: fnLogin - Anon Kong: KongLoginDebug = FALSE"); } 
        }}
        iMaxPlayers = 2;
        bAnonJustLoggedIn = true;
        iGetIPState = 0;
        StartCoroutine(LS.fnGetIP());
        bLoggedIn = true ;
        iLoginState = 0;
        sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
        ServerName = sPlayer1Name+"`s Uber n00b Game" ;
        if(bKong == true){ LS.fnMessageBox("You have been granted anonymous access. Please log into your Kongregate account if you wish for your game progress to be saved."); }else{ LS.fnMessageBox("You have chosen to login anonymously. As a result, your settings and game progress will NOT be saved."); }
        LS.fnAutoDetectQuality();
    }

    public IEnumerator fnLogin(){
        LocalSettings LS = this;
        bAnonJustLoggedIn = false;
        iLoginState = 0;
        var bBanned = false;
        if(bKong == true) {
            if(sPlayer1Name.ToLower() == Convert.ToString(LocalSettings.instance.fnKongValue("username")).ToLower()){
                bBanned = true;
            }
            sPlayer1Name = Convert.ToString(LocalSettings.instance.fnKongValue("username")) ; // make sure the settings name matches kongs name, else they can paste any password and chage to access anyones profile on kong
        }
        UnityWebRequest form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/settings.php/"+WWW.EscapeURL("zz"+sPlayer1Name) + "?submitted=userlogin&flashServer=" + WWW.EscapeURL(Application.dataPath)+ "&sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)+ "&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"");
            yield return form.SendWebRequest();
                if (form.isDone == false)
                {
                    iLoginState = 2; // toggle to a finished state to let the rest of the game run
                    LocalSettings.instance.fnMessageBox("Server connection issue - Login failed to complete, timed out, login attempt aborted.");
                    UnityEngine.Debug.LogWarning("LS: fnLogin/userlogin for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                    yield break;
                }
            if(form.error == "" || form.error == null){
                if(form.downloadHandler.text.Contains("R5K9DMJ7V71Z3XA8B2GW0HQC4NP9232TFEY4S7BC6LQVPHQ781EDDXVCNRD6A49MKJU0268WON1ZWBZAR3FBTZKDLMNGFANAS1JX9TO7LPI")){
                    if(sPlayer1Name.ToLower() != Convert.ToString(LocalSettings.instance.fnKongValue("username")).ToLower() || bBanned == true ){
                        sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
                        LS.fnAnonLogin();
                    }else{                    
                        LS.fnMessageBox("Account not found, have you tried registering?"); // this is now the standard non important message box
                    }
                    LS.iLoginState = 2;
                }else if(form.downloadHandler.text.Contains("C4KVI5P94P808PWF36B2R2GLXH0QT337GAX8D6S33UJLXTDR8NZ1H6D7WADB6U76O9WW3KYH9RLVJ821QMV587X3Z4GR0041LSQ95SLK649Y")){
                    if(sPlayer1Name.ToLower() != Convert.ToString(LocalSettings.instance.fnKongValue("username")).ToLower() || bBanned == true ){
                        sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
                        LS.fnAnonLogin();
                    }else{
                        LS.fnMessageBox("Invalid password"); // this is now the standard non important message box
                    }
                    LS.iLoginState = 2;
                }else{
                    if(form.downloadHandler.text.Length >= 553){
                        if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnLogin - C: OK: "+form.downloadHandler.text);}
                        LS.fnCheckLoginDetails(form.downloadHandler.text);
                    } else {
                        if(form.downloadHandler.text.Length <= 5){
                            if(sPlayer1Name.ToLower() != Convert.ToString(LocalSettings.instance.fnKongValue("username")).ToLower() || bBanned == true ){
                                sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
                                LS.fnMessageBox("Database load issue: "+form.downloadHandler.text+".<p>Please try again.");
                                LS.fnAnonLogin();
                            }else{
                                LS.fnMessageBox("Database load issue: "+form.downloadHandler.text+"."+
                                "<p>Please try again."); // this is now the standard non important message box
                            }
                            LS.iLoginState = 2;
                        }else{
                            print("fnLogin - D: "+form.downloadHandler.text);
                        }
                    }
                }
            }else if(form.error == "Request timeout" || form.error == "Cannot connect to destination host" || form.error == "Unable to complete SSL connection"){
            if(form.error == "Unable to complete SSL connection"){
                LocalSettings.instance.fnMessageBox("Server connection issue: fnLogin/userlogin, error: "+form.error+")");
                UnityEngine.Debug.LogWarning("LS: Server connection issue: fnLogin/userlogin, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
            } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnLogin/userlogin, error: "+form.error+")"); }
            LS.fnAnonLogin(); // loads all settings as 0, aka 1
            LS.iLoginState = 2;
            } else {
            UnityEngine.Debug.LogWarning("LS: fnLogin/userlogin for "+sPlayer1Name.ToLower()+" is "+form.error);
            LS.fnMessageBox("Server connection issue- Login failed: Code "+form.error); // this is now the standard non important message box
            LS.iLoginState = 2;
            bSettingsOK = false;
            }
    }

    public IEnumerator fnGetUnknownTeamFilter(){
        LocalSettings LS = this;
        UnityWebRequest form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/filter.php/"+WWW.EscapeURL("zx"+sPlayer1Name) + "?submitted=userlogin&flashServer=" + WWW.EscapeURL(Application.dataPath)+ "&sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)+ "&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"");
            yield return form.SendWebRequest();
                if (form.isDone == false)
                {
                    UnityEngine.Debug.LogWarning("LS: fnGetUnknownTeamFilter/userlogin for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                    yield break;
                }
            if(form.error == "" || form.error == null){
                if(form.downloadHandler.text.Contains("R5K9DMJ7V71Z3XA8B2GW0HQC4NP9232TFEY4S7BC6LQVPHQ781EDDXVCNRD6A49MKJU0268WON1ZWBZAR3FBTZKDLMNGFANAS1JX9TO7LPI")){
                    sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
                    if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - A: Account not found.");}
                    LS.iLoginState = 2;
                }else if(form.downloadHandler.text.Contains("C4KVI5P94P808PWF36B2R2GLXH0QT337GAX8D6S33UJLXTDR8NZ1H6D7WADB6U76O9WW3KYH9RLVJ821QMV587X3Z4GR0041LSQ95SLK649Y")){
                    if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - B: Password MATCH: "+form.downloadHandler.text);}
                    LS.iLoginState = 2;
                }else{
                    if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - C: Return: "+form.downloadHandler.text);}
                  
                    // ** Test for finding dev filters
                    UnityEngine.Debug.Log("fnGetUnknownTeamFilter 3C- DevTeamStatus: "+form.downloadHandler.text);
                    string PD = form.downloadHandler.text;
                    if(PD.Contains("Leader ") || PD.Contains("Mod ") || PD.Contains("Sysop ") || PD.Contains("Owner ")){
                        UnityEngine.Debug.Log("fnGetUnknownTeamFilter 3C Dev- output- DevTeamStatus: "+PD);
                    
                    }
                  
                    LocalSettings.instance.sDevTeamFilter = form.downloadHandler.text;
                    LS.iLoginState = 2;
                }
                
            }else{
                if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - D: userlogin error - "+form.error);}
                LS.iLoginState = 2;
            }
    }

    public void fnStoreAlteredPlayerName(){
        sCTempPlayerName = "";
        foreach (var zI in sPlayer1Name){
            sCTempPlayerName += zI + "|";
        }
        PlayerPrefs.SetString( "sanctionedname" , sCTempPlayerName );
        if( Application.isEditor){UnityEngine.Debug.Log("fnStoreAlteredPlayerName sCTempPlayerName: "+sCTempPlayerName);}
    }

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

    public void fnDevMaxSettings(){
        iMaxPlayersAllowed = 10+TheOffset;
        iMaxPlayers = iMaxPlayersAllowed-TheOffset;
    }

    public void fnDevVars(){ // dev only, sets super vars for those who mess up settings or for me to test chat
        LocalSettings LS = this;
        if (Application.isEditor == true){sPlayer1Debug = 431+TheOffset;}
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
            if(sPlayer1Name.ToLower() == "laptop" ||  sPlayer1Name.ToLower() == "devcharlie67" || sPlayer1Name.ToLower() == "devcharlie69" || sPlayer1Name.ToLower() == "sanctioneddelta"){
                if(bSFX){bCustomSkinsAllowed = true;}
                if(sPlayer1Captures < 50+TheOffset){sPlayer1Captures = 50+TheOffset;}
                if(sPlayer1Merit < 500+TheOffset){sPlayer1Merit = 500+TheOffset;}
                if(sPlayer1RPGBullets-TheOffset < 30){sPlayer1RPGBullets = 30+TheOffset;}
            }
            sDevTeamFilter = sDevTeamFilter.ToLower() ;
            if(sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+" ")
            || sDevTeamFilter.Contains(" "+sPlayer1Name.ToLower()+"[")
            ){
                if(sPlayer1Name != ""){
                    if(sBrokenFilter != ""){ LS.fnMessageBox("STAFF MESSAGE: please inform a SYSOP that the following game filter(s) are broken:"+sBrokenFilter);}
                    if(bSFX){bCustomSkinsAllowed = true;}
                    sPlayer1Status = 10+TheOffset;
                    sPlayer1Status = 11+TheOffset;
                    if(bKong == false){
                        if(sPlayer1Name.ToLower() == "staffecho1"
                        || sPlayer1Name.ToLower() == "staffecho2"
                        || sPlayer1Name.ToLower() == "staffecho3"
                        || sPlayer1Name.ToLower() == "staffecho4"){sPlayer1Status = 12+TheOffset;}
                        if(sPlayer1Name.ToLower() == "stafffoxtrot"){sPlayer1Status = 14+TheOffset;}
                        if(sPlayer1Name.ToLower() == "devalpha" || sPlayer1Name.ToLower() == "staffgolf1" || sPlayer1Name.ToLower() == "staffgolf2" || sPlayer1Name.ToLower() == "staffgolf3" || sPlayer1Name.ToLower() == "staffgolf4"){sPlayer1Status = 15+TheOffset;}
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

    public IEnumerator fnCreateNew(){ // each column exists but is empty, which, because a value does not exist, is 0 or +1...... so plus one when viewing settings please users name first! remember..
        string query;
        UnityWebRequest form;
            query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
            "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name) + "&TheSettings="+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+""+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_zzz|"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+""; // adds blank settings as defaults
            if(fnRandom().Contains(".")){
                form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/anstng.php/"+fnRandom()+WWW.EscapeURL(query+"&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+""));
                yield return form.SendWebRequest(); // save settings for new actual players
                    if (form.isDone == false)
                    {
                        UnityEngine.Debug.LogWarning("LS: fnCreateNew for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                        yield break;
                    }
                if(form.error == "" || form.error == null){
                if( Application.isEditor || bDevVersion){
                    if(form.downloadHandler.text.Contains("|")){
                    UnityEngine.Debug.Log("fnCreateNew: TheSettings: "+form.downloadHandler.text);
                    }else{
                     LS.instance.fnMessageBox(""+form.downloadHandler.text);   
                    }
                }
                }else if(form.error == "Request timeout" || form.error == "Cannot connect to destination host" || form.error == "Unable to complete SSL connection"){
                    if(form.error == "Unable to complete SSL connection"){
                        LS.instance.fnMessageBox("Server connection issue: fnCreateNew, error: "+form.error+")");
                        UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCreateNew, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                    } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCreateNew, error: "+form.error+")"); }
                }else{
                    if(LS.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnCreateNew: "+sPlayer1Name+" = "+form.error);}
                }
            }
    }

    private object fnKongValue(string sMember){
        var tKong = KongSettingsScript.GetType();
        var pKong = tKong.GetProperty(sMember);
        if (pKong != null){ return pKong.GetValue(KongSettingsScript, null); }
        var fKong = tKong.GetField(sMember);
        return fKong != null ? fKong.GetValue(KongSettingsScript) : null;
    }
}
