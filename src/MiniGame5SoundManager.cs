/*
 * Plays one-shot clips for the paddle match through the attached AudioSource. It only plays them
 * when the saved sound setting is 1, and callers need Start to have run so that instance is set.
 */
using UnityEngine;

public class MiniGame5SoundManager : MonoBehaviour
{

    public static MiniGame5SoundManager instance;
    public AudioClip button;
    public AudioClip ball;
    public AudioClip backgroundMusic;
    public AudioClip win;
    public AudioClip lose;
    public AudioClip aiScore;
    public AudioClip playerScore;

    AudioSource source;

    private void Start()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip)
    {
        // A missing key reads as 0, so sound stays silent until the setting is saved as 1.
        if (PlayerPrefs.GetInt(MiniGame5Constants.SOUND) == 1)
        {
            source.PlayOneShot(clip);
        }
    }

    private void Update()
    {

    }

}
