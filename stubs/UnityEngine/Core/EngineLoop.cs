// Stand-in for Unity's engine (the player loop): object registry, messages by reflection, activation, destroy, one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineLoop
    {
        internal static event Action FrameStart;
        internal static event Action FixedStepEnd;
        internal static event Action FrameEnd;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int hold;
        internal static bool Live { get { return hold == 0; } }
        static int serials;
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject g) { g.serial = ++serials; objects.Add(g); }
        internal static int Serial { get { return serials; } }

        internal static IEnumerable<T> All<T>() where T : Component
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed)
                    foreach (Component c in g.comps.ToArray())
                        if (c is T t && !c.destroyed) yield return t;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.comps) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void Report(Exception ex)
        {
            if (ex is TargetInvocationException t && t.InnerException != null) ex = t.InnerException;
            EngineHost.Exceptions.Add(ex);
            Debug.LogException(ex);
        }
        internal static void Safe(Action a) { try { a?.Invoke(); } catch (Exception ex) { Report(ex); } }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg != null && pt.IsInstanceOfType(arg) ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                object r = m.Invoke(b, args);
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // Awake and Update included. Unity does this only for Start and for event messages
                // such as collision ones, never for Awake or Update.
                if (r is IEnumerator e) b.StartCoroutine(e);
                return r;
            }
            catch (Exception ex) { Report(ex); return null; }
        }

        internal static void SendMessage(GameObject go, string method, object arg = null)
        {
            if (Object.IsNull(go)) return;
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Call(mb, method, arg);
        }

        internal static void Broadcast(string method, object arg = null)
        {
            foreach (MonoBehaviour b in Behaviours()) if (!b.destroyed) Call(b, method, arg);
        }

        internal static void WakeBehaviour(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
                // A UI object is laid out as it is enabled.
                if (mb.go.transform is RectTransform) Call(mb, "OnRectTransformDimensionsChange");
            }
        }
        internal static void WakeObject(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.destroyed) WakeBehaviour(mb);
            }
        }
        static void WakeTree(GameObject g)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            WakeObject(g);
            foreach (Transform k in g.transform.kids.ToArray()) WakeTree(k.go);
        }
        static void SleepTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour mb)
                {
                    Routines.StopAll(mb);
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                }
            foreach (Transform k in g.transform.kids.ToArray()) if (k.go.activeFlag) SleepTree(k.go);
        }
        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (!Live) return;
            if (nowActive) WakeTree(g); else SleepTree(g);
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!Live || (object)mb.go == null || !mb.go.activeInHierarchy || !mb.awoken) return;
            if (mb.enabled && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
            else if (!mb.enabled && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }
        internal static void WakeNew(int afterSerial)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.serial > afterSerial && !g.destroyed && g.activeInHierarchy) WakeObject(g);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!Object.IsNull(obj)) doomed.Add((obj, Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject g)
            {
                var tree = new List<GameObject>();
                Gather(g, tree);
                foreach (GameObject o in tree)
                    foreach (Component c in o.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                foreach (GameObject o in tree)
                    foreach (Component c in o.comps.ToArray())
                        if (c is MonoBehaviour mb) EndBehaviour(mb);
                foreach (GameObject o in tree)
                {
                    o.destroyed = true;
                    foreach (Component c in o.comps) c.destroyed = true;
                }
                g.transform.parentT?.kids.Remove(g.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here. Unity refuses too, but it also
                // logs an error saying to destroy the GameObject instead.
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                    EndBehaviour(mb);
                }
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }
        static void EndBehaviour(MonoBehaviour mb)
        {
            Routines.StopAll(mb);
            Routines.CancelInvoke(mb);
            if (mb.awoken) Call(mb, "OnDestroy");
        }
        static void Gather(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform k in g.transform.kids) Gather(k.go, into);
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, message);
        }
        static void Components(bool fixedStep)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.comps.ToArray())
                {
                    if (c.destroyed || (c is Behaviour b && !b.enabled)) continue;
                    try { if (fixedStep) c.EngineFixedStep(); else c.EngineUpdate(); }
                    catch (Exception ex) { Report(ex); }
                }
            }
        }

        internal static void Frame()
        {
            Time.Advance();
            Safe(FrameStart);
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.started || !b.awoken || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = any = true;
                    Call(b, "Start");
                }
                if (!any) break;
            }
            // This runs at most one fixed step per frame, and none while timeScale is 0. Unity
            // instead runs as many FixedUpdate steps as fixedDeltaTime fits into the elapsed time,
            // which can be zero or several in one frame.
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
                Components(true);
                Safe(FixedStepEnd);
                Routines.Run(Routines.Phase.Fixed);
            }
            Components(false);
            Each("Update");
            Routines.Run(Routines.Phase.Update);
            Each("LateUpdate");
            // OnGUI is called once per frame here, with no event handling. Unity calls it once per
            // GUI event, such as layout and repaint, so usually several times a frame.
            Each("OnGUI");
            Routines.Run(Routines.Phase.EndOfFrame);
            Safe(FrameEnd);
            // Queued destroys happen only after the end-of-frame coroutines and FrameEnd. Unity
            // does delayed destruction after the current Update loop and before rendering, so
            // before WaitForEndOfFrame resumes.
            foreach (var d in doomed.ToArray())
                if (d.due <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
            SceneManagement.SceneManager.EndOfFrame();
            PlayerPrefs.Flush();
        }

        internal static void Clear()
        {
            hold = 0;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && (object)g.transform.parentT == null) DestroyNow(g);
            objects.Clear();
            doomed.Clear();
            Routines.Clear();
        }
    }
}
