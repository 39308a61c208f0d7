/*
 * Plays the mini game's audio: sound effects share one AudioSource and play only while the stored
 * SOUND setting is 1, and BackgroundMusic starts or stops the music and saves the MUSIC setting.
 */
using UnityEngine;

public class MiniGame4SoundManager : MonoBehaviour
{
    /*====================================================
    CLASS        : MiniGame4SoundManager
    DESCRIPTION  :  this script handle all the sound related to minigame4   
    ====================================================*/

    public AudioSource backgroundMusic; //audiosource for background music
    /// <summary>
    /// Setting a new clip replaces whatever is playing, so only one effect is heard at a time.
    /// </summary>
    public AudioSource soundSource;//allow to play multiple sound using single sound audiosource 

    public AudioClip button;
    public AudioClip squareTouch;
    public AudioClip match;
    public AudioClip nomatch;
    public AudioClip gameWon; //assign all audio clips

    public static MiniGame4SoundManager instance;

    void Start()
    {
        instance = this;
    }


    public void BackgroundMusic(bool value)
    {
        if (value == true)
        {
            if (!(backgroundMusic.isPlaying))
            {
                backgroundMusic.Play();
            }

            // Saved as 1 or 0, the values the UI manager reads back when it starts.
            PlayerPrefs.SetInt(MiniGame4Constants.MUSIC, 1);
        }
        else
        {
            PlayerPrefs.SetInt(MiniGame4Constants.MUSIC, 0);
            backgroundMusic.Stop();
        }

    }


    public void OnPlaySound(AudioClip clip)
    {
        // Reads the setting on every call, so a toggle takes effect on the next sound.
        if (PlayerPrefs.GetInt(MiniGame4Constants.SOUND) == 1)
        {
            soundSource.clip = clip;
            soundSource.Play();
        }
    }
}
