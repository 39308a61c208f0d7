/*
 * Plays the teeth brushing sequence and then returns to the bathroom. The bathroom starts loading
 * in the background right away with activation held back, and either the end of the sequence or
 * the close button releases it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BrushingTeethRoom : MonoBehaviour
{
    public Animator transitionCircle;
    public Animator animatorCharacter;

    AsyncOperation async;

    void Start()
    {
        transitionCircle.SetTrigger("StartOn");
        PlayerPrefs.SetInt("StartWithTransition", 1);
        async = SceneManager.LoadSceneAsync(Constants.BATHROOM);
        async.allowSceneActivation = false;
        StartCoroutine(LoadBathroom());
    }

    IEnumerator LoadBathroom()
    {
        // Waits for the character animator to leave the IDLE state before the brushing sound and
        // its wait begin.
        yield return new WaitUntil(() => !animatorCharacter.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE));

        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(AudioManager.instance.brushingTeeth);
        }

        // The wait uses the clip length even when sound is off, so the pacing stays the same.
        yield return new WaitForSeconds(AudioManager.instance.brushingTeeth.length);

        // The integer Random.Range excludes its upper bound, so energy rises by 20 to 24 and coins
        // by 10 to 14.
        EnergyHandler.instance.AddEnergy(Constants.BATHROOM_ENERGY, Random.Range(20, 25));
        Wallet.instance.IncreaseCoinsDontUpdateUI(Random.Range(10, 15), Wallet.instance.coinStartPosition);
        XpLevel.instance.IncreaseXpValue(Random.Range(3, 4));

        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(AudioManager.instance.happines);
        }

        yield return new WaitForSeconds(1.7f);
        transitionCircle.SetTrigger("on");

        yield return new WaitForSeconds(0.35f);

        async.allowSceneActivation = true;
    }

    public void OnButton_Close()
    {
        async.allowSceneActivation = true;
    }
}
