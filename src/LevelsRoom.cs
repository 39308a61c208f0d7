/*
 * Drives the levels screen. The close button returns to the scene saved under
 * PREVIOUS_LOADED_SCENE, or otherwise to the living room, and a per-level button opens a rewards
 * panel. The panel fills up to three slots, furniture first and then wardrobe, with the name and
 * icon of each item whose unlock level matches. It shows a fade overlay when the level derived
 * from saved XP is not above the chosen one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelsRoom : MonoBehaviour 
{
    public static LevelsRoom instance;

    public InventoryItemList inventoryList;

    public InventoryWardrobeList inventoryWardrobeList;

    [Space]
    public GameObject panelLevelRewards;
 
    public Text textLevel;

    /// <summary>
    /// Slot labels. Each slot is the label's parent object, and the code reads at least three
    /// entries.
    /// </summary>
    public Text[] textUnlockedItem;

    public Image[] imageUnlockedItem;

    [Space]
    public Sprite spriteWardrobeCostumes;
    public Sprite spriteWardrobeFootwear, spriteWardrobeGlasses, spriteWardrobeHair, spriteWardrobeHats, spriteWardrobeOutfit, spriteWardrobeSkins;

    public GameObject imageFade;

    public void OnButton_CloseLevelsRoom()
    {
        if (PlayerPrefs.HasKey(Constants.PREVIOUS_LOADED_SCENE))
        {
            SceneManager.LoadScene(PlayerPrefs.GetString(Constants.PREVIOUS_LOADED_SCENE));
        }
        else
        {
            SceneManager.LoadScene(Constants.LIVINGROOM);
        }
    }

    public void OnButton_CloseRewardsPanel()
    {
        panelLevelRewards.SetActive (false);
    }

    public void OnButton_OpenLevelRewards (int _level)
    {
        // All three slots start hidden so that leftovers from a previously opened level don't
        // show.
        textUnlockedItem [0].transform.parent.gameObject.SetActive (false);
        textUnlockedItem [1].transform.parent.gameObject.SetActive (false);
        textUnlockedItem [2].transform.parent.gameObject.SetActive (false);
        
        // Level 60 and levels below 3 return without opening the panel.
        if (_level == 60) 
        {
            return;
        }

        if (_level < 3)
        {
            return;
        }

        textLevel.text = _level.ToString ();

        int indexImage = 0;

        // Furniture entries fill the slots in list order. The loop stops once three slots are
        // used, and wardrobe items only get the slots left over.
        foreach (InventoryItem item in inventoryList.itemList) 
        {
            if (item.requiredLevelToUnlock == _level) 
            {
                if (indexImage < 3) 
                {
                    textUnlockedItem[indexImage].text = item.itemName;

                    // Icons come from a prefab under Resources: an item with sceneName A,
                    // objectParentName B and itemName C loads Textures/Furnitures/A/B/Prefabs/C.
                    // In the toilet room, Object03 prefabs keep their Image on a child object.
                    if (item.sceneName == Constants.TOILETROOM)
                    {
                        if (item.objectParentName == "Object03")
                        {
                            imageUnlockedItem[indexImage].sprite = (Resources.Load("Textures/Furnitures/" + item.sceneName + "/" + item.objectParentName + "/Prefabs/" + item.itemName) as GameObject).GetComponentInChildren<Image>().sprite;
                        }
                        else
                        {
                            imageUnlockedItem[indexImage].sprite = (Resources.Load("Textures/Furnitures/" + item.sceneName + "/" + item.objectParentName + "/Prefabs/" + item.itemName) as GameObject).GetComponent<Image>().sprite;
                        }
                    }
                    else
                    {
                        imageUnlockedItem[indexImage].sprite = (Resources.Load("Textures/Furnitures/" + item.sceneName + "/" + item.objectParentName + "/Prefabs/" + item.itemName) as GameObject).GetComponent<Image>().sprite;
                    }

                    textUnlockedItem [indexImage].transform.parent.gameObject.SetActive(true);
                    indexImage++;
                } 
                else 
                {
                    break;
                }
            }
        }

        if (indexImage < 3) 
        {
            foreach (InventoryWardrobe item in inventoryWardrobeList.itemList) 
            {
                if (item.requiredLevelToUnlock == _level)
                {
                    if (indexImage < 3) 
                    {
                        textUnlockedItem[indexImage].text = item.itemName;

                        // The icon depends only on the wardrobe type; unknown types get the outfit
                        // icon.
                        switch (item.wardrobeType)
                        {
                            case "Outfit": 
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeOutfit;
                                break;
                            
                            case "Costumes":
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeCostumes;
                                break;

                            case "Skins":
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeSkins;
                                break;
                            
                            case "Hats":
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeHats;
                                break;
                            
                            case "Glasses":
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeGlasses;
                                break;
                            
                            case "Hair":
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeHair;
                                break;
                            
                            case "Footwear":
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeFootwear;
                                break;
                            
                             default:
                                imageUnlockedItem[indexImage].sprite = spriteWardrobeOutfit;
                                break;
                        }

                        textUnlockedItem [indexImage].transform.parent.gameObject.SetActive(true);
                        indexImage++;
                    } 
                    else 
                    {
                        break;
                    }
                }
            }
        }

        // The player level is saved XP divided by 100, rounded down. With 450 XP it is 4, so
        // levels 4 and up show the fade and level 3 doesn't.
        if (Mathf.FloorToInt (PlayerPrefs.GetInt (Constants.XP_LEVEL) / 100f) <= _level) 
        {
            imageFade.SetActive (true);
        } 
        else 
        {
            imageFade.SetActive (false);
        }

        panelLevelRewards.SetActive (true);
    }
}
