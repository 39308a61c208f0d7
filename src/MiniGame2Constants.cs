/*
 * PlayerPrefs key names for MiniGame2.
 */
using UnityEngine;

public class MiniGame2Constants : MonoBehaviour
{
    /// <summary>
    /// Without a stored 1 under this key, MiniGame2SoundManager plays no clips.
    /// </summary>
    public static string SOUND = "MiniGame2Sound";
    public static string MUSIC = "MiniGame2Music";
    public static string HIGH_SCORE = "MiniGame2HighScore";
}
