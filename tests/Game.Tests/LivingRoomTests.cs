// Jobs 1-13 (splash, HUD, living room) and their rules, run through the start's scene table and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LivingRoomTests : Play
{
    static string Text(string name) => Find<Text>(name).text;
    /// <summary>
    /// Reads the current state name from the Animator on Character, which the tests compare with
    /// the names in Constants.
    /// </summary>
    static string State => Find<Animator>("Character").HostStateName;
    /// <summary>
    /// Read fresh from prefs on each use, so every assert sees the stored value at that moment.
    /// </summary>
    static float Energy => PlayerPrefs.GetFloat(Constants.LIVINGROOM_ENERGY);
    /// <summary>
    /// The music source on Managers, which every music check reads.
    /// </summary>
    static AudioSource Music => Find<AudioSource>("Managers");

    /// <summary>
    /// Starts the living room and waits one second so its start-up has run before any press.
    /// </summary>
    void Room()
    {
        Start(Constants.LIVINGROOM);
        Run("wait 1");
    }

    [Theory]
    [InlineData(0, 0, Constants.TUTORIAL)]
    [InlineData(1, 0, Constants.LIVINGROOM)]
    [InlineData(1, 1, Constants.BEDROOM)]
    public void Splash_ShowsNextAfterLoading_ThenOpensTheFirstScene(int firstStart, int sleeping, string scene)
    {
        // Only the third case sets the sleeping flag: firstStart 0 leads to the tutorial, 1 to the
        // living room, and 1 with sleeping to the bedroom.
        if (sleeping == 1)
            PlayerPrefs.SetInt(Constants.IS_SLEEPING, 1);
        Start(null, firstStart);
        // The Next button and the loading image are shown and hidden by scale, not by active
        // state: Next goes from zero scale to one after six seconds while the loading image goes
        // to zero.
        Assert.Equal(Vector3.zero, EngineHost.Find("btnNext").transform.localScale);
        Run("wait 6");
        Assert.Equal(Vector3.one, EngineHost.Find("btnNext").transform.localScale);
        Assert.Equal(Vector3.zero, EngineHost.Find("loadingImage").transform.localScale);
        Run("press Hide_Splash.OnButton_Next", "wait 1");
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void SplashPermissionDenied_ShowsThePanel_OkOpensSettings_AndItAsksAgainOnReturn()
    {
        // Denied when the splash asks at the start; then granted in the settings screen.
        System.Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS", "deny");
        Start();
        // The variable is cleared right after Start, so only the request made at start-up is
        // denied and the one after resume is granted.
        System.Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS", null);
        Run("wait 6");
        Assert.Equal(Vector3.one, EngineHost.Find("panelPermissions").transform.localScale);
        Assert.Equal(Vector3.zero, EngineHost.Find("btnNext").transform.localScale);
        // OK must log a startActivity call; pause is sent here so that resume below acts as the
        // return from the settings screen.
        Assert.Contains("startActivity", Output("press Hide_Splash.OnButton_OK", "wait 1", "pause"));
        Assert.Equal(Vector3.zero, EngineHost.Find("panelPermissions").transform.localScale);
        Assert.Contains("permission granted", Output("resume", "wait 6"));
        Assert.Equal(Vector3.one, EngineHost.Find("btnNext").transform.localScale);
    }

    [Fact]
    public void SplashHint_ChangesOnEachPress()
    {
        // Each hint press must give a text different from the previous one, and never empty.
        Start();
        Run("press Hide_Splash.OnButton_Hint");
        string first = Text("textHint");
        Run("press Hide_Splash.OnButton_Hint");
        Assert.NotEqual(first, Text("textHint"));
        Assert.NotEqual("", first);
    }

    [Fact]
    public void LoadLevel_MovesRooms_AndTheMusicFollows()
    {
        Room();
        Assert.True(Music.isPlaying);
        // Each room sets its own music: the bedroom plays sleep, MiniGame1 stops the music, and
        // loading the living room again plays backgroundMusic.
        Run("press UIButtonHandler.OnButton_LoadLevel BedRoom", "wait 1");
        Assert.Equal(Constants.BEDROOM, Scene);
        Assert.Equal("sleep", Music.clip.name);
        Run("press UIButtonHandler.OnButton_LoadLevel MiniGame1", "wait 1");
        Assert.False(Music.isPlaying);
        Run("load LivingRoom", "wait 1");
        Assert.Equal("backgroundMusic", Music.clip.name);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void Settings_SaveSoundAndMusic_AndStopOrStartTheMusic()
    {
        Room();
        // Music and sound off are each stored as 0 and the music stops; turning music back on
        // stores 1 and restarts it.
        Run("press UIButtonHandler.OnButton_Settings", "press UIButtonHandler.OnToggle_Music false", "press UIButtonHandler.OnToggle_Sound false");
        Assert.True(Active("settingsPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.MUSIC));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.SOUND));
        Assert.False(Music.isPlaying);
        Run("press UIButtonHandler.OnToggle_Music true");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.MUSIC));
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void Hud_ShowsCoinsEnergyAndXp()
    {
        Room();
        // One rabbit action pays 5 coins; the HUD fills are compared with energy and XP divided by
        // 100, so 18 energy would show as 0.18, and XP below 100 shows level 0.
        Run("press LivingRoom.OnButton_TurningIntoRabbit", "wait 3");
        Assert.Equal("5", Text("coinsText"));
        Assert.Equal(Energy / 100f, EngineHost.Find("livingRoomButton").GetComponentInChildren<Image>().fillAmount);
        Assert.Equal(Xp / 100f, Find<Image>("imageXpFill").fillAmount);
        Assert.Equal("0", Text("textXpLevel"));
        Assert.False(Active("levelCompletedPanel"));
    }

    [Fact]
    public void PurchasePanel_BuysTheItem_ThenItPlays()
    {
        // With 150 coins the first Scared press asks 100 and Buy leaves 50 and closes the panel;
        // the second press plays the action, which then pays 5, giving 55.
        PlayerPrefs.SetInt(Constants.COINS, 150);
        Room();
        Run("press LivingRoom.OnButton_Scared");
        Assert.Equal("Buy for 100 coins?", Text("textPurchaseItem"));
        Run("press UIButtonHandler.OnButton_Buy");
        Assert.Equal(50, Coins);
        Assert.False(Active("purchaseItemPanel"));
        Run("press LivingRoom.OnButton_Scared", "wait 0.2");
        Assert.Equal(Constants.SCARED, State);
        Assert.True(Active("spider"));
        Run("wait 2");
        Assert.Equal(55, Coins);
        Assert.False(Active("spider"));
    }

    [Fact]
    public void PetActions_PlayWithTheirProp_AndPay()
    {
        // The mouse action is marked bought in advance so its press plays at once; each action
        // pays exactly 5 coins, while XP and energy are checked against ranges.
        PlayerPrefs.SetInt(Constants.SCAREDOFMOUSE + "bought", 1);
        Room();
        Run("press LivingRoom.OnButton_TurningIntoRabbit", "wait 0.2");
        Assert.Equal(Constants.TURNING_INTO_RABBIT, State);
        Run("wait 3");
        Assert.Equal(5, Coins);
        Assert.InRange(Xp, 8, 9);
        Assert.InRange(Energy, 15, 19);
        Run("press LivingRoom.OnButton_ScaredOfMouse", "wait 0.7");
        Assert.True(Active("mouse"));
        Assert.Equal(Constants.SCAREDOFMOUSE, State);
        Run("wait 3");
        Assert.Equal(10, Coins);
        Assert.InRange(Energy, 25, 33);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void Touch_HitsEachPart_AndTheChestPays()
    {
        Room();
        // Each point hits a different part: 360, 640 pampers for 2 energy and 1 XP; 360, 900
        // tapped right away leaves pampering, but after 1.5 s gives the head punch; 260, 780
        // slaps; 360, 500 punches the stomach; 10, 10 hits nothing.
        Run("tap 360 640");
        Assert.Equal(Constants.PAMPERING, State);
        Assert.Equal(2, Energy);
        Assert.Equal(1, Xp);
        Run("tap 360 900");
        Assert.Equal(Constants.PAMPERING, State);
        Run("wait 1.5", "tap 360 900");
        Assert.Equal(Constants.HEAD_PUNCH, State);
        Run("wait 1.5", "tap 260 780");
        Assert.Equal(Constants.SLAP_RIGHT, State);
        Run("wait 1.5", "tap 360 500");
        Assert.Equal(Constants.SHORT_STOMACH_PUNCH, State);
        Run("wait 1.5", "tap 10 10");
        Assert.Equal(Constants.IDLE, State);
    }

    [Fact]
    public void IdlePet_AsksForANeed_InTheBalloon()
    {
        Room();
        // After 15 s of waiting the pet is in the second idle state with no balloon; 17 s more
        // shows the balloon with one of the five needs and the state leaves idle.
        Run("wait 15");
        Assert.Equal(Constants.IDLE + "2", State);
        Assert.False(Active("balloon"));
        Run("wait 17");
        Assert.True(Active("balloon"));
        // The apostrophe in the second need is a curly quote, and the balloon text must match it
        // exactly.
        string[] needs = { "I am hungry.Feed me", "Let’s have fun", "Take me to toilet", "Brush my teeth", "Put me to bed, I am sleepy!" };
        Assert.Contains(EngineHost.Find("balloon").GetComponentInChildren<Text>().text, needs);
        Assert.NotEqual(Constants.IDLE, State);
    }

    [Fact]
    public void Instruments_ShowTheDrum_ThenApplauseAndCoins()
    {
        Room();
        // The drum shows during the short wait and the music pauses; 0.5 s later the drum is gone,
        // applause plays on the Character source, 5 coins are paid and the music resumes.
        Run("press Character.On_Drum2", "wait 0.2");
        Assert.True(Active("drum"));
        Assert.False(Music.isPlaying);
        Run("wait 0.5");
        Assert.False(Active("drum"));
        Assert.Equal("applause", Find<AudioSource>("Character").clip.name);
        Assert.Equal(5, Coins);
        Assert.True(Music.isPlaying);
        Run("wait 1", "press Character.On_Trumpet", "frames 1");
        Assert.Equal(Constants.TRUMPET, State);
        // A second tap stops a performance: its instruments go and it pays nothing.
        Run("wait 0.5", "press Character.On_Trumpet", "press Character.On_Drum2", "wait 0.2", "press Character.On_Drum2");
        Assert.False(Active("drum"));
        // Ten seconds leaves time for any late payout, and coins must still be the 5 from the
        // first drum.
        Run("wait 10");
        Assert.Equal(5, Coins);
    }

    [Fact]
    public void Fart_PlaysAndSpawnsParticles()
    {
        Room();
        Run("press Character.On_Fart");
        Assert.Equal(Constants.FART, State);
        // Only the spawned clone's presence is checked, by its name.
        Assert.NotNull(EngineHost.Find("particleFart(Clone)"));
    }

    [Fact]
    public void Gift_RewardedVideoOpensTheWheel_AndASpinPays()
    {
        Room();
        // The rewarded video opens the wheel and hides the character; two spin presses and 11 s
        // give one prize of 50 coins, and after closing, the character shows and the stored spin
        // count is 1.
        Run("press AdvertisementManager.ShowGiftPackageRewardedVideo", "wait 1");
        Assert.True(Active("wheelOfFortune"));
        Assert.False(Active("Character"));
        Run("press LivingRoom.OnButton_Spin", "press LivingRoom.OnButton_Spin", "wait 11");
        Assert.Equal("50 Coins", Text("textPrize"));
        Assert.Equal("coin50", Find<Image>("imagePrize").sprite.name);
        Assert.Equal(50, Coins);
        Run("press LivingRoom.OnButton_CloseWheelOfFortune");
        Assert.True(Active("Character"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.NUMBER_OF_SPINS));
    }

    [Fact]
    public void FreeCoinsPanel_YesPays100_AndCloses()
    {
        Room();
        // Yes starts the Close animation at once, but the 100 coins arrive only after the
        // one-second wait.
        Run("press AdvertisementPanel.OnButton_Yes");
        Assert.Equal("Close", Find<Animator>("AdvertisementPanel").HostStateName);
        Run("wait 1");
        Assert.Equal(100, Coins);
    }

    // Rules

    [Fact]
    public void Spending_WithTooFewCoins_ChangesNothing()
    {
        // 99 is one below the 100 price, so Buy shows the message, hides the buy button, keeps all
        // 99 coins and writes no bought key.
        PlayerPrefs.SetInt(Constants.COINS, 99);
        Room();
        Run("press LivingRoom.OnButton_Scared", "press UIButtonHandler.OnButton_Buy");
        Assert.Equal("You do not have enough coins", Text("textPurchaseItem"));
        Assert.False(Active("buttonBuy"));
        Assert.Equal(99, Coins);
        Assert.False(PlayerPrefs.HasKey(Constants.SCARED + "bought"));
    }

    [Fact]
    public void Energy_StopsAt100()
    {
        // 90 plus the rabbit's energy gain, at least 15 as the pet-action test shows, would pass
        // 100, so energy is clamped at 100 while the 5 coins are still paid.
        PlayerPrefs.SetFloat(Constants.LIVINGROOM_ENERGY, 90);
        Room();
        Run("press LivingRoom.OnButton_TurningIntoRabbit", "wait 3");
        Assert.Equal(100, Energy);
        Assert.Equal(5, Coins);
    }

    [Fact]
    public void Xp_LevelUpPanelOnEachHundred_AndTheCapHolds()
    {
        // Each chest tap gives 1 XP: from 198 the first tap reaches 199 with no panel, the second
        // reaches 200, showing level 2 and the panel, and a third tap leaves XP at 200.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 198);
        Room();
        Run("tap 360 640", "wait 1.5");
        Assert.False(Active("levelCompletedPanel"));
        Run("tap 360 640");
        Assert.Equal(200, Xp);
        Assert.Equal("2", Text("textXpLevel"));
        Assert.True(Active("levelCompletedPanel"));
        Run("wait 1.5", "tap 360 640");
        Assert.Equal(200, Xp);
        // From 5999 one tap reaches the cap, and further taps keep XP there; the level text then
        // reads 60.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 5999);
        Run("press UIButtonHandler.OnButton_CloseLevelCompleted", "tap 360 640", "press UIButtonHandler.OnButton_CloseLevelCompleted", "wait 1.5", "tap 360 640");
        Assert.Equal(Constants.MAX_XP_LEVEL, Xp);
        Assert.Equal("60", Text("textXpLevel"));
    }

    [Fact]
    public void Wheel_GivesTheFixedOrder_AndPaysForARepeatedPotion()
    {
        Room();
        // Fourteen spins, each after a completed reward video; the coin prizes among them sum to
        // 50 + 50 + 250 + 250 + 250 + 100 + 250 + 500 + 1000 + 50 = 2750.
        string[] shown = new string[14];
        for (int i = 0; i < shown.Length; i++)
        {
            Run("press LivingRoom.OnRewardVideoCompleted", "press LivingRoom.OnButton_Spin", "wait 11");
            shown[i] = Text("textPrize");
        }
        Assert.Equal(new[] { "50 Coins", "50 Coins", "Lunchbox", Constants.POTION_MAX, Constants.POTION_ENERGY, "250 Coins", Constants.POTION_HUNGRY,
            "250 Coins", "250 Coins", "100 Coins", "250 Coins", "500 Coins", "1000 Coins", "50 Coins" }, shown);
        Assert.Equal(2750, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.POTION_HUNGRY + "unlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.POTION_ENERGY + "unlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.POTION_MAX + "unlocked"));
        // The stored food counts, one per distinct food name in Prize9's list, must add up to 5
        // after the spins.
        Assert.Equal(5, Find<Prize>("Prize9").foodList.itemList.Select(f => f.foodName).Distinct().Sum(f => PlayerPrefs.GetInt(f)));
    }

    [Fact]
    public void PurchaseGate_PianoPlaysOnlyOnceBought()
    {
        Room();
        // Without the bought key the piano only asks 300 coins and the pet stays idle; once the
        // key is set, closing the panel and pressing again plays it.
        Run("press Character.On_Piano");
        Assert.Equal("Buy for 300 coins?", Text("textPurchaseItem"));
        Assert.Equal(Constants.IDLE, State);
        PlayerPrefs.SetInt(Constants.PIANO + "bought", 1);
        Run("press UIButtonHandler.OnButton_ClosePurchasePanel", "press Character.On_Piano", "wait 0.2");
        Assert.Equal(Constants.PIANO, State);
        Assert.True(Active("piano"));
    }

    [Theory]
    [InlineData(1, 0f, "Wake me up")]
    [InlineData(0, 95f, "Can't play anymore")]
    public void LivingRoom_RefusesWhenAsleepOrFull(int sleeping, float energy, string message)
    {
        // In both cases the dance is marked bought: asleep, the message is Wake me up and the
        // character is hidden; at 95 energy it is Can't play anymore; neither pays coins or
        // changes energy.
        PlayerPrefs.SetInt(Constants.IS_SLEEPING, sleeping);
        PlayerPrefs.SetFloat(Constants.LIVINGROOM_ENERGY, energy);
        PlayerPrefs.SetInt(Constants.DANCE + "bought", 1);
        Room();
        Run("press LivingRoom.OnButton_Dance", "wait 3");
        Assert.Equal(message, Text("textPurchaseItem"));
        Assert.Equal(0, Coins);
        Assert.Equal(energy, Energy);
        Assert.Equal(sleeping == 0, Active("Character"));
    }
}
