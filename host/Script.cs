// Reads a play script, one command a line, and does what a player would.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Runs play-script commands one at a time against the running game and writes every reply to
    /// one writer.
    /// </summary>
    public class Script
    {
        public const string Help = "frames N | seconds S | press KEY | hold KEY | release KEY | axis NAME VALUE | click TEXT|#N | "
            + "type INDEX TEXT | gui | show OBJECT[/CHILD] [Component.field] | join NAME TEAM X Y Z [CHARACTER] | leave NAME | "
            + "rpc PEER|server OBJECT[/CHILD] METHOD [ARG|\"TEXT\" ...] | quit | # comment";
        readonly TextWriter output;

        public Script(TextWriter output)
        {
            this.output = output;
            // The game's own log lines go to the same writer as the command replies, so both
            // appear in the order they happened.
            Engine.Output = line => output.WriteLine(line);
        }

        public void Run(params string[] lines)
        {
            foreach (var raw in lines)
            {
                // This is checked before each line, so a quit requested by the game during an
                // earlier command stops the script.
                if (Engine.QuitRequested) return;
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // Do returns false only for "quit", which ends the run without reading any more
                // lines.
                if (!Do(line)) return;
            }
        }

        public bool Do(string line)
        {
            // The command is the text up to the first space, and rest is the trimmed remainder.
            // For a bare word such as "gui", rest is empty.
            var sp = line.IndexOf(' ');
            var cmd = sp < 0 ? line : line.Substring(0, sp);
            var rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "frames": case "run": Play.Frames(int.Parse(rest)); break;
                // Seconds become frames at 60 per second, rounded. "seconds 1.5" gives 90 frames,
                // and "seconds 0.01" gives Round(0.6) = 1 frame.
                case "seconds": Play.Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60)); break;
                case "press": Play.Press(rest); break;
                case "hold": Play.Hold(rest); break;
                case "release": Play.Release(rest); break;
                case "axis":
                    // The axis value is the last word, so a name may contain spaces: "axis Mouse X
                    // 0.5" gives name "Mouse X" and value 0.5. With no space at all, a is -1 and
                    // Substring throws.
                    var a = rest.LastIndexOf(' ');
                    Play.Axis(rest.Substring(0, a), float.Parse(rest.Substring(a + 1), CultureInfo.InvariantCulture)); break;
                case "click": Play.Click(rest); break;
                case "type":
                    var t = rest.IndexOf(' ');
                    // "type 2" with no text types an empty string into field 2.
                    Play.Type(int.Parse(t < 0 ? rest : rest.Substring(0, t)), t < 0 ? "" : rest.Substring(t + 1)); break;
                case "gui":
                    output.WriteLine("--- gui, frame " + Time.frameCount + " ---");
                    foreach (var l in Play.Gui()) output.WriteLine(l);
                    output.WriteLine("---");
                    break;
                case "show": output.WriteLine(Show(rest)); break;
                case "join":
                    var j = rest.Split(' ');
                    float F(int i) => float.Parse(j[i], CultureInfo.InvariantCulture);
                    // "join bob 1 0 2 0" puts bob on team 1 at (0, 2, 0). Without a sixth word the
                    // character is 0.
                    Peers.Join(j[0], int.Parse(j[1]), new Vector3(F(2), F(3), F(4)), j.Length > 5 ? int.Parse(j[5]) : 0); break;
                case "leave": Peers.Leave(rest); break;
                case "rpc":
                    var r = Words(rest);
                    var to = Find(r[1]);
                    if (to == null) output.WriteLine("rpc: no object " + r[1]);
                    else Peers.Send(r[0], to, r[2], r.Skip(3).ToArray<object>()); break;
                case "quit": return false;
                // An unknown command is reported and the script goes on with the next line.
                default: output.WriteLine("unknown command: " + line + " (commands: " + Help + ")"); break;
            }
            return true;
        }

        /// "show OBJECT[/CHILD/...] [Component.field]": position and active flag, and a field of a component.
        /// A name with spaces is quoted: show "Main Camera" Camera.fieldOfView.
        public static string Show(string what)
        {
            var parts = Words(what);
            var go = Find(parts[0]);
            if (go == null) return "show: no object " + parts[0];
            var text = go.name + " active=" + go.active + " position=" + go.transform.position;
            if (parts.Length > 1)
            {
                var cf = parts[1].Split('.');
                // The component is looked up by its type name. With no ".field" part, show only
                // confirms that the component exists.
                var c = go.GetComponent(cf[0]);
                if (c == null) return text + " (no component " + cf[0] + ")";
                if (cf.Length > 1) text += " " + parts[1] + "=" + Value(c, cf[1]);
            }
            return text;
        }

        /// The words of a command; a word with spaces is quoted.
        static string[] Words(string s)
        {
            // A quoted word is returned without its quotes, and anything else is a run of
            // non-space characters. For example, "\"Main Camera\" Camera.fieldOfView" gives two
            // words. An unclosed quote stays part of its word.
            return System.Text.RegularExpressions.Regex.Matches(s, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        }

        /// "OBJECT[/CHILD/...]": the first object of that name (a name ending in * : that begins so), or a child under it.
        static GameObject Find(string name)
        {
            // Only the first '/' splits the name. The rest, such as "a/b", goes whole to
            // transform.Find, which walks the deeper path.
            var path = name.Split('/', 2);
            // "Enemy*" matches the first live object whose name begins with "Enemy", in the order
            // Engine.Live() returns them. A missing child gives null.
            var go = Engine.Live().FirstOrDefault(g => path[0].EndsWith('*') ? g.name.StartsWith(path[0].TrimEnd('*')) : g.name == path[0]);
            return go != null && path.Length > 1 ? go.transform.Find(path[1])?.gameObject : go;
        }

        public static object Value(object target, string member)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            // Walks up the base types because GetField and GetProperty do not return private
            // members declared on a base class. On each level a field wins over a property of the
            // same name.
            for (var ty = target.GetType(); ty != null; ty = ty.BaseType)
            {
                var f = ty.GetField(member, all);
                if (f != null) return f.GetValue(target);
                var p = ty.GetProperty(member, all);
                if (p != null) return p.GetValue(target);
            }
            // Returns text instead of throwing, so show prints the message where the value would
            // go.
            return "(no member " + member + ")";
        }
    }
}
