// Stand-in for the game engine: components and assets (Renderer, Collider, Camera, Physics, audio, textures, text).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Animator : Behaviour
    {
        internal readonly System.Collections.Generic.Dictionary<string, bool> bools =
            new System.Collections.Generic.Dictionary<string, bool>();
        /// <summary>
        /// Only stores the value, and no animation states are evaluated, unlike Unity's Animator.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    // Marks an object as hittable by Physics.Raycast.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public override string ToString() => $"Origin: {origin}, Dir: {direction}";
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        // Boxes are world position +- lossyScale/2 on x and z (rotation ignored); the highest box under the ray wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            float bestY = float.NegativeInfinity;
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                bool box = false;
                foreach (var c in g.comps)
                    if (c is BoxCollider b && b.enabled) { box = true; break; }
                if (!box) continue;
                Vector3 p = g.tr.position, s = g.tr.lossyScale;
                Vector3 o = ray.origin, d = ray.direction;
                float dist = 0f;
                if (Math.Abs(d.y) > 1e-6f)
                {
                    dist = (p.y - o.y) / d.y;
                    // Distance is measured to the plane at the box's centre height, so the box's
                    // vertical extent is ignored, unlike a real box test in Unity.
                    if (dist < 0f || dist > maxDistance) continue;
                }
                Vector3 at = o + d * dist;
                if (Math.Abs(at.x - p.x) > Math.Abs(s.x) / 2f || Math.Abs(at.z - p.z) > Math.Abs(s.z) / 2f) continue;
                if (found && p.y <= bestY) continue;
                found = true;
                bestY = p.y;
                hitInfo = new RaycastHit { transform = g.tr };
            }
            return found;
        }
    }

    // Looks straight down (rotation Euler(90, yaw, 0)); orthographic mapping of pixels to world.
    public class Camera : Behaviour
    {
        float? _aspect;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get => _aspect ?? (float)Screen.width / Screen.height; set => _aspect = value; }

        // The enabled camera on the active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                {
                    if (g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
                    foreach (var c in g.comps) if (c is Camera cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        float PixelSize => 2f * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Always maps orthographically, even when orthographic is false, whereas Unity uses
            // the field of view in that case.
            float k = PixelSize;
            Transform t = transform;
            Vector3 o = t.position + t.right * ((pos.x - Screen.width / 2f) * k) + t.up * ((pos.y - Screen.height / 2f) * k);
            return new Ray(o, t.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float k = PixelSize;
            Transform t = transform;
            Vector3 d = world - t.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, t.right) / k,
                               Screen.height / 2f + Vector3.Dot(d, t.up) / k,
                               Vector3.Dot(d, t.forward));
        }
    }

    // Plays for the clip's length in game time.
    public class AudioSource : Behaviour
    {
        bool playing;
        float endTime;
        public AudioClip clip { get; set; }
        public bool isPlaying => playing && Time.time < endTime;

        public void Play()
        {
            if (clip is null) return;
            playing = true;
            endTime = Time.time + clip.length;
        }
        public void Stop() => playing = false;
        internal override void ResetCopy() => playing = false;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Unity offers no public AudioClip constructor, while here name and length are set
        /// directly.
        /// </summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Only the size is kept and no pixel data exists, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; }
    }
}
