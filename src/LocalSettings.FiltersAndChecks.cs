/*
 * Downloads line-based filter lists and applies them to the local player. The whitelist download
 * can set bLoggedIn, and fnProcessInternalFilter needs that flag before it does anything. It
 * matches lowercased lines of aInternalFilter against the player name, IP and password to set a
 * host player cap, lift or record a lock type in the PlayerPrefs key "internal", and set iLocked
 * and sLockedMessage. Stored speed-violation counters can add a type-3 lock, and a lock expires
 * once TheDate is at least 10 past "banneddate". Other methods count days since login, rate the
 * server from stored votes for ServerName, and build checksums, zero-padded strings and random
 * digit strings.
 */
using UnityEngine;
using System.Collections;

public partial class LocalSettings : MonoBehaviour
{
	
	/// <summary>
	/// Fetches the whitelist once. Both the success and error branches end with yield break, so the
	/// while loop makes a single pass, and a download error changes nothing.
	/// </summary>
	public IEnumerator fnGetUsernameFilter(){  
		// Random numbers are appended to the query string so that each request URL differs.
		string sGameFile = "http://filters.example/filters/whitelist.txt?v=5152356"+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			int iUsernameFilterLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iUsernameFilterLineCount += 1;
					// Lines of two characters or fewer, and lines starting with "--", are skipped.
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
							if(aline.StartsWith("u::")){// U:: are whitelisted users, a:: are whitelisted admins
									if(!(sPlayer1Name.Length<1)){
										sFTestLine2 = "u::"+sPlayer1Name;
										sFTestLine2 = sFTestLine2.ToLower();
										// Only the test string is lowercased, so the file line
										// must be lowercase to match. StartsWith is a prefix test:
										// player "Bob" builds "u::bob", which matches both
										// "u::bob" and "u::bobby".
										if(aline.StartsWith(sFTestLine2)){ bLoggedIn = true; } // we have forced a keepout lock, so don't worry about hosting w/ this.	
									}
							}
					}
				}	
				yield break;
				}
			else{ yield break; }
		}
	}
	
	public IEnumerator fnGetCleanFilter() { return new GetCleanFilterCoroutine(this).GetEnumerator(); }
	
	public IEnumerator fnGetSFXFilter() { return new GetSFXFilterCoroutine(this).GetEnumerator(); }
	
	
	/// <summary>
	/// Runs only when aInternalFilter has entries and bLoggedIn is true. Each line is lowercased
	/// and prefix-tested against the player name, myIP (only when it contains a dot) and sPassword.
	/// A later matching line overwrites the result of an earlier one, so the last match wins.
	/// </summary>
	public void fnProcessInternalFilter(){
	if(!(aInternalFilter.length < 1) && bLoggedIn){
		iFLineCount = 0;
		iUnbanType = 0; // 1 == unlock
		iBanType = 0; // 1 == L: 2 == E:
		// Holds the lock type stored before this pass. The l:, k:, e: and p: rules write a new
		// type only when none is stored, so an existing lock is kept.
		iTempBan = PlayerPrefs.GetInt("internal");
		foreach(string aline in aInternalFilter){
			iFLineCount += 1;
			if( aline.Length > 2 && !(aline.StartsWith("--")) ){
				// Lines that begin with "<" and contain ">" are ignored.
				if((aline.StartsWith("<")) && (aline.Contains(">"))){}else{
					sFTestLine1 = aline.ToLower();
					if(!(sPlayer1Name.Length<1)){
						sFTestLine2 = "h:"+sPlayer1Name;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){
							// The cap comes from the first of 4, 6, 8 or 10 found after ":" or
							// ".", tested in that order. For example, "h:bob:6" gives 6, and a
							// line with none of them gives 1.
							if(sFTestLine1.Contains(":4") || sFTestLine1.Contains(".4")){iHostMaxPlayerRestriction=4;}
							else if(sFTestLine1.Contains(":6") || sFTestLine1.Contains(".6")){iHostMaxPlayerRestriction=6;}
							else if(sFTestLine1.Contains(":8") || sFTestLine1.Contains(".8")){iHostMaxPlayerRestriction=8;}
							else if(sFTestLine1.Contains(":10") || sFTestLine1.Contains(".10")){iHostMaxPlayerRestriction=10;}
							else{iHostMaxPlayerRestriction=1;}
						}
					}
					if(myIP.Contains(".")){
						sFTestLine2 = "h:"+myIP;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){
							if(sFTestLine1.Contains(":4") || sFTestLine1.Contains(".4")){iHostMaxPlayerRestriction=4;}
							else if(sFTestLine1.Contains(":6") || sFTestLine1.Contains(".6")){iHostMaxPlayerRestriction=6;}
							else if(sFTestLine1.Contains(":8") || sFTestLine1.Contains(".8")){iHostMaxPlayerRestriction=8;}
							else if(sFTestLine1.Contains(":10") || sFTestLine1.Contains(".10")){iHostMaxPlayerRestriction=10;}
							else{iHostMaxPlayerRestriction=1;}
						}
					}
					if(!(sPassword.Length<1)){
						sFTestLine2 = "h:"+sPassword;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){
							if(sFTestLine1.Contains(":4") || sFTestLine1.Contains(".4")){iHostMaxPlayerRestriction=4;}
							else if(sFTestLine1.Contains(":6") || sFTestLine1.Contains(".6")){iHostMaxPlayerRestriction=6;}
							else if(sFTestLine1.Contains(":8") || sFTestLine1.Contains(".8")){iHostMaxPlayerRestriction=8;}
							else if(sFTestLine1.Contains(":10") || sFTestLine1.Contains(".10")){iHostMaxPlayerRestriction=10;}
							else{iHostMaxPlayerRestriction=1;}
						}
					}
					// ************ U::
					if(!(sPlayer1Name.Length<1)){
						// A "u:" match sets iUnbanType. After the loop, this clears the stored
						// lock instead of applying one.
						sFTestLine2 = "u:"+sPlayer1Name;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){ iUnbanType = 1; }
					}
					if(myIP.Contains(".")){
						sFTestLine2 = "u:"+myIP;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){ iUnbanType = 1; }
					}
					if(!(sPassword.Length<1)){
						sFTestLine2 = "u:"+sPassword;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){ iUnbanType = 1; }
					}
					// ************ L: 1
					if(!(sPlayer1Name.Length<1)){
						// A bare name or IP prefix locks the player for this session at once,
						// without touching PlayerPrefs.
						sFTestLine2 = sPlayer1Name;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){
							iLocked = 1 + TheOffset;
							sLockedMessage = "Your account is currently banned. Please contact a member of our staff to make your plea.";
							sInternalFilterTrigger = sFTestLine1;
						}
					}
					if(myIP.Contains(".")){
						sFTestLine2 = myIP;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2)){
							iLocked = 1 + TheOffset;
							sLockedMessage = "Your account is currently banned. Please contact a member of our staff to make your plea.";
							sInternalFilterTrigger = sFTestLine1;
						}
					}
					if(!(sPlayer1Name.Length<1)){
						// An "l:" match stores lock type 1, which is turned into a lock message
						// after the loop.
						sFTestLine2 = "l:"+sPlayer1Name;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
							PlayerPrefs.SetInt("internal",1);
							sInternalFilterTrigger = sFTestLine1;
						}
					}
					if(myIP.Contains(".")){
						sFTestLine2 = "l:"+myIP;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
							PlayerPrefs.SetInt("internal",1);
							sInternalFilterTrigger = sFTestLine1;
						}
					}
					// The "k:" rules are checked only when bKong is true, and they store type 1
					// like "l:".
					if(bKong){
						if(!(sPlayer1Name.Length<1)){
							sFTestLine2 = "k:"+sPlayer1Name;
							sFTestLine2 = sFTestLine2.ToLower();
							if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
								PlayerPrefs.SetInt("internal",1);
								sInternalFilterTrigger = sFTestLine1;
							}
						}
						if(myIP.Contains(".")){
							sFTestLine2 = "k:"+myIP;
							sFTestLine2 = sFTestLine2.ToLower();
							if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
								PlayerPrefs.SetInt("internal",1);
								sInternalFilterTrigger = sFTestLine1;
							}
						}
					}
					// ************ E: 2
					if(!(sPlayer1Name.Length<1)){
						// An "e:" match by name or IP, or a "p:" match by password, stores lock
						// type 2.
						sFTestLine2 = "e:"+sPlayer1Name;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
							PlayerPrefs.SetInt("internal",2);
							sInternalFilterTrigger = sFTestLine1;
						}
					}
					if(myIP.Contains(".")){
						sFTestLine2 = "e:"+myIP;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
							PlayerPrefs.SetInt("internal",2);
							sInternalFilterTrigger = sFTestLine1;
						}
					}
					if(!(sPassword.Length<1)){
						sFTestLine2 = "p:"+sPassword;
						sFTestLine2 = sFTestLine2.ToLower();
						if(sFTestLine1.StartsWith(sFTestLine2) && !(iTempBan > 0)){
							PlayerPrefs.SetInt("internal",2);
							sInternalFilterTrigger = sFTestLine1;
						}
					}
				}
			}
		}
		// An unban takes priority: "internal" is reset to 0, and the counters and lock messages
		// below are skipped for this pass.
		if(iUnbanType == 1){PlayerPrefs.SetInt("internal",0);}else{
			
			// A type-3 lock is set when the hosting count is 3 or more, when hosting is 2 or more
			// with speed 3 or more, or when speed is 10 or more. For example, iviolation 4 with
			// iviolationhosting 2 meets the second rule. Each rule resets both counters.
			iSpeedIntPef = PlayerPrefs.GetInt("iviolation");
			iSpeedIntPefHosting = PlayerPrefs.GetInt("iviolationhosting");
			// The value is read again because the loop may have just written a new type.
			iTempBan = PlayerPrefs.GetInt("internal");
			if(!(iSpeedIntPefHosting < 3)){
				iTempBan = 3;
				iSpeedIntPef = 0;
				iSpeedIntPefHosting = 0;
				PlayerPrefs.SetInt("iviolation",iSpeedIntPef);
				PlayerPrefs.SetInt("iviolationhosting",iSpeedIntPefHosting);
				// TheDate is saved as "banneddate" only when TheDate minus TheOffset lies from
				// 14523 to 14523 plus 36000 inclusive.
				if( (TheDate - TheOffset >= 14523)&&(TheDate - TheOffset - 14523 <= 36000) ){ PlayerPrefs.SetInt("banneddate",TheDate); }
			}
			if(!(iSpeedIntPefHosting < 2) && !(iSpeedIntPef < 3) ){ // hosting >= 2 and speed >= 3
				iTempBan = 3;
				iSpeedIntPef = 0;
				iSpeedIntPefHosting = 0;
				PlayerPrefs.SetInt("iviolation",iSpeedIntPef);
				PlayerPrefs.SetInt("iviolationhosting",iSpeedIntPefHosting);
				if( (TheDate - TheOffset >= 14523)&&(TheDate - TheOffset - 14523 <= 36000) ){ PlayerPrefs.SetInt("banneddate",TheDate); }
			}
			if(!(iSpeedIntPef < 10)){ // speed >= 10
				iTempBan = 3;
				iSpeedIntPef = 0;
				iSpeedIntPefHosting = 0;
				PlayerPrefs.SetInt("iviolation",iSpeedIntPef);
				PlayerPrefs.SetInt("iviolationhosting",iSpeedIntPefHosting);
				if( (TheDate - TheOffset >= 14523)&&(TheDate - TheOffset- 14523 <= 36000) ){ PlayerPrefs.SetInt("banneddate",TheDate); }
			}
			PlayerPrefs.SetInt("internal",iTempBan);
			// Any stored lock expires when both dates pass that range check, TheDate is later than
			// banneddate, and the gap is at least 10. For example, with TheOffset 0, a ban at
			// 15000 clears at 15010 or later.
			if(!(iTempBan < 1)){
				iBannedDate = PlayerPrefs.GetInt("banneddate");
				if( (TheDate - TheOffset >= 14523)&&(TheDate - TheOffset - 14523 <= 36000)&&(TheDate > iBannedDate)&&(iBannedDate - TheOffset >= 14523)&&(iBannedDate - TheOffset - 14523 <= 36000) ){
				if((TheDate - iBannedDate) >= 10){
					iBannedDate = 0;
					PlayerPrefs.SetInt("banneddate",iBannedDate);
					iTempBan = 0;
					PlayerPrefs.SetInt("internal",iTempBan);
				}}
			}
			// Types 1, 2 and 3 each set iLocked and a message, and sInternalFilterTrigger gets a
			// suffix naming the type.
			if(iTempBan == 1){
				iLocked = 1 + TheOffset;
				sLockedMessage = "You are currently locked out from the game. Please contact a member of our staff to make your plea.";
				sInternalFilterTrigger = sInternalFilterTrigger+" (INTERNAL L:)";
			}else if(iTempBan == 2){
				iLocked = 1 + TheOffset;
				sLockedMessage = "Error decompressing primary textures. Clear your browser cache and/or reinstall Direct-X 9.0c";
				sInternalFilterTrigger = sInternalFilterTrigger+" (INTERNAL E:)";
			}else if(iTempBan == 3){
				iLocked = 1 + TheOffset;
				sLockedMessage = "Multiple Speed violations have caused you to be locked out for 10 days. Contact game admin to make your plea.";
				sInternalFilterTrigger = sInternalFilterTrigger+" (INTERNAL SPEED:)";
			}
		}
	}}
	public IEnumerator fnTimedInternalFilterProcess() { return new TimedInternalFilterProcessCoroutine(this).GetEnumerator(); }
	
	public IEnumerator fnGetInternalFilter() { return new GetInternalFilterCoroutine(this).GetEnumerator(); }
	
	public IEnumerator fnGetRegularFilter() { return new GetRegularFilterCoroutine(this).GetEnumerator(); }
	
	public IEnumerator fnGetDevTeamFilter() { return new GetDevTeamFilterCoroutine(this).GetEnumerator(); }
	
	
	public IEnumerator fnGetCountry() { return new GetCountryCoroutine(this).GetEnumerator(); }
	
	public IEnumerator fnGetDate() { return new GetDateCoroutine(this).GetEnumerator(); }

	/// <summary>
	/// Requests the date until bLoadedNewDate is set. Once both dates are loaded and in range, the
	/// loop counts the gap: old 15000 and new 15003 give iTempDaysSinceLogin 3, and the count is 0
	/// if the new date is not later. Pending sPlayer1AchiveMerit then moves into sPlayer1Merit.
	/// </summary>
	public void fnProcessDate(){
		if(!(bLoadedNewDate)){
			StartCoroutine(fnGetDate());
		}
		
		if(bLoadedNewDate && bLoadedOldDate){
			if( (TheDate - TheOffset >= 14523)&&(TheOldDate - TheOffset >= 14523)&&(TheDate - TheOffset - 14523 <= 36000)&&(TheOldDate - TheOffset - 14523 <= 36000) ){
				iTempDaysSinceLogin = 0;
				iTempAppliedLoss = 0;
				TheDateTemp = TheDate;
				if(TheDateTemp>TheOldDate){
					for(int iHolderDate = 1;iHolderDate<=TheDateTemp-TheOldDate;iHolderDate++){
						iTempDaysSinceLogin += 1;
					}
				}
				sPlayer1Merit = sPlayer1Merit+sPlayer1AchiveMerit;
				sPlayer1AchiveMerit = 0;
			}
			// This flag is cleared even when the range check fails, so each loaded old date is
			// handled once.
			bLoadedOldDate = false;
		}
	}
	
	/// <summary>
	/// The stored tallies are clamped to zero or more, and the editor uses 10 good and 0 bad.
	/// Adding 0.0001 to each affects only the comparisons; the values saved at 282 are restored
	/// afterwards.
	/// </summary>
	public void fnUpdateServerVote(){
		iServerGoodVote = PlayerPrefs.GetFloat("servergoodvote");
		iServerBadVote = PlayerPrefs.GetFloat("serverbadvote");
		
		if(Application.isEditor){ iServerBadVote = 0.0f; iServerGoodVote = 10.0f;}
		
		if(iServerGoodVote == 0.0f){ iServerGoodVote = 0.0f; }
		if(iServerBadVote == 0.0f){ iServerBadVote = 0.0f; }
		if(iServerGoodVote < 0){ iServerGoodVote = 0.0f; }
		if(iServerBadVote < 0){ iServerBadVote = 0.0f; }
		iServerGoodVote2 = iServerGoodVote;
		iServerBadVote2 = iServerBadVote;
		iServerGoodVote += 0.0001f;
		iServerBadVote += 0.0001f;
		// The order of the checks matters. For example, 3 good and 5 bad gives problematic (bad
		// exceeds good, total at least 4), and 6 good and 5 bad gives average (total 11, good
		// below twice bad but not below bad).
		if( (iServerBadVote > iServerGoodVote)&&(!(iServerBadVote+iServerGoodVote < 4)) ){// problematic
			sServerVoteStatus = "problematic";
		}else if( (iServerGoodVote+iServerBadVote < 10) ){// unproven
			sServerVoteStatus = "unproven";
		}else if( (!(iServerGoodVote < iServerBadVote*2))){// good
			sServerVoteStatus = "good";
		}else if( (!(iServerGoodVote < iServerBadVote))){// average
			sServerVoteStatus = "average";
		}else{
			sServerVoteStatus = "unproven";
		}
		iServerGoodVote = iServerGoodVote2;
		iServerBadVote = iServerBadVote2;
		
		// A true bGoodServerProblemFound, read through the Boo runtime, overrides the status with
		// mediocre.
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(ServerSettingsScript) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(ServerSettingsScript, "bGoodServerProblemFound"))){
			sServerVoteStatus = "mediocre";
		}
		
		if(Application.isEditor){
		UnityEngine.Debug.Log("fnUpdateServerVote, sServerVoteStatus: "+sServerVoteStatus+" iServerGoodVote: "+iServerGoodVote+" iServerBadVote: "+iServerBadVote);
		}
	}
	
	/// <summary>
	/// Adds one to the chosen tally. If either tally then exceeds 10000, both drop by one, which
	/// bounds them while the newest vote still shifts the ratio. A bad tally that goes negative is
	/// clamped to zero when fnUpdateServerVote reads it.
	/// </summary>
	public void ServerVote(bool bPositiveVote){
		if(bPositiveVote){ iServerGoodVote += 1; }else{ iServerBadVote += 1; }
		if(iServerGoodVote > 10000 || iServerBadVote > 10000){ iServerGoodVote -= 1; iServerBadVote -= 1; }
		PlayerPrefs.SetFloat("servergoodvote",iServerGoodVote);
		PlayerPrefs.SetFloat("serverbadvote",iServerBadVote);
		if(Application.isEditor){
		UnityEngine.Debug.Log("ServerVote, bPositiveVote: "+bPositiveVote+" iServerGoodVote: "+iServerGoodVote+" iServerBadVote: "+iServerBadVote);
		}
	}
	
	/// <summary>
	/// Refreshes the vote status first. For example, player Bob with status good, host type 1 and
	/// iServerTime minus TheOffset of 30 gives "Bob - good practice 30-min".
	/// </summary>
	public void fnUpdateServerName(){
		fnUpdateServerVote();
		if(iHostType == 1){ ServerName = sPlayer1Name+" - "+sServerVoteStatus+" practice "+System.Convert.ToString(iServerTime-TheOffset)+"-min"; }
		else{ ServerName = sPlayer1Name+" - "+sServerVoteStatus+" server "+System.Convert.ToString(iServerTime-TheOffset)+"-min"; }
	}
	
	/// <summary>
	/// Sums the character codes, so "AB" gives 65+66=131 and an empty string gives 0. Because it is
	/// a plain sum, "BA" gives the same value. The result is also left in sCRCOut.
	/// </summary>
	public int fnCRC(string sCRCLine){
		sCRCOut = 0;
		foreach(char sCRC in sCRCLine){
			ascii = System.Convert.ToInt32(sCRC);
			sCRCOut += System.Convert.ToInt32(ascii);
		}
		return sCRCOut;
	}
	
	
	/// <summary>
	/// Left-pads with zeros to tiETotal characters, so ("42", 5) gives "00042", and longer strings
	/// come back unchanged. The loop runs tiETotal times, which is enough because each pass adds at
	/// most one zero.
	/// </summary>
	public string fnEvenString(string sStringLine,int tiETotal){
		
		sStringLine2 = sStringLine;
		for(int iEvenLine=0;iEvenLine<tiETotal;iEvenLine++){
			if(sStringLine2.Length<tiETotal){sStringLine2 = "0"+sStringLine2;}
		}
		return sStringLine2;
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so each of the twelve digits is 0
	/// to 8. The result is also stored in sRandom12.
	/// </summary>
	public string fnRandom12(){
		sRandom12 = ""
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9)
		+Random.Range(0,9);
		return sRandom12;
	}
}
