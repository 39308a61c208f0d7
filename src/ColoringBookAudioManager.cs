/*
 * Plays one-shot clips through the object's own AudioSource while the sound setting is on, and any
 * coloring-book script reaches it through the static instance.
 */
using UnityEngine;

public class ColoringBookAudioManager : MonoBehaviour
{
    public static ColoringBookAudioManager instance;

    public AudioClip hint;

    AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip)
    {
        // A missing Sound key counts as on, and any stored value other than 1 mutes.
        if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
        {
            source.PlayOneShot(clip);
        }
    }
}
