// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.Connection.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class LocalSettings
{
	// Not built: LocalSettings.AccountAndTimers.cs has the self-contained copy (ifnRefreshListState, RequestHostList, 4 s); this one uses iRLCounter, iRefresherState, hostData, iServerListCounter(75) and iMaxListServers(75), declared nowhere
	public IEnumerator fnRefreshList (bool bForceFresh)
	{
		if (iRLCounter == 0 || bForceFresh == true || iRefresherState == 1) {
			iRefresherState = 2;
			MasterServer.RequestHostList (gameName);
			iRLCounter = 1;
			sTimedOutServerName = "";
			// RequestHostList is asynchronous, so this poll returns the list from an earlier
			// request.
			hostData = MasterServer.PollHostList ();
			if (hostData != null) {
				for (var i = 0; i < hostData.Length; i++) {
					if (iServerListCounter < iMaxListServers) {
						if (iServerListCounter75 < iMaxListServers75) {
							foreach (string aTimedOutServerName in aTimedOutServerNames1) {
								if (aTimedOutServerName.Contains (hostData [i].gameName)) {
									iServerListCounter = iServerListCounter - 1;
									iServerListCounter75 = iServerListCounter75 - 1;
									yield break;
								}
							}
						}
						iServerListCounter = iServerListCounter + 1;
					} else break;
				}
			}
		}
	}

	// Not built: fnDisconnectMe (LocalSettings.Login.cs, renamed fnDisconnect) is the original body (iDisconnectState, ServerDisconnect/LeftGame, saves); this copy waits on the iDisconnectState it has just set and uses Cursor_Spinning, LobbyCamera, mtSpawnbox, CaptureUnits and DestructPlayerPrefab, declared nowhere, and assigns a string to the int ShowGUI
	public IEnumerator fnDisconnect ()
	{
		Cursor_Spinning.renderer.enabled = true;
		iShowPleaseWait = TheOffset;
		ifnRemovePleaseWaitState = 0;
		if (Network.peerType == NetworkPeerType.Server) {
			iDestorySelf = 1 + TheOffset;
			// The server tells every peer to disconnect. The one-second wait gives the RPC time to
			// go out before the connection closes.
			networkView.RPC ("ForceDisc", RPCMode.All, 1 + TheOffset);
			ShowGUI = "Instructions";
			yield return new WaitForSeconds (1);
		}
		
		iDisconnectState = 1;
		// 250 is the timeout in milliseconds for notifying connected peers.
		Network.Disconnect (250);
		// The do-while waits at least once, then polls every 0.1 s until LobbyCam is gone and
		// iDisconnectState has been changed from 1 elsewhere.
		do {
			yield return new WaitForSeconds (0.1f);
		} while (GameObject.Find("LobbyCam") != null || iDisconnectState == 1);
		LobbyCamera.camera.enabled = true;
		mtSpawnbox.tag = "Spawnbox";
		CaptureUnits.tag = "EnemyBots";
		DestructPlayerPrefab.tag = "Player";
		if (GameObject.Find("MapElements") != null) 
			GameObject.Find ("MapElements").SendMessage ("fnUpdateCaptures", SendMessageOptions.DontRequireReceiver);
		iDestorySelf = 0 + TheOffset;
		Application.LoadLevel (Application.levelCount - 1);
		findAudioListeners ();
		QualitySettings.pixelLightCount = 1;
		iArrowHelp = 0;
		iShowPleaseWait = 0 + TheOffset;
	}

	// Not built: the Boo generator DelayediGetKeyStateCoroutine (LocalSettings.IPAndWaitCoroutines.cs) is the body (sets iGetKeyState to 1, which starts the key capture); this copy only waits
	public IEnumerator fnDelayediGetKeyState ()
	{
		yield return new WaitForSeconds (2);
		yield break;
	}
}
