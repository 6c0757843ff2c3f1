// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.OnGUI.cs; src/unbuilt/ is not compiled.
using System;
using UnityEngine;
using System.Collections;

public partial class LocalSettings
{
	// Not built: the Boo generator TimedListRefreshCoroutine (LocalSettings.GameCoroutines.cs) is the body (iTimedListRefreshSate, "refreshlist" every 20/60 s); this copy only waits
      public IEnumerator fnTimedListRefresh()
      {
        yield return new WaitForSeconds(1.0f);
      
      }   
}
