// Water, fire and the remaining helpers (host/Map.Water.cs): the underwater overlay and drowning
// (WaterFirstPerson on the player prefab), the water's clip plane (WaterCameraScript), the fire's
// life cycle, steam and burns (Particle_Fire), the one-shot sound (DestroySelfAudioPrefab), the
// terrain's caustic texture (TerrainCausticTextureAnim) and the mesh test keys (test_2k9_mesh_shack).
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// Records the water's messages to the player, with the time they came.
    public class WaterProbe : MonoBehaviour
    {
        public readonly List<(string what, float at)> Got = new List<(string, float)>();
        void Heard(string what) { Got.Add((what, Time.time)); }
        void SoundOWater(int health) { Heard("SoundOWater"); }
        void SoundUnderWaterOn() { Heard("SoundUnderWaterOn"); }
        void SoundUnderWaterOff() { Heard("SoundUnderWaterOff"); }
        void SoundDrown() { Heard("SoundDrown"); }
        void Drown() { Heard("Drown"); }
    }

    public class WaterTests
    {
        const int Off = 4310431;
        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }
        static float Health(sFPSWalker w) { return w.sPlayer1Health - 4.310431e6f; }

        /// Logs in anonymously, hosts a practice game and accepts the spawn window.
        static (Harness h, sFPSWalker me) Hosted()
        {
            var h = new Harness(new Options { StreamSeconds = 0 }, toMap: true);
            h.Run("seconds 1", "click anonymous access", "frames 3", "click ok", "frames 2", "click close", "frames 2",
                "click practice", "seconds 3", "click accept", "frames 2");
            return (h, Harness.Me);
        }

        /// Where a player stands on the sea bed by the destructibles' island, 3 m under the water line.
        static Vector3 SeaBed()
        {
            var bed = Harness.Find("terrain_seabed").collider.bounds;
            return new Vector3(bed.max.x - 30, bed.max.y + 1, bed.max.z - 40);
        }

        [Fact]
        public void UnderTheWaterLineTheOverlayComesOnAndAfterFourBreathsThePlayerDrowns()
        {
            var (h, me) = Hosted();
            var overlay = me.UnderWaterNode.gameObject;
            var probe = (WaterProbe)me.gameObject.AddComponent(typeof(WaterProbe));
            h.Run("seconds 8"); // the breath, 0 at the spawn, climbs to 99 at 30 every 2 s
            Assert.False(overlay.renderer.enabled);
            Assert.False(me.bUnderWater);

            // Turn around and walk back into the water behind the section's points, its bed 3 m under the line.
            h.Run("axis Mouse X 60", "frames 1", "axis Mouse X 0", "hold w");
            for (int i = 0; i < 600 && !overlay.renderer.enabled; i++) h.Run("frames 1");
            h.Run("release w");
            float under = Time.time;
            Assert.True(overlay.renderer.enabled);
            Assert.True(overlay.GetComponent<IslandWater>().enabled);
            Assert.Equal(512, overlay.GetComponent<IslandWater>().m_TextureSize); // water quality 2 to 4
            Assert.True(me.bUnderWater); // the walk slows
            Assert.True(me.transform.position.y < Scenes.WaterLine); // on the bed
            Assert.Contains("SoundUnderWaterOn", probe.Got.Select(g => g.what));

            // 30 of 99 a breath every 2 s: the fourth breath, 6 to 8 s down, drowns.
            h.Run("seconds 9");
            var drown = probe.Got.Where(g => g.what == "Drown").Select(g => g.at - under).ToList();
            Assert.InRange(drown.First(), 6, 8.1f);
            Assert.Contains("SoundDrown", probe.Got.Select(g => g.what));

            probe.Got.Clear();
            me.transform.position = new Vector3(150, 90, 160);
            h.Run("frames 2");
            Assert.False(overlay.renderer.enabled);
            Assert.False(me.bUnderWater);
            Assert.Equal(new[] { "SoundOWater", "SoundUnderWaterOff" }, probe.Got.Select(g => g.what).Distinct());
        }

        [Fact]
        public void TheWaterPlanesClipPlaneAndUpdatesFollowTheCameraHeight()
        {
            var h = new Harness(toMap: true);
            var water = Harness.Get<IslandWater>("SeaWater");
            var camera = Harness.Find("Main Camera").transform;
            camera.position = new Vector3(0, 100, 0);
            h.Run("frames 3");
            Assert.Equal(0.2f, water.m_ClipPlaneOffset);
            Assert.True(water.m_Update);
            Assert.Equal(100, water.m_UpdateOffset);
            camera.position = new Vector3(0, 88, 0);
            h.Run("frames 3");
            Assert.Equal(0f, water.m_ClipPlaneOffset);
            Assert.False(water.m_Update);
        }

        [Fact]
        public void AFireBurnsForItsTimeThenGoesAndUnderWaterItSteamsAndSizzles()
        {
            var h = new Harness(toMap: true);
            // Started as a rocket starts them: instantiated where it hit, counted.
            Particle_Fire Light(Vector3 at)
            {
                Ls.TotalActiveParticles++;
                return ((Transform)Object.Instantiate(Scenes.FirePrefab, at, Quaternion.identity)).GetComponent<Particle_Fire>();
            }
            Ls.TotalActiveParticles = 1;
            var fire = Light(new Vector3(150, Scenes.GroundTop, 150));
            var sea = Light(SeaBed() - new Vector3(0, 1, 0));
            float lit = Time.time;
            h.Run("frames 1");

            Assert.All(new[] { sea.Fire1, sea.Fire2, sea.Fire3, sea.Fire4 }, e => Assert.False(e.emit));
            Assert.True(sea.FireSteam.emit);
            Assert.True(sea.TheSizzleAudioSource.enabled && sea.TheSizzleAudioSource.isPlaying);
            h.Run("seconds 2.1");
            Assert.True(sea.TheAudioSource == null); // the crackle faded out in 2 s and went

            h.Run("seconds 10");
            Assert.True(fire.Fire1.emit);
            Assert.False(fire.FireSteam.emit);
            while (fire.Fire1.emit) h.Run("frames 1");
            Assert.InRange(Time.time - lit, 13, 14.05f);
            Assert.All(new[] { fire.Fire2, fire.Fire3, fire.Fire4, fire.WhiteSmoke }, e => Assert.False(e.emit));
            h.Run("seconds 4.9");
            Assert.True(fire);
            h.Run("seconds 1.2");
            Assert.False(fire);
            Assert.False(sea);
            Assert.Equal(1, Ls.TotalActiveParticles);
        }

        [Fact]
        public void AnIncendiaryRocketOnTheShackSetsItsPartsAlight_OneFallenInTheSeaSteams()
        {
            var (h, me) = Hosted();
            Ls.sPlayer1RPG = 3 + Off; // the incendiary RPG
            me.transform.position = new Vector3(228, 90, 695); // by the island, facing its shack's third pole
            me.transform.eulerAngles = new Vector3(0, 180, 0);
            h.Run("seconds 2", "press g", "seconds 1.5");
            var (pole, shield) = (Harness.Find("bn_pole_03-4").transform, Harness.Find("bn_shield_01-7").transform);
            Assert.True(pole.GetComponent<DistructoObject>().hitPoints < 0);
            Assert.True(Ls.TotalActiveParticles >= 2);
            var (onPole, onShield) = ((Particle_Fire)pole.GetComponentInChildren(typeof(Particle_Fire)), (Particle_Fire)shield.GetComponentInChildren(typeof(Particle_Fire)));
            h.Run("seconds 3"); // the broken shield falls into the sea
            Assert.True(shield.position.y < Scenes.WaterLine);
            Assert.True(onShield.FireSteam.emit && !onShield.Fire1.emit);
            Assert.True(onShield.TheSizzleAudioSource.isPlaying);
            Assert.True(onPole.Fire1.emit && !onPole.FireSteam.emit);
        }

        [Fact]
        public void StandingInAFireCostsFiveHealthASecondDownTo60()
        {
            var (h, me) = Hosted();
            h.Run("seconds 6"); // past the spawn immunity
            Object.Instantiate(Scenes.FirePrefab, me.transform.position, Quaternion.identity);
            h.Run("seconds 2.5");
            Assert.Equal(99 - 15, Health(me));
            h.Run("seconds 10");
            Assert.Equal(59, Health(me));
        }

        [Fact]
        public void AOneShotSoundPlaysAtTheGameSpeedAndGoesWhenItsClipEnds()
        {
            var h = new Harness(toMap: true);
            var sound = Harness.Find("OneShotSound");
            Assert.True(sound.audio.isPlaying);
            Harness.Get<ServerSettings>("_Server_Universe").enabled = false; // it eases the time scale back to 1
            Time.timeScale = 0.5f;
            h.Run("frames 1");
            Assert.Equal(0.5f, sound.audio.pitch);
            Time.timeScale = 1;
            h.Run("seconds 1.5");
            Assert.False(sound);
        }

        [Fact]
        public void TheTerrainsCausticTextureCyclesItsFramesFromWaterQuality3()
        {
            var h = new Harness(toMap: true);
            var anim = Harness.Get<TerrainCausticTextureAnim>("IslandTerrain");
            Texture2D Frame(int i) { return (Texture2D)typeof(TerrainCausticTextureAnim).GetField("TT" + i.ToString("00")).GetValue(anim); }
            for (int i = 1; i <= 32; i++) Frame(i).SetPixels(Enumerable.Repeat(new Color(i / 32f, 0, 0, 1), 16).ToArray(), 0);
            Color Shown() { return anim.TheTexture.GetPixels(0)[0]; }
            Ls.iWaterQuality = 3;
            h.Run("frames 3");
            Assert.Equal(1, anim.iLast);
            Assert.Equal(Frame(1).GetPixels(0)[0], Shown());
            h.Run("seconds 1");
            Assert.Equal(21, anim.iLast); // a frame every third frame
            Assert.Equal(Frame(21).GetPixels(0)[0], Shown());
            Ls.iWaterQuality = 2;
            h.Run("frames 1");
            Assert.Equal(anim.TT_Clean.GetPixels(0)[0], Shown());
        }

        [Fact]
        public void TheMeshTestKeysShowOneNodeAndPostItsChatLine()
        {
            var (h, _) = Hosted();
            var nodes = Enumerable.Range(1, 5).Select(i => Harness.Find("MeshNode" + i)).ToArray();
            var chat = new List<object[]>();
            Rpc.Sent = (view, name, mode, args) => { if (name == "RPCChat") chat.Add(args); };
            h.Run("press j", "frames 2");
            Rpc.Sent = null;
            Assert.Equal(new[] { false, false, true, false, false }, nodes.Select(n => n.active));
            Assert.Equal("03: skin mesh, 40 copies, LOW RES, 20k poly", chat.Single()[0]);
            Assert.Equal(Off - 1, chat.Single()[1]); // to everyone
            h.Run("press ;", "frames 1");
            Assert.All(nodes, n => Assert.False(n.active));
            // A key held for several frames posts its line once.
            chat.Clear();
            Rpc.Sent = (view, name, mode, args) => { if (name == "RPCChat") chat.Add(args); };
            h.Run("hold k", "frames 3", "release k");
            Rpc.Sent = null;
            Assert.Equal("04: 5skins, 8 copies, 40k poly", chat.Single()[0]);
        }
    }
}
