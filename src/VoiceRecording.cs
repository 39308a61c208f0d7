using UnityEngine;

/// <summary>
/// Talking pet: the mic button starts recording the player, a second tap (or the time limit)
/// stops it, and the recording is played back.
/// </summary>
public class VoiceRecording : MonoBehaviour
{
    public static VoiceRecording instance;

    public int maxSeconds = 5;
    public bool isRecording;
    public bool isPlaying;

    AudioSource audioSource;
    AudioClip recording;
    float recordStartTime;
    float playStartTime;

    void Awake()
    {
        instance = this;
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void OnButton_Microphone()
    {
        if (isPlaying)
            return;

        if (isRecording)
        {
            StopAndPlay();
        }
        else
        {
            recording = Microphone.Start(null, false, maxSeconds, 44100);
            recordStartTime = Time.time;
            isRecording = true;
        }
    }

    void StopAndPlay()
    {
        Microphone.End(null);
        isRecording = false;
        audioSource.clip = recording;
        // Played only with Sound on; without it the playback still lasts the recording's length.
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
            audioSource.Play();
        playStartTime = Time.time;
        isPlaying = true;
    }

    void Update()
    {
        if (isRecording && Time.time - recordStartTime >= maxSeconds)
            StopAndPlay();

        if (isPlaying && !audioSource.isPlaying && Time.time - playStartTime >= recording.length)
            isPlaying = false;
    }
}
