// Scene builders (host's part): bathroom, toilet, tooth brushing, bedroom, gym, playground, stage, grow-up cut-scene.
using UnityEngine;

public static partial class Scenes
{
    static void BathRoom() { Hud(); }
    static void ToiletRoom() { Hud(); }
    static void BrushingTeethRoom() { CameraAndEvents(); }
    static void BedRoom() { Hud(); }
    static void Gym() { Hud(); }
    static void Playground() { Hud(); }
    static void Stage() { Hud(); }
    static void GrownUp() { CameraAndEvents(); }
}
