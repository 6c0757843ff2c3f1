// Stand-in for the Unity engine's legacy networking (Network, NetworkView, RPC, MasterServer) and
// web requests (WWW, UnityWebRequest). The network is in-process: a server or client here changes
// peerType and sends the On... callbacks; an RPC runs on this peer where its mode says it does, and
// what only other peers act on is printed while one is connected (the host adds and removes them). The
// master server's host list is a file on this machine, so another running instance sees it. Web
// requests are real HTTP, sent to a base address on this machine; with none set, they fail as with
// no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
    public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
    public enum NetworkStateSynchronization { Off = 0, ReliableDeltaCompressed = 1, Unreliable = 2 }
    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
    public enum NetworkConnectionError
    {
        NoError = 0, RSAPublicKeyMismatch = 21, InvalidPassword = 23, ConnectionFailed = 15, TooManyConnectedPlayers = 18,
        ConnectionBanned = 22, AlreadyConnectedToServer = 16, AlreadyConnectedToAnotherServer = -1,
        CreateSocketOrThreadFailure = -2, IncorrectParameters = -3, EmptyConnectTarget = -4, InternalDirectConnectFailed = -5,
        NATTargetNotConnected = 69, NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
    }
    public enum ConnectionTesterStatus
    {
        Error = -2, Undetermined = -1, PrivateIPNoNATPunchthrough = 0, PrivateIPHasNATPunchThrough = 1,
        PublicIPIsConnectable = 2, PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4
    }
    public enum MasterServerEvent { RegistrationFailedGameName, RegistrationFailedGameType, RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }

    public struct NetworkPlayer
    {
        internal int index;
        public NetworkPlayer(int index) { this.index = index; }
        /// <summary>
        /// Always the loopback address in this stub, where Unity gives the address the player
        /// connected from.
        /// </summary>
        public string ipAddress { get { return "127.0.0.1"; } }
        public int port { get { return Network.port; } }
        public override string ToString() { return index.ToString(); }
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
        public override bool Equals(object o) { return o is NetworkPlayer p && p.index == index; }
        public override int GetHashCode() { return index; }
    }

    public struct NetworkViewID
    {
        internal int id;
        public static NetworkViewID unassigned { get { return new NetworkViewID(); } }
        public override string ToString() { return "ViewID " + id; }
    }

    public struct NetworkMessageInfo
    {
        public double timestamp;
        public NetworkPlayer sender;
        public NetworkView networkView;
    }

    public class NetworkView : Behaviour
    {
        public Component observed;
        public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
        public NetworkViewID viewID;
        public int group;
        /// Network.Instantiate here makes a view this peer's own; a scene view belongs to the server
        /// (so not to a client); a remote player's copy is not (its owner, set by the host).
        internal bool? mine;
        public bool isMine { get { return mine ?? !Network.isClient; } set { mine = value; } }
        NetworkPlayer? by;
        /// The peer whose Network.Instantiate made the view (the host sets another peer's, which
        /// makes the view not this peer's); this peer's otherwise.
        public NetworkPlayer owner { get { return by ?? Network.player; } set { by = value; mine = value == Network.player; } }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            StandIn.Rpc.Sent?.Invoke(this, name, mode, args);
            if (mode == RPCMode.Others || mode == RPCMode.OthersBuffered || !isMine) StandIn.Rpc.Print(this, name, mode.ToString(), args);
            bool here = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
            if (!here) return;
            StandIn.Rpc.Call(gameObject, name, args);
        }
        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
            if (target == Network.player) StandIn.Rpc.Call(gameObject, name, args);
            else StandIn.Rpc.Print(this, name, "player " + target, args);
        }
    }

    public static class Network
    {
        static NetworkPeerType peer;
        internal static int port;
        public static NetworkPeerType peerType { get { return peer; } }
        public static bool isServer { get { return peer == NetworkPeerType.Server; } }
        public static bool isClient { get { return peer == NetworkPeerType.Client; } }
        public static bool useNat;
        public static float sendRate = 15;
        public static int maxConnections;
        public static bool isMessageQueueRunning = true;
        public static string natFacilitatorIP = "", connectionTesterIP = "", proxyIP = "", incomingPassword = "";
        public static int natFacilitatorPort, connectionTesterPort, proxyPort;
        /// <summary>
        /// Real time since startup in this stub, where Unity's network time is kept in step with
        /// the server's.
        /// </summary>
        public static double time { get { return Time.realtimeSinceStartup; } }
        public static NetworkPlayer player { get { return new NetworkPlayer(peer == NetworkPeerType.Client ? 1 : 0); } }
        /// Other peers connected to this one: none in-process unless the host adds them (AddPeer).
        public static List<NetworkPlayer> Peers = new List<NetworkPlayer>();
        /// Another peer connects: it is listed in connections, and a server hears OnPlayerConnected.
        public static NetworkPlayer AddPeer()
        {
            var p = new NetworkPlayer(Peers.Count + 2); // 0 is the server, 1 this peer as a client
            Peers.Add(p);
            if (isServer) Broadcast("OnPlayerConnected", p);
            return p;
        }
        /// That peer disconnects: it leaves connections, and a server hears OnPlayerDisconnected.
        public static void RemovePeer(NetworkPlayer p)
        {
            if (Peers.Remove(p) && isServer) Broadcast("OnPlayerDisconnected", p);
        }
        public static NetworkPlayer[] connections { get { return Peers.ToArray(); } }
        /// What TestConnection reports (a host option).
        public static ConnectionTesterStatus TesterStatus = ConnectionTesterStatus.PublicIPIsConnectable;
        internal static string connectedTo;

        internal static void Reset()
        {
            peer = NetworkPeerType.Disconnected; Peers.Clear(); connectedTo = null; sendRate = 15; useNat = false;
            MasterServer.ClearHostList();
            StandIn.Rpc.Sent = null;
        }

        static void Broadcast(string message, object arg = null)
        {
            foreach (var go in StandIn.Engine.Live().ToList())
                if (go.active) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort)
        {
            if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            maxConnections = connections; port = listenPort; peer = NetworkPeerType.Server;
            StandIn.Engine.Log("Network.InitializeServer(" + connections + ", " + listenPort + ")");
            Broadcast("OnServerInitialized");
            return NetworkConnectionError.NoError;
        }
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool nat) { useNat = nat; return InitializeServer(connections, listenPort); }
        /// <summary>
        /// Empty in this stub, where Unity turns on encryption for the connections made after it.
        /// </summary>
        public static void InitializeSecurity() { }

        public static NetworkConnectionError Connect(string ip, int remotePort)
        {
            if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            StandIn.Engine.Log("Network.Connect(" + ip + ", " + remotePort + ")");
            var host = MasterServer.Hosts().FirstOrDefault(h => h.ip.Contains(ip) && h.port == remotePort);
            if (host == null && ip != "127.0.0.1" && ip != "localhost")
            {
                Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
                return NetworkConnectionError.NoError;
            }
            port = remotePort; connectedTo = ip; peer = NetworkPeerType.Client;
            Broadcast("OnConnectedToServer");
            return NetworkConnectionError.NoError;
        }
        public static NetworkConnectionError Connect(string[] ips, int remotePort) { return Connect(ips.Length > 0 ? ips[0] : "", remotePort); }
        public static NetworkConnectionError Connect(HostData host) { return Connect(host.ip, host.port); }
        /// <summary>
        /// The password is ignored in this stub, where Unity refuses a connection whose password
        /// differs from the server's incomingPassword.
        /// </summary>
        public static NetworkConnectionError Connect(string ip, int remotePort, string password) { return Connect(ip, remotePort); }

        public static void Disconnect() { Disconnect(200); }
        /// <summary>
        /// The timeout is ignored in this stub: the peer disconnects at once, where Unity waits up
        /// to that many milliseconds for the disconnection to reach the other peers.
        /// </summary>
        public static void Disconnect(int timeout)
        {
            if (peer == NetworkPeerType.Disconnected) return;
            StandIn.Engine.Log("Network.Disconnect");
            bool server = peer == NetworkPeerType.Server;
            peer = NetworkPeerType.Disconnected; Peers.Clear(); connectedTo = null;
            if (server) MasterServer.UnregisterHost();
            Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }
        /// <summary>
        /// sendDisconnectionNotification is ignored in this stub; the peer is only taken out of the
        /// list.
        /// </summary>
        public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
        {
            RemovePeer(target);
        }

        /// <summary>
        /// These return TesterStatus at once and ignore forceTest, where Unity runs the test over
        /// the network and reports Undetermined until it ends.
        /// </summary>
        public static ConnectionTesterStatus TestConnection() { return TesterStatus; }
        public static ConnectionTesterStatus TestConnection(bool forceTest) { return TesterStatus; }
        public static ConnectionTesterStatus TestConnectionNAT() { return TesterStatus; }
        public static bool HavePublicAddress() { return TesterStatus == ConnectionTesterStatus.PublicIPIsConnectable; }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            var o = Object.Instantiate(prefab, position, rotation);
            var go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) foreach (var v in go.GetComponentsInChildren(typeof(NetworkView))) ((NetworkView)v).isMine = true; // every view of the hierarchy
            return o;
        }
        public static void Destroy(GameObject go) { Object.Destroy(go); }
        /// <summary>
        /// Empty in this stub, where Unity destroys the object of that view on every peer.
        /// </summary>
        public static void Destroy(NetworkViewID id) { }
        public static void DestroyPlayerObjects(NetworkPlayer p)
        {
            foreach (var go in StandIn.Engine.Live().ToList()) // inactive ones too, as the engine destroys them
                if (go.components.Any(c => c is NetworkView v && v.owner == p)) Object.Destroy(go);
        }
        /// <summary>
        /// These four are empty in this stub, where Unity removes buffered RPCs or stops sending
        /// for a group.
        /// </summary>
        public static void RemoveRPCs(NetworkPlayer p) { }
        public static void RemoveRPCs(NetworkPlayer p, int group) { }
        public static void RemoveRPCsInGroup(int group) { }
        public static void SetSendingEnabled(int group, bool enabled) { }
        /// <summary>
        /// Both pings are always 0 in this stub, where Unity measures them on the connection to
        /// that player.
        /// </summary>
        public static int GetAveragePing(NetworkPlayer p) { return 0; }
        public static int GetLastPing(NetworkPlayer p) { return 0; }
    }

    public class HostData
    {
        public bool useNat;
        public string gameType = "", gameName = "", comment = "", guid = "";
        public int connectedPlayers, playerLimit, port;
        public string[] ip = new string[0];
        public bool passwordProtected;
    }

    /// The master server: its host list is a file on this machine (StandIn setting HostListFile).
    public static class MasterServer
    {
        public static string ipAddress = "", gameType = "";
        public static int port, updateRate;
        public static bool dedicatedServer;
        /// The host-list file; set by the host (a file under its data folder).
        public static string HostListFile = Path.Combine(Path.GetTempPath(), "standin-hostlist.txt");
        static HostData[] polled = new HostData[0];
        static string registeredName;

        internal static List<HostData> Hosts()
        {
            var list = new List<HostData>();
            if (!File.Exists(HostListFile)) return list;
            foreach (var line in File.ReadAllLines(HostListFile))
            {
                var p = line.Split('\t');
                if (p.Length < 8 || Gone(p[0])) continue;
                list.Add(new HostData
                {
                    guid = p[0], gameType = Uri.UnescapeDataString(p[1]), gameName = Uri.UnescapeDataString(p[2]),
                    comment = Uri.UnescapeDataString(p[3]), ip = new[] { p[4] }, port = int.Parse(p[5]),
                    connectedPlayers = int.Parse(p[6]), playerLimit = int.Parse(p[7]), useNat = p.Length > 8 && p[8] == "1"
                });
            }
            return list;
        }
        /// A host whose program has ended is dropped, as the master server drops a host it no longer hears.
        static bool Gone(string guid)
        {
            if (!int.TryParse(guid.Split(':')[0], out var pid)) return false;
            try { return System.Diagnostics.Process.GetProcessById(pid).HasExited; } catch (ArgumentException) { return true; }
        }
        static string Me { get { return Environment.ProcessId + ":" + Environment.CurrentManagedThreadId; } }
        static void Write(List<HostData> hosts)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(HostListFile)));
            File.WriteAllLines(HostListFile, hosts.Select(h => string.Join("\t", h.guid, Uri.EscapeDataString(h.gameType),
                Uri.EscapeDataString(h.gameName), Uri.EscapeDataString(h.comment), h.ip[0], h.port, h.connectedPlayers, h.playerLimit, h.useNat ? "1" : "0")));
        }

        public static void RegisterHost(string type, string name) { RegisterHost(type, name, ""); }
        public static void RegisterHost(string type, string name, string comment)
        {
            if (!Network.isServer)
            {
                SendEvent(MasterServerEvent.RegistrationFailedNoServer);
                return;
            }
            var hosts = Hosts().Where(h => h.guid != Me).ToList();
            hosts.Add(new HostData
            {
                guid = Me, gameType = type, gameName = name, comment = comment ?? "", ip = new[] { "127.0.0.1" }, port = Network.port,
                connectedPlayers = Network.connections.Length + (dedicatedServer ? 0 : 1), playerLimit = Network.maxConnections + 1, useNat = Network.useNat
            });
            Write(hosts);
            registeredName = name;
            StandIn.Engine.Log("MasterServer.RegisterHost(" + type + ", " + name + ", " + comment + ")");
            SendEvent(MasterServerEvent.RegistrationSucceeded);
        }
        public static void UnregisterHost()
        {
            if (registeredName == null) return;
            registeredName = null;
            Write(Hosts().Where(h => h.guid != Me).ToList());
        }
        public static void RequestHostList(string type)
        {
            polled = Hosts().Where(h => h.gameType == type).ToArray();
            SendEvent(MasterServerEvent.HostListReceived);
        }
        public static HostData[] PollHostList() { return polled; }
        public static void ClearHostList() { polled = new HostData[0]; }
        static void SendEvent(MasterServerEvent e)
        {
            foreach (var go in StandIn.Engine.Live().ToList())
                if (go.active) go.SendMessage("OnMasterServerEvent", e, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class WWW : IDisposable
    {
        readonly Task<(byte[] body, string error)> task;
        public string url;

        public WWW(string url)
        {
            this.url = url;
            task = StandIn.Web.Get(url);
        }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1 in this stub, where Unity reports how much of the download has arrived.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public string error { get { return isDone ? task.Result.error : null; } }
        public byte[] bytes { get { return isDone && task.Result.body != null ? task.Result.body : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public string data { get { return text; } }
        /// <summary>
        /// Empty in this stub, where Unity aborts a download that is still running.
        /// </summary>
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
    }
}

// A namespace from another assembly exists for `using` only if it holds a type; the game's code
// imports it (LocalSettings.ServerList.cs) but calls nothing in it.
namespace UnityEngine.SceneManagement { public static class SceneManager { } }

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] body = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }
        public byte[] data { get { return body; } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        public override bool isDone { get { return request.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url;
        Task<(byte[] body, string error)> task;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url); }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = StandIn.Web.Get(url);
            return new UnityWebRequestAsyncOperation { request = this };
        }
        public bool isDone
        {
            get
            {
                if (task == null || !task.IsCompleted) return false;
                downloadHandler.body = task.Result.body ?? new byte[0];
                return true;
            }
        }
        public string error { get { return isDone ? task.Result.error : null; } }
        public bool isNetworkError { get { return error != null; } }
        /// <summary>
        /// Always false in this stub, where Unity sets it for a response code of 400 or more; here
        /// such an answer shows as isNetworkError instead, since error then holds the status code
        /// and reason.
        /// </summary>
        public bool isHttpError { get { return false; } }
        public void Dispose() { }
    }
}

