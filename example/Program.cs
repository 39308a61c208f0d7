// The start: does the host's part that Unity's player would do. It fills the scene table, keeps
// PlayerPrefs in a file, loads scene 0 and then runs typed commands (README lists them).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.PrefsPath = Path.GetFullPath("playerprefs");
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        using TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!Commands.Run(line))
            {
                break;
            }
        }
    }
}
