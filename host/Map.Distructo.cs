// Map part: the destructibles. The hub _Distructo_Hub (DistructoHub with its NetworkView) relays
// their state. Under the level root Level_9degrees (Level_9degrees_prepare), inside the server's
// NewDistructoObjects, stand three prepared roots, each with _Distructo_Prepare, whose first frame
// turns the parts into destructibles by their names (each root: scale / root_all or root_palm_1):
// a shack on stilts over the water (the high and low skins, the floor proxy holding the bn_* parts:
// four poles carrying the floor, a wall, a shield, a lamp, a balcony floor on pole 04 with its
// roof), a palm (skins, the trunk proxy, the crown root_top_palm_1 with two leaves bn_pl_a whose
// bones bn_pl_b/bn_pl_c sway) and a lighthouse (base and turning beam). They stand on an island
// behind the last section's points, whose colliders on layer 12 the preparer places them on: a
// beach at y 89 and, under the shack, a sea bed at y 86, below the water line, with a water
// trigger up to it.
// The effect prefabs the parts instantiate are blank placeholders.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static readonly string[] DistructoEffects =
        {
            "OldParticleWood", "OldParticleMetal", "Balcony_Smash", "Board_Hit", "Board_Fall", "Board_Smash",
            "Main_Building_Smash", "Metal_Smash", "Pole_Hit", "Pole_Smash", "Stick_Fall", "Leaf_Fall", "Leaf_Hit",
            "Leaf_Smash", "Leaf_Anim", "Light_Smash", "Tree_Fall", "Tree_Smash", "Tree_Smash_Smaller", "Water_Fall",
            "Water_Large_Fall",
        };

        /// The water surface the game's code assumes (Boyancy, DistructoObject).
        public const float WaterLine = 88.98789f;

        static void Distructo(GameObject mainCamera)
        {
            Obj("_Distructo_Hub", null, typeof(NetworkView), typeof(DistructoHub));

            // An island in a gap of the main ground behind the last section's points (x 150..350,
            // z 610..690): the beach, the sea bed toward the points, the water over it.
            foreach (var (name, z, top) in new[] { ("terrain_beach", 630f, 89f), ("terrain_seabed", 670f, 86f) })
            {
                var ground = Obj(name, null, typeof(BoxCollider));
                ground.layer = 12;
                ground.transform.position = new Vector3(250, top - 0.5f, z);
                ((BoxCollider)ground.collider).size = new Vector3(200, 1, 40);
            }
            var water = Obj("water_trigger", null, typeof(BoxCollider));
            water.transform.position = new Vector3(250, WaterLine - 5, 670);
            ((BoxCollider)water.collider).size = new Vector3(200, 10, 40);
            water.collider.isTrigger = true;

            // The effect prefabs, kept out of the scene.
            var effects = new System.Collections.Generic.Dictionary<string, Transform>();
            foreach (var e in DistructoEffects) effects[e] = StandIn.Prefab.Keep(new GameObject(e)).transform;

            var level = Obj("Level_9degrees", GameObject.Find("NewDistructoObjects")?.transform, typeof(Level_9degrees_prepare));
            var down = Quaternion.Euler(-90, 0, 0); // local -z pointing down, as the preparer casts

            var shack = Prepared("shack_01", level.transform, new Vector3(230, 92, 670), effects);
            var all = Child("root_all", Child("scale", shack), typeof(MeshRenderer));
            Skins(all, "southern_wood_combined", "southern_straw_main");
            var floor = Child("proxy_floor", all, typeof(MeshRenderer), typeof(MeshFilter));
            foreach (var (pole, x, z) in new[] { ("bn_pole_01", -2f, -2f), ("bn_pole_02", 2f, -2f), ("bn_pole_03", -2f, 2f), ("bn_pole_06", 2f, 2f) })
                Part(pole, floor, new Vector3(x, 0, z), down);
            Part("bn_wallbig_mid_01", floor, new Vector3(0, 1.5f, -2), Quaternion.identity);
            Part("bn_shield_01", floor, new Vector3(0, 1.5f, 2), Quaternion.identity);
            Part("bn_light_01", floor, new Vector3(0, 3, 0), Quaternion.identity);
            Part("bn_balcony_floor_01", floor, new Vector3(4, 0, 0), Quaternion.identity);
            Part("bn_pole_04", floor, new Vector3(5, 0, 0), down);
            Part("bn_balcony_roof_01", floor, new Vector3(4, 2.5f, 0), Quaternion.identity);

            var palm = Prepared("tree_palm_01", level.transform, new Vector3(270, 95, 630), effects);
            var root = Child("root_palm_1", Child("scale", palm));
            root.localRotation = down;
            Skins(root, "tree_batch-palm_trunk_4", "tree_batch-combined_palms");
            var trunk = Child("proxy_palm_1", root, typeof(MeshRenderer), typeof(MeshFilter));
            var crown = Child("root_top_palm_1", trunk);
            crown.localPosition = new Vector3(0, 0, 6);
            for (int i = 1; i <= 2; i++)
            {
                var leaf = Part("bn_pl_a_0" + i, crown, Vector3.zero, Quaternion.Euler(0, 0, 180 * i));
                var b = Part("bn_pl_b_0" + i, leaf, new Vector3(-0.3f, 0, 0), Quaternion.identity);
                Part("bn_pl_c_0" + i, b, new Vector3(-0.3f, 0, 0), Quaternion.identity);
            }

            var lighthouse = Prepared("lighthouse_01", level.transform, new Vector3(220, 89, 620), effects);
            var lAll = Child("root_all", Child("scale", lighthouse), typeof(MeshRenderer));
            Part("bn_lhouse_base_01", lAll, Vector3.zero, Quaternion.identity);
            Part("bn_lhouse_beam_01", lAll, new Vector3(0, 15, 0), Quaternion.identity);
        }

        /// A root that _Distructo_Prepare prepares; its inspector fields hold the effect prefabs.
        static Transform Prepared(string name, Transform parent, Vector3 position, System.Collections.Generic.Dictionary<string, Transform> effects)
        {
            var go = Obj(name, parent, typeof(_Distructo_Prepare));
            go.transform.position = position;
            var prepare = go.GetComponent<_Distructo_Prepare>();
            foreach (var e in effects) typeof(_Distructo_Prepare).GetField(e.Key).SetValue(prepare, e.Value);
            return go.transform;
        }

        /// The high- and low-detail skins, with the materials the preparer swaps by name.
        static void Skins(Transform parent, params string[] materials)
        {
            foreach (var skin in new[] { "distructo_high", "distructo_low" })
            {
                var r = Child(skin, parent, typeof(SkinnedMeshRenderer)).renderer;
                r.sharedMaterials = System.Array.ConvertAll(materials, m => new Material { name = m });
            }
        }

        /// A part with its mesh, placed in its parent's space.
        static Transform Part(string name, Transform parent, Vector3 localPosition, Quaternion localRotation)
        {
            var t = Child(name, parent, typeof(MeshRenderer), typeof(MeshFilter));
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            return t;
        }

        /// A child at its parent's origin, as a model's nodes come in a scene.
        static Transform Child(string name, Transform parent, params System.Type[] components)
        {
            var t = Obj(name, parent, components).transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            return t;
        }
    }
}
