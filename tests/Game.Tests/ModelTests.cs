// The player's model, animation, voice and spectator camera (PlayerNode, PlayerAnimation,
// NetworkDisableIdent, NetworkRestartAnimation, CharacterVoice, MouseOrbit on the player prefab).
// A remote copy is another peer's player as this peer holds it: every view of it not ours.
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    /// <summary>
    /// Each test hosts a practice game, may add remote peers with Peers.Join, and then checks what
    /// this peer's player and those copies show or send.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Added to the values passed to RPCDamage and OnFire, in the same way the game's stored
        /// values are compared against it.
        /// </summary>
        const int Off = 4310431;
        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }

        /// Logs in anonymously, hosts a practice game and accepts the spawn window.
        static Harness Hosted()
        {
            // The extra clicks close a window after login and accept the spawn window, so Me finds
            // a spawned player when a test starts.
            var h = new Harness(new Options { StreamSeconds = 0 }, toMap: true);
            h.Run("seconds 1", "click anonymous access", "frames 3", "click ok", "frames 2", "click close", "frames 2",
                "click practice", "seconds 3", "click accept", "frames 2");
            return h;
        }
        static Animation Anim(sFPSWalker w) { return w.CharRigNode.animation; }
        static PlayerNode Model(sFPSWalker w) { return w.CharRigNode.GetComponent<PlayerNode>(); }
        static Transform MainCamera { get { return Camera.main.transform; } }

        [Fact]
        public void MovingSendsPlayAnimWhichCrossFadesTheRightClipOnEveryCopy()
        {
            var h = Hosted();
            var me = Me;
            var bob = Peers.Join("bob", 1, me.transform.position + new Vector3(5, 0, 0));
            // Recording starts after bob has joined, so only the RPCs caused by the movement below
            // are captured.
            var sent = Sent();
            h.Run("seconds 1", "hold w", "seconds 0.5");
            // Script.Value reads a field by name, here the state the owner last sent.
            Assert.Equal("forward", Script.Value(me.GetComponent<PlayerAnimation>(), "lastanimstate"));
            Assert.Contains(sent, s => s.on == me.gameObject && s.name == "PlayAnim" && (string)s.args[0] == "forward");
            Assert.True(Anim(me).IsPlaying("forward"));
            // Holding d together with w gives the combined clip forwardright.
            h.Run("hold d", "seconds 0.5");
            Assert.True(Anim(me).IsPlaying("forwardright"));
            h.Run("release w", "release d", "seconds 1");
            Assert.True(Anim(me).IsPlaying("idle"));
            Rpc.Call(bob.gameObject, "PlayAnim", new object[] { "backleft" }); // as the owner's RPC reaches bob's peer
            Assert.True(Anim(bob).IsPlaying("backleft"));
        }

        [Fact]
        public void ARemoteCopyTurnsOffTheOwnerOnlyNodesCamerasAndListenerAndShowsItsModel()
        {
            var h = Hosted();
            var me = Me;
            var bob = Peers.Join("bob", 1, me.transform.position + new Vector3(5, 0, 0));
            GameObject Child(sFPSWalker w, string name) { return w.GetComponentsInChildren(typeof(Transform)).Select(t => t.gameObject).First(g => g.name == name); }
            // The owner does not see its own model, while the remote copy below does.
            Assert.False(Child(me, "PlayerModel").active);
            Assert.True(me.CameraNode1.active && me.CharRigNode.active);
            Assert.Same(me.CameraNode1.camera, Camera.main); // the owner's first-person camera, not the map's
            Assert.True(me.GetComponent<PlayerAnimation>().enabled && me.GetComponent<AudioListener>().enabled);
            Assert.True(Child(bob, "PlayerModel").active);
            Assert.True(bob.FirstCameraNode.active && bob.CharRigNode.active);
            // bob's cameras and render node are off, so only this peer's own camera renders.
            Assert.False(bob.CameraNode1.active || bob.CameraNode2.active || bob.CameraRenderNode.active);
            Assert.False(bob.GetComponent<MouseLook>().enabled || bob.FirstCameraNode.GetComponent<MouseLook>().enabled);
            Assert.False(bob.GetComponent<PlayerAnimation>().enabled || bob.GetComponent<AudioListener>().enabled);
            // Its bones move only by its owner's RPCTransform: no bodies, and trigger colliders.
            Assert.All(bob.CharRigNode.GetComponentsInChildren(typeof(RagdollPart)), b => Assert.True(b.rigidbody == null && b.collider.isTrigger));
        }

        [Fact]
        public void PlayerNodePicksBodyAndClothDetailByDistanceAndShowsTheTeamsCloth()
        {
            var h = Hosted();
            var at = Me.transform.position + new Vector3(0, 0, 20);
            var bob = Peers.Join("bob", 2, at);
            // Both players stand 20 m ahead. ann uses character 1, which shows AndyHead, where bob
            // shows TyroneHead.
            var ann = Peers.Join("ann", 1, at + new Vector3(1, 0, 0), character: 1);
            string Shown(PlayerNode m)
            {
                // The three body and cloth detail levels and both heads; the string lists the
                // active ones in this order.
                var parts = new[] { m.Body1, m.Body2, m.Body3, m.Cloth1, m.Cloth2, m.Cloth3, m.TyroneHead, m.AndyHead };
                return string.Join(" ", parts.Where(g => g.active).Select(g => g.name));
            }
            // Puts the camera distance metres behind the players along z, then waits 0.5 s for the
            // models to react.
            void CameraAt(float distance) { MainCamera.position = at + new Vector3(0, 0, -distance); h.Run("seconds 0.5"); }
            CameraAt(60); // far, then near: a change of distance band applies the detail
            CameraAt(10);
            Assert.Equal("Body1 Cloth1 TyroneHead", Shown(Model(bob)));
            Assert.Equal("MatClothRenengades", Model(bob).Cloth1.renderer.sharedMaterial.name);
            Assert.Equal("Body1 Cloth1 AndyHead", Shown(Model(ann)));
            Assert.Equal("MatClothBerets", Model(ann).Cloth1.renderer.sharedMaterial.name);
            // At 50 m the second level applies: Body2 and Cloth2.
            CameraAt(50);
            Assert.Equal("Body2 Cloth2 TyroneHead", Shown(Model(bob)));
            CameraAt(150); // beyond the farthest band (140 m)
            Assert.Equal("", Shown(Model(bob)));
        }

        [Fact]
        public void NetworkRestartAnimationRestartsIdlingWhenTheNetworkLevelIsLoaded()
        {
            var h = Hosted();
            var bob = Peers.Join("bob", 1, Me.transform.position + new Vector3(5, 0, 0));
            h.Run("seconds 1");
            // Starts a clip other than idle so that the restart back to idle can be seen.
            Rpc.Call(bob.gameObject, "PlayAnim", new object[] { "left" });
            Assert.True(Anim(bob).IsPlaying("left"));
            bob.CharRigNode.SendMessage("OnNetworkLoadedLevel"); // as LocalSettings tells every object on joining
            Assert.True(Anim(bob).IsPlaying("idle"));
        }

        [Fact]
        public void ASoundMessagePlaysTheLineInFrontOfTheOwnerAndOnOtherPeersUnlessTheRatingBlocksIt()
        {
            var h = Hosted();
            var me = Me;
            var bob = Peers.Join("bob", 1, me.transform.position + new Vector3(5, 0, 0));
            var sent = Sent();
            h.Run("press space", "frames 2"); // the action key: the walker's SoundSpawn
            var line = sent.Single(s => s.name == "InstantCharSound");
            Assert.Equal(me.CharRigNode, line.on);
            // Picks arguments 0, 2 and 4: the line name, a false flag and 0. Index 1 is the clip's
            // number and index 3 its pitch, both checked against the voice below.
            Assert.Equal(new object[] { "spawn", false, 0 }, new[] { line.args[0], line.args[2], line.args[4] });
            // Voices are spawned as children of the owner's first camera node, named
            // CharVoice(Clone).
            IEnumerable<Transform> Voices() { return me.FirstCameraNode.transform.Cast<Transform>().Where(t => t.name == "CharVoice(Clone)"); }
            var voice = Voices().Single();
            Assert.Equal("Spawn" + line.args[1], voice.audio.clip.name);
            Assert.Equal((float)line.args[3], voice.audio.pitch);
            Assert.True(voice.audio.isPlaying);
            Assert.Equal(new Vector3(0, 0, 0.2f), voice.localPosition);
            h.Run("seconds 2.1");
            Assert.Empty(Voices()); // played out, it removed itself

            // The same line on bob's peer plays through one of his rig's sources.
            Rpc.Call(bob.CharRigNode, "InstantCharSound", line.args);
            // Single requires exactly one source on bob's rig to be playing.
            var source = bob.CharRigNode.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.isPlaying);
            Assert.Equal("Spawn" + line.args[1], source.clip.name);

            // A clip with "r" in its name needs the rating setting 1 or more.
            Ls.iUnrated = 0;
            // TauntAfterKill contains an r, so with iUnrated at 0 nothing spawns; with 1 the clip
            // TauntAfterKill3, the name plus the number, plays. Spawn has no r, which is why it
            // played above.
            Rpc.Call(me.CharRigNode, "InstantCharSound", new object[] { "TauntAfterKill", 3, false, 1f, 0 });
            Assert.Empty(Voices());
            Ls.iUnrated = 1;
            Rpc.Call(me.CharRigNode, "InstantCharSound", new object[] { "TauntAfterKill", 3, false, 1f, 0 });
            Assert.Equal("TauntAfterKill3", Voices().Single().audio.clip.name);
        }

        [Fact]
        public void TheDeadOwnersCameraOrbitsItWithTheMouseThenGlidesToTheKiller()
        {
            var h = Hosted();
            var me = Me;
            var bob = Peers.Join("bob", 2, me.transform.position + new Vector3(30, 0, 0));
            h.Run("seconds 6", "hold w", "seconds 1", "release w", "frames 10"); // past the spawn immunity
            for (int i = 0; i < 2; i++)
                Rpc.Call(me.gameObject, "RPCDamage", new object[] { 50f, "player_bob_1234", "rpg", "bob", 99 + 4.310431e6f, Off, Off });
            h.Run("frames 2");
            var orbit = me.FirstCameraNode.GetComponent<MouseOrbit>();
            var cam = me.FirstCameraNode.transform;
            Assert.True(orbit.enabled);
            Assert.Equal(me.transform, orbit.target);
            float yaw = cam.eulerAngles.y;
            // Holds Mouse X at 1 for six frames: 6 × 5 = 30 degrees of yaw, taken modulo 360
            // because eulerAngles wraps.
            h.Run("axis Mouse X 1", "frames 6", "axis Mouse X 0");
            Assert.Equal((yaw + 30) % 360, cam.eulerAngles.y, 2); // 5 degrees a frame
            Assert.Equal(10, Vector3.Distance(cam.position, me.transform.position), 2); // no lift while a glide waits
            h.Run("seconds 2");
            // After 2 s the orbit's target switches to the killer, and the server plays the whoosh
            // through AudioSource8.
            Assert.Equal(bob.transform, orbit.target);
            Assert.Equal("WooshSound", ((AudioSource)Script.Value(Harness.Get<ServerSettings>("_Server_Universe"), "AudioSource8")).clip.name);
            h.Run("seconds 1.1");
            // Once the glide has ended, the camera orbits 10 m from a point 1 m above bob's
            // origin.
            Assert.Equal(10, Vector3.Distance(cam.position, bob.transform.position + new Vector3(0, 1, 0)), 2);
        }

        [Fact]
        public void TheDeadOwnersRagdollPoseGoesOutWhileItMovesAndACloseBurningPlayerWearsTheArmband()
        {
            var h = Hosted();
            var me = Me;
            var bob = Peers.Join("bob", 2, me.transform.position + new Vector3(0, 0, 20));
            h.Run("seconds 6", "hold w", "seconds 1", "release w", "frames 10");
            // Recording starts just before the kill, so the counts below are the poses sent while
            // the body falls.
            var sent = Sent();
            for (int i = 0; i < 2; i++)
                Rpc.Call(me.gameObject, "RPCDamage", new object[] { 50f, "player_bob_1234", "rpg", "bob", 99 + 4.310431e6f, Off, Off });
            h.Run("seconds 1");
            int Poses() { return sent.Count(s => s.name == "RPCAllNet" && s.on == me.CharRigNode); }
            int fallen = Poses();
            // One to three poses are sent during the first second of the fall.
            Assert.InRange(fallen, 1, 3);
            h.Run("seconds 1");
            Assert.Equal(fallen, Poses()); // a ragdoll at rest sends nothing
            Model(me).NetHead.localRotation = Quaternion.Euler(0, 40, 0);
            h.Run("frames 30");
            // The 40-degree head turn counts as movement, so within 30 frames exactly one more
            // pose goes out.
            Assert.Equal(fallen + 1, Poses());
            // Delivering the last pose to bob's rig, as the RPC would reach his peer, copies the
            // head rotation onto his model.
            Rpc.Call(bob.CharRigNode, "RPCAllNet", sent.Last(s => s.name == "RPCAllNet").args);
            Assert.Equal(Quaternion.Euler(0, 40, 0), Model(bob).NetHead.localRotation);

            MainCamera.position = bob.transform.position + new Vector3(0, 0, -5);
            h.Run("seconds 0.5");
            Assert.False(Model(bob).Armband.active);
            bob.CharRigNode.SendMessage("OnFire", Off + 1); // as bob's walker passes his on-fire state
            h.Run("seconds 1.1");
            // From 5 m away the armband is off at first and on within 1.1 s after OnFire.
            Assert.True(Model(bob).Armband.active);
        }
    }
}
