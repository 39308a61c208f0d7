/*
 * Drives the playroom's three play actions: comb hair, scary octopus and dolphin. Each button
 * checks that the pet is awake, that playroom energy is below 95, and that the pet is idle with no
 * play running. It then starts a coroutine that plays the pet's animation and clip, waits for the
 * clip's length, pays coins and XP, and hands off to StopPlaygroundAnimations. The canClick flag
 * is shared by all three actions: it is cleared when a play starts and set again only by that
 * reset. A tap while a play runs stops every coroutine and resets, which cancels the play before
 * its reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlaygroundRoom : MonoBehaviour 
{

	public Image imageFade;
    public Animator animScaryOctopus;
    public Animator animDolphin;
    /// <summary>
    /// Blocks new plays from the moment a play coroutine starts until StopPlaygroundAnimations
    /// finishes.
    /// </summary>
    private bool canClick = true;
	// Start is called before the first frame update
	void Start()
    {
        imageFade.color = Color.white;
		// With zero duration the cross-fade to alpha 0 takes effect at once, so the room opens
		// with the white fade image invisible.
		imageFade.CrossFadeAlpha(0, 0, true);
	}

    public void OnButton_CombHair()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (PlayerPrefs.GetFloat(Constants.PLAYGROUNDROOM_ENERGY) < 95)
            {
                if (Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE) && canClick)
                {
                    StartCoroutine(CombHairCoroutine());
                }
                else
                {
                    // The pet is busy or a play is running. Stopping all coroutines here cuts the
                    // running play short, so its reward is never paid, and the reset returns the
                    // pet to idle.
                    StopAllCoroutines();
                    StartCoroutine(StopPlaygroundAnimations());
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Can't play anymore");
            }
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Wake me up");
        }
        
    }
    IEnumerator CombHairCoroutine()
    {
        canClick = false;
        // canClick is cleared before the short wait, so a second tap during the delay already
        // takes the cancel branch.
        yield return new WaitForSeconds(.1f);
        AudioManager.instance.StopSound();

        Character.instance.PlayAnimation(Constants.COMB_HAIR);
        Character.instance.PlayCharacterSound(AudioManager.instance.combHair);
        yield return new WaitForSeconds(AudioManager.instance.combHair.length);
        // Energy is read again after the clip ends, so a play that finishes at 95 or more pays
        // nothing. Random.Range on ints excludes its upper bound, so XP is 5, 6 or 7.
        if (PlayerPrefs.GetFloat(Constants.PLAYGROUNDROOM_ENERGY) < 95)
        {
            Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
            XpLevel.instance.IncreaseXpValue(Random.Range(5, 8));
        }
        StartCoroutine(StopPlaygroundAnimations());
    }

    public void OnButton_ScaryOctopus()
    {
        // Only this action needs a purchase; without it the purchase panel opens for the octopus
        // item instead of showing a message.
        if (UIButtonHandler.instance.IsBought(Constants.SCARY_OCTOPUS))
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (PlayerPrefs.GetFloat(Constants.PLAYGROUNDROOM_ENERGY) < 95)
                {
                    if (Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE) && canClick)
                    {
                        StartCoroutine(ScaryOctopusCoroutine());
                    }
                    else
                    {
                        StopAllCoroutines();
                        StartCoroutine(StopPlaygroundAnimations());
                    }
                }
                else
                {
                    UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Can't play anymore");
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Wake me up");
            }
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel(Constants.SCARY_OCTOPUS, true);
        }
    }
    IEnumerator ScaryOctopusCoroutine()
    {
        canClick = false;

        animScaryOctopus.SetBool("Scare", true);
        // The octopus's first child is shown only while it scares. Both the end of this coroutine
        // and StopPlaygroundAnimations hide it, so a cancelled play leaves it hidden too.
        animScaryOctopus.transform.GetChild(0).gameObject.SetActive(true);

        AudioManager.instance.StopSound();
        Character.instance.PlayAnimation(Constants.SCARY_OCTOPUS);
        Character.instance.PlayCharacterSound(AudioManager.instance.scaryOctopus);
        yield return new WaitForSeconds(AudioManager.instance.scaryOctopus.length);
        if (PlayerPrefs.GetFloat(Constants.PLAYGROUNDROOM_ENERGY) < 95)
        {
            Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
            XpLevel.instance.IncreaseXpValue(Random.Range(5, 8));
        }

        animScaryOctopus.SetBool("Scare", false);
        animScaryOctopus.transform.GetChild(0).gameObject.SetActive(false);

        StartCoroutine(StopPlaygroundAnimations());
    }

    public void OnButton_Dolphin()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            if (PlayerPrefs.GetFloat(Constants.PLAYGROUNDROOM_ENERGY) < 95)
            {
                if (Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE) && canClick)
                {
                    StartCoroutine(DolphinCoroutine());
                }
                else
                {
                    StopAllCoroutines();
                    StartCoroutine(StopPlaygroundAnimations());
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Can't play anymore");
            }
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Wake me up");
        }
    }
    IEnumerator DolphinCoroutine()
    {
        canClick = false;
        yield return new WaitForSeconds(.1f);
        
        animDolphin.SetTrigger("Jump");
        Character.instance.PlayAnimation(Constants.DOLPHIN);
        Character.instance.PlayCharacterSound(AudioManager.instance.dolphin);
        yield return new WaitForSeconds(AudioManager.instance.dolphin.length);
        if (PlayerPrefs.GetFloat(Constants.PLAYGROUNDROOM_ENERGY) < 95)
        {
            Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
            XpLevel.instance.IncreaseXpValue(Random.Range(5, 8));
        }

        StartCoroutine(StopPlaygroundAnimations());
    }

    /// <summary>
    /// Common reset after every play or cancel: it returns the pet to idle, silences it, hides the
    /// octopus effect, and after 0.2 s restarts the room audio. canClick comes back last, so taps
    /// during the wait still take the cancel branch.
    /// </summary>
    IEnumerator StopPlaygroundAnimations()
    {
        Character.instance.PlayAnimation(Constants.IDLE);
        Character.instance.StopCharacterSound();

        animScaryOctopus.transform.GetChild(0).gameObject.SetActive(false);
        animScaryOctopus.SetBool("Scare", false);

        yield return new WaitForSeconds(.2f);
        AudioManager.instance.PlaySound();

        canClick = true;
    }
}
