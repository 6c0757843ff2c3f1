// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.FiltersAndChecks.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;

// The second [Serializable] (LocalSettings.cs keeps one); it stood on this piece's class.
[System.Serializable]
public partial class LocalSettings
{
	// Not built: the Boo generator GetDateCoroutine (LocalSettings.DownloadCoroutines.cs) is this coroutine's body (ifnGetDateState, date.php, bLoadedNewDate); fnGetDate launches it
	public IEnumerator fnGetDate(){
		string sGameFile = "http://ipinfo.io/json#"+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			iFLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
						if(aline.Contains("country")){
							UnityEngine.Debug.Log(aline);
						}
						
						if(aline.Contains("Date")){
							TheDate = System.Convert.ToInt32(ascii)
								+ browserTestDateConsistency.iDateDayLeeway // mine dates for criteria
								+ fnCRC(System.Convert.ToString(System.DateTime.Now.Day)
								+System.Convert.ToString(System.DateTime.Now.Month)
								+System.Convert.ToString(System.DateTime.Now.Year));
							break;
						}
				}
				
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: the Boo generator GetCountryCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnGetCountryState, fills TheCountry); this copy downloads and keeps nothing
	public IEnumerator fnGetCountry(){  
		string sGameFile = "http://filters.example/filters/whitelist.txt?v="+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			iFLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iFLineCount += 1;
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
							break;
					}
				}
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: the Boo generator GetDevTeamFilterCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnGetDevTeamFilterState, fills sDevTeamFilter); this copy downloads and keeps nothing
	public IEnumerator fnGetDevTeamFilter(){  
		string sGameFile = "http://filters.example/filters/devteam.txt?v="+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			iFLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iFLineCount += 1;
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
							break;
					}
				}
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: the Boo generator GetRegularFilterCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnGetRegularFilterState, fills sRegularFilter); this copy downloads and keeps nothing
	public IEnumerator fnGetRegularFilter(){  
		string sGameFile = "http://filters.example/filters/filtersub.txt?v="+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			iFLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iFLineCount += 1;
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
						if((aline.StartsWith("<")) && (aline.Contains(">"))){}else{
							break;
						}
					}
				}
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: the Boo generator GetInternalFilterCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnGetInternalFilterState, fills aInternalFilter); this copy overwrites TheDate and uses browserTestDateConsistency, a class that exists nowhere
	public IEnumerator fnGetInternalFilter(){  
		string sGameFile = "http://filters.example/filters/filter.txt?v="+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			iFLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iFLineCount += 1;
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
						if((aline.StartsWith("<")) && (aline.Contains(">"))){}else{
							TheDate = System.Convert.ToInt32(ascii)
								+ browserTestDateConsistency.iDateDayLeeway // mine dates for criteria
								+ fnCRC(System.Convert.ToString(System.DateTime.Now.Day)
								+System.Convert.ToString(System.DateTime.Now.Month)
								+System.Convert.ToString(System.DateTime.Now.Year));
							break;
						}
					}
				}
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: the Boo generator TimedInternalFilterProcessCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnTimedInternalFilterProcessState guard, refresh every 600 s); this copy, started by Update every frame, has no guard
	public IEnumerator fnTimedInternalFilterProcess(){
	while(true){
		if(bLoadedNewDate){break;}
		if(bLoggedIn){break;}
		yield return null;
	}
		fnProcessInternalFilter();
		yield return null;
	}

	// Not built: the Boo generator GetSFXFilterCoroutine (LocalSettings.DownloadCoroutines.cs) is the body (ifnGetSFXFilterState, fills sSFXFilter); this copy never fills sSFXFilter
	public IEnumerator fnGetSFXFilter(){  
		string sGameFile = "http://filters.example/filters/filter.txt?v="+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			int iCleanFilterLineCount = 0;

			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iCleanFilterLineCount += 1;
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
							if(aline.StartsWith(">") && aline.Contains("<")){
								sStringLine2 = aline.Substring(1);
								int iEvenPoint = sStringLine2.IndexOf("<");
								sStringLine2 = aline.Substring(1,iEvenPoint);
								sStringLine2 = sStringLine2.Replace(" ","");;
								if(iEvenPoint > 15){ iEvenPoint = 15; }
								ascii = iEvenPoint + TheOffset;
								string aline3 = sStringLine2+System.Convert.ToInt32(ascii);
								aline3 = aline3.ToLower();
								sCRCOut = fnCRC(aline3);
								string aline4 = ""+sCRCOut; // does not repeat
								string aline5 = sStringLine2+"saltplaceholder"+aline4;
								string sLowerLine = aline.ToLower();
								int iLoadedCRC = 0;
								int.TryParse(sLowerLine,out iLoadedCRC);
								int iCalculatedCRC = 0;
								int.TryParse(aline5,out iCalculatedCRC);
								if(iLoadedCRC != iCalculatedCRC){
									UnityEngine.Debug.Log(iCalculatedCRC);
								}else{
									if(sStringLine2 == "sampleadmin"){ sStringLine2 = "today"; }
									if(GameObject.Find("EffectScript")){ if(sStringLine2 == ""){ sStringLine2 = "ya ya"; } } // fake test activator
									sLockedMessage = sStringLine2;
								}
							}
					}
				}	
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: the Boo generator GetCleanFilterCoroutine (LocalSettings.DownloadCoroutines.cs, completed) is the body (ifnGetCleanFilterState, fills sCleanFilter)
	public IEnumerator fnGetCleanFilter(){  
		string sGameFile = "http://filters.example/filters/filter.txt?v="+Random.Range(111,555)+"x"+"SL"+Random.Range(1212,5151);
		string sFileStringSprite= sGameFile;
		while(true){
			string[] aFilter;
			WWW www = new WWW(sFileStringSprite);
			yield return www;
			int iCleanFilterLineCount = 0;
			if(www.error == null){
				aFilter = www.text.Split('\n');
				foreach(string aline in aFilter){
					iCleanFilterLineCount += 1;
					if( aline.Length > 2 && !(aline.StartsWith("--")) ){
							if(aline.StartsWith("<") && aline.Contains(">")){
								sStringLine2 = aline.Substring(1);
								int iEvenPoint = sStringLine2.IndexOf(">");
								if(iEvenPoint<0){
									sStringLine2 = "(string error)";
								}else{
									sStringLine2 = aline.Substring(1,iEvenPoint);
									sStringLine2 = sStringLine2.Replace(" ","");
								}
								if(iEvenPoint > 15){ iEvenPoint = 15; }
								ascii = iEvenPoint + TheOffset;
								string aline3 = sStringLine2+System.Convert.ToInt32(ascii);
								aline3 = aline3.ToLower();
								sCRCOut = fnCRC(aline3);
								string aline4 = ""+sCRCOut; // does not repeat
								string aline5 = sStringLine2+"SALTPLACEHOLDER"+aline4;
								string sLowerLine = aline.ToLower();
								int iLoadedCRC = 0;
								int.TryParse(sLowerLine,out iLoadedCRC);
								int iCalculatedCRC = 0;
								int.TryParse(aline5,out iCalculatedCRC);
								if(iLoadedCRC != iCalculatedCRC){
									UnityEngine.Debug.Log(iCalculatedCRC);
								}else{
									if(sPlayer1Name != null){
										if(!(sPlayer1Name.Length < 1)){
											int iPlayer1Length = sPlayer1Name.Length;
											if(iPlayer1Length == sStringLine2.Length){
											sStringLine2 = sStringLine2.ToLower();
											string sPlayer1Name2 = sPlayer1Name.ToLower();
												if(sStringLine2.Contains(sPlayer1Name2) || sPlayer1Name2.Contains(sStringLine2)){
													iLocked = 1 + TheOffset;
													sLockedMessage = "Your account is currently banned. Please contact a member of our staff to make your plea.";
													sInternalFilterTrigger = sStringLine2;
												}
											}
										}
									}
								}
							}
					}
				}	
				yield break;
				}
			else{ yield break; }
		}
	}

	// Not built: these 42 fields are declared again, same types and modifiers, in LocalSettings.cs, which is built
	public string sPlayer1Name;
	public int sPlayer1Merit;
	public string ServerName;
	
	bool bLoadedOldDate;
	int TheOffset;
	string sPassword;
	object ServerSettingsScript;
	int iFLineCount;
	string sFTestLine1;
	string sFTestLine2;
	int iUnbanType; // 1 == unlock
	int iBanType; // 1 == L: 2 == E:
	int iTempBan;
	string sInternalFilterTrigger;
	int iHostMaxPlayerRestriction;
	int iBannedDate;
	UnityScript.Lang.Array aInternalFilter;
	int TheDateTemp;
	int TheOldDate;
	int iTempDaysSinceLogin;
	int iTempAppliedLoss;
	float iServerGoodVote;//Good vote
	float iServerBadVote;//Bad vote
	float iServerGoodVote2;
	float iServerBadVote2;
	string sServerVoteStatus;// good, average, problematic, unproven, mediocre
	int iServerTime;
	
	int sCRCOut;
	object ascii;
	string sStringLine2;
	string sRandom12;
	int iSpeedIntPef;
	int iSpeedIntPefHosting;
	int sPlayer1AchiveMerit;
	int iHostType;// 1 = practice
	
	public bool bLoadedNewDate;
	public int TheDate;
	
	public string myIP;
	public int iLocked;
	public string sLockedMessage;
	public bool bKong;
	bool bLoggedIn;
}
