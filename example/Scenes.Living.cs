// Scene builders (host's part): living room and the debug scene.
using UnityEngine;

public static partial class Scenes
{
    static void LivingRoom() { Hud(); }
    static void DebugScene() { CameraAndEvents(); }
}
