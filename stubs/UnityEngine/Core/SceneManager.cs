// Stand-in for Unity's engine (UnityEngine.SceneManagement): a scene table the host fills with builders; loads happen at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single is defined here; Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action builder)> table = new List<(string, Action)>();
        static Scene active = new Scene(null);
        static int pending = -1;
        static AsyncOperation pendingOp, asyncOp;
        static bool playerStarted;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// The index is ignored and the active scene is always returned, whereas Unity returns the
        /// loaded scene at that index and throws for an index out of range.
        /// </summary>
        public static Scene GetSceneAt(int index) { return active; }

        internal static void Add(string name, Action builder) { table.Add((name, builder)); }

        static int IndexOf(string name)
        {
            int i = table.FindIndex(s => s.name == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }
        static bool Valid(int index)
        {
            if (index >= 0 && index < table.Count) return true;
            if (index >= 0) Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build settings");
            return false;
        }

        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return;
            pending = sceneBuildIndex;
            pendingOp = null;
            asyncOp = null;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return null;
            asyncOp = new AsyncOperation { sceneIndex = sceneBuildIndex };
            return asyncOp;
        }

        internal static void EndOfFrame()
        {
            if (pending < 0 && asyncOp != null)
            {
                // Progress is simulated, rising by 0.3 each frame up to 0.9 and then waiting for
                // allowSceneActivation; Unity reports the real loading progress.
                if (asyncOp.progress < 0.9f) asyncOp.progress = Math.Min(0.9f, asyncOp.progress + 0.3f);
                else if (asyncOp.allowSceneActivation) { pending = asyncOp.sceneIndex; pendingOp = asyncOp; asyncOp = null; }
            }
            if (pending < 0) return;
            int index = pending;
            AsyncOperation op = pendingOp;
            pending = -1;
            pendingOp = null;
            foreach (GameObject g in EngineLoop.objects.ToArray())
                if (!g.destroyed && !g.keep && (object)g.transform.parentT == null) EngineLoop.DestroyNow(g);
            active = new Scene(table[index].name);
            Console.WriteLine("[Scene] " + active.name + " loaded");
            int before = EngineLoop.Serial;
            EngineLoop.hold++;
            try
            {
                EngineLoop.Safe(table[index].builder);
                var fresh = new List<Component>();
                foreach (GameObject g in EngineLoop.objects.ToArray())
                    if (g.serial > before) fresh.AddRange(g.comps);
                Placeholders.Fill(fresh);
            }
            finally { EngineLoop.hold--; }
            EngineLoop.WakeNew(before);
            if (op != null) { op.progress = 1f; op.isDone = true; }
            if (sceneLoaded != null)
                foreach (Action<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
                    EngineLoop.Safe(() => h(active, LoadSceneMode.Single));
            if (!playerStarted) { playerStarted = true; EngineLoop.Broadcast("OnApplicationPause", false); }
        }

        internal static void Reset()
        {
            table.Clear();
            active = new Scene(null);
            pending = -1;
            pendingOp = asyncOp = null;
            sceneLoaded = null;
            playerStarted = false;
        }
    }
}
