/*
 * Holds two static string keys, one for sound, one for music.
 */
using UnityEngine;

public class MiniGame5Constants : MonoBehaviour
{
    public static string SOUND = "MiniGame5Sound";
    public static string MUSIC = "MiniGame5Music";
}
