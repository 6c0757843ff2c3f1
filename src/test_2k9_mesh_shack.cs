/*
 * Switches between five alternative scene objects with the keys g, h, j, k and l, showing one at a
 * time, while holding ; hides them all. Each switch first deactivates all five and then activates
 * the chosen one with its children. It then sends two messages to the "_Server_Universe" object
 * found in Start: SendChatTeam with iTeamChatTemp, and SendChat with a text describing that
 * option. Node fields left unassigned are skipped everywhere.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class test_2k9_mesh_shack : MonoBehaviour
{
    public GameObject Node1;
    public GameObject Node2;
    public GameObject Node3;
    public GameObject Node4;
    public GameObject Node5;
    /// <summary>
    /// Base number from which the team value sent on each key press is derived.
    /// </summary>
    private int TheOffset;
    private float TheOffset2;
    private int iTeamChatTemp;
    /// <summary>
    /// Holds the "_Server_Universe" scene object once found. The chat messages in Update are sent
    /// to this object, not to ServerSettingsScript.
    /// </summary>
    private object ServerSettings;
    /// <summary>
    /// Holds its ServerSettings component, looked up by name once the object is found.
    /// </summary>
    private object ServerSettingsScript;

    public test_2k9_mesh_shack()
    {
        TheOffset = 4310431;
        TheOffset2 = 4.310431E+06f;
        iTeamChatTemp = -1;
    }

    public void FindServerSettings()
    {
        // Searches the scene only while nothing is cached. Only Start calls this, so if the object
        // is absent then, both fields stay null.
        if (RuntimeServices.EqualityOperator(ServerSettings, null))
            ServerSettings = GameObject.Find("_Server_Universe");
        if (RuntimeServices.ToBool(ServerSettings))
        {
            if (RuntimeServices.EqualityOperator(ServerSettingsScript, null))
                this.ServerSettingsScript = UnityRuntimeServices.Invoke(
                    ServerSettings,
                    "GetComponent",
                    new object[] {"ServerSettings"},
                    typeof(MonoBehaviour));
        }
    }

    public void Start()
    {
        FindServerSettings();
    }

    public void Update()
    {
        // Recomputed every frame; checked arithmetic gives 4310431 - 1 = 4310430 and would throw
        // on int overflow.
        this.iTeamChatTemp = checked(-1 + this.TheOffset);
        // GetKeyDown is true only on the frame the key goes down, so the node switch and both chat
        // messages happen once per press. With several keys pressed in one frame, later blocks switch
        // off earlier ones, so "l" wins over "k" and so on.
        if (Input.GetKeyDown("g"))
        {
            fnAllOff();
            if (Node1)
                this.Node1.SetActiveRecursively(true);
            // SendMessage on the GameObject reaches every component on it that has SendChatTeam,
            // and DontRequireReceiver avoids an error when none does. The team value goes first,
            // then the description via SendChat.
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChat", "01: old mesh, 40k poly", SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
        }
        if (Input.GetKeyDown("h"))
        {
            fnAllOff();
            if (Node2)
                this.Node2.SetActiveRecursively(true);
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChat", "02: skin mesh, 40 copies, 40k poly", SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
        }
        if (Input.GetKeyDown("j"))
        {
            fnAllOff();
            if (Node3)
                this.Node3.SetActiveRecursively(true);
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[]
                    {"SendChat", "03: skin mesh, 40 copies, LOW RES, 20k poly", SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
        }
        if (Input.GetKeyDown("k"))
        {
            fnAllOff();
            if (Node4)
                this.Node4.SetActiveRecursively(true);
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChat", "04: 5skins, 8 copies, 40k poly", SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
        }
        if (Input.GetKeyDown("l"))
        {
            fnAllOff();
            if (Node5)
                this.Node5.SetActiveRecursively(true);
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChatTeam", iTeamChatTemp, SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(
                this.ServerSettings,
                "SendMessage",
                new object[] {"SendChat", "05: 5skins, 8 copies, LOW RES, 20k poly", SendMessageOptions.DontRequireReceiver},
                typeof(MonoBehaviour));
        }
        // GetKey is true on every frame the key is held. Because this check runs after the blocks
        // above, pressing ; together with another key in the same frame still leaves all nodes
        // off.
        if (Input.GetKey(";"))
            fnAllOff();
    }

    /// <summary>
    /// Deactivates each assigned node and its children. The key handlers call this before enabling
    /// their own node, so at most one node stays active.
    /// </summary>
    public void fnAllOff()
    {
        // Unity objects test false when unassigned or destroyed, so such nodes are skipped.
        if (Node1)
            this.Node1.SetActiveRecursively(false);
        if (Node2)
            this.Node2.SetActiveRecursively(false);
        if (Node3)
            this.Node3.SetActiveRecursively(false);
        if (Node4)
            this.Node4.SetActiveRecursively(false);
        if (Node5)
            this.Node5.SetActiveRecursively(false);
    }

    public void Main()
    {
    }
}
