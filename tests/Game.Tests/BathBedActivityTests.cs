// Jobs 19-25 and 28 (bathroom, toilet, brushing, bedroom, stage, playground, gym, grow-up) and their refusal and grow-up rules.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BathBedActivityTests : Play
{
    /// <summary>
    /// Reads a saved energy level from PlayerPrefs by its key; the tests compare it to exact values
    /// or to ranges.
    /// </summary>
    static float Energy(string key) => PlayerPrefs.GetFloat(key);
    /// <summary>
    /// The text of the purchase panel's message, where this class reads every refusal message it
    /// checks.
    /// </summary>
    static string Message => Find<Text>("textPurchaseItem").text;

    /// <summary>
    /// Loads a room and lets one second pass before a test presses anything in it.
    /// </summary>
    void Room(string scene)
    {
        Start(scene);
        Run("wait 1");
    }

    /// <summary>
    /// Drags the pointer leftward from x 560 to 390 at height 700 in small steps, releases it and
    /// waits two seconds; the shower test uses it as the rinse.
    /// </summary>
    static void Rinse() => Run("down 560 700", "move 330 700", "move 360 700", "move 390 700", "up", "wait 2");

    [Fact]
    public void ShowerSoapsRinsesPaysAndClosesWhenClean()
    {
        Room(Constants.BATHROOM);
        // Energy starts at 80, and after soaping and rinsing it must read exactly 100.
        PlayerPrefs.SetFloat(Constants.BATHROOM_ENERGY, 80);
        Run("press BathRoom.OnButton_Shower", "wait 1");
        // One second after the press the first soap blob's animator has its state flag set and the
        // shower image is shown; after the rinse the image is hidden again.
        Assert.True(Find<Animator>("SoapBlob1").GetBool("state"));
        Assert.True(Find<Image>("shower").gameObject.activeSelf);
        Rinse();
        Assert.Equal(100, Energy(Constants.BATHROOM_ENERGY));
        Assert.Equal(5, Coins);
        Assert.InRange(Xp, 2, 3);
        Assert.False(Find<Image>("shower").gameObject.activeSelf);
    }

    [Fact]
    public void ToiletDoorDraggedOpenPaysAndGoesBackToTheBathroom()
    {
        Room(Constants.BATHROOM);
        Run("press BathRoom.OnButton_Toilet", "wait 1");
        Assert.Equal(Constants.TOILETROOM, Scene);
        // The door follows the pointer x * 12, so a drag off the left edge takes it past -7.5.
        Run("down 5 640", "move -1 640", "up", "wait 3");
        Assert.InRange(Energy(Constants.BATHROOM_ENERGY), 20, 29);
        Assert.InRange(Coins, 3, 4);
        Assert.InRange(Xp, 10, 14);
        Run("press ToiletRoom.OnButton_CloseToilet", "wait 1");
        Assert.Equal(Constants.BATHROOM, Scene);
    }

    [Fact]
    public void BrushingTeethPaysAndGoesBackToTheBathroom()
    {
        Room(Constants.BATHROOM);
        Run("press BathRoom.OnButton_Brushing");
        // isBrushing is already true right after the press, before any time passes; the switch to
        // the brushing room is seen one second later.
        Assert.True(BathRoom.instance.isBrushing);
        Run("wait 1");
        Assert.Equal(Constants.BRUSHING_ROOM, Scene);
        // Four more seconds bring the game back to the bathroom with no further press, with
        // exactly 3 XP paid.
        Run("wait 4");
        Assert.Equal(Constants.BATHROOM, Scene);
        Assert.InRange(Energy(Constants.BATHROOM_ENERGY), 20, 24);
        Assert.InRange(Coins, 10, 14);
        Assert.Equal(3, Xp);
    }

    [Fact]
    public void SleepRaisesEnergyIsSavedAndAVideoSkipsIt()
    {
        Room(Constants.BEDROOM);
        // Sleeping through 31 seconds saves the sleeping flag and leaves bedroom energy at 10 with
        // 5 XP.
        Run("press BedRoom.OnButton_Sleep", "wait 31");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.IS_SLEEPING));
        Assert.Equal(10, Energy(Constants.BEDROOM_ENERGY));
        Assert.Equal(5, Xp);
        // Reloading the bedroom while the flag is saved shows the character in the sleep state, so
        // sleep carries over a scene load.
        Run("load " + Constants.BEDROOM, "wait 1");
        Assert.Equal(Constants.SLEEP, Find<Animator>("Character").HostStateName);
        // Skipping sleep fills energy to 100, clears the saved flag and puts the character in the
        // idle state.
        Run("press BedRoom.OnButton_SkipSleep", "wait 1");
        Assert.Equal(100, Energy(Constants.BEDROOM_ENERGY));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.IS_SLEEPING));
        Assert.Equal(Constants.SLEEPING_IDLE, Find<Animator>("Character").HostStateName);
    }

    [Fact]
    public void StageHarpBoughtAndDancePay()
    {
        Room(Constants.STAGEROOM);
        // 250 coins is exactly the harp's price here, since buying it leaves 0.
        PlayerPrefs.SetInt(Constants.COINS, 250);
        Run("press StageRoom.OnButton_Harp", "press UIButtonHandler.OnButton_Buy");
        Assert.Equal(0, Coins);
        // Once the harp is owned, pressing it again plays it and pays instead of offering it for
        // sale.
        Run("press StageRoom.OnButton_Harp", "wait 3");
        // The room's reward and the harp performance's applause pay 5 each.
        Assert.Equal(10, Coins);
        // The dance then adds 5 more, for 15 in all.
        Run("press StageRoom.OnButton_Dance", "wait 3");
        Assert.Equal(15, Coins);
        Assert.InRange(Xp, 20, 28);
    }

    [Fact]
    public void PlaygroundCombHairOctopusAndDolphinPay()
    {
        Room(Constants.PLAYGROUNDROOM);
        // Marks the scary octopus as bought through its saved key, so the test needs no purchase
        // step.
        PlayerPrefs.SetInt(Constants.SCARY_OCTOPUS + "bought", 1);
        Run("press PlaygroundRoom.OnButton_CombHair", "wait 2", "press PlaygroundRoom.OnButton_ScaryOctopus", "wait 0.5");
        // Half a second after the press the octopus animator is in its Scare state.
        Assert.Equal("Scare", Find<Animator>("animScaryOctopus").HostStateName);
        Run("wait 1.5", "press PlaygroundRoom.OnButton_Dolphin", "wait 2");
        // Comb hair, octopus and dolphin together give 15 coins.
        Assert.Equal(15, Coins);
        Assert.InRange(Xp, 15, 21);
    }

    [Fact]
    public void GymAbsAndSpinPay()
    {
        Room(Constants.GYMROOM);
        Run("press GymRoom.OnButton_Abs", "wait 2", "press GymRoom.OnButton_Spin", "wait 3");
        // Abs and spin together pay 10 coins.
        Assert.Equal(10, Coins);
        Assert.InRange(Xp, 20, 28);
    }

    [Fact]
    public void GrowUpCutSceneGoesBackToTheSavedScene()
    {
        Room(Constants.GYMROOM);
        // XP at 295 sits just below the grow-up threshold; the abs reward takes it over, so the
        // cut-scene loads and the gym is saved as the scene to return to.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 295);
        Run("press GymRoom.OnButton_Abs", "wait 2");
        Assert.Equal(Constants.GROWNUP, Scene);
        Assert.Equal(Constants.GYMROOM, PlayerPrefs.GetString(Constants.LAST_LOAD_SCENE));
        // The grown-up figure is hidden at first and shown after five seconds, with the baby
        // hidden; eight more seconds end the cut-scene.
        Assert.False(Active("grownUp"));
        Run("wait 5");
        Assert.True(Active("grownUp"));
        Assert.False(Active("baby"));
        Run("wait 8");
        Assert.Equal(Constants.GYMROOM, Scene);
        // From the brushing room the cut-scene goes back to the bathroom, and brushing pays once.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 297);
        Run("load " + Constants.BATHROOM, "wait 1", "press BathRoom.OnButton_Brushing", "wait 5");
        Assert.Equal(Constants.BATHROOM, PlayerPrefs.GetString(Constants.LAST_LOAD_SCENE));
        // Coins are noted once the cut-scene has begun; 13 seconds later, back in the bathroom,
        // they are unchanged, so brushing is not paid again on return.
        int coins = Coins;
        Run("wait 13");
        Assert.Equal(Constants.BATHROOM, Scene);
        Assert.Equal(coins, Coins);
        // 297 plus brushing's 3 XP, as in the brushing test, gives 300.
        Assert.Equal(300, Xp);
    }

    [Fact]
    public void CareActionsRefusedAtFullEnergyOrAsleep()
    {
        Room(Constants.BATHROOM);
        // At 95 energy the toilet and brushing are refused with their messages, and the room stays
        // the bathroom.
        PlayerPrefs.SetFloat(Constants.BATHROOM_ENERGY, 95);
        Run("press BathRoom.OnButton_Toilet", "wait 1");
        Assert.Equal("Can't go to the toilet anymore", Message);
        Run("press BathRoom.OnButton_Brushing", "wait 1");
        Assert.Equal("Cant brush teeth anymore", Message);
        Assert.Equal(Constants.BATHROOM, Scene);
        // Exactly 95 still allows a shower; above it, the shower is refused.
        Run("press BathRoom.OnButton_Shower", "wait 1");
        Assert.True(BathRoom.instance.isInShower);
        // The bathroom is reloaded before the second try, now at 96.
        Run("load " + Constants.BATHROOM, "wait 1");
        PlayerPrefs.SetFloat(Constants.BATHROOM_ENERGY, 96);
        Run("press BathRoom.OnButton_Shower", "wait 1");
        Assert.Equal("Can't shower anymore", Message);
        Assert.False(BathRoom.instance.isInShower);

        // With energy at 0 nothing is refused for fullness, so the Wake me up message shows that
        // the sleeping flag alone blocks each action.
        PlayerPrefs.SetFloat(Constants.BATHROOM_ENERGY, 0);
        PlayerPrefs.SetInt(Constants.IS_SLEEPING, 1);
        foreach (string action in new[] { "BathRoom.OnButton_Shower", "BathRoom.OnButton_Toilet", "BathRoom.OnButton_Brushing" })
        {
            // The purchase panel is closed before each press, so the message read comes from that
            // action.
            Run("press UIButtonHandler.OnButton_ClosePurchasePanel", "press " + action, "wait 1");
            Assert.Equal("Wake me up", Message);
        }
        Assert.Equal(Constants.BATHROOM, Scene);
        // None of the refused actions paid any coins.
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void GrowUpPlaysOnlyOnTheFirstCrossingOfTheThreshold()
    {
        Room(Constants.GYMROOM);
        // With XP already at the threshold, the abs reward brings no cut-scene and no return scene
        // is saved.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, Constants.GROWNUP_LEVEL_THRESHOLD);
        Run("press GymRoom.OnButton_Abs", "wait 2");
        Assert.Equal(Constants.GYMROOM, Scene);
        Assert.False(PlayerPrefs.HasKey(Constants.LAST_LOAD_SCENE));
        // XP is then set to 280 and abs pressed again, and the game still stays in the gym.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 280);
        Run("press GymRoom.OnButton_Abs", "wait 2");
        Assert.Equal(Constants.GYMROOM, Scene);
    }
}
