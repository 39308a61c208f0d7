/*
 * Holds shared string keys for the high score, sound and music settings as static fields.
 */
using UnityEngine;

public class MiniGame4Constants : MonoBehaviour {

    public static string HIGH_SCORE = "MiniGame4HighScoreFor";
    public static string SOUND = "MiniGame4Sound";
    public static string MUSIC = "MiniGame4Music";
}
