// Stand-in for Unity's engine (UnityEngine.Debug, Application): console printing, URLs printed, quit, paths and names.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("[Exception] " + exception); }
    }

    public static class Application
    {
        public static string productName { get { return "Virtual Pet"; } }
        public static string companyName { get { return "Pet Games"; } }
        public static string identifier { get { return "com.petgames.virtualpet"; } }
        public static string dataPath { get { return Path.Combine(Path.GetTempPath(), "virtualpet", "Assets"); } }

        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
        /// <summary>
        /// Unlike Unity, which closes the player, this only sends OnApplicationQuit and saves
        /// PlayerPrefs; the program and its frame loop keep running.
        /// </summary>
        public static void Quit()
        {
            EngineLoop.Broadcast("OnApplicationQuit");
            PlayerPrefs.Flush();
        }
    }
}
