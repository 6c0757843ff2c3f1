// Stand-in for the Unity engine's clock, log, application, screen, settings store and machine
// facts: Time, Debug, Application, Screen, PlayerPrefs, QualitySettings, SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 60f;
        static float scale = 1;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Each frame lasts a fixed 1/60 s times timeScale here, whereas Unity measures the real
        /// frame time; smoothDeltaTime is this same value, not smoothed.
        /// </summary>
        public static float deltaTime { get { return Step * scale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; private set; }
        internal static void Advance() { time += deltaTime; unscaledTime += Step; frameCount++; }
        internal static void Reset() { time = unscaledTime = 0; frameCount = 0; scale = 1; fixedDeltaTime = 0.02f; }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.Engine.Log(Str(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { StandIn.Engine.Log("Warning: " + Str(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { StandIn.Engine.Log("Error: " + Str(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void Break() { }
        static string Str(object m) { return m == null ? "Null" : Convert.ToString(m, CultureInfo.InvariantCulture); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// Both values are fixed in this stub, whereas Unity reports whether the code runs in the
        /// editor and in play mode.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string absoluteURL = "";
        public static string srcValue = "";
        public static string dataPath = Directory.GetCurrentDirectory();
        public static bool runInBackground;
        public static bool isLoadingLevel { get { return StandIn.Engine.PendingLevel >= 0; } }
        public static int levelCount { get { return StandIn.Engine.LevelCount; } }
        public static int loadedLevel { get { return StandIn.Engine.LoadedLevel; } }
        /// Seconds the web player takes to stream the levels (a host option); 0 means all there.
        public static float StreamSeconds;
        public static float GetStreamProgressForLevel(int level)
        {
            // The level is ignored here: progress is elapsed real time over StreamSeconds (10 s of
            // 40 gives 0.25), whereas Unity reports that level's own download.
            return StreamSeconds <= 0 ? 1 : Math.Min(1f, Time.realtimeSinceStartup / StreamSeconds);
        }
        public static bool CanStreamedLevelBeLoaded(int level) { return GetStreamProgressForLevel(level) >= 1; }
        public static void LoadLevel(int index) { StandIn.Engine.RequestLevel(index); }
        public static void Quit() { StandIn.Engine.Log("Application.Quit"); StandIn.Engine.QuitRequested = true; }
        /// <summary>
        /// This only logs the address, whereas Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) { StandIn.Engine.Log("Application.OpenURL " + url); }
        /// <summary>
        /// This only logs the call, whereas Unity's web player calls the page's script function.
        /// </summary>
        public static void ExternalCall(string function, params object[] args)
        {
            StandIn.Engine.Log("Application.ExternalCall " + function + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
        }
        public static void ExternalEval(string script) { StandIn.Engine.Log("Application.ExternalEval " + script); }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool fullScreen, lockCursor, showCursor = true;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Resolution[] resolutions
        {
            get
            {
                // The list is fixed here, whereas Unity lists the modes the display supports.
                return new[] { new Resolution { width = 800, height = 600, refreshRate = 60 }, new Resolution { width = 1024, height = 768, refreshRate = 60 },
                    new Resolution { width = 1280, height = 1024, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
            }
        }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    /// A real store: in memory, kept in a file when the host names a folder.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;
        public static void UseFolder(string folder)
        {
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "playerprefs.txt");
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                var v = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }
        internal static void Reset() { values.Clear(); file = null; }
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s")
                + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        /// <summary>
        /// Each change is written to the file at once here, whereas Unity writes its store on quit
        /// or on Save.
        /// </summary>
        static void Set(string key, object v) { values[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
        public static int pixelLightCount = 2;
        public static void IncreaseLevel() { if (currentLevel < QualityLevel.Fantastic) currentLevel++; }
        public static void DecreaseLevel() { if (currentLevel > QualityLevel.Fastest) currentLevel--; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// These are fixed to true here, whereas Unity reports what the hardware supports.
        /// </summary>
        public static bool supportsShadows = true, supportsImageEffects = true, supportsRenderTextures = true;
    }
}
