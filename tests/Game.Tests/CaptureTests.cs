// The capture points (map part Server: Checkpoint with its screen) and the prop groups' visibility
// and detail (map part Detail: AlterChildren, ChangeLayer), in a practice game hosted from the menu.
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CaptureTests
    {
        const int Offset = 4310431;
        const float Offset2 = 4310431f;
        static ServerSettings SS { get { return Harness.Get<ServerSettings>("_Server_Universe"); } }
        static LocalSettings LS { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }

        static Harness Hosted()
        {
            var h = new Harness(toMap: true);
            h.Run("seconds 4", "click anonymous access", "seconds 1", "click ok", "frames 2", "click practice", "seconds 5");
            return h;
        }
        /// Capture point n of the section in play.
        static Checkpoint Point(int n) { return SS.transform.GetChild(1).GetChild(SS.iSection - Offset).GetChild(0).GetChild(n - 1).GetComponent<Checkpoint>(); }
        static global::Screen ScreenOf(Checkpoint p) { return p.transform.Find("Laptop").GetComponent<global::Screen>(); }
        /// The parts and minimap markers a screen shows, in the order the map builds them.
        static string Shown(global::Screen s)
        {
            return string.Join(" ", Enumerable.Range(0, s.transform.childCount).Select(s.transform.GetChild).Where(t => t.gameObject.active).Select(t => t.name));
        }

        [Fact]
        public void HitsMoveAnUnlockedPointByFourEach_AtTheEndItIsTheTeamsOnTheServerAndThePeers()
        {
            var h = Hosted();
            var ss = SS;
            var sent = new List<(string name, RPCMode mode, object[] args)>();
            Rpc.Sent = (view, name, mode, args) => { if (view.GetComponent<Checkpoint>()) sent.Add((name, mode, args)); };
            // Point 1 is red's locked back point: hits there are not even sent.
            Point(1).gameObject.SendMessage("CheckHit", 1 + Offset);
            Assert.DoesNotContain(sent, s => s.name == "RPCCheckpointHit");

            // Point 2 is red's (+100) and open. Three blue hits (as the walker sends them) before the
            // next cycle count as two: 100 - 2 * 4.
            var point = Point(2);
            Assert.Equal((100f, 2, false), (ss.iCheck2Percent - Offset2, ss.iCheck2Team, ss.bCheck2Locked));
            for (int i = 0; i < 3; i++) point.gameObject.SendMessage("CheckHit", 1 + Offset);
            for (int i = 0; i < 60 && ss.iCheck2Percent - Offset2 == 100; i++) h.Run("frames 1");
            Assert.Equal(92f, ss.iCheck2Percent - Offset2);
            Assert.Equal(2, ss.iCheck2Team);
            // A hit plays the point's animation on every peer.
            Assert.Contains(sent, s => s.name == "RPCPlayAnim" && s.mode == RPCMode.All);
            Assert.True(point.animation.isPlaying);
            Assert.Equal(WrapMode.Loop, point.animation.wrapMode);

            // Blue stays (a hit every 0.5 s): red loses the point as it crosses 0, blue takes it at -100.
            var teams = new List<int> { 2 };
            for (int i = 0; i < 60 * 60 && ss.iCheck2Team != 1; i++)
            {
                if (i % 30 == 0) point.gameObject.SendMessage("CheckHit", 1 + Offset);
                h.Run("frames 1");
                if (teams.Last() != ss.iCheck2Team) teams.Add(ss.iCheck2Team);
            }
            Assert.Equal(new[] { 2, 0, 1 }, teams);
            Assert.Equal(-100f, ss.iCheck2Percent - Offset2);
            var update = sent.Last(s => s.name == "RPCUpdateCheckInfo");
            Assert.Equal(RPCMode.All, update.mode);
            Assert.Equal(new object[] { 2 + Offset, false, -100 + Offset2, 1 + Offset }, update.args);
            Rpc.Sent = null;
        }

        [Fact]
        public void APeersScreenShowsThePointsNumberTeamLockPercentAndMarker()
        {
            var h = Hosted();
            // Another peer's point 3: its state comes by RPC only.
            var point = Point(3);
            point.networkView.isMine = false;
            var screen = ScreenOf(point);
            void Info(bool locked, float percent, int team) { Rpc.Call(point.gameObject, "RPCUpdateCheckInfo", new object[] { 3 + Offset, locked, percent + Offset2, team + Offset }); }

            Info(false, -50, 0);
            Assert.Equal("LabelCheck3 LineBlue Percent50 PercentBarBlue BlueSpinner1 BlueSpinner2 TVBlue mBHalf", Shown(screen));
            Assert.Equal(0.5f, screen.PercentBarBlue.localScale.x);
            Info(false, 80, 2);
            Assert.Equal("LabelCheck3 LineRed Percent75 PercentBarRed RedSpinner1 RedSpinner2 TVRed mRHalf", Shown(screen));
            Assert.Equal(0.8f, screen.PercentBarRed.localScale.x, 4);
            Info(false, 100, 2);
            Assert.Equal("LabelCheck3 LineRed Percent100 PercentBarRed RedSpinner1 RedSpinner2 TVRed mRed", Shown(screen));
            // Locked: the lock of the holder's colour, no percent; the screen's animation loops.
            Info(true, -100, 1);
            Assert.Equal("LabelCheck3 LineBlue LockedBlue mLockedBlue", Shown(screen));
            Assert.True(screen.AnimationNode.isPlaying);
            Assert.Equal(WrapMode.Loop, screen.AnimationNode.wrapMode);
            Info(true, 0, 0);
            Assert.Equal("LabelCheck3 LockedGray mLockedGray", Shown(screen));
            Assert.Equal(WrapMode.Once, screen.AnimationNode.wrapMode);
            // The marker sits over the screen at the minimap's height.
            h.Run("frames 1");
            var marker = screen.mLockedGray.transform.position;
            Assert.Equal((screen.transform.position.x, 250f, screen.transform.position.z), (marker.x, marker.y, marker.z));
        }

        [Fact]
        public void AMinimapWaveFadesAfterItsWaitWidensAndIsGoneAfterItsLife()
        {
            // The server's wave, instantiated at a point as the server does.
            var h = new Harness(toMap: true);
            var marker = ((Transform)Object.Instantiate(SS.WaveBluePrefab, new Vector3(5, 90, 5), Quaternion.identity)).gameObject;
            h.Run("seconds 0.9");
            Assert.Equal(1f, marker.renderer.material.color.a);
            h.Run("seconds 1.1");
            Assert.InRange(marker.renderer.material.color.a, 0.45f, 0.55f);
            Assert.InRange(marker.transform.localScale.x, 40, 42); // 20 a second
            h.Run("seconds 1.1");
            Assert.False(marker);
        }

        [Fact]
        public void TheSectionInPlayShowsItsPropGroups_DistanceAndSettingsPickDetailAndLayer()
        {
            var h = Hosted();
            var ss = SS;
            var houses = Harness.Get<AlterChildren>("houses_north");
            var posts = Harness.Find("lights_harbour").transform;
            var lamp = Harness.Get<ChangeLayer>("porch_lamp");
            var light = lamp.DisableNode1;
            // Every 2 s a group checks the section and the camera (here facing it from d metres).
            void View(Vector3 at, float d)
            {
                var cam = Camera.main.transform;
                cam.position = at + new Vector3(0, 5, -d);
                cam.LookAt(at);
                h.Run("seconds 2.1");
            }
            bool[] Active(Transform group) { return Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).gameObject.active).ToArray(); }

            ss.iSection = 1 + Offset;
            View(Scenes.HousesNorth, 20);
            Assert.Equal(new[] { true, true, true }, Active(houses.transform));
            Assert.Equal(new[] { false, false }, Active(posts));
            Assert.Equal((true, false), (houses.DistructoHigh.enabled, houses.DistructoLow.enabled));
            Assert.Equal(LayerMask.NameToLayer("distructo_high_nowater"), lamp.gameObject.layer);
            Assert.True(light.active);
            // Buildings set below 2: near is low detail too.
            LS.iBuildings = 1;
            h.Run("seconds 2");
            Assert.Equal((false, true), (houses.DistructoHigh.enabled, houses.DistructoLow.enabled));
            LS.iBuildings = 2;
            View(Scenes.HousesNorth, 60);
            Assert.Equal((false, true), (houses.DistructoHigh.enabled, houses.DistructoLow.enabled));
            // Beyond the visibility distance: both skins off; the lamp on layer 8, its light off, its glow shrunk.
            View(Scenes.HousesNorth, 200);
            Assert.Equal((false, false), (houses.DistructoHigh.enabled, houses.DistructoLow.enabled));
            Assert.Equal(8, lamp.gameObject.layer);
            Assert.False(light.active);
            Assert.Equal(Vector3.zero, lamp.ShrinkNode1.localScale);

            // Section 5: the harbour's lamp posts, whose layer comes by the message ChangeLayer.
            ss.iSection = 5 + Offset;
            var layers = new List<int>();
            foreach (var d in new[] { 20f, 60f, 200f })
            {
                View(Scenes.LightsHarbour, d);
                layers.Add(posts.GetChild(0).gameObject.layer);
            }
            Assert.Equal(new[] { false, false, false }, Active(houses.transform));
            Assert.Equal(new[] { true, true }, Active(posts));
            Assert.Equal(new[] { 19, 18, 8 }, layers);

            // A group listed for section 11 alone is not shown in section 1.
            houses.InSection = "11 ";
            ss.iSection = 1 + Offset;
            View(Scenes.HousesNorth, 20);
            Assert.Equal(new[] { false, false, false }, Active(houses.transform));
        }
    }
}
