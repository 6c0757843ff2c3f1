// The levels, built as the engine would load them from the game's scenes: level 0 holds the
// loading screen; the last level is the map, with every object the game's code finds by name,
// shaped as it indexes them. Art is a blank placeholder.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    public static partial class Scenes
    {
        public const int LevelCount = 2;

        public static void Build(int level)
        {
            if (level == 0) Loading();
            else Map();
        }

        /// Level 0: the loading screen.
        static void Loading()
        {
            Camera("Main Camera", null);
            Obj("Loader", null, typeof(Loader));
        }

        /// The last level: the map.
        static void Map()
        {
            var cam = Camera("Main Camera", null);
            Effects(cam);
            Server(cam);
            Web(cam);
            Settings(cam);
            Distructo(cam);
            Detail(cam);
            Player(cam);
            WaterMap(cam);
        }

        public static GameObject Camera(string name, Transform parent)
        {
            var go = Obj(name, parent, typeof(Camera), typeof(AudioListener));
            go.tag = "MainCamera";
            return go;
        }

        /// A scene object with its components; their art fields get blank placeholders.
        public static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            foreach (var t in components) Placeholders(go.AddComponent(t));
            return go;
        }

        /// Gives each empty art field (textures, skins, sounds, materials, ...) a blank placeholder.
        public static Component Placeholders(Component c)
        {
            if (c == null) return c;
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) is Object o && o) continue;
                var t = f.FieldType;
                Object art = null;
                if (t == typeof(Texture2D) || t == typeof(Texture)) art = new Texture2D(4, 4);
                else if (t == typeof(GUISkin)) art = new GUISkin();
                else if (t == typeof(AudioClip)) art = new AudioClip();
                else if (t == typeof(Material)) art = new Material();
                else if (t == typeof(Flare)) art = new Flare();
                else if (t == typeof(Mesh)) art = new Mesh();
                if (art == null) continue;
                art.name = f.Name;
                f.SetValue(c, art);
            }
            return c;
        }
    }
}
