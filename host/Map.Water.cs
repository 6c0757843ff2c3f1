// Map part: water, fire and the remaining helpers.
// On the player prefab (Water): the underwater overlay in front of the first-person camera
// (sFPSWalker's UnderWaterNode) takes WaterFirstPerson and the underwater IslandWater it switches;
// the prefab's root is its MasterTransform, which gets the walker's bUnderWater and the drowning
// messages (SoundOWater, SoundUnderWaterOn/Off, SoundDrown, Drown).
// On the map (WaterMap): the water plane (IslandWater and WaterCameraScript, which follows the main
// camera's height) at the water line over the sea bed by the destructibles' island (a player
// standing on that bed, 3 m below the line, is under water); the fire prefab (Particle_Fire with
// its emitters, crackle and sizzle, and the heat-haze wave: ParticleFirePrefab(), which the
// rockets can take too); a one-shot sound (DestroySelfAudioPrefab) as the map opens; the
// caustic texture animation on the island's terrain; a flag with AnimSpeed; the mesh test
// switcher (test_2k9_mesh_shack, keys g h j k l ;) with its five nodes.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// The map's fire prefab (ParticleFirePrefab()).
        public static Transform FirePrefab;

        static void Water(GameObject root)
        {
            var overlay = root.GetComponent<sFPSWalker>().UnderWaterNode.gameObject;
            var water = (WaterFirstPerson)overlay.AddComponent(typeof(WaterFirstPerson));
            water.MasterTransform = root.transform;
            water.IslandWaterScript = (IslandWater)overlay.AddComponent(typeof(IslandWater));
        }

        static void WaterMap(GameObject mainCamera)
        {
            // The water plane over the sea bed by the destructibles' island (Distructo).
            var bed = GameObject.Find("terrain_seabed").collider.bounds;
            var sea = Obj("SeaWater", null, typeof(MeshRenderer), typeof(IslandWater), typeof(WaterCameraScript));
            sea.transform.position = new Vector3(bed.center.x, WaterLine, bed.center.z);
            sea.renderer.material = new Material { name = "sea water" };
            var clip = sea.GetComponent<WaterCameraScript>();
            clip.WaterObject = sea; clip.AdjustUpdateUnderWater = true;

            FirePrefab = ParticleFirePrefab();

            // A sound played once as the map opens; it goes when its clip ends.
            var sound = Obj("OneShotSound", null, typeof(AudioSource), typeof(DestroySelfAudioPrefab));
            sound.transform.position = new Vector3(150, GroundTop + 1, 150);
            sound.audio.clip = new AudioClip { name = "one shot", length = 1.5f };
            sound.audio.Play();

            // The island terrain's caustic texture, animated from 32 frames while the water quality is 3 or more.
            var terrain = GameObject.Find("IslandTerrain");
            if (terrain != null) Placeholders(terrain.AddComponent(typeof(TerrainCausticTextureAnim)));

            // A waving flag whose AnimSpeed holds its clip.
            var flag = Obj("Flag", null, typeof(Animation), typeof(AnimSpeed));
            flag.transform.position = new Vector3(100, GroundTop + 8, 80);
            flag.animation.clip = new AnimationClip { name = "flag wave" };
            flag.GetComponent<AnimSpeed>().animname = flag.animation.clip;

            // The mesh test: keys g h j k l show one of its five nodes, ";" none.
            var shack = Obj("MeshShack", null, typeof(test_2k9_mesh_shack)).GetComponent<test_2k9_mesh_shack>();
            shack.transform.position = new Vector3(50, GroundTop, 50);
            for (int i = 1; i <= 5; i++)
            {
                var node = Obj("MeshNode" + i, shack.transform, typeof(MeshRenderer));
                node.active = false;
                typeof(test_2k9_mesh_shack).GetField("Node" + i).SetValue(shack, node);
            }
        }

        /// The fire an explosion leaves (RPG_Bullet.ParticleFirePrefab), a prefab asset: four flame
        /// emitters, smoke, steam (off until it is under water), the crackle, the sizzle and the
        /// heat-haze wave; it also hurts players next to it.
        static Transform ParticleFirePrefab()
        {
            var fire = Node("particle_fire", null, true, typeof(Particle_Fire));
            var pf = fire.GetComponent<Particle_Fire>();
            pf.HurtPlayer = true;
            ParticleEmitter Emitter(string name) { return Node(name, fire.transform, true, typeof(EllipsoidParticleEmitter)).particleEmitter; }
            pf.Fire1 = Emitter("Fire1"); pf.Fire2 = Emitter("Fire2"); pf.Fire3 = Emitter("Fire3"); pf.Fire4 = Emitter("Fire4");
            pf.WhiteSmoke = Emitter("WhiteSmoke"); pf.FireSteam = Emitter("FireSteam");
            pf.TheAudioSource = Node("FireSound", fire.transform, true, typeof(AudioSource)).audio;
            pf.TheAudioSource.clip = new AudioClip { name = "fire", length = 4 };
            pf.TheAudioSource.loop = true;
            pf.TheSizzleAudioSource = Node("SizzleSound", fire.transform, true, typeof(AudioSource)).audio;
            pf.TheSizzleAudioSource.clip = new AudioClip { name = "sizzle", length = 3 };
            pf.TheSizzleAudioSource.playOnAwake = false;
            pf.RefractWaveTransform = Node("RefractWave", fire.transform, true, typeof(MeshRenderer)).transform;
            pf.RefractWaveTransform.renderer.material = new Material { name = "heat haze" };
            return fire.transform;
        }
    }
}
