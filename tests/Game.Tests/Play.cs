// Runs the game as the start joins it: a fresh engine, the start's scene table and its commands.
using System;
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
    protected static T Find<T>(string name) where T : Component => EngineHost.Find(name).GetComponent<T>();

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
    }
}
