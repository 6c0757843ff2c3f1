// Starts the game through the host's own code and drives its loop, as the start program does.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class Harness
    {
        public readonly List<string> Log = new List<string>();
        readonly Script script;

        public Harness(Options options = null, bool toMap = false)
        {
            options ??= new Options { StreamSeconds = 0 };
            if (options.HostList == new Options().HostList) options.HostList = Path.GetTempFileName();
            var writer = new StringWriter();
            script = new Script(writer);
            Engine.Output = Log.Add;
            Engine.ThrowErrors = true;
            Host.Game.Start(options);
            if (toMap) Play.Frames(2);
        }

        public void Run(params string[] lines) { script.Run(lines); }
        public List<string> Gui() { return Play.Gui(); }
        public string GuiText() { return string.Join("\n", Play.Gui()); }
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
        public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

        /// This peer's player: the active walker whose view is ours.
        public static sFPSWalker Me
        {
            get { return Engine.Live().Where(g => g.active).Select(g => g.GetComponent<sFPSWalker>()).First(w => w != null && w.networkView.isMine); }
        }

        /// The RPCs sent from here on (what the other peers receive).
        public static List<(GameObject on, string name, object[] args)> Sent()
        {
            var sent = new List<(GameObject, string, object[])>();
            Rpc.Sent = (view, name, mode, args) => sent.Add((view.gameObject, name, args));
            return sent;
        }
    }
}
