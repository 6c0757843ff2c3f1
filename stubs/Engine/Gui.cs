// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIContent, GUIUtility):
// each frame's labels, buttons, boxes, window titles and text fields are recorded as text lines;
// a button or toggle returns true when the play script clicks one whose text matches (a button
// also by its place, "#N"), and a text field returns what the play script typed into it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text = "", tooltip = "";
        public Texture image;
        public static GUIContent none = new GUIContent("");
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
        /// <summary>
        /// A new style that carries only the name is made, whereas Unity looks the name up among
        /// the current GUI skin's styles.
        /// </summary>
        public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
    }

    public sealed class GUILayoutOption { }

    public static class GUIUtility
    {
        public static int keyboardControl, hotControl;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin;
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true, changed;
        public static int depth;
        public static string tooltip = "";

        internal static List<string> frame = new List<string>();
        /// The lines recorded in the last frame that drew a GUI.
        public static List<string> LastFrame = new List<string>();
        internal static readonly List<(string text, int frames)> clicks = new List<(string, int)>();
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static int indent, fieldIndex, buttonIndex;
        static string nextControlName, focused = "";

        internal static void Reset()
        {
            frame = new List<string>(); LastFrame = new List<string>(); clicks.Clear(); typed.Clear();
            skin = null; enabled = true; focused = ""; nextControlName = null;
        }
        internal static void BeginFrame() { frame = new List<string>(); indent = 0; fieldIndex = 0; buttonIndex = 0; }
        internal static void EndFrame()
        {
            LastFrame = frame;
            typed.Clear();
            for (int i = clicks.Count - 1; i >= 0; i--)
            {
                var (text, frames) = clicks[i];
                if (frames >= 30) { clicks.RemoveAt(i); StandIn.Engine.Log("(no button \"" + text + "\" to click)"); }
                else clicks[i] = (text, frames + 1);
            }
        }
        internal static void Record(string line) { frame.Add(new string(' ', indent * 2) + line); }

        static bool Clicked(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            var t = text.Trim();
            for (int i = 0; i < clicks.Count; i++)
                if (string.Equals(clicks[i].text, t, StringComparison.OrdinalIgnoreCase))
                {
                    clicks.RemoveAt(i);
                    StandIn.Engine.Log("clicked \"" + t + "\"");
                    return true;
                }
            return false;
        }
        internal static bool Button(string text)
        {
            // A button is also clicked by its place among the frame's buttons, "#N", which the
            // listing shows for one with no text.
            var place = "#" + buttonIndex++;
            Record("[" + (string.IsNullOrEmpty(text) ? place : text) + "]");
            var hit = enabled && (Clicked(text) || Clicked(place));
            nextControlName = null;
            return hit;
        }
        internal static string Field(string value, bool password)
        {
            int index = fieldIndex++;
            var name = nextControlName; nextControlName = null;
            if (typed.TryGetValue(index, out var t)) { value = t; typed.Remove(index); changed = true; }
            Record("[field " + index + (name != null ? " " + name : "") + ": " + (password ? new string('*', (value ?? "").Length) : value) + "]");
            return value;
        }
        internal static bool ToggleRec(bool value, string text)
        {
            Record("[" + (value ? "x" : " ") + "] " + text);
            if (enabled && Clicked(text)) value = !value;
            return value;
        }
        static string Text(GUIContent c) { return c == null ? "" : !string.IsNullOrEmpty(c.text) ? c.text : c.tooltip; }

        /// <summary>
        /// The rectangle and style are ignored throughout this class; only the text reaches the
        /// recorded frame, and an empty label records nothing.
        /// </summary>
        public static void Label(Rect r, string text) { if (!string.IsNullOrEmpty(text)) Record(text); }
        public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
        public static void Label(Rect r, Texture image) { }
        public static void Label(Rect r, Texture image, GUIStyle style) { }
        public static void Label(Rect r, GUIContent content) { Label(r, Text(content)); }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { Label(r, Text(content)); }
        public static void Box(Rect r, string text) { Record("box: " + text); }
        public static void Box(Rect r, string text, GUIStyle style) { Box(r, text); }
        public static void Box(Rect r, GUIContent content) { Box(r, Text(content)); }
        public static void Box(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image) { if (image != null) Record("<" + image.name + " " + r.width + "x" + r.height + ">"); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }
        public static bool Button(Rect r, string text) { return Button(text); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Button(text); }
        public static bool Button(Rect r, GUIContent content) { return Button(Text(content)); }
        public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Button(Text(content)); }
        public static bool Button(Rect r, Texture image) { return Button(image == null ? "" : image.name); }
        public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, image); }
        /// <summary>
        /// This acts as a one-shot Button, true only in the frame a scripted click is consumed,
        /// unlike Unity's RepeatButton, which stays true every frame while it is held.
        /// </summary>
        public static bool RepeatButton(Rect r, string text) { return Button(text); }
        public static bool Toggle(Rect r, bool value, string text) { return ToggleRec(value, text); }
        public static bool Toggle(Rect r, bool value, GUIContent content) { return ToggleRec(value, Text(content)); }
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return ToggleRec(value, text); }
        public static string TextField(Rect r, string text) { return Field(text, false); }
        /// <summary>
        /// maxLength is ignored, so the text is not cut to that length as it is in Unity.
        /// </summary>
        public static string TextField(Rect r, string text, int maxLength) { return Field(text, false); }
        public static string TextField(Rect r, string text, GUIStyle style) { return Field(text, false); }
        public static string TextField(Rect r, string text, int maxLength, GUIStyle style) { return Field(text, false); }
        public static string TextArea(Rect r, string text) { return Field(text, false); }
        /// <summary>
        /// The mask argument is ignored; the listing always shows one '*' for each character.
        /// </summary>
        public static string PasswordField(Rect r, string text, char mask) { return Field(text, true); }
        public static string PasswordField(Rect r, string text, char mask, int maxLength) { return Field(text, true); }
        /// <summary>
        /// Sliders and scrollbars in this stub always hand back the given value unchanged, so they
        /// can never be moved.
        /// </summary>
        public static float HorizontalSlider(Rect r, float value, float left, float right) { return value; }
        public static float VerticalSlider(Rect r, float value, float top, float bottom) { return value; }
        public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right) { return value; }
        public static float VerticalScrollbar(Rect r, float value, float size, float top, float bottom) { return value; }
        public static int Toolbar(Rect r, int selected, string[] texts)
        {
            for (int i = 0; i < texts.Length; i++) if (Button(texts[i])) selected = i;
            return selected;
        }
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) { return Toolbar(r, selected, texts); }

        public static Rect Window(int id, Rect r, WindowFunction func, string title)
        {
            Record("window " + id + (string.IsNullOrEmpty(title) ? "" : ": " + title));
            indent++;
            try { func(id); } finally { indent--; }
            return r;
        }
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent title) { return Window(id, r, func, Text(title)); }
        public static Rect Window(int id, Rect r, WindowFunction func, string title, GUIStyle style) { return Window(id, r, func, title); }
        /// <summary>
        /// Window ordering, focus and dragging do nothing in this stub.
        /// </summary>
        public static void BringWindowToFront(int id) { }
        public static void BringWindowToBack(int id) { }
        public static void FocusWindow(int id) { }
        public static void UnfocusWindow() { }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void BeginGroup(Rect r) { }
        public static void EndGroup() { }
        /// <summary>
        /// Scroll views never scroll: the position passed in is returned as it is.
        /// </summary>
        public static Vector2 BeginScrollView(Rect r, Vector2 pos, Rect view) { return pos; }
        public static Vector2 BeginScrollView(Rect r, Vector2 pos, Rect view, bool alwaysH, bool alwaysV) { return pos; }
        public static void EndScrollView() { }
        public static void SetNextControlName(string name) { nextControlName = name; }
        public static void FocusControl(string name) { focused = name ?? ""; }
        public static string GetNameOfFocusedControl() { return focused; }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Every layout option is an empty marker; widths, heights and expansion are ignored.
        /// </summary>
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool e) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Label(new Rect(), content); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Box(new Rect(), text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Button(new Rect(), content); }
        public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Button(new Rect(), image); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.ToggleRec(value, text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text, false); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Field(text, false); }
        public static string PasswordField(string text, char mask, params GUILayoutOption[] options) { return GUI.Field(text, true); }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) { return value; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void BeginArea(Rect r, string text) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 pos, params GUILayoutOption[] options) { return pos; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string title, params GUILayoutOption[] options)
        {
            return GUI.Window(id, r, func, title);
        }
    }
}
