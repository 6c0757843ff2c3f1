/*
 * Checks the map's effect and helper behaviours, each on a fresh Harness started straight onto the
 * map: the caustic light's cookie cycle, the water's scrolling bump map, the minimap marker, the
 * follow and look-at cameras, the frame counter, the debug hotkeys, objects that switch themselves
 * off, audio velocity modes, particle audio, a ragdoll bone, background running and the terrain
 * OBJ export. Every test advances the game with script lines ("frames n", "seconds n", "press k")
 * and then reads the live objects by name through Harness.Find and Harness.Get. The tests share
 * the engine's statics, such as Time.timeScale and Application.runInBackground, so they depend on
 * the harness's collection running them one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EffectsTests
    {
        /// <summary>
        /// Returns the angle in degrees between the transform's forward axis and the line to the
        /// other transform; 0 means it faces the target squarely. The camera tests treat under 0.5
        /// degrees as arrived.
        /// </summary>
        static float Angle(Transform from, Transform to)
        {
            return Vector3.Angle(from.forward, to.position - from.position);
        }

        [Fact]
        public void CausticLightCyclesItsCookieOncePerFrameDelay()
        {
            var h = new Harness(toMap: true);
            var light = Harness.Get<Light>("CausticLight");
            // By the time the map is up, the preparing component is expected to be off, so the
            // cycling checked below belongs to the light and its cookie alone.
            Assert.False(Harness.Get<CausticLightPrepare>("CausticLight").enabled);
            var first = light.cookie.name;
            // Two frames are not enough to change the cookie but four are, so the step between
            // cookies lies somewhere in between.
            h.Run("frames 2");
            Assert.Equal(first, light.cookie.name);
            h.Run("frames 2");
            Assert.NotEqual(first, light.cookie.name);
            h.Run("seconds 5");
            // Cookie names are "Frame" followed by the frame number; after 5 s of cycling that
            // number must still lie between 1 and 32.
            var n = int.Parse(light.cookie.name.Substring("Frame".Length));
            Assert.InRange(n, 1, 32);
            // With the light disabled the cycle stops: a second later the cookie is still the same
            // frame.
            light.enabled = false;
            h.Run("seconds 1");
            Assert.Equal("Frame" + n, light.cookie.name);
        }

        [Fact]
        public void UVScrollerMovesTheBumpMapWithTime()
        {
            var h = new Harness(toMap: true);
            h.Run("seconds 10");
            var offset = Harness.Get<Renderer>("WaterSurface").sharedMaterial.GetTextureOffset("_BumpMap");
            // The expected offset uses the time of the previous frame, with a 0.0001 factor. After
            // 10 s t is about 0.001, so x is about -0.000143 and y is 0.001 / 0.002 = 0.5, well
            // above the 0.004 floor checked below.
            var t = (Time.time - Time.deltaTime) * 0.0001f;
            Assert.Equal(t / -7f, offset.x, 6);
            Assert.Equal(t / 0.002f, offset.y, 4);
            Assert.True(offset.y > 0.004f);
        }

        [Fact]
        public void MinimapMarkerFollowsItsParentAtHeight250()
        {
            var h = new Harness(toMap: true);
            // The marker's parent is moved; one frame later the marker must sit over it at x 100
            // and z -20, with its height fixed at 250 whatever the parent's y of 90.
            Harness.Find("CameraTarget").transform.position = new Vector3(100, 90, -20);
            h.Run("frames 1");
            var marker = Harness.Find("MinimapMarker").transform;
            Assert.Equal(new Vector3(100, 250, -20), marker.position);
            // A fixed orientation of Euler(270, 0, 270), within 0.01 degrees.
            Assert.True(Quaternion.Angle(Quaternion.Euler(270, 0, 270), marker.rotation) < 0.01f);
        }

        [Fact]
        public void SmoothFollowCameraChasesBehindItsTarget()
        {
            var h = new Harness(toMap: true);
            var cam = Harness.Find("FollowCamera").transform;
            var target = Harness.Find("CameraTarget").transform;
            h.Run("frames 10");
            // After 10 frames the camera is still on its way, somewhere between 96 and 119 in
            // height.
            Assert.InRange(cam.position.y, 96, 119);
            h.Run("seconds 8");
            // At rest the camera is 5 above and 10 behind its target. Moving the target to (50,
            // 80, 0) should therefore settle it at (50, 85, -10), and it must also face the
            // target.
            Assert.True(Vector3.Distance(cam.position, new Vector3(0, 95, -10)) < 0.1f, cam.position.ToString());
            target.position = new Vector3(50, 80, 0);
            h.Run("seconds 8");
            Assert.True(Vector3.Distance(cam.position, new Vector3(50, 85, -10)) < 0.1f, cam.position.ToString());
            Assert.True(Angle(cam, target) < 0.5f);
        }

        [Fact]
        public void SmoothLookAtTurnsTowardsItsTarget()
        {
            var h = new Harness(toMap: true);
            var cam = Harness.Find("LookAtCamera").transform;
            var target = Harness.Find("CameraTarget").transform;
            var before = Angle(cam, target);
            h.Run("frames 5");
            var after = Angle(cam, target);
            // After 5 frames the angle has shrunk by at least 10 degrees but not yet below 1, so
            // the turn is eased rather than snapped. After 3 s it is complete.
            Assert.InRange(after, 1f, before - 10f);
            h.Run("seconds 3");
            Assert.True(Angle(cam, target) < 0.5f);
        }

        [Fact]
        public void CounterFPSShowsTheFrameRate()
        {
            var h = new Harness(toMap: true);
            h.Run("frames 10");
            // 60 frames a second: (int)(1 / (1/60f)) truncates 59.999996 to 59.
            Assert.Contains("box: 59", h.Gui());
            // ServerSettings (on _Server_Universe) eases Time.timeScale back to 1 every frame.
            Harness.Get<ServerSettings>("_Server_Universe").enabled = false;
            // At half time scale each frame's deltaTime is 1/120 s, so the counter reads 119 by
            // the same truncation as the 59 above; this only holds while ServerSettings is off.
            Time.timeScale = 0.5f;
            h.Run("frames 3");
            Assert.Contains("box: 119", h.Gui());
        }

        [Fact]
        public void DebugHotkeysSwitchLightWaterAndTerrainDetail()
        {
            var h = new Harness(toMap: true);
            // Water0 to Water2; Active writes "1" or "0" per object, in that order.
            var water = Enumerable.Range(0, 3).Select(i => Harness.Find("Water" + i)).ToArray();
            string Active() { return string.Concat(water.Select(w => w.active ? "1" : "0")); }
            Assert.Equal("100", Active());
            // The states expected after each of five presses of 9, starting from Water0 alone;
            // each press is given two frames before it is read.
            foreach (var expected in new[] { "010", "001", "100", "000", "010" })
            {
                h.Run("press 9", "frames 2");
                Assert.Equal(expected, Active());
            }
            var light = Harness.Get<Light>("PrimaryLight");
            // Key 0 switches the primary light's render mode: the first press gives ForcePixel,
            // the second ForceVertex.
            h.Run("press 0", "frames 2");
            Assert.Equal(LightRenderMode.ForcePixel, light.renderMode);
            h.Run("press 0", "frames 2");
            Assert.Equal(LightRenderMode.ForceVertex, light.renderMode);
            // Key 8 switches terrain detail: the first press sets a detail distance of 90 and no
            // trees, the second press sets the detail distance back to 0.
            h.Run("press 8", "frames 2");
            Assert.Equal(90, Terrain.activeTerrain.detailObjectDistance);
            Assert.Equal(0, Terrain.activeTerrain.treeDistance);
            h.Run("press 8", "frames 2");
            Assert.Equal(0, Terrain.activeTerrain.detailObjectDistance);
        }

        [Fact]
        public void DisableSelfOnStartDeactivatesItsObject()
        {
            new Harness(toMap: true);
            // Find searches the live objects, inactive ones included, so a null here would throw;
            // the object exists but has switched itself off on start.
            Assert.False(Harness.Find("DisableSelfOnStart").active);
        }

        [Fact]
        public void AlterAudioListenerSetsDynamicVelocityUpdates()
        {
            new Harness(toMap: true);
            // Both the camera's listener and the effect's source must be set to dynamic velocity
            // updates.
            Assert.Equal(AudioVelocityUpdateMode.Dynamic, Harness.Get<AudioListener>("Main Camera").velocityUpdateMode);
            Assert.Equal(AudioVelocityUpdateMode.Dynamic, Harness.Get<AudioSource>("EffectSound").velocityUpdateMode);
        }

        [Fact]
        public void ParticleAudioPlaysPeriodicallyAndEmitsOnce()
        {
            var h = new Harness(toMap: true);
            var go = Harness.Find("EffectSound");
            Assert.True(go.audio.isPlaying);
            // On start the sound plays at a pitch between 0.5 and 1.5, the emitter emits, and the
            // object sits at the height checked below.
            Assert.InRange(go.audio.pitch, 0.5f, 1.5f);
            Assert.True(go.particleEmitter.emit);
            Assert.Equal(88.87788f, go.transform.position.y, 4);
            // By 1.5 s both the sound and the emission have stopped; by 2.2 s the sound plays
            // again, but the emitter is not checked again because it emits only once.
            h.Run("seconds 1.5");
            Assert.False(go.audio.isPlaying);
            Assert.False(go.particleEmitter.emit);
            h.Run("seconds 0.7");
            Assert.True(go.audio.isPlaying);
        }

        [Fact]
        public void KinematicOffHandsTheBoneToPhysics()
        {
            var h = new Harness(toMap: true);
            var bone = Harness.Find("RagdollBone");
            h.Run("frames 10");
            // While kinematic the bone stays at height 100; once KinematicOff clears that flag,
            // ten frames of physics pull it lower.
            Assert.Equal(100, bone.transform.position.y);
            bone.SendMessage("KinematicOff");
            Assert.False(bone.rigidbody.isKinematic);
            h.Run("frames 10");
            Assert.True(bone.transform.position.y < 100);
        }

        [Fact]
        public void TestWeaponKeepsTheGameRunningInTheBackground()
        {
            // Cleared first, so the true read afterwards can only come from the game's start.
            Application.runInBackground = false;
            new Harness(toMap: true);
            Assert.True(Application.runInBackground);
        }

        [Fact]
        public void TerrainObjExporterWritesTheHeightmapAsAnObjFile()
        {
            var h = new Harness(toMap: true);
            // A temp file serves as the export name; it is deleted as soon as it has been read.
            var file = Path.GetTempFileName();
            var data = new TerrainData { size = new Vector3(320, 100, 320) };
            // A 33 x 33 heightmap over 320 x 320 m has a spacing of 320 / 32 = 10 m. The centre
            // sample of 0.5 times a height of 100 gives "v 160 50 160", and the second vertex lies
            // at x 10.
            var heights = new float[33, 33];
            heights[16, 16] = 0.5f;
            data.SetHeights(0, 0, heights);
            var go = new GameObject("SmallTerrain", typeof(Terrain));
            go.GetComponent<Terrain>().terrainData = data;
            var exporter = go.AddComponent<TerrainObjExporter>();
            exporter.terrain = go.GetComponent<Terrain>();
            exporter.objName = file;
            // The exporter writes its file within a frame of being added.
            h.Run("frames 1");
            var lines = File.ReadAllLines(file);
            File.Delete(file);
            Assert.Equal("# Unity terrain OBJ File", lines[0]);
            var v = lines.Where(l => l.StartsWith("v ")).ToList();
            Assert.Equal(33 * 33, v.Count);
            Assert.Equal(33 * 33, lines.Count(l => l.StartsWith("vt ")));
            // Two triangles per grid cell: 32 x 32 cells x 2. The first face joins vertex 1,
            // vertex 34 one row on (1 + 33) and vertex 2, with matching UV indices.
            Assert.Equal(32 * 32 * 2, lines.Count(l => l.StartsWith("f ")));
            Assert.Equal("v 160 50 160", v[16 * 33 + 16]);
            Assert.Equal("v 10 0 0", v[1]);
            Assert.Contains("f 1/1 34/34 2/2", lines);
            Assert.Equal("vt 1 1", lines.Last(l => l.StartsWith("vt ")));
            // At half resolution every other sample is kept: twice the spacing, the same heights.
            var half = go.AddComponent<TerrainObjExporter>();
            half.terrain = exporter.terrain;
            half.objName = file;
            // Half resolution keeps 17 samples a side at 20 m spacing. The centre is now index 8 *
            // 17 + 8 and keeps its height of 50.
            half.saveResolution = SaveResolution.Half;
            h.Run("frames 1");
            v = File.ReadAllLines(file).Where(l => l.StartsWith("v ")).ToList();
            File.Delete(file);
            Assert.Equal(17 * 17, v.Count);
            Assert.Equal("v 20 0 0", v[1]);
            Assert.Equal("v 160 50 160", v[8 * 17 + 8]);
        }
    }
}
