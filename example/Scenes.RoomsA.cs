// Scene builders (host's part): kitchen, food shop, tutorial, levels list, wardrobe.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The kitchen: HUD with the potions in their cabinet, pet with the mouth triggers, and a draggable food slot per catalogue food.</summary>
    static void Kitchen()
    {
        UIButtonHandler hud = Hud();
        hud.potionCabinet = new GameObject("potionCabinet");
        hud.potionHungry = Hidden("potionHungry", hud.potionCabinet);
        hud.potionEnergy = Hidden("potionEnergy", hud.potionCabinet);
        hud.potionMax = Hidden("potionMax", hud.potionCabinet);
        Character pet = Clothes(Pet(Constants.IDLE));
        Make<KitchenRoom>("KitchenRoom");
        // The mouth, between the pet's cheeks and its chest; FoodColliderPosition fits the eating trigger to the pet's size.
        GameObject mouth = new GameObject("Mouth");
        mouth.transform.SetParent(pet.transform, false);
        mouth.transform.position = new Vector3(360, 740, 0);
        MouthTrigger(mouth, "Range", 300);
        GameObject eat = MouthTrigger(mouth, "Collider", 60);
        eat.AddComponent<RectTransform>();
        eat.AddComponent<FoodColliderPosition>();
        FoodUtils foodUtils = Make<FoodUtils>("FoodUtils");
        var foods = Resources.Load<InventoryFoodList>("InventoryFoodList").itemList;
        foodUtils.foodSlots = new GameObject[foods.Count];
        for (int i = 0; i < foods.Count; i++)
        {
            // Five slots a row along the bottom, below the pet's feet.
            Food slot = Make<Food>(foods[i].foodName);
            slot.transform.position = new Vector3(120 + 120 * (i % 5), 220 - 80 * (i / 5), 0);
            slot.initializeFood(foods[i].foodName, foods[i].price, foods[i].energyFillAmount);
            Make<Text>(foods[i].foodName + " Count", slot.gameObject);
            BoxCollider2D food = Make<BoxCollider2D>(foods[i].foodName + " Food", slot.gameObject);
            food.size = new Vector2(70, 70);
            food.gameObject.AddComponent<Image>();
            food.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            food.gameObject.AddComponent<FoodTouchFollower>();
            foodUtils.foodSlots[i] = slot.gameObject;
        }
    }

    /// <summary>A square trigger on the mouth.</summary>
    static GameObject MouthTrigger(GameObject mouth, string name, float size)
    {
        BoxCollider2D trigger = Make<BoxCollider2D>(name, mouth);
        trigger.size = new Vector2(size, size);
        trigger.isTrigger = true;
        return trigger.gameObject;
    }

    /// <summary>The food shop: category buttons with their lock overlay, five category panels of three food buttons, the basket path.</summary>
    static void FoodShop()
    {
        CameraAndEvents();
        FoodShop shop = Make<FoodShop>("FoodShop");
        shop.gameObject.AddComponent<AudioSource>();
        shop.buttonsFruitsShop = ShopButton("FruitsShop");
        shop.buttonMainMealShop = ShopButton("MainMealShop");
        shop.buttonCandyShop = ShopButton("CandyShop");
        shop.buttonDrinksShop = ShopButton("DrinksShop");
        shop.panelBabyFood = FoodPanel("BabyFood", out shop.buttonsBabyFood);
        shop.panelFruitsAndVegetables = FoodPanel("Fruits", out shop.buttonsFruitsAndVegetables);
        shop.panelMainMeal = FoodPanel("MainMeal", out shop.buttonsMainMeal);
        shop.panelCandyFood = FoodPanel("Candy", out shop.buttonsCandyFood);
        shop.panelDrinks = FoodPanel("Drinks", out shop.buttonsDrinks);
        // The bought food bounces down these points into the basket; the first is above every food button.
        shop.positions = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            shop.positions[i] = new GameObject("BasketPath" + i).transform;
            shop.positions[i].position = new Vector3(360, 1100 - 450 * i, 0);
        }
    }

    /// <summary>A category button; its child 0 is the lock overlay.</summary>
    static Button ShopButton(string name)
    {
        Button button = Make<Button>(name);
        new GameObject(name + "Lock").transform.SetParent(button.transform, false);
        return button;
    }

    /// <summary>A category panel with three food buttons (Name0..2), each with a price text; active, as FoodShop.Start fills only active buttons.</summary>
    static GameObject FoodPanel(string name, out GameObject[] buttons)
    {
        GameObject panel = new GameObject("panel" + name);
        buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = new GameObject(name + i + "Slot");
            buttons[i].transform.SetParent(panel.transform, false);
            buttons[i].transform.position = new Vector3(180 + 180 * i, 800, 0);
            Make<Button>(name + i, buttons[i]).gameObject.AddComponent<Image>();
            Make<Text>(name + i + "Price", buttons[i]);
        }
        return panel;
    }

    /// <summary>The tutorial: a room's HUD, the living room's floor it decorates, the pet (its left cheek waits for the hit step), the microphone and the tour.</summary>
    static void Tutorial()
    {
        Hud();
        new GameObject("Floor");
        Character pet = Clothes(Pet(Constants.IDLE));
        Make<VoiceRecording>("VoiceRecording");
        Tutorial tour = Make<Tutorial>("Tutorial");
        tour.head = pet.transform.Find("Head").gameObject;
        tour.leftCheek = pet.transform.Find("LeftCheek").gameObject;
        tour.leftCheek.SetActive(false);
        tour.fingerPointer = Hidden("fingerPointer");
    }

    /// <summary>The levels list: the rewards panel (hidden) with three reward slots of a text and an image.</summary>
    static void LevelsRoom()
    {
        CameraAndEvents();
        LevelsRoom room = Make<LevelsRoom>("LevelsRoom");
        room.panelLevelRewards = Hidden("panelLevelRewards");
        room.textUnlockedItem = new Text[3];
        room.imageUnlockedItem = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = new GameObject("Reward" + i);
            slot.transform.SetParent(room.panelLevelRewards.transform, false);
            room.textUnlockedItem[i] = Make<Text>("RewardText" + i, slot);
            room.imageUnlockedItem[i] = Make<Image>("RewardImage" + i, slot);
        }
        // Named apart from the ad manager's imageFade, which lives across scenes.
        room.imageFade = new GameObject("LevelsImageFade");
    }

    /// <summary>The wardrobe: the pet with its clothes' category objects, the wardrobe's own UI from placeholders.</summary>
    static void Wardrobe()
    {
        CameraAndEvents();
        Clothes(Pet(Constants.IDLE));
        // Hats put back the long pink hair, whose prefab carries the Equipmentizer that fits it to the body.
        GameObject hair = Resources.Load<GameObject>("Clothes/Hair/Long Pink Hair");
        if (hair.GetComponent<Equipmentizer>() == null)
        {
            hair.AddComponent<SkinnedMeshRenderer>();
            hair.AddComponent<Equipmentizer>();
        }
    }
}
