// The start program: dotnet run --project host -- [options] [play-script]
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Reads the options left to right into Options and at most one script path; a later bare
        /// word replaces an earlier one. It then reads the script lines, starts the game and runs
        /// them, and returns 0 on every path that does not throw.
        /// </summary>
        public static int Main(string[] args)
        {
            var options = new Options();
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                var a = args[i];
                // Consumes the next argument by advancing the loop index, so the for loop skips
                // the value. It throws ArgumentException when the option is the last argument.
                string Next() { return i + 1 < args.Length ? args[++i] : throw new ArgumentException(a + " needs a value"); }
                switch (a)
                {
                    // Example: "--screen 800x600" splits on 'x' into Width 800 and Height 600. A
                    // value with no 'x' leaves wh with one element, and wh[1] throws.
                    case "--screen": var wh = Next().Split('x'); options.Width = int.Parse(wh[0]); options.Height = int.Parse(wh[1]); break;
                    // The true argument makes the platform name case-insensitive, so "webplayer"
                    // and "WebPlayer" parse alike.
                    case "--platform": options.Platform = Enum.Parse<UnityEngine.RuntimePlatform>(Next(), true); break;
                    case "--url": options.Url = Next(); break;
                    case "--stream": options.StreamSeconds = float.Parse(Next(), System.Globalization.CultureInfo.InvariantCulture); break;
                    case "--data": options.DataFolder = Next(); break;
                    case "--hostlist": options.HostList = Next(); break;
                    case "--seed": options.Seed = int.Parse(Next()); break;
                    case "--no-web": options.Web = false; break;
                    case "-h": case "--help":
                        Console.WriteLine("usage: host [--screen WxH] [--platform NAME] [--url URL] [--stream SECONDS] [--data FOLDER] [--seed N] [--hostlist FILE] [--no-web] [play-script]");
                        Console.WriteLine("play-script commands: " + Script.Help);
                        return 0;
                    default: script = a; break;
                }
            }
            // Without a script path the whole of standard input is read and split on '\n'. Any
            // '\r' left on a line is removed later by the Trim in Run.
            var lines = script == null ? Console.In.ReadToEnd().Split('\n') : File.ReadAllLines(script);
            Game.Start(options);
            new Script(Console.Out).Run(lines);
            return 0;
        }
    }
}
