// Jobs 30-33, 39, 40 (mini-games menu, mini-games 1-3, their interstitials, RateMe) and the mini-games' score rules.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGames123Tests : Play
{
    const string Gui = "press MiniGame1GUIManager.", Mg2 = "press MiniGame2UIManager.", Mg3 = "press MiniGame3GameScene.";

    static float Energy => PlayerPrefs.GetFloat(Constants.LIVINGROOM_ENERGY);

    /// <summary>Mini-game 1 from Play: the first touch arms the input, then each cycle holds 1.5 s (up) and lets go 1.5 s (down).</summary>
    static void Mg1Run(int cycles)
    {
        Run(Gui + "OnPlayButtonClicked", "tap 400 600");
        for (int i = 0; i < cycles; i++)
            Run("down 400 600", "wait 1.5", "up", "wait 1.5");
    }

    /// <summary>Mini-game 3 after Play: each I piece (x 3..6) is moved by steps (- left, + right) and dropped.</summary>
    static void DropPieces(params int[] steps)
    {
        Run("wait 1.8");
        foreach (int step in steps)
        {
            for (int i = 0; i < Math.Abs(step); i++)
                Run("down 60 100", Mg3 + (step < 0 ? "OnButton_Left" : "OnButton_Right"), "up");
            Run(Mg3 + "OnButtonDown_PointerDown", "wait 1");
        }
    }

    [Fact]
    public void MenuLoadsAGameAndOpensAStorePage()
    {
        Start(Constants.MINIGAMES);
        string log = Output("press MiniGames.OnButton_OpenApp com.other.game", "press MiniGames.OnButton_MiniGame2", "frames 3");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.other.game", log);
        Assert.Equal(Constants.MINI_GAME_2, Scene);
    }

    [Fact]
    public void MiniGame1ShopRunCrashReviveAndPayout()
    {
        PlayerPrefs.SetInt("MiniGame1Coins", 347);
        Start(Constants.MINI_GAME_1);
        int coins = Coins;
        // 347 - 250 leaves 97, too few for ExtraSpeed (100); the run's three coins make it 100.
        Run(Gui + "OnMenuButtonClicked", Gui + "OnShopButtonClicked", Gui + "BuyPowerUp 4", Gui + "BuyPowerUp 1", "key Escape", "key Escape");
        Assert.Equal("1", Find<UnityEngine.UI.Text>("shopItemsAmmount3").text);
        Assert.Equal("0", Find<UnityEngine.UI.Text>("shopItemsAmmount0").text);
        Mg1Run(6);
        Run("wait 5");
        Assert.True(Active("ReviveIcon"));
        Run(Gui + "UsePowerUp 4", "wait 8");
        int best = PlayerPrefs.GetInt("MiniGame1BestDistance");
        Assert.InRange(best, 150, 299);
        Assert.Equal(coins + best / 150, Coins);
        Assert.Equal(30f, Energy);
        Assert.Equal(5, Xp);
        Assert.Equal(100, PlayerPrefs.GetInt("MiniGame1Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("MiniGame1Shield"));
        Assert.Equal("3", Find<UnityEngine.UI.Text>("coinAmmountPlayPage").text);
        Assert.Equal(0, PlayerPrefs.GetInt("MiniGame1Revive"));
        Assert.True(Active("pausePanel"));
        Run(Gui + "ConfirmationButtonYesClicked", "frames 2", Gui + "OnMenuButtonClicked", Gui + "OnShopButtonClicked");
        Assert.Equal("100", Find<UnityEngine.UI.Text>("coinAmmountShop").text);
        Run(Gui + "BuyPowerUp 1");
        Assert.Equal(0, PlayerPrefs.GetInt("MiniGame1Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("MiniGame1ExtraSpeed"));
    }

    [Fact]
    public void MiniGame2PlayMoveAndGameOverAfterAMinute()
    {
        Start(Constants.MINI_GAME_2);
        Run(Mg2 + "OnToggle_Music false", Mg2 + "OnButton_Play", Mg2 + "OnButton_Left", Mg2 + "OnButton_Up", Mg2 + "OnButton_Up", "wait 59");
        Assert.False(Active("gameOverPanel"));
        Run("wait 1.2");
        Assert.True(Active("gameOverPanel"));
        Assert.False(Active("backgroundMusic"));
        Assert.Equal("3", Find<UnityEngine.UI.Text>("gameoverScoreText").text);
        Assert.Equal("3", Find<UnityEngine.UI.Text>("gameOverHighScoreText").text);
        Assert.Equal(0, PlayerPrefs.GetInt(MiniGame2Constants.MUSIC));
        // A round left for the menu ends: no game over later and no best score from it.
        Run(Mg2 + "OnButton_Replay", Mg2 + "OnButton_Up", Mg2 + "OnButton_Up", Mg2 + "OnButton_Up", Mg2 + "OnButton_Up", Mg2 + "OnButton_Quit", Mg2 + "OnButton_QuitYes", "wait 61");
        Assert.True(Active("mainPanel") && !Active("gameOverPanel"));
        Assert.Equal(3, PlayerPrefs.GetInt(MiniGame2Constants.HIGH_SCORE));
    }

    [Fact]
    public void MiniGame3ClearsTwoRowsScoresAndPaysAtGameOver()
    {
        Start(Constants.MINI_GAME_3);
        UnityEngine.Random.InitState(369035); // I, I, I, I, O, O, L
        Run("frames 2", "press MiniGame3UIManager.OnButton_Play");
        DropPieces(-3, 1, -3, 1, 4);
        // Every type of the shape table is rolled, the last (L) too.
        Assert.Equal("L", Find<UnityEngine.UI.Image>("nextShape").sprite.name);
        DropPieces(6);
        Run("wait 1");
        // Level x 10 x rows cleared at once.
        Assert.Equal(20, MiniGame3GameScene.instance.currentScore);
        Assert.Equal(2, MiniGame3GameScene.instance.linesDeleted);
        for (int i = 0; i < 20 && !Active("gameOverPanel"); i++)
            Run(Mg3 + "OnButtonDown_PointerDown", "wait 1");
        Assert.True(Active("gameOverPanel"));
        Assert.Equal("20", Find<UnityEngine.UI.Text>("highScoreText").text);
        Assert.Equal(30f, Energy);
        Assert.Equal(5, Xp);
    }

    // Rule: a side press ends the previous side's auto-repeat, so the piece goes on only in the new direction.
    [Fact]
    public void MiniGame3_NewSidePressEndsTheOldAutoRepeat()
    {
        Start(Constants.MINI_GAME_3);
        Run("frames 2", "press MiniGame3UIManager.OnButton_Play", "wait 1.8");
        float Left() => EngineHost.Find("generatedObjects").GetComponentsInChildren<MiniGame3Box>().Min(b => b._index.x);
        float x = Left();
        Run("down 60 100", Mg3 + "OnButton_Left", "up", "down 60 100", Mg3 + "OnButton_Right", "wait 1", "up");
        // One step left, one right, then three repeats right at 0.3 s each.
        Assert.Equal(x + 3, Left());
    }

    [Fact]
    public void MiniGameReplayShowsAnInterstitialOnEachCountedCall()
    {
        Start(Constants.MINI_GAME_2);
        string[] logs = Enumerable.Range(0, 3).Select(i => Output(Mg2 + "OnButton_Replay")).ToArray();
        Assert.Contains("[Ad] Heyzap interstitial shown", logs[0]);
        Assert.Contains("[Ad] Heyzap interstitial shown", logs[1]);
        Assert.Contains("[Ad] AdMob interstitial shown", logs[2]);
    }

    [Fact]
    public void RateMoreAppsAndShareFromTheMenu()
    {
        Start(Constants.MINIGAMES);
        string log = Output("frames 2", "press RateMe.OnButton_Rate", "press RateMe.OnButton_MoreApps", "press RateMe.OnButton_Share");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=" + Application.identifier, log);
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=Pet+Games", log);
        Assert.Contains("startActivity(android.content.Intent)", log);
    }

    // Rule: mini-game 1 pays distance/150 coins (integer division) and keeps the best distance unless beaten.
    [Fact]
    public void MiniGame1ShortRunPaysNoCoinsAndKeepsAHigherBest()
    {
        PlayerPrefs.SetInt("MiniGame1BestDistance", 1000);
        Start(Constants.MINI_GAME_1);
        int coins = Coins;
        Mg1Run(0);
        Run("wait 6");
        Assert.True(Active("pausePanel"));
        Assert.Equal(coins, Coins);
        Assert.Equal(5, Xp);
        Assert.Equal(1000, PlayerPrefs.GetInt("MiniGame1BestDistance"));
        Assert.Equal("1000M", Find<UnityEngine.UI.Text>("distanceBest").text);
    }

    // Rule: Escape pauses and resumes a run, the sub's animation with it; a revive left unused pays the run when its countdown ends.
    [Fact]
    public void MiniGame1EscapeResumesAndAnUnusedRevivePaysAtTheEnd()
    {
        PlayerPrefs.SetInt("MiniGame1Revive", 1);
        Start(Constants.MINI_GAME_1);
        Run(Gui + "OnPlayButtonClicked", "tap 400 600", "key Escape");
        Assert.True(Active("pausePanel") && !Find<Animator>("Sub").enabled);
        Run("key Escape");
        Assert.True(!Active("pausePanel") && Find<Animator>("Sub").enabled);
        Run("wait 6");
        Assert.True(Active("ReviveIcon"));
        Run("wait 4");
        Assert.True(Active("pausePanel") && !Active("ReviveIcon"));
        Assert.Equal(5, Xp);
        Assert.Equal(30f, Energy);
        Assert.Equal(1, PlayerPrefs.GetInt("MiniGame1Revive"));
    }

    // Rule: mini-game 2's best is saved only when beaten.
    [Fact]
    public void MiniGame2LowerScoreKeepsTheBest()
    {
        PlayerPrefs.SetInt(MiniGame2Constants.HIGH_SCORE, 5);
        Start(Constants.MINI_GAME_2);
        Run(Mg2 + "OnButton_Play", Mg2 + "OnButton_Right", Mg2 + "OnButton_Pause", Mg2 + "OnButton_Right", "wait 70");
        Assert.False(Active("gameOverPanel"));
        Run(Mg2 + "OnButton_Continue", "wait 61");
        Assert.Equal("1", Find<UnityEngine.UI.Text>("gameoverScoreText").text);
        Assert.Equal("5", Find<UnityEngine.UI.Text>("gameOverHighScoreText").text);
        Assert.Equal(5, PlayerPrefs.GetInt(MiniGame2Constants.HIGH_SCORE));
    }

    // Rule: mini-game 1's interstitial shows on every 2nd (Heyzap) and 4th (AdMob) retry, then the count starts again.
    [Fact]
    public void MiniGame1RetryInterstitialOnSecondAndFourthCall()
    {
        Start(Constants.MINI_GAME_1);
        Run(Gui + "OnPlayButtonClicked");
        string[] logs = Enumerable.Range(0, 5).Select(i => Output(Gui + "OnRetryButtonClicked")).ToArray();
        Assert.DoesNotContain("[Ad]", logs[0] + logs[2] + logs[4]);
        Assert.Contains("[Ad] Heyzap interstitial shown", logs[1]);
        Assert.Contains("[Ad] AdMob interstitial shown", logs[3]);
        Assert.Equal(1, PlayerPrefs.GetInt("prefsadcounter1minigame"));
    }
}
