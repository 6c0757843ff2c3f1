// The stand-in's controls for the start program and tests: what a player does (keys, axes,
// clicks, typing) and what the engine runs (frames).
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class Play
    {
        static string Key(string key) { return key.Trim().ToLowerInvariant(); }
        /// Presses a key for one frame: down and held now, up in the next frame.
        public static void Press(string key) { var k = Key(key); Input.down.Add(k); Input.held.Add(k); Input.releaseNext.Add(k); }
        public static void Hold(string key) { var k = Key(key); if (Input.held.Add(k)) Input.down.Add(k); }
        public static void Release(string key) { var k = Key(key); if (Input.held.Remove(k)) Input.up.Add(k); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        /// Clicks the next button or toggle drawn with this text (or the button at place "#N").
        public static void Click(string text) { GUI.clicks.Add((text.Trim(), 0)); }
        /// Types text into the text field with this index (in the order drawn) in the next frame.
        public static void Type(int field, string text) { GUI.typed[field] = text; }
        public static List<string> Gui() { return GUI.LastFrame; }
        public static void Frames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(); }
    }
}
