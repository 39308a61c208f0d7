// Runs the game as the start joins it: a fresh engine, the start's scene table and its commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected Play()
    {
        EngineHost.Reset();
        EngineHost.PrefsPath = null;
        Scenes.Register();
    }

    /// <summary>Loads scene 0 (the splash with the managers) and then the named scene.</summary>
    protected void Start(string scene = null, int firstStart = 1)
    {
        PlayerPrefs.SetInt(Constants.FIRST_START, firstStart);
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        if (scene != null)
            Run("load " + scene);
    }

    /// <summary>Runs the start's commands, one a line.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Run(line);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static int Coins => PlayerPrefs.GetInt(Constants.COINS);
    protected static int Xp => PlayerPrefs.GetInt(Constants.XP_LEVEL);
    protected static bool Active(string name) => EngineHost.Find(name).activeInHierarchy;
    protected static T Find<T>(string name) where T : Component => EngineHost.Find(name).GetComponent<T>();

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected static string Output(params string[] lines)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Run(lines); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
    }
}
