/*
 * Fades an attached UI Image in and out as a brief white flash after a random delay, then switches
 * its object off. Awake picks the peak alpha by scene and starts FlashImageCoroutine. That
 * coroutine runs up to two flashes and, in the living room, also starts ScaleUpDown to pulse the
 * parent's scale. CanIFlash is checked before every flash and pulse, so in the bathroom, objects
 * other than Soap stay still while the character is in the shower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FlashImage : MonoBehaviour
{
    private Image imageFlash;
    private float flashValue;
    private float flashTime = 0.45f;

    void Awake()
    {
        imageFlash = GetComponent<Image>();
        imageFlash.color = Color.white;
        // A zero-duration fade hides the image at once, so it starts invisible even though its
        // colour is opaque white.
        imageFlash.CrossFadeAlpha(0.0f, 0.0f, true);
        // The coroutine starts before flashValue is set; this works because the coroutine's first
        // step waits at least one second.
        StartCoroutine(FlashImageCoroutine());

        if (SceneManager.GetActiveScene().name == Constants.LIVINGROOM)
        {
            flashValue = 0.25f;
        }
        else
        {
            flashValue = 0.85f;
        }
    }

    IEnumerator FlashImageCoroutine()
    {
        // Timeline from a delay D of 1–7 s: first fade-in at D, fade-out at D+0.8, second fade-in
        // at D+1.6, fade-out at D+2.4, and the object is switched off at D+3.2.
        yield return new WaitForSeconds(Random.Range(1.0f, 7.0f));

        if (SceneManager.GetActiveScene().name == Constants.LIVINGROOM)
        {
            StartCoroutine(ScaleUpDown()); //Crucial only for Living Room
        }

        if(CanIFlash())
        {
            imageFlash.CrossFadeAlpha(flashValue, flashTime, true);
            yield return new WaitForSeconds(flashTime + 0.35f);
            imageFlash.CrossFadeAlpha(0.0f, flashTime, true);
        }
        else
        {
            // Deactivating the object stops this coroutine, so no second flash follows.
            imageFlash.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(flashTime + 0.35f);
        if (CanIFlash())
        {
            imageFlash.CrossFadeAlpha(flashValue, flashTime, true);
            yield return new WaitForSeconds(flashTime + 0.35f);
            imageFlash.CrossFadeAlpha(0.0f, flashTime, true);
        }
        yield return new WaitForSeconds(flashTime + 0.35f);
        imageFlash.gameObject.SetActive(false);
    }

    //Only for Living Room

    IEnumerator ScaleUpDown()
    {
        if(CanIFlash())
        {
            iTween.ScaleTo(imageFlash.transform.parent.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 1.5f);
        }
        yield return new WaitForSeconds(0.65f);
        if(CanIFlash())
        {
            iTween.ScaleTo(imageFlash.transform.parent.gameObject, Vector3.one, 1.5f);
        }
        yield return new WaitForSeconds(0.6f);

        if(CanIFlash())
        {
            iTween.ScaleTo(imageFlash.transform.parent.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 1.5f);
        }
        yield return new WaitForSeconds(0.65f);
        if(CanIFlash())
        {
            iTween.ScaleTo(imageFlash.transform.parent.gameObject, Vector3.one, 1.5f);
        }
        yield return new WaitForSeconds(0.6f);
    }

    private bool CanIFlash()
    {
        // In the bathroom, only the object named Soap flashes during a shower; every other scene
        // always allows the flash.
        if(SceneManager.GetActiveScene().name == Constants.BATHROOM)
        {
            if (gameObject.name == "Soap")
            {
                return true;
            }
            else
            {
                if (BathRoom.instance.isInShower)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        else
        {
            return true;
        }

    }

    void OnDisable()
    {
        gameObject.SetActive(false);
    }
}
