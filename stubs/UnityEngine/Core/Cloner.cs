// Stand-in for Unity's engine (Instantiate and scene placeholders): clones object trees with their serialized fields; fills a new scene's missing references with blanks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool hasParent, (Vector3 pos, Quaternion rot)? pose)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if ((object)src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            bool fromAsset = src.InAsset;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            int before = EngineLoop.Serial;
            GameObject root;
            EngineLoop.hold++;
            try
            {
                root = CopyTree(src, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component sc && !(sc is Transform))
                    {
                        CopyFields(sc, pair.Value, map, false);
                        try { ((Component)pair.Value).EngineClone(sc); } catch (Exception ex) { EngineLoop.Report(ex); }
                    }
                root.name = src.name + "(Clone)";
                if ((object)src.transform.parentT != null && !src.InAsset)
                {
                    root.transform.position = src.transform.position;
                    root.transform.rotation = src.transform.rotation;
                }
                if (hasParent) root.transform.SetParent(parent, false);
                if (pose.HasValue) { root.transform.position = pose.Value.pos; root.transform.rotation = pose.Value.rot; }
                if (fromAsset)
                {
                    var fresh = new List<Component>();
                    foreach (Object o in map.Values) if (o is MonoBehaviour mb) fresh.Add(mb);
                    Placeholders.Fill(fresh);
                }
            }
            finally { EngineLoop.hold--; }
            if (EngineLoop.Live) EngineLoop.WakeNew(before);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { activeFlag = src.activeFlag, tag = src.tag, layer = src.layer, lenient = src.lenient };
            Transform st = src.transform, t = st is RectTransform ? g.transform.MakeRect() : g.transform;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            map[src] = g;
            map[st] = t;
            if ((object)parent != null) { t.parentT = parent; parent.kids.Add(t); }
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = GameObject.New(c.GetType());
                nc.go = g;
                g.comps.Add(nc);
                map[c] = nc;
            }
            foreach (Transform k in st.kids.ToArray()) CopyTree(k.go, t, map);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Object)) continue;
                bool everything = all || t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                    if (!everything && !Serialized(f)) continue;
                    if (Copy(f.GetValue(src), map, 0, out object v)) f.SetValue(dst, v);
                }
            }
        }

        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static bool Copy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o)
            {
                if (map != null && map.TryGetValue(o, out Object m)) result = m;
                return true;
            }
            Type type = value.GetType();
            if (depth > 8) return false;
            if (value is Array a)
            {
                Array na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, depth + 1, out object e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) nl.Add(Copy(item, map, depth + 1, out object e) ? e : null);
                result = nl;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Fields))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && Copy(f.GetValue(value), map, depth + 1, out object e)) f.SetValue(n, e);
                result = n;
                return true;
            }
            return false;
        }
    }

    internal static class Placeholders
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static void Fill(List<Component> start)
        {
            var work = new Queue<Component>(start);
            while (work.Count > 0)
            {
                Component c = work.Dequeue();
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!Cloner.Serialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
                        if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) != null) continue;
                        try { f.SetValue(c, Make(f.FieldType, f.Name, c, work)); }
                        catch (Exception ex) { EngineLoop.Report(ex); }
                    }
            }
        }

        static Object Make(Type type, string name, Component owner, Queue<Component> work)
        {
            if (type == typeof(GameObject)) return Child(name, owner);
            if (typeof(Transform).IsAssignableFrom(type))
                return type == typeof(RectTransform) ? Child(name, owner).AddComponent<RectTransform>() : Child(name, owner).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                // A component type from outside the engine reuses the first live component of that
                // type if one exists, so several fields can end up sharing one object.
                if (type.Assembly != engine)
                    foreach (Component existing in EngineLoop.All<Component>())
                        if (type.IsInstanceOfType(existing)) return existing;
                if (type.IsAbstract) return null;
                Component made = Child(name, owner).AddComponent(type);
                work.Enqueue(made);
                return made;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return Resources.Scriptable(type, null);
            if (type.IsAbstract || type == typeof(Object)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static GameObject Child(string name, Component owner)
        {
            var g = new GameObject(name) { lenient = true };
            g.transform.SetParent(owner.transform, false);
            return g;
        }
    }
}
