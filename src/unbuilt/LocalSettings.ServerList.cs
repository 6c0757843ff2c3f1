// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.ServerList.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public partial class LocalSettings
{
	// Not built: the Boo generator TimedMasterServerPollCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnTimedMasterServerPollState; the only code that sets ServerData from MasterServer.PollHostList); this copy loops forever on AutomaticMasterServerRefresh and iRefreshMasterServerList, declared nowhere
	/// <summary>
	/// Runs until the coroutine is stopped. It only raises the refresh flag every 5 seconds, and
	/// only while automatic refresh is on.
	/// </summary>
	public IEnumerator fnTimedMasterServerPoll(){
		while (true){
			yield return new WaitForSeconds(5);
			if (AutomaticMasterServerRefresh){ iRefreshMasterServerList = 1; } // touch this to trigger a refresh of masteserver list
		}
	}
}
