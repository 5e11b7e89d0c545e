// Stand-in for the game engine: Transform (hierarchy, local/world position, rotation, scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();

        internal Transform() { }

        internal Matrix4x4 LocalToWorld =>
            par is null ? Matrix4x4.TRS(lp, lr, ls) : par.LocalToWorld * Matrix4x4.TRS(lp, lr, ls);

        // ---- hierarchy ----
        public Transform parent { get => par; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && (ReferenceEquals(p, this) || p.IsBelow(this))) return;
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if (p is null) ls = wsc;
                else
                {
                    Vector3 ps = p.lossyScale;
                    ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
                }
            }
            if (go.activeInHierarchy) Engine.AwakeTree(go);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        internal bool IsBelow(Transform t)
        {
            for (Transform x = par; x is not null; x = x.par) if (ReferenceEquals(x, t)) return true;
            return false;
        }

        // ---- position, rotation, scale ----
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value.Normalized(); }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => par is null ? lp : par.LocalToWorld.MultiplyPoint(lp);
            set => lp = par is null ? value : par.LocalToWorld.Inverse().MultiplyPoint(value);
        }
        public Quaternion rotation
        {
            get => par is null ? lr : (par.rotation * lr).Normalized();
            set => lr = (par is null ? value : Quaternion.Inverse(par.rotation) * value).Normalized();
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 lossyScale => par is null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        // ---- movement ----
        // Along the own axes.
        public void Translate(Vector3 t) => position = position + rotation * t;
        public void Rotate(Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude < 1e-6f) return;
            rotation = Quaternion.LookRotation(d, Vector3.up);
        }
    }
}
