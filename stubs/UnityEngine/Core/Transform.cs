// Stand-in for Unity's engine (UnityEngine.Transform, RectTransform): hierarchy and local/world position, rotation, scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> kids = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return (object)parentT == null ? lp : parentT.TransformPoint(lp); }
            set { lp = (object)parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return (object)parentT == null ? lr : parentT.rotation * lr; }
            set { lr = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return (object)parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return (object)parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if ((object)parentT != null) p = parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while ((object)t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return kids.Count; } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsNull(p)) p = null;
            for (Transform t = p; (object)t != null; t = t.parentT) if (t == this) return;
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            parentT?.kids.Remove(this);
            parentT = p;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
            }
            if (was != go.activeInHierarchy) EngineLoop.ActiveChanged(go, !was);
        }

        public Transform GetChild(int index)
        {
            // On a lenient object, a missing index creates placeholder children up to that index,
            // whereas Unity throws for an index out of bounds.
            while (go.lenient && index >= kids.Count && index < 10000)
            {
                var g = new GameObject("Child" + kids.Count) { lenient = true };
                if (go.InAsset) EngineLoop.objects.Remove(g);
                g.transform.SetParent(this, false);
            }
            return kids[index];
        }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform k in t.kids) if (k.go.name == part) { next = k; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public void DetachChildren() { foreach (Transform k in kids.ToArray()) k.SetParent(null, true); }

        public void LookAt(Transform target) { LookAt(target.position); }
        /// <summary>
        /// The up vector is always world up, as in Unity's default, and a zero direction leaves the
        /// rotation unchanged.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        internal RectTransform MakeRect()
        {
            var r = new RectTransform { go = go, parentT = parentT, kids = kids, lp = lp, lr = lr, ls = ls };
            if ((object)parentT != null) parentT.kids[parentT.kids.IndexOf(this)] = r;
            foreach (Transform k in kids) k.parentT = r;
            go.comps[0] = r;
            destroyed = true;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
