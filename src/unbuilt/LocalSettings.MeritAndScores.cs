// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.MeritAndScores.cs; src/unbuilt/ is not compiled.
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class LocalSettings
{
	// Not built: the Boo generator LoadingAudioCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnLoadingAudioState; sets bLoadingAudioPlaying, which the login window waits for); this copy only waits
    public IEnumerator fnLoadingAudio()
    {
        // The do-while always waits at least one 0.1 s step, even if three seconds of game time
        // have already passed. After that it ends once Time.time reaches 3.
        do
        {
            yield return new WaitForSeconds(0.1f);
        }
        while (Time.time < 3f);
    }

	// Not built: the Boo generator ChatFloodControlCoroutine (LocalSettings.GameCoroutines.cs) is the body (ifnChatFloodControlState; lowers iSentChatMessages, which fnEnterChat limits); this copy uses iChatFlood, declared nowhere
    public IEnumerator fnChatFloodControl()
    {
        // Each run removes one unit of flood after a one-second wait, and the count never drops
        // below zero.
        yield return new WaitForSeconds(1f);
        if (iChatFlood > 0)
        {
            UnityEngine.Debug.Log(">> ftm INFO: ");
            UnityEngine.Debug.Log(iChatFlood);
            iChatFlood--;
            UnityEngine.Debug.Log(iChatFlood);
        }
    }
}
