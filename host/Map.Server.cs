// Map part: the server object _Server_Universe with ServerSettings, the authoritative round. Its
// code indexes its children: child iLevel - TheOffset (1) is the map's level, whose child 0 is
// section 0 (shown while no round runs) and children 1..7 the sections; each section holds
// 0 checkpoints, 1 content, 2/3 trees, 4/5 objects. The checkpoints of sections 1..7 are capture
// points 1..4 (see CapturePoint below). After the level come the eleven announcer
// AudioSources. The object also carries the NetworkView its RPCs go through and the GUIText its
// chat word wrap measures with.
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // Four capture points a section: the round's rules (locks, spawns, the section's end) and
        // the walker's hits know points 1..4 only; slots 5 and 6 of ServerSettings, Checkpoint and
        // Screen stay unused, as a section of six would never end by capture.
        public const int ServerSections = 7, ServerCheckpoints = 4;

        static void Server(GameObject mainCamera)
        {
            var go = Obj("_Server_Universe", null, typeof(NetworkView), typeof(GUIText));
            Obj("Level0", go.transform);
            var level = Obj("Level1", go.transform);
            for (int s = 0; s <= ServerSections; s++)
            {
                var section = Obj("Section" + s, level.transform);
                var checkpoints = Obj("Checkpoints", section.transform);
                if (s > 0)
                    for (int d = 1; d <= ServerCheckpoints; d++)
                        CapturePoint(checkpoints.transform, d, new Vector3(d * 100, 90, s * 100));
                foreach (var part in new[] { "Content", "Trees1", "Trees2", "Objects1", "Objects2" })
                    Obj(part, section.transform);
            }

            var ss = (ServerSettings)go.AddComponent(typeof(ServerSettings));
            Placeholders(ss);
            // Announcer clips last 2 s, the last-call music the 110 s the round end waits for it.
            foreach (var f in typeof(ServerSettings).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(AudioClip)) ((AudioClip)f.GetValue(ss)).length = f.Name.StartsWith("SCLastCall_Music") ? 110 : 2;
            for (int i = 1; i <= 11; i++)
            {
                var source = Obj("AudioSource" + i, go.transform, typeof(AudioSource));
                source.audio.playOnAwake = false;
                typeof(ServerSettings).GetField("AudioSource" + i).SetValue(ss, source.audio);
            }
            // Start turns the old destructibles off and the new ones on.
            ss.OldDistructoObjects = Obj("OldDistructoObjects", null).transform;
            ss.NewDistructoObjects = Obj("NewDistructoObjects", null).transform;
            // The minimap waves it instantiates at a point: prefabs, kept out of the scene, whose
            // MinimapObject fades and widens the wave and removes it after 3 s.
            foreach (var wave in new[] { "WaveBluePrefab", "WaveRedPrefab" })
            {
                var prefab = Node(wave, null, true, typeof(MeshRenderer), typeof(MinimapObject));
                var mo = prefab.GetComponent<MinimapObject>();
                mo.FadeOutPerSecond = 0.5f; mo.FadeWait = 1; mo.ScaleOutPerSecond = 20; mo.MaxLife = 3;
                typeof(ServerSettings).GetField(wave).SetValue(ss, prefab.transform);
            }
        }

        /// The screen's parts that Screen switches (its inspector fields, by name) and its minimap
        /// markers, one a capture state.
        static readonly string[] ScreenParts =
        {
            "LabelCheck1", "LabelCheck2", "LabelCheck3", "LabelCheck4", "LabelCheck5", "LabelCheck6",
            "LabelRenegades", "LabelBlackBerets", "LineBlue", "LineRed", "LockedBlue", "LockedRed", "LockedGray",
            "Percent0", "Percent25", "Percent50", "Percent75", "Percent100", "PercentBarBlue", "PercentBarRed",
            "BlueSpinner1", "BlueSpinner2", "RedSpinner1", "RedSpinner2", "TVGray", "TVBlue", "TVRed",
        };
        static readonly string[] ScreenMarkers = { "mGray", "mBlue", "mRed", "mBHalf", "mRHalf", "mLockedGray", "mLockedBlue", "mLockedRed" };

        /// A capture point as Checkpoint and ServerSettings index it: the point (Checkpoint, its
        /// NetworkView, the Animation whose clip "Take 001" loops while it is contested) with
        /// 0 pole_1 and 1 pole_2, the ends of the line GenerateSpawn places 2 bone_spawn on (the
        /// spawn the walker is put at; ServerSettings' iCheckNTransform3), and 3 its screen
        /// (Screen with the parts it switches and the minimap markers it shows, at height 250).
        /// Built inactive, so that OnEnable sees the designation, as in a scene.
        static GameObject CapturePoint(Transform parent, int designation, Vector3 position)
        {
            var go = new GameObject("Checkpoint" + designation);
            go.active = false;
            go.transform.parent = parent;
            go.transform.position = position;
            go.AddComponent(typeof(NetworkView));
            go.AddComponent(typeof(Animation));
            go.animation.clip = new AnimationClip { name = "Take 001" };
            var cp = (Checkpoint)Placeholders(go.AddComponent(typeof(Checkpoint)));
            cp.Designation = designation;
            foreach (var (name, x) in new[] { ("pole_1", -1f), ("pole_2", 1f), ("bone_spawn", 0f) })
                Obj(name, go.transform, name == "bone_spawn" ? typeof(SkinnedMeshRenderer) : typeof(MeshRenderer)).transform.localPosition = new Vector3(x, 0, 0);

            var laptop = Obj("Laptop", go.transform, typeof(Animation));
            laptop.transform.localPosition = new Vector3(2, 1, 0);
            laptop.animation.clip = new AnimationClip { name = "Take 001" };
            var screen = (global::Screen)laptop.AddComponent(typeof(global::Screen));
            foreach (var part in ScreenParts)
            {
                var t = Obj(part, laptop.transform).transform;
                t.localPosition = Vector3.zero;
                typeof(global::Screen).GetField(part).SetValue(screen, t);
            }
            screen.MinimapObjectsOn = true;
            foreach (var marker in ScreenMarkers)
                typeof(global::Screen).GetField(marker).SetValue(screen, Obj(marker, laptop.transform, typeof(MeshRenderer), typeof(MinimapObject)));
            go.active = true;
            return go;
        }
    }
}
