// Scene builders (host's part): kitchen, food shop, tutorial, levels list, wardrobe.
using UnityEngine;

public static partial class Scenes
{
    static void Kitchen() { Hud(); }
    static void FoodShop() { CameraAndEvents(); }
    static void Tutorial() { Hud(); }
    static void LevelsRoom() { CameraAndEvents(); }
    static void Wardrobe() { CameraAndEvents(); }
}
