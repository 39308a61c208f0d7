// Scene builders (host's part): mini-games menu, mini-games 1 to 3.
using UnityEngine;

public static partial class Scenes
{
    static void MiniGames() { CameraAndEvents(); }
    static void MiniGame1() { CameraAndEvents(); }
    static void MiniGame2() { CameraAndEvents(); }
    static void MiniGame3() { CameraAndEvents(); }
}
