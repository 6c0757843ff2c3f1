/*
 * Runs the local player's session start and end as two coroutines that share this component's
 * fields. fnLogin takes one of three paths: a dedicated-server setup, an anonymous login, or a web
 * login. In the web login, a space-separated reply sets status, settings and rank. A shared
 * logged-in block then raises menus, applies settings and grants status-based unlocks.
 * fnDisconnect tells the ServerSettings object the player is leaving, closes the network session,
 * resets per-session counters and saves settings. Many integer fields are stored shifted by
 * TheOffset, so most writes add TheOffset and most comparisons subtract it.
 */
using Boo.Lang.Runtime;
using UnityEngine;

public partial class LocalSettings : MonoBehaviour
{
	/// <summary>
	/// Only one disconnect runs at a time: iDisconnectState becomes 1 after the first frame and
	/// returns to 0 only after the final two-second wait, so a second start inside that window
	/// stops at the check below.
	/// </summary>
	private System.Collections.IEnumerator fnDisconnect() // written fnDisconnectMe; callers use fnDisconnect
	{
		yield return new WaitForSeconds(0f);
		if (this.iDisconnectState != 0)
		{
			yield break;
		}
		this.iDisconnectState = 1;
		// Only the hosting side announces ServerDisconnect and then waits ten seconds. That side
		// is where iLocked holds zero after the offset and the bIAmServer property, read by name
		// through RuntimeServices, is true.
		if (RuntimeServices.ToBool(this.ServerSettingsScript) && this.iLocked == this.TheOffset && RuntimeServices.ToBool(RuntimeServices.GetProperty(this.ServerSettingsScript, "bIAmServer")))
		{
			this.ServerSettings.SendMessage("ServerDisconnect", this.sPlayer1Name);
			yield return new WaitForSeconds(10f);
		}
		if (this.iLocked == this.TheOffset)
		{
			base.StartCoroutine(this.fnPleaseWait(3));
		}
		this.iDestorySelf = 431 + this.TheOffset;
		// When neither cue flag is set, the country (only if non-empty and iShowCountry is at
		// least 1), both statuses and the rank go to ServerSettings before LeftGame, in that
		// order, since SendMessage delivers each call before returning.
		if (!(this.bCueDisconnect || this.bCueDisconnectIdle))
		{
			if (this.TheCountry != string.Empty && this.iShowCountry >= 1)
			{
				this.ServerSettings.SendMessage("JoinedCountry", this.TheCountry);
			}
			this.ServerSettings.SendMessage("JoinedStatus", this.sPlayer1Status);
			this.ServerSettings.SendMessage("JoinedStatus2", this.sPlayer1Status2);
			this.ServerSettings.SendMessage("JoinedRank", this.sPlayer1Rank);
			this.ServerSettings.SendMessage("LeftGame", this.sPlayer1Name);
		}
		if (this.iLocked == this.TheOffset)
		{
			yield return new WaitForSeconds(1f);
		}
		// The counters below reset only after a further two-second pause, and fnSaveSettings
		// starts after all of them.
		Network.Disconnect();
		MasterServer.UnregisterHost();
		yield return new WaitForSeconds(2f);
		this.iDisconnectState = 0;
		this.ifnSuicideState = 0;
		this.bSwitchingSections = false;
		this.TotalActiveParticles = 0;
		this.ActiveFirePrefabs = 0;
		this.bDidUber = false;
		base.StartCoroutine(this.fnSaveSettings());
		yield break;
	}

