// Other peers in the game this program hosts or joined (the play commands `join`, `leave` and `rpc`,
// and the tests): a peer connects as the stand-in network lets one, its player arrives as that
// peer's Network.Instantiate would, what it sends arrives here as an RPC from it, and it can leave.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Host
{
    public static class Peers
    {
        static readonly Dictionary<string, NetworkPlayer> joined = new Dictionary<string, NetworkPlayer>();

        /// A peer joins with its player at `at`: a copy of the prefab whose views are all that peer's,
        /// told its name, team and character by the peer's own ThePlayerInfo.
        public static sFPSWalker Join(string name, int team, Vector3 at, int character = 0)
        {
            const int Off = 4310431; // the game keeps these values with its offset added
            joined[name] = Network.AddPeer();
            var prefab = (Transform)Script.Value(GameObject.Find("SpawnPoint").GetComponent<_SpawnPrefab>(), "playerPrefab");
            var go = (GameObject)Object.Instantiate(prefab.gameObject, at, Quaternion.identity);
            foreach (NetworkView v in go.GetComponentsInChildren(typeof(NetworkView))) v.owner = joined[name];
            var w = go.GetComponent<sFPSWalker>();
            Play.Frames(2);
            Send(name, go, "ThePlayerInfo", name, "player_" + name + "_1234", team + Off, Off, 99 + 4.310431e6f, 2 + Off, character + Off, true, Off,
                Off + 100, Off, Off, Off, Off, true, false, at, 0, Off, Off, 1 + Off, 2 + Off);
            return w;
        }

        /// That peer disconnects.
        public static void Leave(string name)
        {
            if (joined.Remove(name, out var p)) Network.RemovePeer(p);
            else Engine.Log("leave: no peer " + name);
        }

        /// An RPC that peer (or, on a client, "server": the server of the game it joined) sent arrives on `to`.
        public static void Send(string peer, GameObject to, string method, params object[] args)
        {
            if (peer == "server" && Network.isClient) Rpc.Call(to, method, args, new NetworkPlayer(0));
            else if (joined.TryGetValue(peer, out var from)) Rpc.Call(to, method, args, from);
            else Engine.Log("rpc: no peer " + peer);
        }
    }
}
