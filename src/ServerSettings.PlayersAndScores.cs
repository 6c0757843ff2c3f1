/*
 * Handles player events, the server message and the scoreboard for ServerSettings. Leave,
 * lost-sync and idle notices go out to every peer through RPCChat. Server-quality votes are passed
 * to LocalSettings only on the peer where bIAmServer is set. Score rows arrive as text in
 * PlayerScore, after the PS setters stage the numbers, and are kept in parallel lists that share
 * one index per player. fnAddScore collects the distinct point totals for each team, and
 * fnBuildStatsTeam uses them to build per-team tables ordered by points. Many values are read from
 * LocalSettingsScript by property name through Boo RuntimeServices, so a wrong name only shows up
 * when that line runs.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ServerSettings : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Announces a departure twice, using the staged sTempStatus, sTempStatus2, iTempRank and
	/// sTempCountry fields, which the caller must set first. They are cleared at the end so the
	/// next announcement starts empty. The RPC arguments follow SendChat's order: text, chat team
	/// (-1 here), then the value SendChat takes from iSFX.
	/// </summary>
	public virtual void LeftGame(string sTempName)
	{
		// For example, name Ann with no status, rank 3 and no country gives "** Ann (rank 3) has
		// left the game", sent with a last argument of 1.
		sJoinedLine = "** " + sTempName;
		if (sTempStatus != string.Empty)
		{
			sJoinedLine = sJoinedLine + " (" + sTempStatus + ")";
		}
		if (sTempStatus2 != string.Empty)
		{
			sJoinedLine = sJoinedLine + " (" + sTempStatus2 + ")";
		}
		if (iTempRank > 0)
		{
			sJoinedLine = sJoinedLine + " (rank " + iTempRank + ")";
		}
		sJoinedLine = sJoinedLine + " has left the game";
		if (sTempCountry != string.Empty)
		{
			sJoinedLine = sJoinedLine + " from: " + sTempCountry;
		}
		this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{sJoinedLine, -1, 1});
		sJoinedLine = "** " + sTempName;
		if (sTempStatus != string.Empty)
		{
			// This overwrites the staged status, so this line shows this label whatever status was
			// staged. sTempStatus2 has no branch in this second pass.
			sTempStatus = "Beta Tester";
			sJoinedLine = sJoinedLine + " (" + sTempStatus + ")";
		}
		if (iTempRank > 0)
		{
			sJoinedLine = sJoinedLine + " (rank " + iTempRank + ")";
		}
		sJoinedLine = sJoinedLine + " has left the game";
		if (sTempCountry != string.Empty)
		{
			sJoinedLine = sJoinedLine + " from: " + sTempCountry;
		}
		// Only this second line ends with a period, and it is sent with a last argument of 0
		// instead of 1.
		sJoinedLine = sJoinedLine + ".";
		this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{sJoinedLine, -1, 0});
		sTempCountry = string.Empty;
		sTempStatus = string.Empty;
		sTempStatus2 = string.Empty;
		iTempRank = 0;
		// Only the server resets iSincePlayerActivity. RPCLostSync does the same reset.
		if (bIAmServer)
		{
			iSincePlayerActivity = 0;
		}
	}
	
	/// <summary>
	/// Returns the enumerator of a ServerDisconnectCoroutine bound to this instance. LostSync,
	/// LostSyncIdle, RPCJoinedTeam, fnCreateScores and fnCleanupScores wrap their coroutine classes
	/// the same way.
	/// </summary>
	public virtual IEnumerator ServerDisconnect()
	{
		return new ServerSettings.ServerDisconnectCoroutine(this).GetEnumerator();
	}
	
	[UnityEngine.RPC]
	public virtual void RPCQuickSound(int iTQuickSound)
	{
		// Only the value 1 plays SCLastCall_Alarm, and every other value is ignored. The pitch is
		// set to 1 and copied into AudioSource3Pitch so that field matches the source.
		if (iTQuickSound == 1)
		{
			AudioSource3.clip = SCLastCall_Alarm;
			AudioSource3.pitch = 1f;
			AudioSource3Pitch = AudioSource3.pitch;
			AudioSource3.Play();
		}
	}
	
	[UnityEngine.RPC]
	public virtual void RPCOldScore(string btsPlayer1Name, int btsPlayer1Points, int btsPlayer1Kills, int btsPlayer1Deaths)
	{
		// The log is written only when running in the editor.
		if (UnityEngine.Application.isEditor)
		{
			UnityEngine.Debug.Log("RPCOldScore: got btsPlayer1Name: " + btsPlayer1Name + " btsPlayer1Points: " + btsPlayer1Points + " btsPlayer1Kills: " + btsPlayer1Kills + " btsPlayer1Deaths: " + btsPlayer1Deaths);
		}
		// The values are applied only on the peer whose own sPlayer1Name, read by name from
		// LocalSettingsScript, equals btsPlayer1Name exactly. btOldScore is set true alongside the
		// three counts. If LocalSettingsScript is unset, nothing happens.
		if (RuntimeServices.ToBool(LocalSettingsScript) && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name"), btsPlayer1Name))
		{
			RuntimeServices.SetProperty(LocalSettingsScript, "btOldScore", true);
			RuntimeServices.SetProperty(LocalSettingsScript, "btsPlayer1Points", btsPlayer1Points);
			RuntimeServices.SetProperty(LocalSettingsScript, "btsPlayer1Kills", btsPlayer1Kills);
			RuntimeServices.SetProperty(LocalSettingsScript, "btsPlayer1Deaths", btsPlayer1Deaths);
		}
	}
	
	public virtual IEnumerator LostSync(string sTempName1a)
	{
		return new ServerSettings.LostSyncCoroutine(sTempName1a, this).GetEnumerator();
	}
	
	public virtual IEnumerator LostSyncIdle(string sTempName1b)
	{
		return new ServerSettings.LostSyncIdleCoroutine(sTempName1b, this).GetEnumerator();
	}
	
	[UnityEngine.RPC]
	public virtual void RPCLostSync(string sTempName, string tsTempCountry)
	{
		// Suppresses repeats. The same name reported twice in a row is announced once, but a
		// report for another name in between allows it again, since only the last name is kept.
		if (sTempNameLast != sTempName)
		{
			sTempNameLast = sTempName;
			if (tsTempCountry != string.Empty)
			{
				this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{"** " + sTempName + " has lost sync with the server from:  " + tsTempCountry, -1, -1});
			}
			else
			{
				this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{"** " + sTempName + " has lost sync with the server.", -1, -1});
			}
			// On the server this also sends ServerVote false to LocalSettings, the same message
			// RPCBadServerVote sends. DontRequireReceiver stops an error when nothing handles it.
			if (bIAmServer)
			{
				iSincePlayerActivity = 0;
				if (LocalSettings)
				{
					LocalSettings.SendMessage("ServerVote", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	[UnityEngine.RPC]
	public virtual void RPCLostSyncIdle(string sTempName2, string tsTempCountry)
	{
		// This uses its own last-name field, so a lost-sync report and an idle removal for the
		// same player are both announced. Unlike RPCLostSync, it sends no vote and leaves the
		// activity counter alone.
		if (sTempName2Last != sTempName2)
		{
			sTempName2Last = sTempName2;
			if (tsTempCountry != string.Empty)
			{
				this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{"** " + sTempName2 + " was removed for being idle from:  " + tsTempCountry, -1, -1});
			}
			else
			{
				this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{"** " + sTempName2 + " was removed for being idle.", -1, -1});
			}
		}
	}
	
	/// <summary>
	/// RPCMode.All also runs the RPC on the caller, and only a peer with bIAmServer forwards the
	/// vote, so a vote started on the server is counted there too.
	/// </summary>
	public virtual void GoodServerVote()
	{
		this.networkView.RPC("RPCGoodServerVote", UnityEngine.RPCMode.All, new object[]{});
	}
	
	[UnityEngine.RPC]
	public virtual void RPCGoodServerVote()
	{
		if (bIAmServer && LocalSettings)
		{
			LocalSettings.SendMessage("ServerVote", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Same path as GoodServerVote, but forwards false.
	/// </summary>
	public virtual void BadServerVote()
	{
		this.networkView.RPC("RPCBadServerVote", UnityEngine.RPCMode.All, new object[]{});
	}
	
	[UnityEngine.RPC]
	public virtual void RPCBadServerVote()
	{
		if (bIAmServer && LocalSettings)
		{
			LocalSettings.SendMessage("ServerVote", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	
	[UnityEngine.RPC]
	public virtual IEnumerator RPCJoinedTeam(string sTempPlayerName)
	{
		return new ServerSettings.RPCJoinedTeamCoroutine(sTempPlayerName, this).GetEnumerator();
	}
	
	/// <summary>
	/// Builds the host announcement into sServerMessage1 and returns nothing. sServerMessage2 is
	/// only cleared. bFGLongMessage picks the longer wording, with lag advice and a possible chat
	/// hint, over the one-sentence rating.
	/// </summary>
	public virtual void fnGenerateServerMessage(bool bFGLongMessage)
	{
		sServerMessage2 = string.Empty;
		iMaxPlayersTemp = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iMaxPlayersTemp"));
		// Two or fewer slots are labelled PRACTICE. For example, 2 slots, host Bo, iGrass 1 and
		// status average give, in short form, "** This 2 player PRACTICE is being hosted by: Bo.
		// Tree destruction is: OFF. This is an AVERAGE server."
		if (!(iMaxPlayersTemp > 2))
		{
			sServerMessage1 = (string) RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "** This " + iMaxPlayersTemp + " player PRACTICE is being hosted by: ", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), typeof(string));
		}
		else
		{
			sServerMessage1 = (string) RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "** This " + iMaxPlayersTemp + " player game is being hosted by: ", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name")), typeof(string));
		}
		// The country is added only when TheCountry is non-empty and iShowCountry is at least 1.
		if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "TheCountry"), string.Empty) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(LocalSettingsScript, "iShowCountry"), 1)))
		{
			sServerMessage1 = (string) RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", sServerMessage1 + " in: ", RuntimeServices.GetProperty(LocalSettingsScript, "TheCountry")), typeof(string));
		}
		// An iGrass of 2 or more reports tree destruction as ON, and anything lower reports OFF.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(LocalSettingsScript, "iGrass"), 2)))
		{
			sServerMessage1 = sServerMessage1 + ". Tree destruction is: ON. ";
		}
		else
		{
			sServerMessage1 = sServerMessage1 + ". Tree destruction is: OFF. ";
		}
		sServerVoteStatus = (string) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "sServerVoteStatus"), typeof(string));
		if (bFGLongMessage)
		{
			// Any status not listed, including null, reads as UNPROVEN, the same as "unproven".
			// "perfect" shares the GOOD text and "mediocre" shares the UNSTABLE text.
			if (sServerVoteStatus == "unproven")
			{
				sServerMessage1 = sServerMessage1 + "This server is still: UNPROVEN, thus it is unknown if you will experience LAG :(";
			}
			else if (sServerVoteStatus == "good" || sServerVoteStatus == "perfect")
			{
				sServerMessage1 = sServerMessage1 + "This server has a GOOD rating. You should NOT experience any major LAG. Enjoy your game :)";
			}
			else if (sServerVoteStatus == "average")
			{
				sServerMessage1 = sServerMessage1 + "This is an AVERAGE server. With some luck, LAG will NOT be a huge problem during your stay :)";
			}
			else if (sServerVoteStatus == "mediocre" || sServerVoteStatus == "unstable")
			{
				sServerMessage1 = sServerMessage1 + "This server is rated as: UNSTABLE. You may experience LAG spikes and/or sync issues :(";
			}
			else if (sServerVoteStatus == "problematic")
			{
				sServerMessage1 = sServerMessage1 + "This is a PROBLEMATIC server. Expect LAG and/or loss of sync issues. You may want to join another game instead :(";
			}
			else
			{
				sServerMessage1 = sServerMessage1 + "This server is still: UNPROVEN, thus it is unknown if you will experience LAG :(";
			}
			// The chat hint is added only when the chat key is named enter or return and
			// sPlayer1Captures minus TheOffset is at most 5. For example, 12 captures with an
			// offset of 8 gives 4, so the hint shows.
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "KeyChat"), "enter") || RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "KeyChat"), "return"))
			{
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Captures"), TheOffset), 5)))
				{
					sServerMessage1 = sServerMessage1 + " ... Press ENTER to chat with others, or U to TeamChat";
				}
			}
		}
		else
		{
			if (sServerVoteStatus == "unproven")
			{
				sServerMessage1 = sServerMessage1 + "This server is still: UNPROVEN.";
			}
			else if (sServerVoteStatus == "good" || sServerVoteStatus == "perfect")
			{
				sServerMessage1 = sServerMessage1 + "This server has a GOOD rating.";
			}
			else if (sServerVoteStatus == "average")
			{
				sServerMessage1 = sServerMessage1 + "This is an AVERAGE server.";
			}
			else if (sServerVoteStatus == "mediocre" || sServerVoteStatus == "unstable")
			{
				sServerMessage1 = sServerMessage1 + "This server is rated as: UNSTABLE.";
			}
			else if (sServerVoteStatus == "problematic")
			{
				sServerMessage1 = sServerMessage1 + "This is a PROBLEMATIC server.";
			}
			else
			{
				sServerMessage1 = sServerMessage1 + "This server is still: UNPROVEN.";
			}
		}
	}
	
	[UnityEngine.RPC]
	public virtual void RPCServerInfo(string tsTargetPlayer, string tsServerMessage1, string tsServerMessage2)
	{
		// This is a case-insensitive substring test. The message is added to aChat when the
		// lowercased target contains the local player's lowercased name, so target "BOB" matches
		// local name "bob".
		if (tsTargetPlayer.ToLower().Contains((string) RuntimeServices.Coerce(RuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name"), "ToLower", new object[]{}), typeof(string))))
		{
			aChat.Add(tsServerMessage1);
		}
	}
	
	[UnityEngine.RPC]
	public virtual void RPCJoinedTeam2(int tPlayerTeamReq)
	{
		// Only the peer that owns this networkView stores the requested team.
		if (this.networkView.isMine)
		{
			PlayerTeamReq = tPlayerTeamReq;
		}
	}
	
	public virtual void fnFindSelfInScores()
	{
		// The search runs only while iSelf is -1, so callers reset it first, as PlayerScore does.
		// The scan never stops early, so with duplicate unique names the last index wins. With no
		// match, iSelf stays -1.
		if (iSelf == -1)
		{
			iSCounter1 = -1;
			IEnumerator nameEnumerator = UnityRuntimeServices.GetEnumerator(aSNameUnique);
			while (nameEnumerator.MoveNext())
			{
				string sUniqueName = (string) RuntimeServices.Coerce(nameEnumerator.Current, typeof(string));
				iSCounter1 = checked(iSCounter1 + 1);
				if (sUniqueName == sTempPNameUnique)
				{
					iSelf = iSCounter1;
				}
			}
		}
	}
	
	/// <summary>
	/// This and the next four methods are staging setters. PlayerScore copies these tsPlayer1
	/// values into the row it updates, so they must be set before it runs. They are not reset
	/// afterwards, so one left unset keeps the previous player's value.
	/// </summary>
	public virtual void PSsPlayer1Team(int isPlayer1Team)
	{
		tsPlayer1Team = isPlayer1Team;
	}
	
	public virtual void PSsPlayer1Points(int isPlayer1Points)
	{
		tsPlayer1Points = isPlayer1Points;
	}
	
	public virtual void PSsPlayer1Kills(int isPlayer1Kills)
	{
		tsPlayer1Kills = isPlayer1Kills;
	}
	
	public virtual void PSsPlayer1Deaths(int isPlayer1Deaths)
	{
		tsPlayer1Deaths = isPlayer1Deaths;
	}
	
	public virtual void PSsPlayer1Ping(int isPlayer1Ping)
	{
		tsPlayer1Ping = isPlayer1Ping;
	}
	
	/// <summary>
	/// Updates or adds one scoreboard row from a space-separated line whose first token is the
	/// display name and second is the unique name. Lines with fewer than six tokens are ignored.
	/// The row is found by unique name, and aSName, aSNameUnique, aTeam, aPoints, aKills, aDeaths,
	/// aPing and aCounter all share its index.
	/// </summary>
	public virtual void PlayerScore(string sTempLine1)
	{
		// StringSplitOptions.None keeps empty tokens, so double spaces add entries that count
		// toward the six.
		aPArray = sTempLine1.Split(new string[]{" "}, System.StringSplitOptions.None);
		if (!RuntimeServices.EqualityOperator(aPArray, null) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(aPArray, "length"), 6)))
		{
			sTempPName = (string) RuntimeServices.Coerce(RuntimeServices.GetSlice(this, "aPArray", new object[]{0}), typeof(string));
			sTempPNameUnique = (string) RuntimeServices.Coerce(RuntimeServices.GetSlice(this, "aPArray", new object[]{1}), typeof(string));
			iSelf = -1;
			fnFindSelfInScores();
			// For a new player, Push returns aSName's new length, so subtracting one gives the
			// index: with 3 rows before, Push returns 4 and iSelf becomes 3. Every other list gets
			// one entry so the indexes stay aligned.
			if (iSelf == -1)
			{
				iSelf = aSName.Push(RuntimeServices.GetSlice(this, "aPArray", new object[]{0}));
				aSNameUnique.Add(RuntimeServices.GetSlice(this, "aPArray", new object[]{1}));
				aTeam.Add(tsPlayer1Team);
				aPoints.Add(tsPlayer1Points);
				aKills.Add(tsPlayer1Kills);
				aDeaths.Add(tsPlayer1Deaths);
				aPing.Add(tsPlayer1Ping);
				aCounter.Add(0);
				iSelf = checked(iSelf - 1);
			}
			// The index is checked against aSName before writing. The write refreshes both names
			// and resets aCounter to 0, for new and known players alike.
			if (!(iSelf < 0))
			{
				if (!(iSelf > checked(aSName.length - 1)))
				{
					aSName[iSelf] = RuntimeServices.GetSlice(this, "aPArray", new object[]{0});
					aSNameUnique[iSelf] = RuntimeServices.GetSlice(this, "aPArray", new object[]{1});
					aCounter[iSelf] = 0;
					aTeam[iSelf] = tsPlayer1Team;
					aPoints[iSelf] = tsPlayer1Points;
					aKills[iSelf] = tsPlayer1Kills;
					aDeaths[iSelf] = tsPlayer1Deaths;
					aPing[iSelf] = tsPlayer1Ping;
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps a list of distinct point totals per team, which fnBuildStatsTeam uses as ranking
	/// levels. A value already present is not added again, and team numbers other than iTeam1 and
	/// iTeam2 are ignored.
	/// </summary>
	public virtual void fnAddScore(int tTeamNow, int iTPoints)
	{
		if (tTeamNow == iTeam1)
		{
			bFoundPoint = false;
			IEnumerator pointEnumerator = UnityRuntimeServices.GetEnumerator(aTeam1Points);
			while (pointEnumerator.MoveNext())
			{
				int iKnownPoints = RuntimeServices.UnboxInt32(pointEnumerator.Current);
				if (iKnownPoints == iTPoints)
				{
					bFoundPoint = true;
				}
			}
			if (!bFoundPoint)
			{
				aTeam1Points.Add(iTPoints);
			}
		}
		else
		{
			if (tTeamNow == iTeam2)
			{
				bFoundPoint = false;
				IEnumerator pointEnumerator = UnityRuntimeServices.GetEnumerator(aTeam2Points);
				while (pointEnumerator.MoveNext())
				{
					int iKnownPoints = RuntimeServices.UnboxInt32(pointEnumerator.Current);
					if (iKnownPoints == iTPoints)
					{
						bFoundPoint = true;
					}
				}
				if (!bFoundPoint)
				{
					aTeam2Points.Add(iTPoints);
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the T1 or T2 lists as the main parallel lists limited to one team, ordered by
	/// points from high to low, with ties kept in main-list order. A player whose points never went
	/// through fnAddScore is left out. For example, levels {5,10} with A on team1 at 5, B on team2
	/// at 10 and C on team1 at 10 give the order C, A and iTeam1TotalPlayers of 2.
	/// </summary>
	public virtual void fnBuildStatsTeam(int tTeamNow)
	{
		if (tTeamNow == iTeam1)
		{
			((System.Collections.CollectionBase) aSNameT1).Clear();
			((System.Collections.CollectionBase) aSNameUniqueT1).Clear();
			((System.Collections.CollectionBase) aTeamT1).Clear();
			((System.Collections.CollectionBase) aPointsT1).Clear();
			((System.Collections.CollectionBase) aKillsT1).Clear();
			((System.Collections.CollectionBase) aDeathsT1).Clear();
			((System.Collections.CollectionBase) aPingT1).Clear();
			// Sort followed by Reverse gives descending order, and because the levels are
			// distinct, no player is added twice.
			aTeam1Points.Sort();
			aTeam1Points.Reverse();
			iSCounter3 = -1;
			iTeam1TotalPlayers = 0;
			IEnumerator teamPointEnumerator = UnityRuntimeServices.GetEnumerator(aTeam1Points);
			while (teamPointEnumerator.MoveNext())
			{
				int iTeamPoints = RuntimeServices.UnboxInt32(teamPointEnumerator.Current);
				iSCounter3 = checked(iSCounter3 + 1);
				iSCounter4 = -1;
				// Every level scans all players, so the work grows with the number of levels times
				// the number of players.
				IEnumerator playerPointEnumerator = UnityRuntimeServices.GetEnumerator(aPoints);
				while (playerPointEnumerator.MoveNext())
				{
					int iPlayerPoints = RuntimeServices.UnboxInt32(playerPointEnumerator.Current);
					iSCounter4 = checked(iSCounter4 + 1);
					if (iPlayerPoints == iTeamPoints && RuntimeServices.EqualityOperator(aTeam[iSCounter4], tTeamNow))
					{
						iTeam1TotalPlayers = checked(iTeam1TotalPlayers + 1);
						aSNameT1.Add(aSName[iSCounter4]);
						aSNameUniqueT1.Add(aSNameUnique[iSCounter4]);
						aTeamT1.Add(aTeam[iSCounter4]);
						aPointsT1.Add(aPoints[iSCounter4]);
						aKillsT1.Add(aKills[iSCounter4]);
						aDeathsT1.Add(aDeaths[iSCounter4]);
						aPingT1.Add(aPing[iSCounter4]);
					}
				}
			}
		}
		else
		{
			if (tTeamNow == iTeam2)
			{
				((System.Collections.CollectionBase) aSNameT2).Clear();
				((System.Collections.CollectionBase) aSNameUniqueT2).Clear();
				((System.Collections.CollectionBase) aTeamT2).Clear();
				((System.Collections.CollectionBase) aPointsT2).Clear();
				((System.Collections.CollectionBase) aKillsT2).Clear();
				((System.Collections.CollectionBase) aDeathsT2).Clear();
				((System.Collections.CollectionBase) aPingT2).Clear();
				aTeam2Points.Sort();
				aTeam2Points.Reverse();
				iSCounter3 = -1;
				iTeam2TotalPlayers = 0;
				IEnumerator teamPointEnumerator = UnityRuntimeServices.GetEnumerator(aTeam2Points);
				while (teamPointEnumerator.MoveNext())
				{
					int iTeamPoints = RuntimeServices.UnboxInt32(teamPointEnumerator.Current);
					iSCounter3 = checked(iSCounter3 + 1);
					iSCounter4 = -1;
					IEnumerator playerPointEnumerator = UnityRuntimeServices.GetEnumerator(aPoints);
					while (playerPointEnumerator.MoveNext())
					{
						int iPlayerPoints = RuntimeServices.UnboxInt32(playerPointEnumerator.Current);
						iSCounter4 = checked(iSCounter4 + 1);
						if (iPlayerPoints == iTeamPoints && RuntimeServices.EqualityOperator(aTeam[iSCounter4], tTeamNow))
						{
							iTeam2TotalPlayers = checked(iTeam2TotalPlayers + 1);
							aSNameT2.Add(aSName[iSCounter4]);
							aSNameUniqueT2.Add(aSNameUnique[iSCounter4]);
							aTeamT2.Add(aTeam[iSCounter4]);
							aPointsT2.Add(aPoints[iSCounter4]);
							aKillsT2.Add(aKills[iSCounter4]);
							aDeathsT2.Add(aDeaths[iSCounter4]);
							aPingT2.Add(aPing[iSCounter4]);
						}
					}
				}
			}
		}
	}
	
	public virtual IEnumerator fnCreateScores()
	{
		return new ServerSettings.CreateScoresCoroutine(this).GetEnumerator();
	}
	
	public virtual IEnumerator fnCleanupScores()
	{
		return new ServerSettings.CleanupScoresCoroutine(this).GetEnumerator();
	}
	
	/// <summary>
	/// The team is kept until changed, so every later SendChat uses it.
	/// </summary>
	public virtual void SendChatTeam(int iTempChatTeam)
	{
		iChatTeam = iTempChatTeam;
	}
	
	public virtual void SendChat(string sChatLine1)
	{
		// The line is sent only while connected and is otherwise dropped. It carries the team set
		// by SendChatTeam and the current iSFX.
		if (!(UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected))
		{
			this.networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[]{sChatLine1, iChatTeam, iSFX});
		}
	}
	
	/// <summary>
	/// fnFilterChat takes no arguments, so the text passes through the sTempChatLine field, and
	/// whatever the filter leaves there is returned.
	/// </summary>
	public virtual string fnCleanChatLine(string sTChatLine)
	{
		sTempChatLine = sTChatLine;
		iUnrated = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "iUnrated"));
		// The filter word list is reloaded from sCleanFilter, split on single spaces, when
		// iUnrated has changed since the last load or when fewer than three words are cached.
		if (!(iUnrated2 == iUnrated) || aFLines.length < 3)
		{
			iUnrated2 = iUnrated;
			sTheFilter = (string) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "sCleanFilter"), typeof(string));
			aFLines = (Array) sTheFilter.Split(new string[]{" "}, System.StringSplitOptions.None);
		}
		fnFilterChat();
		return sTempChatLine;
	}
}