	/// <summary>
	/// The outcome is left in bLoggedIn. iLoginState is 1 while a web login is in flight and is set
	/// back to 0 when that path ends.
	/// </summary>
	private System.Collections.IEnumerator fnLogin()
	{
		this.FindKongSettings();
		if (Application.isEditor || this.bKongDebugMessages)
		{
			UnityEngine.Debug.Log("fnLogin - FUNCTION CALLED");
		}
		this.bOffensiveLogin = false;
		if (this.iLoginState == 0 && this.bDedicated && !this.bOffensiveLogin)
		{
			this.bAnonJustLoggedIn = true;
			this.iGetIPState = 0;
			base.StartCoroutine(this.fnGetIP());
			this.bLoggedIn = true;
			this.iLoginState = 0;
			// Example: a stored value of 8 with iMaxPlayersAllowed - TheOffset at 6 raises
			// iMaxPlayersAllowed to 8 + TheOffset. A stored 12 lies outside 6..10 and is ignored,
			// and the limit is never lowered.
			this.iServerMaxPlayersAllowed = PlayerPrefs.GetInt("servermaxplayersallowed");
			if (this.iServerMaxPlayersAllowed >= 6 && this.iServerMaxPlayersAllowed <= 10 && this.iMaxPlayersAllowed - this.TheOffset < this.iServerMaxPlayersAllowed)
			{
				this.iMaxPlayersAllowed = this.iServerMaxPlayersAllowed + this.TheOffset;
			}
			// Unlike iMaxPlayersAllowed, iMaxPlayers is stored without TheOffset.
			this.iServerMaxPlayers = PlayerPrefs.GetInt("servermaxplayers");
			if (this.iServerMaxPlayers >= 4 && this.iServerMaxPlayers <= 10)
			{
				this.iMaxPlayers = this.iServerMaxPlayers;
			}
			// A name is replaced by "dedicated-" plus four random digits (Random.Range with int
			// arguments gives 0 to 8) unless it already has that prefix and contains neither "666"
			// nor "13". The same test runs three times, so a new draw that still contains one of
			// those gets up to two more draws.
			if (!this.sPlayer1Name.StartsWith("dedicated-") || this.sPlayer1Name.Contains("666") || this.sPlayer1Name.Contains("13"))
			{
				this.sPlayer1Name = "dedicated-" + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9);
			}
			if (!this.sPlayer1Name.StartsWith("dedicated-") || this.sPlayer1Name.Contains("666") || this.sPlayer1Name.Contains("13"))
			{
				this.sPlayer1Name = "dedicated-" + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9);
			}
			if (!this.sPlayer1Name.StartsWith("dedicated-") || this.sPlayer1Name.Contains("666") || this.sPlayer1Name.Contains("13"))
			{
				this.sPlayer1Name = "dedicated-" + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9);
			}
			this.fnDedicatedQuality();
			this.bShowFPS = true;
		}
		else if (this.iLoginState == 0 && this.sPlayer1Name.StartsWith("player") && !this.bOffensiveLogin && !this.bKong || (this.bKong && RuntimeServices.ToBool(RuntimeServices.GetProperty(this.KongSettingsScript, "isGuest")) && !this.KongLoginDebug))
		{
			this.fnAnonLogin();
		}
		else if (this.iLoginState == 0 && !this.bOffensiveLogin)
		{
			// Marks a web login as in flight until the end of this branch resets it.
			this.iLoginState = 1;
			// For a connected, non-guest account the name comes from the username property. The
			// password is a fixed prefix plus fnCRC of the lowercased name.
			if (this.bKong && RuntimeServices.ToBool(RuntimeServices.GetProperty(this.KongSettingsScript, "isConnected")) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(this.KongSettingsScript, "isGuest")))
			{
				this.sPlayer1Name = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(this.KongSettingsScript, "username"), typeof(string));
				this.sPassword = "PASSWORD_PREFIX" + this.fnCRC(this.sPlayer1Name.ToLower());
			}
			if (this.KongLoginDebug)
			{
				this.sPlayer1Name = "DevTester";
				this.sPassword = "PASSWORD_PREFIX" + this.fnCRC(this.sPlayer1Name.ToLower());
			}
			this.ServerName = this.sPlayer1Name + "`s - Team Capture";
			// A name still reading Guest gets one five-second wait and a second read of the
			// username before the guest check below.
			if (this.sPlayer1Name == "Guest" || this.sPlayer1Name == "guest")
			{
				yield return new WaitForSeconds(5f);
				this.sPlayer1Name = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(this.KongSettingsScript, "username"), typeof(string));
				this.sPassword = "PASSWORD_PREFIX" + this.fnCRC(this.sPlayer1Name.ToLower());
			}
			// The filter is matched on " name " or " name[" after lowercasing both sides. Example:
			// " bob[1] alice " matches bob through " bob[" and alice through " alice ".
			this.sDevTeamFilter = this.sDevTeamFilter.ToLower();
			if (this.sPlayer1Name == "Guest" || this.sPlayer1Name == "guest")
			{
				this.fnAnonLogin();
			}
			else if (this.bKong && (this.sPlayer1Name.ToLower() == "devuser1" || this.sPlayer1Name.ToLower() == "devuser2" || this.sPlayer1Name.ToLower() == "test" || this.sPlayer1Name.ToLower() == "warez" || this.sPlayer1Name.ToLower() == "devtestertest" || this.sPlayer1Name.ToLower() == "devuser2debug" || this.sPlayer1Name.ToLower() == "devuser2money" || this.sPlayer1Name.ToLower() == "007"))
			{
				this.fnAnonLogin();
			}
			else if (this.bKong && (this.sDevTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + " ") || this.sDevTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + "[")) && this.sPlayer1Name != string.Empty)
			{
				this.fnAnonLogin();
			}
			else
			{
				// The request carries "L3", the name, "|" and the password. The debug log prints
				// the name only.
				if (this.bSFX)
				{
					this.www = new WWW("http://login-sfx.example/cgi-win/xvssf.exe?L3" + this.sPlayer1Name + "|" + this.sPassword);
					if (Application.isEditor || this.bKongDebugMessages)
					{
						UnityEngine.Debug.Log("fnLogin: " + "http://login-sfx.example/cgi-win/xvssf.exe?L3" + this.sPlayer1Name);
					}
				}
				else
				{
					this.www = new WWW("http://login-legacy.example/cgi-win/qlegacy/qlegacy.exe?L3" + this.sPlayer1Name + "|" + this.sPassword);
					if (Application.isEditor || this.bKongDebugMessages)
					{
						UnityEngine.Debug.Log("http://login-legacy.example/cgi-win/qlegacy/qlegacy.exe?L3" + this.sPlayer1Name);
					}
				}
				yield return this.www;
				// bLoggedIn is cleared here, so it ends true only if the "ok" branch runs to its
				// end.
				this.sReplyLine = string.Empty;
				this.bLoggedIn = false;
				if (this.www.error == null)
				{
					string butts = this.www.data;
					this.sReplyLine = this.www.data.ToString();
					this.sDebugReply = this.sReplyLine;
					// Splitting on single spaces keeps empty entries. items[0] is the result,
					// items[2] the status line, items[3] the settings string, items[4] the echoed
					// name and items[5] an optional rank. items[2] to items[4] are read without a
					// length check, so an "ok" reply needs at least five fields.
					string[] items = butts.Split(new string[]
					{
						" "
					}, System.StringSplitOptions.None);
					if (items[0] == "ok")
					{
						this.iGetIPState = 0;
						base.StartCoroutine(this.fnGetIP());
						this.sPlayer1Status = this.TheOffset;
						this.sPlayer1Status2 = this.TheOffset;
						// Example: for name Alice and items[2] "alice2", sPlayer1Status becomes 2
						// + TheOffset. Any other line leaves it at TheOffset.
						this.sPlayer1StatusLine = items[2].ToLower();
						if (this.sPlayer1StatusLine == this.sPlayer1Name.ToLower() + "1")
						{
							this.sPlayer1Status = 1 + this.TheOffset;
						}
						else if (this.sPlayer1StatusLine == this.sPlayer1Name.ToLower() + "2")
						{
							this.sPlayer1Status = 2 + this.TheOffset;
						}
						else if (this.sPlayer1StatusLine == this.sPlayer1Name.ToLower() + "3")
						{
							this.sPlayer1Status = 3 + this.TheOffset;
						}
						this.fnDevVars();
						this.TheSettings = items[3];
						this.fnSettingsOK();
						// A freshly created account skips the settings check and the rank parse.
						// It only gets quality detection, at least 20 bullets and a master server
						// update.
						if (this.bJustCreateNewAccount)
						{
							this.fnAutoDetectQuality();
							if (this.sPlayer1RPGBullets - this.TheOffset < 20)
							{
								this.sPlayer1RPGBullets = 20 + this.TheOffset;
							}
							this.UpdateMasterServerInfo();
							this.bJustCreateNewAccount = false;
						}
						else
						{
							// Stored settings are accepted when the echoed name matches and the
							// string contains both "|" and "zzz".
							if (this.bSettingsOK && items[4].ToLower() == this.sPlayer1Name.ToLower() && this.TheSettings != "nil" && this.TheSettings != "null" && this.TheSettings != null && this.TheSettings.Contains("|") && this.TheSettings.Contains("zzz"))
							{
								this.UpdateMasterServerInfo();
								if (Application.isEditor || this.bDevVersion || this.bKongDebugMessages)
								{
									UnityEngine.Debug.Log(string.Concat(new string[]
									{
										"fnLogin login: OK, items[4]:",
										items[4],
										" TheSettings: ",
										this.TheSettings
									}));
								}
							}
							else if (items[4].ToLower() == this.sPlayer1Name.ToLower() && this.TheSettings != "nil" && this.TheSettings != "null" && this.TheSettings != null && this.TheSettings.Contains("|") && this.TheSettings.Contains("newaccount_zz2"))
							{
								this.UpdateMasterServerInfo();
								this.fnAutoDetectQuality();
								if (Application.isEditor || this.bDevVersion || this.bKongDebugMessages)
								{
									UnityEngine.Debug.Log(string.Concat(new string[]
									{
										"fnLogin login: OK, items[4]:",
										items[4],
										" TheSettings: ",
										this.TheSettings
									}));
								}
								if (this.sPlayer1RPGBullets - this.TheOffset < 20)
								{
									this.sPlayer1RPGBullets = 20 + this.TheOffset;
								}
							}
							else if (items[4].ToLower() != this.sPlayer1Name.ToLower() && this.iLoginErrorCount <= 1)
							{
								yield return new WaitForSeconds(5f);
								this.iLoginErrorCount++;
								this.bLoggedIn = false;
								this.bForceRelogin = true;
								if (Application.isEditor || this.bDevVersion || this.bKongDebugMessages)
								{
									UnityEngine.Debug.Log(string.Concat(new object[]
									{
										"fnLogin login: ERROR, retry#: ",
										this.iLoginErrorCount,
										" items[4]:",
										items[4],
										" TheSettings: ",
										this.TheSettings
									}));
								}
							}
							else
							{
								this.fnAutoDetectQuality();
							}
							// Rank defaults to 0 and is parsed from items[5] only when present and
							// not containing "AU". Example: "-3" is clamped to 0, and then
							// TheOffset is added.
							this.sPlayer1Rank = 0;
							this.sPlayer1RankLast = 0;
							if (items.Length >= 6 && !items[5].Contains("AU"))
							{
								this.sPlayer1Rank = UnityScript.Lang.UnityBuiltins.parseInt(items[5]);
							}
							if (this.sPlayer1Rank < 0)
							{
								this.sPlayer1Rank = 0;
							}
							this.sPlayer1Rank += this.TheOffset;
						}
						this.bLoggedIn = true;
					}
				}
				// A failed or rejected request with no relogin already flagged is retried: the
				// first three failures wait five seconds, count the error and set bForceRelogin.
				if (!this.bLoggedIn && !this.bForceRelogin)
				{
					if (this.iLoginErrorCount <= 2)
					{
						yield return new WaitForSeconds(5f);
						this.iLoginErrorCount++;
						this.bLoggedIn = false;
						this.bForceRelogin = true;
					}
					else
					{
						// After more failures the count resets to 1. On the Kong path this grants
						// anonymous access with a random "player" name and iMaxPlayers of 2.
						// Otherwise it only shows an error box.
						this.iLoginErrorCount = 1;
						if (this.bKong)
						{
							this.iMaxPlayers = 2;
							this.bAnonJustLoggedIn = true;
							this.iGetIPState = 0;
							base.StartCoroutine(this.fnGetIP());
							this.bLoggedIn = true;
							this.iLoginState = 0;
							this.sPlayer1Name = "player" + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9) + Random.Range(0, 9);
							this.ServerName = this.sPlayer1Name + "`s Uber n00b Game";
							this.fnMessageBox("Error processing Kong API - Anonymous Access Granted. Please re-login to Kongregate and/or try again later.");
							this.fnAutoDetectQuality();
							if (Application.isEditor || this.bKongDebugMessages)
							{
								UnityEngine.Debug.Log("KONG: fnLogin - ANON KONG CONFIRMED");
							}
						}
						else
						{
							this.fnMessageBox("Error logging into the game server. Check your Username or Password and try again.");
						}
					}
				}
				this.iLoginState = 0;
			}
		}
		// Every path that sets bLoggedIn reaches this block, including dedicated and anonymous
		// logins.
		if (this.bLoggedIn)
		{
			this.bShowJoinGameMenu = true;
			if (this.bKong && RuntimeServices.ToBool(this.KongSettingsScript2))
			{
				if (this.sPlayer1Name.ToLower() == "devtester" || Application.isEditor)
				{
					RuntimeServices.SetProperty(this.KongSettingsScript2, "enabled", true);
				}
			}
			this.fnDebugKong();
			this.iShowPleaseWait = 0 + this.TheOffset;
			this.sPleaseWaitMSG = "please wait";
			// sPlayer1NameCRC uses the same lowercased name as the password derivation.
			this.sPlayer1NameCRC = this.fnCRC(this.sPlayer1Name.ToLower());
			this.iShowMain = 1 + this.TheOffset;
			this.iShowLogin = 0 + this.TheOffset;
			this.iShowLoadingText = 0 + this.TheOffset;
			this.iShowLoginCreateNew = 0 + this.TheOffset;
			this.fnUpdateSettings();
			this.fnApplySettings();
			this.fnUpdateTreesAndObjects();
			this.fnStoreAlteredPlayerName();
			this.fnProcessInternalFilter();
			// The low-FPS comparison text is shown at most once: below 20 FPS on the web players,
			// below 35 elsewhere, and never on a dedicated server.
			if (this.InitialFPS < 20 && this.iFPS < 20 && !this.bGaveComparison && !this.bDedicated && (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer))
			{
				this.iShowComparisonText = 1 + this.TheOffset;
				this.bGaveComparison = true;
			}
			else if (this.InitialFPS < 35 && this.iFPS < 35 && !this.bGaveComparison && !this.bDedicated && Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer)
			{
				this.iShowComparisonText = 1 + this.TheOffset;
				this.bGaveComparison = true;
			}
			// Bullets are raised to at least 10 on Kong and at least 5 otherwise. They are never
			// lowered.
			if (this.bKong)
			{
				if (this.sPlayer1RPGBullets - this.TheOffset < 10)
				{
					this.sPlayer1RPGBullets = 10 + this.TheOffset;
				}
			}
			else if (this.sPlayer1RPGBullets - this.TheOffset < 5)
			{
				this.sPlayer1RPGBullets = 5 + this.TheOffset;
			}
			// Statuses 1 to 9 after the offset give floors of 241 merit and 50 captures. Only the
			// merit grant shows a message and sets iUnrated.
			if (this.sPlayer1Status > this.TheOffset && this.sPlayer1Status - this.TheOffset < 10)
			{
				if (this.bSFX)
				{
					this.bCustomSkinsAllowed = true;
				}
				if (this.sPlayer1Merit < 241 + this.TheOffset)
				{
					this.sPlayer1Merit = 241 + this.TheOffset;
					if (this.bSFX)
					{
						this.fnMessageBox("Your VIP access has granted you partial automatic unlock of the game's primary weapons.");
						this.sPlayer1Char = 2 + this.TheOffset;
					}
					else
					{
						this.fnMessageBox("Your Beta Tester access has granted you partial automatic unlock of the game's primary weapons.");
					}
					if (this.sPlayer1RPGBullets - this.TheOffset < 20)
					{
						this.sPlayer1RPGBullets = 20 + this.TheOffset;
					}
					this.iUnrated = 1;
				}
				if (this.sPlayer1Captures < 50 + this.TheOffset)
				{
					this.sPlayer1Captures = 50 + this.TheOffset;
					if (this.bSFX)
					{
						this.sPlayer1Char = 2 + this.TheOffset;
					}
				}
				// Status 3 on SFX further raises merit to 997 and captures to 99, with at least 20
				// bullets.
				if (this.sPlayer1Status - this.TheOffset == 3)
				{
					if (this.bSFX)
					{
						this.bCustomSkinsAllowed = true;
					}
					if (this.bSFX && this.sPlayer1Merit < 997 + this.TheOffset)
					{
						this.iUnrated = 1;
						this.fnMessageBox("Your 'Elite' status has granted you full unlock of the games primary and secondary weapons.");
						this.sPlayer1Merit = 997 + this.TheOffset;
						this.sPlayer1Char = 2 + this.TheOffset;
						if (this.sPlayer1RPGBullets - this.TheOffset < 20)
						{
							this.sPlayer1RPGBullets = 20 + this.TheOffset;
						}
						if (this.sPlayer1Captures < 99 + this.TheOffset)
						{
							this.sPlayer1Captures = 99 + this.TheOffset;
						}
					}
				}
			}
			// Tags in this filter raise sPlayer1Status2 and never lower it: [0] gives 4, [1] gives
			// 5, [2] gives 6, and a bare " name " gives 5. Example: " bob[2] " sets 6 + TheOffset
			// when the current value is at most that.
			if (this.bSFX)
			{
				this.sUnknownTeamFilter = this.sUnknownTeamFilter.ToLower();
				if (this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + " ") || this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + "["))
				{
					if (this.sPlayer1Name != string.Empty)
					{
						if (this.bSFX)
						{
							this.bCustomSkinsAllowed = true;
						}
						if (this.sPlayer1Status < 1 + this.TheOffset)
						{
							this.sPlayer1Status = 1 + this.TheOffset;
						}
						if (this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + "[1] ") && this.sPlayer1Status2 <= 5 + this.TheOffset)
						{
							this.sPlayer1Status2 = 5 + this.TheOffset;
						}
						if (this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + "[2] ") && this.sPlayer1Status2 <= 6 + this.TheOffset)
						{
							this.sPlayer1Status2 = 6 + this.TheOffset;
						}
						if (this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + "[0] ") && this.sPlayer1Status2 <= 4 + this.TheOffset)
						{
							this.sPlayer1Status2 = 4 + this.TheOffset;
						}
						if (this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + " ") && this.sPlayer1Status2 <= 5 + this.TheOffset)
						{
							this.sPlayer1Status2 = 5 + this.TheOffset;
						}
						// The full unlock is applied once, while merit is below 997. The message
						// names Tournament Winner only for the [2] tag.
						if (this.sPlayer1Merit < 997 + this.TheOffset)
						{
							this.iUnrated = 1;
							if (this.sUnknownTeamFilter.Contains(" " + this.sPlayer1Name.ToLower() + "[2] "))
							{
								this.fnMessageBox("Your 'Tournament Winner' status has granted you full unlock of the games primary and secondary weapons.");
							}
							else
							{
								this.fnMessageBox("Your 'Event Winner' status has granted you full unlock of the games primary and secondary weapons.");
							}
							this.sPlayer1Merit = 997 + this.TheOffset;
							this.sPlayer1Char = 2 + this.TheOffset;
							if (this.sPlayer1RPGBullets - this.TheOffset < 20)
							{
								this.sPlayer1RPGBullets = 20 + this.TheOffset;
							}
							if (this.sPlayer1Captures < 99 + this.TheOffset)
							{
								this.sPlayer1Captures = 99 + this.TheOffset;
							}
						}
					}
				}
			}
			// fnDevVars runs again here, after all grants above.
			this.fnDevVars();
		}
		// A connected non-guest Kong session is recorded, and bDontDestroy is set on the Kong
		// settings script by property name.
		if (this.bKong && this.bLoggedIn && RuntimeServices.ToBool(RuntimeServices.GetProperty(this.KongSettingsScript, "isConnected")) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(this.KongSettingsScript, "isGuest")))
		{
			this.bKongWasConnected = true;
			RuntimeServices.SetProperty(this.KongSettingsScript, "bDontDestroy", true);
		}
		yield break;
	}
}
