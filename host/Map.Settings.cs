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
            // What a refracting fire now and then instantiates over the network
            // (InsantiatedFirePrefab): a blank prefab with its NetworkView, at a point of the map.
            ls.gunFire1FVisual = Node("gunFire1FVisual", null, true, typeof(NetworkView));
            ls.SC = Obj("SC", null).transform;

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

            // The lobby camera and the map's element root. (The server object _Server_Universe, which
            // LocalSettings sends its chat and join/leave messages to, is the server part's.)
            Obj("LobbyCam", null, typeof(Camera));
            Obj("MapElements", null);

            go.active = true;

            Intro();
            GraphicsRoles();
            // The lobby window (Server Controls), shown while LocalSettings.ShowGUI is on. Its game
            // name is the game's, as the master server keeps one host list: a second name would
            // empty the server browser's list each time the lobby refreshes.
            var lobby = Obj("ConnectGuiMasterServer", null, typeof(_ConnectGuiMasterServer));
            lobby.GetComponent<_ConnectGuiMasterServer>().gameName = (string)Script.Value(ls, "gameName");
        }

        /// The intro: a camera sweep, ambient sounds, the music and three characters, started on login.
        static void Intro()
        {
            var root = Obj("Intro", null);
            var loading = Obj("LoadingCamera", root.transform, typeof(Camera));
            var cam1 = Obj("IntroCamera1", root.transform, typeof(Camera), typeof(Animation));
            var cam2 = Obj("IntroCamera2", cam1.transform, typeof(Camera), typeof(BlurEffect));
            var intro = (global::Intro)root.AddComponent(typeof(global::Intro));
            intro.ControlCamera = intro.ControlAmbientSounds = intro.TurnOffBlur = true;
            intro.LoadingCamera = loading;
            intro.Camera1Node = cam1;
            intro.Camera2Node = cam2;
            intro.CameraAnim = cam1.animation;
            cam1.animation.clip = new AnimationClip { name = "intro sweep" };
            for (int i = 1; i <= 3; i++)
            {
                var ambient = Obj("Ambient" + i, root.transform, typeof(AudioSource));
                ambient.active = false;
                typeof(global::Intro).GetField("AmbientNode" + i).SetValue(intro, ambient);
                var ch = Obj("Character" + i, root.transform, typeof(Animation));
                var body = Obj("Body", ch.transform, typeof(SkinnedMeshRenderer));
                var cloth = Obj("Cloth", ch.transform, typeof(SkinnedMeshRenderer));
                body.renderer.castShadows = cloth.renderer.castShadows = false;
                typeof(global::Intro).GetField("Char" + i).SetValue(intro, ch);
                typeof(global::Intro).GetField("Char" + i + "Body").SetValue(intro, body);
                typeof(global::Intro).GetField("Char" + i + "Cloth").SetValue(intro, cloth);
            }
            var armband = Obj("Armband", intro.Char1.transform);
            armband.active = false;
            intro.CharArmband = armband;
            // The two music tracks LocalSettings also finds by name.
            intro.MusicTrack1 = GameObject.Find("track_guitar").audio;
            intro.MusicTrack2 = GameObject.Find("track_soft").audio;
        }

        /// The objects UpdateSettings applies one group of graphics settings to, one role each.
        static void GraphicsRoles()
        {
            UpdateSettings Role(GameObject o, string role)
            {
                var u = (UpdateSettings)o.AddComponent(typeof(UpdateSettings));
                u.SettingsUpdate = role;
                return u;
            }
            var island = Obj("IslandTerrain", null, typeof(Terrain));
            island.GetComponent<Terrain>().terrainData = new TerrainData();
            Role(island, "grass");
            // Water: child 0 simple, child 1 medium, child 2 high; the reflective script on the first
            // grandchild of children 1 and 2. The lighting role refreshes the water of its own
            // object (fnUpdateWater from ApplySettings), so the sun sits on the water node.
            var water = Obj("IslandWaterNode", null, typeof(Light));
            Obj("SimpleWater", water.transform);
            var medium = Obj("MediumWater", water.transform);
            Obj("MediumReflection", medium.transform, typeof(IslandWater));
            var high = Obj("HighWater", water.transform);
            Obj("HighReflection", high.transform, typeof(IslandWater));
            var glass = Obj("Water_Glass_2kX", null);
            Role(water, "water").Water_Glass_2kX = glass;
            water.light.type = LightType.Directional;
            Role(water, "lighting");
            Role(Obj("FillLight", null, typeof(Light)), "vertexlight");
            Role(Obj("BloomCamera", null, typeof(Camera), typeof(GlowThresholdEffect)), "bloom1");
            Role(Obj("EffectsCamera", null, typeof(Camera), typeof(GlowEffectIsland), typeof(ContrastStretchEffect), typeof(GlowThresholdEffect), typeof(FlareLayer)), "bloom2");
            var sky = Obj("Sky", null, typeof(MeshRenderer));
            sky.renderer.material = new Material { name = "sky" };
            Obj("Clouds", sky.transform);
            Role(sky, "sky");
        }
    }
}
