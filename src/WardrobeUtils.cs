/*
 * Dresses the character by category (Costumes, Outfit, Hats, Hair, Glasses, Footwear) and runs the
 * wardrobe shop. Each item is a Resources prefab instantiated under the scene object named after
 * its category, with wings under the head and Equipmentizer components bound to the body.
 * PlayerPrefs keeps, per category, the worn item's index and an owned flag per index. resetClothes
 * rebuilds the look from these values, clothChange previews neighbouring items without saving, and
 * buy pays for the previewed index and saves it. Costumes and outfits exclude each other, hair and
 * glasses changes clear or restore hats, and some costumes suppress footwear.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static instance field is overwritten in every Awake, so it points at the last component of
/// this type to wake.
/// </summary>
public class WardrobeUtils : MonoBehaviour
{
    //Singleton pattern
    public static WardrobeUtils instance;
    
    //Body textures
    public SkinnedMeshRenderer bodyTexture;

    //Head
    public GameObject head;

    //Buy Button
    public GameObject buyButton;

    //Title
    public GameObject title;

    public Text coinText;

    /// <summary>
    /// Button sprites chosen by clothChange and buy: selectedSprite marks the worn item (CURRENT),
    /// selectSprite a free or owned one (SELECT), and buySprite one still for sale, shown with its
    /// price.
    /// </summary>
    public Sprite selectedSprite;

    public Sprite selectSprite;

    public Sprite buySprite;

    /// <summary>
    /// Source of every item. Awake copies its entries into clothesGroup, and their order within
    /// each wardrobeType fixes the index used in the PlayerPrefs keys.
    /// </summary>
    public InventoryWardrobeList wardrobeList;

    /// <summary>
    /// currentPrice and currentRequiredLevel are set by clothChange for the item on show and read
    /// by buy, so buy always acts on the last previewed item. Before any preview both are 0.
    /// </summary>
    private int currentPrice = 0;

    private int currentRequiredLevel;

    //Image lock
    public GameObject imageLock;    

    //Footwear
    private SkinnedMeshRenderer leftFoot, rightFoot;

    /// <summary>
    /// Scratch value holding what the body wears: the first Costumes child, else the first Outfit
    /// child, else the body texture name. It is matched against withBoots.
    /// </summary>
    private string currentSelectedObj;

    /// <summary>
    /// Category of the item last shown. buy builds its PlayerPrefs keys from it, and when browsing
    /// switches category, the saved item of this one is restored first.
    /// </summary>
    private string currentObject = "Costumes";
    /// <summary>
    /// Position in the current category's list. -1 tells the next clothChange to load the saved
    /// index before stepping.
    /// </summary>
    public int clothCounter = -1;

    //clothes group
    private ClothesGroup clothesGroup;
    /// <summary>
    /// Set by the withBoots checks. SelectFootwear clears it again only on the branch where it was
    /// found true.
    /// </summary>
    private bool hasBoots = false;

    /// <summary>
    /// Costume or outfit names that suppress separate footwear. Matching uses Contains, so an
    /// instantiated object carrying Unity's "(Clone)" suffix still matches.
    /// </summary>
    private string[] withBoots = { "Floral Costume", "Glitter Red Costume", "Hippie Costume", "Shiny Stars Costume", "Evening Outfit", "Stars Outfit" };

    /// <summary>
    /// Category the Next and Previous buttons act on. OnButton_SelectCloth replaces it.
    /// </summary>
    public string currentSelectedObject = "Costumes";


    // Cloth implementation class
    private class Cloth
    {
        public int price;
        public string title;
        public string prefabName;
        /// <summary>
        /// The category the item belongs to, copied from wardrobeType. It is the exact key
        /// getClothes filters on and the folder name under Resources/Clothes.
        /// </summary>
        public string objectName;
        /// <summary>
        /// Compared with XpLevel.GetXpLevel(). Below this level the item can still be previewed,
        /// but buy does nothing.
        /// </summary>
        public int requiredLevelToUnlock;
        public bool hasWings;
        public bool hasOutfitPrefab;
        /// <summary>
        /// prefabName is always set to title, so an item's display name must equal its asset name
        /// in Resources/Clothes/&lt;objectName&gt;/. Its wings prefab is that name plus " Wings".
        /// </summary>
        public Cloth(int levelToUnlock, int price, string title, string objectName, bool hasWings, bool hasOutfitPrefab)
        {
            this.title = title;
            this.price = price;
            this.prefabName = title;
            this.objectName = objectName;
            this.requiredLevelToUnlock = levelToUnlock;
            this.hasWings = hasWings;
            this.hasOutfitPrefab = hasOutfitPrefab;
        }
    }

    // Cloth Group Implementation class
    private class ClothesGroup
    {
        /// <summary>
        /// Every Cloth of all categories, in wardrobe-list order.
        /// </summary>
        private ArrayList clothes;

        public ClothesGroup()
        {
            clothes = new ArrayList();
        }

        public void AddToWardrobe(int levelToUnlock, int price, string title, string wardrobeType, bool hasWings, bool hasOutfitPrefab)
        {
            clothes.Add(new Cloth(levelToUnlock, price, title, wardrobeType, hasWings, hasOutfitPrefab));
        }

        /// <summary>
        /// Returns a new list of the items whose objectName equals the argument exactly, in
        /// insertion order; an unknown name gives an empty list. Its indices are the ones saved in
        /// PlayerPrefs, so the third Hats entry is index 2.
        /// </summary>
        public ArrayList getClothes(string objectName)
        {
            ArrayList result = new ArrayList();

            foreach (Cloth cloth in clothes)
            {
                if (cloth.objectName == objectName)
                {
                    result.Add(cloth);
                }
            }

            return result;
        }

    }

    /// <summary>
    /// Runs before Start, so the item table exists by the time Start dresses the character through
    /// resetClothes.
    /// </summary>
    void Awake()
    {
        instance = this;

        // Setup Clothing Items
        clothesGroup = new ClothesGroup();
        foreach (InventoryWardrobe item in wardrobeList.itemList)
        {
            clothesGroup.AddToWardrobe(item.requiredLevelToUnlock, item.price, item.itemName, item.wardrobeType, item.hasWings, item.hasOutfitPrefab);
        }

        currentSelectedObject = "Costumes";
        currentObject = "Costumes";

        if (SceneManager.GetActiveScene().name == Constants.WARDROBE)
        {
            // In the wardrobe scene the buy button stays disabled until an arrow or category
            // button previews an item.
            buyButton.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// When the character is awake it is dressed from saved choices, except in the gym room, which
    /// gets the room outfit. While it sleeps only the bedroom dresses it, and other scenes leave it
    /// as the scene built it.
    /// </summary>
    private void Start()
    {
        // check if the character is sleeping
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            // It's not sleeping
            // Check what room he is in.
            if (SceneManager.GetActiveScene().name == Constants.GYMROOM)
            {
                // Just give him basic clothes
                OutfitForRoom();
            } else {
                DressCharacter();
            }
        } else 
        {
            // Character is sleeping
            // Check what room he is in.
            if (SceneManager.GetActiveScene().name == Constants.BEDROOM)
            {
                // make him dress clothes bcz character should be sleeping.
                DressCharacter();
            }                
        }

        // The Brush must have no wings
        if (SceneManager.GetActiveScene().name == Constants.BRUSHING_ROOM)
        {
            removeChildObjects(GameObject.Find("Wings"));
        }

    }

    // Togles what we currently want to change. Costume, hats, glasses. Or what ever clothing items we have in our wardrobe

    public void OnButton_NextCloth()
    {
        // Any browse action enables the buy button; clothChange then sets its sprite and label.
        buyButton.GetComponent<Button>().interactable = true;

        nextCloth(currentSelectedObject);
    }

    public void OnButton_PreviousCloth()
    {
        buyButton.GetComponent<Button>().interactable = true;

        previousCloth(currentSelectedObject);
    }

    /// <summary>
    /// Switching to a different category shows the item after the saved one: with Hats saved at
    /// index 2, selecting Hats while on Costumes previews index 3. Selecting the category already
    /// shown just advances by one.
    /// </summary>
    public void OnButton_SelectCloth(string clothType)
    {
        buyButton.GetComponent<Button>().interactable = true;
        currentSelectedObject = clothType;
        OnButton_NextCloth();
    }

    public void nextCloth(string objectName)
    {
        clothChange(objectName, true);
    }

    public void previousCloth(string objectName)
    {
        clothChange(objectName, false);
    }

    /// <summary>
    /// Called after a costume or outfit is put on. If the name contains a withBoots entry, the
    /// Footwear parent is emptied; otherwise the saved footwear is restored.
    /// </summary>
    private void SelectFootwear(string clothName)
    {

        for (int i = 0; i < withBoots.Length; i++)
        {
            if (clothName.Contains(withBoots[i]))
            {
                hasBoots = true;
            }
        }

        if (!hasBoots)
        {
            resetClothes("Footwear");
        } else
        {
            hasBoots = false;
            removeChildObjects(GameObject.Find("Footwear"));
        }
    }

    /// <summary>
    /// Shows the next or previous item of a category on the character without saving it; only buy
    /// writes the worn index. Nothing happens while the character is sleeping.
    /// </summary>
    public void clothChange(string objectName, bool isNext)
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            // Turn on buy or select button
            title.SetActive(true);
            buyButton.SetActive(true);

            // Reset to the current selected object when the user switches buttons
            if (objectName != currentObject)
            {
                // resetClothes puts the old category back to its saved item, undoing an unbought
                // preview. The -1 makes the new category start from its own saved index.
                resetClothes(currentObject);
                currentObject = objectName;
                clothCounter = -1;
            }

            // Remove what clothes the character already have.
            GameObject clothParentObject = null;
            // Only these six names have scene parents. For any other name clothParentObject stays
            // null.
            if (objectName == "Glasses" ||
                objectName == "Hats" ||
                objectName == "Hair" ||
                objectName == "Costumes" ||
                objectName == "Outfit" ||
                objectName == "Footwear")
            {
                clothParentObject = GameObject.Find(objectName);
                removeChildObjects(clothParentObject);
            } else
            {
                clothParentObject = null;
            }
            

            // Get the cloth data from the wardrobe list
            ArrayList clothes = clothesGroup.getClothes(objectName);

            // Update Cloth Counter
            if (clothCounter == -1)
            {
                // The default of 0 means a category that was never saved starts from its first
                // item.
                clothCounter = PlayerPrefs.GetInt("Wardrobe_" + objectName + "_main", 0);
            }

            // Increment and decrement, and ring position.
            if (isNext)
            {
                clothCounter++;
            }
            else
            {
                clothCounter--;
            }

            // The counter wraps around the list: with 5 items, 4 + 1 = 5 becomes 0, and 0 - 1 = -1
            // becomes 4.
            if (clothCounter < 0)
            {
                clothCounter = clothes.Count - 1;
            }

            if (clothCounter >= clothes.Count)
            {
                clothCounter = 0;
            }

            // Get the cloth from the cloth array list
            Cloth cloth = (Cloth)clothes[clothCounter];

            // Set the button states.
            currentPrice = cloth.price;

            currentRequiredLevel = cloth.requiredLevelToUnlock;

            // The level only changes the title colour, text and lock image; the item is still put
            // on the character.
            if (currentRequiredLevel <= XpLevel.instance.GetXpLevel())
            {
                imageLock.SetActive(false);
                title.GetComponentInChildren<Text>().color = Constants.colorGreen;
                title.GetComponentInChildren<Text>().text = cloth.title;
            }
            else
            {
                imageLock.SetActive(true);
                title.GetComponentInChildren<Text>().color = Color.red;
                title.GetComponentInChildren<Text>().text = "Reach Level " + currentRequiredLevel.ToString();
            }

            // logic to update button
            if (PlayerPrefs.GetInt("Wardrobe_" + currentObject + "_main", 0) == clothCounter)
            {
                // CURRENT when the shown index is the saved one. This test comes before the price
                // test, so a worn paid item shows CURRENT rather than its price.
                buyButton.GetComponent<Image>().sprite = selectedSprite;
                buyButton.GetComponentInChildren<Text>().text = "CURRENT";
                buyButton.transform.GetChild(1).GetComponent<Image>().enabled = false;
            }
            else if (cloth.price == 0 || PlayerPrefs.GetInt("Wardrobe_" + currentObject + "_" + clothCounter + "_main", 0) == 1)
            {
                // SELECT for free items, or for items whose per-index owned flag
                // Wardrobe_<category>_<index>_main is 1.
                buyButton.GetComponent<Image>().sprite = selectSprite;
                buyButton.GetComponentInChildren<Text>().text = "SELECT";
                buyButton.transform.GetChild(1).GetComponent<Image>().enabled = false;
            }
            else
            {
                // Otherwise the price is shown and the Image on the button's second child is
                // switched on.
                buyButton.GetComponent<Image>().sprite = buySprite;
                buyButton.GetComponentInChildren<Text>().text = "" + cloth.price;
                buyButton.transform.GetChild(1).GetComponent<Image>().enabled = true;
            }

            // Before applying the outfit, wings are cleared, the body is reset to Basic Outfit and
            // saved hats and hair are restored, so no texture or wings from the previous preview
            // remain.
            if (objectName == "Outfit")
            {
                // Reset Items that conflicts Outfit like [costume, band shield, star shield]
                removeChildObjects(GameObject.Find("Wings"));

                bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + "Basic Outfit");

                resetClothes("Hats");
                resetClothes("Hair");

                // "None" is the no-outfit entry. Choosing it brings back the saved costume instead
                // of removing it.
                if (cloth.prefabName != "None")
                {
                    // Remove the costume too
                    removeChildObjects(GameObject.Find("Costumes"));

                    // hasOutfitPrefab chooses between a separate model bound to the body and a
                    // plain body texture swap. Both load a matching "<name> Wings" prefab under
                    // the head.
                    if (cloth.hasOutfitPrefab)
                    {
                        // Outfit prefab
                        GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                        GameObject wings = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName + " Wings")) as GameObject;
                        // With false, SetParent keeps the prefab's local position, rotation and
                        // scale relative to the new parent instead of its world placement.
                        model.transform.SetParent(clothParentObject.transform, false);
                        wings.transform.SetParent(head.transform, false);
                        // Equip the model;
                        if (cloth.prefabName != "None")
                        {
                            Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                            foreach (Equipmentizer i in equipmentizers)
                            {
                                i.target = bodyTexture.gameObject;
                                i.target2 = head;
                                i.FixMe();
                            }
                        }
                    } else
                    {
                        // has only texture
                        bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + cloth.prefabName);
                        GameObject wings = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName + " Wings")) as GameObject;
                        wings.transform.SetParent(head.transform, false);
                    }
                    
                } else
                {
                    // Basic Outfit
                    resetClothes("Costumes");
                }

                // Footwear, change the footwear accordingly
                SelectFootwear(cloth.prefabName);
            } else if (objectName == "Glasses" || objectName == "Hair")
            {
                // Glasses or Hair
                GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                model.transform.SetParent(clothParentObject.transform, false);

                // Equip the model;
                if (cloth.prefabName != "None")
                {
                    Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                    foreach (Equipmentizer i in equipmentizers)
                    {
                        i.target = bodyTexture.gameObject;
                        i.target2 = head;
                        i.FixMe();
                    }
                }

                // Remove other clothes that we can't combine
                if (objectName == "Hair" && cloth.prefabName != "Long Pink Hair")
                {
                    // Only Long Pink Hair can be worn with a hat. Other hair clears the hat, Long
                    // Pink Hair restores the saved hat, and glasses restore both the saved hat and
                    // the saved hair.
                    RemoveClothes("Hats");
                } else if(objectName == "Glasses")
                {
                    resetClothes("Hats");
                    resetClothes("Hair");
                } else
                {
                    resetClothes("Hats");
                }

            } else if (objectName == "Hats")
            {
                GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                model.transform.SetParent(clothParentObject.transform, false);

                // Equip the model;
                if (cloth.prefabName != "None")
                {

                    if (model.GetComponentsInChildren<Equipmentizer>() != null)
                    {
                        // Previewing any hat other than None swaps the hair to Long Pink Hair
                        // through DefaultHair, without changing the saved hair index.
                        DefaultHair();
                        Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                        foreach (Equipmentizer i in equipmentizers)
                        {
                            i.target = bodyTexture.gameObject;
                            i.target2 = head;
                            i.FixMe();
                        }
                    }
                }

            } else if (objectName == "Footwear")
            {
                // Works out what the body wears, preferring a costume child, then an outfit child,
                // then the body texture name. If that name matches withBoots, no footwear is put
                // on.
                hasBoots = false;

                currentSelectedObj = null;

                if (GameObject.Find("Costumes").transform.childCount > 0)
                {
                    currentSelectedObj = GameObject.Find("Costumes").transform.GetChild(0).name;
                }

                if (currentSelectedObj == null)
                {
                    if (GameObject.Find("Outfit").transform.childCount > 0)
                    {
                        currentSelectedObj = GameObject.Find("Outfit").transform.GetChild(0).name;
                    }
                    else
                    {
                        // With neither a costume nor an outfit child, the texture's asset name,
                        // such as Basic Outfit, is used.
                        currentSelectedObj = bodyTexture.materials[0].mainTexture.name;
                    }
                }

                // We cant use boots with theses costumes
                for (int i = 0; i < withBoots.Length; i++)
                {
                    if (currentSelectedObj.Contains(withBoots[i]))
                    {
                        hasBoots = true;
                    }
                }

                // Reset hair and hat
                resetClothes("Hats");
                resetClothes("Hair");

                // When hasBoots is true the Footwear parent was already emptied above, so the
                // character wears no separate footwear.
                if (!hasBoots)
                {
                    GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                    model.transform.SetParent(clothParentObject.transform, false);

                    // Equip the model;
                    if (cloth.prefabName != "None")
                    {

                        Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                        foreach (Equipmentizer i in equipmentizers)
                        {
                            i.target = bodyTexture.gameObject;
                            i.target2 = head;
                            i.FixMe();
                        }
                    }
                }

            }
            else if (objectName == "Costumes")
            {
                // A costume excludes an outfit: wings and outfit children are cleared and the body
                // texture is reset before the costume and its wings load.
                removeChildObjects(GameObject.Find("Wings"));
                removeChildObjects(GameObject.Find("Outfit"));
                bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + "Basic Outfit");

                GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                GameObject wings = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName + " Wings")) as GameObject;
                model.transform.SetParent(clothParentObject.transform, false);
                wings.transform.SetParent(head.transform, false);

                // Footwear, change the footwear accordingly
                SelectFootwear(cloth.prefabName);
                // Equip the model;
                Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                // Unlike the other branches, only target is assigned here; target2 keeps whatever
                // the prefab holds.
                foreach (Equipmentizer i in equipmentizers)
                {
                    i.target = bodyTexture.gameObject;
                    i.FixMe();
                }

                 // Hats and hair go back to their saved items after every costume preview.
                 resetClothes("Hats");
                resetClothes("Hair");
            }
        }
    }

    /// <summary>
    /// Rebuilds one category from its saved index Wardrobe_&lt;category&gt;_main (default 0),
    /// discarding any preview, and never writes PlayerPrefs itself. It always ends by refreshing
    /// the coin text, even for an empty name.
    /// </summary>
    public void resetClothes(string objectName)
    {
        if (objectName != string.Empty)
        {
            GameObject clothParentObject = null;

            if (objectName == "Glasses" ||
            objectName == "Hats" ||
            objectName == "Hair" ||
            objectName == "Costumes" ||
            objectName == "Footwear" ||
            objectName == "Outfit")
            {
                clothParentObject = GameObject.Find(objectName);
                removeChildObjects(clothParentObject);
            }

            int savedIndex = PlayerPrefs.GetInt("Wardrobe_" + objectName + "_main", 0);

            ArrayList clothes = clothesGroup.getClothes(objectName);
            
            // The saved index is used as is, so it must lie within the category's list.
            Cloth cloth = (Cloth)clothes[savedIndex];

            if (objectName == "Footwear" || objectName == "Hair" || objectName == "Glasses")
            {
                GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                model.transform.SetParent(clothParentObject.transform, false);

                // Equip the model;
                if (cloth.prefabName != "None" && 
                    model.GetComponentsInChildren<Equipmentizer>() != null )
                {
                    Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                    foreach (Equipmentizer i in equipmentizers)
                    {
                        i.target = bodyTexture.gameObject;
                        i.target2 = head;
                        i.FixMe();
                    }
                }

                // hair that is not long pink hair removes the hat
                if (objectName == "Hair" && !cloth.prefabName.Contains("Long Pink Hair"))
                {
                    // Same hat rule as in clothChange, but tested with Contains, so any name that
                    // includes Long Pink Hair keeps the hat.
                    RemoveClothes("Hats");
                }
            }

            if (objectName == "Hats")
            {
                GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                model.transform.SetParent(clothParentObject.transform, false);

                // Equip the model;
                if (cloth.prefabName != "None" && 
                    model.GetComponentsInChildren<Equipmentizer>() != null)
                {
                    Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                    foreach (Equipmentizer i in equipmentizers)
                    {
                        i.target = bodyTexture.gameObject;
                        i.target2 = head;
                        i.FixMe();
                    }
                }
            } else if (objectName == "Outfit")
            {
                
                removeChildObjects(GameObject.Find("Wings"));
                // Costumes cannot mix with outfit, so remove them.
                removeChildObjects(GameObject.Find("Costumes"));
                bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + "Basic Outfit");

                if (cloth.prefabName != "None")
                {
                    if (cloth.hasOutfitPrefab)
                    {
                        // Outfit prefab
                        GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                        GameObject wings = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName + " Wings")) as GameObject;
                        model.transform.SetParent(clothParentObject.transform, false);
                        wings.transform.SetParent(head.transform, false);
                        // Equip the model;
                        if (cloth.prefabName != "None")
                        {
                            Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                            foreach (Equipmentizer i in equipmentizers)
                            {
                                i.target = bodyTexture.gameObject;
                                i.target2 = head;
                                i.FixMe();
                            }
                        }
                    }
                    else
                    {
                        // has only texture
                        bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + cloth.prefabName);
                        GameObject wings = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName + " Wings")) as GameObject;
                        wings.transform.SetParent(head.transform, false);
                    }

                }
                else
                {
                    // Basic Outfit
                    resetClothes("Costumes");
                }
            } else if (objectName == "Costumes")
            {
                // A saved outfit index of 0 counts as wearing no outfit. buy writes 0 here
                // whenever a costume is chosen, which lets the costume load.
                if (PlayerPrefs.GetInt("Wardrobe_Outfit_main") == 0)
                {
                    bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + "Basic Outfit");
                    removeChildObjects(GameObject.Find("Costumes"));
                    removeChildObjects(GameObject.Find("Outfit"));
                    removeChildObjects(GameObject.Find("Wings"));

                    GameObject model = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName)) as GameObject;
                    GameObject wings = Instantiate(Resources.Load("Clothes/" + cloth.objectName + "/" + cloth.prefabName + " Wings")) as GameObject;
                    model.transform.SetParent(clothParentObject.transform, false);
                    wings.transform.SetParent(head.transform, false);

                    // Equip the model;
                    if (cloth.prefabName != "None")
                    {
                        Equipmentizer[] equipmentizers = model.GetComponentsInChildren<Equipmentizer>();
                        foreach (Equipmentizer i in equipmentizers)
                        {
                            i.target = bodyTexture.gameObject;
                            i.FixMe();
                        }
                    }

                    
                } else
                {
                    // last cloth was Outfit dont remove them like costumes
                    removeChildObjects(GameObject.Find("Wings"));
                    removeChildObjects(GameObject.Find("Costumes"));
                    // Outfit and Costumes call each other: an outfit named None restores the saved
                    // costume, and restoring a costume with a nonzero saved outfit index restores
                    // the outfit instead.
                    resetClothes("Outfit");
                }
                
            }
        }

        UpdateCoinText();
    }

    /// <summary>
    /// Destroys every child, from last to first. Unity's Destroy takes effect at the end of the
    /// frame, so later code in the same call can still see these children through childCount and
    /// GetChild.
    /// </summary>
    private void removeChildObjects(GameObject parentObject)
    {
        // Remove all other clothes
        for (int i = parentObject.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(parentObject.transform.GetChild(i).gameObject);
        }

    }

    // Buy Function
    public void buy()
    {
        // if the level is ok
        if (currentRequiredLevel <= XpLevel.instance.GetXpLevel())
        {

            // We don't have this in our inventory and can pay for it
            if (PlayerPrefs.GetInt("Wardrobe_" + currentObject + "_" + clothCounter + "_main", 0) == 0 && Wallet.instance.DecreaseCoins(currentPrice))
            {
                // Because of the && order, DecreaseCoins is called only for an item not yet owned.
                // Once it is paid for, the item's per-index owned flag is set to 1.
                PlayerPrefs.SetInt("Wardrobe_" + currentObject + "_" + clothCounter + "_main", 1);
                Character.instance.PlayAnimation(Constants.EXCITEMENT);
                Character.instance.PlayCharacterSound(AudioManager.instance.excitement);
            }

            // Remove the other clothes if wearing outfit
            if (currentObject == Constants.COSTUMES)
            {
                // The code from here runs whether or not a purchase happened. A costume sets the
                // saved outfit index to 0 and an outfit sets the saved costume index to 0, so
                // resetClothes shows only one of them.
                PlayerPrefs.SetInt("Wardrobe_Outfit_main", 0);
            }
            else if (currentObject == Constants.OUTFIT)
            {
                PlayerPrefs.SetInt("Wardrobe_Costumes_main", 0);
            } else if (currentObject == Constants.HATS &&  GameObject.Find("Hair").transform.GetChild(0).name.Contains("Long Pink Hair"))
            {
                // A hat taken while the first child of Hair is Long Pink Hair saves hair index 8.
                // GetChild(0) requires the Hair object to have at least one child.
                PlayerPrefs.SetInt("Wardrobe_Hair_main", 8);
            }
            else
            {
                // Hats, hair, and glasses
                RemoveClothes("Hats");
            }

            // After the purchase/select item, change the button to current
            if (PlayerPrefs.GetInt("Wardrobe_" + currentObject + "_" + clothCounter + "_main", 0) == 1)
            {
                // The index is saved only when the owned flag is set, so an unpaid item never
                // becomes the worn one. The excitement feedback plays here too, so a new purchase
                // plays it twice.
                PlayerPrefs.SetInt("Wardrobe_" + currentObject + "_main", clothCounter);
                buyButton.GetComponent<Image>().sprite = selectedSprite;
                buyButton.GetComponentInChildren<Text>().text = "CURRENT";
                buyButton.transform.GetChild(1).GetComponent<Image>().enabled = false;
                Character.instance.PlayAnimation(Constants.EXCITEMENT);
                Character.instance.PlayCharacterSound(AudioManager.instance.excitement);
            }

            // Bugs when boots, and clothes.

            currentSelectedObj = null;

            // Same what-is-worn lookup as the Footwear branch of clothChange. A withBoots match
            // saves footwear index 0.
            if (GameObject.Find("Costumes").transform.childCount > 0)
            {
                currentSelectedObj = GameObject.Find("Costumes").transform.GetChild(0).name;
            }

            if (currentSelectedObj == null)
            {
                if (GameObject.Find("Outfit").transform.childCount > 0)
                {
                    currentSelectedObj = GameObject.Find("Outfit").transform.GetChild(0).name;
                }
                else
                {
                    currentSelectedObj = bodyTexture.materials[0].mainTexture.name;
                }
            }

            // We cant use boots with theses costumes
            for (int i = 0; i < withBoots.Length; i++)
            {
                if (currentSelectedObj.Contains(withBoots[i]) || (currentSelectedObj.Equals(withBoots[i])))
                {
                    PlayerPrefs.SetInt("Wardrobe_Footwear_main", 0);
                }
            }

            UpdateCoinText();

        }
    }

    /// <summary>
    /// Loads the scene stored under PREVIOUS_LOADED_SCENE, or the bedroom when no scene was stored.
    /// </summary>
    public void OnButton_Back()
    {
        if (PlayerPrefs.HasKey(Constants.PREVIOUS_LOADED_SCENE))
        {
            SceneManager.LoadScene(PlayerPrefs.GetString(Constants.PREVIOUS_LOADED_SCENE));
        } else
        {
            SceneManager.LoadScene(Constants.BEDROOM);
        }
    }

    /// <summary>
    /// Empties the Glasses and Hats parents without placing the None items or touching saved
    /// indices. Does nothing while the character is sleeping.
    /// </summary>
    public void NakedCharacter()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
        {
            RemoveClothes("Glasses");
            RemoveClothes("Hats");
        }
        
    }

    /// <summary>
    /// Restores all six categories from their saved indices. Hair comes after Hats, so hair other
    /// than Long Pink Hair clears the hat just restored. Costumes comes after Outfit, so the
    /// costume step decides between the saved costume and the saved outfit.
    /// </summary>
    public void DressCharacter()
    {
        // Revert it to the normal clothes
        resetClothes("Hats");
        resetClothes("Glasses");
        resetClothes("Hair");
        resetClothes("Outfit");
        resetClothes("Costumes");
        resetClothes("Footwear");
    }

    /// <summary>
    /// Only Glasses and Hats are emptied; Footwear hides leftFoot and rightFoot, and any other name
    /// does nothing. PlayerPrefs is not changed.
    /// </summary>
    private void RemoveClothes(string objectName)
    {
        if (objectName != string.Empty)
        {
            GameObject clothParentObject = null;

            // Remove what clothes the character already have.
            if (objectName == "Glasses" ||
            objectName == "Hats")
            {
                clothParentObject = GameObject.Find(objectName);
                removeChildObjects(clothParentObject);
            }
            else if (objectName == "Footwear")
            {
                leftFoot.gameObject.SetActive(false);
                rightFoot.gameObject.SetActive(false);
            }
          
        }
    }

    /// <summary>
    /// The gym room and bathroom get no hat, glasses, outfit or costume, and DefaultGlasses also
    /// saves glasses index 0 there. Other rooms restore the saved glasses and hat.
    /// </summary>
    public void OutfitForRoom()
    {
        string name = SceneManager.GetActiveScene().name;
        
        // Remove hat/glases for the following rooms
        if (name == Constants.GYMROOM || name == Constants.BATHROOM)
        {
            DefaultGlasses();
            DefaultHat();
            removeChildObjects(GameObject.Find("Outfit"));
            removeChildObjects(GameObject.Find("Costumes"));
        }
        else
        {
            resetClothes("Glasses");
            resetClothes("Hats");
        }

        resetClothes("Hair");

        // The body texture is loaded from Clothes/Outfit/ under the scene's own name, so each room
        // that calls this needs a texture named after its scene.
        bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/" + name);
    }

    /// <summary>
    /// Coins are shown only in the wardrobe scene. A NullReferenceException, such as from an
    /// unassigned coinText, is swallowed and leaves the text as it was.
    /// </summary>
    public void UpdateCoinText()
    {
        if (SceneManager.GetActiveScene().name == Constants.WARDROBE)
        {
            try
            {
                coinText.text = "" + PlayerPrefs.GetInt(Constants.COINS);
            }
            catch (System.NullReferenceException)
            {

            }
        }
    }


    /// <summary>
    /// Puts the None hat on, resets outfit and footwear, and saves costume index 0.
    /// </summary>
    private void UndressCostume()
    {
        DefaultHat();
        DefaultOutfit();
        DefaultFootwear();
        PlayerPrefs.SetInt("Wardrobe_Costumes_main", 0);
    }

    /// <summary>
    /// Replaces the hair with Long Pink Hair and binds only the first Equipmentizer found to the
    /// body. The saved hair index is unchanged, so resetClothes("Hair") brings the saved hair back.
    /// </summary>
    private void DefaultHair()
    {
        // Hair
        GameObject currentHair = GameObject.Find(Constants.HAIR);
        removeChildObjects(currentHair);

        GameObject hair = Instantiate(Resources.Load("Clothes/Hair/Long Pink Hair")) as GameObject;

        hair.transform.SetParent(currentHair.transform, false);

        Equipmentizer hairEquipmentizer = hair.GetComponentInChildren<Equipmentizer>();
        hairEquipmentizer.target = bodyTexture.gameObject;
        hairEquipmentizer.FixMe();
    }

    /// <summary>
    /// Puts the None hat under the Hats parent and keeps the saved hat index.
    /// </summary>
    private void DefaultHat()
    {
        // Hat
        GameObject currentHat = GameObject.Find(Constants.HATS);
        removeChildObjects(currentHat);

        GameObject hat = Instantiate(Resources.Load("Clothes/Hats/None")) as GameObject;

        hat.transform.SetParent(currentHat.transform, false);
    }

    /// <summary>
    /// Empties the Outfit parent, saves outfit index 0 and resets the body texture to Basic Outfit.
    /// </summary>
    private void DefaultOutfit()
    {
        // Outfit
        GameObject currentOutfit = GameObject.Find(Constants.OUTFIT);
        removeChildObjects(currentOutfit);

        GameObject costume = Instantiate(Resources.Load("Clothes/Outfit/None")) as GameObject;

        PlayerPrefs.SetInt("Wardrobe_Outfit_main", 0);

     
        bodyTexture.materials[0].mainTexture = (Texture)Resources.Load("Clothes/Outfit/Basic Outfit");

    }

    /// <summary>
    /// Hides both feet renderers and saves footwear index 0.
    /// </summary>
    private void DefaultFootwear()
    {
        leftFoot.gameObject.SetActive(false);
        rightFoot.gameObject.SetActive(false);

        PlayerPrefs.SetInt("Wardrobe_Footwear_main", 0);
    }

    /// <summary>
    /// Puts the None glasses on and saves glasses index 0, so later restores also show no glasses.
    /// </summary>
    private void DefaultGlasses()
    {
        // Glasses
        GameObject currentGlasses = GameObject.Find(Constants.GLASSES);
        removeChildObjects(currentGlasses);

        GameObject glasses = Instantiate(Resources.Load("Clothes/Glasses/None")) as GameObject;

        glasses.transform.SetParent(currentGlasses.transform, false);

        PlayerPrefs.SetInt("Wardrobe_Glasses_main", 0);
    }

    /// <summary>
    /// Resets hat, outfit, footwear and glasses in that order; hair and costume are left as they
    /// are.
    /// </summary>
    private void DefaultAllClothes()
    {
        DefaultHat();
        DefaultOutfit();
        DefaultFootwear();
        DefaultGlasses();
    }

    private void ResetAllClothes()
    {
    }
}
