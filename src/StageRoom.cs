/*
 * Runs the stage room's harp and dance activities on the shared Character. Each button checks harp
 * ownership (harp only), the sleep flag and the room's stored energy before starting a coroutine.
 * Each activity coroutine fades a full-screen image in, swaps the character's animation and sound
 * behind it, and fades back out. It then waits out the clip, grants coins and XP if energy is
 * still below 95, and hands off to StopStageRoomAnimations. That shared coroutine puts the
 * character back at startingPosition, so every activity records that position before moving the
 * character.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageRoom : MonoBehaviour
{
    public Image imageFade;
    public GameObject buttonWardrobe;
    Vector3 startingPosition;
    Quaternion startingRotation;
    public GameObject buttonDance, buttonInstrument;


    private void Start()
    {
		// A zero-length CrossFadeAlpha makes the white image transparent at once, so later fades
		// to alpha 1 bring the screen up to white.
		imageFade.color = Color.white;
        imageFade.CrossFadeAlpha(0, 0, true);
        StartCoroutine(SetStartingPositionCoroutine());
    }

    IEnumerator SetStartingPositionCoroutine()
    {
        // Reads the position only after the first frame finishes, giving other objects' Start
        // calls the chance to place the character first.
        yield return new WaitForEndOfFrame();
        startingPosition = Character.instance.transform.localPosition;
    }

    /// <summary>
    /// Checks run in order: owned, awake, energy below 95, then idle. If the harp is not bought,
    /// the purchase panel for it opens instead.
    /// </summary>
    public void OnButton_Harp()
    {
        if (UIButtonHandler.instance.IsBought(Constants.HARP))
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (PlayerPrefs.GetFloat(Constants.STAGEROOM_ENERGY) < 95)
                {
                    if (Character.instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                    {
                        StartCoroutine(PlayHarpCoroutine());
                    }
                    else
                    {
                        // Stopping every coroutine ends a running activity before its reward step,
                        // so an interrupted harp or dance grants nothing.
                        StopAllCoroutines();
                        StartCoroutine(StopStageRoomAnimations());
                    }
                }
                else
                {
                    UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Can't play Harp anymore");
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Wake me up");
            }
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel(Constants.HARP, true, "");
        }
    }

    IEnumerator PlayHarpCoroutine()
    {
        startingPosition = Character.instance.transform.localPosition;
        // The fade takes 0.1 s and the wait 0.15 s, so the character is moved and re-animated only
        // while the screen is fully covered.
        imageFade.CrossFadeAlpha(1, .1f, true);
        yield return new WaitForSeconds(.15f);
        Character.instance.transform.localPosition = new Vector3(-3.5f, -22.8f, -30f);
        Character.instance.PlayAnimation(Constants.HARP);
        Character.instance.PlayCharacterSound(AudioManager.instance.harp);
        AudioManager.instance.StopSound();
        yield return new WaitForSeconds(.2f);
        imageFade.CrossFadeAlpha(0, .1f, true);
        // The clip started about 0.2 s earlier. With a 2 s clip this waits 1.7 s, so the reward
        // and the return to idle come close to the clip's end.
        yield return new WaitForSeconds(AudioManager.instance.harp.length - .3f);
        // Energy is checked again at the end, so the reward is given only if the room's energy is
        // still below 95 when the activity finishes.
        if (PlayerPrefs.GetFloat(Constants.STAGEROOM_ENERGY) < 95)
        {
            Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
            // Random.Range with int bounds excludes the maximum, so this adds 10 to 14 XP.
            XpLevel.instance.IncreaseXpValue(Random.Range(10, 15));
        }
        StartCoroutine(StopStageRoomAnimations());
    }


    public void OnButton_Dance()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (PlayerPrefs.GetFloat(Constants.STAGEROOM_ENERGY) < 95)
            {
                if (Character.instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
                {
                    StartCoroutine(DanceCoroutine());
                }
                else
                {
                    StopAllCoroutines();
                    StartCoroutine(StopStageRoomAnimations());
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Can't dance anymore");
            }
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Wake me up");
        }
    }

    IEnumerator DanceCoroutine()
    {
        startingPosition = Character.instance.transform.localPosition;
        imageFade.CrossFadeAlpha(1, .1f, true);
        yield return new WaitForSeconds(.1f);
        // Background sound is stopped here and resumed only at the end of StopStageRoomAnimations.
        AudioManager.instance.StopSound();
        Character.instance.PlayAnimation(Constants.DANCE);
        Character.instance.PlayCharacterSound(AudioManager.instance.dance);
        yield return new WaitForSeconds(.15f);
        imageFade.CrossFadeAlpha(0, .1f, true);
        // Subtracts the 0.15 s waited since the sound started, so the second play begins as the
        // first ends.
        yield return new WaitForSeconds(AudioManager.instance.dance.length - .15f);
        // The dance sound plays a second time, and the next wait covers that full clip before the
        // reward.
        Character.instance.PlayCharacterSound(AudioManager.instance.dance);
        yield return new WaitForSeconds(AudioManager.instance.dance.length);
        if (PlayerPrefs.GetFloat(Constants.STAGEROOM_ENERGY) < 95)
        {
            Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
            // Gives the same reward as the harp: 5 coins and 10 to 14 XP.
            XpLevel.instance.IncreaseXpValue(Random.Range(10, 15));
        }
        StartCoroutine(StopStageRoomAnimations());
    }

    /// <summary>
    /// Restores idle behind the same fade: cover for 0.15 s, reset animation, sound and position,
    /// hold 0.25 s, uncover, then resume background sound.
    /// </summary>
    IEnumerator StopStageRoomAnimations()
    {
        imageFade.CrossFadeAlpha(1, .1f, true);
        yield return new WaitForSeconds(.15f);
        Character.instance.PlayAnimation(Constants.IDLE);
        Character.instance.StopCharacterSound();
        // Uses the position saved when the activity began, or the one read after the first frame
        // if no activity ran.
        Character.instance.transform.localPosition = startingPosition;
        yield return new WaitForSeconds(.25f);
        imageFade.CrossFadeAlpha(0, .1f, true);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// The open flag is read before the toggle below, so "open" means the window is about to close
    /// and the room buttons come back. Otherwise any activity is ended and the buttons are hidden.
    /// </summary>
    public void OnButton_FurnitureButton()
    {
        if (UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
        {
            buttonDance.SetActive(true);
            buttonInstrument.SetActive(true);
            buttonWardrobe.SetActive(true);
        }
        else {
            if (!Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
            {
                StopAllCoroutines();
                StartCoroutine(StopStageRoomAnimations());
            }
            buttonDance.SetActive(false);
            buttonInstrument.SetActive(false);
            buttonWardrobe.SetActive(false);
        }
        FurnitureUtils.instance.toggleFurnituresWindow();
    }

    public void OnButton_Wardrobe()
    {
        // Below the grown-up level threshold the button does nothing.
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) >= Constants.GROWNUP_LEVEL_THRESHOLD)
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                // Stores the current scene's name before leaving so the wardrobe scene can find
                // its way back.
                PlayerPrefs.SetString(Constants.PREVIOUS_LOADED_SCENE, SceneManager.GetActiveScene().name);
                SceneManager.LoadScene(Constants.WARDROBE);
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Wake me up");
            }
        }
    }

}
