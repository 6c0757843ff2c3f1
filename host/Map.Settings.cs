// Map part: the settings object (LocalSettings) and the scene objects its code finds by name. The
// map holds it as _Local_Settings_Temp: its Awake (fnCheckIfTemp) renames the first one to
// _Local_Settings and keeps it across level loads; a copy from a later load of the map switches
// itself off.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void Settings(GameObject mainCamera)
        {
            // Built inactive, so that Awake runs once its inspector fields are set, as in a scene.
            var go = new GameObject("_Local_Settings_Temp");
            go.active = false;
            var ls = (LocalSettings)Placeholders(go.AddComponent(typeof(LocalSettings)));
            ls.MinimapRenderTexture = new RenderTexture { name = "MinimapRenderTexture" };
            // The camera a dedicated server switches on; off in the scene.
            var dedicated = Obj("DedicatedCamera", null, typeof(Camera));
            dedicated.active = false;
            ls.DedicatedCamera = dedicated;

            // Found by name (findAudioListeners): the intro listeners and the two music tracks.
            Obj("a_TempCamera", null, typeof(Camera), typeof(AudioListener));
            Obj("SpawnPoint", null, typeof(AudioListener));
            foreach (var track in new[] { "track_guitar", "track_soft" })
            {
                var music = Obj(track, null, typeof(AudioSource));
                music.audio.clip = new AudioClip { name = track, length = 120 };
                music.audio.loop = true;
            }
            // The loading loop (Start finds it by name when LoadingAudio is empty); it plays on load.
            var waves = Obj("loop - waves", null, typeof(AudioSource));
            waves.audio.clip = new AudioClip { name = "loop - waves", length = 20 };
            waves.audio.loop = true;
            waves.audio.Play();

            // The lobby camera and the map's element root.
            Obj("LobbyCam", null, typeof(Camera));
            Obj("MapElements", null);
            // The server object LocalSettings sends its chat and join/leave messages to (ServerSettings
            // is not built yet: the object stands here without it, and the messages find no receiver).
            if (GameObject.Find("_Server_Universe") == null) Obj("_Server_Universe", null);

            go.active = true;
        }
    }
}
