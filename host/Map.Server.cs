// Map part: the server object _Server_Universe with ServerSettings, the authoritative round. Its
// code indexes its children: child iLevel - TheOffset (1) is the map's level, whose child 0 is
// section 0 (shown while no round runs) and children 1..7 the sections; each section holds
// 0 checkpoints, 1 content, 2/3 trees, 4/5 objects. The checkpoints of sections 1..7 are capture
// points 1..4 (Checkpoint with its NetworkView). After the level come the eleven announcer
// AudioSources. The object also carries the NetworkView its RPCs go through and the GUIText its
// chat word wrap measures with.
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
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
                    {
                        var cp = Obj("Checkpoint" + d, checkpoints.transform, typeof(NetworkView), typeof(Checkpoint));
                        cp.transform.position = new Vector3(d * 100, 90, s * 100);
                        cp.GetComponent<Checkpoint>().Designation = d;
                    }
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
            // The minimap waves it instantiates at a point: prefabs, kept out of the scene (inactive).
            foreach (var wave in new[] { "WaveBluePrefab", "WaveRedPrefab" })
            {
                var prefab = Obj(wave, null);
                prefab.active = false;
                typeof(ServerSettings).GetField(wave).SetValue(ss, prefab.transform);
            }
        }
    }
}
