// Starts the game as the engine would: options applied, level 0 built, the loop ready to run.
using System.IO;
using UnityEngine;

namespace Host
{
    public class Options
    {
        public int Width = 1024, Height = 768;
        public RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        public string Url = "";
        /// Seconds the levels take to stream in, as a web player's would.
        public float StreamSeconds = 2;
        /// Where PlayerPrefs and the master server's host list are kept; null keeps them in memory.
        public string DataFolder;
        public int Seed = 1;
        /// The master server's host list, shared by every instance on this machine.
        public string HostList = Path.Combine(Path.GetTempPath(), "standin-hostlist.txt");
        /// Whether the game's web servers answer (the stand-in in stubs/WebServer.cs); without them
        /// every web request fails as with no network.
        public bool Web = true;
    }

    public static class Game
    {
        static StandIn.WebServer web;
        static string webFolder;

        public static void Start(Options o)
        {
            StandIn.Engine.Reset();
            UnityEngine.Screen.width = o.Width; UnityEngine.Screen.height = o.Height;
            Application.platform = o.Platform;
            Application.absoluteURL = o.Url; Application.srcValue = o.Url;
            Application.StreamSeconds = o.StreamSeconds;
            UnityEngine.Random.seed = o.Seed;
            if (o.DataFolder != null) PlayerPrefs.UseFolder(o.DataFolder);
            MasterServer.HostListFile = o.HostList;
            if (o.Web && (web == null || webFolder != o.DataFolder))
            {
                web?.Stop();
                web = StandIn.WebServer.Start(webFolder = o.DataFolder);
            }
            StandIn.Web.BaseAddress = o.Web ? web.BaseAddress : null;
            StandIn.Engine.LevelCount = Scenes.LevelCount;
            StandIn.Engine.LevelBuilder = Scenes.Build;
            StandIn.Engine.BuildLevel(0);
        }
    }
}
