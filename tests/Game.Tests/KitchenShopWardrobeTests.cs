// Jobs 14-18, 26, 27, 29 (furniture window, voice, food shop, feeding, potions, wardrobe, levels, tutorial) and the food rules.
using UnityEngine;
using Xunit;

public class KitchenShopWardrobeTests : Play
{
    /// <summary>
    /// The pointer goes down at (x, y), moves to 360, 740 and is released, with two frames after
    /// the move and after the release so the drop is handled before the asserts run.
    /// </summary>
    static void DragToMouth(float x, float y) => Run("down " + x + " " + y, "move 360 740", "frames 2", "up", "frames 2");

    static GameObject Go(string name) => EngineHost.Find(name);

    /// <summary>Loads the scene and runs its first frame, where its scripts start.</summary>
    void Open(string scene, int firstStart = 1)
    {
        // firstStart is passed straight through; only the tutorial test gives 0.
        Start(scene, firstStart);
        Run("frames 1");
    }

    [Fact]
    public void FurnitureWindowTogglesAndHidesTheRoomButtons()
    {
        // 150 coins cover one 100-coin purchase, leaving the 50 that the failed purchase at the
        // end must not touch.
        PlayerPrefs.SetInt(Constants.COINS, 150);
        Open(Constants.LIVINGROOM);
        Run("press LivingRoom.OnButton_FurnitureButton");
        Assert.True(UIButtonHandler.instance.isFurnitureUpgradeWindowOpen);
        Assert.True(FurnitureUtils.instance.furnitureWindow.activeSelf);
        Assert.False(Go("roomSpecificCanvas").activeSelf);
        // While the living room is open, the window's item list holds no kitchen entries.
        Assert.DoesNotContain(FurnitureUtils.instance.roomItems, item => item.sceneName == Constants.KITCHENROOM);
        // Decoration 0 is selected and bought twice, yet Floor ends with one child and the coins
        // drop by 100 in all, so the repeat adds nothing.
        Run("press FurnitureUtils.OnButton_Decoration 0", "press FurnitureUtils.OnButton_Buy", "press FurnitureUtils.OnButton_Decoration 0", "press FurnitureUtils.OnButton_Buy");
        Assert.Equal(1, Go("Floor").transform.childCount);
        Run("press LivingRoom.OnButton_FurnitureButton");
        Assert.False(FurnitureUtils.instance.furnitureWindow.activeSelf);
        Assert.True(Go("roomSpecificCanvas").activeSelf);
        // The trip to the kitchen and back checks that the bought floor is placed under Floor
        // again when the room reloads.
        Run("press UIButtonHandler.OnButton_LoadLevel Kitchen", "wait 1", "press UIButtonHandler.OnButton_LoadLevel LivingRoom", "wait 1");
        Assert.Equal("Floor", Go("Wooden Floor(Clone)").transform.parent.name);
        // XP is raised before decoration 1 is tried, so the purchase fails on coins alone: 50
        // remain and nothing is placed under Object01.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 300);
        Run("press FurnitureUtils.OnButton_Decoration 1", "press FurnitureUtils.OnButton_Buy");
        Assert.Equal("You do not have enough coins", Find<UnityEngine.UI.Text>("textPurchaseItem").text);
        Assert.Equal(50, Coins);
        Assert.Equal(0, Go("Object01").transform.childCount);
    }

    [Fact]
    public void VoiceIsRecordedThenPlayedBack()
    {
        Open(Constants.LIVINGROOM);
        // The first press starts recording and the second stops it and plays back a clip named
        // Microphone; the five-second wait covers that playback.
        Run("press VoiceRecording.OnButton_Microphone", "wait 1");
        Assert.True(VoiceRecording.instance.isRecording);
        Run("press VoiceRecording.OnButton_Microphone", "wait 1");
        Assert.False(VoiceRecording.instance.isRecording);
        Assert.True(VoiceRecording.instance.isPlaying);
        Assert.Equal("Microphone", VoiceRecording.instance.GetComponent<AudioSource>().clip.name);
        Run("wait 5");
        Assert.False(VoiceRecording.instance.isPlaying);
        // With Sound off nothing is played, but the playback still takes the recording's length.
        Run("press UIButtonHandler.OnToggle_Sound false", "press VoiceRecording.OnButton_Microphone", "press VoiceRecording.OnButton_Microphone", "wait 1");
        // Both halves are needed: the script still reports playing while its audio source is
        // silent.
        Assert.True(VoiceRecording.instance.isPlaying && !VoiceRecording.instance.GetComponent<AudioSource>().isPlaying);
        Run("wait 5");
        Assert.False(VoiceRecording.instance.isPlaying);
    }

