/*
 * Sound and music of mini-game 1. Clips play through this object's AudioSource while
 * "MiniGame1Sound" is 1; the music is the backgroundMusic object, active while "MiniGame1Music" is 1.
 * Both settings start on and are switched by the menu's sound and music buttons.
 */
using UnityEngine;

public class MiniGame1MusicHandler : MonoBehaviour
{
    public static MiniGame1MusicHandler instance;

    public GameObject backgroundMusic;
    public AudioClip clickSound;
    public AudioClip powerupUsedSound;
    public AudioClip reviveSound;

    private const string SOUND = "MiniGame1Sound";
    private const string MUSIC = "MiniGame1Music";
    private AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    void Start()
    {
        backgroundMusic.SetActive(PlayerPrefs.GetInt(MUSIC, 1) == 1);
    }

    public void PlayClickSound()
    {
        PlaySound(clickSound);
    }

    public void PlayPowerupUsedSound()
    {
        PlaySound(powerupUsedSound);
    }

    public void PlayReviveSound()
    {
        PlaySound(reviveSound);
    }

    public void OnButtonSound()
    {
        PlayerPrefs.SetInt(SOUND, PlayerPrefs.GetInt(SOUND, 1) == 1 ? 0 : 1);
    }

    public void OnButtonMusic()
    {
        PlayerPrefs.SetInt(MUSIC, PlayerPrefs.GetInt(MUSIC, 1) == 1 ? 0 : 1);
        backgroundMusic.SetActive(PlayerPrefs.GetInt(MUSIC) == 1);
    }

    private void PlaySound(AudioClip clip)
    {
        if (PlayerPrefs.GetInt(SOUND, 1) == 1)
        {
            source.PlayOneShot(clip);
        }
    }
}
