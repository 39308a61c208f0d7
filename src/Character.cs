/*
 * Drives the pet character in a room scene. At start it reads saved sleep and energy values from
 * PlayerPrefs, and it may hide itself or ask for the toilet. Each frame it runs an idle timer that
 * plays need or idle animations, and it turns taps on named body colliders into reactions. Public
 * On_ handlers, called from outside, toggle instrument, dance and fart animations, with sleep and
 * purchase checks through UIButtonHandler. Every animation goes through PlayAnimation, which
 * drives the ShowInstruments, AnimationHold and sound coroutines through the stored coroutine
 * handles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so other scripts can only use it after this object's Start has run; if several
    /// Characters start, the last one assigned wins.
    /// </summary>
    public static Character instance;

    [HideInInspector]
    public Animator anim;

    [HideInInspector]
    public AudioSource audioSource;

    /// <summary>
    /// Update recomputes this each frame from the open panels and the shower state before reading
    /// touches. It is cleared when a tap lands on a body part and set again when the touch ends or
    /// is canceled.
    /// </summary>
    [System.NonSerialized]
    public bool canHitCharacter = true;

    public GameObject particleFart;
    public Transform fartTransform;
    public GameObject headStars;
    /// <summary>
    /// Seconds since the last touch or the last idle check; compared against actionTimeout in
    /// Update.
    /// </summary>
    float sinceLastInteraction;
    /// <summary>
    /// Idle delay in seconds: 15 from Start, then 17 once an idle check in an eligible scene has
    /// played something.
    /// </summary>
    float actionTimeout;
    public GameObject particleBlow;
    public GameObject bubblesStick;
    public GameObject brush;
    public GameObject rope;
    public GameObject ropeHandleLeft;
    public GameObject ropeHandleRight;
    public GameObject gloveLeft;
    public GameObject gloveRight;
    public GameObject punchingBag;
    Ray ray;
    RaycastHit hit;
    /// <summary>
    /// Limits the tap raycast to colliders on these layers; the body part colliders must be on one
    /// of them.
    /// </summary>
    public LayerMask layerMask;
    public bool tutorial;
    /// <summary>
    /// Shared by head and both cheek taps made while idle, so mixed taps still reach the swoon on
    /// every fourth one.
    /// </summary>
    public float consecutiveHits;

    [Header("Instruments")]
    public GameObject bluesharp;
    public GameObject drum;
    public GameObject drumStick1;
    public GameObject drumStick2;
    public GameObject flute;
    public GameObject gudalo;
    public GameObject guitar;
    public GameObject harmonica;
    public GameObject harp;
    public GameObject mixer;
    public GameObject piano;
    public GameObject saxophone;
    public GameObject shaker;
    public GameObject synthesizer;
    public GameObject trumpet;
    public GameObject ukulele;
    public GameObject violin;
    public GameObject xylophone;
    public GameObject xylophoneStick1;
    public GameObject xylophoneStick2;
    [Header("Costumes")]
    public GameObject costumeFairyWings;
    public GameObject costumeFairyDress;
    public GameObject costumeDiva;
    public GameObject costumePrincess;

    string sceneName;
    /// <summary>
    /// Makes idle checks alternate. False means the next check plays Idle2; true means it may play
    /// a need animation. It starts false, so the first check always plays Idle2.
    /// </summary>
    bool idle;
    bool animationPickToggler;
    AudioClip[] audioAnimationTriggers;
    /// <summary>
    /// Each handle holds the running coroutine, so starting a new one can stop the old one first.
    /// </summary>
    Coroutine changeLayerStateCoroutine;
    Coroutine soundCoroutine;
    Coroutine showInstrumentsCoroutine;
    Coroutine animationHoldCoroutine;

    void Start()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
        actionTimeout = 15;

        anim = GetComponent<Animator>();
        sceneName = SceneManager.GetActiveScene().name;
        // While the sleeping flag is set the object is deactivated in every scene but the bedroom,
        // so its Update and tap handling do not run there.
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 0)
        {
            if (SceneManager.GetActiveScene().name != Constants.BEDROOM)
                gameObject.SetActive(false);
        }
        // A non-bedroom scene opens with the toilet request when bedroom energy is above 90 and
        // bathroom energy is below 10. For example, 95 and 5 triggers it; 95 and 10 does not.
        if (PlayerPrefs.GetFloat(Constants.BEDROOM_ENERGY) > 90)
        {
            if (SceneManager.GetActiveScene().name != Constants.BEDROOM)
            {
                if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 10)
                {
                    PlayAnimation(Constants.TOILET);
                    PlayCharacterSound(AudioManager.instance.goToToilet);
                }
            }
        }
        // Props and instruments start hidden; ShowInstruments turns them on later only for
        // animations that pass them.
        HideAllInstruments();
        HideProps();
    }

    /// <summary>
    /// Every prop is null-checked because a scene may leave some unassigned. The punching bag is
    /// left visible only in the gym scene.
    /// </summary>
    void HideProps()
    {
        if (gloveLeft != null)
            gloveLeft.SetActive(false);
        if (gloveRight != null)
            gloveRight.SetActive(false);
        if (brush != null)
            brush.SetActive(false);
        if (bubblesStick != null)
            bubblesStick.SetActive(false);
        if (sceneName != Constants.GYMROOM)
        {
            if (punchingBag != null)
                punchingBag.SetActive(false);
        }
        if (rope != null)
            rope.SetActive(false);
        if (ropeHandleLeft != null)
            ropeHandleLeft.SetActive(false);
        if (ropeHandleRight != null)
            ropeHandleRight.SetActive(false);
    }

    private void Update()
    {
        sinceLastInteraction += Time.deltaTime; // Add time (in seconds) to check if the user has made an interaction

        if (sinceLastInteraction >= actionTimeout)  // Character can perform an idle animation only if the it stay in the same place in that amount of time
        {
            // The blow particle is turned off at every timeout, even where no idle animation
            // follows. Only the Idle2 branches turn it back on.
            particleBlow.SetActive(false);
            // Acts only from the base layer's Idle state. If the character is busy, the timer
            // still resets below, so the check waits another full timeout.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
            {
                // No need or idle animations play while sleeping, or in the bedroom, kitchen,
                // bathroom, toilet or wardrobe scenes.
                if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1 && sceneName != Constants.BEDROOM &&
                    sceneName != Constants.KITCHENROOM && sceneName != Constants.BATHROOM && sceneName != Constants.TOILETROOM && sceneName != Constants.WARDROBE)
                {
                    // The three lists stay index-aligned: each need adds one animation, one clip
                    // and one dialogue line, so a single random index picks a matching set.
                    List<string> animations = new List<string>();
                    List<AudioClip> sounds = new List<AudioClip>();
                    List<string> dialogues = new List<string>();
                    // A need is added when that room's saved energy is below 30.
                    if (PlayerPrefs.GetFloat(Constants.KITCHENROOM_ENERGY) < 30) { animations.Add(Constants.HUNGRY); sounds.Add(AudioManager.instance.hunger); dialogues.Add("I am hungry.Feed me"); }
                    if (PlayerPrefs.GetFloat(Constants.LIVINGROOM_ENERGY) < 30) { animations.Add(Constants.DISSATISFACTION); sounds.Add(AudioManager.instance.dissatisfaction); dialogues.Add("Let’s have fun"); }
                    if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 30)
                    {
                        // Integer Random.Range excludes 100, so 0 to 99 gives 50 odd values for
                        // the toilet and 50 even values for teeth; at most one bathroom need is
                        // added per check.
                        if (UnityEngine.Random.Range(0, 100) % 2 != 0)
                        {
                            animations.Add(Constants.TOILET); sounds.Add(AudioManager.instance.goToToilet); dialogues.Add("Take me to toilet");
                        }
                        else
                        {
                            animations.Add(Constants.DIRTY_TEETH); sounds.Add(AudioManager.instance.dirtyTeeth); dialogues.Add("Brush my teeth");
                        }
                    }
                    if (PlayerPrefs.GetFloat(Constants.BEDROOM_ENERGY) < 30) { animations.Add(Constants.YAWNING); sounds.Add(AudioManager.instance.yawn); dialogues.Add("Put me to bed, I am sleepy!"); }

                    // With needs present, checks alternate between Idle2 and a random need; for
                    // example, check one plays Idle2, check two plays a need, and check three
                    // plays Idle2. A need is also skipped while the animator is in an Any State
                    // transition.
                    if (animations.Count > 0)
                    {
                        if (!anim.GetAnimatorTransitionInfo(0).anyState && idle)
                        {
                            int i = UnityEngine.Random.Range(0, animations.Count);
                            PlayAnimation(animations[i]);
                            PlayCharacterSound(sounds[i]);
                            DialogueBalloon.instance.ShowDialogue(dialogues[i]);
                            idle = false;
                        }
                        else
                        {
                            PlayAnimation(Constants.IDLE + "2");
                            PlayCharacterSound(AudioManager.instance.idle2);
                            particleBlow.SetActive(true);
                            idle = true;
                        }
                    }
                    else
                    {
                        // With no needs, every check plays Idle2.
                        PlayAnimation(Constants.IDLE + "2");
                        PlayCharacterSound(AudioManager.instance.idle2);
                        particleBlow.SetActive(true);
                        idle = true;
                    }
                    animations.Clear();
                    sounds.Clear();
                    dialogues.Clear();
                    // After the first check that plays something, the interval grows from 15 to 17
                    // seconds.
                    actionTimeout = 17;
                }
            }
            // Reset whether or not anything played, so the next check comes a full actionTimeout
            // later.
            sinceLastInteraction = 0;
        }

        // In these scenes taps are ignored while the level-completed or XP panel is shown. In any
        // other scene they are allowed unless the bathroom shower check below blocks them.
        if (sceneName == Constants.LIVINGROOM || sceneName == Constants.KITCHENROOM || sceneName == Constants.BATHROOM || sceneName == Constants.BEDROOM || sceneName == Constants.GYMROOM || sceneName == Constants.STAGEROOM || sceneName == Constants.PLAYGROUNDROOM)
        {
            if (UIButtonHandler.instance.levelCompletedPanel.activeSelf || UIButtonHandler.instance.xpLevelPanel.activeSelf)
            {
                canHitCharacter = false;
            }
            else
            {
                canHitCharacter = true;
            }
        }
        else
            canHitCharacter = true;

        // BathRoom.instance is only read in the bathroom scene.
        if (sceneName == Constants.BATHROOM)
        {
            if (BathRoom.instance.isInShower)
                canHitCharacter = false;
        }

        if (canHitCharacter)
        {
            if (Input.touchCount > 0)
            {
                sinceLastInteraction = 0; // Reset time, if some action occur
                // Reactions happen only on the frame the first touch begins, and only for
                // layerMask colliders within 100 units. The names compared below must match the
                // model's collider object names.
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (Physics.Raycast(ray, out hit, 100.0f, layerMask))
                    {
                        if (hit.collider.name == "Head" && canHitCharacter)
                        {
                            canHitCharacter = false;
                            // Taps on a busy character do nothing and do not count toward the
                            // swoon.
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                consecutiveHits++;
                                // Taps 1, 2 and 3 punch or slap; tap 4 reaches a multiple of 4,
                                // plays the swoon and resets the count to 0.
                                if (consecutiveHits % 4 == 0)
                                {
                                    PlayAnimation(Constants.SWOON);
                                    PlayCharacterSound(AudioManager.instance.swoon);
                                    consecutiveHits = 0;
                                }
                                else
                                {
                                    PlayAnimation(Constants.HEAD_PUNCH);
                                    PlayCharacterSound(AudioManager.instance.shortHeadPunch);
                                    // The extra clip goes through PlayOneShot on top of the punch
                                    // clip, so later PlayCharacterSound calls do not cancel it,
                                    // but it still respects the sound setting.
                                    if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
                                        audioSource.PlayOneShot(AudioManager.instance.hey);
                                }
                            }
                        }
                        else if (hit.collider.name == "LeftCheek" && canHitCharacter)
                        {
                            // Set on any left-cheek tap, even when the character is busy and no
                            // reaction plays.
                            tutorial = true;
                            canHitCharacter = false;
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                consecutiveHits++;
                                if (consecutiveHits % 4 == 0)
                                {
                                    PlayAnimation(Constants.SWOON);
                                    PlayCharacterSound(AudioManager.instance.swoon);
                                    consecutiveHits = 0;
                                }
                                else
                                {
                                    // The left cheek triggers SLAP_RIGHT, and the right cheek
                                    // below triggers SLAP_LEFT.
                                    PlayAnimation(Constants.SLAP_RIGHT);
                                    PlayCharacterSound(AudioManager.instance.slap);
                                }
                            }
                        }
                        else if (hit.collider.name == "RightCheek" && canHitCharacter)
                        {
                            canHitCharacter = false;
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                consecutiveHits++;
                                if (consecutiveHits % 4 == 0)
                                {
                                    PlayAnimation(Constants.SWOON);
                                    PlayCharacterSound(AudioManager.instance.swoon);
                                    consecutiveHits = 0;
                                }
                                else
                                {
                                    PlayAnimation(Constants.SLAP_LEFT);
                                    PlayCharacterSound(AudioManager.instance.slap);
                                }
                            }
                        }
                        else if (hit.collider.name == "Tummy" && canHitCharacter)
                        {
                            canHitCharacter = false;
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                // Tummy taps are ignored while the purchase item panel is open.
                                if (!UIButtonHandler.instance.isPurchaseItemPanelOpen)
                                {
                                    PlayAnimation(Constants.SHORT_STOMACH_PUNCH);
                                    PlayCharacterSound(AudioManager.instance.shortStomachPunch);
                                }
                            }
                        }
                        else if (hit.collider.name == "LeftFoot" && canHitCharacter)
                        {
                            canHitCharacter = false;
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                PlayAnimation(Constants.L_FOOT_PUNCH);
                                PlayCharacterSound(AudioManager.instance.legsPunch);
                            }
                        }
                        else if (hit.collider.name == "RightFoot" && canHitCharacter)
                        {
                            canHitCharacter = false;
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                PlayAnimation(Constants.R_FOOT_PUNCH);
                                PlayCharacterSound(AudioManager.instance.legsPunch);
                            }
                        }
                        else if (hit.collider.name == "Chest" && canHitCharacter)
                        {
                            canHitCharacter = false;
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                            {
                                PlayAnimation(Constants.PAMPERING);
                                PlayCharacterSound(AudioManager.instance.pampering);
                                // Pampering is the only tap reaction that rewards: 2 living room
                                // energy, credited through the living room button, and 1 XP.
                                UIButtonHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, 2);
                                XpLevel.instance.IncreaseXpValue(1);
                            }
                        }
                    }
                }
                // Re-enables taps when the first touch lifts or is canceled, so the next Began can
                // react.
                if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    canHitCharacter = true;
                }
            }
        }
    }

    /// <summary>
    /// Null checks let a scene assign only some instruments. Called from Start, PlayAnimation and
    /// AnimationHold.
    /// </summary>
    void HideAllInstruments()
    {
        if (trumpet != null)
            trumpet.SetActive(false);
        if (harp != null)
            harp.SetActive(false);
        if (flute != null)
            flute.SetActive(false);
        if (guitar != null)
            guitar.SetActive(false);
        if (piano != null)
            piano.SetActive(false);
        if (drum != null)
            drum.SetActive(false);
        if (drumStick1 != null)
            drumStick1.SetActive(false);
        if (drumStick2 != null)
            drumStick2.SetActive(false);
        if (mixer != null)
            mixer.SetActive(false);
        if (ukulele != null)
            ukulele.SetActive(false);
        if (xylophone != null)
            xylophone.SetActive(false);
        if (xylophoneStick1 != null)
            xylophoneStick1.SetActive(false);
        if (xylophoneStick2 != null)
            xylophoneStick2.SetActive(false);
        if (bluesharp != null)
            bluesharp.SetActive(false);
        if (harmonica != null)
            harmonica.SetActive(false);
        if (violin != null)
            violin.SetActive(false);
        if (gudalo != null)
            gudalo.SetActive(false);
        if (synthesizer != null)
            synthesizer.SetActive(false);
        if (saxophone != null)
            saxophone.SetActive(false);
        if (shaker != null)
            shaker.SetActive(false);
    }

    /// <summary>
    /// Pressing again while the trumpet state plays returns to Idle; while sleeping it only shows
    /// the wake-up panel. No object or clip is passed, so only the Animator trigger changes.
    /// AnimationHold still pays the stage reward when the state plays through.
    /// </summary>
    public void On_Trumpet()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.TRUMPET))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.TRUMPET, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    /// <summary>
    /// Same toggle and sleep check as On_Trumpet, for the harp state.
    /// </summary>
    public void On_Harp()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.HARP))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.HARP, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Flute()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.FLUTE))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.FLUTE, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Guitar()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.GUITAR))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.GUITAR, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    /// <summary>
    /// Checks the purchase first, then sleep. Toggling off stops the character clip and resumes
    /// background music. Toggling on stops background music, then shows the piano and starts its
    /// clip, each after 0.1 s.
    /// </summary>
    public void On_Piano()
    {
        if (UIButtonHandler.instance.IsBought(Constants.PIANO))
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.PIANO))
                {
                    PlayAnimation(Constants.IDLE);
                    audioSource.Stop();
                    AudioManager.instance.PlaySound();
                }
                else
                {
                    // The shared 0.1 s delay keeps the object appearing together with its clip
                    // after the trigger fires.
                    PlayAnimation(Constants.PIANO, 0.1f, piano);
                    PlayCharacterSound(AudioManager.instance.piano, 0.1f);
                    AudioManager.instance.StopSound();
                }
            }
            else
                UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel(Constants.PIANO, true, string.Empty);
        }
    }

    /// <summary>
    /// Works like On_Piano, but requires the drum 1 purchase and shows the drum and both sticks.
    /// </summary>
    public void On_Drum1()
    {
        if (UIButtonHandler.instance.IsBought(Constants.DRUM + "1"))
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DRUM + "1"))
                {
                    PlayAnimation(Constants.IDLE);
                    audioSource.Stop();
                    AudioManager.instance.PlaySound();
                }
                else
                {
                    PlayAnimation(Constants.DRUM + "1", 0.1f, drum, drumStick1, drumStick2);
                    PlayCharacterSound(AudioManager.instance.drum1, 0.1f);
                    AudioManager.instance.StopSound();
                }
            }
            else
                UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel(Constants.DRUM + "1", true, string.Empty);
        }
    }

    /// <summary>
    /// Uses the same objects and music handling as drum 1, but has no purchase check.
    /// </summary>
    public void On_Drum2()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DRUM + "2"))
            {
                PlayAnimation(Constants.IDLE);
                audioSource.Stop();
                AudioManager.instance.PlaySound();
            }
            else
            {
                PlayAnimation(Constants.DRUM + "2", 0.1f, drum, drumStick1, drumStick2);
                PlayCharacterSound(AudioManager.instance.drum2, 0.1f);
                AudioManager.instance.StopSound();
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    /// <summary>
    /// Same toggle as On_Trumpet; the mixer object is not passed, so it stays hidden.
    /// </summary>
    public void On_Mixer()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.MIXER))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.MIXER, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Ukulele()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.UKULELE))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.UKULELE, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Xylophone()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.XYLOPHONE))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.XYLOPHONE, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_BluesHarp()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.BLUESHARP))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.BLUESHARP, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Harmonica()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.HARMONICA))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.HARMONICA, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Violin()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.VIOLIN))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.VIOLIN, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Synthesizer()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SYNTHESIZER))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.SYNTHESIZER, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Saxophone()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SAXOPHONE))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.SAXOPHONE, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    public void On_Shaker()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SHAKER))
            {
                PlayAnimation(Constants.IDLE);
            }
            else
            {
                PlayAnimation(Constants.SHAKER, 0);
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    /// <summary>
    /// Purchase-gated like On_Piano, but shows no object; the animation starts after 0.1 s and the
    /// clip after 0.3 s.
    /// </summary>
    public void On_Dance1()
    {
        if (UIButtonHandler.instance.IsBought(Constants.DANCE_1))
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DANCE_1))
                {
                    PlayAnimation(Constants.IDLE);
                    audioSource.Stop();
                    AudioManager.instance.PlaySound();
                }
                else
                {
                    PlayAnimation(Constants.DANCE_1, 0.1f);
                    PlayCharacterSound(AudioManager.instance.dance1, 0.3f);
                    AudioManager.instance.StopSound();
                }
            }
            else
                UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel(Constants.DANCE_1, true, string.Empty);
        }
    }

    /// <summary>
    /// Not purchase-gated; the clip starts at once while the animation waits 0.1 s.
    /// </summary>
    public void On_Dance2()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DANCE_2))
            {
                PlayAnimation(Constants.IDLE);
                audioSource.Stop();
                AudioManager.instance.PlaySound();
            }
            else
            {
                PlayAnimation(Constants.DANCE_2, 0.1f);
                PlayCharacterSound(AudioManager.instance.dance2);
                AudioManager.instance.StopSound();
            }
        }
        else
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
    }

    /// <summary>
    /// Plays only from Idle and only while the furniture upgrade window is closed. In the bathroom
    /// it is also blocked while in the toilet, in the shower or brushing.
    /// </summary>
    public void On_Fart()
    {
        if (SceneManager.GetActiveScene().name == Constants.BATHROOM)
        {
            if (!UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                {
                    if (!BathRoom.instance.isInToilet && !BathRoom.instance.isInShower && !BathRoom.instance.isBrushing)
                    {
                        PlayAnimation(Constants.FART);
                        PlayCharacterSound(AudioManager.instance.fart);
                        // Each play creates a new particle object at fartTransform's position and
                        // rotation; this script keeps no reference to it.
                        Instantiate(particleFart, fartTransform.position, fartTransform.rotation);
                    }
                }
            }
        }
        else
        {
            if (!UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                {
                    PlayAnimation(Constants.FART);
                    PlayCharacterSound(AudioManager.instance.fart);
                    Instantiate(particleFart, fartTransform.position, fartTransform.rotation);
                }
            }
        }
    }

    void GiveEnergyForInstruments()
    {
    }

    public void PlayAnimation(string animation, float delay = 0, GameObject instrument = null, GameObject prop1 = null, GameObject prop2 = null)
    {
        // Each animation change cuts off the current character sound first, so callers start the
        // new sound after calling this. It also ends the previous animation's instruments and
        // applause, as a stopped clip would.
        StopCharacterSound();
        // Stopping both coroutines keeps an earlier animation's delayed ShowInstruments from
        // revealing its objects during this one. It also keeps that animation's AnimationHold from
        // later hiding instruments, paying coins or playing applause.
        if (showInstrumentsCoroutine != null)
            StopCoroutine(showInstrumentsCoroutine);
        if (animationHoldCoroutine != null)
            StopCoroutine(animationHoldCoroutine);
        HideAllInstruments();
        // The string must match an Animator trigger parameter; returning to Idle uses this same
        // path.
        anim.SetTrigger(animation);
        showInstrumentsCoroutine = StartCoroutine(ShowInstruments(delay, instrument, prop1, prop2));
        animationHoldCoroutine = StartCoroutine(AnimationHold());
    }

    /// <summary>
    /// The 0.3 s wait gives the trigger time to move the Animator into the new state before its
    /// name is checked. Any state not listed here ends the coroutine with no effect.
    /// </summary>
    IEnumerator AnimationHold()
    {
        yield return new WaitForSeconds(0.3f);
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.BLUESHARP) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DANCE_1) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DANCE_2) ||
            anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DRUM + "1") || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.DRUM + "2") || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.FLUTE) ||
            anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.GUITAR) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.HARMONICA) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.HARP) ||
            anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.MIXER) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.PIANO) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SAXOPHONE) ||
            anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SHAKER) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SYNTHESIZER) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.TRUMPET) ||
            anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.UKULELE) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.VIOLIN) || anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.XYLOPHONE))
        {
            // The wait is the current state's length minus 1 s. For a 6 s state, instruments hide
            // 5.3 s after PlayAnimation and applause starts at 5.5 s.
            yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length - 1);
            HideAllInstruments();
            yield return new WaitForSeconds(0.2f);
            PlayCharacterSound(AudioManager.instance.applause);
            // Coins are paid only while stage energy is below 95; 94.9 pays 5 and 95 pays nothing.
            // Applause and background music resume either way.
            if (PlayerPrefs.GetFloat(Constants.STAGEROOM_ENERGY) < 95)
            {
                Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
            }
            AudioManager.instance.PlaySound();
        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.HITFALL))
        {
            // After 1.75 s in the fall state, the head stars sound and particle play.
            yield return new WaitForSeconds(1.75f);
            PlayCharacterSound(AudioManager.instance.headStars);
            headStars.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Null slots are skipped. The delay is the one the caller passed to PlayAnimation, usually
    /// matching its sound delay.
    /// </summary>
    IEnumerator ShowInstruments(float delayValue, GameObject instrument, GameObject prop1, GameObject prop2)
    {
        yield return new WaitForSeconds(delayValue);
        if (instrument != null)
            instrument.SetActive(true);
        if (prop1 != null)
            prop1.SetActive(true);
        if (prop2 != null)
            prop2.SetActive(true);
    }

    /// <summary>
    /// Fades Animator layer 1. Stopping the running fade first means the latest call decides the
    /// final weight.
    /// </summary>
    public void ChangeLayerState(bool active)
    {
        if (changeLayerStateCoroutine != null)
            StopCoroutine(changeLayerStateCoroutine);
        changeLayerStateCoroutine = StartCoroutine(ChangeLayerStateCoroutine(active));
    }

    /// <summary>
    /// Fading in restarts from 0 and adds 0.05 per frame, about 20 frames, then sets exactly 1
    /// since float steps can stop short. Fading out starts from the current weight and drops 0.1
    /// per frame, about 10 frames from 1, then sets exactly 0.
    /// </summary>
    IEnumerator ChangeLayerStateCoroutine(bool active)
    {
        if (active)
        {
            for (float i = 0; i <= 1; i += 0.05f)
            {
                yield return new WaitForEndOfFrame();
                anim.SetLayerWeight(1, i);
            }
            anim.SetLayerWeight(1, 1);
        }
        else
        {
            for (float i = anim.GetLayerWeight(1); i >= 0; i -= 0.1f)
            {
                yield return new WaitForEndOfFrame();
                anim.SetLayerWeight(1, i);
            }
            anim.SetLayerWeight(1, 0);
        }
    }

    /// <summary>
    /// Does nothing unless the sound setting is 1. Otherwise it cancels a delayed clip that has not
    /// started yet, so only the latest request plays. The current clip keeps playing until the new
    /// one starts after the delay.
    /// </summary>
    public void PlayCharacterSound(AudioClip _audioClip, float delay = 0)
    {
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            if (soundCoroutine != null)
                StopCoroutine(soundCoroutine);
            soundCoroutine = StartCoroutine(PlayCharacterSoundCoroutine(_audioClip, delay));
        }
    }

    IEnumerator PlayCharacterSoundCoroutine(AudioClip _audioClip, float delay)
    {
        yield return new WaitForSeconds(delay);
        audioSource.clip = _audioClip;
        // Only a clip named "Sleep" loops; every other clip plays once.
        if (_audioClip.name == "Sleep")
            audioSource.loop = true;
        else
            audioSource.loop = false;
        audioSource.Play();
    }

    /// <summary>
    /// Cancels both a pending delayed clip and the one playing, and clears the loop flag a Sleep
    /// clip may have set.
    /// </summary>
    public void StopCharacterSound()
    {
        if (soundCoroutine != null)
            StopCoroutine(soundCoroutine);
        audioSource.Stop();
        audioSource.loop = false;
    }

    IEnumerator CheckIfIsSleepy()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(30f, 50f));
        }
    }
}
