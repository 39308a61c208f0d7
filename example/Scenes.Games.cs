// Scene builders (host's part): mini-games menu, mini-games 1 to 3.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The menu: UIButtonHandler (its Store picks the store page), MiniGames and RateMe.</summary>
    static void MiniGames()
    {
        Hud();
        Make<MiniGames>("MiniGames");
        Make<RateMe>("RateMe");
    }

    /// <summary>The sub runner: the sub (y 0..1280 is the playfield), its managers, pickups (triggers), hidden panels, a world button tagged Button.</summary>
    static void MiniGame1()
    {
        CameraAndEvents();
        GameObject sub = new GameObject("Sub");
        // The sub starts at y 640, the middle of the 0..1280 playfield.
        sub.transform.position = new Vector3(200, 640, 0);
        sub.AddComponent<SpriteRenderer>();
        sub.AddComponent<Animator>().Play("Run");
        // The sub gets two box colliders at the same centre, 100 wide and 120 wide.
        sub.AddComponent<BoxCollider2D>().size = new Vector2(100, 60);
        sub.AddComponent<BoxCollider2D>().size = new Vector2(120, 60);
        // The kinematic body lets the pickup triggers report contacts with the sub while physics
        // doesn't move it.
        sub.AddComponent<Rigidbody2D>().isKinematic = true;
        sub.AddComponent<MiniGame1PlayerManager>();
        MiniGame1LevelManager level = Make<MiniGame1LevelManager>("LevelManager");
        // Three coins and the Shield in the band a sub steered up from the middle sweeps; the other power-ups higher up.
        string[] names = { "Coin", "Coin", "Coin", "Shield", "ExtraSpeed", "SonicBlast", "Revive" };
        // Heights pair with names by index. With x = 300 + 40i, the coins sit at x 300, 340 and
        // 380, the Shield at 420, and the last three power-ups at 460, 500 and 540, all at y 1200.
        float[] ys = { 700, 800, 900, 800, 1200, 1200, 1200 };
        // pickups keeps the same order as names, so index 3 is always the Shield.
        level.pickups = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            BoxCollider2D pickup = Make<BoxCollider2D>(names[i]);
            // Triggers let the sub pass through pickups instead of bouncing off them.
            pickup.isTrigger = true;
            pickup.size = new Vector2(40, 40);
            pickup.transform.position = new Vector3(300 + 40 * i, ys[i], 0);
            level.pickups[i] = pickup.transform;
        }
        Make<MiniGame1PowerupManager>("PowerupManager");
        Make<MiniGame1MissionManager>("MissionManager");
        Make<MiniGame1MusicHandler>("MusicHandler").gameObject.AddComponent<AudioSource>();
        Make<MiniGame1InputManager>("InputManager");
        BoxCollider2D button = Make<BoxCollider2D>("WorldButton");
        // The button is found by its tag; it is an 80-unit square centred at (660, 1220), near the
        // top of the playfield.
        button.tag = "Button";
        button.transform.position = new Vector3(660, 1220, 0);
        button.size = new Vector2(80, 80);
        MiniGame1GUIManager gui = Make<MiniGame1GUIManager>("GUIManager");
        gui.player = sub;
        Panels(gui, "menuPanel", "pausePanel", "missionsPanel", "shopPanel", "howToUsePanel", "infoPanel", "confirmationPanel", "exitPanel");
        // The five prices pair by index with the five price texts made below.
        gui.shopPrices = new[] { "100", "150", "200", "250", "500" };
        gui.shopItemsPrices = MgMany<Text>(gui, "shopItemsPrice", 5);
        // MgMany names these children by count: four amount texts, shopItemsAmmount0 to
        // shopItemsAmmount3, and two shop button images.
        gui.shopItemsAmmount = MgMany<Text>(gui, "shopItemsAmmount", 4);
        gui.playerShopButtons = MgMany<Image>(gui, "playerShopButton", 2);
        gui.powerupIcons = new List<GameObject>();
        // The four power-up icons are created hidden, in the order speed, shield, sonic, revive.
        foreach (string icon in new[] { "SpeedIcon", "ShieldIcon", "SonicIcon", "ReviveIcon" })
            gui.powerupIcons.Add(Hidden(icon));
        // The order of the three sprites is locked, owned, in use.
        gui.buttonSprites = new[] { Resources.Load<Sprite>("MiniGame1/Locked"), Resources.Load<Sprite>("MiniGame1/Owned"), Resources.Load<Sprite>("MiniGame1/InUse") };
        gui.reviveCountdown = 5f;
    }

    /// <summary>Mini-game 2: its managers, the player, the main panel showing and the rest hidden.</summary>
    static void MiniGame2()
    {
        CameraAndEvents();
        Make<MiniGame2SoundManager>("SoundManager").gameObject.AddComponent<AudioSource>();
        Make<MiniGame2GameManager>("GameManager");
        Make<MiniGame2Player>("Player").transform.position = new Vector3(640, 360, 0);
        MiniGame2UIManager ui = Make<MiniGame2UIManager>("UIManager");
        Panels(ui, "instructionsPanel", "highScorePanel", "gamePlayUIPanel", "gamePlayPanel", "gameOverPanel", "quitPanel", "pausePanel", "exitPanel");
    }

    /// <summary>Mini-game 3: a 12x23 grid of 40-unit cells, the round (GameScene) under the hidden gamePlayPanel, box prefabs and named shape sprites.</summary>
    static void MiniGame3()
    {
        CameraAndEvents();
        MiniGame3UIManager ui = Make<MiniGame3UIManager>("UIManager");
        ui.gameObject.AddComponent<AudioSource>();
        Panels(ui, "gamePlayUIPanel", "gameOverPanel", "gamePlayPanel", "pausePanel", "quitPanel", "exitPanel");
        // ui.gamePlayPanel is read here, so the Panels call must come first; the round lives under
        // that panel.
        MiniGame3GameScene game = Make<MiniGame3GameScene>("GameScene", ui.gamePlayPanel);
        game.gameObject.AddComponent<AudioSource>();
        game.transform.localPosition = new Vector3(360, 640, 0);
        game.gameplayMatrix = Make<SpriteRenderer>("gameplayMatrix", game.gameObject);
        game.gameplayMatrix.sprite = Resources.Load<Sprite>("MiniGame3/Matrix");
        // Scaling to 480 x 920 gives a 12 x 23 grid of 40-unit cells: 12 × 40 = 480 and 23 × 40 =
        // 920.
        game.gameplayMatrix.transform.localScale = new Vector3(480, 920, 1);
        game.generatedObjects = new GameObject("generatedObjects").transform;
        string[] shapes = { "Z", "S", "O", "I", "T", "J", "L" };
        game.colorBoxes = new GameObject[7];
        game.spriteShapes = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            GameObject box = Resources.Load<GameObject>("MiniGame3/Box" + i);
            // Components are added only when the loaded box lacks MiniGame3Box, so a box that
            // already has it is used as it is.
            if (box.GetComponent<MiniGame3Box>() == null)
            {
                box.AddComponent<MiniGame3Box>();
                box.AddComponent<SpriteRenderer>();
                // The 40-unit collider matches one grid cell.
                box.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
            }
            game.colorBoxes[i] = box;
            game.spriteShapes[i] = Resources.Load<Sprite>("MiniGame3/" + shapes[i]);
        }
    }

    /// <summary>
    /// Creates count children of owner named name plus index, such as shopItemsPrice0 to
    /// shopItemsPrice4, and returns them in index order.
    /// </summary>
    static T[] MgMany<T>(Component owner, string name, int count) where T : Component
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
            items[i] = Make<T>(name + i, owner.gameObject);
        return items;
    }
}
