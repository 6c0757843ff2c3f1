// The front end (LocalSettings on the map's _Local_Settings): login, options, hosting, the server
// browser, leaving a game, chat, in-game windows, the dedicated server, loading audio and links.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// Records the messages the game sends to every object (or to the server object).
    public class Probe : MonoBehaviour
    {
        public readonly List<string> Got = new List<string>();
        void OnNetworkLoadedLevel() { Got.Add("OnNetworkLoadedLevel"); }
        void ApplySettings() { Got.Add("ApplySettings"); }
        void SendChat(string line) { Got.Add("SendChat " + line); }
    }

    public class SettingsTests
    {
        static Options Opts() { return new Options { StreamSeconds = 0, HostList = Path.GetTempFileName() }; }

        /// The map, once the loading loop has played half a second: the login window's buttons are up.
        static Harness Start(Options o = null)
        {
            var h = new Harness(o ?? Opts(), toMap: true);
            h.Run("seconds 1");
            return h;
        }

        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }
        static int Offset { get { return (int)Script.Value(Ls, "TheOffset"); } }
        static T Field<T>(string name) { return (T)Script.Value(Ls, name); }
        static Probe Probe(string on = null)
        {
            var go = on == null ? new GameObject("Probe") : Harness.Find(on);
            return (Probe)go.AddComponent(typeof(Probe));
        }
        static void Anonymous(Harness h) { h.Run("click anonymous access", "frames 3", "click ok", "frames 2"); }
        static bool Shows(Harness h, string text) { return h.Gui().Any(l => l.Contains(text)); }

        [Fact]
        public void M3_DefaultNameLogsInAnonymouslyThenTheMainMenu()
        {
            var h = Start();
            Assert.Contains("  [field 0: player]", h.Gui());
            h.Run("click login", "frames 2");
            Assert.True(Shows(h, "You have chosen to login anonymously. As a result, your settings and game progress will NOT be saved."));
            Assert.True(Ls.bLoggedIn);
            Assert.Matches("^player[0-8]{4}$", Ls.sPlayer1Name);
            h.Run("click ok", "frames 2");
            Assert.False(Shows(h, "login anonymously"));
            Assert.DoesNotContain("window 12", h.Gui());
            Assert.Contains("  [join game]", h.Gui());
            Assert.Contains("  [log out]", h.Gui());
        }

        [Fact]
        public void M6_OptionsApplyAndSaveAndAKeyIsRebound()
        {
            var h = Start();
            Anonymous(h);
            Ls.sPlayer1Name = "tester"; // an account's name, as an account login leaves it (M4)
            var probe = Probe();
            h.Run("click close", "frames 2", "click settings", "frames 2", "click graphics", "frames 2");
            var grass = Ls.iGrass;
            h.Run("click trees / grass", "frames 2");
            Assert.Equal(grass + 1 > 3 ? 0 : grass + 1, Ls.iGrass);
            Assert.Equal(0, Field<int>("iQuality"));
            Assert.Contains("  [custom]", h.Gui());
            Assert.Contains("ApplySettings", probe.Got);

            // Rebinding waits for the next key pressed.
            h.Run("click controls", "frames 2", "click forward", "frames 10");
            Assert.True(Shows(h, "press the desired key or mouse-button to represent: forward"));
            Assert.Equal("w", Ls.KeyForward);
            h.Run("press x", "frames 2");
            Assert.Equal("x", Ls.KeyForward);
            Assert.Contains("  [x]", h.Gui());

            h.Run("click save & apply", "seconds 2");
            Assert.DoesNotContain("window 11", h.Gui());
            Assert.Equal(Ls.iMaxPlayers, PlayerPrefs.GetInt("servermaxplayers"));
            Assert.Equal(Ls.iMaxPlayersAllowed - Offset, PlayerPrefs.GetInt("servermaxplayersallowed"));
        }

        [Fact]
        public void M8_HostAGame()
        {
            var o = Opts();
            var h = Start(o);
            Anonymous(h);
            var probe = Probe();
            h.Run("click close", "frames 2", "click host server", "frames 2");
            Assert.True(Shows(h, "You cannot host game servers if you are logged in anonymously."));
            h.Run("click ok", "frames 2");
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);

            Ls.sPlayer1Name = "tester"; // an account's name, as an account login leaves it (M4)
            h.Run("click host server", "frames 5");
            Assert.Equal(NetworkPeerType.Server, Network.peerType);
            // Anonymous login leaves 2 players; hosting raises it to 4, the host taking one slot.
            Assert.Contains(h.Log, l => l.EndsWith("Network.InitializeServer(3, 25000)"));
            Assert.Contains(h.Log, l => l.Contains("MasterServer.RegisterHost(sfx_0.59, unproven|0|0|SFX") && l.EndsWith(", tester - unproven server 0-min)"));
            Assert.Contains("OnNetworkLoadedLevel", probe.Got);
            var listed = File.ReadAllLines(o.HostList).Single().Split('\t');
            Assert.Equal("4", listed[7]);
        }

        [Fact]
        public void M7_TheServerBrowserListsAnotherGameAndJoinsIt()
        {
            var o = Opts();
            // Two games registered by another instance, in the host-list file's format.
            File.WriteAllLines(o.HostList, new[]
            {
                "other:1\tsfx_0.59\tunproven%7C0%7C0%7CSFX\tbob%20-%20unproven%20practice%203-min\t127.0.0.1\t25001\t1\t2\t0",
                "other:2\tsfx_0.59\tgood%7C12%7C1%7CSFX\talice%20-%20good%20server%2010-min\t127.0.0.1\t25002\t3\t4\t0",
            });
            var h = Start(o);
            Anonymous(h);
            var probe = Probe();
            Assert.Contains("  >> Showing a total of: 2  servers.  (0 games are full)", h.Gui());
            Assert.Contains("  1 / 2  3-min  (practice)", h.Gui());
            Assert.Contains("  [join unknown practice]", h.Gui());
            Assert.Contains("  3 / 4  players  10-min", h.Gui());
            h.Run("click join good game", "frames 2");
            Assert.Contains(h.Log, l => l.EndsWith("Network.Connect(127.0.0.1, 25002)"));
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            Assert.Equal("alice", Ls.sJoinedServerName);
            Assert.Contains("OnNetworkLoadedLevel", probe.Got);
            Assert.DoesNotContain("window 15", h.Gui());
        }

        static Harness Joined()
        {
            var o = Opts();
            File.WriteAllLines(o.HostList, new[] { "other:2\tsfx_0.59\tgood%7C12%7C1%7CSFX\talice%20-%20good%20server%2010-min\t127.0.0.1\t25002\t3\t4\t0" });
            var h = Start(o);
            Anonymous(h);
            h.Run("click join good game", "frames 2");
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            return h;
        }

        [Fact]
        public void M9_LeavingAGameReturnsToTheMenuAndAnEndedGameSaysSo()
        {
            var h = Joined();
            h.Run("seconds 1", "click disconnect", "frames 2");
            Assert.Contains("window 21", h.Gui()); // please wait
            h.Run("seconds 2");
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
            Assert.Contains(h.Log, l => l.EndsWith("Loading level 1"));
            Assert.Contains("  [join good game]", h.Gui());
            Assert.Contains("  [join game]", h.Gui());

            h.Run("seconds 2", "click join good game", "frames 2");
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            Network.Disconnect(); // the server ends the game
            h.Run("frames 2");
            Assert.True(Shows(h, "The game was ended by the server owner. Try joining another game."));
        }

        [Fact]
        public void M11_ChatCommandsEmptyLinesAndTheSevenLineLimit()
        {
            var h = Start();
            Anonymous(h);
            h.Run("click close", "frames 2", "click practice", "seconds 3");
            var sent = Probe("_Server_Universe");
            var fps = Field<bool>("bShowFPS");
            h.Run("press return", "frames 2");
            Assert.Equal(2 + Offset, Ls.iShowChat);
            Assert.True(Shows(h, "say :"));
            h.Run("type 0 /fps", "seconds 0.5", "press return", "frames 2");
            Assert.Equal(!fps, Field<bool>("bShowFPS"));
            Assert.Equal(1 + Offset, Ls.iShowChat);

            h.Run("seconds 0.5", "press return", "seconds 0.5", "press return", "frames 2");
            Assert.Equal(1 + Offset, Ls.iShowChat);
            Assert.Empty(sent.Got);

            // Lines sent faster than one per 2 s: no more than 7 go out at once.
            for (int i = 1; i <= 12; i++)
                h.Run("seconds 0.3", "press return", "frames 1", "type 0 hello " + i, "seconds 0.3", "press return", "frames 1");
            var lines = sent.Got.Where(g => g.StartsWith("SendChat " + Ls.sPlayer1Name + " > hello")).ToList();
            Assert.InRange(lines.Count, 7, 11);
            Assert.Equal("SendChat " + Ls.sPlayer1Name + " > hello 7", lines[6]);
            Assert.DoesNotContain("SendChat " + Ls.sPlayer1Name + " > hello 12", lines);
        }
    }
}
