// The player (sFPSWalker on the map's player prefab): spawn, walking, view and zoom, health and
// damage, death and respawn, score, underdog and on-fire, network sync, screen effects, voice
// lines and tips, ammo pickup, idle. Team 1 or 2 is the spawn window's pick.
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    /// Records the messages the walker sends to the rig (voice lines) and the weapons.
    public class PlayerProbe : MonoBehaviour
    {
        /// <summary>
        /// Entries are kept in arrival order. ApplyAddAmmo entries also carry the frame count, so
        /// the spacing between them can be read.
        /// </summary>
        public readonly List<string> Got = new List<string>();
        /// <summary>
        /// SendMessage delivers by method name, so private methods named as the messages are
        /// enough. Each one funnels into Heard.
        /// </summary>
        void Heard(string what) { Got.Add(what); }
        void SoundTaunt() { Heard("SoundTaunt"); }
        void SoundSpawn() { Heard("SoundSpawn"); }
        void SoundNade() { Heard("SoundNade"); }
        void SoundSameTeam() { Heard("SoundSameTeam"); }
        void SoundStopTalking() { Heard("SoundStopTalking"); }
        void SoundPointAtDead() { Heard("SoundPointAtDead"); }
        void SoundTauntAfterKill() { Heard("SoundTauntAfterKill"); }
        void SoundDie() { Heard("SoundDie"); }
        void ApplyAddAmmo(int ammo) { Heard("ApplyAddAmmo " + ammo + " at " + Time.frameCount); }
        void ZoomAnim(int on) { Heard("ZoomAnim " + on); }
        void GiveAmmo(int ammo) { Heard("GiveAmmo " + ammo); }
        void OnFireOn() { Heard("OnFireOn"); }
        void QuickTipSound() { Heard("QuickTipSound"); }
        void HighPingSound() { Heard("HighPingSound"); }
    }

    public class PlayerTests
    {
        /// <summary>
        /// Stored ints such as team, deaths, zoom state and counters are kept with this constant
        /// added; the tests subtract it when reading. Health uses the same number as a float.
        /// </summary>
        const int Off = 4310431;
        static Options Opts() { return new Options { StreamSeconds = 0 }; }
        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }
        static ServerSettings Ss { get { return Harness.Get<ServerSettings>("_Server_Universe"); } }
        /// <summary>
        /// Reads a member by name through Script.Value, for members the tests address with built
        /// strings such as "iCheck" + n + "Team".
        /// </summary>
        static T Field<T>(object o, string name) { return (T)Script.Value(o, name); }
        /// <summary>
        /// A stored 4310530 reads as a health of 99, the full health the tests assume after
        /// spawning.
        /// </summary>
        static float Health(sFPSWalker w) { return w.sPlayer1Health - 4.310431e6f; }
        static int Team(sFPSWalker w) { return w.sPlayer1Team - Off; }
        /// The minimap dot of a player of this team: a teammate's, or its own marker.
        static GameObject Dot(sFPSWalker w, bool own) { return Team(w) == 1 ? (own ? w.DotBluePlayer : w.DotBlue) : (own ? w.DotRedPlayer : w.DotRed); }

        /// Logs in and hosts a game, then accepts the spawn window: a practice game (2 players,
        /// anonymous login) or a 4-player server (a new account; its first section takes a while).
        static int accounts; // the web server keeps its accounts while the tests run
        /// <summary>
        /// The practice path is a fixed script. The server path waits on GUI lines with Until,
        /// because the web server's replies take real time. Both paths end by accepting the spawn
        /// window and giving the controls half a second.
        /// </summary>
        static Harness Hosted(bool practice = true)
        {
            var h = new Harness(Opts(), toMap: true);
            if (practice) h.Run("seconds 1", "click anonymous access", "frames 3", "click ok", "frames 2", "click close", "frames 2", "click practice", "seconds 3");
            else
            {
                // The pre-increment gives walker1, walker2 and so on: a fresh account name per
                // call, since earlier accounts still exist.
                h.Run("seconds 1", "click new account", "seconds 1", "type 0 walker" + ++accounts, "type 1 secret1", "type 2 t@example.com", "frames 2", "click create account");
                Until(h, "  [host server]", 20); // the web server's reply takes real time
                h.Run("seconds 1", "click close", "frames 2", "click host server");
                Until(h, "  [accept]", 40);
            }
            h.Run("click accept", "seconds 0.5"); // the window closes, the controls come on
            return h;
        }
        static void Until(Harness h, string line, int seconds)
        {
            // Polls every 6 frames, ten polls per second of budget: 20 seconds gives 200 polls, or
            // 1200 frames. If the line never appears it returns without failing, and the next
            // click or assertion fails instead.
            for (int i = 0; i < seconds * 10 && !h.Gui().Contains(line); i++) h.Run("frames 6");
        }
        static IEnumerable<sFPSWalker> Walkers()
        {
            // Only active objects with an sFPSWalker count, so a player switched off is left out.
            return Engine.Live().Where(g => g.active).Select(g => g.GetComponent<sFPSWalker>()).Where(w => w != null);
        }
        /// Another peer's player (Peers.Join), away from this one.
        static sFPSWalker Remote(string name, int team) { return Peers.Join(name, team, new Vector3(300, 95, 300)); }
        static Vector3 Spawn(sFPSWalker w)
        {
            // The team's spawn number picks a checkpoint, and its third transform is the spawn
            // spot; for example, a spawn number of 4 reads iCheck4Transform3.
            var n = Team(w) == 1 ? Ss.Team1Spawn : Ss.Team2Spawn;
            return Field<Transform>(Ss, "iCheck" + n + "Transform3").position;
        }
        /// <summary>
        /// AddComponent returns a plain Component, hence the cast.
        /// </summary>
        static PlayerProbe Probe(GameObject on) { return (PlayerProbe)on.AddComponent(typeof(PlayerProbe)); }
        /// The messages a weapon of this peer sends to a player it hit, in the weapon's order.
        static void Hit(sFPSWalker target, float damage, int team)
        {
            // The hitter's identity goes first: unique name, team, name, health, weapon, on-fire
            // and underdog. The damage amount comes last, in ApplyOwnerDamage.
            var go = target.gameObject;
            go.SendMessage("DamageByUniqueName", Ls.sPlayer1Name2);
            go.SendMessage("DamageByTeam", team + Off);
            go.SendMessage("DamageByName", Ls.sPlayer1Name);
            // The hitter's health, 99 with the offset added.
            go.SendMessage("DamageByHealth", 99 + 4.310431e6f);
            go.SendMessage("DamageByWeapon", "rpg");
            go.SendMessage("DamageByOnFire", Off);
            go.SendMessage("DamageByUnderdog", Off);
            go.SendMessage("ApplyOwnerDamage", damage);
        }
        /// bob's weapon hits this peer's player: the RPCDamage his peer sends arrives here.
        static void HitByBob(sFPSWalker me, float damage)
        {
            // The arguments are the damage, bob's unique name, weapon and name, his health of 99
            // with the offset, and two values that read 0 once the offset is removed.
            Peers.Send("bob", me.gameObject, "RPCDamage", damage, "player_bob_1234", "rpg", "bob", 99 + 4.310431e6f, Off, Off);
        }

        [Fact]
        public void HostingSpawnsTheOwnedPlayerAtItsTeamsSpawnCheckpoint()
        {
            var h = Hosted();
            var w = Me;
            Assert.Single(Walkers());
            Assert.True(w.bAlive);
            Assert.InRange(Team(w), 1, 2);
            Assert.Equal(Ls.sPlayer1Team, w.sPlayer1Team);
            // The first spawn puts the player exactly on its team's spawn spot and counts one
            // spawn.
            Assert.Equal(Spawn(w), w.transform.position);
            Assert.Equal(w.sPlayer1Name2, w.name);
            Assert.StartsWith("player_" + Ls.sPlayer1Name + "_", w.name);
            Assert.Equal(1, Ls.iTotalSpawns - Off);
        }

        [Fact]
        public void TheForwardKeyWalksReleasingStopsAndUnderWaterItIsSlower()
        {
            var h = Hosted();
            var w = Me;
            var start = w.transform.position;
            // One second of holding forward covers 4 to 6.25 m along z and keeps the height to two
            // decimals.
            h.Run("hold w", "seconds 1");
            var walked = w.transform.position - start;
            Assert.InRange(walked.z, 4, 6.25f);
            Assert.Equal(start.y, w.transform.position.y, 2); // on the ground
            Assert.Equal("forward", w.animstate);
            h.Run("release w", "seconds 1");
            // After release the player stops: a further second leaves the position unchanged and
            // the animation idle.
            var stop = w.transform.position;
            h.Run("seconds 1");
            Assert.Equal(stop, w.transform.position);
            Assert.Equal("idle", w.animstate);

            // On the sea bed, 3 m under the water line (the water's WaterFirstPerson sets bUnderWater).
            var bed = Harness.Find("terrain_seabed").collider.bounds;
            // One metre above the top of the sea bed's bounds; two frames let the water set the
            // underwater flag.
            w.transform.position = new Vector3(bed.center.x, bed.max.y + 1, bed.center.z);
            h.Run("frames 2");
            Assert.True(w.bUnderWater);
            stop = w.transform.position;
            h.Run("hold w", "seconds 1", "release w");
            var swum = w.transform.position - stop;
            // Under water the same second of walking must cover at least 2.5 m but no more than
            // three quarters of the distance walked on land.
            Assert.InRange(swum.z, 2.5f, 0.75f * walked.z);
        }

        [Fact]
        public void TheZoomKeyTogglesTheScopeAndTheMouseTurnsTheView()
        {
            var h = Hosted();
            var w = Me;
            var camera = w.CameraNode1.camera;
            var weapons = Probe(w.WeaponGameObject);
            // The right mouse button zooms; 30 frames let the field of view settle at 15, and the
            // weapon is told with ZoomAnim 1.
            h.Run("press mouse 1", "frames 30");
            Assert.Equal(1, w.iZoomState - Off);
            Assert.Equal(1, Ls.iZoomState - Off);
            Assert.Equal(15, camera.fieldOfView, 2);
            Assert.Contains("ZoomAnim 1", weapons.Got);
            h.Run("press mouse 1", "frames 2");
            Assert.Equal(1, w.iZoomState - Off); // the 0.5 s debounce
            // Over 30 frames after the last ignored press puts this press more than 0.5 s after
            // the accepted one, so it unzooms back to a field of view of 60.
            h.Run("frames 30", "press mouse 1", "seconds 1");
            Assert.Equal(0, w.iZoomState - Off);
            Assert.Equal(60, camera.fieldOfView, 0);
            Assert.Contains("ZoomAnim 0", weapons.Got);

            // A mouse axis of 1 held for 10 frames turns the body 30 degrees in yaw and pitches
            // the camera node up 30 degrees, which reads as a local x of 330.
            h.Run("axis Mouse X 1", "axis Mouse Y 1", "frames 10", "axis Mouse X 0", "axis Mouse Y 0", "frames 1");
            Assert.Equal(30, w.transform.eulerAngles.y, 1);
            Assert.Equal(360 - 30, w.FirstCameraNode.transform.localEulerAngles.x, 1);
        }

        [Fact]
        public void HitsHurtOnlyTheOwnerAfterSpawnImmunityAndHealthRegenerates()
        {
            var h = Hosted();
            var me = Me;
            var bob = Remote("bob", 3 - Team(me));
            // From here on every RPC is recorded, replacing any earlier hook.
            var sent = Sent();
            Hit(bob, 30, Team(me));
            // A hit on another peer's player turns into exactly one RPCDamage on that player. The
            // damage leads, followed by the other values of the hit.
            var rpc = sent.Single(s => s.name == "RPCDamage");
            Assert.Equal(bob.gameObject, rpc.on);
            Assert.Equal(new object[] { 30f, Ls.sPlayer1Name2, "rpg", Ls.sPlayer1Name, 99 + 4.310431e6f, Off, Off }, rpc.args);
            Assert.Equal(99, Health(bob)); // bob's own peer takes the damage

            HitByBob(me, 30);
            Assert.Equal(99, Health(me)); // spawn immunity
            // Once 5 s have passed, immunity is over: 99 - 30 = 69. Health does not regenerate
            // within 5 s of a hit, is partly back by 7 s and is full again at 99 by 12 s.
            h.Run("seconds 5");
            HitByBob(me, 30);
            Assert.Equal(69, Health(me));
            h.Run("seconds 5");
            Assert.Equal(69, Health(me));
            h.Run("seconds 2");
            Assert.InRange(Health(me), 79, 89);
            h.Run("seconds 5");
            Assert.Equal(99, Health(me));
            // The water's drowning: 15 a breath.
            for (int i = 0; i < 7; i++) me.SendMessage("Drown");
            // Seven breaths at 15 each is 105, more than 99 health; the kill feed gets one of two
            // drowning lines.
            Assert.False(me.bAlive);
            Assert.Matches(Ls.sPlayer1Name + " (has gobbled down his last batch of sea water|decided to drown himself)$", (string)Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
        }

        [Fact]
        public void APeerJoinsFromThePlayScriptItsRpcHurtsThisPlayerAndTheHitOnItsPlayerIsPrinted()
        {
            var h = Hosted();
            var me = Me;
            // The script's join line adds bob on the other team at (300, 95, 300) as a real
            // connection.
            h.Run("seconds 5", "join bob " + (3 - Team(me)) + " 300 95 300");
            Assert.Single(Network.connections);
            var bob = Harness.Get<sFPSWalker>("player_bob_1234");
            Assert.Equal(3 - Team(me), Team(bob));
            // The script's rpc line carries the damage, bob's unique name, weapon and name,
            // 4310530 (99 plus the offset) and two offsets; after immunity 99 - 30 leaves 69.
            h.Run("rpc bob " + me.name + " RPCDamage 30 player_bob_1234 rpg bob 4310530 4310431 4310431");
            Assert.Equal(69, Health(me));
            Hit(bob, 30, Team(me));
            // Engine output collected in Log includes each sent RPC, so our hit on bob shows up as
            // an RPC to All.
            Assert.Contains(h.Log, l => l.EndsWith("RPC to All: player_bob_1234 RPCDamage(30, " + Ls.sPlayer1Name2 + ", rpg, " + Ls.sPlayer1Name + ", 4310530, 4310431, 4310431)"));
            h.Run("leave bob", "frames 1");
            Assert.False(bob); // the server's own OnPlayerDisconnected removed his player
        }

        [Fact]
        public void StrayingFarFromTheCheckpointsCostsHealthEveryThreeSecondsUntilDeath()
        {
            var h = Hosted();
            var me = Me;
            h.Run("seconds 6");
            me.transform.position = new Vector3(250, 90, 900);
            // Waits up to 240 frames for the first loss. Each loss is 20 every 3 s: 99 then 79,
            // still 79 at 2.9 s, and 59 by 3.1 s.
            for (int i = 0; i < 240 && Health(me) == 99; i++) h.Run("frames 1");
            Assert.Equal(79, Health(me));
            h.Run("seconds 2.9");
            Assert.Equal(79, Health(me));
            h.Run("seconds 0.2");
            Assert.Equal(59, Health(me));
            // Three more 20-point losses over 9 s take 59 to -1, so by 9.5 s the player is dead
            // with the stray message.
            h.Run("seconds 9.5");
            Assert.False(me.bAlive);
            Assert.Equal(Ls.sPlayer1Name + " has strayed too far from the checkpoints", Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
        }

        [Fact]
        public void DeathFeedsTheKillTheSpawnWindowFollowsAndRespawnPutsThePlayerBack()
        {
            var h = Hosted();
            var me = Me;
            Remote("bob", 3 - Team(me));
            var rig = Probe(me.CharRigNode);
            var sent = Sent();
            // Waiting 6 s clears immunity, and the walk moves the player off the spawn spot so a
            // respawn can be seen.
            h.Run("seconds 6", "hold w", "seconds 1", "release w", "frames 10");
            HitByBob(me, 50);
            // Two hits of 50 exceed 99 health.
            HitByBob(me, 50);
            Assert.False(me.bAlive);
            var kill = sent.Single(s => s.name == "RPCKill");
            // The values come in pairs, and both of each pair are bob's, since both damaging hits
            // were his.
            Assert.Equal(new object[] { "player_bob_1234", "player_bob_1234", "rpg", "rpg", "bob", "bob" }, kill.args);
            Assert.Equal("bob  -  [rpg]  -  " + Ls.sPlayer1Name, Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
            Assert.Equal("You were killed by: bob (perfect health) with: rpg", Ls.sTip);
            Assert.Equal(1, me.sPlayer1Deaths - Off);
            Assert.Contains("SoundDie", rig.Got);

            // The spawn window appears between 6.9 and 7.1 s after death, and the player stays
            // where it died until accept puts it back at full health on its spawn.
            h.Run("seconds 6.9");
            Assert.DoesNotContain("  [accept]", h.Gui());
            h.Run("seconds 0.2");
            Assert.Contains("  [accept]", h.Gui());
            Assert.NotEqual(Spawn(me), me.transform.position);
            h.Run("click accept", "frames 2");
            Assert.True(me.bAlive);
            Assert.Equal(99, Health(me));
            Assert.Equal(Spawn(me), me.transform.position);
        }

        [Fact]
        public void TheMenusTeamSwitchKillsThePlayerAndRespawnsItInTheOtherTeam()
        {
            var h = Hosted();
            var me = Me;
            int team = Team(me);
            Ls.iSinceSuicide = 60; // a minute in the game unlocks the switch
            // The escape menu's switch kills the player and flips the team: 3 - 1 = 2 and 3 - 2 =
            // 1.
            h.Run("seconds 1", "press escape", "frames 3", "click switch teams", "frames 2");
            Assert.False(me.bAlive);
            Assert.Equal(3 - team, Team(me));
            Assert.Equal(Ls.sPlayer1Name + " has switched teams", Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
            // The same 7.1 s wait as after a death before the spawn window can be accepted.
            h.Run("seconds 7.1", "click accept", "frames 2");
            Assert.True(me.bAlive);
            Assert.Equal(3 - team, Ls.sPlayer1Team - Off);
            Assert.Equal(Spawn(me), me.transform.position);
        }

        /// The enemy checkpoint a team attacks next (the others are locked): team 1 pushes from 4 to 1.
        static int FrontCheckpoint(int team)
        {
            // Among checkpoints 1 to 4 not held by the team, team 1 attacks the highest and team 2
            // the lowest. If team 1 holds 3 and 4, the enemy set is {1, 2} and the front is 2.
            var enemy = Enumerable.Range(1, 4).Where(n => Field<int>(Ss, "iCheck" + n + "Team") != team);
            return team == 1 ? enemy.Max() : enemy.Min();
        }
        static object Scoreboard(string column, string uniqueName)
        {
            // The scoreboard is parallel arrays: a player's index in aSNameUnique is its index in
            // every column.
            var names = (UnityScript.Lang.Array)Script.Value(Ss, "aSNameUnique");
            return ((UnityScript.Lang.Array)Script.Value(Ss, column))[names.Cast<object>().ToList().IndexOf(uniqueName)];
        }

        [Fact]
        public void KillsPointsMinutesAndCapturesAreCountedAndReachTheScoreboard()
        {
            // A server game is used because practice games do not count score, as the tip at the
            // end of the voice test says.
            var h = Hosted(practice: false);
            var me = Me;
            int team = Team(me);
            var bob = Remote("bob", 3 - team);
            // Waits up to 20 s for scoring to start.
            for (int i = 0; i < 40 && !me.bScores; i++) h.Run("seconds 0.5"); // the scoreboard counts both teams
            Assert.True(me.bScores);
            int minutes = Ls.sPlayer1MinutesScore;
            int kills = Ls.sPlayer1Kills, points = Ls.sPlayer1Points, killsScore = Ls.sPlayer1KillsScore, merit = Ls.sPlayer1Merit;
            // bob's peer reports that our player killed him (both last hits were ours).
            Rpc.Call(bob.gameObject, "RPCKill", new object[] { me.sPlayer1Name2, me.sPlayer1Name2, "rpg", "rpg", me.sPlayer1Name, me.sPlayer1Name });
            // One kill adds 1 kill, 2 points, 1 to the kills score and 1 merit.
            Assert.Equal(kills + 1, Ls.sPlayer1Kills);
            Assert.Equal(points + 2, Ls.sPlayer1Points);
            Assert.Equal(killsScore + 1, Ls.sPlayer1KillsScore);
            Assert.Equal(merit + 1, Ls.sPlayer1Merit);
            h.Run("seconds 3");
            // Within 3 s the server's scoreboard matches; its team column stores the team with the
            // offset.
            Assert.Equal(Ls.sPlayer1Kills, Scoreboard("aKills", me.sPlayer1Name2));
            Assert.Equal(Ls.sPlayer1Points, Scoreboard("aPoints", me.sPlayer1Name2));
            Assert.Equal(team + Off, Scoreboard("aTeam", me.sPlayer1Name2));

            int captures = Ls.sPlayer1Captures;
            // Standing on the first transform of the front checkpoint for 30 s turns it, counting
            // one capture.
            me.transform.position = Field<Transform>(Ss, "iCheck" + FrontCheckpoint(team) + "Transform1").position;
            h.Run("seconds 30"); // the point turns from the enemy's to ours
            Assert.Equal(captures + 1, Ls.sPlayer1Captures);

            // A further 30 s completes a minute since the snapshot of the minutes score.
            h.Run("seconds 30");
            Assert.Equal(minutes + 1, Ls.sPlayer1MinutesScore);
        }

        [Fact]
        public void TheLoneTeamAgainstTwoBecomesTheUnderdogArmouredAndOnFire()
        {
            var h = Hosted(practice: false);
            var me = Me;
            var server = Probe(Harness.Find("_Server_Universe"));
            int team = Team(me);
            Remote("bob", 3 - team);
            Remote("carl", 3 - team);
            // Once the scoreboard counts the teams, every 4 s pass armours the lone player and adds
            // 5 to its count; at 20 it is the underdog.
            for (int i = 0; i < 80 && me.sPlayer1UnderdogArmor == 1; i++) h.Run("frames 15");
            Assert.Equal(0.5f, me.sPlayer1UnderdogArmor);
            // Still no underdog at 11 s; adding 5 every 4 s reaches 20 on the fourth pass.
            h.Run("seconds 11");
            Assert.Equal(0, me.sPlayer1Underdog - Off);
            for (int i = 0; i < 80 && me.sPlayer1Underdog == Off; i++) h.Run("frames 15");
            Assert.Equal(1, me.sPlayer1Underdog - Off);
            h.Run("seconds 1.1"); // the on-fire effects follow once a second
            // A second later the on-fire count reads between 40 and 45, the tint renderer is on
            // and the server has heard OnFireOn.
            Assert.InRange(me.sPlayer1OnFire - Off, 40, 45);
            Assert.True(me.PrismBlur_TintRenderer_2k9.enabled);
            Assert.Contains("OnFireOn", server.Got);
            Assert.StartsWith("QUICK TIP: The teams are uneven and you are the UNDERDOG.", Field<string>(Ls, "sTip2"));
            HitByBob(me, 40);
            // With armour 0.5, a 40 hit costs 20: 99 - 20 = 79.
            Assert.Equal(79, Health(me), 2);
        }

        [Fact]
        public void MovesAndCameraPitchGoOutAtTheSendRateAndTheServerChecksEachPlayersSync()
        {
            var h = Hosted();
            var me = Me;
            // The unique name is player_, the login name, an underscore and four digits from 0 to
            // 8; the settings keep the same value.
            Assert.Matches("^player_" + Ls.sPlayer1Name + "_[0-8]{4}$", me.sPlayer1Name2);
            Assert.Equal(me.sPlayer1Name2, Ls.sPlayer1Name2);
            // A remote copy of this player, so that the replayed moves can be checked on it.
            var copy = Remote(Ls.sPlayer1Name, Team(me)); // this player as another peer holds it
            var bob = Remote("bob", 3 - Team(me));
            h.Run("seconds 1");
            var sent = Sent();
            h.Run("seconds 1");
            // A second standing still sends no move RPCs, only one or two ThePlayerInfo.
            Assert.DoesNotContain(sent, s => s.on == me.gameObject && s.name.StartsWith("RPCM")); // only changes go out
            Assert.InRange(sent.Count(s => s.on == me.gameObject && s.name == "ThePlayerInfo"), 1, 2);

            h.Run("hold w", "axis Mouse Y 0.1", "seconds 1", "axis Mouse Y 0", "release w", "frames 1");
            var moves = sent.Where(s => s.on == me.gameObject && s.name.StartsWith("RPCM")).ToList();
            int rate = (int)Network.sendRate; // the server's send rate
            // One second of walking and pitching sends about sendRate position updates
            // (RPCMPosition or RPCMBoth) and about as many camera pitches, within one either way.
            Assert.InRange(moves.Count(s => s.name == "RPCMPosition" || s.name == "RPCMBoth"), rate - 1, rate + 1);
            Assert.InRange(moves.Count(s => s.name == "RPCMCameraRotation"), rate - 1, rate + 1);
            // Replaying the moves on the copy must bring it within 0.5 units and to the last sent
            // pitch.
            foreach (var m in moves) Rpc.Call(copy.gameObject, m.name, m.args);
            Assert.True(Vector3.Distance(me.transform.position, copy.transform.position) < 0.5f);
            Assert.Equal((float)moves.Last(m => m.name == "RPCMCameraRotation").args[0], copy.FirstCameraNode.transform.localEulerAngles.x, 1);

            // The server asks every other player for its position; one within 35 units is confirmed.
            h.Run("seconds 4");
            Assert.Contains(sent, s => s.on == bob.gameObject && s.name == "RCPAddSync1");
            sent.Clear();
            // 30 units off, inside 35, is confirmed with RCPAddSync3; 40 units off gets no
            // confirmation.
            Rpc.Call(bob.gameObject, "RCPAddSync2", new object[] { bob.transform.position + new Vector3(30, 0, 0) });
            Assert.Contains(sent, s => s.on == bob.gameObject && s.name == "RCPAddSync3");
            sent.Clear();
            Rpc.Call(bob.gameObject, "RCPAddSync2", new object[] { bob.transform.position + new Vector3(40, 0, 0) });
            Assert.DoesNotContain(sent, s => s.name == "RCPAddSync3");
        }

        [Fact]
        public void AMinuteOfVeryHighPingGivesTheHostALatencyNotice()
        {
            var h = Hosted();
            var me = Me;
            var server = Probe(Harness.Find("_Server_Universe"));
            // A ping of 450 with the offset: there is no notice by 58 s, but there is one by 66 s.
            me.sPlayer1Ping = 450 + Off;
            h.Run("seconds 58");
            Assert.DoesNotContain("HighPingSound", server.Got);
            h.Run("seconds 8");
            Assert.Contains("HighPingSound", server.Got);
            Assert.StartsWith("NOTICE: Your server latency is EXTREMELY high.", Field<string>(Ls, "sTip2"));
        }

        [Fact]
        public void TheHurtScreenFollowsHealthAnExplosionBlursAndTheMinimapShowsTeamDots()
        {
            var h = Hosted();
            var me = Me;
            var mate = Remote("mate", Team(me));
            var bob = Remote("bob", 3 - Team(me));
            h.Run("seconds 6");
            // Of its four dot fields, only this player's own marker is on.
            Assert.Equal(new[] { Dot(me, true) }, new[] { me.DotBlue, me.DotRed, me.DotBluePlayer, me.DotRedPlayer }.Where(d => d.active));
            Assert.True(Dot(mate, false).active);
            Assert.False(Dot(bob, false).active); // an enemy shows only just after a hit
            // Set to 1 with the offset, as if bob had just been hit, which makes his dot show.
            bob.iSinceHit = Off + 1;
            h.Run("frames 1");
            Assert.True(Dot(bob, false).active);

            Assert.False(me.Hurt1.active);
            // 45 damage leaves 54, which shows the first two hurt layers but not the third. A
            // further 30 leaves 24, which brings in the third.
            HitByBob(me, 45);
            h.Run("frames 1");
            Assert.True(me.Hurt1.active && me.Hurt2.active && !me.Hurt3.active);
            Assert.True(me.HurtAnimation.enabled);
            HitByBob(me, 30);
            h.Run("frames 1");
            Assert.True(me.Hurt3.active);

            var blast = new GameObject("Blast").transform;
            // A blast 10 units away: within 10 frames the motion blur is on with extra blur and an
            // amount of 0.3 to 0.8; a second later both effects are off.
            blast.position = me.transform.position + new Vector3(10, 0, 0);
            Ls.ExplosionTransform = blast;
            h.Run("frames 10");
            var blur = me.CameraNode2.GetComponent<MotionBlur>();
            Assert.True(blur.enabled && blur.extraBlur);
            Assert.InRange(blur.blurAmount, 0.3f, 0.8f);
            Assert.True(me.ExplosionRenderRender2.enabled);
            h.Run("seconds 1");
            Assert.False(blur.enabled);
            Assert.False(me.ExplosionRenderRender2.enabled);

            // The server's rewind (temporal incursion) plays its overlay until it ends.
            Ss.iRewindEffect = 1 + Off;
            // Setting the rewind to 1 with the offset shows the overlay, which passes to state 2
            // within a second. Setting it back to the bare offset clears it within 2 s.
            h.Run("seconds 1");
            Assert.True(me.RewindObject.active && me.RewindRenderer.enabled);
            Assert.Equal(2, me.iRewindState - Off); // past the intro frames, looping
            Ss.iRewindEffect = Off;
            h.Run("seconds 2");
            Assert.False(me.RewindObject.active);
            Assert.Equal(0, me.iRewindState - Off);
        }

        [Fact]
        public void VoiceLinesReachTheRigAndTipsTheSettings()
        {
            var h = Hosted();
            var me = Me;
            var rig = Probe(me.CharRigNode);
            var server = Probe(Harness.Find("_Server_Universe"));
            var mate = Remote("mate", Team(me));
            mate.transform.position = me.transform.position + new Vector3(5, 0, 0);
            // The action key taunts (once per 5 s): just after spawning the spawn line; 2 s after
            // a kill the player taunts by itself; later the taunt, until the count (less one every
            // 15 s) reaches 5: then the player is told to stop talking.
            var bob = Remote("bob", 3 - Team(me));
            // The first taunt after spawning plays the spawn line.
            h.Run("press space", "frames 2");
            Assert.Equal(new[] { "SoundSpawn" }, rig.Got);
            // 5.1 s clears the taunt wait. After the kill, no line plays by 1.9 s, and by 2.1 s
            // SoundPointAtDead plays on its own.
            h.Run("seconds 5.1");
            Rpc.Call(bob.gameObject, "RPCKill", new object[] { me.sPlayer1Name2, me.sPlayer1Name2, "rpg", "rpg", me.sPlayer1Name, me.sPlayer1Name });
            h.Run("seconds 1.9");
            Assert.Single(rig.Got);
            h.Run("seconds 0.2");
            Assert.Equal(new[] { "SoundSpawn", "SoundPointAtDead" }, rig.Got);
            // Up to 10 rounds of waiting 5.1 s and pressing, until the stop-talking line comes.
            for (int i = 0; i < 10 && rig.Got.Last() != "SoundStopTalking"; i++) h.Run("seconds 5.1", "press space", "frames 2");
            Assert.Equal("SoundStopTalking", rig.Got.Last());
            Assert.InRange(rig.Got.Count(g => g == "SoundTaunt"), 3, 7);
            // Every entry except three is a taunt: the spawn line, the point-at-dead line and the
            // final stop-talking line.
            Assert.Equal(rig.Got.Count - 3, rig.Got.Count(g => g == "SoundTaunt"));
            Assert.Equal("This is practice game server. Your score and game progress will NOT be counted.", Field<string>(Ls, "sTip2"));
            Assert.Contains("QuickTipSound", server.Got);
            rig.Got.Clear();

            // Hitting a teammate does no harm and tells his peer; a teammate's shot within 10 units
            // makes this player complain.
            var sent = Sent();
            // A same-team hit leaves the mate at 99 and sends him RPCSameTeam with our unique
            // name.
            Hit(mate, 30, Team(me));
            Assert.Equal(99, Health(mate));
            Assert.Contains(sent, s => s.on == mate.gameObject && s.name == "RPCSameTeam" && (string)s.args[0] == me.sPlayer1Name2);
            // The mate's RPCSameTeam arriving at our player makes the rig play SoundSameTeam.
            Rpc.Call(me.gameObject, "RPCSameTeam", new object[] { mate.name });
            Assert.Equal(new[] { "SoundSameTeam" }, rig.Got);

            // An enemy grenade within 9 units.
            var nade = new GameObject("Nade").transform;
            // 8 units away, inside 9, with the other team's number plus the offset; six frames let
            // the player react.
            nade.position = me.transform.position + new Vector3(0, 0, 8);
            me.TheNadeTransform = nade;
            me.TheNadeTeam = 3 - Team(me) + Off;
            h.Run("frames 6");
            Assert.Contains("SoundNade", rig.Got);
        }

        [Fact]
        public void AnAmmoBoxGivesAmmoOncePerSecondWhileThePlayerStandsInIt()
        {
            var h = Hosted();
            var me = Me;
            var got = Probe(me.gameObject);
            var weapons = Probe(me.WeaponGameObject);
            h.Run("seconds 3"); // the section's checkpoints reset as it starts
            // The nearest active ammo box; the player starts 3 units before it on z, outside it.
            var box = Engine.Live().Where(g => g.name == "AmmoBox" && g.active).OrderBy(g => Vector3.Distance(g.transform.position, me.transform.position)).First();
            me.transform.position = box.transform.position + new Vector3(0, 0, -3);
            h.Run("frames 2");
            got.Got.Clear(); weapons.Got.Clear();
            h.Run("seconds 2");
            Assert.Empty(got.Got); // outside the box
            h.Run("hold w", "seconds 0.5", "release w", "seconds 4.5");
            var gives = got.Got.Where(g => g.StartsWith("GiveAmmo")).ToList();
            // In the 4.5 s after walking into the box the player is given ammo 4 or 5 times, at 10
            // plus the offset each time. The weapon applies 10 only 2 or 3 times.
            Assert.InRange(gives.Count, 4, 5);
            Assert.All(gives, g => Assert.Equal("GiveAmmo " + (10 + Off), g));
            var applied = weapons.Got.Where(g => g.StartsWith("ApplyAddAmmo 10 ")).ToList();
            Assert.InRange(applied.Count, 2, 3); // the walker takes one every 2 s
            // Ten units further on z is outside the box, so no more ammo is given.
            me.transform.position += new Vector3(0, 0, 10);
            got.Got.Clear();
            h.Run("seconds 2");
            Assert.DoesNotContain(got.Got, g => g.StartsWith("GiveAmmo"));
        }

        [Fact]
        public void AServersPlayerDeadForThreeMinutesLosesItsTeamAndTheSettingsCanDestroyIt()
        {
            var h = Hosted();
            var me = Me;
            Remote("bob", 3 - Team(me));
            h.Run("seconds 6");
            HitByBob(me, 50);
            HitByBob(me, 50);
            h.Run("seconds 1");
            // The private idle counter is set by reflection to 178, two seconds short of three
            // minutes dead.
            typeof(sFPSWalker).GetField("iIdleCount", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(me, 178f); // as after three minutes dead, less two seconds
            // At 1.9 s the player still has its team and its own dot; by 2.1 s it has team 0 and
            // the dot is off.
            h.Run("seconds 1.9");
            var dot = Dot(me, true);
            Assert.InRange(Team(me), 1, 2);
            Assert.True(dot.active);
            h.Run("seconds 0.2");
            Assert.Equal(0, Team(me)); // no team: a spectator until the next spawn
            Assert.False(dot.active);

            // This value destroys the player within a frame and is reset to the bare offset; the
            // == null check sees the destroyed object through Unity's equality.
            Ls.iDestorySelf = 431 + Off;
            h.Run("frames 1");
            Assert.True(me == null);
            Assert.Equal(Off, Ls.iDestorySelf);
        }
    }
}
