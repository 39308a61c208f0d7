// The host's scene table: a short builder per scene that makes the scene's scripts and sets the few
// values a job needs; the engine's blank placeholders fill the rest. Game rules stay in src/.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    /// <summary>Fills the SceneManager table; index 0 is the splash, 1 the living room.</summary>
    public static void Register()
    {
        EngineHost.AddScene("Splash", Splash);
        EngineHost.AddScene(Constants.LIVINGROOM, LivingRoom);
        EngineHost.AddScene(Constants.KITCHENROOM, Kitchen);
        EngineHost.AddScene(Constants.FOOD_SHOP, FoodShop);
        EngineHost.AddScene(Constants.BATHROOM, BathRoom);
        EngineHost.AddScene(Constants.TOILETROOM, ToiletRoom);
        EngineHost.AddScene(Constants.BRUSHING_ROOM, BrushingTeethRoom);
        EngineHost.AddScene(Constants.BEDROOM, BedRoom);
        EngineHost.AddScene(Constants.GYMROOM, Gym);
        EngineHost.AddScene(Constants.PLAYGROUNDROOM, Playground);
        EngineHost.AddScene(Constants.STAGEROOM, Stage);
        EngineHost.AddScene(Constants.WARDROBE, Wardrobe);
        EngineHost.AddScene("LevelsRoom", LevelsRoom);
        EngineHost.AddScene(Constants.GROWNUP, GrownUp);
        EngineHost.AddScene(Constants.TUTORIAL, Tutorial);
        EngineHost.AddScene(Constants.MINIGAMES, MiniGames);
        EngineHost.AddScene(Constants.MINI_GAME_1, MiniGame1);
        EngineHost.AddScene(Constants.MINI_GAME_2, MiniGame2);
        EngineHost.AddScene(Constants.MINI_GAME_3, MiniGame3);
        EngineHost.AddScene(Constants.MINI_GAME_4, MiniGame4);
        EngineHost.AddScene(Constants.MINI_GAME_5, MiniGame5);
        EngineHost.AddScene(Constants.PUZZLE, Puzzle);
        EngineHost.AddScene(Persistent.SELECT_SCENE_NAME, ColoringBookSelect);
        EngineHost.AddScene(Persistent.PAINT_SCENE_NAME, ColoringBookPaint);
        EngineHost.AddScene("Debug", DebugScene);
        EngineHost.ResourceType = ResourceTypeOf;
    }

    /// <summary>What an untyped Resources.Load returns: outfit textures (body skins) beside the outfit prefabs, colouring-book pictures; null = a prefab.</summary>
    static Type ResourceTypeOf(string path)
    {
        if (path.StartsWith("Clothes/Outfit/") && !path.EndsWith(" Wings"))
        {
            string name = path.Substring("Clothes/Outfit/".Length);
            bool prefab = Resources.Load<InventoryWardrobeList>("InventoryWardrobeList").itemList.Exists(i => i.wardrobeType == "Outfit" && i.itemName == name && i.hasOutfitPrefab);
            return prefab ? null : typeof(Texture2D);
        }
        if (path.StartsWith("ColoringBook/"))
            return typeof(Texture2D);
        return null;
    }

    /// <summary>A new object with a component, optionally under a parent.</summary>
    public static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>An inactive object, optionally under a parent.</summary>
    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent == null ? null : parent.transform, false);
        go.SetActive(false);
        return go;
    }

    /// <summary>Hidden panels under the owner, set into its GameObject fields of these names.</summary>
    static void Panels(Component owner, params string[] fields)
    {
        foreach (string field in fields)
            owner.GetType().GetField(field).SetValue(owner, Hidden(field, owner.gameObject));
    }

    /// <summary>A blank 100 x 100 px sprite, named by its texture.</summary>
    static Sprite Blank(float pixelsPerUnit, string name = "Blank")
    {
        Texture2D texture = new Texture2D(100, 100);
        texture.name = name;
        return Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), pixelsPerUnit);
    }

    /// <summary>The camera tagged MainCamera and the UI's EventSystem that every scene has.</summary>
    public static void CameraAndEvents()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 640;
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    /// <summary>The HUD of a room: UIButtonHandler with a real level-up panel, the furniture window, the parent objects its decorations name and the speech balloon.</summary>
    public static UIButtonHandler Hud()
    {
        CameraAndEvents();
        UIButtonHandler hud = Make<UIButtonHandler>("UIButtonHandler");
        LevelCompletePanel levelPanel = Make<LevelCompletePanel>("levelCompletedPanel", hud.gameObject);
        levelPanel.gameObject.AddComponent<AudioSource>();
        hud.levelCompletedPanel = levelPanel.gameObject;
        Make<FurnitureUtils>("FurnitureUtils");
        foreach (InventoryItem item in Resources.Load<InventoryItemList>("InventoryItemList").itemList)
            if (item.sceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
                new GameObject(item.objectParentName);
        Make<DialogueBalloon>("DialogueBalloon");
        return hud;
    }

    /// <summary>The pet at the middle of the screen, its Animator in the entry state, and its named hit colliders.</summary>
    public static Character Pet(string entryState)
    {
        GameObject pet = new GameObject("Character");
        pet.transform.position = new Vector3(360, 640, 0);
        pet.AddComponent<Animator>().Play(entryState);
        pet.AddComponent<AudioSource>();
        Character character = pet.AddComponent<Character>();
        character.layerMask = -1;
        Hit(pet, "Head", 360, 900);
        Hit(pet, "LeftCheek", 260, 780);
        Hit(pet, "RightCheek", 460, 780);
        Hit(pet, "Chest", 360, 640);
        Hit(pet, "Tummy", 360, 500);
        Hit(pet, "LeftFoot", 280, 320);
        Hit(pet, "RightFoot", 440, 320);
        return character;
    }

    /// <summary>The wardrobe's category objects on the pet and WardrobeUtils, which dresses it; returns the pet.</summary>
    static T Clothes<T>(T pet) where T : Component
    {
        foreach (string category in new[] { "Costumes", "Outfit", "Hats", "Hair", "Glasses", "Footwear", "Wings" })
            new GameObject(category).transform.SetParent(pet.transform, false);
        // Wings prefabs go under head; the wardrobe empties and the shower hides the object named "Wings": one object.
        Make<WardrobeUtils>("WardrobeUtils").head = pet.transform.Find("Wings").gameObject;
        return pet;
    }

    static void Hit(GameObject pet, string name, float x, float y)
    {
        BoxCollider box = Make<BoxCollider>(name, pet);
        box.transform.position = new Vector3(x, y, 0);
        box.size = new Vector3(80, 80, 10);
    }

    /// <summary>Scene 0: the splash with the managers that live across scenes.</summary>
    static void Splash()
    {
        CameraAndEvents();
        Hide_Splash splash = Make<Hide_Splash>("Hide_Splash");
        splash.loadingImage = new GameObject("loadingImage");
        splash.btnNext = new GameObject("btnNext");
        splash.panelPermissions = new GameObject("panelPermissions");
        foreach (GameObject scaledIn in new[] { splash.loadingImage, splash.btnNext, splash.panelPermissions })
            scaledIn.transform.localScale = Vector3.zero;
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AudioSource>().loop = true;
        managers.AddComponent<AudioManager>();
        Make<AdvertisementManager>("AdvertisementManager");
        Make<XpLevel>("XpLevel");
        Make<Wallet>("Wallet");
        Make<EnergyHandler>("EnergyHandler");
    }
}
