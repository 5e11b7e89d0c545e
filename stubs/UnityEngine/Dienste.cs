// Stand-in for the game engine: services (Application, Debug, PlayerPrefs, Resources, SystemInfo, Handheld, WWW, Android locale).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum SystemLanguage { English, German, Dutch, Indonesian, French, Italian, Spanish, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The platform is fixed at LinuxPlayer in this stub, unlike Unity, which reports the
        /// platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool genuineCheckAvailable => true;
        public static bool genuine => false; // the genuine check always refuses here

        // Takes effect at the end of the frame; an unknown scene throws at once.
        public static void LoadLevel(string name) => Engine.RequestLevel(name);
        /// <summary>
        /// This stub only prints the URL, while Unity hands it to the system, which opens it in the
        /// browser or the matching app.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);

        /// <summary>
        /// Only the six listed locale codes map to their languages here, and every other code gives
        /// English. Unity reports the real system language and can return Unknown.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (Locale.Code())
                {
                    case "de": return SystemLanguage.German;
                    case "nl": return SystemLanguage.Dutch;
                    case "id": case "in": return SystemLanguage.Indonesian;
                    case "fr": return SystemLanguage.French;
                    case "it": return SystemLanguage.Italian;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.English;
                }
            }
        }

        // Resources lie under the data path.
        public static string dataPath =>
            Engine.ResourcesPath is null ? Directory.GetCurrentDirectory()
            : Path.GetDirectoryName(Path.GetFullPath(Engine.ResourcesPath).TrimEnd('/', '\\'));
    }

    // Machine culture from LC_ALL / LC_MESSAGES / LANG.
    static class Locale
    {
        internal static string Code()
        {
            string v = null;
            foreach (var k in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
            {
                v = Environment.GetEnvironmentVariable(k);
                if (!string.IsNullOrEmpty(v)) break;
            }
            if (string.IsNullOrEmpty(v)) v = CultureInfo.CurrentUICulture.Name;
            int i = v.IndexOfAny(new[] { '_', '.', '-', '@' });
            return (i >= 0 ? v.Substring(0, i) : v).ToLowerInvariant();
        }

        internal static string DisplayLanguage()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.German: return "Deutsch";
                case SystemLanguage.Dutch: return "Nederlands";
                case SystemLanguage.Indonesian: return "Bahasa Indonesia";
                case SystemLanguage.French: return "Français";
                case SystemLanguage.Italian: return "Italiano";
                case SystemLanguage.Spanish: return "Español";
                default: return "English";
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unity returns the device's hardware model, while this stub builds the value from the
        /// machine name.
        /// </summary>
        public static string deviceModel => "PC " + Environment.MachineName;
        /// <summary>
        /// Settable in this stub, unlike Unity, where the property is read-only.
        /// </summary>
        public static string operatingSystem { get; set; } = RuntimeInformation.OSDescription;
    }

    public static class Handheld
    {
        /// <summary>
        /// This stub only prints, while Unity vibrates the device where the hardware supports it.
        /// </summary>
        public static void Vibrate() => Console.WriteLine("[Vibrate]");
    }

    // Kept in Engine.PrefsPath as lines key<TAB>type<TAB>value; memory only when the path is null.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static Dictionary<string, object> Data
        {
            get
            {
                if (data is null)
                {
                    data = new Dictionary<string, object>();
                    string p = Engine.PrefsPath;
                    if (p is not null && File.Exists(p))
                        foreach (string line in File.ReadAllLines(p, Encoding.UTF8))
                        {
                            string[] f = line.Split('\t');
                            if (f.Length != 3) continue;
                            string key = Unescape(f[0]), val = Unescape(f[2]);
                            switch (f[1])
                            {
                                case "int": if (int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) data[key] = i; break;
                                case "float": if (float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float fl)) data[key] = fl; break;
                                default: data[key] = val; break;
                            }
                        }
                }
                return data;
            }
        }

        internal static void ResetMemory() => data = null;

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value ?? "";
        public static void DeleteKey(string key) => Data.Remove(key);

        public static void Save()
        {
            string p = Engine.PrefsPath;
            if (p is null) return;
            var sb = new StringBuilder();
            var keys = new List<string>(Data.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string k in keys)
            {
                object v = data[k];
                string type = v is int ? "int" : v is float ? "float" : "string";
                string text = v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(Escape(k)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(p));
            Directory.CreateDirectory(dir);
            string tmp = p + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, p, true);
        }
    }

    // Files below Engine.ResourcesPath, found by their path without extension.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Reset() => cache.Clear();

        static readonly string[] textExt = { ".txt", ".json", ".xml", ".csv", ".bytes" };
        static readonly string[] audioExt = { ".wav", ".ogg", ".mp3" };

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Only files with the listed text and audio extensions are found, so a path to a prefab,
        /// texture or other asset gives null here. Unity's Resources.Load can load any asset type
        /// kept under a Resources folder.
        /// </summary>
        public static Object Load(string path)
        {
            string root = Engine.ResourcesPath;
            if (root is null || path is null || !Directory.Exists(root)) return null;
            string want = path.Replace('\\', '/').Trim('/');
            string found = null;
            foreach (string f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Array.IndexOf(textExt, ext) < 0 && Array.IndexOf(audioExt, ext) < 0) continue;
                string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                if (rel == want) { found = f; break; }
                if (found is null && string.Equals(rel, want, StringComparison.OrdinalIgnoreCase)) found = f;
            }
            if (found is null) return null;
            if (cache.TryGetValue(found, out var o) && o) return o;
            string name = Path.GetFileNameWithoutExtension(found);
            string e = Path.GetExtension(found).ToLowerInvariant();
            if (Array.IndexOf(textExt, e) >= 0) o = new TextAsset(File.ReadAllText(found)) { name = name };
            else o = new AudioClip(name, e == ".wav" ? WavLength(found) : 1f);
            cache[found] = o;
            return o;
        }

        // data bytes / byte rate from the RIFF header; 1 second if unreadable.
        static float WavLength(string file)
        {
            try
            {
                byte[] b = File.ReadAllBytes(file);
                int byteRate = 0;
                for (int pos = 12; pos + 8 <= b.Length;)
                {
                    string id = Encoding.ASCII.GetString(b, pos, 4);
                    int size = BitConverter.ToInt32(b, pos + 4);
                    if (id == "fmt " && pos + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, pos + 16);
                    if (id == "data" && byteRate > 0)
                        return (float)Math.Min(size, b.Length - pos - 8) / byteRate;
                    if (size < 0) break;
                    pos += 8 + size + (size & 1);
                }
            }
            catch (Exception) { }
            return 1f;
        }
    }

    // HTTP GET in the background; host names are mapped to local addresses through Engine.Hosts.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            ConnectTimeout = TimeSpan.FromSeconds(5)
        }) { Timeout = TimeSpan.FromSeconds(5) };

        readonly string url;
        readonly Task task;
        volatile bool done;
        Texture2D tex;

        public WWW(string url)
        {
            this.url = url;
            string target = MapUrl(url, out string err);
            if (target is null) { error = err; done = true; return; }
            task = Task.Run(async () =>
            {
                try
                {
                    using var resp = await http.GetAsync(target);
                    byte[] body = await resp.Content.ReadAsByteArrayAsync();
                    if (resp.IsSuccessStatusCode) bytes = body;
                    else error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (TaskCanceledException) { error = "Request timeout"; }
                catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
                finally { done = true; }
            });
        }

        static string MapUrl(string url, out string err)
        {
            err = null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https"))
            {
                err = "Malformed URL";
                return null;
            }
            string host = u.Host;
            string addr = null;
            foreach (var kv in Engine.Hosts)
                if (string.Equals(kv.Key, host, StringComparison.OrdinalIgnoreCase)) { addr = kv.Value; break; }
            // A host that is neither listed in Engine.Hosts nor a loopback name fails here without
            // any lookup, whereas Unity resolves host names through DNS.
            if (addr is null)
            {
                if (host == "localhost" || host == "127.0.0.1" || host == "[::1]") return url;
                err = "Could not resolve host: " + host;
                return null;
            }
            string rest = url.Substring(url.IndexOf("://", StringComparison.Ordinal) + 3);
            int slash = rest.IndexOf('/');
            rest = slash < 0 ? "/" : rest.Substring(slash);
            return u.Scheme + "://" + addr + rest;
        }

        // Blocks until the request finished (the engine calls it before resuming a waiting coroutine).
        internal void WaitDone()
        {
            if (task is null) return;
            SpinWait.SpinUntil(() => done, TimeSpan.FromSeconds(12));
        }

        public bool isDone => done;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        public Texture2D texture
        {
            get
            {
                if (!done || bytes is null) return null;
                if (tex is null)
                {
                    int w = 1, h = 1;
                    // No pixels are decoded here: only a PNG header supplies width and height, and
                    // any other data gives a 1x1 texture. Unity decodes PNG and JPG data into the
                    // texture.
                    if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                    {
                        w = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                        h = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                    }
                    string path = url.Split('?')[0].TrimEnd('/');
                    tex = new Texture2D(w, h) { name = path.Substring(path.LastIndexOf('/') + 1) };
                }
                return tex;
            }
        }
    }

    // Only java.util.Locale.getDefault().getDisplayLanguage() is answered.
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "java.util.Locale" && methodName == "getDisplayLanguage" && typeof(T) == typeof(string))
                return (T)(object)Locale.DisplayLanguage();
            return default;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "java.util.Locale" && methodName == "getDefault" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("java.util.Locale");
            return default;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
