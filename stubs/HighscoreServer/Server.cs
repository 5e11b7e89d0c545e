// Stand-in for the game's highscore server (hiscore.php, nine online lists) and the maker's ad server
// (werbung*.php game list, Banner/<lang>/<file> images), served over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace HighscoreServer
{
    public class Server
    {
        private sealed class Entry
        {
            public string Name;
            public int Score;
            public string Date;
        }

        private const int ListCount = 9;
        private const int ListLength = 100;
        private const string TextType = "text/plain; charset=utf-8";
        private const string PublisherUrl = "http://www.publisher.example/";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<int, List<Entry>> lists = new Dictionary<int, List<Entry>>();
        private readonly object sync = new object();
        private readonly string dataFile;
        private readonly string bannerDir = Path.Combine(AppContext.BaseDirectory, "Banner");

        public int Port { get; }

        public Server(int port) : this(port, null)
        {
        }

        /// <param name="dataFile">Optional file the lists are loaded from and saved to after every change.</param>
        public Server(int port, string dataFile)
        {
            Port = port;
            this.dataFile = dataFile;
            listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            if (dataFile != null && File.Exists(dataFile))
            {
                Load();
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "HighscoreServer" }.Start();
        }

        public void Stop()
        {
            if (listener.IsListening) listener.Close();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // Stop() was called
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status;
            string type;
            byte[] body;
            try
            {
                (status, type, body) = Route(context.Request.Url);
            }
            catch (Exception ex)
            {
                (status, type, body) = (500, TextType, Encoding.UTF8.GetBytes(ex.Message));
            }
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away; nothing to answer
            }
        }

        private (int, string, byte[]) Route(Uri url)
        {
            string[] segments = url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
            string last = segments.Length > 0 ? Uri.UnescapeDataString(segments[^1]) : string.Empty;

            if (last == "hiscore.php")
            {
                string answer = Hiscore(ParseQuery(url.Query.TrimStart('?')));
                return answer == null
                    ? (400, TextType, Encoding.UTF8.GetBytes("Bad Request"))
                    : (200, TextType, Encoding.UTF8.GetBytes(answer));
            }
            if (last.StartsWith("werbung", StringComparison.Ordinal) && last.EndsWith(".php", StringComparison.Ordinal))
            {
                // "top;link;name;link;..." - every banner file followed by its link, the first one is the top banner
                string adList = string.Join(";", BannerFiles().Select(f =>
                    Path.GetFileName(f) + ";" + PublisherUrl + Path.GetFileNameWithoutExtension(f)));
                return (200, TextType, Encoding.UTF8.GetBytes(adList));
            }
            if (segments.Length >= 3 && segments[^3] == "Banner")
            {
                // any language folder gets the same files; only names present in the folder are served
                string file = BannerFiles().FirstOrDefault(f => Path.GetFileName(f) == last);
                if (file != null)
                {
                    return (200, "image/png", File.ReadAllBytes(file));
                }
            }
            return (404, TextType, Encoding.UTF8.GetBytes("Not Found"));
        }

        private string[] BannerFiles()
        {
            return Directory.Exists(bannerDir)
                ? Directory.GetFiles(bannerDir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToArray()
                : Array.Empty<string>();
        }

        /// <summary>Answers a hiscore.php request, or returns null for a bad one.</summary>
        private string Hiscore(Dictionary<string, string> query)
        {
            if (query.TryGetValue("data", out string data))
            {
                try
                {
                    query = ParseQuery(Entschl(data));
                }
                catch (FormatException)
                {
                    return null;
                }
            }
            query.TryGetValue("art", out string art);
            if (!query.TryGetValue("id", out string idText)
                || !int.TryParse(idText, NumberStyles.None, CultureInfo.InvariantCulture, out int id)
                || id < 1 || id > ListCount)
            {
                return null;
            }

            if (art == "hs_zeigen")
            {
                lock (sync)
                {
                    return Verschl(string.Join("\n", GetList(id).Select(e =>
                        e.Name + "|" + e.Score.ToString(CultureInfo.InvariantCulture) + "|" + e.Date)));
                }
            }

            if (!query.TryGetValue("pseudo", out string name)
                || !query.TryGetValue("punkte", out string scoreText)
                || !int.TryParse(scoreText, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int score))
            {
                return null;
            }

            if (art == "hs_eintrag")
            {
                bool smallerIsBetter = query.TryGetValue("kleiner", out string kleiner) && kleiner == "true";
                lock (sync)
                {
                    // like the game's ListenPosition + WertEintragen: order the list, take the first slot the
                    // score beats, shift the rest down and drop the last entry
                    List<Entry> list = smallerIsBetter
                        ? GetList(id).OrderBy(e => e.Score).ToList()
                        : GetList(id).OrderByDescending(e => e.Score).ToList();
                    int position = list.FindIndex(e => smallerIsBetter ? score < e.Score : score > e.Score);
                    if (position >= 0)
                    {
                        list.Insert(position, new Entry { Name = name, Score = score, Date = Today() });
                        list.RemoveAt(list.Count - 1);
                    }
                    lists[id] = list;
                    Save();
                }
                return "OK";
            }
            if (art == "reset_hs")
            {
                lock (sync)
                {
                    lists[id] = NewList(score, name);
                    Save();
                }
                return "OK";
            }
            return null;
        }

        // Caller holds the lock. A list never written starts like the game's local default lists.
        private List<Entry> GetList(int id)
        {
            if (!lists.TryGetValue(id, out List<Entry> list))
            {
                lists[id] = list = NewList(100, "brivania games");
            }
            return list;
        }

        // Entry i gets start + i*100 (as Highscoreliste fills and resets its lists), stored best first.
        private static List<Entry> NewList(int start, string name)
        {
            return Enumerable.Range(0, ListLength)
                .Select(i => new Entry { Name = name, Score = start + i * 100, Date = Today() })
                .OrderByDescending(e => e.Score)
                .ToList();
        }

        private static string Today()
        {
            return DateTime.Now.Date.ToString("d.M.yyyy", CultureInfo.InvariantCulture);
        }

        // Values are taken as they are (the game does not URL-escape them).
        private static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>();
            foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    result[part.Substring(0, eq)] = part.Substring(eq + 1);
                }
            }
            return result;
        }

        // Same rule as the game's Hilfsfunktionen.Verschl: URL-safe Base64 of the UTF-8 bytes, no padding.
        private static string Verschl(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        // Inverse of Verschl; throws FormatException for text that is not such Base64.
        private static string Entschl(string text)
        {
            string base64 = text.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        // Data file: one line "id|name|score|date" per entry, lists in order.
        private void Load()
        {
            foreach (string line in File.ReadAllLines(dataFile))
            {
                string[] p = line.Split('|');
                if (p.Length != 4)
                {
                    continue;
                }
                int id = int.Parse(p[0], CultureInfo.InvariantCulture);
                if (!lists.TryGetValue(id, out List<Entry> list))
                {
                    lists[id] = list = new List<Entry>();
                }
                list.Add(new Entry { Name = p[1], Score = int.Parse(p[2], CultureInfo.InvariantCulture), Date = p[3] });
            }
        }

        // Caller holds the lock.
        private void Save()
        {
            if (dataFile != null)
            {
                File.WriteAllLines(dataFile, lists.OrderBy(kv => kv.Key).SelectMany(kv => kv.Value.Select(e =>
                    kv.Key.ToString(CultureInfo.InvariantCulture) + "|" + e.Name + "|"
                    + e.Score.ToString(CultureInfo.InvariantCulture) + "|" + e.Date)));
            }
        }
    }
}
