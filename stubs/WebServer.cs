// Stand-in for the game's web servers (accounts, saved settings and scores, filters, date, news, master-server address, speed check, reports): a plain local HTTP server on 127.0.0.1.
// StandIn.Web sends each request here as /{original host}{original path}?{query}. Each route family
// answers in the form the game's parsing code reads; nothing is decoded. Accounts keep the status
// line of an ordinary account. The filter lists, news line, country and current version are small
// files in webdata/ next to this assembly; a file of the same name under {dataFolder}/webdata/
// takes their place. The clock that sec.php reports is the engine's (real-time) clock, which the
// game's speed check compares with its own game time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    public class WebServer
    {
        /// Where the server listens: http://127.0.0.1:{port}/
        public string BaseAddress;
        /// Lines the game reported (lockreport/eventlog `sfx.pl?one=`), as "host line".
        public readonly List<string> Reports = new List<string>();
        /// Settings the login answers for an account that never saved any: the code's new-account marker.
        public const string NewAccountSettings = "newaccount_zz2|";
        const string Me = "127.0.0.1";

        class Account { public string Name, Password, Email, Settings; }
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        readonly HttpListener listener = new HttpListener();
        readonly string dataFolder, shipped;
        readonly long epochAtStart = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        WebServer(string dataFolder)
        {
            this.dataFolder = dataFolder;
            shipped = Path.Combine(Path.GetDirectoryName(typeof(WebServer).Assembly.Location), "webdata");
            var file = AccountsFile();
            if (file != null && File.Exists(file))
                foreach (var f in File.ReadAllLines(file).Select(l => l.Split('\t').Select(Uri.UnescapeDataString).ToArray()).Where(f => f.Length == 4))
                    accounts[f[0]] = new Account { Name = f[0], Password = f[1], Email = f[2], Settings = f[3] };
        }

        public static WebServer Start(string dataFolder = null)
        {
            var server = new WebServer(dataFolder);
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                server.BaseAddress = "http://" + Me + ":" + port + "/";
                server.listener.Prefixes.Clear();
                server.listener.Prefixes.Add(server.BaseAddress);
                try { server.listener.Start(); break; }
                catch (HttpListenerException) when (attempt < 5) { }
            }
            new Thread(server.Loop) { IsBackground = true, Name = "web server stand-in" }.Start();
            return server;
        }

        public void Stop() { try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { } }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch (Exception) { return; }
                string reply;
                try { reply = Answer(c.Request.RawUrl); } catch (Exception e) { reply = null; Console.Error.WriteLine("web server stand-in: " + e.Message); }
                var body = Encoding.UTF8.GetBytes(reply ?? "not found");
                c.Response.StatusCode = reply == null ? 404 : 200;
                c.Response.ContentType = "text/plain; charset=utf-8";
                try { c.Response.OutputStream.Write(body, 0, body.Length); c.Response.Close(); } catch (Exception) { }
            }
        }

        /// The reply for one request ("/host/path?query"), or null for 404.
        public string Answer(string rawUrl)
        {
            int q = rawUrl.IndexOf('?');
            var rawQuery = q < 0 ? "" : rawUrl.Substring(q + 1);
            var query = Uri.UnescapeDataString(rawQuery);
            var parts = Uri.UnescapeDataString(q < 0 ? rawUrl : rawUrl.Substring(0, q)).TrimStart('/').Split('/', 2);
            string host = parts[0].ToLowerInvariant(), path = "/" + (parts.Length > 1 ? parts[1] : "");
            lock (accounts)
            {
                if (path.EndsWith("xvssf.exe") || path.EndsWith("qlegacy.exe")) return Accounts(query);
                if (path.EndsWith("settings.exe")) return SaveSettings(query);
                if (path.EndsWith("/ip.html")) return Address();
                // The report scripts read their query form-decoded ('+' is a space), as the game
                // escapes the line with WWW.EscapeURL.
                if (path.EndsWith("/sfx.pl")) return Report(host, Uri.UnescapeDataString(rawQuery.Replace('+', ' ')));
                if (path == "/filters/date.php") return Date();
                if (path == "/filters/sec.php") return Seconds();
                if (path.StartsWith("/news/")) return News(path);
                if (path.StartsWith("/filters/") && path.EndsWith(".txt")) return Filter(host, path);
            }
            return null;
        }

        // ?L3name|pass (sign in), ?N3name (does it exist), ?N4name|pass|email (create), ?IQ (address).
        string Accounts(string query)
        {
            if (query == "IQ") return Address();
            var code = query.Length >= 2 ? query.Substring(0, 2) : query;
            var args = query.Substring(code.Length).Split('|');
            var name = args[0];
            accounts.TryGetValue(name, out var a);
            switch (code)
            {
                case "N3":
                    return (a != null ? "ok " : "notfound ") + name;
                case "N4":
                    if (a != null) return "taken " + name;
                    if (args.Length < 3 || name == "" || args[1] == "" || name.Contains(' ')) return "error " + name;
                    accounts[name] = new Account { Name = name, Password = args[1], Email = args[2], Settings = NewAccountSettings };
                    Save();
                    return "ok " + name;
                case "L3":
                    if (a == null) return "notfound " + name;
                    if (args.Length < 2 || args[1] != a.Password) return "badpassword " + name;
                    // ok, (unused), status line (name + 0: ordinary), settings as last saved, name, rank
                    return "ok login " + a.Name.ToLowerInvariant() + "0 " + a.Settings + " " + a.Name + " " + Rank(a);
            }
            return "error " + query;
        }

        // ?S1name|pass|settings: the settings line is kept as sent and given back at the next sign-in.
        string SaveSettings(string query)
        {
            var args = query.StartsWith("S1") ? query.Substring(2).Split('|', 3) : new string[0];
            if (args.Length < 3 || !accounts.TryGetValue(args[0], out var a) || a.Password != args[1])
                return "error " + (args.Length > 0 ? args[0] : query);
            a.Settings = args[2];
            Save();
            return "oksettings " + a.Name + " " + Rank(a);
        }

        /// 1 + the number of accounts whose saved merit (settings field 46, as sent) is higher.
        int Rank(Account a)
        {
            long Merit(Account x)
            {
                var f = x.Settings.Split('|');
                return f.Length > 46 && long.TryParse(f[46], out var m) ? m : long.MinValue;
            }
            var mine = Merit(a);
            return 1 + accounts.Values.Count(x => x != a && Merit(x) > mine);
        }

        // ip.html and ?IQ: "ok {address} {current version}".
        string Address() { return "ok " + Me + " " + Data("version.txt")?.Trim(); }

        // lockreport…/eventlog… sfx.pl?one=line: kept (and appended to reports.txt in the data folder).
        string Report(string host, string query)
        {
            var line = host + " " + (query.StartsWith("one=") ? query.Substring(4) : query);
            Reports.Add(line);
            if (dataFolder != null) { Directory.CreateDirectory(dataFolder); File.AppendAllText(Path.Combine(dataFolder, "reports.txt"), line + "\n"); }
            return "ok";
        }

        // date.php: "{days since 1970} {address} {yyyy/MM/dd} {HH:mm:ss} UTC" (today, UTC).
        static string Date()
        {
            var now = DateTime.UtcNow;
            long days = (long)(now.Date - DateTime.UnixEpoch).TotalDays;
            return days + " " + Me + " " + now.ToString("yyyy'/'MM'/'dd HH':'mm':'ss", CultureInfo.InvariantCulture) + " UTC";
        }

        // sec.php: "{unix seconds} #sec#", the seconds running on the engine's real-time clock.
        string Seconds() { return (epochAtStart + (long)UnityEngine.Time.realtimeSinceStartup) + " #sec#"; }

        // news/country.php: the country line; news/*.txt: the news line.
        string News(string path)
        {
            if (path == "/news/country.php") return Data("country.txt")?.Trim();
            return path.EndsWith(".txt") ? Data("news.txt") : null;
        }

        // filters…/filters/*.txt, content…/filters/*.txt, {site}/filters/*.txt: webdata/{filters|content|site}/.
        string Filter(string host, string path)
        {
            var family = host.StartsWith("filters") ? "filters" : host.StartsWith("content") ? "content" : "site";
            return Data(Path.Combine(family, Path.GetFileName(path)));
        }

        string Data(string name)
        {
            foreach (var dir in new[] { dataFolder == null ? null : Path.Combine(dataFolder, "webdata"), shipped })
                if (dir != null && File.Exists(Path.Combine(dir, name))) return File.ReadAllText(Path.Combine(dir, name));
            return null;
        }

        string AccountsFile() { return dataFolder == null ? null : Path.Combine(dataFolder, "web-accounts.txt"); }

        void Save()
        {
            var file = AccountsFile();
            if (file == null) return;
            Directory.CreateDirectory(dataFolder);
            File.WriteAllLines(file, accounts.Values.Select(a => string.Join("\t", new[] { a.Name, a.Password, a.Email, a.Settings }.Select(Uri.EscapeDataString))));
        }
    }
}
