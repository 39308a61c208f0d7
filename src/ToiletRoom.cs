/*
 * Runs the toilet scene. On Start it plays the entry transition when the stored flag asks for it,
 * and shows the finger hint for the first three visits. UseToilet, reached from ToiletDoor once
 * the door has closed, checks bathroom energy and runs a coroutine behind the transition circle.
 * That coroutine hides the character and buttons, plays the toilet sound, restores everything,
 * resets the door, and grants energy, coins and XP. Leaving sets the same STARTWITHTRANSITION flag
 * that Start consumes, then loads the bathroom scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ToiletRoom : MonoBehaviour
{
    public static ToiletRoom instance;

    public GameObject furnitureUpradeWindow;
    public GameObject bathroomTransitionCircle;

    bool isInToilet;

    [System.NonSerialized]
    public bool isChangingDiaper;
    public GameObject buttonsPampers;

    public GameObject buttonFurnitureWindow, buttonBathroom;
    public GameObject fingerPointer;

    public Text textTitle;

    float destroyTime;

    Vector3 startPosition;
    Vector3 startRotation;

    AsyncOperation bathroomLoad = null;

    private void Start()
    {
        instance = this;
        bathroomTransitionCircle.GetComponent<Image>().color = Color.black;               
        // The flag is cleared once used, so the entry transition plays only after a scene load
        // that set it.
        if (PlayerPrefs.GetInt(Constants.STARTWITHTRANSITION) == 1)
        {
            bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("StartOn");
            PlayerPrefs.SetInt(Constants.STARTWITHTRANSITION, 0);
        }

        // Counts visits that show the hint. Visits one to three keep the finger for 5 s and raise
        // the count to 1, 2, 3. From the fourth visit it reads 3 and the finger is destroyed at
        // once.
        if (PlayerPrefs.GetInt("destroyedFinger", 0) >= 3)
        {
            destroyTime = 0;
        }
        else
        {
            destroyTime = 5f;
            PlayerPrefs.SetInt("destroyedFinger", PlayerPrefs.GetInt("destroyedFinger") + 1);
        }
        Destroy(fingerPointer, destroyTime);
    }

    public void OnButton_FurnitureButton()
    {
        // The open flag is read before toggling, so the bathroom button shows when the window is
        // about to close and hides when it is about to open.
        if (UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
        {
            buttonBathroom.SetActive(true);

        }
        else
        {
            buttonBathroom.SetActive(false);
        }

        FurnitureUtils.instance.toggleFurnituresWindow();
    }

    public void UseToilet()
    {
        if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 95)
        {
            // Removes the hint at the first real use, whatever delay Start gave it.
            Destroy(fingerPointer);
            UseToiletAdult();
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Cant use toilet anymore");
        }
    }

    void UseToiletAdult()
    {
        StartCoroutine(UseToiletAdultCoroutine());
    }

    IEnumerator UseToiletAdultCoroutine()
    {
        AudioManager.instance.StopSound();
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        isInToilet = true;
        // Waits for the circle to cover the screen before saving the character's place and hiding
        // it.
        yield return new WaitForSeconds(.3f);
    
        startPosition = Character.instance.transform.localPosition;
        startRotation = Character.instance.transform.eulerAngles;
        buttonBathroom.SetActive(false);
        buttonFurnitureWindow.SetActive(false);
        // Moves the character 1000 units along x to take it out of view. The saved localPosition
        // brings it back later.
        Character.instance.transform.localPosition = new Vector3(1000, 0, 0);
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            // The toilet clip plays only when the stored sound setting is 1. The wait after it
            // still uses the clip's length either way.
            GetComponent<AudioSource>().PlayOneShot(AudioManager.instance.adultToilet);
        }
        yield return new WaitForSeconds(AudioManager.instance.adultToilet.length + .2f);

        // The same trigger is set again for the return transition, with another 0.3 s before
        // things are restored.
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        yield return new WaitForSeconds(.3f);
        ToiletDoor.instance.GetOutOfToilet();
        Character.instance.transform.localPosition = startPosition;
        buttonBathroom.SetActive(true);
        buttonFurnitureWindow.SetActive(true);

        // Integer Random.Range excludes the maximum: 20 to 29 energy, 3 to 4 coins (without a UI
        // update), and 10 to 14 XP.
        EnergyHandler.instance.AddEnergy(Constants.BATHROOM_ENERGY, Random.Range(20, 30));
        Wallet.instance.IncreaseCoinsDontUpdateUI(Random.Range(3, 5));
        XpLevel.instance.IncreaseXpValue(Random.Range(10, 15));

        yield return new WaitForSeconds(1);
        isInToilet = false;
        AudioManager.instance.PlaySound();
    }

    public void OnButton_CloseToilet()
    {
        StartCoroutine(CloseToiletCoroutine());
    }

    IEnumerator CloseToiletCoroutine()
    {
        // Set before loading so the next scene Start that reads this flag plays its entry
        // transition.
        PlayerPrefs.SetInt(Constants.STARTWITHTRANSITION, 1);
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        yield return new WaitForSeconds(.35f);
        SceneManager.LoadScene(Constants.BATHROOM);
    }
    void LoadBathroomScene()
    {
        // Loads in the background but holds activation until allowSceneActivation is set true.
        bathroomLoad = SceneManager.LoadSceneAsync(Constants.BATHROOM);
        bathroomLoad.allowSceneActivation = false;
    }
}
