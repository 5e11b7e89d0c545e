// Stand-in for the game engine: scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour, Coroutine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null)
                return (a is null || a.destroyed) && (b is null || b.destroyed);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        // Removed at the end of the current frame.
        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);

        // Keeps the root object of obj across Application.LoadLevel.
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g is null) return;
            // Walks up to the root and marks that root. Unity applies DontDestroyOnLoad only to
            // root objects and warns for a child instead of keeping its root.
            Transform t = g.transform;
            while (t.par is not null) t = t.par;
            t.go.keep = true;
        }

        // Components of the given type on active objects, in creation order.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.components)
                if (c is T t && !c.destroyed && c.go.activeInHierarchy) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var c in Engine.components)
                if (c is T t && !c.destroyed && c.go.activeInHierarchy) list.Add(t);
            return list.ToArray();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly Transform tr;
        internal bool selfActive = true;
        internal bool keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.objects.Add(this);
            Engine.Register(tr);
        }

        public Transform transform => tr;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => selfActive;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t is not null; t = t.par)
                    if (!t.go.selfActive) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (value) { if (activeInHierarchy) Engine.AwakeTree(this); }
            else Engine.StopCoroutinesBelow(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Engine.Register(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }

        // By type name (the runtime type or one of its base types).
        public Component GetComponent(string type)
        {
            foreach (var c in comps) if (c.GetType().Name == type) return c;
            foreach (var c in comps)
                for (Type t = c.GetType().BaseType; t is not null; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }

        // Active objects only; "Parent/Child" paths go through the hierarchy.
        public static GameObject Find(string name) => Engine.FindObject(name);
        public static GameObject FindWithTag(string tag)
        {
            foreach (var g in Engine.objects)
                if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal long order;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go?.name; set { if (go is not null) go.name = value; } }
        public string tag { get => go?.tag; set => go.tag = value; }

        public Component GetComponent(string type) => go.GetComponent(type);
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();

        // Clears engine state in a copy made by Instantiate.
        internal virtual void ResetCopy() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here a plain property, so setting it runs no OnEnable or OnDisable, unlike Unity, which
        /// calls them when enabled changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void ResetCopy() { awoken = false; started = false; }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate < 0f ? 0f : repeatRate);
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            object r = Engine.Call(this, methodName, out bool found);
            if (!found) Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return r is IEnumerator e ? StartCoroutine(e) : new Coroutine { done = true };
        }
    }

    // Handle of a running coroutine; yield it to wait until it finished.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int lastStep = -1;
        internal Coroutine() { }
    }
}
