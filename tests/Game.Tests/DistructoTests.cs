// The destructibles (map part Distructo): _Distructo_Prepare on the map's first frame, damage and
// break through _Distructo_Hub, rewind and repair, buoyancy, tree sway, the lighthouse beam, and
// Level_9degrees_prepare.
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds a fresh Harness, which starts the game and, with toMap, plays two frames so
    /// the map is loaded; parts are then found among Engine.Live() by name.
    /// </summary>
    public class DistructoTests
    {
        /// <summary>
        /// Stored game values are compared as Offset + n: iRewind, for example, equals Offset + 1
        /// while a rewind runs and Offset once it has ended, and the client packet carries Offset
        /// in the same way.
        /// </summary>
        const int Offset = 4310431;
        /// <summary>
        /// Upward speed is only sampled while the wall is below this height, so the buoyancy check
        /// measures lift from the water and not motion elsewhere.
        /// </summary>
        const float Water = Scenes.WaterLine - 0.10001f; // where Boyancy starts lifting

        /// A part by its name before the "-N" its DistructoObject adds.
        static GameObject Part(string name) { return Engine.Live().Single(g => g.name == name || g.name.StartsWith(name + "-")); }
        /// <summary>
        /// Single throws unless exactly one live object matches, so a missing or duplicated part
        /// fails the test here rather than letting it pick one.
        /// </summary>
        static DistructoObject D(string name) { return Part(name).GetComponent<DistructoObject>(); }
        /// <summary>
        /// Looked up again on each use, because Harness.Get searches the live objects every time it
        /// is called.
        /// </summary>
        static DistructoHub Hub { get { return Harness.Get<DistructoHub>("_Distructo_Hub"); } }
        /// <summary>
        /// Counts spawned effects by the "(Clone)" suffix that Instantiate gives its copies; one
        /// hit on a pole leaves Clones("Pole_Hit") at 1.
        /// </summary>
        static int Clones(string prefab) { return Engine.Live().Count(g => g.name == prefab + "(Clone)"); }

        /// The map, hosting a practice game; the parts learn they are on the server every 20 frames.
        static Harness Server()
        {
            var h = new Harness(toMap: true);
            h.Run("seconds 4", "click anonymous access", "seconds 1", "click ok", "frames 2", "click practice", "seconds 6");
            // Checking the flag here makes every server test stop at once if the 6 s wait was too
            // short for the parts to learn their role.
            Assert.True(D("bn_pole_04").bIAmServer);
            return h;
        }

        [Fact]
        public void TheMapsFirstFramePreparesThePartsByTheirNames()
        {
            var h = new Harness(toMap: true);
            h.Run("frames 1"); // the parts start
            // This component being disabled after a single frame is what shows that the
            // preparation already ran.
            Assert.False(Harness.Get<_Distructo_Prepare>("shack_01").enabled);

            var floor = D("proxy_floor");
            Assert.IsType<MeshCollider>(floor.collider);
            Assert.True(floor.rigidbody.isKinematic);
            // 777777 and -777 are checked exactly as they are set. Dependents is 4, which matches
            // the four poles that must fall before the floor gives way in
            // FourFallenPolesBringTheFloorDownAndEverythingOnIt.
            Assert.Equal((777777, -777, 4), (floor.hitPoints, floor.MaxLife, floor.Dependents));
            Assert.False(floor.GetComponent<Boyancy>().enabled);
            var pole = D("bn_pole_01");
            Assert.Equal(400, pole.hitPoints);
            // Dependent1 links a part to the part that rests on it; the balcony floor and its roof
            // are linked the same way a few lines down.
            Assert.Same(floor.transform, pole.Dependent1);
            // Broken parts are moved under this transform, which the break test checks through
            // transform.parent.name.
            Assert.Equal("root_all", pole.DetachTransform.name);
            // The pole reaches down to the sea bed (layer 12), 6 below the floor: 1.87 long per unit of scale.
            Assert.Equal(6 / 1.87f, pole.transform.localScale.z, 3);
            Assert.Same(D("bn_balcony_roof_01").transform, D("bn_balcony_floor_01").Dependent1);
            // Every part got its own number from the hub's counter.
            var numbered = Engine.Live().Where(g => g.GetComponent<DistructoObject>()).Select(g => g.name).ToList();
            // Distinct names prove that no number repeats, and the hub's counter equalling the
            // count shows it advanced once per part.
            Assert.Equal(numbered.Count, numbered.Distinct().Count());
            Assert.All(numbered, n => Assert.Matches("-[0-9]+$", n));
            Assert.Equal(numbered.Count, Hub.DistroNameCount);

            // The skins: the low one gets the low-detail materials.
            var shack = Part("shack_01").transform;
            // GetComponentsInChildren with a type returns Component[], hence the Cast; Single
            // requires exactly one skin named distructo_low.
            var low = shack.GetComponentsInChildren(typeof(SkinnedMeshRenderer)).Cast<Renderer>().Single(r => r.name == "distructo_low");
            Assert.Equal(LayerMask.NameToLayer("distructo_low"), low.gameObject.layer);
            Assert.Equal(new[] { "southern_wood_combined_low", "southern_straw_main_low" }, low.sharedMaterials.Select(m => m.name));
            // This is the same renderer that AlterChildren toggles for low detail, so the
            // preparation wires the group to its low skin.
            Assert.Same(low, shack.GetComponent<AlterChildren>().DistructoLow);

            // The palm stands on the beach; its leaves sway on their bones.
            Assert.Equal(89 + 1.77f - 0.5f, Part("root_palm_1").transform.position.y, 3);
            var leaf = D("bn_pl_a_01");
            Assert.True(leaf.Tree && leaf.bAnimateTree);
            Assert.Equal(("bn_pl_b_01", "bn_pl_c_01"), (leaf.TreeBone2.name, leaf.TreeBone3.name));
            Assert.NotNull(D("bn_lhouse_beam_01").TheLensFlare);
        }

        [Fact]
        public void DamageBreaksAPartThroughTheHubAndItsDependentsFollow()
        {
            var h = Server();
            var pole = D("bn_pole_04");
            var packets = new List<object[]>();
            // Only RPCDistro packets are recorded. The hook is cleared in finally so that a failed
            // assert does not leave it set for the next test, because the tests run one after
            // another.
            Rpc.Sent = (view, name, mode, args) => { if (name == "RPCDistro") packets.Add(args); };
            try
            {
                // What a weapon sends to the collider it hits.
                pole.SendMessage("ApplyDamage", 150f);
                pole.SendMessage("HitPositionOwner");
                pole.SendMessage("HitRotation", Quaternion.identity);
                pole.SendMessage("HitPosition", pole.transform.position);
                // The first 150 damage leaves 400 - 150 = 250 and spawns one Pole_Hit effect, but
                // it sends no packet and does not break the part.
                Assert.Equal(250, pole.hitPoints);
                Assert.Equal(1, Clones("Pole_Hit"));
                Assert.Empty(packets);
                Assert.False(pole.done);

                // 250 more damage brings the pole to 0, which breaks it and sends the packets read
                // below.
                pole.SendMessage("ApplyDamage", 250f);
            }
            finally { Rpc.Sent = null; }
            // The break packet (type 2) came back as DetachSelf; the balcony floor on the pole and its roof followed.
            Assert.Equal(new[] { pole.name, D("bn_balcony_floor_01").name, D("bn_balcony_roof_01").name }, packets.Select(p => (string)p[0]));
            Assert.All(packets, p => Assert.Equal(2, p[6]));
            // One destruct is counted per broken part: the pole, the balcony floor and the roof.
            Assert.Equal(3, Hub.DestructSelfSent);
            foreach (var part in new[] { pole, D("bn_balcony_floor_01"), D("bn_balcony_roof_01") })
            {
                Assert.True(part.done);
                Assert.False(part.rigidbody.isKinematic);
                Assert.Equal("root_all", part.transform.parent.name);
            }
            Assert.Equal((1, 1), (Clones("Pole_Smash"), Clones("Balcony_Smash")));
            // A pole that was not hit stays kinematic, so the break reached only the pole and the
            // parts resting on it.
            Assert.True(D("bn_pole_01").rigidbody.isKinematic);
            h.Run("seconds 2");
            Assert.True(pole.transform.position.y < 92);
        }

        [Fact]
        public void FourFallenPolesBringTheFloorDownAndEverythingOnIt()
        {
            var h = Server();
            // Each 400 hit equals the hit points checked for bn_pole_01, yet three fallen poles
            // still leave the floor standing.
            foreach (var pole in new[] { "bn_pole_01", "bn_pole_02", "bn_pole_03" }) D(pole).SendMessage("ApplyDamage", 400f);
            Assert.False(D("proxy_floor").done);
            // The fourth pole matches the floor's Dependents count of 4.
            D("bn_pole_06").SendMessage("ApplyDamage", 400f);
            // The floor's children take 710000 (an int, sent to ApplyDamage(float)) five times over.
            Assert.True(D("proxy_floor").done);
            var parts = Part("proxy_floor").transform.parent.GetComponentsInChildren(typeof(DistructoObject)).Cast<DistructoObject>().ToList();
            // The floor is one of the eleven, since it is itself a child of that parent; the hub
            // sent one destruct for each part.
            Assert.Equal(11, parts.Count);
            Assert.All(parts, d => Assert.True(d.done, d.name));
            Assert.Equal(parts.Count, Hub.DestructSelfSent);
            Assert.Equal(1, Clones("Main_Building_Smash"));
        }

        [Fact]
        public void TheRewindPlaysTheBreakBackAndTheRepairRestoresThePart()
        {
            var h = Server();
            var wall = D("bn_wallbig_mid_01");
            // Captures the state before the break. The Rigidbody is kept by reference so the test
            // can show that the repair gives the wall a different one.
            var (start, parent, body) = (wall.transform.position, wall.transform.parent, wall.rigidbody);
            wall.SendMessage("ApplyDamage", 300f);
            h.Run("seconds 3");
            Assert.True(wall.transform.position.y < Scenes.WaterLine);

            // The round's rewind: 5 s of rewind, then 1 s of repair.
            var server = Harness.Get<ServerSettings>("_Server_Universe");
            // RPCMode.All also runs the RPC on this peer, which is the server.
            server.networkView.RPC("RPCRewind", RPCMode.All);
            h.Run("seconds 1");
            Assert.Equal(Offset + 1, server.iRewind);
            // During the rewind the wall is marked dead and kinematic and sits within 1 mm of its
            // start, under root_all rather than its old parent.
            Assert.True(wall.dead && wall.rigidbody.isKinematic);
            Assert.True(Vector3.Distance(start, wall.transform.position) < 1e-3f);
            Assert.Equal("root_all", wall.transform.parent.name);
            wall.SendMessage("ApplyDamage", 50f);
            Assert.Equal(0, wall.hitPoints); // no damage while rewinding

            // Slow motion stretches the 5 s; then the repair.
            for (int i = 0; i < 1500 && server.iRepair == Offset; i++) h.Run("frames 1");
            // Then waits for iRepair to return to Offset, allowing up to 300 frames for the 1 s
            // repair.
            for (int i = 0; i < 300 && server.iRepair != Offset; i++) h.Run("frames 1");
            Assert.Equal((Offset, Offset), (server.iRewind, server.iRepair));
            Assert.False(wall.done || wall.dead);
            Assert.Equal(300, wall.hitPoints);
            Assert.Same(parent, wall.transform.parent);
            Assert.True(Vector3.Distance(start, wall.transform.position) < 1e-3f);
            Assert.True(wall.rigidbody.isKinematic);
            // A new Rigidbody instance: the repaired wall does not reuse the body it had before
            // the break.
            Assert.NotSame(body, wall.rigidbody);
        }

        [Fact]
        public void TheLeavesSwayTheLighthouseTurnsAndABrokenPartFloatsUp()
        {
            var h = new Harness(toMap: true);
            // A camera by the palm: its leaves are drawn (the section check runs every 2 s), so they sway.
            Camera.main.transform.position = Part("root_palm_1").transform.position + new Vector3(10, 2, 0);
            // Three seconds lets the 2 s section check see the camera before the pose is sampled.
            h.Run("seconds 3");
            var bone = Part("bn_pl_b_01").transform;
            var beam = D("bn_lhouse_beam_01").transform;
            // Records the bone's pose and the beam's rotation and size; one second later each of
            // them must have changed.
            var (rotation, stretch, turn, size) = (bone.localRotation, bone.localScale.z, beam.localRotation, beam.localScale.x);
            h.Run("seconds 1");
            Assert.True(Quaternion.Angle(rotation, bone.localRotation) > 1);
            Assert.NotEqual(stretch, bone.localScale.z);
            // The beam turns 30 degrees in that second, checked to whole degrees, and its x scale
            // changes by 0.1, checked to two decimals.
            Assert.Equal(30, Quaternion.Angle(turn, beam.localRotation), 0);
            Assert.Equal(0.1f, Mathf.Abs(beam.localScale.x - size), 2);

            // The game is hosted only now, after the sway checks, so that the wall breaks on the
            // server.
            h.Run("click anonymous access", "seconds 1", "click ok", "frames 2", "click practice", "seconds 6");
            var wall = D("bn_wallbig_mid_01");
            wall.SendMessage("ApplyDamage", 300f);
            // lowest starts at 100 so that the first sampled height replaces it.
            float lowest = 100, rise = 0;
            for (int i = 0; i < 600; i++)
            {
                h.Run("frames 1");
                var y = wall.transform.position.y;
                lowest = Mathf.Min(lowest, y);
                if (y < Water) rise = Mathf.Max(rise, wall.rigidbody.velocity.y);
            }
            Assert.True(wall.GetComponent<Boyancy>().enabled);
            Assert.True(lowest < 87, lowest.ToString()); // down to the sea bed (86)
            Assert.True(rise > 0.5f, rise.ToString());
            // After 600 frames the wall is floating within 0.3 of the band between Water and the
            // water line.
            Assert.InRange(wall.transform.position.y, Water - 0.3f, Scenes.WaterLine + 0.3f);
        }

        [Fact]
        public void TheLevelSendsTheScriptPatchOnceAndSwitchesItselfOff()
        {
            var h = new Harness();
            h.Run("frames 1"); // the loader loads the map at the end of this frame
            // The probe is added after the map has loaded, so it counts only the patch messages
            // sent from then on; three frames later it must have received exactly one.
            var probe = (PatchProbe)Part("bn_pole_01").AddComponent(typeof(PatchProbe));
            h.Run("frames 3");
            Assert.Equal(1, probe.Patches);
            Assert.False(Harness.Get<Level_9degrees_prepare>("Level_9degrees").enabled);
        }

        /// <summary>
        /// Unity delivers messages by method name, so the private fnScriptPatchNow receives the
        /// patch.
        /// </summary>
        public class PatchProbe : MonoBehaviour
        {
            public int Patches;
            void fnScriptPatchNow() { Patches++; }
        }

        [Fact]
        public void OnAClientAHubPacketMovesBreaksAndKillsThePart()
        {
            var h = new Harness(toMap: true);
            h.Run("frames 1");
            var roof = D("bn_balcony_roof_01");
            // With no game hosted, the hub is not the server and handles packets as a client.
            Assert.False(Hub.bIAmServer);
            // Packet fields by position: part name, parent name, position, rotation, two vectors,
            // type, done, a true flag, dead, Offset, and then fields left at zero.
            object[] Packet(int type, bool done, bool dead) => new object[]
            {
                roof.name, roof.transform.parent.name, new Vector3(1, 2, 3), Quaternion.identity, Vector3.zero, Vector3.zero,
                type, done, true, dead, Offset, 0, Vector3.zero, Vector3.zero, 0f, 0f, 0f,
            };
            // While the server's rewind runs, packets are not applied.
            Harness.Get<ServerSettings>("_Server_Universe").iRewind = Offset + 1;
            Rpc.Call(Hub.gameObject, "RPCDistro", Packet(1, true, true));
            Assert.Equal(0, Hub.FoundAndProcessed);
            Assert.False(roof.done);

            Harness.Get<ServerSettings>("_Server_Universe").iRewind = Offset;
            // With iRewind back at Offset, the same packet is accepted.
            Rpc.Call(Hub.gameObject, "RPCDistro", Packet(1, true, true));
            Assert.Equal((1, 2), (Hub.FoundAndProcessed, Hub.ForceAllSent)); // both counted, one applied
            Assert.True(roof.done && roof.dead);
            // The packet's position is applied as the local position, and the dead part is scaled
            // to zero and hidden.
            Assert.Equal(new Vector3(1, 2, 3), roof.transform.localPosition);
            Assert.Equal(Vector3.zero, roof.transform.localScale);
            Assert.False(roof.renderer.enabled);
        }
    }
}
