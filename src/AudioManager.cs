/*
 * Keeps one music player alive across scene loads. Each time a scene loads, it picks the sleep
 * clip for the bedroom and the main background clip everywhere else. It then stops playback in the
 * mini-game and coloring scenes and starts it in all other scenes. Other scripts reach the public
 * clips through the static instance, which is set in Start, so the instance is only available
 * after this object's first frame. Music starts only when the stored music setting is on and
 * nothing is already playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so another object's Awake in the first scene may read
    /// it before it is set.
    /// </summary>
    public static AudioManager instance;

    public AudioClip applause;
    public AudioClip backFlip;
    public AudioClip ballHit;
    public AudioClip ballKick;
    public AudioClip combHair;
    public AudioClip chewing;
    public AudioClip dance1;
    public AudioClip dance2;
    public AudioClip dolphin;
    public AudioClip drum1;
    public AudioClip drum2;
    public AudioClip excitement;
    public AudioClip falling;
    public AudioClip fart;
    public AudioClip fedUp;
    public AudioClip feet;
    public AudioClip foodPopUp;
    public AudioClip frontFlip;
    public AudioClip harp;
    public AudioClip headStars;
    public AudioClip hit;
    public AudioClip hulahoop;
    public AudioClip pullUps;
    public AudioClip punchingBag;
    public AudioClip ropeJump;
    public AudioClip scaryOctopus;
    public AudioClip slap;
    public AudioClip sleep;
    public AudioClip spin;
    public AudioClip stretching;
    public AudioClip tickling;
    public AudioClip yawn;

    [Space]
    [Header("Baby")]
    public AudioClip bubblesPop;
    public AudioClip babyHeadPunch;
    public AudioClip babySwoon;
    public AudioClip babyFootPunch;
    public AudioClip fallingAngry;
    public AudioClip pamperingBaby;
    public AudioClip eatBaby;
    public AudioClip rattle;
    public AudioClip babySleep;
    public AudioClip babyToilet;
    public AudioClip splashing;
    public AudioClip changePampers;
    public AudioClip babyRefusesToEat;
    public AudioClip eatBone;
    public AudioClip babyWakeUp;
    public AudioClip fallingEgg;

    [Space]
    [Header("Adult")]
    public AudioClip abs;
    public AudioClip adultToilet;
    public AudioClip adultWakeUp;
    public AudioClip ballonFish;
    public AudioClip brushingTeeth;
    public AudioClip dance;
    public AudioClip dirtyTeeth;
    public AudioClip drums;
    public AudioClip dissatisfaction;
    public AudioClip eat;
    public AudioClip exercise;
    public AudioClip frightened;
    public AudioClip goToToilet;
    public AudioClip happines;
    public AudioClip happy;
    public AudioClip hey;
    public AudioClip hunger;
    public AudioClip idle2;
    public AudioClip legsPunch;
    public AudioClip pampering;
    public AudioClip piano;
    public AudioClip pineappleFalling;
    public AudioClip playingInstrument;
    public AudioClip pushups;
    public AudioClip refusesToEat;
    public AudioClip scared;
    public AudioClip scaredOfMouse;
    public AudioClip shortHeadPunch;
    public AudioClip shortStomachPunch;
    public AudioClip singing;
    public AudioClip sneezing;
    public AudioClip squats;
    public AudioClip swoon;

    [Space]
    public AudioClip levelUpTransition;
    public AudioClip unlockItem;
    public AudioClip backgroundMusic;
    public AudioClip backgroundMusicBaby;
    public AudioClip buttonClick;
    public AudioClip lightSwitch;


    /// <summary>
    /// Filled from this object's own AudioSource in Awake, so the object needs one; all music plays
    /// through it.
    /// </summary>
    [HideInInspector]
    public AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops the handler from running while the
        // object is disabled.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    void Start()
    {
        // Kept across scene loads so the music and the clip references stay available after every
        // scene change.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // The bedroom uses the sleep clip as its music; every other scene uses the main background
        // track.
        if(scene.name == Constants.BEDROOM)
        {
            source.clip = sleep;
        }
        else
        {
            source.clip = backgroundMusic;
        }

        // Mini-game 3, mini-game 5 and coloring scenes are matched by substring, so any scene
        // whose name contains those words also goes silent.
        if(scene.name == Constants.MINI_GAME_1 || scene.name == Constants.MINI_GAME_2 || scene.name.Contains("MiniGame3") ||
            scene.name == Constants.MINI_GAME_4 || scene.name.Contains("MiniGame5") || scene.name.Contains("ColoringBook"))
        {
            StopSound();
        }
        else
        {
            PlaySound();
        }
    }

    public void PlaySound()
    {
        // The music setting counts as on (1) when it was never saved, and the isPlaying check
        // avoids restarting a track that is already running.
        if(PlayerPrefs.GetInt(Constants.MUSIC, 1) == 1 && !source.isPlaying)
        {
            source.Play();
        }
    }

    public void StopSound()
    {
        source.Stop();
    }
}
