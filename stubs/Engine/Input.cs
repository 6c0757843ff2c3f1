// Stand-in for the Unity engine's input: keys by Unity key name and KeyCode, axes, mouse and
// the GUI event, all driven by the play script (StandIn.Play).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>(),
            releaseNext = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static string inputString = "";

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); axes.Clear(); inputString = ""; }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); inputString = "";
            foreach (var k in releaseNext) { held.Remove(k); up.Add(k); }
            releaseNext.Clear();
        }

        public static string Name(KeyCode key)
        {
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)(key - KeyCode.Alpha0)).ToString();
            if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9) return "[" + (int)(key - KeyCode.Keypad0) + "]";
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return "mouse " + (int)(key - KeyCode.Mouse0);
            switch (key)
            {
                case KeyCode.KeypadEnter: return "enter";
                case KeyCode.BackQuote: return "`";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.PageUp: return "page up";
                case KeyCode.PageDown: return "page down";
            }
            var s = key.ToString();
            var sb = new System.Text.StringBuilder();
            foreach (var ch in s)
            {
                if (char.IsUpper(ch) && sb.Length > 0) sb.Append(' ');
                sb.Append(char.ToLowerInvariant(ch));
            }
            return sb.ToString();
        }
        static string Norm(string name)
        {
            // Unity throws for any unknown key name; this stub throws only for null, and an
            // unknown name reads as not pressed.
            if (name == null) throw new ArgumentException("Input Key named: null is unknown");
            return name.Trim().ToLowerInvariant();
        }

        public static bool GetKey(string name) { return held.Contains(Norm(name)); }
        public static bool GetKeyDown(string name) { return down.Contains(Norm(name)); }
        public static bool GetKeyUp(string name) { return up.Contains(Norm(name)); }
        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
        public static bool GetMouseButton(int button) { return GetKey("mouse " + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse " + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp("mouse " + button); }
        public static bool GetButton(string name) { return GetKey(ButtonKey(name)); }
        public static bool GetButtonDown(string name) { return GetKeyDown(ButtonKey(name)); }
        public static bool GetButtonUp(string name) { return GetKeyUp(ButtonKey(name)); }
        /// <summary>
        /// Unity reads buttons from the Input Manager and throws for one not set up; here three
        /// names map to one key each and any other is taken as a key name.
        /// </summary>
        static string ButtonKey(string name)
        {
            switch (name)
            {
                case "Fire1": return "mouse 0";
                case "Fire2": return "mouse 1";
                case "Jump": return "space";
                default: return name;
            }
        }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        /// <summary>
        /// Unity's GetAxis is smoothed and throws for an axis not set up; here it jumps straight to
        /// -1, 0 or 1 from the keys held, an unknown name gives 0, and GetAxisRaw returns the same.
        /// </summary>
        public static float GetAxis(string name)
        {
            if (axes.TryGetValue(name, out var v)) return v;
            switch (name)
            {
                case "Horizontal": return (GetKey("d") || GetKey("right") ? 1 : 0) - (GetKey("a") || GetKey("left") ? 1 : 0);
                case "Vertical": return (GetKey("w") || GetKey("up") ? 1 : 0) - (GetKey("s") || GetKey("down") ? 1 : 0);
            }
            return 0;
        }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        public static void ResetInputAxes() { held.Clear(); down.Clear(); axes.Clear(); }
    }

    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, DragUpdated, DragPerform, Ignore, Used }

    public class Event
    {
        public static Event current = new Event();
        public int button;
        public EventType type = EventType.Repaint;
        public KeyCode keyCode;
        public char character;
        public Vector2 mousePosition;
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp; } }
        public void Use() { type = EventType.Used; }
    }
}
