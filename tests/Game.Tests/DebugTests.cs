// Jobs 41-44: the debug scene's Test and Screenshot, notification and connectivity, decorations and helpers.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class DebugTests : Play
{
    /// <summary>
    /// Every test here calls this first, so each starts from the state one second after the Debug
    /// scene loads.
    /// </summary>
    void Open()
    {
        Start("Debug");
        Run("wait 1");
    }

    [Fact]
    public void DebugKeysAndButtons_ChangeCoinsXpEnergyAndPrefs()
    {
        Open();
        Assert.Equal(Constants.LIVINGROOM, Scene);
        Assert.Equal(99999, Coins);
        // These four keys are checked only together: coins go from 99999 to 199998, a rise of
        // 99999, and XP ends at 79.
        Run("key X", "key Escape", "key Q", "key H");
        Assert.Equal(79, Xp);
        Assert.Equal(199998, Coins);
        // Energy is set to 50 first, so the zero read afterwards shows that the A key reset it.
        PlayerPrefs.SetFloat(Constants.GYMROOM_ENERGY, 50);
        Run("key A");
        Assert.Equal(0, PlayerPrefs.GetFloat(Constants.GYMROOM_ENERGY));
        // Output gathers the text logged while V and C run; the call names only need to appear
        // somewhere in it.
        string vibration = Output("key V", "key C");
        Assert.Contains("vibrate(", vibration);
        Assert.Contains("cancel()", vibration);
        Run("key D", "key Space");
        Assert.Equal(0, Coins);
        Assert.Equal(100, PlayerPrefs.GetFloat(Constants.BEDROOM_ENERGY));
        Assert.True(Active("wheelOfFortune"));
        // Starting from the 0 coins left after D, the two buttons together leave 95999 coins and
        // 450 XP.
        Run("press Test.OnButton_AddCoins", "press Test.OnButton_ToggleSize");
        Assert.Equal(95999, Coins);
        Assert.Equal(450, Xp);
        Run("press Test.OnButton_DeletePlayerprefs");
        Assert.Empty(EngineHost.Prefs());
    }

    [Fact]
    public void Screenshot_WritesPngs_AndSpeedKeysChangeTimeScale()
    {
        Open();
        // Any leftover file is deleted first, so the existence check proves this run wrote it.
        string shot = Path.Combine(Application.dataPath, "..", "Screenshots", "480x800_Tall", "0.png");
        if (File.Exists(shot))
            File.Delete(shot);
        Run("key S", "key Z");
        Assert.True(File.Exists(shot));
        // This file has a bare name, so it lands in the working directory; both files are removed
        // so later runs find neither.
        Assert.True(File.Exists("2.png"));
        File.Delete(shot);
        File.Delete("2.png");
        Assert.Equal(2, PlayerPrefs.GetInt("StartNumberzaScreenshotove"));
        // Both Equals presses are checked only together, at 3, and the single Minus then lowers
        // the scale by one.
        Run("key Equals", "key Equals");
        Assert.Equal(3, Time.timeScale);
        Run("key Minus");
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void Notification_CallsAndroid_AndConnectivityRetries()
    {
        Open();
        // Eight seconds lets the connectivity check fail and start its retry; searching only the
        // text after the failure requires the retry line to come after it.
        string log = Output("wait 8");
        Assert.Contains("Internet is False", log);
        Assert.Contains("Started Coroutine and waiting", log.Substring(log.IndexOf("Internet is False")));
        Assert.Contains("AlarmReceiver.setNotification(1, Hungry, FeedMe, 30)", Output("press NotificationManager.SetNotification 1 Hungry FeedMe 30"));
    }

    [Fact]
    public void Decorations_EachDoItsOneThing()
    {
        Open();
        Assert.Equal(new Vector3(720, 1280, 1), EngineHost.Find("StretchImage").transform.localScale);
        Assert.NotEqual(Color.white, Find<Text>("TextColor").color);
        Assert.Equal("View1", EngineHost.Find("SimpleActivatorMenu").GetComponentInChildren<GUIText>().text);
        Assert.Equal(100, EngineHost.Find("SmoothFollow").transform.position.x);
        Assert.Equal(5, Find<HorizontalLayoutGroup>("LayoutFixer").padding.bottom);
        Run("press FingerMove.MoveToObject FingerTarget");
        Assert.True(Find<Button>("FingerTarget").interactable);
        Run("press Ball.brokeScreen", "press AnimationTrigger.AnimateParrot", "press UnityStandardAssets.Utility.SimpleActivatorMenu.NextCamera");
        Assert.True(Active("brokenGlass"));
        Assert.Equal("TransitLeft", Find<Animator>("Parrot").HostStateName);
        Assert.True(Active("View2"));
        Assert.False(Active("View1"));
        Find<AnimationTrigger>("Monkey").AnimationMonkey();
        Assert.Equal("Jump", Find<Animator>("Monkey").HostStateName);
        // The angle is read before the wait so the turn is checked against it; modulo 360 keeps
        // the expectation in range, e.g. 300 + 90 gives 30, and precision 1 compares to one
        // decimal place.
        float angle = Find<Transform>("ObjectRotate").eulerAngles.z;
        Run("wait 1.5");
        Assert.True(Active("TimedTarget"));
        Assert.Null(EngineHost.Find("TimedObjectDestructor"));
        Assert.Equal((angle + 90) % 360, Find<Transform>("ObjectRotate").eulerAngles.z, 1);
        Run("wait 12");
        Assert.False(Active("FlashImage"));
        // The burst is polled every half second, at most 60 times (30 s), stopping as soon as it
        // plays, so its exact timing need not be known.
        bool burst = false;
        for (int i = 0; i < 60 && !burst; i++)
        {
            Run("wait 0.5");
            burst = Find<ParticleSystem>("Bursts").isPlaying;
        }
        Assert.True(burst);
        Run("press Ball.fixScreen", "wait 3.5");
        Assert.False(Find<ParticleSystem>("Bursts").isPlaying);
        Assert.False(Active("brokenGlass"));
    }
}
