/*
 * Plays mini-game 2's clips through the AudioSource on this object, only while the saved
 * sound setting is 1.
 */
using UnityEngine;

public class MiniGame2SoundManager : MonoBehaviour
{
    public static MiniGame2SoundManager instance;
    public AudioClip button;

    AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip)
    {
        if (PlayerPrefs.GetInt(MiniGame2Constants.SOUND) == 1)
        {
            source.PlayOneShot(clip);
        }
    }
}
