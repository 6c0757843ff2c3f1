// The player (sFPSWalker on the map's player prefab): spawn, walking, view and zoom, health and
// damage, death and respawn, score, underdog and on-fire, network sync, screen effects, voice
// lines and tips, ammo pickup, idle; and the physics they rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// Records the messages the walker sends to the rig (voice lines) and the weapons.
    public class PlayerProbe : MonoBehaviour
    {
        public readonly List<string> Got = new List<string>();
        void Heard(string what) { Got.Add(what); }
        void SoundTaunt() { Heard("SoundTaunt"); }
        void SoundSpawn() { Heard("SoundSpawn"); }
        void SoundNade() { Heard("SoundNade"); }
        void SoundSameTeam() { Heard("SoundSameTeam"); }
        void SoundStopTalking() { Heard("SoundStopTalking"); }
        void SoundDie() { Heard("SoundDie"); }
        void ApplyAddAmmo(int ammo) { Heard("ApplyAddAmmo " + ammo + " at " + Time.frameCount); }
        void ZoomAnim(int on) { Heard("ZoomAnim " + on); }
        void GiveAmmo(int ammo) { Heard("GiveAmmo at " + Time.frameCount); }
        void OnFireOn() { Heard("OnFireOn"); }
        void QuickTipSound() { Heard("QuickTipSound"); }
        void HighPingSound() { Heard("HighPingSound"); }
    }

    public class PlayerTests
    {
        const int Off = 4310431;
        static Options Opts() { return new Options { StreamSeconds = 0, HostList = Path.GetTempFileName() }; }
        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }
        static ServerSettings Ss { get { return Harness.Get<ServerSettings>("_Server_Universe"); } }
        static T Field<T>(object o, string name) { return (T)Script.Value(o, name); }
        static float Health(sFPSWalker w) { return w.sPlayer1Health - 4.310431e6f; }

        /// Logs in and hosts a game, then accepts the spawn window: a practice game (2 players,
        /// anonymous login) or a 4-player server (a new account; its first section takes a while).
        static Harness Hosted(bool practice = true)
        {
            var h = new Harness(Opts(), toMap: true);
            if (practice) h.Run("seconds 1", "click anonymous access", "frames 3", "click ok", "frames 2", "click close", "frames 2", "click practice", "seconds 3");
            else
            {
                h.Run("seconds 1", "click new account", "seconds 1", "type 0 tester", "type 1 secret1", "type 2 t@example.com", "frames 2", "click create account");
                Until(h, "  [host server]", 20); // the web server's reply takes real time
                h.Run("seconds 1", "click close", "frames 2", "click host server");
                Until(h, "  [accept]", 40);
            }
            h.Run("click accept", "frames 2");
            return h;
        }
        static void Until(Harness h, string line, int seconds)
        {
            for (int i = 0; i < seconds * 10 && !h.Gui().Contains(line); i++) h.Run("frames 6");
        }
        static IEnumerable<sFPSWalker> Walkers()
        {
            return Engine.Live().Where(g => g.active).Select(g => g.GetComponent<sFPSWalker>()).Where(w => w != null);
        }
        static sFPSWalker Me { get { return Walkers().First(w => w.networkView.isMine); } }
        /// Another peer's player as this peer holds it: a copy of the prefab whose view is not ours.
        static sFPSWalker Remote(string name, int team)
        {
            var prefab = (Transform)Script.Value(Harness.Get<_SpawnPrefab>("SpawnPoint"), "playerPrefab");
            var go = (GameObject)Object.Instantiate(prefab.gameObject, new Vector3(300, 95, 300), Quaternion.identity);
            go.networkView.isMine = false;
            var w = go.GetComponent<sFPSWalker>();
            Play.Frames(2);
            w.ThePlayerInfo(name, "player_" + name + "_1234", team + Off, Off, 99 + 4.310431e6f, 2 + Off, Off, true, Off, Off + 100, Off, Off, Off, Off, true, false, go.transform.position, 0, Off, Off, 1 + Off, 2 + Off);
            return w;
        }
        static Vector3 Spawn(sFPSWalker w)
        {
            var team = w.sPlayer1Team - Off;
            var n = team == 1 ? Ss.Team1Spawn : Ss.Team2Spawn;
            return Field<Transform>(Ss, "iCheck" + n + "Transform3").position;
        }
        static PlayerProbe Probe(GameObject on) { return (PlayerProbe)on.AddComponent(typeof(PlayerProbe)); }
        /// The messages a weapon of this peer sends to a player it hit, in the weapon's order.
        static void Hit(sFPSWalker target, float damage, int team)
        {
            var go = target.gameObject;
            go.SendMessage("DamageByUniqueName", Ls.sPlayer1Name2);
            go.SendMessage("DamageByTeam", team + Off);
            go.SendMessage("DamageByName", Ls.sPlayer1Name);
            go.SendMessage("DamageByHealth", 99 + 4.310431e6f);
            go.SendMessage("DamageByWeapon", "rpg");
            go.SendMessage("DamageByOnFire", Off);
            go.SendMessage("DamageByUnderdog", Off);
            go.SendMessage("ApplyOwnerDamage", damage);
        }
        /// The RPCs sent from here on (what the other peers receive).
        static List<(GameObject on, string name, object[] args)> Sent()
        {
            var sent = new List<(GameObject, string, object[])>();
            Rpc.Sent = (view, name, mode, args) => sent.Add((view.gameObject, name, args));
            return sent;
        }
        /// bob's weapon hits this peer's player: the RPCDamage his peer sends arrives here.
        static void HitByBob(sFPSWalker me, float damage)
        {
            Rpc.Call(me.gameObject, "RPCDamage", new object[] { damage, "player_bob_1234", "rpg", "bob", 99 + 4.310431e6f, Off, Off });
        }

        [Fact]
        public void P1_HostingSpawnsTheOwnedPlayerAtItsTeamsSpawnCheckpoint()
        {
            var h = Hosted();
            var w = Me;
            Assert.Single(Walkers());
            Assert.True(w.bAlive);
            Assert.Equal(1, w.sPlayer1Team - Off);
            Assert.Equal(Spawn(w), w.transform.position);
            Assert.Equal(w.sPlayer1Name2, w.name);
            Assert.StartsWith("player_" + Ls.sPlayer1Name + "_", w.name);
            Assert.Equal(1, Ls.iTotalSpawns - Off);
        }

        [Fact]
        public void P2_TheForwardKeyWalksReleasingStopsAndUnderWaterItIsSlower()
        {
            var h = Hosted();
            var w = Me;
            var start = w.transform.position;
            h.Run("hold w", "seconds 1");
            var walked = w.transform.position - start;
            Assert.InRange(walked.z, 4, 6.25f);
            Assert.Equal(start.y, w.transform.position.y, 2); // on the ground
            Assert.Equal("forward", w.animstate);
            h.Run("release w", "seconds 1");
            var stop = w.transform.position;
            h.Run("seconds 1");
            Assert.Equal(stop, w.transform.position);
            Assert.Equal("idle", w.animstate);

            w.bUnderWater = true;
            h.Run("hold w", "seconds 1", "release w");
            var swum = w.transform.position - stop;
            Assert.InRange(swum.z, 2.5f, 0.75f * walked.z);
        }

        [Fact]
        public void P3_TheZoomKeyTogglesTheScopeAndTheMouseTurnsTheView()
        {
            var h = Hosted();
            var w = Me;
            var camera = w.CameraNode1.camera;
            var weapons = Probe(w.WeaponGameObject);
            h.Run("press mouse 1", "frames 30");
            Assert.Equal(1, w.iZoomState - Off);
            Assert.Equal(1, Ls.iZoomState - Off);
            Assert.Equal(15, camera.fieldOfView, 2);
            Assert.Contains("ZoomAnim 1", weapons.Got);
            h.Run("press mouse 1", "frames 2");
            Assert.Equal(1, w.iZoomState - Off); // the 0.5 s debounce
            h.Run("frames 30", "press mouse 1", "seconds 1");
            Assert.Equal(0, w.iZoomState - Off);
            Assert.Equal(60, camera.fieldOfView, 0);
            Assert.Contains("ZoomAnim 0", weapons.Got);

            h.Run("axis Mouse X 1", "axis Mouse Y 1", "frames 10", "axis Mouse X 0", "axis Mouse Y 0", "frames 1");
            Assert.Equal(30, w.transform.eulerAngles.y, 1);
            Assert.Equal(360 - 30, w.FirstCameraNode.transform.localEulerAngles.x, 1);
        }

        [Fact]
        public void P4_HitsHurtOnlyTheOwnerAfterSpawnImmunityAndHealthRegenerates()
        {
            var h = Hosted();
            var me = Me;
            var bob = Remote("bob", 2);
            var sent = Sent();
            Hit(bob, 30, 1);
            var rpc = sent.Single(s => s.name == "RPCDamage");
            Assert.Equal(bob.gameObject, rpc.on);
            Assert.Equal(new object[] { 30f, Ls.sPlayer1Name2, "rpg", Ls.sPlayer1Name, 99 + 4.310431e6f, Off, Off }, rpc.args);
            Assert.Equal(99, Health(bob)); // bob's own peer takes the damage

            HitByBob(me, 30);
            Assert.Equal(99, Health(me)); // spawn immunity
            h.Run("seconds 5");
            HitByBob(me, 30);
            Assert.Equal(69, Health(me));
            h.Run("seconds 5");
            Assert.Equal(69, Health(me));
            h.Run("seconds 2");
            Assert.InRange(Health(me), 79, 89);
            h.Run("seconds 5");
            Assert.Equal(99, Health(me));
        }

        [Fact]
        public void P4_StrayingFarFromTheCheckpointsCostsHealthEveryThreeSecondsUntilDeath()
        {
            var h = Hosted();
            var me = Me;
            h.Run("seconds 6");
            me.transform.position = new Vector3(250, 90, 900);
            h.Run("seconds 1");
            Assert.Equal(79, Health(me));
            h.Run("seconds 3");
            Assert.Equal(59, Health(me));
            h.Run("seconds 9");
            Assert.False(me.bAlive);
            Assert.Equal(Ls.sPlayer1Name + " has strayed too far from the checkpoints", Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
        }

        [Fact]
        public void P5_DeathFeedsTheKillTheSpawnWindowFollowsAndRespawnPutsThePlayerBack()
        {
            var h = Hosted();
            var me = Me;
            var rig = Probe(me.CharRigNode);
            var sent = Sent();
            h.Run("seconds 6", "hold w", "seconds 1", "release w", "frames 10");
            HitByBob(me, 50);
            HitByBob(me, 50);
            Assert.False(me.bAlive);
            var kill = sent.Single(s => s.name == "RPCKill");
            Assert.Equal(new object[] { "player_bob_1234", "player_bob_1234", "rpg", "rpg", "bob", "bob" }, kill.args);
            Assert.Equal("bob  -  [rpg]  -  " + Ls.sPlayer1Name, Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
            Assert.Equal("You were killed by: bob (perfect health) with: rpg", Ls.sTip);
            Assert.Equal(1, me.sPlayer1Deaths - Off);
            Assert.Contains("SoundDie", rig.Got);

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
        public void P5_TheMenusTeamSwitchKillsThePlayerAndRespawnsItInTheOtherTeam()
        {
            var h = Hosted();
            var me = Me;
            Ls.iSinceSuicide = 60; // a minute in the game unlocks the switch
            h.Run("seconds 1", "press escape", "frames 3", "click switch teams", "frames 2");
            Assert.False(me.bAlive);
            Assert.Equal(2, me.sPlayer1Team - Off);
            Assert.Equal(Ls.sPlayer1Name + " has switched teams", Ls.aHudKillArray1[Ls.aHudKillArray1.length - 1]);
            h.Run("seconds 7.1", "click accept", "frames 2");
            Assert.True(me.bAlive);
            Assert.Equal(2, Ls.sPlayer1Team - Off);
            Assert.Equal(Spawn(me), me.transform.position);
        }

        [Fact]
        public void Scratch()
        {
            var h = Hosted(practice: false);
            System.Console.WriteLine(Time.time + string.Join("\n", h.Log)+h.GuiText());
            var me = Me;
            var bob = Remote("bob", 2);
            h.Run("seconds 3");
            for (int i = 1; i <= 4; i++) System.Console.WriteLine("cp" + i + " " + Script.Value(Ss, "iCheck" + i + "Transform1") + " pct=" + (Field<float>(Ss, "iCheck" + i + "Percent") - Off) + " team=" + Field<int>(Ss, "iCheck" + i + "Team"));
            h.Run("seconds 5");
            System.Console.WriteLine("kills " + Ls.sPlayer1Kills + " pts " + Ls.sPlayer1Points + " ks " + Ls.sPlayer1KillsScore + " merit " + Ls.sPlayer1Merit + " min " + Ls.sPlayer1MinutesScore + " cap " + Ls.sPlayer1CaptureCount);
            Rpc.Call(bob.gameObject, "RPCKill", new object[] { Ls.sPlayer1Name2, Ls.sPlayer1Name2, "rpg", "rpg", Ls.sPlayer1Name, Ls.sPlayer1Name });
            var enemy = Enumerable.Range(1, 4).Where(n => Field<int>(Ss, "iCheck" + n + "Team") != me.sPlayer1Team - Off);
            int cp = me.sPlayer1Team - Off == 1 ? enemy.Max() : enemy.Min(); // the front one; the others are locked
            me.transform.position = Field<Transform>(Ss, "iCheck" + cp + "Transform1").position;
            for (int i = 0; i < 12; i++) {
            h.Run("seconds 5");
            System.Console.WriteLine("kills " + Ls.sPlayer1Kills + " pts " + Ls.sPlayer1Points + " ks " + Ls.sPlayer1KillsScore + " merit " + Ls.sPlayer1Merit + " min " + Ls.sPlayer1MinutesScore + " cap " + Ls.sPlayer1CaptureCount + " pct=" + (Field<float>(Ss, "iCheck" + cp + "Percent") - Off) + " alive=" + me.bAlive + " " + me.transform.position + " team=" + (me.sPlayer1Team - Off) + "/" + (Ls.sPlayer1Team - Off) + " t=" + Time.time);
            }
            System.Console.WriteLine(string.Join(",", ((UnityScript.Lang.Array)Script.Value(Ss, "aSName")).Cast<object>()) + " / " + string.Join(",", ((UnityScript.Lang.Array)Script.Value(Ss, "aTeam")).Cast<object>()) + " / " + string.Join(",", ((UnityScript.Lang.Array)Script.Value(Ss, "aSNameUnique")).Cast<object>()));
            System.Console.WriteLine("me " + me.transform.position + " scores=" + me.bScores + " t1=" + Ss.iTeam1TotalPlayers + " t2=" + Ss.iTeam2TotalPlayers + " max=" + Ss.iMaxPlayers + " spawn1=" + Ss.Team1Spawn+ " spawn2=" + Ss.Team2Spawn);
        }
    }
}
