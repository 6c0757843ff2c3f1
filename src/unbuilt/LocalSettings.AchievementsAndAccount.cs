// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.AchievementsAndAccount.cs; src/unbuilt/ is not compiled.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public partial class LocalSettings
{
	// Not built: the legacy account creation in LocalSettings.AccountAndTimers.cs (written there under the name fnLogin, renamed fnCreateNew) is the fuller copy; this later rewrite uses ServerList, LettersInQuestionBox, LS and secondsUntilLevelLoad, which exist nowhere
    public IEnumerator fnCreateNew(){ // each column exists but is empty, which, because a value does not exist, is 0 or +1...... so plus one when viewing settings please users name first! remember..
        string query;
        UnityWebRequest form;
            // Each settings slot in TheSettings holds TheOffset, and a "zzz|" marker sits between
            // the two runs of values.
            query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
            "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name) + "&TheSettings="+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+""+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_zzz|"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+"_"+TheOffset+""; // adds blank settings as defaults
            // The request is sent only when fnRandom() returns text containing '.'; otherwise the
            // coroutine ends without contacting the server. fnRandom() is called again to build
            // the path.
            if(fnRandom().Contains(".")){
                // The query, the message queue text and XnX=secondsUntilLevelLoad are escaped
                // together into a single path segment after the fnRandom() part.
                form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/anstng.php/"+fnRandom()+WWW.EscapeURL(query+"&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+""));
                yield return form.SendWebRequest(); // save settings for new actual players
                    // If the request has not finished after the yield, the coroutine logs a
                    // warning and stops without looking at the reply.
                    if (form.isDone == false)
                    {
                        UnityEngine.Debug.LogWarning("LS: fnCreateNew for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                        yield break;
                    }
                // On success the reply is used only in the editor or a dev build. A reply
                // containing '|' is logged, and any other reply is shown in a message box. Other
                // builds ignore the reply.
                if(form.error == "" || form.error == null){
                if( Application.isEditor || bDevVersion){
                    if(form.downloadHandler.text.Contains("|")){
                    UnityEngine.Debug.Log("fnCreateNew: TheSettings: "+form.downloadHandler.text);
                    }else{
                     LS.instance.fnMessageBox(""+form.downloadHandler.text);   
                    }
                }
                }else if(form.error == "Request timeout" || form.error == "Cannot connect to destination host" || form.error == "Unable to complete SSL connection"){
                    // Of the three connection errors, only the SSL one also shows the player a
                    // message box. Timeout and connect errors only log a warning.
                    if(form.error == "Unable to complete SSL connection"){
                        LS.instance.fnMessageBox("Server connection issue: fnCreateNew, error: "+form.error+")");
                        UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCreateNew, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                    } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCreateNew, error: "+form.error+")"); }
                }else{
                    // Any other error is logged only when KongLoginDebug is set.
                    if(LS.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnCreateNew: "+sPlayer1Name+" = "+form.error);}
                }
            }
    }

	// Not built: the Boo generator GetUnknownTeamFilterCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnGetUnknownTeamFilterState, fills sUnknownTeamFilter); this rewrite uses ServerList, LettersInQuestionBox, LocalSettings.instance and secondsUntilLevelLoad, which exist nowhere
    public IEnumerator fnGetUnknownTeamFilter(){
        LocalSettings LS = this;
        // The path segment is "zx" plus the escaped name, followed by a query that also carries
        // the name, the message queue and secondsUntilLevelLoad.
        UnityWebRequest form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/filter.php/"+WWW.EscapeURL("zx"+sPlayer1Name) + "?submitted=userlogin&flashServer=" + WWW.EscapeURL(Application.dataPath)+ "&sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)+ "&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"");
            yield return form.SendWebRequest();
                if (form.isDone == false)
                {
                    UnityEngine.Debug.LogWarning("LS: fnGetUnknownTeamFilter/userlogin for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                    yield break;
                }
            if(form.error == "" || form.error == null){
                // The reply is tested for two fixed marker strings, in order. The first marker
                // replaces the name with "player" plus four Random.Range(0,9) digits, each from 0
                // to 8, such as "player4807".
                if(form.downloadHandler.text.Contains("R5K9DMJ7V71Z3XA8B2GW0HQC4NP9232TFEY4S7BC6LQVPHQ781EDDXVCNRD6A49MKJU0268WON1ZWBZAR3FBTZKDLMNGFANAS1JX9TO7LPI")){
                    sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
                    if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - A: Account not found.");}
                    // Each reply branch and the error branch set iLoginState to 2. The
                    // unfinished-request exit above leaves it as it was.
                    LS.iLoginState = 2;
                }else if(form.downloadHandler.text.Contains("C4KVI5P94P808PWF36B2R2GLXH0QT337GAX8D6S33UJLXTDR8NZ1H6D7WADB6U76O9WW3KYH9RLVJ821QMV587X3Z4GR0041LSQ95SLK649Y")){
                    if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - B: Password MATCH: "+form.downloadHandler.text);}
                    LS.iLoginState = 2;
                }else{
                    if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - C: Return: "+form.downloadHandler.text);}
                  
                    // ** Test for finding dev filters
                    UnityEngine.Debug.Log("fnGetUnknownTeamFilter 3C- DevTeamStatus: "+form.downloadHandler.text);
                    string PD = form.downloadHandler.text;
                    // These role words in the reply only add a second log line. The reply is
                    // stored below in every case.
                    if(PD.Contains("Leader ") || PD.Contains("Mod ") || PD.Contains("Sysop ") || PD.Contains("Owner ")){
                        UnityEngine.Debug.Log("fnGetUnknownTeamFilter 3C Dev- output- DevTeamStatus: "+PD);
                    
                    }
                  
                    // The whole reply text, not just the matched word, becomes sDevTeamFilter.
                    LocalSettings.instance.sDevTeamFilter = form.downloadHandler.text;
                    LS.iLoginState = 2;
                }
                
            }else{
                if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnGetUnknownTeamFilter - D: userlogin error - "+form.error);}
                LS.iLoginState = 2;
            }
    }

	// Not built: LocalSettings.Login.cs has the complete legacy login; this rewrite uses ServerList, LettersInQuestionBox, LocalSettings.instance, fnCheckLoginDetails and secondsUntilLevelLoad, which exist nowhere
    public IEnumerator fnLogin(){
        LocalSettings LS = this;
        // The login state is reset before the request, so code that waits on iLoginState sees this
        // attempt as unfinished until a branch below sets it.
        bAnonJustLoggedIn = false;
        iLoginState = 0;
        var bBanned = false;
        // bBanned is set when the current name already equals the username fnKongValue returns,
        // compared case-insensitively. The name is then overwritten with that username in any
        // case.
        if(bKong == true) {
            if(sPlayer1Name.ToLower() == Convert.ToString(LocalSettings.instance.fnKongValue("username")).ToLower()){
                bBanned = true;
            }
            sPlayer1Name = Convert.ToString(LocalSettings.instance.fnKongValue("username")) ; // make sure the settings name matches kongs name, else they can paste any password and chage to access anyones profile on kong
        }
        // The settings request uses a "zz" prefix in its path segment and the same query fields as
        // the other login requests.
        UnityWebRequest form = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/settings.php/"+WWW.EscapeURL("zz"+sPlayer1Name) + "?submitted=userlogin&flashServer=" + WWW.EscapeURL(Application.dataPath)+ "&sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)+ "&"+LettersInQuestionBox.instance.fnMessageQueue()+"XnX="+secondsUntilLevelLoad+"");
            yield return form.SendWebRequest();
                // Unlike the other coroutines here, an unfinished login also sets iLoginState to 2
                // and tells the player before stopping.
                if (form.isDone == false)
                {
                    iLoginState = 2; // toggle to a finished state to let the rest of the game run
                    LocalSettings.instance.fnMessageBox("Server connection issue - Login failed to complete, timed out, login attempt aborted.");
                    UnityEngine.Debug.LogWarning("LS: fnLogin/userlogin for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                    yield break;
                }
            if(form.error == "" || form.error == null){
                // On the first marker there are two outcomes. If the name differs from the portal
                // username, or bBanned is set, a random "player" name is used with fnAnonLogin.
                // Otherwise the player is told the account was not found.
                if(form.downloadHandler.text.Contains("R5K9DMJ7V71Z3XA8B2GW0HQC4NP9232TFEY4S7BC6LQVPHQ781EDDXVCNRD6A49MKJU0268WON1ZWBZAR3FBTZKDLMNGFANAS1JX9TO7LPI")){
                    // When bKong is true the name was just copied from the same username, so the
                    // first comparison is false and bBanned alone decides the branch.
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
                    // Replies without a marker are sorted by length. Length 553 or more goes to
                    // fnCheckLoginDetails, 5 or less is a database issue, and lengths 6 to 552 are
                    // only printed. For example, a one-character reply such as "0" takes the
                    // database branch. The first and last of these branches do not set iLoginState
                    // here.
                    if(form.downloadHandler.text.Length >= 553){
                        if(LocalSettings.instance.KongLoginDebug == true){UnityEngine.Debug.Log("KONG: fnLogin - C: OK: "+form.downloadHandler.text);}
                        LS.fnCheckLoginDetails(form.downloadHandler.text);
                    } else {
                        if(form.downloadHandler.text.Length <= 5){
                            if(sPlayer1Name.ToLower() != Convert.ToString(LocalSettings.instance.fnKongValue("username")).ToLower() || bBanned == true ){
                                sPlayer1Name = "player"+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9)+""+Random.Range(0,9) ;
                                // In the fallback case the message box is shown before fnAnonLogin
                                // runs.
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
            // As elsewhere, only the SSL error shows a message box, but all three connection
            // errors fall back to an anonymous login and finish the login state.
            if(form.error == "Unable to complete SSL connection"){
                LocalSettings.instance.fnMessageBox("Server connection issue: fnLogin/userlogin, error: "+form.error+")");
                UnityEngine.Debug.LogWarning("LS: Server connection issue: fnLogin/userlogin, error: "+form.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
            } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnLogin/userlogin, error: "+form.error+")"); }
            LS.fnAnonLogin(); // loads all settings as 0, aka 1
            LS.iLoginState = 2;
            } else {
            // Any other error logs a warning, tells the player, finishes the login state and
            // clears bSettingsOK. This is the only place in the method that sets bSettingsOK.
            UnityEngine.Debug.LogWarning("LS: fnLogin/userlogin for "+sPlayer1Name.ToLower()+" is "+form.error);
            LS.fnMessageBox("Server connection issue- Login failed: Code "+form.error); // this is now the standard non important message box
            LS.iLoginState = 2;
            bSettingsOK = false;
            }
    }

	// Not built: the Boo generator GetIPCoroutine (LocalSettings.DownloadCoroutines.cs + LocalSettings.IPAndWaitCoroutines.cs) is the body (iGetIPState, sets masterIP, retries); this rewrite uses LS.instance.sIpAddress, which exists nowhere
	public IEnumerator fnGetIP() {
		// iGetIPState is 1 while the request runs. Both exits, the unfinished one and the normal
		// end, set it to 2.
		iGetIPState = 1;
		// This public service answers a plain GET with the caller's public IP address as bare
		// text.
		string url = "http://api.ipify.org";
		UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
		yield return new WaitForSeconds(.3f);
		// The reply text is stored before the isDone and error checks, so it is assigned on
		// failing requests too.
		LS.instance.sIpAddress = www.downloadHandler.text;
            if (www.isDone == false)
               {
                   UnityEngine.Debug.LogWarning("LS: fnGetIP: ipify.org has failed to finish within 15 seconds, aborting.");
                    iGetIPState = 2;
                   yield break;
               }
            // The success branch has nothing to do because the address was already stored above.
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

	// Not built: the Boo generator CheckVersionCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (iCheckVersionState, outdated-version box); this rewrite uses LS, ServerList, fnEncrypt and TheScript, which exist nowhere
    public IEnumerator fnCheckVersion(){
        string query;
        // The version request is made only when bKong is false. Otherwise the coroutine goes
        // straight to the iVersionFail check at the end.
        if(LS.instance.bKong == false){
            query = "flashServer=" + WWW.EscapeURL(Application.dataPath) +
            "sPlayer1Name=" + WWW.EscapeURL(sPlayer1Name)
            + "&TheSettings="+fnEncrypt()+"";
            // The same fnRandom() gate as in fnCreateNew applies: no '.' in its result means no
            // request.
            if(fnRandom().Contains(".")){
                UnityWebRequest form106 = UnityWebRequest.Get(ServerList.instance.sTheVSAuthorizersPathSL + "/vsauthorizers/svrstng.php/"+fnRandom()+WWW.EscapeURL(query+""));
                yield return form106.SendWebRequest();
                    // An unfinished request tells the player that the version check was skipped,
                    // sets iLoginState to 2 and stops before the iVersionFail check.
                    if (form106.isDone == false)
                        {
                            LS.instance.fnMessageBox("Server connection issue - Version check NOT done.");
                            UnityEngine.Debug.LogWarning("LS: fnCheckVersion/fnLoginSettings for "+sPlayer1Name.ToLower()+" has failed to finish within 15 seconds, aborting.");
                            iLoginState = 2; // toggle to a finished state to let the rest of the game run
                            yield break;
                        }
                    if(form106.error == "" || form106.error == null){
                        // A successful reply goes to fnCheckLoginDetails, and iLoginState is not
                        // set on this path.
                        LS.instance.fnCheckLoginDetails(form106.downloadHandler.text);
                    }else if(form106.error == "Request timeout" || form106.error == "Cannot connect to destination host" || form106.error == "Unable to complete SSL connection"){
                    if(form106.error == "Unable to complete SSL connection"){
                        LS.instance.fnMessageBox("Server connection issue: fnCheckVersion, error: "+form106.error+")");
                        UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckVersion, error: "+form106.error+") is likely caused by a SSL certificate error, or by a/some missing root cert(s)");
                    } else { UnityEngine.Debug.LogWarning("LS: Server connection issue: fnCheckVersion, error: "+form106.error+")"); }
                    iLoginState = 2;
                    } else {
                        // "Server is already running" only gets its own warning text. Both
                        // branches set iLoginState to 2.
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
        // The version result is logged only when iVersionFail is nonzero and the game runs in the
        // editor or a dev build.
        if(LS.instance.TheScript.iVersionFail != 0){
        if( Application.isEditor || bDevVersion){UnityEngine.Debug.Log("fnCheckVersion: iVersionFail = "+LS.instance.TheScript.iVersionFail);}
        }
    }

	// Not built: the Boo generator SaveSettingsCoroutine (LocalSettings.IPAndWaitCoroutines.cs + LocalSettings.SaveSettingsCoroutine.cs) is the body (iSaveSettingsState, builds and sends the settings line); this rewrite uses LS, LettersInQuestionBox, ServerList, fnLoginSettings, fnShowActivityStatus, fnEncrypt and secondsUntilLevelLoad, which exist nowhere
    public IEnumerator fnSaveSettings(){
        string query;
        UnityWebRequest form;
        // There are two save paths: non-portal when bKong is false, and portal in the else branch
        // below. Each saves only while the game is a network server or client.
        if(LS.instance.bKong == false){
            if(Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Client){ // should work for anyone joining svrs now
            // The do-while always waits at least one 2.14 s step. It then polls until
            // iMessageState is 0 and claims it by setting it to 5.
            do{
                yield return new WaitForSeconds(2.14f);
            }while(LettersInQuestionBox.instance.iMessageState != 0);
            LettersInQuestionBox.instance.iMessageState = 5;
            // iLoginState is 1 while the save is in progress. Each exit of the request below sets
            // it to 2.
            iLoginState = 1;
            fnLoginSettings();
                // Activity status calls are made only outside the editor, here and at each later
                // step.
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
            // This second send repeats the first step for step: a fresh query from fnEncrypt(),
            // the same fnRandom() gate and the same handling of the reply and errors, with the
            // status numbers 98 to 101.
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
            // On the portal path a save starts only when iLoginState is 0, so a save or login
            // already in progress makes this call return at once.
            if(iLoginState != 0){
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings, Kong: iLoginState not 0, abort, return.");}
                yield break;
            }
            if(Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Client){
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings, Kong: Network.peerType ok");}
                // The portal path waits 5 s before it starts polling the message state at 2.14 s
                // steps.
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
                // When the fnRandom() gate fails, the else branch below still sets iLoginState to
                // 2, so waiting code can go on.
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
                        // "Server is already running" gets its own warning text, and every error
                        // branch ends with iLoginState set to 2.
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
                // When the game is not a server or client, the portal save is skipped but the
                // login state is still set to 2.
                if(Application.isEditor){UnityEngine.Debug.Log("LS: fnSaveSettings: fnLoginSettings: Network.peerType ERROR");}
                iLoginState = 2; // toggle to a finished state to let the rest of the game run
            }
        }
        // This log is reached only when no earlier yield break has ended the coroutine.
        if( Application.isEditor || bDevVersion){UnityEngine.Debug.Log("fnSaveSettings: bSavedSettings = "+LS.instance.bSavedSettings);}
    }

	// Not built: the Boo generator AutoSaveSettingsCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnAutoSaveSettingsState, save every iAutoSaveCountMax s while logged in); this copy uses LSSkins, which exists nowhere
    public IEnumerator fnAutoSaveSettings(){
        // The stored count has TheOffset added, so subtracting TheOffset logs the plain count.
        UnityEngine.Debug.Log("fnAutoSaveSettings: iACSecondsCount-TheOffset == : "+(iACSecondsCount-TheOffset));
        // Every 10 s, unless bGiveItems is set, the loop runs a whole fnSaveSettings and waits for
        // it to finish. It keeps going while iLoginState is not 0, checked after each round, so at
        // least one round always runs.
        do{
            yield return new WaitForSeconds(10);
            if(LSSkins.instance.bGiveItems == false){
                yield return StartCoroutine(fnSaveSettings());
            }
        }while(iLoginState != 0 );
    }

	// Not built: the Boo generator LoadingTextCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (news text into TheLoadingText); this copy uses LocalSettings.instance and its RoomLoad members, which exist nowhere
    public IEnumerator fnLoadingText(){
        // Runs at most five rounds of about 5 s each. Each round resets the room-loading flags and
        // counters and calls RoomLoadTextMaster.
        for (var iI = 0;iI < 5;iI++){
            LocalSettings.instance.bRoomLoading = true;
            LocalSettings.instance.iRoomLoadingTracker=0;
            LocalSettings.instance.iRoomLoadingTrackerDone=0;
            LocalSettings.instance.RoomLoadTextMaster();
            yield return new WaitForSeconds(5);
            // When the room-load objects exist and the game is disconnected, the four texts are
            // hidden and iI is set to 5. The loop then ends after this round instead of going on
            // to five.
            if(LocalSettings.instance.RoomLoadLoadingObject != null && LocalSettings.instance.RoomLoadNoMap != null && Network.peerType == NetworkPeerType.Disconnected){
                LocalSettings.instance.RoomLoadLoadingObject.guiText.enabled = false;
                LocalSettings.instance.RoomLoadLoadingText.guiText.enabled = false;
                LocalSettings.instance.RoomLoadNoMap.guiText.enabled = false;
                LocalSettings.instance.RoomLoadNoMapText.guiText.enabled = false;
                iI = 5;
            }
        }
        // After the last round the coroutine waits one more frame and then ends.
        yield return null;
    }
}
