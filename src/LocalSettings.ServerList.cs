/*
 * Builds and draws the multiplayer server browser from ServerData. fnNewServerListData copies each
 * server's fields into parallel lists indexed by its position in ServerData, and puts those
 * positions into five category lists. fnDisplayActualListData calls GUILayout, so it must run
 * inside OnGUI. It draws one row per server, either from the category list chosen by
 * iShowServerType (when iNewServerListData >= 1) or by classifying ServerData entries as it goes.
 * Both methods share counters, the unproven tally and scratch fields such as element, numplayers
 * and sComment, and the snapshot reflects ServerData only as of the last fnNewServerListData call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;


public partial class LocalSettings : MonoBehaviour {

	/// <summary>
	/// Rebuilds the snapshot by clearing the lists and appending each entry's index to one category
	/// list. The first matching rule wins: full (5), comment containing "unproven server" (2), game
	/// name containing perfect, good, reliable or average (1), "unproven" (3, or 4 once
	/// iUnprovenCount exceeds 6), anything else (4). Example: game name "x good" with 2 of 8
	/// players lands in list 1.
	/// </summary>
	public void fnNewServerListData	(){
		// Null or empty data leaves every list cleared.
		if (ServerData == null) { 
			fnClearNewHostListArray(); 
		} else {
			iServerDataTotal = ServerData.Length; 
			iTotalFullServers2 = 0; 
			iTotalServers2 = 0;
			if (iServerDataTotal == 0) { 
				fnClearNewHostListArray(); 
			} else {
				if (iServerDataTotal != 0){
					fnClearNewHostListArray(); 
					for (iServerLoop = 0; iServerLoop < iServerDataTotal; iServerLoop++){
						iTotalServers2+=1;
						element = ServerData[iServerLoop];
						aMSPlayerLimit.Add(element.playerLimit);
						aMSConnectedPlayers.Add(element.connectedPlayers);
						aMSGameName.Add(element.gameName);
						aMSComment.Add(element.comment);
						aMSUseNat.Add(element.useNat);
						aMSIP.Add(element.ip);
						aMSPort.Add(element.port);
						// These scratch fields are shared with fnDisplayActualListData and hold
						// the last entry once the loop ends.
						iPlayerLimit = element.playerLimit;
						iConnectedPlayers = element.connectedPlayers;
						sGameName = element.gameName;
						sComment = element.comment;
						// For these limits both counts drop by one: 4 connected with limit 5 shows
						// "3 / 4".
						if (iPlayerLimit==3 || iPlayerLimit==5 || iPlayerLimit==7 || iPlayerLimit==9 || iPlayerLimit==11 || iPlayerLimit==15 || iPlayerLimit==17 || iPlayerLimit==33) {
							numplayers = ((iConnectedPlayers - 1) + " / " + (iPlayerLimit - 1));
						} else {
							numplayers = iConnectedPlayers + " / " + iPlayerLimit;
						}
						bFullServer = false;
						// Fullness uses the raw counts, not the adjusted display ones, so 5 of 5
						// is full even though it shows "4 / 4".
						if (iConnectedPlayers >= iPlayerLimit){ bFullServer = true; iTotalFullServers2+=1; }
						iTServerType = 0;
						if (iTServerType==0 && bFullServer){ iTServerType = 5; }
						if (iTServerType==0 && sComment.Contains("unproven server")){ iTServerType = 2; }
						if (iTServerType==0 && (sGameName.Contains("perfect") || sGameName.Contains("good"))){ iTServerType = 1; }
						if (iTServerType==0 && (sGameName.Contains("reliable") || sGameName.Contains("average") || sGameName.Contains("good"))){ iTServerType = 1; }
						// iUnprovenCount is only read here; it grows in fnDisplayActualListData as
						// type-3 rows are drawn.
						if (iTServerType==0){ if (sGameName.Contains("unproven")){ if (iUnprovenCount > 6){ iTServerType = 4; } else { iTServerType = 3; } 
						} else if (sGameName.Contains("problematic") || sGameName.Contains("mediocre")){ iTServerType = 4; } }
						if (iTServerType==0){ iTServerType = 4; }
						if (iTServerType==1) { aMSServerType1.Add(iServerLoop); } 
						else if (iTServerType==2) { aMSServerType2.Add(iServerLoop); } 
						else if (iTServerType==3) { aMSServerType3.Add(iServerLoop); } 
						else if (iTServerType==4) { aMSServerType4.Add(iServerLoop); } 
						else if (iTServerType==5) { aMSServerType5.Add(iServerLoop); } 
					}
				}
			}
			// Space-separated sizes of lists 1 to 5, e.g. "2 0 1 3 1".
			sMSTypeArrays = aMSServerType1.Length.ToString() + " " + aMSServerType2.Length.ToString() + " " + aMSServerType3.Length.ToString() + " " + aMSServerType4.Length.ToString() + " " + aMSServerType5.Length.ToString();
			
			// One-time switch: the first list with servers that arrives while iFPS is 10 or less
			// and a filter is set drops iShowFilter to 0, and the flag stops it repeating.
			if (bAutoSelectShowingAllServer == false){
				if (iTotalServers2 >= 1 && iFPS <= 10 && iShowFilter >= 1){
					bAutoSelectShowingAllServer = true; 
					iShowFilter = 0;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Draws the server rows with their player counts, quality bar and a join button or a
	/// locked/full label. Totals are recomputed on every call, while iShownServersCount,
	/// iGoodServersCount and iUnprovenCount are only incremented here.
	/// </summary>
	public void fnDisplayActualListData (){
		TempSpace = 20; 
		iTotalServers = 0; 
		iTotalFullServers = 0;
		
		if (ServerData != null){
			// Snapshot mode: aMSServerType points at the list picked by iShowServerType, with any
			// other value falling back to list 4. Its entries index both the parallel lists and
			// ServerData.
			if (iNewServerListData >= 1){
				iTotalServers = aMSPlayerLimit.Length;
				iTotalFullServers = iTotalFullServers2; 
				if (iShowServerType==1) { iServerDataTotal = aMSServerType1.Length; aMSServerType = aMSServerType1; }
				else if (iShowServerType==2) { iServerDataTotal = aMSServerType2.Length; aMSServerType = aMSServerType2; }
				else if (iShowServerType==3) { iServerDataTotal = aMSServerType3.Length; aMSServerType = aMSServerType3; }
				else if (iShowServerType==4) { iServerDataTotal = aMSServerType4.Length; aMSServerType = aMSServerType4; }
				else if (iShowServerType==5) { iServerDataTotal = aMSServerType5.Length; aMSServerType = aMSServerType5; }
				else { iServerDataTotal = aMSServerType4.Length; aMSServerType = aMSServerType4; }
				
			} else {
				// Raw mode walks every ServerData entry and filters by category further down.
				iServerDataTotal = ServerData.Length; 
			} 
			if (iServerDataTotal != 0){
				for (iServerLoop = 0; iServerLoop < iServerDataTotal; iServerLoop++){
					if (iNewServerListData <= 0){ iTotalServers+=1; }
					// Once iShownServersCount reaches iShowMaxServers, the loop index is pushed to
					// the end. The rest of this pass still runs, but the check below skips
					// drawing, and the increment then ends the loop.
					if (iShownServersCount < iShowMaxServers){
						if (iNewServerListData >= 1){
							iPlayerLimit = (int)aMSPlayerLimit[(int)aMSServerType[iServerLoop]];
							iConnectedPlayers = (int)aMSConnectedPlayers[(int)aMSServerType[iServerLoop]];
							sGameName = (string)aMSGameName[(int)aMSServerType[iServerLoop]];
							sComment = (string)aMSComment[(int)aMSServerType[iServerLoop]];
						} else {
							element = ServerData[iServerLoop];
							iPlayerLimit = element.playerLimit;
							iConnectedPlayers = element.connectedPlayers;
							sGameName = element.gameName;
							sComment = element.comment;
						}
					} else { iServerLoop = iServerDataTotal; } // break
					
					bRefreshedListOnce = true;
					if (iShownServersCount < iShowMaxServers){
					
						if (iPlayerLimit==3 || iPlayerLimit==5 || iPlayerLimit==7 || iPlayerLimit==9 || iPlayerLimit==11 || iPlayerLimit==15 || iPlayerLimit==17 || iPlayerLimit==33) {
							numplayers = ((iConnectedPlayers - 1) + " / " + (iPlayerLimit - 1));
						} else {
							numplayers = (iConnectedPlayers + " / " + iPlayerLimit);
						}
						bFullServer = false;
						if (iConnectedPlayers >= iPlayerLimit){ bFullServer = true; if (iNewServerListData <= 0){ iTotalFullServers+=1; } } // optimized away at the earlier stage
						if (iNewServerListData >= 1){ iTServerType = iShowServerType; } // optimized away at the earlier stage
						
						// optimized away at the earlier stage -> process each server once and put it in the appropriate array -> to be displayed when the user has to it selected
						if (iNewServerListData <= 0){		
							// Raw-mode classification, with the same rule order as
							// fnNewServerListData.
							iTServerType = 0;
							if (iTServerType==0 && bFullServer){ iTServerType = 5; }
							if (iTServerType==0 && sComment.Contains("unproven server")){ iTServerType = 2; }
							if (iTServerType==0 && (sGameName.Contains("perfect") || sGameName.Contains("good"))){ iTServerType = 1; } //perfect=perfectly stable servers; good=good quality servers
							if (iTServerType==0 && (sGameName.Contains("reliable") || sGameName.Contains("average") || sGameName.Contains("good"))){ iTServerType = 1; }
							if (iTServerType==0){ if (sGameName.Contains("unproven")){ if (iUnprovenCount > 6){ iTServerType = 4; } else { iTServerType = 3; } } // shows max 6 unproven servers else shows them as problematic servers
							else if (sGameName.Contains("problematic") || sGameName.Contains("mediocre")){ iTServerType = 4; } }
							if (iTServerType==0){ iTServerType = 4; }
						}
						
						// In snapshot mode every row of the chosen list is drawn; in raw mode only
						// rows whose category equals iShowServerType are drawn.
						if (iShowServerType==iTServerType || iNewServerListData >= 1){
							// The split keeps empty tokens, so a double space shifts positions.
							// Token 0 is the shown name, 2 the quality word, 3 is "practice" for
							// practice games, and an optional 4 is shown when it contains "min".
							// Comments with fewer than four tokens draw nothing and do not count
							// towards iShownServersCount.
							aJoinComment = sComment.Split(new string[] {" "}, StringSplitOptions.None);
							if (aJoinComment.Length>=4){
								// These tallies grow only with drawn rows; once iUnprovenCount
								// exceeds 6, later unproven servers are classed as 4.
								if (iTServerType==1 || iTServerType==2){ iGoodServersCount += 1; 
								} else if (iTServerType==3){ iUnprovenCount += 1; }
								
								GUILayout.BeginHorizontal();
									fnCountryFlags (); 
									GUILayout.Label((string)aJoinComment[0]);
									GUILayout.FlexibleSpace();
									// Needed because sJCTemp still holds the previous row's token
									// 2, which would otherwise be tested for "min" when token 4 is
									// absent.
									sJCTemp = string.Empty; // important
									if (aJoinComment.Length>=5){ sJCTemp = (string)aJoinComment[4]; } 
									// Example: tokens "Name a good practice 20-min" with 2 of 9
									// connected give "1 / 8  20-min  (practice)".
									if ((string)aJoinComment[3]=="practice"){ if (sJCTemp.Contains("min")){ GUILayout.Label(numplayers + "  " + sJCTemp + "  (practice)");
									} else { GUILayout.Label(numplayers + "  (practice)"); } }
									else { 
										if (sJCTemp.Contains("min")){ GUILayout.Label(numplayers + "  players  " + sJCTemp);
										} else { GUILayout.Label(numplayers + "  players"); } }
									GUILayout.FlexibleSpace();
									iShownServersCount += 1;
									sJoinButtonPrefix = "unknown";
									sJCTemp = (string)aJoinComment[2];
									// Token 2 picks the bar texture and the word used in the join
									// button; an unmatched word gets the orange bar and "unknown".
									if (sJCTemp.Contains("good") || sJCTemp.Contains("perfect")){ 	
										GUILayout.Label((Texture2D)JoinGameBarGreen);
										sJoinButtonPrefix = "good";
									} else if (sJCTemp.Contains("reliable") || sJCTemp.Contains("average")){ 
										GUILayout.Label((Texture2D)JoinGameBarYellow);
										sJoinButtonPrefix = "average";
									} else if (sJCTemp.Contains("unproven")){ 
										GUILayout.Label((Texture2D)JoinGameBarOrange);
										sJoinButtonPrefix = "unknown";
									} else if (sJCTemp.Contains("mediocre")){ 
										GUILayout.Label((Texture2D)JoinGameBarOrange);
										sJoinButtonPrefix = "unstable";
									} else if (sJCTemp.Contains("problematic")){ 
										GUILayout.Label((Texture2D)JoinGameBarRed);
										sJoinButtonPrefix = "laggy";
									} else { 
										GUILayout.Label((Texture2D)JoinGameBarOrange);
									}
									GUILayout.Label("  ");
									
									bFoundTimedOutServer3 = false;
									// A row is locked when any entry of aTimedOutServerNames2 is a
									// substring of its name. Locked wins over full, and neither
									// state shows a join button.
									if (aTimedOutServerNames2.Length >= 1){
										foreach (string aName in aTimedOutServerNames2){
											if (((string)aJoinComment[0]).Contains(aName)){ bFoundTimedOutServer3 = true; }
										}
									}
									if (bFoundTimedOutServer3){
										if ((string)aJoinComment[3]=="practice"){ GUILayout.Label("-------- LOCKED PRACTICE --------");
										} else { GUILayout.Label("----------- LOCKED  GAME -----------"); }
									} else if (bFullServer){
										if ((string)aJoinComment[3]=="practice"){ GUILayout.Label("----------- FULL PRACTICE -----------");
										} else { GUILayout.Label("-------------- FULL  GAME --------------"); }
									} else { 
										if ((string)aJoinComment[3]=="practice"){ sJoinButtonPrefix = "join " + sJoinButtonPrefix + " practice";
										} else sJoinButtonPrefix = "join " + sJoinButtonPrefix + " game";
										// On click, the joined name, timer, chat, waiting state,
										// score and list view are reset before connecting.
										if(GUILayout.Button (sJoinButtonPrefix)) {
											sJoinedServerName = (string)aJoinComment[0]; 
											iSinceJoinedGame = 0; 
											aChat.Clear();
											StartCoroutine(fnPleaseWait(12));
											fnResetLocalScore (); 
											iShowServerList = 0 + TheOffset; 
											if (iNewServerListData >= 1){ 
												if (Application.isEditor){ 
													sNewServerListDebug = "iServerLoop: " + iServerLoop;
													if ((bool)aMSUseNat[(int)aMSServerType[iServerLoop]]){ sNewServerListDebug += ", UseNat = TRUE "; }
													else { sNewServerListDebug += ", UseNat = FALSE "; }
													sNewServerListDebug = sNewServerListDebug + ", IP: "+ aMSIP[(int)aMSServerType[iServerLoop]];
													sNewServerListDebug = sNewServerListDebug + ", IP: "+ aMSPort[(int)aMSServerType[iServerLoop]];
												}
												// ServerData may have changed since the snapshot. If
												// the entry at the stored index still carries the
												// same comment, or one containing it, its own
												// address is used; otherwise the snapshot's useNat,
												// IP and port are used.
												element = ServerData[(int)aMSServerType[iServerLoop]];
												if (element.comment == sComment || (element.comment.Contains(sComment))){
													if (Application.isEditor){ UnityEngine.Debug.Log("Joining Game via: ELEMENT"); }
													Network.useNat = element.useNat;
													Network.Connect(element.ip, element.port); 
												} else {
													if (Application.isEditor){ UnityEngine.Debug.Log("Joining Game via: ARRAY"); }
													Network.useNat = (bool)aMSUseNat[(int)aMSServerType[iServerLoop]];
													Network.Connect((string)aMSIP[(int)aMSServerType[iServerLoop]], (int)aMSPort[(int)aMSServerType[iServerLoop]]); 
												} 
											} else { // iNewServerListData = 0
												// In raw mode, element is still the entry read for
												// this row.
												Network.useNat = element.useNat;
												Network.Connect(element.ip, element.port); 
											}
										}
									}
									GUILayout.Space(140);
								GUILayout.EndHorizontal();
							}
						}
					}
				}
			}
		}
	}

	
	
	/// <summary>
	/// Draws 20 fake rows that cycle through four name lengths and quality styles via iFDLToggle
	/// (1, 2, 3, 4, 1, ...). For example, i=4 gives "[CLAN]Longest12344", "1/2  40-min
	/// (practice)", a red bar and "laggy". Totals and iShownServersCount are updated as for real
	/// rows, but the join button does nothing.
	/// </summary>
	public void fnDebugListData (){ // to emulate servers - fake serverlist for debugging
		TempSpace = 20; 
		iTotalServers = 0; 
		iTotalFullServers = 0;
		iFDLToggle = 0;
		for (int i = 1; i <= 20; ++i){
			iTotalServers+=1;	
			iShownServersCount += 1;
			
			iFDLToggle++;
			if (iFDLToggle > 4){ iFDLToggle = 1; }
			GUILayout.BeginHorizontal();
				sGameName = "null";
				fnCountryFlags ();
				if (iFDLToggle==1){ GUILayout.Label("Short" + i.ToString());
				}else if (iFDLToggle==2){ GUILayout.Label("BitLonger" + i.ToString()); 
				}else if (iFDLToggle==3){ GUILayout.Label("LongerStill456" + i.ToString()); 
				}else if (iFDLToggle>=4){ GUILayout.Label("[CLAN]Longest1234" + i.ToString()); 
				}
				GUILayout.FlexibleSpace();
				if (iFDLToggle>=4){ GUILayout.Label("1/2" + "  " + (i*10).ToString() + "-min  (practice)");
				} else { GUILayout.Label("1/4" + "  players  " + (i*10).ToString() + "-min"); }
				GUILayout.FlexibleSpace();
				sJoinButtonPrefix = "unknown";
				if (iFDLToggle==1){ GUILayout.Label((Texture2D)JoinGameBarGreen); sJoinButtonPrefix = "good"; 
				} else if (iFDLToggle==2){ GUILayout.Label((Texture2D)JoinGameBarYellow); sJoinButtonPrefix = "average";
				} else if (iFDLToggle==3){ GUILayout.Label((Texture2D)JoinGameBarOrange); sJoinButtonPrefix = "unknown";
				} else if (iFDLToggle>=4){ GUILayout.Label((Texture2D)JoinGameBarRed); sJoinButtonPrefix = "laggy";
				} else { GUILayout.Label((Texture2D)JoinGameBarOrange); sJoinButtonPrefix = "unknown"; }
				
				GUILayout.Label("  ");
				// The padding width depends on the prefix word.
				if (sJoinButtonPrefix=="good"){ sJoinButtonPrefix = "      join   " + sJoinButtonPrefix + "   game         "; 
				} else if (sJoinButtonPrefix=="laggy"){ sJoinButtonPrefix = "     join  " + sJoinButtonPrefix + "  game       "; 
				} else if (sJoinButtonPrefix=="average"){ sJoinButtonPrefix = " join " + sJoinButtonPrefix + " game  ";
				} else { sJoinButtonPrefix = "join " + sJoinButtonPrefix + " game"; }
					
				if(GUILayout.Button (sJoinButtonPrefix)) { }
				GUILayout.Space(140);
			GUILayout.EndHorizontal();
		}
	}
	
	
	
	/// <summary>
	/// Wraps a TimedMasterServerPollCoroutine built with this component so it can be passed to
	/// StartCoroutine.
	/// </summary>
	public IEnumerator fnTimedMasterServerPoll() { return new TimedMasterServerPollCoroutine(this).GetEnumerator(); }

}
