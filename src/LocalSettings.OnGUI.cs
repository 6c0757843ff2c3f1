/*
 * Draws the immediate-mode menu layer each GUI pass, along with helpers that raise a message box
 * and pick a country flag. A lock state takes over the whole screen: it steps the client out of
 * network, login and fullscreen in turn, then shows the lock message. Otherwise each panel has a
 * show flag kept relative to TheOffset and a nullable rect; a null rect means "work out the
 * placement again", and a *ToFront bool raises the window once after it opens. Every panel passes
 * fnSettingsWindow as its draw callback with its own window id, so that callback receives the id
 * to tell them apart.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class LocalSettings : MonoBehaviour
{
	  /// <summary>
	  /// Unity calls this several times per frame, so everything here must be cheap and idempotent
	  /// apart from the one-shot guards.
	  /// </summary>
	  public void OnGUI()
    {

		  // A dedicated instance gets the blurred backdrop under anything else drawn this pass.
		  if (bDedicated)
			{
				GUI.skin=SanctionedSkin;
				GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), IntroBlur);
				
			}

		  // Lock branch: the checks below run in priority order, one step per pass, so a
		  // connected, logged-in fullscreen client first disconnects, then logs out on a later
		  // pass, then leaves fullscreen, and only after that shows the lock message.
		  if (iLocked-TheOffset >= 1)
		{
			
			
			
			GUI.skin=SanctionedSkin;
			GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), IntroBlur);
			
			if (Network.peerType!=NetworkPeerType.Disconnected)    
			{
				sMSGBoxMessage = "please wait";
				// This is re-started on every pass until peerType reports Disconnected.
				StartCoroutine(fnDisconnect());
			} 
			
			
			else if (bLoggedIn == true)
			{
				sMSGBoxMessage = "please wait"; 
				fnLogOut();
			}
			else if (iFullscreen == 1)
			{
				sMSGBoxMessage = "please wait";
				fnRestWindowPositions();
				fnButtonAction("fullscreen");
				// Setting this to 0 keeps the fullscreen step from running again on the next pass.
				iFullscreen = 0;
			}
			else
			{
				sMSGBoxMessage = sLockedMessage;
				
				// The guard sends the report once per lock; it is cleared again on the first
				// unlocked pass.
				if (bSentLockedLog == false)
				{
					bSentLockedLog = true;
					// EscapeURL keeps the spaces and the ">>" in the joined line from breaking the
					// query string.
					bSentLockedLine = WWW.EscapeURL(sPlayer1Name + " " + "***" + " " + sDatePHPLine + " " + myIP + " " + sLockedMessage + " >> " + sInternalFilterTrigger);
					wwwLocked = new WWW("http://lockreport.example/cgi-bin/sfx.pl?one=" + bSentLockedLine);		
					if (Application.isEditor) UnityEngine.Debug.Log("sfx.pl: " + "http://lockreport.example/cgi-bin/sfx.pl?one=" + bSentLockedLine);					
				}
			}
			
			
			
			GUI.skin=SanctionedSkinMSG;
			WindowSize = new Vector2(450,150);
			WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
			// The rect is centred on every pass and never kept, so the lock box cannot be dragged
			// away; on 1920x1080 it lands at (735, 465).
			windowMSGRect = new Rect(((UnityEngine.Screen.width/2)+0)  -(WindowTemp.x/2),  ((UnityEngine.Screen.height/2)+0)  -(WindowTemp.y/2),   0+WindowSize.x,  0+WindowSize.y);
			// Id 1 is the same id the normal message box uses further down.
			windowMSGRect = GUI.Window (1, (Rect)windowMSGRect, fnSettingsWindow, string.Empty);        
			GUI.BringWindowToFront(1);
		}

		else
		{	
			
			// Clearing this lets a later lock send a fresh report.
			bSentLockedLog=false;
			
			if (!bLoggedIn)
			{
			GUI.skin=SanctionedSkin;
			GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), IntroBlur);
			}
			
			fnBetaLogo();
			
			// The frame counter shows while the HUD is on or the scoreboard is open; HUD setup 2
			// moves it down to y=113.
			if ((iHud>0)||(iShowScores>TheOffset))
			if (bShowFPS)       
			{
				GUI.skin=FPSSkin;
				if (iHudSetup-TheOffset==2) GUI.Box(new Rect(0,113,30,20), iFPS.ToString()); else GUI.Box(new Rect(0,0,30,20), iFPS.ToString());
			}
			
			if ((iHud>0)||(iShowScores>TheOffset))
			fnQuickKillShow();
			
			// Values below TheOffset are clamped up to it, so "TheOffset" means hidden and
			// "TheOffset+1" means shown; the same pattern repeats for every panel below.
			if (iShowPointName<TheOffset) iShowPointName=TheOffset;
			if (iShowPointName-TheOffset == 1)
            {
				
				GUI.skin=SanctionedSkin;
				if (windowPointNameRect==null)
				{
					

					
					PointNameToFront = false;
			
					WindowSize = new Vector2(390,23);
					WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
					// Centred horizontally and 192 pixels above the bottom edge.
					windowPointNameRect = new Rect((UnityEngine.Screen.width/2+0) - (WindowTemp.x/2), UnityEngine.Screen.height - 190 - 2, 0+WindowSize.x, 0+WindowSize.y);
				}
					

				windowPointNameRect = GUI.Window (20, (Rect)windowPointNameRect, fnSettingsWindow, string.Empty);
				if (!PointNameToFront) PointNameToFront = true;
			}			
			
			
			
			if (iShowTips<TheOffset) iShowTips=TheOffset;
			if (iShowTips-TheOffset == 1)
            {
			if (Network.peerType==NetworkPeerType.Disconnected) iShowTips=TheOffset;
			
				GUI.skin=SanctionedSkin;
				if (windowTipsRect == null)
				{
					TipsToFront = false;
					
					WindowSize = new Vector2(397,80);
					WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
					if (iHudSetup-TheOffset==2) windowTipsRect = new Rect(0, UnityEngine.Screen.height-80-167+100, 0+WindowSize.x, 0+WindowSize.y); else
					windowTipsRect = new Rect((UnityEngine.Screen.width/2+0) - (WindowTemp.x/2), UnityEngine.Screen.height-80-167-23, 0+WindowSize.x, 0+WindowSize.y);				
				}

				if (iShowTips-TheOffset==1) windowTipsRect = GUI.Window (19, (Rect)windowTipsRect, fnSettingsWindow, string.Empty);
			
				if (!TipsToFront) TipsToFront = true;
            }
			
			
			
			
			if (iShowScores<TheOffset) iShowScores=TheOffset;                                              
			if (iShowScores-TheOffset == 1)
            {
				GUI.skin=SanctionedSkin;
				// Nulling the rect on every pass re-places the scoreboard each time, so it follows
				// HUD-setup changes and resolution changes at once.
				windowScoresRect=null;  
				if (windowScoresRect == null)
				{
					ScoresToFront = false;
					WindowSize = new Vector2(790,279);
					
					if (iHudSetup-TheOffset==2) 
					{
						WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
						// HUD setup 2 anchors it to the right: x = width-727, so on a 1920 wide
						// screen x is 1193.
						windowScoresRect = new Rect(((UnityEngine.Screen.width-62)-WindowSize.x)+125, -27, 0+WindowSize.x, 0+WindowSize.y);                             			
					} 
					else 
					{
						WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
						windowScoresRect = new Rect(-62, -27, 0+WindowSize.x, 0+WindowSize.y);					
					}
				}
				
                windowScoresRect = GUI.Window (17, (Rect)windowScoresRect, fnSettingsWindow, string.Empty);
                
				// The scoreboard only jumps in front when the button press set
				// bScoresButtonPressed; the press is consumed on every pass the board is shown.
				if ((ScoresToFront == false) && (bScoresButtonPressed == true))
				{
					ScoresToFront = true;
					GUI.BringWindowToFront(17);
				}
				bScoresButtonPressed = false;       
            }
			
			//PleasWait overrides Spawn menu
			if (iShowPleaseWait > TheOffset) iShowSpawn = TheOffset;
			// A dedicated instance never shows the spawn menu and forces the rest of the menus on
			// instead.
			if (iShowSpawn < TheOffset) iShowSpawn = TheOffset;
			if ((bDedicated==true) && (iShowSpawn-TheOffset==1))
			{
				iShowSpawn=TheOffset;
				if (ShowGUI==0) ShowGUI=1;
			}
			
			// A HUD change stores the new value and drops the spawn rect so it is placed again for
			// the new HUD state.
			if (iHud2!=iHud)
			{
				iHud2=iHud;
				iShowScores2 = iShowScores;
				windowSpawnRect=null;
			}
			
			if (iShowSpawn-TheOffset==1)
            {
				if (Network.peerType==NetworkPeerType.Disconnected) iShowSpawn=TheOffset;
			
				GUI.skin=SanctionedSkin;
				
				// A resolution change also drops the rect so the window is re-placed for the new
				// screen size.
				if ((UnityEngine.Screen.width!=iShowSpawnScreenX) || (UnityEngine.Screen.height!=iShowSpawnScreenY))
				{
					iShowSpawnScreenX=UnityEngine.Screen.width;
					iShowSpawnScreenY=UnityEngine.Screen.height;
					windowSpawnRect=null;
				}				
				
				if (windowSpawnRect == null)
				{
					SpawnToFront = false;
					WindowSize = new Vector2(755,506+10); //506 orig
					WindowTemp = new Vector2(WindowSize.x, WindowSize.y);	
					// With the HUD off the window is parked at (-1000, -1000), off screen. Screens
					// 600 high or less pin it near the bottom: y = height-516+50, which is 134 at
					// 600. Larger screens centre it.
					if (iHud <= 0) windowSpawnRect = new Rect(-1000, -1000, 0+WindowSize.x, 0+WindowSize.y);else
					if (UnityEngine.Screen.height <= 600) windowSpawnRect = new Rect((UnityEngine.Screen.width/2+0) - (WindowTemp.x/2), UnityEngine.Screen.height-WindowTemp.y+50, 0+WindowSize.x, 0+WindowSize.y);else
					windowSpawnRect = new Rect((UnityEngine.Screen.width/2+0) - (WindowTemp.x/2), (UnityEngine.Screen.height/2+0)-(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);
				}

				windowSpawnRect = GUI.Window (16, (Rect)windowSpawnRect, fnSettingsWindow, string.Empty);
				
				// This block runs whenever the rect was rebuilt, so team balancing is requested
				// again after each HUD or resolution change, not only on the first open.
				if (SpawnToFront == false)
				{
					StartCoroutine(fnTeamBalance(true));
					SpawnToFront = true;
					GUI.BringWindowToFront(16);
				}
            }
			
			
			// Any value from TheOffset+1 upward counts as shown for this panel.
			if (iShowPleaseWait<TheOffset) iShowPleaseWait=TheOffset;
			if (iShowPleaseWait-TheOffset >= 1)
			{
				GUI.skin=SanctionedSkin;

				if (windowPleaseWaitRect == null)  
				{
					PleaseWaitToFront = false;
					WindowSize = new Vector2(328,310);
					WindowTemp = new Vector2(WindowSize.x, WindowSize.y);	
					windowPleaseWaitRect = new Rect((UnityEngine.Screen.width/2+0)  -(WindowTemp.x/2), (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);
				}

				windowPleaseWaitRect = GUI.Window (21, (Rect)windowPleaseWaitRect, fnSettingsWindow, string.Empty);        
				
				if (PleaseWaitToFront == false)
				{
					PleaseWaitToFront = true;
					GUI.BringWindowToFront(21);
				}
				
			}

			//Rest of Menus//
	        if (ShowGUI!=0) 
		    { 
				GUI.skin=SanctionedSkin;

          if (iShowServerList<TheOffset) iShowServerList=TheOffset;
  		    if (iShowServerList-TheOffset==1)
            {
								if (windowServerListRect == null) 
								{
									// The address lookup is started only when the rect is first
									// built and masterIP still holds the loopback address.
									if (masterIP=="127.0.0.1") StartCoroutine(fnGetIP());
									WindowSize = new Vector2(700,450); 
									WindowTemp = new Vector2(WindowSize.x, WindowSize.y);	
									// Wide screens shift the centre 140 pixels left; on a 1280
									// wide screen x = (1000/2)-350 = 150.
									if (UnityEngine.Screen.width>=900) windowServerListRect = new Rect(((UnityEngine.Screen.width-280)/2+0)   -(WindowTemp.x/2),  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y); else
									windowServerListRect = new Rect((UnityEngine.Screen.width/2+0)   -(WindowTemp.x/2),  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);
								}

                  windowServerListRect = GUI.Window (15, (Rect)windowServerListRect, fnSettingsWindow, string.Empty);        
                  
									// ListToFront is never cleared in this method, so the list is
									// raised only once unless other code resets it.
									if (ListToFront == false)
                  {
                    ListToFront = true;
                    GUI.BringWindowToFront(15); 
										// An open message box is raised after the list so it stays
										// on top.
										if (iShowMSG-TheOffset==1) GUI.BringWindowToFront(1); //msg box if it's open
                  }				
			  
            } //if (iShowServerList==1)


            if (iShowSettings<TheOffset) iShowSettings=TheOffset;
            if (iShowSettings-TheOffset==1)
            {
                if (windowRect==null)
                {
                  SettingsToFront = false;
                  // A base rect of (-30,-20,430,438) is built first only so its half-extents
                  // (215,219) can centre the final 490x478 window; on 1920x1080 the result is x =
                  // -30+960-215 = 715 and y = -20+540-219 = 301.
                  windowRect = new Rect(0-30,0-20,460-30,458-20);
                  WindowSize = new Vector2(460+30,458+20);
                  WindowTemp = new Vector2((((Rect)windowRect).xMax - ((Rect)windowRect).xMin) / 2, (((Rect)windowRect).yMax - ((Rect)windowRect).yMin) / 2);
                  windowRect = new Rect(((Rect)windowRect).xMin + (UnityEngine.Screen.width/2) - WindowTemp.x, ((Rect)windowRect).yMin + (UnityEngine.Screen.height/2) - WindowTemp.y, 0+WindowSize.x, 0+WindowSize.y);
                } 

                windowRect = GUI.Window (11, (Rect)windowRect, fnSettingsWindow, string.Empty);        
				  
                if (SettingsToFront==false)
                {
                    SettingsToFront = true;
                    GUI.BringWindowToFront(11);
					if (iShowMSG-TheOffset==1) GUI.BringWindowToFront(1);
                }				
			  
            } //if (iShowSettings==1)
            else SettingsToFront=false;
			
            if (iShowMain<TheOffset) iShowMain=TheOffset;
            if (iShowMain-TheOffset==1)
            {
				// Both variants pin the window to the bottom-right corner, 5 pixels below the
				// screen edge; only the height differs, 350 against 435.
				if (windowMainRect==null) 
				if (bKong)
				{
                  WindowSize = new Vector2(270,385-35);
                  WindowTemp = new Vector2(WindowSize.x+0,  WindowSize.y+0);
				  windowMainRect = new Rect(UnityEngine.Screen.width+0 - WindowTemp.x, UnityEngine.Screen.height+0 - WindowTemp.y+5, 0+WindowSize.x, 0+WindowSize.y);
				}
				else
				{
                  WindowSize = new Vector2(270,385+50);
                  WindowTemp = new Vector2(WindowSize.x+0,  WindowSize.y+0);
                  windowMainRect = new Rect(UnityEngine.Screen.width+0 - WindowTemp.x, UnityEngine.Screen.height+0 - WindowTemp.y+5, 0+WindowSize.x, 0+WindowSize.y);
				}
						windowMainRect = GUI.Window (10, (Rect)windowMainRect, fnSettingsWindow, string.Empty);        
				
            }
			
			if (Application.isEditor)
            {
				// In the editor the loading text rect is rebuilt on every pass, so a dragged
				// position does not stick there.
				windowLoadingTextRect = null;
			}
			
			
			if (iShowLoadingText<TheOffset) iShowLoadingText=TheOffset;
			if (iShowLoadingText-TheOffset==1)
			{
				if (windowLoadingTextRect==null)
				{
                  WindowSize = new Vector2(328,450);            
                  WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
                  // The right edge of this window sits on the screen centre, and the login window
                  // below starts there, so the two appear side by side.
                  windowLoadingTextRect = new Rect((UnityEngine.Screen.width/2+0)-WindowTemp.x,  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);
				}

                windowLoadingTextRect = GUI.Window (22, (Rect)windowLoadingTextRect, fnSettingsWindow, string.Empty);        
                
				if (LoadingTextToFront==false)
                {
                    LoadingTextToFront = true;
                    GUI.BringWindowToFront(22);
                }
			}
			
            
			if (iShowLogin<TheOffset) iShowLogin=TheOffset;
            if (iShowLogin-TheOffset==1)
			{
				
	            // Both branches build the same rect; the split only matters for which condition
	            // creates it.
	            if ((windowLoginRect == null) && (!Application.isEditor)) 
				{
                  WindowSize = new Vector2(328,310);
                  WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
                  windowLoginRect = new Rect((UnityEngine.Screen.width/2)+0,  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);
				} else if (windowLoginRect == null) 
				{
                  WindowSize = new Vector2(328,310);            
                  WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
                  windowLoginRect = new Rect(UnityEngine.Screen.width/2,  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);				
				}
				
                windowLoginRect = GUI.Window (12, (Rect)windowLoginRect, fnSettingsWindow, string.Empty);        

            }


            if (iShowMSG<TheOffset) iShowMSG=TheOffset;
            if (iShowMSG-TheOffset==1)
            {
                // fnMessageBox nulls this rect, so every new message re-centres the box.
                if (windowMSGRect==null)
                {
                  MSGToFront = 0;
                  WindowSize = new Vector2(450,150);
                  WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
                  windowMSGRect = new Rect((UnityEngine.Screen.width/2+0)  -(WindowTemp.x/2),  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y);
                }

                windowMSGRect = GUI.Window (1, (Rect)windowMSGRect, fnSettingsWindow, string.Empty);        
                // The message box is raised on every pass, so it always stays above the other
                // menus.
                GUI.BringWindowToFront(1);
			  
            } //if (iShowMSG==1)


            if (iShowComparisonText<TheOffset) iShowComparisonText=TheOffset;
            if (iShowComparisonText-TheOffset==1)
            {
                if (windowComparisonTextRect==null)
                {
                  ComparisonTextToFront = false;
				  WindowSize = new Vector2(1024-52,576+20);

                  WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
				  // Screens 480 high or more centre the 972x596 window; shorter ones use y =
				  // height-596+50.
				  if (UnityEngine.Screen.height >= 480) windowComparisonTextRect = new Rect((UnityEngine.Screen.width/2+0)  -(WindowTemp.x/2),  (UnityEngine.Screen.height/2+0)  -(WindowTemp.y/2), 0+WindowSize.x, 0+WindowSize.y); else 
				  windowComparisonTextRect = new Rect((UnityEngine.Screen.width/2+0)  -(WindowTemp.x/2),  UnityEngine.Screen.height-WindowTemp.y+50, 0+WindowSize.x, 0+WindowSize.y);

                }

                windowComparisonTextRect = GUI.Window (23, (Rect)windowComparisonTextRect, fnSettingsWindow, string.Empty);        
                GUI.BringWindowToFront(23);
			  
            }
			
			
			
	        }
			


            if (iShowChat<TheOffset) iShowChat=TheOffset;
            if (iShowChat-TheOffset>=1)
            {
			
			if (Network.peerType==NetworkPeerType.Disconnected) iShowChat=TheOffset; //Do this here so as to allow GUI.BringWindowToFront() below on a "iShowChat=-1"
			
				GUI.skin=SanctionedSkin;
				
				// A resolution change drops the chat rect so it is re-anchored to the new bottom
				// edge.
				if ((UnityEngine.Screen.width!=iShowChatScreenX) || (UnityEngine.Screen.height!=iShowChatScreenY))
				{
					iShowChatScreenX=UnityEngine.Screen.width;
					iShowChatScreenY=UnityEngine.Screen.height;
					windowChatRect=null;
				}				

                if (windowChatRect==null)
                {
                    ChatToFront = false;
                    WindowSize = new Vector2(380,172);
                    WindowTemp = new Vector2(WindowSize.x,  WindowSize.y);
                    // HUD setup 2 puts chat at the top-left, 9 pixels above the edge; otherwise it
                    // sits flush with the bottom-left corner.
                    if (iHudSetup-TheOffset == 2) windowChatRect = new Rect(0, -9, 0+WindowSize.x, 0+WindowSize.y); else
                    windowChatRect = new Rect(0, UnityEngine.Screen.height-WindowTemp.y, 0+WindowSize.x, 0+WindowSize.y); 
                }
				
                // The name applies to the next control drawn, the window, so other code can refer
                // to it as "chatwindow".
                GUI.SetNextControlName("chatwindow");
                if (iShowChat-TheOffset>=1) windowChatRect = GUI.Window (18, (Rect)windowChatRect, fnSettingsWindow, string.Empty);				
				
				if ((iShowChat-TheOffset>=1)&&(ChatToFront==false))
                {
                    ChatToFront = true;
                    GUI.BringWindowToFront(18);
                }				
				// A chat value of TheOffset+2 or more keeps the window raised on every pass, not
				// just when it opens.
				if (iShowChat-TheOffset>=2) GUI.BringWindowToFront(18);

            }
		
 } //if adjust for screen lock
			
	} //onGUI

  public void fnMessageBox(string sTempLine)
  {
    // Only a dedicated instance that is logged in drops the message; every other state shows it.
    if ((bDedicated==false) || (bLoggedIn==false)) //skips messages internally
    {
      bKeysJustChanged = false; 
      windowMSGRect = null;
      sMSGBoxMessage = sTempLine;
      // The box appears on the next GUI pass, and only while ShowGUI is non-zero.
      iShowMSG = 1+TheOffset;
    }
   }

      /// <summary>
      /// Wraps the coroutine object's enumerator so callers can hand this method's result to
      /// StartCoroutine.
      /// </summary>
      public IEnumerator fnTimedListRefresh() { return new TimedListRefreshCoroutine(this).GetEnumerator(); }



	  
	   /// <summary>
	   /// Must be called inside a GUILayout pass, because it ends by drawing a layout label with
	   /// the chosen flag.
	   /// </summary>
	   public void fnCountryFlags()
	  {
		  
				// Starts from the blank flag, so a name that matches no country shows it outside
				// the editor.
				TheFlag=BlankFlag;
				// Matching is case-sensitive on upper-case country names, and the first match in
				// this order wins: a name holding both "CANADA" and "UNITED STATES" shows Canada.
				// "CHINA" maps to the Hong Kong flag, and an Australia match can also come from
				// sJCTemp containing "ZEALAND".
				if (
					(((string)sGameName).Contains("AUSTRALIA")) || (sJCTemp.Contains("ZEALAND"))
				) TheFlag=FlagAustralia; else
				if (
					(((string)sGameName).Contains("BRAZIL"))
				) TheFlag=FlagBrazil; else
				if (
					(((string)sGameName).Contains("CANADA"))
				) TheFlag=FlagCanada; else
				if (
					(((string)sGameName).Contains("CHINA"))
				) TheFlag=FlagHongKong; else
				if (
					(((string)sGameName).Contains("FRANCE"))
				) TheFlag=FlagFrance; else
				if (
					(((string)sGameName).Contains("GERMANY"))
				) TheFlag=FlagGermany; else
				if (
					(((string)sGameName).Contains("GREECE"))
				) TheFlag=FlagGreece; else
				if (
					(((string)sGameName).Contains("HONG"))
				) TheFlag=FlagHongKong; else
				if (
					(((string)sGameName).Contains("INDIA"))
				) TheFlag=FlagIndia; else
				if (
					(((string)sGameName).Contains("IRELAND"))
				) TheFlag=FlagIreland; else
				if (
					(((string)sGameName).Contains("ITALY"))
				) TheFlag=FlagItaly; else
				if (
					(((string)sGameName).Contains("JAMAICA"))
				) TheFlag=FlagJmaica; else				
				if (
					(((string)sGameName).Contains("JAPAN"))
				) TheFlag=FlagJapan; else
				if (
					(((string)sGameName).Contains("MEXICO"))
				) TheFlag=FlagMexico; else
				if (
					(((string)sGameName).Contains("NETHERLANDS"))
				) TheFlag=FlagNetherlands; else
				if (
					(((string)sGameName).Contains("RUSSIA"))
				) TheFlag=FlagRussia; else			
				if (
					(((string)sGameName).Contains("UNITED KINGDOM"))
				) TheFlag=FlagUK; else			
				if (
					(((string)sGameName).Contains("UNITED STATES"))
				) TheFlag=FlagUSA;
				else if (Application.isEditor) TheFlag=FlagUSA;

          // Drawn on every call, so the flag is worked out again on each GUI pass.
          GUILayout.Label(TheFlag);					
	  }
	  
}
