// Stand-in for the game engine: the host-driven frame loop, scenes, invokes and coroutines (host API: Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- host settings ----
        public static string PrefsPath;
        public static string ResourcesPath;
        public static Dictionary<string, string> Hosts = new Dictionary<string, string>();
        static int? seed;
        public static int? Seed { get => seed; set { seed = value; Random.Reseed(); } }

        // GUI calls of the last complete frame, in call order.
        public static IReadOnlyList<GuiEintrag> Gezeichnet => GUI.last;

        // ---- scene state ----
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingLevel;
        static long nextOrder;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate; // < 0: once
            public int frame;
            public bool dead;
        }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        // ---- host API ----
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.tr.par is null && !g.keep) DestroyNow(g);
            Sweep();
            build();
        }

        public static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            var snap = components.OfType<MonoBehaviour>().ToArray();

            foreach (var mb in snap)
                if (Runs(mb) && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start", out _) is IEnumerator e) StartCoroutine(mb, e);
                }

            // Update is the only per-frame message this loop sends, while Unity also calls
            // FixedUpdate and LateUpdate.
            foreach (var mb in snap)
                if (mb.started && Runs(mb)) Call(mb, "Update", out _);

            RunInvokes();
            StepCoroutines();

            foreach (var mb in snap)
                if (!mb.destroyed && mb.go.activeInHierarchy && HasRenderer(mb.go) && Method(mb.GetType(), "OnWillRenderObject") is not null)
                    Call(mb, "OnWillRenderObject", out _);

            // OnGUI runs once per frame here, while Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            foreach (var mb in snap)
                if (mb.started && Runs(mb) && Method(mb.GetType(), "OnGUI") is not null)
                {
                    GUI.matrix = Matrix4x4.identity;
                    Call(mb, "OnGUI", out _);
                }
            GUI.EndFrame();

            FlushDestroys();
            if (pendingLevel is not null)
            {
                string l = pendingLevel;
                pendingLevel = null;
                LoadScene(l);
            }
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / Time.FrameStep));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Click(float guiX, float guiY) => Input.clicks.Enqueue(new Vector2(guiX, guiY));
        public static void Key(KeyCode k) => Input.pendingKeys.Add(k);
        public static void Type(string text) => Input.texts.Enqueue(text ?? "");
        public static void SetScreen(int w, int h) => Screen.Set(w, h);
        public static IEnumerable<GameObject> Objekte() => objects.Where(g => !g.destroyed).ToList();

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed) DestroyNow(g);
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            pendingLevel = null;
            invokes.Clear();
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
            Time.Reset();
            Application.targetFrameRate = -1;
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.ResetMemory();
            Resources.Reset();
            Screen.Set(480, 800);
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Random.Reseed();
        }

        public static void ReadSettingsFromEnvironment()
        {
            string v = Environment.GetEnvironmentVariable("SPIEL_PREFS");
            if (!string.IsNullOrEmpty(v)) PrefsPath = v;
            v = Environment.GetEnvironmentVariable("SPIEL_RESOURCES");
            if (!string.IsNullOrEmpty(v)) ResourcesPath = v;
            v = Environment.GetEnvironmentVariable("SPIEL_HOSTS");
            if (!string.IsNullOrEmpty(v))
                foreach (string pair in v.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    int i = pair.IndexOf('=');
                    if (i > 0) Hosts[pair.Substring(0, i).Trim()] = pair.Substring(i + 1).Trim();
                }
            v = Environment.GetEnvironmentVariable("SPIEL_SEED");
            if (!string.IsNullOrEmpty(v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int s)) Seed = s;
        }

        // ---- internals: objects ----
        internal static void Register(Component c)
        {
            c.order = nextOrder++;
            components.Add(c);
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;

        static bool HasRenderer(GameObject g)
        {
            foreach (var c in g.comps) if (c is Renderer r && r.enabled) return true;
            return false;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                // Only Awake is sent, while Unity also calls OnEnable right after Awake on an
                // enabled component, which this code does not do.
                Call(mb, "Awake", out _);
            }
        }

        // Awake for everything in g's subtree that is active and not yet awake.
        internal static void AwakeTree(GameObject g)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (var c in g.comps.ToArray()) Awake(c);
            foreach (var k in g.tr.kids.ToArray()) AwakeTree(k.go);
        }

        internal static GameObject FindObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (var g in objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.tr;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.par;
                    ok = t is not null && t.go.name == parts[i];
                }
                if (ok && rooted && t.par is not null) ok = false;
                if (ok) return g;
            }
            return null;
        }

        internal static void RequestLevel(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Level '" + name + "' couldn't be loaded because it is not registered.");
            pendingLevel = name;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            if (pendingDestroy.Count == 0) return;
            var list = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var o in list) DestroyNow(o);
            Sweep();
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here when an object or component is destroyed,
        /// unlike Unity, which calls both on the destroyed behaviours.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var k in g.tr.kids.ToArray()) DestroyNow(k.go);
                foreach (var c in g.comps) c.destroyed = true;
                g.tr.par?.kids.Remove(g.tr);
                g.tr.par = null;
                g.destroyed = true;
            }
            else if (o is Transform t)
                Debug.LogError("Destroying the transform component is not allowed (" + t.name + ").");
            else if (o is Component c)
            {
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            invokes.RemoveAll(e => e.dead || e.owner.destroyed);
        }

        // ---- internals: Instantiate ----
        internal static Object Clone(Object original, Vector3 pos, Quaternion rot)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null)
            {
                Object copy = original.ShallowCopy();
                copy.destroyed = false;
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject root = CopyTree(src, null, map, made);
            root.name = src.name + "(Clone)";
            root.tr.lp = pos;
            root.tr.lr = rot.Normalized();
            foreach (var c in made) Repoint(c, map);
            if (root.activeInHierarchy) AwakeTree(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            g.selfActive = src.selfActive;
            map[src] = g;
            map[src.tr] = g.tr;
            g.tr.lp = src.tr.lp;
            g.tr.lr = src.tr.lr;
            g.tr.ls = src.tr.ls;
            if (parent is not null) { g.tr.par = parent; parent.kids.Add(g.tr); }
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)c.ShallowCopy();
                copy.destroyed = false;
                copy.go = g;
                copy.ResetCopy();
                g.comps.Add(copy);
                Register(copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (var k in src.tr.kids) CopyTree(k.go, g.tr, map, made);
            return g;
        }

        // Fields of the copy that point into the original's hierarchy now point at their counterparts.
        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (System.Type t = c.GetType(); t is not null && t.Assembly != engine; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    object v = f.GetValue(c);
                    if (v is Object o)
                    {
                        if (map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    }
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        if (copy.Rank == 1 && !copy.GetType().GetElementType().IsValueType)
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var n)) copy.SetValue(n, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                        f.SetValue(c, copy);
                    }
                }
        }

        // ---- internals: messages ----
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        static MethodInfo Method(System.Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (System.Type t = type; t is not null && t != typeof(MonoBehaviour) && m is null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                                null, System.Type.EmptyTypes, null);
            methods[(type, name)] = m;
            return m;
        }

        // Calls a parameterless method by name; an exception is logged and ends only this call.
        internal static object Call(MonoBehaviour mb, string name, out bool found)
        {
            MethodInfo m = Method(mb.GetType(), name);
            found = m is not null;
            if (m is null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogError(e); }
            return null;
        }

        // ---- internals: Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + Math.Max(0f, delay), rate = rate, frame = Time.frameCount });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (var e in invokes)
                if (ReferenceEquals(e.owner, mb) && (method is null || e.method == method)) e.dead = true;
        }

        // Due on game time, at the earliest in the frame after the call; they also fire on inactive objects.
        static void RunInvokes()
        {
            double now = Time.time + 1e-4; // float rounding of due times
            var due = invokes.Where(e => !e.dead && e.frame < Time.frameCount && e.due <= now).OrderBy(e => e.due).ToList();
            foreach (var e in due)
            {
                if (e.dead) continue;
                if (e.owner.destroyed) { e.dead = true; continue; }
                if (e.rate < 0f) e.dead = true;
                else { e.due += e.rate; e.frame = Time.frameCount; }
                Call(e.owner, e.method, out bool found);
                if (!found)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            invokes.RemoveAll(e => e.dead);
        }

        // ---- internals: coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine is null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return new Coroutine { done = true };
            }
            var c = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastStep = Time.frameCount;
            c.wait = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (c.done) return;
            if (!more) { Finish(c); return; }
            object y = c.routine.Current;
            // Only a Coroutine or a WWW makes the routine wait. Any other yielded value,
            // WaitForSeconds included, resumes it on the next frame, whereas Unity waits out the
            // given time.
            if (y is Coroutine || y is WWW) c.wait = y;
        }

        // Ends c; coroutines waiting for it resume at once.
        static void Finish(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            foreach (var w in coroutines.ToArray())
                if (!w.done && ReferenceEquals(w.wait, c))
                {
                    if (Alive(w)) Step(w);
                    else Finish(w);
                }
        }

        static bool Alive(Coroutine c) => !c.owner.destroyed && c.owner.go.activeInHierarchy;

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Alive(c)) { Finish(c); continue; }
                if (c.lastStep == Time.frameCount) continue;
                if (c.wait is Coroutine w && !w.done) continue;
                // The whole frame blocks here until the download ends or 12 seconds pass. Unity
                // never blocks and checks the request again on each frame instead.
                if (c.wait is WWW www && !www.isDone) www.WaitDone();
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutinesBelow(GameObject g)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && !c.owner.go.activeInHierarchy) Finish(c);
        }
    }
}
