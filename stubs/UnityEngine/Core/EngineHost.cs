// Stand-in for Unity's engine (the player that hosts the game): the host's scene table, frames, the app's pause and resume, PlayerPrefs file and reset.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string PrefsPath;
        public static Func<string, Type> ResourceType;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        internal static event Action Resetting;

        public static void AddScene(string name, Action builder) { SceneManager.Add(name, builder); }
        public static void Frame() { EngineLoop.Frame(); }
        public static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }
        public static void Seconds(float s) { Frames((int)Math.Round(s / Time.Step)); }
        public static void Pause(bool pause) { EngineLoop.Broadcast("OnApplicationPause", pause); }
        public static SortedDictionary<string, object> Prefs() { return PlayerPrefs.Copy(); }

        /// <summary>
        /// Unlike Unity's GameObject.Find, which returns only active objects, this prefers an
        /// active object of that name but falls back to an inactive one.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject inactive = null;
            foreach (GameObject g in EngineLoop.objects)
                if (!g.destroyed && g.name == name)
                {
                    if (g.activeInHierarchy) return g;
                    inactive ??= g;
                }
            return inactive;
        }
        public static Component FindActive(Type type)
        {
            foreach (Component c in EngineLoop.All<Component>())
                if (type.IsInstanceOfType(c) && (c is Behaviour b ? b.isActiveAndEnabled : c.go.activeInHierarchy)) return c;
            return null;
        }

        public static void Reset()
        {
            EngineLoop.Clear();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Time.Reset();
            EngineLoop.Safe(Resetting);
            Exceptions.Clear();
        }
    }
}
