// Stand-in for Unity's engine (UnityEngine.GameObject): components, active tree, tag, layer, Find; placeholder objects add missing engine components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeFlag = true, keep, lenient, asset;
        internal int serial;
        string tagValue = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            comps.Add(new Transform { go = this });
            EngineLoop.Register(this);
        }

        public Transform transform { get { return (Transform)comps[0]; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get { return tagValue; } set { tagValue = value ?? "Untagged"; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return ActiveInTree(true); } }

        internal bool ActiveInTree(bool assetCounts)
        {
            for (Transform t = transform; (object)t != null; t = t.parentT)
                if (!t.go.activeFlag || (assetCounts && t.go.asset)) return false;
            return !destroyed;
        }
        internal bool InAsset
        {
            get { for (Transform t = transform; (object)t != null; t = t.parentT) if (t.go.asset) return true; return false; }
        }

        public void SetActive(bool value)
        {
            if (value == activeFlag) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) return transform is RectTransform r ? r : transform.MakeRect();
            var c = New(type);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb && EngineLoop.Live && activeInHierarchy) EngineLoop.WakeBehaviour(mb);
            return c;
        }

        // A script with only a constructor that takes arguments is still made, as Unity makes it.
        internal static Component New(Type type)
        {
            return (Component)(type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
        }

        static bool Blankable(Type t)
        {
            return t.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return lenient && Blankable(type) ? AddComponent(type) : null;
        }
        public T[] GetComponents<T>() { return Collect<T>(false, true); }

        public T GetComponentInChildren<T>()
        {
            T[] found = Collect<T>(true, false);
            if (found.Length > 0) return found[0];
            return lenient && Blankable(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, true); }

        T[] Collect<T>(bool deep, bool all)
        {
            var list = new List<T>();
            if (deep && !ActiveInTree(false)) return list.ToArray();
            CollectInto(list, deep, all);
            return list.ToArray();
        }
        void CollectInto<T>(List<T> list, bool deep, bool all)
        {
            foreach (Component c in comps)
                if (c is T r && !c.destroyed) { list.Add(r); if (!all) return; }
            if (!deep) return;
            foreach (Transform k in transform.kids)
            {
                if (!k.go.activeFlag) continue;
                k.go.CollectInto(list, true, all);
                if (!all && list.Count > 0) return;
            }
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform.parentT;
                int i = parts.Length - 2;
                for (; i >= 0 && (object)t != null && t.go.name == parts[i]; i--) t = t.parentT;
                if (i < 0 && (!name.StartsWith("/") || (object)t == null)) return g;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in EngineLoop.objects) if (!g.destroyed && g.tagValue == tag && g.activeInHierarchy) return g;
            return null;
        }
    }
}
