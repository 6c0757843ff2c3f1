// The jobs that talk to the game's web servers (the stand-in in stubs/WebServer.cs): accounts,
// saved settings and scores, filter lists and locks, news and the version check, the portal's
// sign-in path. Each test keeps its accounts and web data in a folder of its own, with a web
// server of its own pointed at by StandIn.Web.BaseAddress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// Records the chat lines the game sends to the server object.
    public class ChatSent : MonoBehaviour
    {
        public readonly List<string> Lines = new List<string>();
        void SendChat(string line) { Lines.Add(line); }
    }

    public class WebTests : IDisposable
    {
        readonly string folder = Directory.CreateTempSubdirectory("webtests-").FullName;
        WebServer web;

        public void Dispose()
        {
            web?.Stop();
            StandIn.Web.BaseAddress = null;
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// Starts the game on this test's data folder and web server (started on first use, so a
        /// second start finds the accounts of the first) and runs it to the login window.
        Harness Start(string url = null, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
        {
            var o = new Options { StreamSeconds = 0, DataFolder = folder, Web = false, Platform = platform, Url = url ?? "" };
            var h = new Harness(o);
            web ??= WebServer.Start(folder);
            StandIn.Web.BaseAddress = web.BaseAddress;
            h.Run("frames 2", "seconds 1");
            return h;
        }

        /// A file the web servers give out in place of the shipped one (webdata/NAME).
        void WebData(string name, string text)
        {
            var path = Path.Combine(folder, "webdata", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// Runs frame by frame until the condition holds, failing after that many seconds.
        static void Until(Harness h, Func<bool> done, float seconds = 10)
        {
            for (int i = 0; i < seconds * 60 && !done(); i++) h.Run("frames 1");
            Assert.True(done(), h.GuiText() + "\n" + string.Join("\n", h.Log.TakeLast(20)));
        }

        /// Accounts the web servers know from an earlier run (their file in the data folder).
        void Accounts(params (string name, string password, string settings)[] accounts)
        {
            File.WriteAllLines(Path.Combine(folder, "web-accounts.txt"), accounts.Select(a => string.Join("\t",
                new[] { a.name, a.password, a.name + "@home.example", a.settings }.Select(Uri.EscapeDataString))));
        }

        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }
        static int Offset { get { return (int)Script.Value(Ls, "TheOffset"); } }
        static bool Shows(Harness h, string text) { return h.Gui().Any(l => l.Contains(text)); }
        /// The main menu once a login has settled (menu actions wait a quarter second after the
        /// login), with the server list that a login opens closed.
        static void Menu(Harness h)
        {
            h.Run("seconds 0.5");
            if (h.Gui().Contains("  [close]")) h.Run("click close", "frames 2");
        }
        static void Login(Harness h, string name, string password) { h.Run("type 0 " + name, "type 1 " + password, "frames 2", "click login"); }
        static void CreateAccount(Harness h, string name, string password)
        {
            h.Run("click new account", "frames 2", "type 0 " + name, "type 1 " + password, "type 2 me@home.example", "frames 2", "click create account");
        }

        [Fact]
        public void CreateAnAccountLogOutAndLogInWithIt()
        {
            var h = Start();
            CreateAccount(h, "tester7", "secret9");
            Until(h, () => Ls.bLoggedIn);
            Assert.Equal("tester7", Ls.sPlayer1Name);
            // A setting changed and saved: forward on x.
            Menu(h);
            h.Run("click settings", "frames 2", "click controls", "frames 2", "click forward", "frames 10", "press x", "frames 2", "click save & apply");
            Until(h, () => Ls.sSettingsReplyLine == "oksettings tester7 1");
            h.Run("seconds 0.5", "click log out", "frames 2");
            Assert.False(Ls.bLoggedIn);
            Assert.Contains("  [login]", h.Gui());

            // A wrong password: three retries 5 s apart, then the message.
            Login(h, "tester7", "wrong1");
            Until(h, () => Shows(h, "Error logging into the game server. Check your Username or Password and try again."), 20);
            Assert.False(Ls.bLoggedIn);

            // A new start of the game: the account's settings come back with the login.
            h = Start();
            Assert.Equal("w", Ls.KeyForward);
            Login(h, "tester7", "secret9");
            Until(h, () => Ls.bLoggedIn);
            Assert.Equal("x", Ls.KeyForward);
            Assert.Contains("  [log out]", h.Gui());
        }

        [Fact]
        public void AScoreSavedInAGameComesBackAtTheNextLoginAndTheRankMessageFollowsTheReply()
        {
            // alice's saved merit (settings field 46, as sent) is higher than the new account's.
            Accounts(("alice", "pw1", string.Join("|", Enumerable.Repeat("0", 46)) + "|900|zzz"), ("tester7", "secret9", WebServer.NewAccountSettings));
            var h = Start();
            Login(h, "tester7", "secret9");
            Until(h, () => Ls.bLoggedIn);
            Assert.Equal(2, Ls.sPlayer1Rank - Offset);
            Menu(h);
            h.Run("click practice", "seconds 1");
            var chat = (ChatSent)Harness.Find("_Server_Universe").AddComponent(typeof(ChatSent));
            // Merit from kills and an achievement, as the player's scripts add them by name.
            Ls.sPlayer1Merit += 600;
            Ls.iACPrimal = 1 + Offset;
            h.Run("press `", "frames 2", "click settings", "frames 2", "click save & apply");
            Until(h, () => Ls.sPlayer1Rank - Offset == 1);
            Assert.Contains("** tester7's rank increased from: 2 to: 1", chat.Lines);

            h = Start();
            Login(h, "tester7", "secret9");
            Until(h, () => Ls.bLoggedIn);
            Assert.Equal(600, Ls.sPlayer1Merit - Offset);
            Assert.Equal(1 + Offset, Ls.iACPrimal);
            Assert.Equal(1, Ls.sPlayer1Rank - Offset);
        }

        [Fact]
        public void TheDownloadedWordListCatchesANameAndAChatLineAndTheDateArrives()
        {
            WebData("content/filter.txt", "grapefruit\n");
            var h = Start();
            CreateAccount(h, "grapefruit1", "secret9");
            Until(h, () => Shows(h, "Your login cannot contain reserved words or offensive references"));
            Assert.False(Ls.bLoggedIn);
            Assert.Equal((DateTime.UtcNow.Date - DateTime.UnixEpoch).Days, Ls.TheDate - Offset);
            Assert.Equal("127.0.0.1", Ls.myIP);

            h.Run("click ok", "frames 2", "click cancel", "frames 2", "click anonymous access", "frames 3", "click ok");
            Menu(h);
            h.Run("click practice", "seconds 1");
            var chat = (ChatSent)Harness.Find("_Server_Universe").AddComponent(typeof(ChatSent));
            h.Run("press return", "frames 2", "type 0 I like Grape-fruit", "seconds 0.5", "press return", "frames 2");
            Assert.Equal(new[] { Ls.sPlayer1Name + " > [message censored]" }, chat.Lines);
        }

        [Fact]
        public void ALockedAccountSeesTheLockScreenAndItIsReported()
        {
            WebData("content/internal_filter.txt", "-- banned.html\nl:locked7\n");
            Accounts(("locked7", "secret9", WebServer.NewAccountSettings));
            var h = Start();
            Login(h, "locked7", "secret9");
            Until(h, () => Shows(h, "You are currently locked out from the game. Please contact a member of our staff to make your plea."));
            Assert.False(Ls.bLoggedIn);
            Assert.DoesNotContain("  [ok]", h.Gui());
            Until(h, () => web.Reports.Any(r => r.StartsWith("lockreport.example locked7 *** ")));
        }

        [Fact]
        public void ALockOnThisMachineHoldsNineDaysAndEndsOnTheTenthByTheServersDate()
        {
            Accounts(("tester7", "secret9", WebServer.NewAccountSettings));
            int today = (DateTime.UtcNow.Date - DateTime.UnixEpoch).Days;
            foreach (var (days, locked) in new[] { (9, true), (10, false) })
            {
                var h = Start();
                PlayerPrefs.SetInt("internal", 1); // locked out (L:) on the date kept with it
                PlayerPrefs.SetInt("banneddate", today - days + Offset);
                Login(h, "tester7", "secret9");
                h.Run("seconds 1");
                Assert.Equal(locked, Ls.iLocked - Offset >= 1);
                Assert.Equal(!locked, Ls.bLoggedIn);
            }
        }

        [Fact]
        public void TheNewsLineShowsAndANewerServerVersionSaysThisOneIsOutdated()
        {
            WebData("news.txt", "Double merit weekend on every server.");
            WebData("version.txt", "0.61");
            var h = Start();
            Until(h, () => Shows(h, "Double merit weekend on every server."));
            Assert.Contains("window 22", h.Gui());
            // The start asks for the master server's address, which comes with the current version.
            Until(h, () => Shows(h, "This version of the game is outdated, and is not compatible with the newest public servers. Visit " + Ls.sDomain + " to obtain the latest free update."));
        }

        [Fact]
        public void OnThePortalsPageTheGuestItReportsLogsInAnonymously()
        {
            var h = Start("http://games.kong.example/sfx/game.unity3d", RuntimePlatform.WindowsWebPlayer);
            Assert.True(Ls.bKong);
            Assert.True(Harness.Get<Kongregate>("Kongregate").enabled);
            Assert.DoesNotContain("window 12", h.Gui()); // no login window: the portal signs in
            // The login starts once the loading loop has played for 20 s.
            h.Run("seconds 18");
            Assert.False(Ls.bLoggedIn);
            h.Run("seconds 3");
            Assert.True(Ls.bLoggedIn);
            Assert.Matches("^player[0-8]{4}$", Ls.sPlayer1Name);
            Assert.True(Shows(h, "You have been granted anonymous access."));
        }
    }
}
