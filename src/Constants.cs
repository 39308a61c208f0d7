/*
 * The values here are matched by exact text or number elsewhere, so changing one changes what it
 * matches. Scene names are the keys Scenes.Register adds builders under, and they are compared
 * with the active scene's name and the catalogue's sceneName. PlayerPrefs keys name stored saves.
 */
using UnityEngine;

/// <summary>
/// Scene names, PlayerPrefs keys, Animator names and shared values used by every scene.
/// </summary>
public static class Constants
{
    // Scene names
    public const string LIVINGROOM = "LivingRoom";
    /// <summary>
    /// The furniture code falls back from TUTORIAL to LIVINGROOM and builds save keys from the
    /// catalogue's sceneName, so a scene's name must equal the sceneName its catalogue items carry.
    /// </summary>
    public const string KITCHENROOM = "Kitchen";
    public const string FOOD_SHOP = "FoodShop";
    public const string BATHROOM = "BathRoom";
    public const string TOILETROOM = "ToiletRoom";
    public const string BRUSHING_ROOM = "BrushingTeethRoom";
    public const string BEDROOM = "BedRoom";
    /// <summary>
    /// GYMROOM, PLAYGROUNDROOM and STAGEROOM differ from their room component names such as
    /// GymRoom; the scene table goes by these strings.
    /// </summary>
    public const string GYMROOM = "Gym";
    public const string PLAYGROUNDROOM = "Playground";
    public const string STAGEROOM = "Stage";
    public const string WARDROBE = "Wardrobe";
    public const string PUZZLE = "Puzzle";
    public const string TUTORIAL = "Tutorial";
    public const string GROWNUP = "GrownUp";
    public const string MINIGAMES = "MiniGames";
    public const string MINI_GAME_1 = "MiniGame1";
    public const string MINI_GAME_2 = "MiniGame2";
    public const string MINI_GAME_3 = "MiniGame3";
    public const string MINI_GAME_4 = "MiniGame4";
    public const string MINI_GAME_5 = "MiniGame5";

    // PlayerPrefs keys
    public const string COINS = "Coins";
    public const string XP_LEVEL = "XpLevel";
    /// <summary>
    /// EnergyHandler.AddEnergy clamps these floats to 0 to 100, and a missing key reads as 0. At
    /// 95, adding 10 stores 100; at 3, adding -10 stores 0.
    /// </summary>
    public const string LIVINGROOM_ENERGY = "LivingRoomEnergy";
    public const string KITCHENROOM_ENERGY = "KitchenRoomEnergy";
    public const string BATHROOM_ENERGY = "BathRoomEnergy";
    public const string BEDROOM_ENERGY = "BedRoomEnergy";
    public const string GYMROOM_ENERGY = "GymRoomEnergy";
    public const string PLAYGROUNDROOM_ENERGY = "PlaygroundRoomEnergy";
    public const string STAGEROOM_ENERGY = "StageRoomEnergy";
    public const string IS_SLEEPING = "IsSleeping";
    /// <summary>
    /// ColoringBookAudioManager reads SOUND with a default of 1, so sound plays until some other
    /// value is stored.
    /// </summary>
    public const string SOUND = "Sound";
    public const string MUSIC = "Music";
    public const string FIRST_START = "FirstStart";
    public const string PREVIOUS_LOADED_SCENE = "PreviousLoadedScene";
    public const string LAST_LOAD_SCENE = "LastLoadScene";
    public const string NUMBER_OF_SPINS = "NumberOfSpins";
    public const string PUZZLE_UNLOCKED = "PuzzleUnlocked";
    public const string PUZZLE_SOLVED = "PuzzleSolved";
    public const string STARTWITHTRANSITION = "StartWithTransition";

