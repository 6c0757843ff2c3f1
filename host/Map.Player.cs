// Map part: the player prefab that the SpawnPoint's _SpawnPrefab network-instantiates when a level
// is loaded as a networked game, kept out of the scene as a prefab asset is (StandIn.Prefab); the
// ground the player stands on; an ammo box at each checkpoint; "Player 1 Info", which the walker's
// good-server vote finds by name; a pond to go under water in, with a shore to walk out of it.
// The prefab is shaped as the walker, PlayerNode, the weapons and the cameras index it:
//   player (MainNode): sFPSWalker, NetworkView, Rigidbody + CapsuleCollider (the walker picks the
//     rigidbody), AudioListener, AudioSource, MouseLook (yaw); NetworkDisableIdent and
//     PlayerAnimation go here
//     0 FirstCameraNode: MouseLook (pitch), AudioListener (the spectator's); MouseOrbit goes here
//       0 CameraNode1: the first-person camera, tagged MainCamera, with the screen overlays in
//         front of it (hurt screen, hit rings, underwater plane, on-fire blurs, rewind, explosion
//         render)
//       1 CameraNode2: the second camera, with MotionBlur; CameraNode3 under it
//       2 Weapons (WeaponGameObject): _PlayerWeapons goes here, the weapons as its children
//       3 BulletOrigin
//     1 PlayerNode: the third-person model root; its child CharRigNode (Animation) takes PlayerNode
//       and CharacterVoice; HipNode is a bone under it
//     2 CameraRenderNode: the minimap camera (orthographic)
//     3 the minimap dots (MinimapObject following the player) and the destructible highlights
using System;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        public const float GroundTop = 89f;

        static void Player(GameObject mainCamera)
        {
            // The ground: the checkpoints stand on it (y 90), just above the water line (88.98789),
            // round a pond 40 to 80 m behind the first section's points and the destructibles'
            // island behind the last section's (Distructo), both at x 150..350; the pond's bed, as
            // the island's sea bed, lies 3 m under the line.
            void Ground(string name, float x0, float z0, float x1, float z1, float top)
            {
                var ground = Obj(name, null, typeof(BoxCollider));
                ground.transform.position = new Vector3((x0 + x1) / 2, top - 5, (z0 + z1) / 2);
                ((BoxCollider)ground.collider).size = new Vector3(x1 - x0, 10, z1 - z0);
            }
            float from = -600;
            foreach (var (z0, z1) in new[] { (20f, 60f), (610f, 690f) })
            {
                Ground("Ground", -750, from, 1250, z0, GroundTop);
                Ground("Ground", -750, z0, 150, z1, GroundTop);
                Ground("Ground", 350, z0, 1250, z1, GroundTop);
                from = z1;
            }
            Ground("Ground", -750, from, 1250, 1400, GroundTop);
            Ground("PondBed", 150, 20, 350, 60, 86);
            // Its shore toward the points: steps of 0.15 m over 10 m, walked down and up as a slope.
            for (int i = 1; i < 20; i++)
                Ground("PondShore", 150, 60 - (20 - i) * 0.5f, 350, 60, 86 + i * 0.15f);
            Obj("Player 1 Info", null);

            // An ammo box (a trigger with Ammo, on the layer rays pass through) at each checkpoint,
            // between its spawn line (4 m behind it) and the point, shown with its section.
            var server = GameObject.Find("_Server_Universe");
            if (server != null)
                foreach (var cp in server.GetComponentsInChildren(typeof(Checkpoint)))
                {
                    var box = new GameObject("AmmoBox");
                    box.active = cp.gameObject.active;
                    box.layer = 2;
                    box.transform.parent = cp.transform;
                    box.transform.localPosition = new Vector3(0, 0, -1);
                    var trigger = (BoxCollider)box.AddComponent(typeof(BoxCollider));
                    trigger.isTrigger = true; trigger.size = new Vector3(8, 2, 2);
                    box.AddComponent(typeof(Ammo));
                }

            var spawn = GameObject.Find("SpawnPoint") ?? Obj("SpawnPoint", null);
            spawn.transform.position = new Vector3(250, 120, 400);
            var sp = (_SpawnPrefab)spawn.AddComponent(typeof(_SpawnPrefab));
            sp.playerPrefab = PlayerPrefab().transform;
        }

        /// A node of the prefab: kept as an asset, active in its clones when 'active'.
        static GameObject Node(string name, Transform parent, bool active, params Type[] components)
        {
            var go = StandIn.Prefab.Keep(new GameObject(name), active);
            if (parent != null) go.transform.parent = parent;
            foreach (var t in components) Placeholders(go.AddComponent(t));
            return go;
        }

        static MeshRenderer Overlay(string name, Transform parent, bool enabled = false)
        {
            var r = (MeshRenderer)Node(name, parent, true, typeof(MeshRenderer)).renderer;
            r.enabled = enabled;
            return r;
        }

        public static GameObject PlayerPrefab()
        {
            var root = Node("player", null, true, typeof(NetworkView), typeof(Rigidbody), typeof(CapsuleCollider),
                typeof(AudioListener), typeof(AudioSource), typeof(MouseLook));
            var capsule = (CapsuleCollider)root.collider;
            capsule.radius = 0.4f; capsule.height = 2f;
            root.GetComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;

            var firstCamera = Node("FirstCameraNode", root.transform, true, typeof(MouseLook), typeof(AudioListener));
            firstCamera.transform.localPosition = new Vector3(0, 0.5f, 0);
            firstCamera.GetComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
            var camera1 = Node("CameraNode1", firstCamera.transform, true, typeof(Camera), typeof(FlareLayer));
            camera1.tag = "MainCamera";
            var camera2 = Node("CameraNode2", firstCamera.transform, true, typeof(Camera), typeof(MotionBlur));
            var camera3 = Node("CameraNode3", camera2.transform, true, typeof(Camera));
            camera3.camera.enabled = false;
            var weapons = Node("Weapons", firstCamera.transform, true);
            Node("BulletOrigin", firstCamera.transform, true);

            var playerNode = Node("PlayerNode", root.transform, true);
            playerNode.transform.localPosition = new Vector3(0, -0.86f, -0.1f);
            var rig = Node("CharRigNode", playerNode.transform, true, typeof(Animation), typeof(NetworkView));
            var hip = Node("HipNode", rig.transform, true);

            var minimap = Node("CameraRenderNode", root.transform, true, typeof(Camera));
            minimap.transform.localPosition = new Vector3(0, 150, 0);
            minimap.transform.localEulerAngles = new Vector3(90, 0, 0);
            minimap.camera.orthographic = true; minimap.camera.orthographicSize = 150;

            var w = (sFPSWalker)Placeholders(root.AddComponent(typeof(sFPSWalker)));
            w.FirstCameraNode = firstCamera;
            w.CameraNode1 = camera1; w.CameraNode2 = camera2; w.CameraNode3 = camera3;
            w.WeaponGameObject = weapons;
            w.PlayerNode = playerNode; w.CharRigNode = rig; w.HipNode = hip.gameObject;
            w.CameraRenderNode = minimap;

            // The screen overlays in front of the first-person camera.
            var c1 = camera1.transform;
            w.HurtScreenRootNode = Node("HurtScreen", c1, true, typeof(Animation));
            w.HurtAnimation = w.HurtScreenRootNode.animation;
            w.HurtAnimation.enabled = false;
            w.Hurt1 = Overlay("Hurt1", w.HurtScreenRootNode.transform, true).gameObject;
            w.Hurt2 = Overlay("Hurt2", w.HurtScreenRootNode.transform, true).gameObject;
            w.Hurt3 = Overlay("Hurt3", w.HurtScreenRootNode.transform, true).gameObject;
            foreach (var hurt in new[] { w.Hurt1, w.Hurt2, w.Hurt3 }) StandIn.Prefab.Keep(hurt, false);
            w.HitRingNode = Node("HitRingNode", c1, true);
            for (int i = 0; i < 6; i++) Overlay("HitRing" + i, w.HitRingNode.transform, true);
            w.UnderWaterNode = Overlay("UnderWater", c1).transform;
            w.PrismBlurSimple = Node("PrismBlurSimple", c1, true);
            w.PrismBlur128 = Node("PrismBlur128", c1, true);
            w.PrismBlur256 = Node("PrismBlur256", c1, true);
            w.PrismBlur_Object = Node("PrismBlur_Object", c1, true);
            w.PrismBlur_TintRenderer_2k9 = Overlay("PrismBlur_Tint", w.PrismBlur_Object.transform);
            w.PrismBlur_RefractRenderer_2k9 = Overlay("PrismBlur_Refract", w.PrismBlur_Object.transform);
            w.RewindObject = Node("RewindObject", c1, true);
            w.RewindTintRenderer = Overlay("RewindTint", w.RewindObject.transform, true);
            w.RewindRenderer = Overlay("Rewind", w.RewindObject.transform);
            w.ExplosionRenderCameraObject = Node("ExplosionRenderCamera", c1, true, typeof(Camera));
            w.ExplosionRenderCamera = w.ExplosionRenderCameraObject.camera;
            w.ExplosionRenderCamera.enabled = false;
            w.ExplosionRenderRender = Overlay("ExplosionRender", c1);
            w.ExplosionRenderRender2 = Overlay("ExplosionRender2", c1);

            // The minimap dots follow the player high above the map, in the minimap camera's view.
            var dots = new GameObject[4];
            var names = new[] { "DotBlue", "DotRed", "DotBluePlayer", "DotRedPlayer" };
            for (int i = 0; i < 4; i++)
            {
                dots[i] = Node(names[i], root.transform, false, typeof(MeshRenderer), typeof(MinimapObject));
                dots[i].GetComponent<MinimapObject>().ParentTransform = root.transform;
            }
            w.DotBlue = dots[0]; w.DotRed = dots[1]; w.DotBluePlayer = dots[2]; w.DotRedPlayer = dots[3];
            w.DistructoHighlight = Node("DistructoHighlight", root.transform, true, typeof(Light)).light;
            w.DistructoTreeHighlight = Node("DistructoTreeHighlight", root.transform, true, typeof(Light)).light;
            Water(root);
            Model(root);
            Weapons(root);
            return root;
        }
    }
}
