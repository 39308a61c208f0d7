/*
 * Plays puzzle clips through the attached AudioSource only when the shared sound setting is 1.
 * instance is assigned in Start so that the manager and the pieces can call it.
 */
using UnityEngine;

public class PuzzleSound : MonoBehaviour
{
    public AudioClip correctPlacement;
    public AudioClip finishedPuzzle;
    public AudioClip pickedUp;


    AudioSource audioSource;
    public static PuzzleSound instance;

    private void Start()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }


    public void PlaySound(AudioClip sound)
    {
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            audioSource.PlayOneShot(sound);
        }
    }
}
