/*
 * Runs sleeping in the bedroom. On load, the stored sleeping flag decides whether the room opens
 * dark with the character asleep, and the sleep button switches between sleeping and waking. While
 * the character sleeps, one coroutine adds bedroom energy every three real seconds and XP on every
 * other tick. A second coroutine shows a countdown on the skip panel of the estimated seconds
 * until energy is full. The countdown is recomputed from stored energy when the scene starts, when
 * sleep begins and when the app resumes, and it stops on pause or on waking. Skipping is handed to
 * a rewarded ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class BedRoom : MonoBehaviour
{
    #region Variables
    public static BedRoom instance;

    public Image dark;
    public ParticleSystem ZZZParticles;
    public GameObject particlesGramophoneNotes;
    public GameObject buttonWardrobe;

    [Header("Sleep Timer UI")]
    public GameObject panelSkipSleep;
    public Text textSleepTimer;
    /// <summary>
    /// Estimated seconds until bedroom energy reaches 100, at three seconds per missing point to
    /// match the Sleep loop.
    /// </summary>
    private int timeTillFull;
    private TimeSpan ts;
    private Coroutine timerCoroutine;

    private bool isSleep;
    private Coroutine sleeping;

    bool preventFastStateChange;
    #endregion

    void Start()
    {
        instance = this;

		// A fixed dark-blue overlay colour; its visibility is then controlled only through the
		// canvas renderer alpha.
		dark.color = new Color32(0, 19, 38, 255);
        dark.CrossFadeAlpha(0, 0.0f, true);

        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) == 1)
        {
            // Example: energy 60 gives (100 - 60) * 3 = 120 seconds, shown as 02:00; the cast
            // truncates, so energy 99.2 gives 2 and no panel.
            timeTillFull = (int)((100 - PlayerPrefs.GetFloat(Constants.BEDROOM_ENERGY)) * 3);
            // A countdown of three seconds or less is not shown, so the skip panel stays hidden.
            if(timeTillFull > 3)
            {
                timerCoroutine = StartCoroutine(TimerCoroutine());
                iTween.ScaleTo(panelSkipSleep, Vector3.one, 0.25f);
            }
            else
            {
                panelSkipSleep.transform.localScale = Vector3.zero;
            }

            // The alpha is set directly rather than faded, so a restored sleep opens already dark.
            dark.canvasRenderer.SetAlpha(0.5f);
            Character.instance.StopCharacterSound();

            Character.instance.gameObject.GetComponent<Animator>().SetBool(Constants.SLEEP, true);

            ZZZParticles.Play();
            particlesGramophoneNotes.SetActive(true);

            isSleep = true;
            sleeping = StartCoroutine(Sleep());
        }
        else
        {
            isSleep = false;
            dark.canvasRenderer.SetAlpha(0);
            panelSkipSleep.transform.localScale = Vector3.zero;
            if(timerCoroutine != null)
            {
                StopCoroutine(timerCoroutine);
            }
        }
    }

    #region Button Responses
    public void OnButton_Sleep()
    {
        if(!UIButtonHandler.instance.isFurnitureUpgradeWindowOpen &&
            !UIButtonHandler.instance.levelCompletedPanel.activeSelf &&
            !UIButtonHandler.instance.xpLevelPanel.activeSelf)
        {
            if (!isSleep)
            {
                // Sleep starts only from the SLEEPING_IDLE animator state and waking only from the
                // SLEEP state, so presses during a transition return without switching or playing
                // the switch sound.
                if(Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SLEEPING_IDLE))
                {
                    //go to sleep
                    Character.instance.anim.SetBool(Constants.SLEEP, true);
                    Character.instance.StopCharacterSound();

                    dark.CrossFadeAlpha(0.5f, 0.5f, false);

                    ZZZParticles.Play();
                    particlesGramophoneNotes.SetActive(true);
                    sleeping = StartCoroutine(Sleep());

                    // Saving the flag lets the bedroom restore sleep on its next load and blocks
                    // the wardrobe and bathroom actions that check it.
                    PlayerPrefs.SetInt(Constants.IS_SLEEPING, 1);
                    isSleep = true;

                    //Timer
                    timeTillFull = (int)((100 - PlayerPrefs.GetFloat(Constants.BEDROOM_ENERGY)) * 3);
                    if(timeTillFull > 3)
                    {
                        iTween.ScaleTo(panelSkipSleep, Vector3.one, 0.25f);
                        timerCoroutine = StartCoroutine(TimerCoroutine());
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.SLEEP))
                {
                    //wake up
                    Character.instance.anim.SetBool(Constants.SLEEP, false);
                    Character.instance.StopCharacterSound();
                    Character.instance.PlayCharacterSound(AudioManager.instance.adultWakeUp);

                    dark.CrossFadeAlpha(0.0f, 0.5f, false);

                    ZZZParticles.Stop();
                    particlesGramophoneNotes.SetActive(false);
                    if(sleeping != null)
                    {
                        // Stopping Sleep ends the energy and XP gains at once.
                        StopCoroutine(sleeping);
                    }
                 
                    PlayerPrefs.SetInt(Constants.IS_SLEEPING, 0);
                    isSleep = false;

                    //Timer
                    iTween.ScaleTo(panelSkipSleep, Vector3.zero, 0.25f);
                    if (timerCoroutine != null)
                    {
                        StopCoroutine(timerCoroutine);
                    }
                }
                else
                {
                    return;
                }
            }

            // The light switch click plays only after a real sleep or wake change, and only when
            // the sound setting is 1.
            if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(AudioManager.instance.lightSwitch);
            }
        }
    }

    public void OnButton_Wardrobe()
    {
        if(PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            PlayerPrefs.SetString(Constants.PREVIOUS_LOADED_SCENE, SceneManager.GetActiveScene().name);
            SceneManager.LoadScene(Constants.WARDROBE);
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
        }
    }

    public void OnButton_FurnitureButton()
    {
        if (UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
        {
            // The field is read before the toggle, so this branch runs when the window is about to
            // close; the wardrobe button comes back only at the grown-up XP level.
            if (PlayerPrefs.GetInt(Constants.XP_LEVEL) >= Constants.GROWNUP_LEVEL_THRESHOLD)
            {
                buttonWardrobe.SetActive(true);
            }
            else
            {
                buttonWardrobe.SetActive(false);
            }
        }
        else
        {
            buttonWardrobe.SetActive(false);
        }

        FurnitureUtils.instance.toggleFurnituresWindow();
    }

    public void OnButton_SkipSleep()
    {
        AdvertisementManager.instance.ShowSleepEnergyRewardedVideo();
    }
    #endregion

    #region Coroutines
    IEnumerator Sleep()
    {
        bool giveXp = true;

        while (true)
        {
            // Realtime waits keep the gain rate the same whatever Time.timeScale is.
            yield return new WaitForSecondsRealtime(3.0f);
            UIButtonHandler.instance.AddEnergy(Constants.BEDROOM_ENERGY, UIButtonHandler.instance.bedRoomButton, 1.0f);

            if (giveXp)
            {
                // giveXp flips every tick, so XP rises by 1 every 6 seconds while energy is added
                // every 3.
                XpLevel.instance.IncreaseXpValue(1);
            }

            giveXp = !giveXp;
        }
    }
    #endregion

    #region Additional Methods
    IEnumerator TimerCoroutine()
    {
        // Counts down through 0 inclusive, one real second per step, then hides the skip panel.
        while(timeTillFull >= 0)
        {
            SetTimeOnTimer(timeTillFull);
            yield return new WaitForSecondsRealtime(1.0f);
            timeTillFull--;
        }

        iTween.ScaleTo(panelSkipSleep, Vector3.zero, 0.25f);
    }

    void SetTimeOnTimer(int _timeInSeconds)
    {
        TimeSpan ts = new TimeSpan(0, 0, _timeInSeconds);
        // Only minutes and seconds are shown; the largest value, 300 seconds at zero energy, shows
        // as 05:00.
        textSleepTimer.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
    }
    #endregion

    private void OnApplicationPause(bool pause)
    {
        // On resume the countdown is rebuilt from stored energy instead of carrying on, since
        // pausing stopped it.
        if (!pause)
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) == 1)
            {
                timeTillFull = (int)((100 - PlayerPrefs.GetFloat(Constants.BEDROOM_ENERGY)) * 3);
                if (timeTillFull > 3)
                {
                    timerCoroutine = StartCoroutine(TimerCoroutine());
                    iTween.ScaleTo(panelSkipSleep, Vector3.one, 0.25f);
                }
            }
        }
        else
        {
            if (timerCoroutine != null)
            {
                StopCoroutine(timerCoroutine);
            }
        }
    }
}
