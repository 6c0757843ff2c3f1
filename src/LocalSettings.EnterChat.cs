/*
 * Processes a chat line once it is submitted, as long as iShowChat, measured from TheOffset, is at
 * least 2. The three fnEnterKey handlers may set bEnterChat, and then the line is routed: /fps
 * toggles locally, the restart commands and an admin's slash commands go to ServerSettings, /force
 * changes player limits on a dedicated server, and plain text is filtered and sent. Each of these
 * branches clears sChatLine and sets iShowChat to 1 + TheOffset. Escape also discards the line.
 */
using UnityEngine;
using System;

public partial class LocalSettings : MonoBehaviour {

public void fnEnterChat() {
	if ((iShowChat - TheOffset) >= 2) {
	// Cleared before the key handlers run, so only a press seen during this call submits the line.
	bEnterChat = false;
	fnEnterKey1();
	fnEnterKey2();
	fnEnterKey3();
	if (bEnterChat) {
		bEnterChat = false;

		if (sChatLine.ToLower() == "/fps") {
		bShowFPS = !bShowFPS;
		sChatLine = string.Empty;
		iShowChat = 1 + TheOffset;
		}

		else if (sChatLine.ToLower() == "/restartdedicated" || sChatLine.ToLower() == "/resetdedicated") {
		// An admin is a player whose status is at least 10 above TheOffset; the originator name is
		// sent before the command. For anyone else, a dedicated server gets iFDedicatedEmptyServer
		// set to 60000.
		if (
			(sPlayer1Status - TheOffset) >= 10
		) {
			ServerSettings.SendMessage("AdminCommandOriginator", sPlayer1Name, SendMessageOptions.DontRequireReceiver);
			ServerSettings.SendMessage("AdminCommand", sChatLine, SendMessageOptions.DontRequireReceiver);
		} else {
		if (bDedicated)
			iFDedicatedEmptyServer = 60 * 1000;
		}
		sChatLine = string.Empty;
		iShowChat = 1 + TheOffset;
		}

		else if ((sPlayer1Status - TheOffset) >= 10 && sChatLine.ToLower().StartsWith("/")) {
			ServerSettings.SendMessage("AdminCommandOriginator", sPlayer1Name, SendMessageOptions.DontRequireReceiver);
			ServerSettings.SendMessage("AdminCommand", sChatLine, SendMessageOptions.DontRequireReceiver);
		sChatLine = string.Empty;
		iShowChat = 1 + TheOffset;
		}

		else if (sChatLine.ToLower().StartsWith("/force") && bDedicated) {
		// Each /forceN sets iMaxPlayers to N and raises iMaxPlayersAllowed to at least N+2 above
		// TheOffset. For example, /force6 with an allowed value of 5+TheOffset gives 8+TheOffset.
		if (sChatLine.ToLower() == "/force4") {
			iMaxPlayers = 4;
			if (iMaxPlayersAllowed - TheOffset < 6)
			iMaxPlayersAllowed = 6 + TheOffset;
		}
		else if (sChatLine.ToLower() == "/force6") {
			iMaxPlayers = 6;
			if (iMaxPlayersAllowed - TheOffset < 8)
			iMaxPlayersAllowed = 8 + TheOffset;
		}
		else if (sChatLine.ToLower() == "/force8") {
			iMaxPlayers = 8;
			if (iMaxPlayersAllowed - TheOffset < 10)
			iMaxPlayersAllowed = 10 + TheOffset;
		}
		else if (sChatLine.ToLower() == "/force10") {
			iMaxPlayers = 10;
			if (iMaxPlayersAllowed - TheOffset < 12)
			iMaxPlayersAllowed = 12 + TheOffset;
		}

		iAutoSaveCount = 10000;
		sChatLine = string.Empty;
		iShowChat = 1 + TheOffset;
		}

		else if (sChatLine != string.Empty && !sChatLine.StartsWith("/")) {
		iSentChatMessages++;
		sChatLineNoSpaces = string.Empty;
		sChatLine2 = sChatLine.ToLower();

		// Keeps only the characters listed in sChatLineNoSpaceChars, so a filtered word broken up
		// by other characters still matches.
		foreach (char GetOneSpaceOnlyChar in sChatLine2)
		if (sChatLineNoSpaceChars.Contains(GetOneSpaceOnlyChar .ToString() ) )
		sChatLineNoSpaces += GetOneSpaceOnlyChar;

		// Rebuilds aFilter from sSFXFilter, one word per line, while it holds at most one entry.
		if (aFilter.length <= 1)
		aFilter = sSFXFilter.Split('\n');

		foreach(string sWord in aFilter) {
			// Words shorter than 2 characters are skipped, and any match replaces the whole line.
			if (sWord.Length >= 2) 
			if (
			(sChatLine2.Contains(sWord)) ||
			(sChatLineNoSpaces.Contains(sWord))
			)
			sChatLine = "[message censored]";
		}

		// For "rank" or "score", a second message follows with sPlayer1Rank measured from
		// TheOffset, or UNKNOWN if the rank is not above it.
		if (sChatLine.ToLower() == "rank"
		||
			sChatLine.ToLower() == "score"
		) {
		sChatLine = sPlayer1Name + " > " + sChatLine;
		// Once iSentChatMessages is more than 7 above TheOffset, nothing more is sent.
		if ((iSentChatMessages - TheOffset) <= 7) {
		ServerSettings.SendMessage("SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver);
		ServerSettings.SendMessage("SendChat", sChatLine, SendMessageOptions.DontRequireReceiver);

		if (sPlayer1Rank > TheOffset)
		sChatLine = "** " + sPlayer1Name + "'s Top Scores rank is: " + (sPlayer1Rank - TheOffset);
		else
		sChatLine = "** " + sPlayer1Name + "'s Top Scores rank is: UNKNOWN" ;
		ServerSettings.SendMessage("SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver);
		ServerSettings.SendMessage("SendChat", sChatLine, SendMessageOptions.DontRequireReceiver);
		}
		} else {
		sChatLine = sPlayer1Name + " > " + sChatLine;
		if ((iSentChatMessages - TheOffset) <= 7) {
		ServerSettings.SendMessage("SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver);
		ServerSettings.SendMessage("SendChat", sChatLine, SendMessageOptions.DontRequireReceiver);
		} else {
		if ((Application.isEditor) || bDevVersion )
			UnityEngine.Debug.Log("chat was NOT sent, iSentChatMessages: " + (iSentChatMessages - TheOffset));
		}
		}
		sChatLine = string.Empty;
		iShowChat = 1 + TheOffset;
		} else {
		sChatLine = string.Empty;
		iShowChat = 1 + TheOffset;
		}
		fnDelaySinceKeyChange(0.25f);
	}
	// Escape, through KeyCode.Escape or the KeyEscape binding, closes chat unless bKeysJustChanged
	// is set.
	if (Input.GetKeyDown(KeyCode.Escape) && !bKeysJustChanged) {
	sChatLine = string.Empty;
	iShowChat = 1 + TheOffset;
	}
	if (Input.GetKeyDown(KeyEscape) && !bKeysJustChanged) {
	sChatLine = string.Empty;
	iShowChat = 1 + TheOffset;
	}
	}
}
}