    [Fact]
    public void FoodShopSellsFoodForCoins()
    {
        // 50 coins less the fruit's price of 5 gives the 45 asserted below.
        PlayerPrefs.SetInt(Constants.COINS, 50);
        Open(Constants.FOOD_SHOP);
        // Fruits0 is the item stored under the Apple key, whose count becomes 1.
        Run("press FoodShop.OnButton_Fruits", "select Fruits0", "press FoodShop.OnButton_BuyFood", "wait 2");
        Assert.Equal(45, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Apple"));
        // Two close presses are needed to leave the shop for the kitchen, whose Apple Count label
        // must then show the stored 1.
        Run("press FoodShop.OnButton_ClosePanelFood", "press FoodShop.OnButton_ClosePanelFood", "frames 2");
        Assert.Equal(Constants.KITCHENROOM, Scene);
        Assert.Equal("1", Find<UnityEngine.UI.Text>("Apple Count").text);
    }

    [Fact]
    public void DraggingFoodToTheMouthFeedsThePet()
    {
        // Two apples are stored so that one feed can be seen taking the count from 2 to 1 while
        // kitchen energy becomes 10.
        PlayerPrefs.SetInt("Apple", 2);
        Open(Constants.KITCHENROOM);
        DragToMouth(480, 220);
        Assert.Equal(10f, PlayerPrefs.GetFloat(Constants.KITCHENROOM_ENERGY));
        Assert.Equal(1, PlayerPrefs.GetInt("Apple"));
        Assert.Equal("Eat", Character.instance.anim.HostStateName);
        Assert.Equal(Vector3.zero, Go("Apple Food").transform.localPosition);
    }

    [Fact]
    public void PotionCabinetOpensWithTheUnlockedPotions()
    {
        // Only the hungry potion is marked unlocked, so in the cabinet it shows while the energy
        // potion stays hidden; the second press closes the cabinet.
        PlayerPrefs.SetInt(Constants.POTION_HUNGRY + "unlocked", 1);
        Open(Constants.KITCHENROOM);
        Run("press KitchenRoom.OnButton_PotionShop");
        Assert.True(UIButtonHandler.instance.potionCabinet.activeSelf);
        Assert.True(UIButtonHandler.instance.potionHungry.activeSelf);
        Assert.False(UIButtonHandler.instance.potionEnergy.activeSelf);
        Run("press KitchenRoom.OnButton_PotionShop");
        Assert.False(UIButtonHandler.instance.potionCabinet.activeSelf);
    }

    [Fact]
    public void WardrobeBuysAHatThatTheRoomsKeep()
    {
        // 100 coins less the hat's price leaves the 50 asserted; the previous scene is set so that
        // Back returns to the bathroom.
        PlayerPrefs.SetInt(Constants.COINS, 100);
        PlayerPrefs.SetString(Constants.PREVIOUS_LOADED_SCENE, Constants.BATHROOM);
        Open(Constants.WARDROBE);
        Run("press WardrobeUtils.OnButton_SelectCloth Hats", "press WardrobeUtils.buy", "frames 2");
        Assert.Equal(50, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Wardrobe_Hats_main"));
        // After the purchase the buy button's label reads CURRENT for the hat just bought.
        Assert.Equal("CURRENT", WardrobeUtils.instance.buyButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Run("press WardrobeUtils.OnButton_Back", "frames 2");
        Assert.Equal(Constants.BATHROOM, Scene);
        // The hat is checked as the first child of Hats in the bathroom and again after the living
        // room loads, so it is kept across rooms.
        Assert.Equal("Cowboy Hat(Clone)", Go("Hats").transform.GetChild(0).name);
        Run("load " + Constants.LIVINGROOM);
        Assert.Equal("Cowboy Hat(Clone)", Go("Hats").transform.GetChild(0).name);
    }

    [Fact]
    public void LevelsListShowsTheRewardsOfALevel()
    {
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 400);
        Open("LevelsRoom");
        // With 400 XP stored, the rewards for level 5 are read from the three unlocked-item
        // labels, in order.
        Run("press LevelsRoom.OnButton_OpenLevelRewards 5");
        LevelsRoom room = Find<LevelsRoom>("LevelsRoom");
        Assert.True(room.panelLevelRewards.activeSelf);
        Assert.Equal(new[] { "Floor Lamp", "Red Fridge", "Party Hat" }, System.Array.ConvertAll(room.textUnlockedItem, t => t.text));
        Assert.True(room.imageFade.activeSelf);
    }

    [Fact]
    public void TutorialTourEndsInTheLivingRoom()
    {
        // firstStart 0 opens the tutorial; the taps at 100, 100 move it through its steps, and the
        // waits let each step finish before the next input.
        Open(Constants.TUTORIAL, 0);
        Run("tap 100 100", "wait 2.5", "tap 100 100", "wait 1",
            "press VoiceRecording.OnButton_Microphone", "wait 1", "press VoiceRecording.OnButton_Microphone", "wait 6", "tap 100 100", "wait 1",
            "press FurnitureUtils.toggleFurnituresWindow", "wait 1", "press FurnitureUtils.OnButton_Decoration 0", "wait 1",
            "press FurnitureUtils.OnButton_Buy", "press UIButtonHandler.OnButton_ClosePurchasePanel", "wait 1", "tap 100 100", "wait 3.5");
        // After the first furniture purchase the coins stand at 100; the second purchase and the
        // tap at 260, 780 bring them to 0.
        Assert.Equal(100, Coins);
        Run("press FurnitureUtils.OnButton_Buy", "wait 1", "press FurnitureUtils.toggleFurnituresWindow", "wait 1", "tap 260 780", "wait 4");
        Assert.Equal(0, Coins);
        // The character's tutorial flag is still set here, before the bathroom steps.
        Assert.True(Character.instance.tutorial);
        Run("press UIButtonHandler.OnButton_LoadLevel BathRoom", "wait 1", "tap 100 100", "wait 1", "press BathRoom.OnButton_Brushing", "wait 11");
        Assert.Equal(Constants.BATHROOM, Scene);
        Run("tap 100 100", "wait 1");
        // The last tap ends the tour: FIRST_START is stored as 1 and the living room is loaded.
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.FIRST_START));
        Assert.Equal(Constants.LIVINGROOM, Scene);
    }

