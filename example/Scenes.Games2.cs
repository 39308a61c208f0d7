// Scene builders (host's part): mini-games 4 and 5, puzzle, colouring book.
using UnityEngine;

public static partial class Scenes
{
    static void MiniGame4() { CameraAndEvents(); }
    static void MiniGame5() { CameraAndEvents(); }
    static void Puzzle() { CameraAndEvents(); }
    static void ColoringBookSelect() { CameraAndEvents(); }
    static void ColoringBookPaint() { CameraAndEvents(); }
}
