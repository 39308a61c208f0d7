// Stand-in for Unity's engine (UnityEngine.Object): names, Unity's == null for destroyed objects, Instantiate, Destroy, Find.
namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && (object)c.go != null ? c.go.name : objName; }
            set { if (this is Component c && (object)c.go != null) c.go.name = value; else objName = value; }
        }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { EngineLoop.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (!IsNull(g)) g.transform.root.go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (g is T t) return t;
                foreach (Component c in g.comps) if (c is T ct) return ct;
            }
            return null;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, true, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, false, (position, rotation)); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
    }
}
