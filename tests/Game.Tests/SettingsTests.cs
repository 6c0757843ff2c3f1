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
        /// <summary>
        /// Reads the private TheOffset value of LocalSettings by name; the tests compare iShowChat
        /// and iMaxPlayersAllowed against values shifted by it.
        /// </summary>
        static int Offset { get { return (int)Script.Value(Ls, "TheOffset"); } }
        /// <summary>
        /// Reads any LocalSettings member by name; the cast throws if T does not match the member's
        /// type.
        /// </summary>
        static T Field<T>(string name) { return (T)Script.Value(Ls, name); }
        /// <summary>
        /// With no name, the probe sits on a fresh object and sees only messages sent to every
        /// object; with a name, it joins that existing object, as the chat test does with
        /// "_Server_Universe".
        /// </summary>
        static Probe Probe(string on = null)
        {
            var go = on == null ? new GameObject("Probe") : Harness.Find(on);
            return (Probe)go.AddComponent(typeof(Probe));
        }
        /// <summary>
        /// Takes the anonymous path from the login window, then confirms the notice; most tests use
        /// it to reach the main menu.
        /// </summary>
        static void Anonymous(Harness h) { h.Run("click anonymous access", "frames 3", "click ok", "frames 2"); }
        /// <summary>
        /// Matches a fragment anywhere in any GUI line, whereas Assert.Contains on h.Gui() needs
        /// the whole line, leading spaces included.
        /// </summary>
        static bool Shows(Harness h, string text) { return h.Gui().Any(l => l.Contains(text)); }

        [Fact]
        public void DefaultNameLogsInAnonymouslyThenTheMainMenu()
        {
            // The name field starts as "player", so clicking login without typing takes the
            // anonymous branch.
            var h = Start();
            Assert.Contains("  [field 0: player]", h.Gui());
            h.Run("click login", "frames 2");
            Assert.True(Shows(h, "You have chosen to login anonymously. As a result, your settings and game progress will NOT be saved."));
            Assert.True(Ls.bLoggedIn);
            // The anonymous name is the default name plus four digits, each from 0 to 8.
            Assert.Matches("^player[0-8]{4}$", Ls.sPlayer1Name);
            h.Run("click ok", "frames 2");
            Assert.False(Shows(h, "login anonymously"));
            // The dismissed notice must leave no window 12 behind before the main menu buttons are
            // checked.
            Assert.DoesNotContain("window 12", h.Gui());
            Assert.Contains("  [join game]", h.Gui());
            Assert.Contains("  [log out]", h.Gui());
        }

        [Fact]
        public void OptionsApplyAndSaveAndAKeyIsRebound()
        {
            // Without the web servers the settings upload fails at once, as with no network; the
            // save then ends (fnFinishSaveSettings) all the same.
            var o = Opts();
            o.Web = false;
            var h = Start(o);
            Anonymous(h);
            Ls.sPlayer1Name = "tester"; // an account's name, as an account login leaves it
            var probe = Probe();
            // The probe is created before the graphics clicks, so it catches the ApplySettings
            // message the first option change sends.
            h.Run("click close", "frames 2", "click settings", "frames 2", "click graphics", "frames 2");
            Assert.Equal(4, Ls.iGrass); // the top preset
            h.Run("click trees / grass", "frames 2");
            Assert.Equal(1, Ls.iGrass); // 4 wraps to 0, and the extra effects turn grass back on
            // Changing one option drops the preset index to 0, which the graphics page shows as
            // the custom label.
            Assert.Equal(0, Field<int>("iQuality"));
            Assert.Contains("  [custom]", h.Gui());
            Assert.Contains("ApplySettings", probe.Got);

            // Rebinding waits for the next key pressed.
            h.Run("click controls", "frames 2", "click forward", "frames 10");
            Assert.True(Shows(h, "press the desired key or mouse-button to represent: forward"));
            // Clicking the binding alone leaves the old key in place; only the next press replaces
            // it.
            Assert.Equal("w", Ls.KeyForward);
            h.Run("press x", "frames 2");
            Assert.Equal("x", Ls.KeyForward);
            Assert.Contains("  [x]", h.Gui());

            // Two seconds give the failed upload time to end, so the settings window closes.
            h.Run("click save & apply", "seconds 2");
            Assert.DoesNotContain("window 11", h.Gui());
            Assert.Equal(Ls.iMaxPlayers, PlayerPrefs.GetInt("servermaxplayers"));
            // The saved value has TheOffset taken off, so the in-memory iMaxPlayersAllowed carries
            // it and the stored one does not.
            Assert.Equal(Ls.iMaxPlayersAllowed - Offset, PlayerPrefs.GetInt("servermaxplayersallowed"));
        }

        [Fact]
        public void HostAGame()
        {
            var o = Opts();
            var h = Start(o);
            Anonymous(h);
            var probe = Probe();
            // Anonymous players are refused before any server starts, so the peer type stays
            // Disconnected.
            h.Run("click close", "frames 2", "click host server", "frames 2");
            Assert.True(Shows(h, "You cannot host game servers if you are logged in anonymously."));
            h.Run("click ok", "frames 2");
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);

            Ls.sPlayer1Name = "tester"; // an account's name, as an account login leaves it
            h.Run("click host server", "frames 5");
            Assert.Equal(NetworkPeerType.Server, Network.peerType);
            // Anonymous login leaves 2 players; hosting raises it to 4, the host taking one slot.
            Assert.Contains(h.Log, l => l.EndsWith("Network.InitializeServer(3, 25000)"));
            // The registration passes game type sfx_0.59, a comment beginning "unproven|0|0|SFX"
            // and a name ending in the host's name and "unproven server 0-min".
            Assert.Contains(h.Log, l => l.Contains("MasterServer.RegisterHost(sfx_0.59, unproven|0|0|SFX") && l.EndsWith(", tester - unproven server 0-min)"));
            Assert.Contains("OnNetworkLoadedLevel", probe.Got);
            // Hosting writes exactly one row to this test's own host-list file; field 7, counting
            // from 0, is the player limit, here 4 after the raise.
            var listed = File.ReadAllLines(o.HostList).Single().Split('\t');
            Assert.Equal("4", listed[7]);
        }

        [Fact]
        public void TheServerBrowserListsAnotherGameAndJoinsIt()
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
            h.Run("frames 2"); // the footer counts the rows of the pass before
            Assert.Contains("  >> Showing a total of: 2  servers.  (0 games are full)", h.Gui());
            Assert.Contains("  1 / 2  3-min  (practice)", h.Gui());
            // The practice game offers a "join unknown practice" button, while the other game's
            // button is "join good game".
            Assert.Contains("  [join unknown practice]", h.Gui());
            Assert.Contains("  3 / 4  players  10-min", h.Gui());
            h.Run("click join good game", "frames 2");
            Assert.Contains(h.Log, l => l.EndsWith("Network.Connect(127.0.0.1, 25002)"));
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            // The joined server's name is the part of the game name before " - ", here "alice".
            Assert.Equal("alice", Ls.sJoinedServerName);
            Assert.Contains("OnNetworkLoadedLevel", probe.Got);
            Assert.DoesNotContain("window 15", h.Gui());
        }

        /// <summary>
        /// Builds a client already joined to the one listed game, for tests that start inside a
        /// match.
        /// </summary>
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
        public void LeavingAGameReturnsToTheMenuAndAnEndedGameSaysSo()
        {
            var h = Joined();
            h.Run("seconds 1");
            // After a second in the game the menu may be hidden; the backquote key brings it up
            // when the disconnect button is missing.
            if (!h.Gui().Contains("  [disconnect]")) h.Run("press `", "frames 2"); // the menu
            h.Run("click disconnect", "frames 2");
            // Window 21 shows while the disconnect completes, which takes the next two seconds.
            Assert.Contains("window 21", h.Gui()); // please wait
            h.Run("seconds 2");
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
            h.Run("seconds 3"); // the list polls the master server every few seconds
            // Leaving loads level 1, the menu map, and the list fills again from the host-list
            // file.
            Assert.Contains(h.Log, l => l.EndsWith("Loading level 1"));
            Assert.Contains("  [join good game]", h.Gui());
            Assert.Contains("  [join game]", h.Gui());

            // The wait before rejoining lets the rebuilt list show the join button again.
            h.Run("seconds 2", "click join good game", "frames 2");
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            // Disconnecting from the test side stands in for the server going away, which the
            // client must report with the ended-game message.
            Network.Disconnect(); // the server ends the game
            h.Run("frames 2");
            Assert.True(Shows(h, "The game was ended by the server owner. Try joining another game."));
        }

        [Fact]
        public void ChatCommandsEmptyLinesAndTheSevenLineLimit()
        {
            var h = Start();
            Anonymous(h);
            h.Run("click close", "frames 2", "click practice", "seconds 3");
            // Attached to the server object, the probe receives only what the chat actually sends.
            var sent = Probe("_Server_Universe");
            var fps = Field<bool>("bShowFPS");
            h.Run("press return", "frames 2");
            // Return opens the input, which iShowChat marks as 2 above TheOffset; sending or
            // closing sets it to 1 above.
            Assert.Equal(2 + Offset, Ls.iShowChat);
            Assert.True(Shows(h, "say :"));
            // "/fps" is handled as a command: it flips bShowFPS, closes the input and sends
            // nothing to the server.
            h.Run("type 0 /fps", "seconds 0.5", "press return", "frames 2");
            Assert.Equal(!fps, Field<bool>("bShowFPS"));
            Assert.Equal(1 + Offset, Ls.iShowChat);

            // Opening the chat and pressing return on an empty line only closes it; the probe must
            // still be empty afterwards.
            h.Run("seconds 0.5", "press return", "seconds 0.5", "press return", "frames 2");
            Assert.Equal(1 + Offset, Ls.iShowChat);
            Assert.Empty(sent.Got);

            // Lines sent faster than one per 2 s: 7 go out at once, then one more each 2 s.
            for (int i = 1; i <= 12; i++)
                h.Run("seconds 0.3", "press return", "frames 1", "type 0 hello " + i, "seconds 0.3", "press return", "frames 1");
            var me = "SendChat " + Ls.sPlayer1Name + " > ";
            Assert.Equal(Enumerable.Range(1, 9).Select(i => me + "hello " + i), sent.Got);
            // After eight quiet seconds a new line is sent again.
            h.Run("seconds 8", "press return", "frames 1", "type 0 hello again", "seconds 0.3", "press return", "frames 1");
            Assert.Equal(me + "hello again", sent.Got.Last());
        }

        [Fact]
        public void DedicatedServerLogsInLowersQualityAndHosts()
        {
            var o = Opts();
            // A page address under /dedicated/ makes the map start in dedicated mode, without a
            // login window.
            o.Url = "http://localhost/dedicated/game.unity3d";
            var h = Start(o);
            Assert.True(Ls.bDedicated);
            // The dedicated name has the "dedicated-" prefix and four digits, each from 0 to 8.
            Assert.Matches("^dedicated-[0-8]{4}$", Ls.sPlayer1Name);
            h.Run("click start dedicated", "frames 2");
            Assert.True(Ls.bLoggedIn);
            // The dedicated login turns the frame counter on.
            Assert.True(Field<bool>("bShowFPS"));
            Assert.Contains("  [host dedicated]", h.Gui());
            // Offline for 10 s it lowers the quality, for 20 s it hosts.
            h.Run("seconds 11");
            Assert.Equal(1, Field<int>("iQuality"));
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
            h.Run("seconds 10");
            Assert.Equal(NetworkPeerType.Server, Network.peerType);
            // A dedicated host opens four connections, against three when a player hosts with four
            // slots.
            Assert.Contains(h.Log, l => l.EndsWith("Network.InitializeServer(4, 25000)"));
            Assert.Contains(h.Log, l => l.Contains("MasterServer.RegisterHost(sfx_0.59, unproven|0|0|SFX") && l.EndsWith(", " + Ls.sPlayer1Name + " - unproven server 0-min)"));
            // Hosting leaves the lowered quality in place.
            Assert.Equal(1, Field<int>("iQuality"));
        }

        [Fact]
        public void LoginWaitsForTheLoadingAudioAndHelpLinksOpenPages()
        {
            var h = new Harness(Opts(), toMap: true);
            // Before any time has passed the login window shows "please wait" instead of login.
            Assert.Contains("  [please wait]", h.Gui());
            Assert.DoesNotContain("  [login]", h.Gui());
            Assert.Same(Harness.Find("loop - waves").audio, Ls.LoadingAudio);
            h.Run("seconds 1");
            // After a second the waves loop counts as playing, and the login button appears.
            Assert.True(Ls.bLoadingAudioPlaying);
            Assert.Contains("  [login]", h.Gui());
            Anonymous(h);
            h.Run("click help & info", "frames 1", "click top scores", "frames 1");
            Assert.Contains(h.Log, l => l.EndsWith("Application.OpenURL http://" + Ls.sDomain + "/forward/help/"));
            Assert.Contains(h.Log, l => l.EndsWith("Application.OpenURL http://" + Ls.sDomain + "/forward/topscores/"));

            // In a web player the page opens the link through its script.
            var o = Opts();
            o.Platform = RuntimePlatform.WindowsWebPlayer;
            // A second harness on the web-player platform checks the other way of opening links.
            h = Start(o);
            Anonymous(h);
            h.Run("click help & info", "frames 1");
            // The web player calls the page's NewBrowserWindow function with the URL and the name
            // Info, instead of Application.OpenURL.
            Assert.Contains(h.Log, l => l.Contains("Application.ExternalCall NewBrowserWindow(http://" + Ls.sDomain + "/forward/help/, Info, "));
        }

        [Fact]
        public void WithoutTheLoadingAudioTheLoginWaitsSevenSeconds()
        {
            var h = new Harness(Opts(), toMap: true);
            // Stopping the waves loop at once means bLoadingAudioPlaying never turns true.
            Harness.Find("loop - waves").audio.Stop();
            // Six seconds are not yet enough; by eight the login is offered without the audio.
            h.Run("seconds 6");
            Assert.Contains("  [please wait]", h.Gui());
            h.Run("seconds 2");
            Assert.Contains("  [login]", h.Gui());
        }

        [Fact]
        public void InGameWindowsSpawnScoresTipsAndKillFeed()
        {
            var h = Start();
            Anonymous(h);
            h.Run("click close", "frames 2", "click practice", "seconds 1");
            // Not yet spawned: the spawn and loadout window, and the scores while dead.
            Assert.Contains("window 16", h.Gui());
            Assert.Contains("  [accept]", h.Gui());
            Assert.Contains("window 17", h.Gui());
            Assert.Contains("  blue team: 0", h.Gui());
            var ls = Ls;
            // What the player's and server's scripts set by name.
            ls.sTip = "capture checkpoints to unlock new weapons";
            // The two kill-feed lists are filled together: one holds the text, the other a second
            // value per entry.
            ls.aHudKillArray1.Add("alice >> [SMG] bob");
            ls.aHudKillArray2.Add(0);
            // Ten frames let the GUI pick up the tip and the kill-feed entry.
            h.Run("frames 10");
            Assert.Contains("window 19", h.Gui());
            Assert.Contains("  capture checkpoints to unlock new weapons", h.Gui());
            Assert.Contains("alice >> [SMG] bob", h.Gui());

            // The tip goes after 25 s.
            h.Run("seconds 26");
            Assert.DoesNotContain("window 19", h.Gui());
        }

        [Fact]
        public void IntroPlaysOnLogin()
        {
            var h = Start();
            // Before login the loading camera and Ambient1 are off, the blur is on and the intro
            // animation has not started.
            Assert.False(Harness.Find("LoadingCamera").active);
            Assert.True(Harness.Get<BlurEffect>("IntroCamera2").enabled);
            Assert.False(Harness.Find("Ambient1").active);
            Assert.False(Harness.Get<Animation>("IntroCamera1").isPlaying);
            Anonymous(h);
            // Logging in drops the blur, starts the intro camera and character animations, and
            // turns on Ambient3 and the armband.
            Assert.False(Harness.Get<BlurEffect>("IntroCamera2").enabled);
            Assert.True(Harness.Get<Animation>("IntroCamera1").isPlaying);
            Assert.True(Harness.Get<Animation>("Character2").isPlaying);
            Assert.True(Harness.Find("Ambient3").active);
            Assert.True(Harness.Find("Armband").active);
            // Music alternates: the start leaves track 1 as last played, so track 2 plays now.
            Assert.Equal(2, Ls.iLastMusic);
            Assert.True(Harness.Get<AudioSource>("track_soft").isPlaying);
            Assert.False(Harness.Get<AudioSource>("track_guitar").isPlaying);
        }

        [Fact]
        public void GraphicsSettingsAreAppliedPerRole()
        {
            var h = Start();
            Anonymous(h); // the top preset: grass 4, terrain 3, water 4, lighting 4, effects 2, sky on
            var terrain = Harness.Get<Terrain>("IslandTerrain");
            Assert.Same(terrain, Ls.TheTerrain);
            // These terrain distances and the pixel error come from the top preset applied at
            // login.
            Assert.Equal(70, terrain.detailObjectDistance);
            Assert.Equal(80, terrain.treeDistance);
            Assert.Equal(133, terrain.heightmapPixelError);
            Assert.Equal(TerrainLighting.Pixel, terrain.lighting);
            Assert.True(Harness.Find("HighWater").active);
            Assert.False(Harness.Find("MediumWater").active);
            // The high water is active with a 512 reflection texture; the medium water is off.
            Assert.Equal(512, Harness.Get<IslandWater>("HighReflection").m_TextureSize);
            var sun = Harness.Get<Light>("IslandWaterNode");
            Assert.Equal(LightShadows.Soft, sun.shadows);
            Assert.Equal(0.9f, sun.intensity);
            Assert.Equal(LightRenderMode.ForceVertex, Harness.Get<Light>("FillLight").renderMode);
            Assert.True(Harness.Get<GlowThresholdEffect>("BloomCamera").enabled);
            Assert.Equal(7000, Harness.Get<Camera>("BloomCamera").farClipPlane);
            Assert.False(Harness.Get<GlowEffectIsland>("EffectsCamera").enabled);
            Assert.False(Harness.Get<ContrastStretchEffect>("EffectsCamera").enabled);
            Assert.True(Harness.Get<GlowThresholdEffect>("EffectsCamera").enabled);
            Assert.True(Harness.Get<Renderer>("Sky").enabled);

            // Changed in the options: water 4 -> 5 (the medium water with the glass), lighting 4 -> 1.
            h.Run("click close", "frames 2", "click settings", "frames 2", "click graphics", "frames 2",
                "click water quality", "frames 2", "click lighting", "frames 2");
            Assert.True(Harness.Find("MediumWater").active);
            Assert.False(Harness.Find("HighWater").active);
            Assert.True(Harness.Find("Water_Glass_2kX").active);
            Assert.Equal(512, Harness.Get<IslandWater>("MediumReflection").m_TextureSize);
            // Lighting 1 forces the sun to vertex rendering without shadows and gives the terrain
            // lightmap lighting.
            Assert.Equal(LightRenderMode.ForceVertex, sun.renderMode);
            Assert.Equal(LightShadows.None, sun.shadows);
            Assert.Equal(TerrainLighting.Lightmap, terrain.lighting);
            // The crosshair alone changed (1 -> 0): the next apply turns the flare layer off with it.
            // Lighting 2 is skipped both ways: a click goes from 1 to 3, a right-click from 3 to 1.
            Assert.True(Harness.Get<FlareLayer>("EffectsCamera").enabled);
            h.Run("click crosshair", "frames 2", "click lighting", "frames 2");
            Assert.False(Harness.Get<FlareLayer>("EffectsCamera").enabled);
            Assert.Equal(3, Ls.iLighting);
            // Event.current is shared by every later click, so the right button is put back in the
            // finally block even if the run throws.
            Event.current.button = 1;
            try { h.Run("click lighting", "frames 2"); } finally { Event.current.button = 0; }
            Assert.Equal(1, Ls.iLighting);
        }

        [Fact]
        public void TheLobbyWindowListsConnectsAndHosts()
        {
            var o = Opts();
            File.WriteAllLines(o.HostList, new[] { "other:2\tsfx_0.59\tgood%7C12%7C1%7CSFX\talice%20-%20good%20server%2010-min\t127.0.0.1\t25002\t3\t4\t0" });
            var h = Start(o);
            var gui = h.GuiText();
            // The lobby window lists each host-list entry with its comment, player count, address
            // and game name, above a connect button.
            Assert.Contains("window 0: Server Controls\n  [x] Hide test info\n  [Start Server]\n  [Refresh available Servers]\n"
                + "  good|12|1|SFX 3 / 4\n  [127.0.0.1:25002 ]\n  alice - good server 10-min\n  [Connect]", gui);
            // Connecting before logging in: LocalSettings takes a player who is not logged in off again.
            h.Run("click Connect", "frames 1");
            // The lobby connects at once, but LocalSettings drops the not-logged-in player within
            // two seconds.
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            Assert.Contains(h.Log, l => l.EndsWith("Network.Connect(127.0.0.1, 25002)"));
            h.Run("seconds 2");
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);

            Anonymous(h);
            h.Run("click Start Server", "frames 2");
            Assert.Equal(NetworkPeerType.Server, Network.peerType);
            // The lobby starts a 32-connection server registered as game "test", separate from the
            // menu's hosting path.
            Assert.Contains(h.Log, l => l.EndsWith("Network.InitializeServer(32, 25000)"));
            Assert.Contains(h.Log, l => l.EndsWith("MasterServer.RegisterHost(sfx_0.59, test, test server name)"));
            // Once the game is running no window 0 is drawn.
            Assert.DoesNotContain("window 0: Server Controls", h.Gui()); // in the game, the menus are off
        }
    }
}