    // Animator triggers and states (also shop item keys)
    public const string IDLE = "Idle";
    /// <summary>
    /// IDLE and SLEEPING_IDLE are the entry states the scene builders give the pet's Animator.
    /// </summary>
    public const string EAT = "Eat";
    public const string SLEEP = "Sleep";
    public const string SLEEPING_IDLE = "SleepingIdle";
    public const string BATHROOM_IDLE = "BathRoomIdle";
    public const string TRUMPET = "Trumpet";
    public const string HARP = "Harp";
    public const string FLUTE = "Flute";
    public const string GUITAR = "Guitar";
    public const string PIANO = "Piano";
    public const string DRUM = "Drum";
    public const string MIXER = "Mixer";
    public const string UKULELE = "Ukulele";
    public const string XYLOPHONE = "Xylophone";
    public const string BLUESHARP = "BluesHarp";
    public const string HARMONICA = "Harmonica";
    public const string VIOLIN = "Violin";
    public const string SYNTHESIZER = "Synthesizer";
    public const string SAXOPHONE = "Saxophone";
    public const string SHAKER = "Shaker";
    public const string DANCE = "Dance";
    public const string DANCE_1 = "Dance1";
    public const string DANCE_2 = "Dance2";
    public const string TURNING_INTO_RABBIT = "TurningIntoRabbit";
    public const string SCAREDOFMOUSE = "ScaredOfMouse";
    public const string SCARED = "Scared";
    public const string PINEAPPLEFALLING = "PineappleFalling";
    public const string SNEEZING = "Sneezing";
    public const string PLAYINGINSTRUMENT = "PlayingInstrument";
    public const string SINGING = "Singing";
    public const string COMB_HAIR = "CombHair";
    public const string SCARY_OCTOPUS = "ScaryOctopus";
    public const string DOLPHIN = "Dolphin";
    public const string ABS = "Abs";
    public const string SPIN = "Spin";
    public const string SOAPING = "Soaping";
    public const string BATHING = "Bathing";
    public const string REFUSES_TO_EAT = "RefusesToEat";
    public const string EXCITEMENT = "Excitement";
    public const string HEAD_PUNCH = "HeadPunch";
    public const string SLAP_LEFT = "SlapLeft";
    public const string SLAP_RIGHT = "SlapRight";
    public const string SHORT_STOMACH_PUNCH = "ShortStomachPunch";
    public const string L_FOOT_PUNCH = "LeftFootPunch";
    public const string R_FOOT_PUNCH = "RightFootPunch";
    public const string PAMPERING = "Pampering";
    public const string SWOON = "Swoon";
    public const string FART = "Fart";
    public const string HITFALL = "HitFall";
    public const string HUNGRY = "Hungry";
    public const string DISSATISFACTION = "Dissatisfaction";
    public const string TOILET = "Toilet";
    public const string DIRTY_TEETH = "DirtyTeeth";
    public const string YAWNING = "Yawning";

    // Wardrobe categories and object names
    public const string COSTUMES = "Costumes";
    /// <summary>
    /// The wardrobe builder makes category objects with these same names, plus Footwear and Wings,
    /// as literal strings. The outfit resource lookup matches wardrobeType against "Outfit", so the
    /// texts must stay equal.
    /// </summary>
    public const string OUTFIT = "Outfit";
    public const string HATS = "Hats";
    public const string HAIR = "Hair";
    public const string GLASSES = "Glasses";

    // Potions: prize label, and with "unlocked" added a PlayerPrefs key
    public const string POTION_HUNGRY = "Hunger Potion";
    public const string POTION_ENERGY = "Energy Potion";
    public const string POTION_MAX = "Max Potion";

    // Total XP cap (level 60) and the total XP at which the pet grows up
    public const int MAX_XP_LEVEL = 6000;
    /// <summary>
    /// Both limits are totals of XP, not level numbers: the pet grows up at a total of 300 XP, well
    /// under the cap of 6000.
    /// </summary>
    public const int GROWNUP_LEVEL_THRESHOLD = 300;

    /// <summary>
    /// Red 0.2, green 0.8, blue 0.2, with alpha 1 from the Color constructor's default.
    /// </summary>
    public static readonly Color colorGreen = new Color(0.2f, 0.8f, 0.2f);

    /// <summary>
    /// Android's standard permission name for writing shared storage; it must match the platform
    /// string exactly.
    /// </summary>
    public const string PERMISSION_WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
}
