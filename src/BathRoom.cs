/*
 * Runs the bathroom scene. Each button handler checks the shared UI state, the sleep state and the
 * stored bathroom energy, then either shows a refusal message or starts a care action. Toilet and
 * teeth brushing play the transition circle and load their own scenes. The shower stays in this
 * scene, swapping the furniture for a shower setup and back again. The isInShower flag blocks the
 * other actions from the end of the shower's opening transition until the shower view is torn
 * down, and short waits let the circle cover the screen before anything changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BathRoom : MonoBehaviour
{
    /***
     * 
     * Instance
     * 
     ***/
    public static BathRoom instance;

    /***
     * 
     * Variables
     * 
     ***/
    [Header("Bathroom props")]
    public GameObject[] bathroomFurniture;

    [Space]
    public GameObject bathtubObject;
    public GameObject shower;
    public GameObject showerParent;
    public GameObject bathroomTransitionCircle;
    public GameObject sponge;
    public GameObject spongePlate;
    public GameObject buttonToilet;

    public GameObject btnCloseShower;

    public ParticleSystem bubbleParticlesVFX;
    public ParticleSystem splashParticlesVFX;
    public ParticleSystem splashParticlesVFX2;

    public GameObject wallParent;
    public Image imageCorner;

    [HideInInspector] public List<Animator> mySoap = new List<Animator>();

    [NonSerialized] public bool isInToilet;
    [NonSerialized] public bool isInShower;
    [NonSerialized] public bool isBrushing;
    /// <summary>
    /// The character's position is saved when the shower starts and restored when it ends.
    /// </summary>
    Vector3 adultPosition;
    Vector3 babyPosition;

    private void Start()
    {
        instance = this;

        //start bathroom with transition
        if(PlayerPrefs.GetInt(Constants.STARTWITHTRANSITION) == 1)
        {
            bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("StartOn");
            PlayerPrefs.SetInt(Constants.STARTWITHTRANSITION, 0);
        }
    }

    public void OnButton_Toilet()
    {
        if (!UIButtonHandler.instance.isFurnitureUpgradeWindowOpen && !UIButtonHandler.instance.isSettingsOpen && !isInShower)
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                // Toilet and brushing are refused at 95 energy and above, while the shower check
                // uses at most 95, so exactly 95 still allows a shower.
                if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 95)
                {
                    StartCoroutine(UseToiletCoroutine());
                }
                else
                {
                    UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Can't go to the toilet anymore");
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
            }
        }
    }

    IEnumerator UseToiletCoroutine()
    {
        // Setting the flag before leaving makes the scene that reads it, such as this bathroom on
        // return, open with the circle.
        PlayerPrefs.SetInt(Constants.STARTWITHTRANSITION, 1);
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        // The 0.35 second pause lets the closing circle animation play before the scene changes.
        yield return new WaitForSeconds(0.35f);
        UIButtonHandler.instance.OnButton_LoadLevel(Constants.TOILETROOM); 
    }
    public void OnButton_Brushing()
    {
        if (!UIButtonHandler.instance.isFurnitureUpgradeWindowOpen && !UIButtonHandler.instance.isSettingsOpen && !UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 95)
                {
                    if (!isInShower)
                    {
                        StartCoroutine(StartBrushing());        
                    }
                }
                else
                {
                    UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Cant brush teeth anymore");
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
            }
        }
    }
    IEnumerator StartBrushing()
    {
        isBrushing = true;
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        yield return new WaitForSeconds(0.3f);

        SceneManager.LoadScene(Constants.BRUSHING_ROOM);
    }

    void disableActivateChildObjects(GameObject parentObject,bool active)
    {
        // Only direct children are toggled; the parent and any deeper descendants keep their own
        // active state.
        for (int i = parentObject.transform.childCount - 1; i >= 0; i--)
        {
            parentObject.transform.GetChild(i).gameObject.SetActive(active);
        }
    }

    public void OnButton_Shower()
    {
        // The wall sprite is copied to the corner image before any check, so the copy happens even
        // when the shower is then refused.
        imageCorner.sprite = wallParent.transform.GetComponentInChildren<Image>().sprite;

        if (!UIButtonHandler.instance.isFurnitureUpgradeWindowOpen && !UIButtonHandler.instance.isSettingsOpen)
        {
            if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            {
                if (!isInShower && !isBrushing)
                {
                    if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) <= 95)
                    {
                        StartCoroutine(StartAdultShower());   
                    }
                    else
                    {
                        UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Can't shower anymore");
                    }     
                }
            }
            else
            {
                UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "Wake me up");
            }
        }
    }

    public void OnButton_CloseShower()
    {
        // Closing is ignored until the soap is cleared, so the soap must be cleared before the
        // shower can end.
        if (ShowerTouchFollower.instance.isSoapClear)
        {
            Character.instance.anim.SetBool(Constants.BATHROOM_IDLE, false);
            Character.instance.PlayAnimation(Constants.IDLE);
            StartCoroutine(StopAdultShower());
        }    
    }

    IEnumerator StartAdultShower()
    {
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        yield return new WaitForSeconds(0.3f);

        // Needs an active object named Wings in the scene; its children are hidden for the shower
        // and shown again in StopAdultShower.
        disableActivateChildObjects(GameObject.Find("Wings"), false);

        adultPosition = Character.instance.transform.localPosition;
        Character.instance.transform.localPosition = adultPosition;
        Character.instance.PlayAnimation(Constants.SOAPING, 0f);

        WardrobeUtils.instance.OutfitForRoom();

        // Stays true until ExitShowerScenePositioner clears it, which keeps the toilet, brushing
        // and shower buttons blocked.
        isInShower = true;
        EnterShowerScenePositioner();
    }

    IEnumerator StopAdultShower()
    {
        bathroomTransitionCircle.GetComponent<Animator>().SetTrigger("on");
        yield return new WaitForSeconds(0.3f);

        disableActivateChildObjects(GameObject.Find("Wings"), true);
        Character.instance.transform.localPosition = adultPosition;

        Character.instance.PlayAnimation(Constants.IDLE);

        // Restores the regular outfit, undoing the room outfit set when the shower began.
        WardrobeUtils.instance.DressCharacter();

        ExitShowerScenePositioner();
    }
    void EnterShowerScenePositioner()
    {
        //Turn off furniture
        foreach (GameObject item in bathroomFurniture)
        {
            // Empty slots in the furniture array are skipped.
            if(item != null)
            {
                item.SetActive(false);
            }
        }
        // The shower image takes the sprite of the first Image found on showerParent or its
        // children, so the shower shown matches the one placed.
        shower.GetComponent<Image>().sprite = showerParent.GetComponentInChildren<Image>().sprite;
        shower.SetActive(true);
        imageCorner.gameObject.SetActive(true);
        wallParent.SetActive(false);

        sponge.SetActive(true);
        spongePlate.SetActive(true);

        // Moves the bathtub into the shower layout; ExitShowerScenePositioner puts it back at
        // local zero.
        bathtubObject.transform.localPosition = new Vector3(-27, 2, -60);
        // Expects the bathtub's first child to have a first child that holds the bubbles Canvas
        // and Image.
        GameObject bathBubbles = bathtubObject.transform.GetChild(0).GetChild(0).gameObject;
        bathBubbles.SetActive(true);
        bathBubbles.GetComponent<Canvas>().overrideSorting = true;
        // Overriding sorting with order 9 draws the bubbles above canvases that have a lower
        // order.
        bathBubbles.GetComponent<Canvas>().sortingOrder = 9;
        bathBubbles.GetComponent<Image>().enabled = true;

        btnCloseShower.SetActive(true);
    }

    void ExitShowerScenePositioner()
    {
        //Turn on furniture
        foreach (GameObject item in bathroomFurniture)
        {
            if(item != null)
            {
                item.SetActive(true);
            }
        }

        shower.SetActive(false);
        imageCorner.gameObject.SetActive(false);
        wallParent.SetActive(true);

        sponge.SetActive(false);
        spongePlate.SetActive(false);

        bathtubObject.transform.localPosition = Vector3.zero;

        GameObject bathBubbles = bathtubObject.transform.GetChild(0).GetChild(0).gameObject;
        // Only the bubbles object is hidden; the Canvas sorting override set on entry is left in
        // place.
        bathBubbles.SetActive(false);

        btnCloseShower.SetActive(false);
        isInShower = false;
    }

    public void splashWaterVFX()
    {
        // Each of the two splash systems emits 20 particles at once.
        splashParticlesVFX.Emit(20);
        splashParticlesVFX2.Emit(20);
    }

    /****
     * 
     * Button Callbacks
     * 
     ****/


    public void OnButton_FurnitureButton()
    {
        FurnitureUtils.instance.toggleFurnituresWindow();
        // The toilet button is hidden while the furniture window is open and shown again by the
        // back button.
        buttonToilet.SetActive(false);
    }

    public void OnBackButton_FurnitureWindow()
    {
        FurnitureUtils.instance.toggleFurnituresWindow();
        buttonToilet.SetActive(true);
    }
}
