using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// The server's jobs (ServerSettings on _Server_Universe), in a game hosted from the menu.
    public class ServerTests
    {
        const int Offset = 4310431;
        static ServerSettings SS { get { return Harness.Get<ServerSettings>("_Server_Universe"); } }
        static LocalSettings LS { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }
        static object Field(object o, string name) { return Script.Value(o, name); }

        /// The map with the menu passed (anonymous login); hosts a practice game unless told not to.
        sealed class Game
        {
            public readonly Harness H = new Harness(toMap: true);
            /// Every line that reached the chat box, in order.
            public readonly List<string> Chat = new List<string>();
            List<string> shown = new List<string>();

            public Game(bool host = true)
            {
                Run("seconds 4", "click anonymous access", "seconds 1", "click ok", "frames 2");
                if (!host) return;
                // The server's flags (bIAmServer, ...) are refreshed every 5 s.
                Run("click practice", "seconds 5");
                Assert.Equal(NetworkPeerType.Server, Network.peerType);
            }

            public string Name { get { return LS.sPlayer1Name; } }

            /// Runs play-script lines; frames run one by one so the chat box is read after each.
            public void Run(params string[] lines)
            {
                foreach (var line in lines)
                {
                    int n = line.StartsWith("seconds ") ? (int)Math.Round(float.Parse(line.Substring(8), CultureInfo.InvariantCulture) * 60)
                        : line.StartsWith("frames ") ? int.Parse(line.Substring(7)) : -1;
                    if (n < 0) { H.Run(line); continue; }
                    for (int i = 0; i < n; i++) { H.Run("frames 1"); Read(); }
                }
            }

            void Read()
            {
                var ls = LS;
                if (ls == null || ls.aChat == null) return;
                var now = ls.aChat.Cast<object>().Select(o => (string)o).ToList();
                int k = Math.Min(shown.Count, now.Count);
                while (k > 0 && !shown.Skip(shown.Count - k).SequenceEqual(now.Take(k))) k--;
                Chat.AddRange(now.Skip(k));
                shown = now;
            }

            /// A line typed into the chat window and sent with return.
            public void Say(string line)
            {
                Run("press return", "seconds 1", "type 0 " + line, "frames 1", "press return", "seconds 1");
            }

            /// The chat box's lines with the word-wrapped pieces (tab-indented) joined again, trimmed.
            public List<string> Lines { get { return LinesSince(0); } }

            /// The same, from the raw line Chat[mark] on.
            public List<string> LinesSince(int mark)
            {
                var r = new List<string>();
                foreach (var l in Chat.Skip(mark))
                    if (l.StartsWith("\t\t\t") && r.Count > 0) r[r.Count - 1] = r[r.Count - 1] + " " + l.Trim();
                    else r.Add(l.TrimEnd());
                return r;
            }

            public int Count(string start) { return Lines.Count(l => l.StartsWith(start)); }
        }

        [Fact]
        public void ServerBroadcastsTheRoundEverySecond_AClientHearingNothingFor30sTimesOut()
        {
            var g = new Game();
            var ss = SS;
            Assert.True((bool)Field(ss, "bGotFirstServerPacket"));
            // While the first section switches in (30 s), the silence counter is held at 0.
            g.Run("seconds 26");
            Assert.False((bool)Field(ss, "bSwitchingSections"));
            int sent = 0;
            for (int i = 0; i < 300; i++)
            {
                g.Run("frames 1");
                if ((float)Field(ss, "iSinceServerInfo") == 0) sent++;
            }
            Assert.InRange(sent, 4, 5);
            Assert.True(ss.iTime > 35);

            // A client: the server's view is the server's, so its state comes only by TheInfo.
            g = new Game(host: false);
            SS.networkView.isMine = false;
            g.Run("seconds 5");
            Network.Connect("127.0.0.1", 25000);
            g.Run("seconds 29");
            Assert.Equal(NetworkPeerType.Client, Network.peerType);
            Assert.False(SS.bIAmOwner);
            Assert.False(LS.bCueDisconnect);
            g.Run("seconds 2");
            Assert.True(LS.bCueDisconnect);
            Assert.Equal("you have timed out from the server. try joining another game.", Field(LS, "sMSGBoxMessage"));
            g.Run("seconds 5");
            Assert.Equal(1, g.Count("** " + g.Name + " has lost sync with the server"));
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
        }

        [Fact]
        public void TheJoinedServersInfoIsTakenByTheClient_ItsTimeOutCountsFromThatInfo()
        {
            var g = new Game(host: false);
            Network.Connect("127.0.0.1", 25000);
            g.Run("seconds 45"); // the client's own section has switched in; 15 s of silence counted
            var ss = SS;
            Assert.InRange((float)Field(ss, "iSinceServerInfo"), 10, 20);
            g.Run("rpc server _Server_Universe TheInfo 300 4310432 " + ss.iSection + " 70 0 2 2 4310435 4310438 4310531 True (100,90,100) 2 "
                + "4310531 False (200,90,100) 2 4310331 False (300,90,100) 1 4310331 True (400,90,100) 1 0 False (0,0,0) 0 0 False (0,0,0) 0 "
                + "3 2 4310431 4310431 2 4310431 4310431 5 0 2 unproven 1 -300");
            Assert.Equal(0f, Field(ss, "iSinceServerInfo"));
            Assert.Equal(new object[] { 4310531f, 2, 3, 2 }, new object[] { ss.iCheck1Percent, ss.iCheck1Team, ss.Team1Spawn, ss.Team2Spawn });
            g.Run("seconds 29.5");
            Assert.False(LS.bCueDisconnect);
            g.Run("seconds 1");
            Assert.True(LS.bCueDisconnect);
        }

        [Fact]
        public void ChatWindowLinesAreRelayedOnceFilteredAndWrapped()
        {
            var g = new Game(host: false);
            // The server's word list (the game downloads it as clean_filter.txt).
            LS.sCleanFilter = "darn heck #end";
            g.Run("click practice", "seconds 5");
            int mark = g.Chat.Count;
            g.Say("good game all");
            g.Say("good game all");
            g.Say("oh darn it");
            g.Say("d a r n");
            g.Say("this line is long enough that the chat box cannot show it on one single line");
            Assert.Equal(new[]
            {
                g.Name + " > good game all ",
                g.Name + " > [message censored]",
                g.Name + " > [message censored]",
                g.Name + " > this line is long enough that the ",
                "\t\t\tchat box cannot show it on one single line  ",
            }, g.Chat.Skip(mark));
        }

        [Fact]
        public void HackAndCheatTalkGetsTheServerReplyOncePerCooldown()
        {
            var g = new Game();
            const string hack = "  -- SERVER MESSAGE: hacking is not possible";
            const string cheat = "  -- SERVER MESSAGE: cheating is not possible";
            g.Say("you hack");
            Assert.Equal(1, g.Count(hack));
            g.Say("nice hax");
            g.Say("no cheat please");
            Assert.Equal(1, g.Count(hack));
            Assert.Equal(0, g.Count(cheat));
            g.Run("seconds 40");
            g.Say("stop cheating");
            Assert.Equal(1, g.Count(cheat));
            g.Run("seconds 40");
            int mark = g.Chat.Count;
            g.Say("who is the host");
            Assert.Equal(new[] { g.Name + " > who is the host", "** This 2 player PRACTICE is being hosted by: " + g.Name + " in: LOCAL. Tree destruction is: ON. This server is still: UNPROVEN." },
                g.LinesSince(mark));
        }

        [Fact]
        public void StaffAdminCommandsReachTheServerAndTheNamedPlayer()
        {
            var g = new Game();
            var name = g.Name;
            // Only staff (status 10 and up) send slash commands; anyone else's are dropped.
            g.Say("/force6");
            Assert.Equal("", SS.sAdminCommandLine);
            LS.sPlayer1Status = 10 + Offset;
            g.Say("/force6");
            Assert.Equal(6, LS.iMaxPlayers);
            Assert.Equal(8 + Offset, LS.iMaxPlayersAllowed);
            Assert.Contains("*** server MaxPlayer limit has been changed to: 6", g.Lines);
            g.Say("/ip " + name);
            Assert.Contains("*** " + name + " has an IP of: " + LS.myIP, g.Lines);
            // On the host the first kick or eject only warns; the next one acts.
            g.Say("/eject " + name);
            Assert.Contains("*** " + name + " is about to EJECT this game's owner: " + name + ". This action will end the game for everyone here. Repeat the EJECT command to proceed.", g.Lines);
            Assert.Equal(NetworkPeerType.Server, Network.peerType);
            g.Say("/kick " + name + " for spamming");
            Assert.Contains(g.Lines, l => l.StartsWith("*** " + name + " is being kicked from the game"));
            Assert.Equal(1 + Offset, LS.iLocked);
            Assert.Contains("You have been kicked from the game by: " + name + " for spamming", g.H.GuiText());

            g = new Game();
            LS.sPlayer1Status = 14 + Offset;
            g.Say("/kick " + g.Name);
            g.Say("/eject " + g.Name + " bye");
            Assert.Contains("*** " + g.Name + " is being removed from the game by: " + g.Name + " bye", g.Lines);
            g.Run("seconds 12");
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
            Assert.Contains("You have been removed from the game by: " + g.Name + " bye", g.H.GuiText());
        }

        static Transform Section(int s) { return SS.transform.GetChild(1).GetChild(s); }

        [Fact]
        public void TheSectionInPlayIsShown_ASectionEndMovesToTheNextWithANewVariant()
        {
            var g = new Game();
            var ss = SS;
            // The first section is the first or the last (7); from 1 the round goes up, from 7 down.
            int first = ss.iSection - Offset, next = first == 1 ? 2 : 6;
            Assert.Contains(first, new[] { 1, 7 });
            for (int s = 1; s <= 7; s++) Assert.Equal(s == first, Section(s).gameObject.active);
            Assert.True(Section(first).GetChild(0).gameObject.active);
            Assert.True(Section(first).GetChild(1).gameObject.active);
            Assert.Equal(ss.iTreesServer >= 1, Section(first).GetChild(2).gameObject.active);
            Assert.Equal(ss.iObjectsServer >= 1, Section(first).GetChild(4).gameObject.active);
            Assert.False(Section(0).GetChild(0).gameObject.active);
            Assert.Equal(4 + Offset, ss.iMaxCheckpoints);

            LS.iSectionVariant = 0;
            SS.SendMessage("ForceSectionEnd");
            g.Run("seconds 1.1");
            Assert.Equal(new[] { "*** SECTION CAPTURE FAILED", "*** NEXT SECTION IS ABOUT TO BEGIN" }, g.Lines.TakeLast(2));
            // 10 s later the rewind (slow motion: the waits run in game time), 12 s after it the next section.
            g.Run("seconds 30");
            Assert.Equal(next + Offset, ss.iSection);
            Assert.False(Section(first).gameObject.active);
            Assert.True(Section(next).GetChild(0).gameObject.active);
            // Turning back at the last section draws a new section variant.
            if (first == 7) Assert.InRange(LS.iSectionVariant, 1, 8); else Assert.Equal(0, LS.iSectionVariant);
            Assert.Equal(Offset, ss.iTeam1Wins);
            Assert.Equal(Offset, ss.iTeam2Wins);
        }

        [Fact]
        public void CapturePointsGiveLocksAndSpawns_HoldingTheTeamsPointsEndsTheSection()
        {
            var g = new Game();
            var ss = SS;
            // Blue (team 1) holds 3 and 4, red holds 1 and 2: each side's own back point is locked.
            Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { ss.iCheck1Team, ss.iCheck2Team, ss.iCheck3Team, ss.iCheck4Team });
            Assert.Equal(new[] { true, false, false, true }, new[] { ss.bCheck1Locked, ss.bCheck2Locked, ss.bCheck3Locked, ss.bCheck4Locked });
            Assert.Equal(3, ss.Team1Spawn);
            Assert.Equal(2, ss.Team2Spawn);

            // Blue players stand at point 2 until it turns blue.
            var points = Section(ss.iSection - Offset).GetChild(0);
            var point2 = points.GetChild(1).GetComponent<Checkpoint>();
            for (int i = 0; i < 60 * 20 && ss.iCheck2Team != 1; i++) { point2.CheckHit(1 + Offset); g.Run("frames 1"); }
            g.Run("seconds 1");
            Assert.Equal(new[] { false, false, true, true }, new[] { ss.bCheck1Locked, ss.bCheck2Locked, ss.bCheck3Locked, ss.bCheck4Locked });
            Assert.Equal(2, ss.Team1Spawn);
            Assert.Equal(1, ss.Team2Spawn);

            var point1 = points.GetChild(0).GetComponent<Checkpoint>();
            for (int i = 0; i < 60 * 20 && ss.iSectionEnd == 0; i++) { point1.CheckHit(1 + Offset); g.Run("frames 1"); }
            g.Run("seconds 1.1");
            Assert.Contains("*** BLUE TEAM HAS CAPTURED ALL OF THE CHECKPOINTS", g.Lines);
            Assert.Equal(1 + Offset, ss.iTeam1Wins);
        }

        [Fact]
        public void AnnouncerPlaysMissionRequirementAndCaptureSounds()
        {
            var g = new Game();
            var ss = SS;
            LS.sPlayer1Team = 1 + Offset;
            // With at most one player a team, 6 s after hosting the beeps, 2 s later the new mission.
            g.Run("seconds 1.5");
            Assert.Equal("SCSoftBeeps", ss.AudioSource2.clip.name);
            Assert.True(ss.AudioSource2.isPlaying);
            g.Run("seconds 2");
            Assert.Equal("SCNewMission1", ss.AudioSource2.clip.name);
            Assert.True(ss.AudioSource2.isPlaying);
            // Once a minute the server reminds each team of its next point: the first minute the
            // points have not reported yet, the second the reminder count restarts, then blue
            // (holding 3 and 4) hears that point 2 needs capturing, after beeps; a blue wave marks it.
            Assert.Null(Harness.Find("WaveBluePrefab(Clone)"));
            while (Time.time < 130 && ss.AudioSource4.clip?.name != "SCSoftBeeps") g.Run("frames 1");
            Assert.InRange(Time.time, 120, 130);
            g.Run("seconds 2.1");
            Assert.Equal("SCPoint2RequiresCapture", ss.AudioSource4.clip.name);
            Assert.True(ss.AudioSource4.isPlaying);
            Assert.Equal(ss.iCheck2Transform2.position, Harness.Find("WaveBluePrefab(Clone)").transform.position);
            // Blue pushes point 2 past the middle, then it drifts to blue. Each change of side
            // sounds an alarm and, 1.5 s later, the point's voice line for blue: rising, captured.
            var point2 = Section(ss.iSection - Offset).GetChild(0).GetChild(1).GetComponent<Checkpoint>();
            var heard = new List<string>();
            var was = new Dictionary<AudioSource, bool>();
            for (int i = 0, after = 0; i < 60 * 60 && after < 60 * 3; i++)
            {
                if (ss.iCheck2Team == 1) after++;
                if (ss.iCheck2Percent - Offset > -30) point2.CheckHit(1 + Offset);
                g.Run("frames 1");
                foreach (var a in new[] { ss.AudioSource7, ss.AudioSource6 })
                {
                    if (a.isPlaying && !(was.TryGetValue(a, out var w) && w)) heard.Add(a.clip.name);
                    was[a] = a.isPlaying;
                }
            }
            Assert.Equal(new[] { "AlarmRising", "SCheck2Rising", "AlarmCaptured", "SCheck2Cap" }, heard);
        }

        /// Runs the round clock up to t seconds (or until it starts again).
        static void Clock(Game g, float t)
        {
            for (float last = 0; SS.iSinceLastCall < t && SS.iSinceLastCall >= last;) { last = SS.iSinceLastCall; g.Run("frames 1"); }
        }

        [Fact]
        public void LastCallWarnsAt7MinutesCallsAt12AndEndsTheSection110sLater()
        {
            var g = new Game();
            var ss = SS;
            // The round clock (iSinceLastCall) runs from the start of the round; it is moved on to a
            // few seconds before each time.
            ss.iSinceLastCall = 415;
            Clock(g, 419);
            Assert.Equal(0, g.Count("*** FIVE MINUTE WARNING"));
            Clock(g, 421);
            Assert.Equal("SCLastCall_Alarm", ss.AudioSource3.clip.name);
            g.Run("seconds 1");
            Assert.Contains("*** FIVE MINUTE WARNING - CAPTURE ALL REMAINING CHECKPOINTS", g.Lines);
            Assert.StartsWith("SC5MinWarning_", ss.AudioSource10.clip.name);
            ss.iSinceLastCall = 715;
            Clock(g, 719);
            Assert.Equal(0, g.Count("*** LAST CALL"));
            Clock(g, 721);
            // The music starts muted and fades in; 5 s later the call, 3 s after it last call is on.
            Assert.StartsWith("SCLastCall_Music_", ss.AudioSource11.clip.name);
            Assert.True(ss.AudioSource11.isPlaying);
            Assert.Equal(Offset, ss.iInLastCall);
            g.Run("seconds 5");
            Assert.Contains("*** LAST CALL - FAVOR WITH: BOTH TEAMS", g.Lines);
            Assert.Equal("SCLastCall", ss.AudioSource10.clip.name);
            Assert.True(ss.AudioSource11.volume > 0.2f);
            g.Run("seconds 3");
            Assert.Equal(1 + Offset, ss.iInLastCall);
            ss.iSinceLastCall = 825;
            Clock(g, 829);
            Assert.Equal(1 + Offset, ss.iInLastCall);
            Assert.Equal(0, g.Count("*** SECTION CAPTURE FAILED"));
            Clock(g, 830.5f);
            // 110 s after the call the time is up, and 3 s later the section ends without a winner.
            Assert.Equal(Offset, ss.iInLastCall);
            Assert.Equal("SCLastCall_Time", ss.AudioSource10.clip.name);
            g.Run("seconds 4.2");
            Assert.Equal(new[] { "*** SECTION CAPTURE FAILED", "*** NEXT SECTION IS ABOUT TO BEGIN" }, g.Lines.TakeLast(2));

        }

        [Fact]
        public void TemporalIncursionRewindsAndRepairsInSlowMotion()
        {
            var g = new Game();
            var ss = SS;
            // The debug key works at debug level 431.
            LS.sPlayer1Debug = 431 + Offset;
            g.Run("press 6", "frames 1");
            Assert.Equal("SCTemporalIncursion", ss.AudioSource3.clip.name);
            Assert.True(ss.AudioSource3.isPlaying);
            // 2 s after the sound the rewind: slow motion and rewind for 5 s, then repair for 1 s.
            float t = Time.time;
            while (ss.iRewind == Offset && Time.time < t + 3) g.Run("frames 1");
            Assert.Equal(2f, Time.time - t, 1);
            Assert.Equal(new[] { 1 + Offset, 1 + Offset, Offset }, new[] { ss.iRewind, ss.iRewindEffect, ss.iRepair });
            Assert.Equal("SCRewind", ss.AudioSource9.clip.name);
            Assert.True(ss.AudioSource9.isPlaying);
            t = Time.time;
            g.Run("seconds 2");
            Assert.Equal(0.45f, Time.timeScale, 3);
            while (ss.iRepair == Offset && Time.time < t + 6) g.Run("frames 1");
            Assert.Equal(5f, Time.time - t, 1);
            Assert.Equal(new[] { Offset, Offset, 1 + Offset }, new[] { ss.iRewind, ss.iRewindEffect, ss.iRepair });
            t = Time.time;
            while (ss.iRepair != Offset && Time.time < t + 2) g.Run("frames 1");
            Assert.Equal(1f, Time.time - t, 1);
            g.Run("seconds 2");
            Assert.Equal(1f, Time.timeScale);
        }

        /// What a player prefab reports before JoinedTeam or LeftGame.
        static void Who(ServerSettings ss, string country, int status, int rank)
        {
            ss.SendMessage("JoinedCountry", country);
            ss.SendMessage("JoinedStatus", status + Offset);
            ss.SendMessage("JoinedStatus2", Offset);
            ss.SendMessage("JoinedRank", rank + Offset);
        }

        [Fact]
        public void JoinLeaveLostSyncAndTheEndOfGameCountdownAreAnnounced()
        {
            var g = new Game();
            var ss = SS;
            int mark = g.Chat.Count, team = ss.PlayerTeamReq;
            float bad = (float)Field(LS, "iServerBadVote");
            Who(ss, "Canada", 2, 5);
            ss.SendMessage("JoinedTeam", "Visitor");
            g.Run("frames 2");
            // Of the two lines (with and without sound effects) this player sees the first.
            Assert.Equal(new[] { "** Visitor (VIP) (rank 5) joined the game from: Canada" }, g.LinesSince(mark));
            // Joining players are given the two teams in turn.
            Assert.Equal(team == 1 ? 2 : 1, ss.PlayerTeamReq);
            Who(ss, "Canada", 2, 5);
            ss.SendMessage("LeftGame", "Visitor");
            ss.SendMessage("JoinedCountry", "Canada");
            ss.SendMessage("LostSync", "Straggler");
            ss.SendMessage("LostSyncIdle", "Sleeper");
            // The chat box takes one queued line a frame.
            g.Run("frames 5");
            Assert.Equal(new[]
            {
                "** Visitor (VIP) (rank 5) joined the game from: Canada",
                "** Visitor (VIP) (rank 5) has left the game from: Canada",
                "** Straggler has lost sync with the server from:  Canada",
                "** Sleeper was removed for being idle.",
            }, g.LinesSince(mark));
            // A lost sync counts as a bad vote for this server.
            Assert.Equal(bad + 1, (float)Field(LS, "iServerBadVote"));

            mark = g.Chat.Count;
            ss.SendMessage("ServerDisconnect");
            g.Run("seconds 8");
            Assert.Equal(new[]
            {
                "** THIS GAME IS BEING ENDED BY THE SERVER OWNER: " + g.Name,
                ">> -- GAME ENDS IN: 9 SECONDS",
                ">> -- GAME ENDS IN: 6 SECONDS",
                ">> -- GAME ENDS IN: 3 SECONDS",
            }, g.LinesSince(mark));
        }

        /// What a player prefab reports every 2 s: its numbers, then its score line.
        static void Score(ServerSettings ss, string name, int team, int points, int kills, int deaths, int ping)
        {
            ss.SendMessage("PSsPlayer1Team", team + Offset);
            ss.SendMessage("PSsPlayer1Points", points + Offset);
            ss.SendMessage("PSsPlayer1Kills", kills + Offset);
            ss.SendMessage("PSsPlayer1Deaths", deaths + Offset);
            ss.SendMessage("PSsPlayer1Ping", ping + Offset);
            ss.SendMessage("PlayerScore", string.Join(" ", name, name.ToLower(), team + Offset, points + Offset, kills + Offset, deaths + Offset, ping + Offset));
        }

        static string[] Names(UnityScript.Lang.Array a) { return a.Cast<object>().Select(o => (string)o).ToArray(); }

        [Fact]
        public void ScoresMakeSortedTeamTables_APlayerWhoStopsReportingIsDroppedAndBackedUp()
        {
            var g = new Game();
            var ss = SS;
            var me = g.Name;
            for (int i = 0; i < 3; i++)
            {
                Score(ss, "Alpha", 1, 5, 1, 2, 40);
                Score(ss, me, 1, 9, 3, 1, 60);
                Score(ss, "Charlie", 2, 3, 0, 4, 80);
                g.Run("seconds 2");
            }
            Assert.Equal(new[] { me, "Alpha" }, Names(ss.aSNameT1));
            Assert.Equal(new[] { "Charlie" }, Names(ss.aSNameT2));
            Assert.Equal(2, ss.iTeam1TotalPlayers);
            Assert.Equal(1, ss.iTeam2TotalPlayers);
            // LocalSettings' scores window lists them: name, kills, deaths, ping.
            var gui = g.H.Gui();
            int at = gui.IndexOf("  " + me);
            Assert.Equal(new[] { "  " + me, "  3", "  1", "  60", "  Alpha", "  1", "  2", "  40", "  Charlie", "  0", "  4", "  80" }, gui.Skip(at).Take(12));
            // The host's own player stops reporting: three cleanups later its row is gone, kept as a backup.
            for (int i = 0; i < 6; i++)
            {
                Score(ss, "Alpha", 1, 5, 1, 2, 40);
                Score(ss, "Charlie", 2, 3, 0, 4, 80);
                g.Run("seconds 2");
            }
            Assert.Equal(new[] { "Alpha" }, Names(ss.aSNameT1));
            Assert.Equal(new[] { me }, Names((UnityScript.Lang.Array)Field(ss, "aSNameBackup")));
            // Back in the game, the player gets the old score back.
            ss.SendMessage("JoinedTeam", me);
            g.Run("seconds 3.1");
            Assert.True(LS.btOldScore);
            Assert.Equal(9 + Offset, LS.btsPlayer1Points);
            Assert.Equal(3 + Offset, LS.btsPlayer1Kills);
        }

        /// Players reporting their scores every 2 s for a while.
        static void Report(Game g, float seconds, params string[] players)
        {
            for (float t = 0; t < seconds; t += 2)
            {
                for (int i = 0; i < players.Length; i++) Score(SS, players[i], 1 + i % 2, 0, 0, 0, 50);
                g.Run("seconds 2");
            }
        }

        [Fact]
        public void SendRateFollowsPingAndLoad_AGoodFullServerEarnsSlots_VotesAreCounted()
        {
            var g = new Game();
            var ss = SS;
            float good = (float)Field(LS, "iServerGoodVote"), bad = (float)Field(LS, "iServerBadVote");
            ss.SendMessage("GoodServerVote");
            ss.SendMessage("BadServerVote");
            Assert.Equal(good + 1, (float)Field(LS, "iServerGoodVote"));
            Assert.Equal(bad + 1, (float)Field(LS, "iServerBadVote"));

            // A full game (2 of 2) on a very good connection: a minute later 5 -> 9 messages a second.
            Assert.Equal(5, Network.sendRate);
            ss.sPlayer1Ping = 50 + Offset;
            float start = Time.time;
            while (Network.sendRate == 5 && Time.time < start + 90) Report(g, 2, "Alpha", "Bravo");
            Assert.Equal(9, Network.sendRate);
            Assert.InRange(Time.time - start, 60, 75);
            // Lag for half a minute: back to 5, fewer slots (8 -> 6), a notice, a cue to re-register.
            LS.iMaxPlayers = 8;
            ss.sPlayer1Ping = 600 + Offset;
            start = Time.time;
            while (Network.sendRate == 9 && Time.time < start + 60) Report(g, 2, "Alpha", "Bravo");
            Assert.InRange(Time.time - start, 30, 35);
            Assert.Equal(5, Network.sendRate);
            Assert.Equal(6, LS.iMaxPlayers);
            Assert.Contains("** EXTREME LAG DETECTED. " + g.Name + "'s connection may not be able to handle more than 6 players at this time.", g.Lines);
            Assert.True(ss.bGoodServerProblemFound);

            // Allowed 4 players with all 4 slots taken and a good ping for 15 minutes (900 good
            // one-second ticks; the first 890 are taken as done): 6 allowed.
            LS.iMaxPlayersAllowed = 4 + Offset;
            ss.sPlayer1Ping = 100 + Offset;
            typeof(ServerSettings).GetField("iMaxPlayersLowPingcount", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ss, 890);
            Report(g, 8, "Alpha", "Bravo", "Charlie", "Delta");
            Assert.Equal(4 + Offset, LS.iMaxPlayersAllowed);
            Report(g, 4, "Alpha", "Bravo", "Charlie", "Delta");
            Assert.Equal(6 + Offset, LS.iMaxPlayersAllowed);
            Assert.Equal(6, LS.iMaxPlayers);
            // The tip window (from LocalSettings.sTip) tells the host.
            Assert.Contains("Congratulations! Your server rating has improved, and you are now allowed to host games with 6 players max!", g.H.Gui().Select(l => l.Trim()));
            Assert.Contains("** this server's rating has improved. " + g.Name + " is now able to host 6 player games.", g.Lines);
            Assert.Equal("SCTip", ss.AudioSource5.clip.name);
        }

        /// The server's state as TheInfo carries it, with the server clock at the given time.
        static void Info(ServerSettings ss, float time)
        {
            var m = typeof(ServerSettings).GetMethod("TheInfo");
            var args = m.GetParameters().Select(p => p.Name == "tiTime" ? time : Field(ss, p.Name.Substring(1))).ToArray();
            ss.networkView.RPC("TheInfo", RPCMode.All, args);
        }

        [Fact]
        public void TheHostsClockAgreesWithTheWebServer_AClientWhoseClockRunsFastIsRemoved()
        {
            var g = new Game();
            var ss = SS;
            // sec.php is asked at the start and again 30 s later; the two spans agree.
            for (int i = 0; i < 60 * 60 && ss.iPHPGood == 0; i++) g.Run("frames 1");
            Assert.Equal(1, ss.iPHPGood);
            Assert.Equal(0, ss.iPHPError);

            // A client whose server clock (TheInfo each second) runs at twice its own speed.
            g = new Game(host: false);
            ss = SS;
            ss.networkView.isMine = false;
            g.Run("seconds 5");
            Network.Connect("127.0.0.1", 25000);
            var name = g.Name;
            float clock = 100;
            for (int i = 0; i < 100 && LS.iLocked == Offset; i++)
            {
                Info(ss, clock += 2);
                g.Run("seconds 1");
            }
            // 15 s checks: the sixth violation removes the player.
            Assert.InRange(Time.time, 95, 110);
            Assert.Equal(1 + Offset, LS.iLocked);
            Assert.Equal("Speed Violation detected. Further Violations may result in a permanent ban.", LS.sLockedMessage);
            // (the client leaves at once: the rest of the wrapped line goes with the server object)
            Assert.Contains("*** " + name + " is being removed from the game", g.Lines);
        }

        [Fact]
        public void ServerMinutesCountUp_ARunningTooLongWarningCountsDownToTheRestart()
        {
            var g = new Game();
            var ss = SS;
            Assert.Equal(Offset, LS.iServerTime);
            g.Run("seconds 60");
            Assert.Equal(1 + Offset, LS.iServerTime);

            // A dedicated server that has run too long warns 10, 5 and 1 minutes ahead, then counts
            // the last 30 s down and asks for the restart.
            int mark = g.Chat.Count;
            const string running = "*** this DEDICATED server has been running for 5 hours, and is in need of a restart in: ";
            const string restart = "*** this DEDICATED server is about to restart in: ";
            ss.SendMessage("fnRestartDedicatedRunningTooLong");
            g.Run("seconds 1");
            Assert.Equal(new[] { running + "10 minutes." }, g.LinesSince(mark));
            mark = g.Chat.Count;
            ss.SendMessage("fnRestartDedicated");
            g.Run("seconds 29");
            Assert.Equal(0, LS.iFDedicatedEmptyServer);
            g.Run("seconds 1.1");
            Assert.Equal(new[] { restart + "30 seconds.", restart + "20 seconds.", restart + "10 seconds.", restart + "5 seconds." },
                g.LinesSince(mark).Where(l => l.StartsWith("*** this DEDICATED")));
            Assert.Equal(60000, LS.iFDedicatedEmptyServer);
        }
    }
}
