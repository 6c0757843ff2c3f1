/*
 * Drives a server browser and host window for Unity's legacy networking, aimed at one master
 * server address. Awake points the connection tester, NAT facilitator and master server at
 * masterIP and starts a NAT test. Update then calls TestConnection every frame until doneTesting
 * is set, and each result sets Network.useNat and the status text. OnGUI first resolves the
 * LocalSettings component on the "_Local_Settings" object, and it draws the window only while that
 * component's ShowGUI property is true. MakeWindow lets the player retest, start and register a
 * server, refresh and connect to listed hosts, or disconnect.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds one chat line: who sent it, its text, and whether it is the local player's own. New
/// entries start with empty strings and are marked as own.
/// </summary>
[System.Serializable]
public class ChatEntry
{
    public string sender;
    public string text;
    public bool mine;

    public ChatEntry()
    {
        sender = string.Empty;
        text = string.Empty;
        mine = true;
    }
}

[System.Serializable]
public class _ConnectGuiMasterServer : MonoBehaviour
{
    public string gameName;
    public int serverPort;
    public string masterIP;
    public bool ForceNat;
    private float timeoutHostList;
    private float lastHostListRequest;
    private float hostListRefreshTimeout;
    /// <summary>
    /// Holds the latest result of Network.TestConnection; TestConnection branches on it on each
    /// frame while testing goes on.
    /// </summary>
    private ConnectionTesterStatus natCapable;
    /// <summary>
    /// Set when this machine cannot do NAT punchthrough; MakeWindow then hides hosts that need NAT.
    /// </summary>
    private bool filterNATHosts;
    /// <summary>
    /// True while a NAT test runs after the public port was found blocked. It is reset on retest or
    /// when the 10-second deadline in timer passes.
    /// </summary>
    private bool probingPublicIP;
    private bool doneTesting;
    private float timer;
    private Rect windowServerList;
    public bool hideTest;
    private string testMessage;
    private GameObject LocalSettings;
    private object LocalSettingsScript;
    private int ShowGUI;

    public _ConnectGuiMasterServer()
    {
        gameName = "sanctioned_0.1";
        serverPort = 25000;
        masterIP = "127.0.0.1";
        ForceNat = false;
        timeoutHostList = 0f;
        // Starting 1000 seconds in the past makes realtimeSinceStartup > lastHostListRequest + 10
        // true on the first window draw, so the host list is requested at once.
        lastHostListRequest = 1000 * -1;
        hostListRefreshTimeout = 10f;
        natCapable = unchecked((ConnectionTesterStatus) (-1));
        filterNATHosts = false;
        probingPublicIP = false;
        doneTesting = false;
        timer = 0f;
        // Places a 300 by 100 window against the right edge of the screen, using the screen width
        // at construction time.
        windowServerList = new Rect(checked(UnityEngine.Screen.width - 300), 0, 300, 100);
        hideTest = true;
        testMessage = "Undetermined NAT capabilities";
        ShowGUI = -1;
    }

    public void OnFailedToConnectToMasterServer(NetworkConnectionError info)
    {
        UnityEngine.Debug.Log(info);
    }

    public void OnFailedToConnect(NetworkConnectionError info)
    {
        UnityEngine.Debug.Log(info);
    }

    public void OnGUI()
    {
        // Retries the lookup on every GUI pass while the component is still unresolved, in case
        // Start did not find it.
        if (RuntimeServices.EqualityOperator(LocalSettingsScript, null))
            this.InitLocalSettings();
        // ShowGUI is read by name through late binding. The window is drawn, and its dragged
        // position kept, only while that property is true.
        if (RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "ShowGUI")))
            windowServerList = GUILayout.Window(0, windowServerList, MakeWindow, "Server Controls");
    }

    public void Awake()
    {
        // All three services are aimed at masterIP before the first Network.TestConnection call
        // below.
        Network.connectionTesterIP = masterIP;
        Network.connectionTesterPort = 25000;
        Network.natFacilitatorIP = masterIP;
        Network.natFacilitatorPort = 50000;
        MasterServer.ipAddress = masterIP;
        MasterServer.port = 25000;
        this.natCapable = Network.TestConnection();
    }

    public void Update()
    {
        // Keeps running until a result sets doneTesting, so a retest from the window resumes
        // polling here.
        if (!doneTesting)
            TestConnection();
    }

    public void TestConnection()
    {
        // Runs once per frame while testing. An Undetermined result keeps doneTesting false, so
        // the next frame asks again.
        this.natCapable = Network.TestConnection();
        switch (natCapable)
        {
            case ConnectionTesterStatus.Error:
                this.testMessage = "Problem determining NAT capabilities";
                doneTesting = true;
                break;
            case ConnectionTesterStatus.Undetermined:
                this.testMessage = "Undetermined NAT capabilities";
                doneTesting = false;
                break;
            case ConnectionTesterStatus.PrivateIPNoNATPunchthrough:
                this.testMessage =
                    "Cannot do NAT punchthrough, filtering NAT enabled hosts for client connections, local LAN games only.";
                filterNATHosts = true;
                Network.useNat = true;
                doneTesting = true;
                break;
            case ConnectionTesterStatus.PrivateIPHasNATPunchThrough:
                // probingPublicIP is true when this result came from the NAT test started in the
                // PublicIPPortBlocked branch, so the text mentions the blocked port.
                if (probingPublicIP)
                    this.testMessage =
                        string.Concat("Non-connectable public IP address (port ", serverPort,
                            " blocked), NAT punchthrough can circumvent the firewall.");
                else
                    this.testMessage = "NAT punchthrough capable. Enabling NAT punchthrough functionality.";
                Network.useNat = true;
                doneTesting = true;
                break;
            case ConnectionTesterStatus.PublicIPIsConnectable:
                testMessage = "Directly connectable public IP address.";
                Network.useNat = false;
                doneTesting = true;
                break;
            case ConnectionTesterStatus.PublicIPPortBlocked:
                this.testMessage =
                    string.Concat("Non-connectble public IP address (port ",
                        serverPort, " blocked), running a server is impossible.");
                Network.useNat = false;
                // The first time the port is seen blocked, this starts a NAT test and allows it 10
                // seconds; at Time.time 12, for example, the deadline is 22.
                if (!probingPublicIP)
                {
                    UnityEngine.Debug.Log("Testing if firewall can be circumnvented");
                    this.natCapable = Network.TestConnectionNAT();
                    probingPublicIP = true;
                    this.timer = Time.time + 10;
                }
                else if (Time.time > timer)
                {
                    // If the port is still blocked after the deadline, probing stops and the code
                    // falls back to using NAT.
                    probingPublicIP = false;
                    Network.useNat = true;
                    doneTesting = true;
                }
                break;
            // Neither this case nor the default sets doneTesting, so Update keeps running the test
            // every frame.
            case ConnectionTesterStatus.PublicIPNoServerStarted:
                this.testMessage =
                    string.Concat("master server: ", MasterServer.ipAddress,
                        " Ready to host game via a public IP.");
                break;
            default:
                this.testMessage =
                    string.Concat("Error in test routine, got ", this.natCapable);
                break;
        }
    }

    public void MakeWindow(int id)
    {
        // Toggle returns the new state, so assigning it back keeps the checkbox in step with
        // clicks.
        this.hideTest = GUILayout.Toggle(hideTest, "Hide test info");
        if (!hideTest)
        {
            GUILayout.Label(this.testMessage);
            if (GUILayout.Button("Retest connection"))
            {
                UnityEngine.Debug.Log("Redoing connection test");
                probingPublicIP = false;
                doneTesting = false;
                // Passing true forces a new test instead of reusing the earlier result. Clearing
                // both flags makes Update poll that test again.
                this.natCapable = Network.TestConnection(true);
            }
        }
        // The host controls and server list appear only while not connected; otherwise only
        // Disconnect is offered.
        if (Network.peerType == NetworkPeerType.Disconnected)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Space(10);
            if (GUILayout.Button("Start Server"))
            {
                if (ForceNat)
                    Network.useNat = true;
                // InitializeSecurity runs before InitializeServer, which opens 32 connection slots
                // on serverPort. The host is then registered under gameName, so clients requesting
                // that name can list it.
                Network.InitializeSecurity();
                Network.InitializeServer(32, this.serverPort);
                MasterServer.RegisterHost(this.gameName, "test", "test server name");
                // Sets ChangeShowGUI on the settings component by name, passing 0.
                RuntimeServices.SetProperty(LocalSettingsScript, "ChangeShowGUI", 0);
                // Sends OnNetworkLoadedLevel to every GameObject in the scene. DontRequireReceiver
                // lets objects without that method ignore the message.
                IEnumerator objects = UnityRuntimeServices.GetEnumerator(
                    Object.FindObjectsOfType(typeof(GameObject)));
                while (objects.MoveNext())
                {
                    object go = objects.Current;
                    UnityRuntimeServices.Invoke(
                        go,
                        "SendMessage",
                        new object[] {"OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver},
                        typeof(MonoBehaviour));
                }
            }
            // Requests a fresh list on a click or every hostListRefreshTimeout seconds of real
            // time. With a request at 50 s, the next automatic one fires once the clock passes 60
            // s.
            if (GUILayout.Button("Refresh available Servers") ||
                Time.realtimeSinceStartup > lastHostListRequest + hostListRefreshTimeout)
            {
                MasterServer.RequestHostList(this.gameName);
                this.lastHostListRequest = Time.realtimeSinceStartup;
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.Space(5);
            // PollHostList returns the hosts received so far for the last request, so the list
            // fills in over later GUI passes.
            HostData[] data = MasterServer.PollHostList();
            checked
            {
                int hostIndex = 0;
                HostData[] hosts = data;
                for (int hostCount = hosts.Length; hostIndex < hostCount; hostIndex++)
                {
                    // Each row opens a horizontal group that the EndHorizontal below closes, even
                    // when the host is filtered out, so GUILayout's begin and end calls stay
                    // paired.
                    GUILayout.BeginHorizontal();
                    // With filterNATHosts set, hosts that use NAT are skipped, since this machine
                    // cannot punch through to them.
                    if (!filterNATHosts || !hosts[hostIndex].useNat)
                    {
                        string name = hosts[hostIndex].gameName + " " + hosts[hostIndex].connectedPlayers + " / " +
                                      hosts[hostIndex].playerLimit;
                        GUILayout.Label(name);
                        GUILayout.Space(5);
                        // Builds text of the form "[A:P B:P ]", with one address:port pair per
                        // listed address of the host, and then shows it as a label.
                        object ip = null;
                        ip = "[";
                        int ipIndex = 0;
                        string[] addresses = hosts[hostIndex].ip;
                        for (int ipCount = addresses.Length; ipIndex < ipCount; ipIndex++)
                            ip = ip + addresses[ipIndex] + ":" + hosts[hostIndex].port + " ";
                        ip = ip + "]";
                        UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[] {ip}, typeof(MonoBehaviour));
                        GUILayout.Space(5);
                        GUILayout.Label(hosts[hostIndex].comment);
                        GUILayout.Space(5);
                        GUILayout.FlexibleSpace();
                        if (GUILayout.Button("Connect"))
                        {
                            // Sets useNat to match the host before connecting. Network.Connect
                            // gets all of the host's addresses together with its port.
                            if (!hosts[hostIndex].useNat)
                            {
                                Network.useNat = false;
                                print("Connecting directly to host");
                            }
                            else
                            {
                                Network.useNat = true;
                                print("Using Nat punchthrough to connect");
                            }
                            Network.Connect(hosts[hostIndex].ip, hosts[hostIndex].port);
                        }
                    }
                    GUILayout.EndHorizontal();
                }
            }
        }
        else
        {
            if (GUILayout.Button("Disconnect"))
            {
                Network.Disconnect();
                // Also unregisters from the master server, so a machine that was hosting stops
                // appearing in host lists.
                MasterServer.UnregisterHost();
            }
            GUILayout.FlexibleSpace();
        }
       
        // A drag area of 1000 by 1000 covers the whole window, so the window can be dragged from
        // any spot not taken by a control.
        GUI.DragWindow(new Rect(0, 0, 1000, 1000));
    }

    public void InitLocalSettings()
    {
        // Caches the "_Local_Settings" object and its LocalSettings component so later calls skip
        // the scene search. If the object is not found, both stay null and OnGUI tries again.
        if (this.LocalSettings == null)
            this.LocalSettings = GameObject.Find("_Local_Settings");
        if (LocalSettings)
        {
            if (RuntimeServices.EqualityOperator(LocalSettingsScript, null))
                this.LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
        }
    }

    public void Start()
    {
        InitLocalSettings();
    }

    public void Main()
    {
    }
}