    // Rule: the food shop's locks by XP (main meal from 1500 XP, level 15).
    [Fact]
    public void MainMealStaysLockedBelowLevel15()
    {
        // 1499 is one below the 1500 threshold, so the lock, the background panel and the level
        // message show; after a reload at exactly 1500 they are hidden while the candy lock stays.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 1499);
        Open(Constants.FOOD_SHOP);
        Run("press FoodShop.OnButton_MainMeal");
        Assert.True(Go("MainMealShopLock").activeSelf);
        Assert.True(Go("panelBackground").activeSelf);
        Assert.Equal("Reach Level 15", Go("panelMessage").GetComponentInChildren<UnityEngine.UI.Text>().text);
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 1500);
        // The shop is loaded again after the XP change, and the lock is checked only after that
        // fresh load.
        Run("load " + Constants.FOOD_SHOP, "frames 1", "press FoodShop.OnButton_MainMeal");
        Assert.False(Go("MainMealShopLock").activeSelf);
        Assert.False(Go("panelBackground").activeSelf);
        Assert.True(Go("CandyShopLock").activeSelf);
    }

    // Rule: a full pet refuses food, and the food is not used up.
    [Fact]
    public void FullPetRefusesFood()
    {
        PlayerPrefs.SetInt("Apple", 2);
        // Energy at 100 is the full case: after the drag the apple count stays 2, energy stays 100
        // and the refusal state plays.
        PlayerPrefs.SetFloat(Constants.KITCHENROOM_ENERGY, 100);
        Open(Constants.KITCHENROOM);
        DragToMouth(480, 220);
        Assert.Equal(2, PlayerPrefs.GetInt("Apple"));
        Assert.Equal(100f, PlayerPrefs.GetFloat(Constants.KITCHENROOM_ENERGY));
        Assert.Equal(Constants.REFUSES_TO_EAT, Character.instance.anim.HostStateName);
    }
}
