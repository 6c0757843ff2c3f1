/*
 * When a networked level loads, spawns the player prefab over the network unless this peer is a
 * server whose local settings flag dedicated mode. A dedicated server instead turns on its audio
 * listener, pauses and silences audio, and passes the local player's country, status, rank and
 * name to the server settings object by SendMessage. Settings objects are found by name and
 * cached; Start fills both caches, but only the local one is retried later.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class _SpawnPrefab : MonoBehaviour
{
    public Transform playerPrefab;
    GameObject LocalSettings;
    /// <summary>
    /// Held as object because the component is fetched by string name, so its fields are read
    /// through late-bound RuntimeServices calls.
    /// </summary>
    object LocalSettingsScript = null;
    GameObject ServerSettings;
    object ServerSettingsScript = null;

    /// <summary>
    /// Reset to true on each level load and cleared only for a dedicated server.
    /// </summary>
    bool bOKToInstantiate = true; 
    AudioListener TheAudioListener; 

    public void SetLocalScript()
    {
        // Searches only while no component is cached; the found GameObject is cached separately so
        // a later retry skips the scene search.
        if (RuntimeServices.EqualityOperator(LocalSettingsScript, null))
        {
            if (LocalSettings == null)
                LocalSettings = GameObject.Find("_Local_Settings");
            if (LocalSettings && RuntimeServices.EqualityOperator(LocalSettingsScript, null))
                LocalSettingsScript = LocalSettings.GetComponent("LocalSettings");
        }
    }

    public void FindServerSettings()
    {
        if (ServerSettings == null)
            ServerSettings = GameObject.Find("_Server_Universe");
        if (ServerSettings != null && RuntimeServices.EqualityOperator(ServerSettingsScript, null))
            ServerSettingsScript = ServerSettings.GetComponent("ServerSettings");
    }

    public void Start()
    {
        SetLocalScript();
        // OnNetworkLoadedLevel does not call this, so if _Server_Universe is missing here the
        // dedicated branch sends no messages.
        FindServerSettings();
    }

    public void OnNetworkLoadedLevel()
    {
        // Retried in case Start found nothing; if still null, the dedicated check fails and a
        // prefab is spawned.
        if (RuntimeServices.EqualityOperator(LocalSettingsScript, null))
            SetLocalScript();

        bOKToInstantiate = true; 
        // Example: a server with bDedicated true spawns nothing, while a client or non-dedicated
        // server spawns when a prefab is set.
        if (Network.peerType == NetworkPeerType.Server &&
            RuntimeServices.ToBool(LocalSettingsScript) && RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bDedicated")))
        { 
            bOKToInstantiate = false;
        }

        if (playerPrefab != null && bOKToInstantiate)
        {
            // Uses network group 0, placed at this object's position and rotation.
            Network.Instantiate(playerPrefab, transform.position, transform.rotation, 0);
        }
        else if (!bOKToInstantiate)
        {
            if (!TheAudioListener)
                TheAudioListener = (AudioListener)gameObject.GetComponent(typeof(AudioListener));
            TheAudioListener.enabled = true;
            AudioListener.pause = true; 

            // Always true here, since this branch runs only when bDedicated was truthy.
            if (RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bDedicated")))
            {
                AudioListener.volume = 0; 
                if (ServerSettings)
                {
                    // Country is sent only when TheCountry is non-empty and iShowCountry is at
                    // least 1; with iShowCountry 0 it is skipped.
                    if (!RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(LocalSettingsScript, "TheCountry"), string.Empty) &&
                        RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual",
                         RuntimeServices.GetProperty(LocalSettingsScript, "iShowCountry"), 1)))
                            ServerSettings.SendMessage("JoinedCountry", RuntimeServices.GetProperty(LocalSettingsScript, "TheCountry"));
                    ServerSettings.SendMessage("JoinedStatus", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Status"));
                    ServerSettings.SendMessage("JoinedStatus2", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Status2"));
                    ServerSettings.SendMessage("JoinedRank", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Rank"));
                    // The name value is sent under the JoinedTeam message.
                    ServerSettings.SendMessage("JoinedTeam", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name"));
                }
            }
        }
    }

    public void OnPlayerDisconnected(NetworkPlayer player)
    {
        // Clears that player's buffered RPCs in group 0 before destroying the objects they
        // instantiated.
        Network.RemoveRPCs(player, 0);
        Network.DestroyPlayerObjects(player);
    }

    public void Main()
    {
    }
}
