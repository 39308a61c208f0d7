/*
 * Yes requests a free-coins rewarded video and then closes the panel as No does, by firing the
 * Animator's Close trigger.
 */
using UnityEngine;

public class AdvertisementPanel : MonoBehaviour
{

    public void OnButton_Yes()
    {
        AdvertisementManager.instance.ShowFreeCoinsRewardVideo();
        OnButton_No();
    }

    public void OnButton_No()
    {
        GetComponent<Animator>().SetTrigger("Close");
    }

}