namespace StandIn
{
    using UnityEngine;

    public static class Rpc
    {
        /// Every RPC sent, with its mode (what the other peers would receive); set by tests.
        public static Action<NetworkView, string, RPCMode, object[]> Sent;

        /// What this peer sends to others only (to Others, to another player, or on another peer's
        /// object, whose owner acts on it) is printed while another peer is connected.
        internal static void Print(NetworkView view, string name, string to, object[] args)
        {
            if (Network.Peers.Count > 0)
                Engine.Log("RPC to " + to + ": " + view.gameObject.name + " " + name + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
        }

        /// Runs the named [RPC] method here, as sent by `sender` (this peer when not given); arguments
        /// written as text (a play script's) are converted to the parameter types.
        public static void Call(GameObject go, string name, object[] args, NetworkPlayer? sender = null)
        {
            bool found = false;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour b) || !b) continue;
                for (var t = b.GetType(); t != null && !found; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.GetCustomAttribute<RPC>() == null) continue;
                        var ps = m.GetParameters();
                        var real = ps.Length > 0 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo) ? ps.Length - 1 : ps.Length;
                        if (real != args.Length) continue;
                        var call = new object[ps.Length];
                        for (int i = 0; i < real; i++) call[i] = Conv(args[i], ps[i].ParameterType);
                        if (real < ps.Length) call[real] = new NetworkMessageInfo { sender = sender ?? Network.player, networkView = b.networkView };
                        found = true;
                        object r = null;
                        try { r = m.Invoke(b, call); } catch (Exception e) { Engine.Error(e); }
                        if (r is System.Collections.IEnumerator en) b.StartCoroutine(en);
                        break;
                    }
            }
            if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + go.name + "'");
        }
        static object Conv(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (v is string s && (t == typeof(Vector3) || t == typeof(Quaternion)))
            {
                var n = s.Trim('(', ')').Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                return t == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : new Quaternion(n[0], n[1], n[2], n[3]);
            }
            if (v is IConvertible && t.IsPrimitive) return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
            return v;
        }
    }

    /// Where web requests go: every request's scheme and host are replaced by BaseAddress (a
    /// server on this machine); with no BaseAddress set, requests fail as with no network.
    public static class Web
    {
        public static string BaseAddress;
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public static string Route(string url)
        {
            if (BaseAddress == null) return null;
            var u = url;
            int scheme = u.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) u = u.Substring(scheme + 3);
            int slash = u.IndexOf('/');
            var rest = slash >= 0 ? u.Substring(slash) : "/";
            var host = slash >= 0 ? u.Substring(0, slash) : u;
            return BaseAddress.TrimEnd('/') + "/" + host + rest;
        }

        /// The request is answered before the frame goes on (a server on this machine answers at once),
        /// so a run does not depend on how fast frames go.
        internal static Task<(byte[], string)> Get(string url) { return Task.FromResult(Fetch(url).GetAwaiter().GetResult()); }

        static async Task<(byte[], string)> Fetch(string url)
        {
            var target = Route(url);
            if (target == null) return (null, "Could not resolve host: no network");
            try
            {
                using var resp = await client.GetAsync(target).ConfigureAwait(false);
                var body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return resp.IsSuccessStatusCode ? (body, null) : (body, ((int)resp.StatusCode) + " " + resp.ReasonPhrase);
            }
            catch (Exception e) { return (null, e.Message); }
        }
    }
}
