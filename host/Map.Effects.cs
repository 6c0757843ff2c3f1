// Map part: the effects, cameras and small helpers whose job runs without _Local_Settings
// (caustic light, UV scroller, minimap marker, smooth follow and look-at cameras, FPS box, the
// debug hotkeys, self-disabling object, audio velocity mode, effect sound, ragdoll bone, run in
// background, terrain to OBJ).
using System.IO;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void Effects(GameObject mainCamera)
        {
            // Underwater light: CausticLight swaps its cookie among Frame1..32; CausticLightPrepare turns itself off.
            var caustic = Obj("CausticLight", null, typeof(Light), typeof(CausticLight), typeof(CausticLightPrepare));
            caustic.GetComponent<CausticLight>().LightCaustic = caustic.light;

            // Water surface whose bump map scrolls.
            var water = Obj("WaterSurface", null, typeof(MeshRenderer), typeof(UVScroller));
            water.renderer.sharedMaterial = new Material { name = "water" };

            // A target with its minimap marker (a child), a chase camera and a look-at camera.
            var target = Obj("CameraTarget", null);
            target.transform.position = new Vector3(0, 90, 0);
            Obj("MinimapMarker", target.transform, typeof(MeshRenderer), typeof(MinimapObject));
            var follow = Obj("FollowCamera", null, typeof(SmoothFollow));
            follow.transform.position = new Vector3(40, 120, 40);
            follow.GetComponent<SmoothFollow>().target = target.transform;
            var lookAt = Obj("LookAtCamera", null, typeof(SmoothLookAt));
            lookAt.transform.position = new Vector3(30, 95, 0);
            lookAt.GetComponent<SmoothLookAt>().target = target.transform;

            // FPS box in the top left corner.
            Obj("FPSCounter", null, typeof(GUIText), typeof(CounterFPS));

            // Developer hotkeys 0, 9, 8: the primary light, the three water variants, the terrain.
            var light = Obj("PrimaryLight", null, typeof(Light));
            light.light.type = LightType.Directional;
            var waterNode = Obj("WaterNode", null);
            for (int i = 0; i < 3; i++) Obj("Water" + i, waterNode.transform).active = i == 0;
            var terrain = Obj("Terrain", null, typeof(Terrain));
            terrain.GetComponent<Terrain>().terrainData = new TerrainData();
            var keys = Obj("DebugKeys", null, typeof(global::Debug)).GetComponent<global::Debug>();
            keys.PrimaryLight = light.transform;
            keys.WaterNode = waterNode.transform;

            // The terrain written as an OBJ file (into the temp folder, not the working directory).
            var exporter = (TerrainObjExporter)terrain.AddComponent(typeof(TerrainObjExporter));
            exporter.terrain = terrain.GetComponent<Terrain>();
            exporter.objName = Path.Combine(Path.GetTempPath(), "terrainObject.obj");

            // An object that switches itself off in Start.
            Obj("DisableSelfOnStart", null, typeof(DisableSelfOnStart));

            // An effect sound that replays every 2 s at a random pitch, puffs its emitter for 0.5 s and sits at water level.
            var sound = Obj("EffectSound", null, typeof(AudioSource), typeof(ParticleEmitter), typeof(ParticleAudio));
            sound.audio.clip = new AudioClip { name = "effect", length = 0.5f };
            sound.particleEmitter.emit = false;
            var pa = sound.GetComponent<ParticleAudio>();
            pa.PeriodicalSeconds = 2; pa.EmitSelfOnceFor = 0.5f; pa.SetWaterYPos = true;

            // The main camera's listener and the effect sound use the dynamic velocity mode.
            var alter = (AlterAudioListener)mainCamera.AddComponent(typeof(AlterAudioListener));
            alter.AListenerInstance = mainCamera.GetComponent<AudioListener>(); alter.ChangeListner = true;
            alter.AAudioSource = sound.audio; alter.ChangeSource = true;

            // A ragdoll bone held kinematic until the message KinematicOff.
            var bone = Obj("RagdollBone", null, typeof(Rigidbody), typeof(_KinematicOff));
            bone.transform.position = new Vector3(10, 100, 10);
            bone.rigidbody.isKinematic = true;

            // The test weapon keeps the game running in the background.
            Obj("TestWeapon", null, typeof(_TestWeapon));
        }
    }
}
