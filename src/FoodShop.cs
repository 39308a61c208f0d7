/*
 * Runs the food shop screen. Start fills each category's buttons from the inventory list, unlocks
 * categories and items by the stored XP value, and starts loading the kitchen scene in the
 * background. Category buttons swap the background panel for a category panel, which is tracked in
 * currentActivePanel. Buying spends coins, counts the item under its name in PlayerPrefs, and
 * animates a copy dropping along a path. The close button either returns to the background panel,
 * clearing the dropped copies, or lets the preloaded kitchen scene activate.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;

public class FoodShop : MonoBehaviour
{
    public InventoryFoodList inventoryFoodList;

    public GameObject panelBackground;
    public GameObject panelBabyFood;
    public GameObject panelFruitsAndVegetables;
    public GameObject panelMainMeal;
    public GameObject panelCandyFood;
    public GameObject panelDrinks;
    public GameObject panelMessage;
    public GameObject basket;

    /// <summary>
    /// The panel now on screen; panelBackground means the category chooser, and this choice decides
    /// what the close button does.
    /// </summary>
    private GameObject currentActivePanel;

    /// <summary>
    /// OnButton_BuyFood builds its drop path from the entries here that are at or below the clicked
    /// button, in array order.
    /// </summary>
    public Transform[] positions;
    public GameObject prefabJumpingFood;

    public GameObject[] buttonsBabyFood;
    public GameObject[] buttonsFruitsAndVegetables;
    public GameObject[] buttonsMainMeal;
    public GameObject[] buttonsCandyFood;
    public GameObject[] buttonsDrinks;

    [Space]
    public Button buttonCandyShop;
    public Button buttonMainMealShop;
    public Button buttonDrinksShop;
    public Button buttonsFruitsShop;

    [Space]
    public GameObject lockLevel5;
    public GameObject lockLevel10;
    public GameObject lockLevel20;
    public GameObject lockLevel25;
    public GameObject lockLevel35;
    public GameObject lockLevel40;

    [Space]
    public AudioClip soundBuyFood;
    public AudioClip soundButtonClick;

    /// <summary>
    /// Number of items bought since the category panel opened; it picks how high the dropped copy
    /// lands and resets when the panel closes.
    /// </summary>
    private int boughtFood;
    /// <summary>
    /// Dropped copies spawned by purchases; they are destroyed when the category panel closes.
    /// </summary>
    private List<GameObject> boughtFoodList;

    /// <summary>
    /// Kitchen scene load started in Start and held back from activating until the close button is
    /// pressed on the background panel.
    /// </summary>
    private AsyncOperation asynch;

    public Text textCoins;

    AudioSource audioSource;


    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // PlayerPrefs.GetInt gives 0 when the key is missing, so a new player sees 0 coins.
        textCoins.text = PlayerPrefs.GetInt(Constants.COINS).ToString();
        boughtFoodList = new List<GameObject>();
        currentActivePanel = panelBackground;
        asynch = SceneManager.LoadSceneAsync(Constants.KITCHENROOM);
        // Without this, the kitchen would replace the shop as soon as loading finished.
        asynch.allowSceneActivation = false;

        // Must run before any purchase, since OnButton_BuyFood reads the Food component this adds
        // to each button.
        CatergorizeFoodIntoSeparateList();

        // The stored value runs at 100 per displayed level: the checks below use 1500 where the
        // messages say level 15.
        int xp_level = PlayerPrefs.GetInt(Constants.XP_LEVEL);
        //Unlock Vegetables And Fruits

        buttonsFruitsShop.transform.GetChild(0).gameObject.SetActive(false);
        // The thresholds are independent ifs, so a high value clears every lower lock too; child 0
        // of a category button is switched off when that category unlocks.
        if (xp_level >= 500)
        {
            lockLevel5.SetActive(false);
        }
        if (xp_level >= 1000)
        {
            lockLevel10.SetActive(false);
        }
        //Unlock Main Meal Level 15
        if (xp_level >= 1500)
        {
            buttonMainMealShop.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (xp_level >= 2000)
        {
            lockLevel20.SetActive(false);
        }
        if (xp_level >= 2500)
        {
            lockLevel25.SetActive(false);
        }
        //Unlock Cand Level 30
        if (xp_level >= 3000)
        {
            buttonCandyShop.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (xp_level >= 3500)
        {
            lockLevel35.SetActive(false);
        }
        if (xp_level >= 4000)
        {
            lockLevel40.SetActive(false);
        }

        //Unlock Drinks Level 50
        if (xp_level >= 5000)
        {
            buttonDrinksShop.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Fills the item buttons for each category in turn. It filters inventoryFoodList.itemList by a
    /// fixed category string, keeping list order, and gives button i the i-th item's sprite, price
    /// label and a Food component carrying its name, price and energy. A category with fewer items
    /// than buttons leaves the remaining buttons as set in the scene.
    /// </summary>
    void CatergorizeFoodIntoSeparateList()
    {
        //Baby Meal
        List<InventoryFood> babyFoodCategoryList = inventoryFoodList.itemList.FindAll(x => x.foodCategory == "BabyFood");
        for (int i = 0; i < babyFoodCategoryList.Count; i++)
        {
            // Extra items beyond the button count get no button; the next category is filled still.
            if (i <= buttonsBabyFood.Length - 1)
            {
                buttonsBabyFood[i].GetComponentInChildren<Button>().image.sprite = babyFoodCategoryList[i].spriteFood;
                buttonsBabyFood[i].GetComponentInChildren<Text>().text = babyFoodCategoryList[i].price.ToString();
                buttonsBabyFood[i].GetComponentInChildren<Button>().gameObject.AddComponent<Food>().initializeFood(babyFoodCategoryList[i].foodName, babyFoodCategoryList[i].price, babyFoodCategoryList[i].energyFillAmount);
            }
            else
            {
                break;
            }
        }

        //Fruits and Vegetables
        List<InventoryFood> fruitsAndVegetablesCategoryList = inventoryFoodList.itemList.FindAll(x => x.foodCategory == "FruitsAndVegetables");
        for (int i = 0; i < fruitsAndVegetablesCategoryList.Count; i++)
        {
            if (i <= buttonsFruitsAndVegetables.Length - 1)
            {
                buttonsFruitsAndVegetables[i].GetComponentInChildren<Button>().image.sprite = fruitsAndVegetablesCategoryList[i].spriteFood;
                buttonsFruitsAndVegetables[i].GetComponentInChildren<Text>().text = fruitsAndVegetablesCategoryList[i].price.ToString();
                buttonsFruitsAndVegetables[i].GetComponentInChildren<Button>().gameObject.AddComponent<Food>().initializeFood(fruitsAndVegetablesCategoryList[i].foodName, fruitsAndVegetablesCategoryList[i].price, fruitsAndVegetablesCategoryList[i].energyFillAmount);
            }
            else
            {
                break;
            }
        }

        //Main Meal
        List<InventoryFood> mainMealCategoryList = inventoryFoodList.itemList.FindAll(x => x.foodCategory == "MainMeal");
        for (int i = 0; i < mainMealCategoryList.Count; i++)
        {
            if (i <= buttonsMainMeal.Length - 1)
            {
                buttonsMainMeal[i].GetComponentInChildren<Button>().image.sprite = mainMealCategoryList[i].spriteFood;
                buttonsMainMeal[i].GetComponentInChildren<Text>().text = mainMealCategoryList[i].price.ToString();
                buttonsMainMeal[i].GetComponentInChildren<Button>().gameObject.AddComponent<Food>().initializeFood(mainMealCategoryList[i].foodName, mainMealCategoryList[i].price, mainMealCategoryList[i].energyFillAmount);

            }
            else
            {
                break;
            }
        }

        //Candy
        List<InventoryFood> candyFoodCategoryList = inventoryFoodList.itemList.FindAll(x => x.foodCategory == "CandyFood");
        for (int i = 0; i < candyFoodCategoryList.Count; i++)
        {
            if (i <= buttonsCandyFood.Length - 1)
            {
                buttonsCandyFood[i].GetComponentInChildren<Button>().image.sprite = candyFoodCategoryList[i].spriteFood;
                buttonsCandyFood[i].GetComponentInChildren<Text>().text = candyFoodCategoryList[i].price.ToString();
                buttonsCandyFood[i].GetComponentInChildren<Button>().gameObject.AddComponent<Food>().initializeFood(candyFoodCategoryList[i].foodName, candyFoodCategoryList[i].price, candyFoodCategoryList[i].energyFillAmount);
            }
            else
            {
                break;
            }
        }

        //Drinks
        List<InventoryFood> drinksCategoryList = inventoryFoodList.itemList.FindAll(x => x.foodCategory == "Drinks");
        // Drinks is the last category, so returning here ends the method the same way a break
        // would.
        for (int i = 0; i < drinksCategoryList.Count; i++)
        {
            if (i <= buttonsDrinks.Length - 1)
            {
                buttonsDrinks[i].GetComponentInChildren<Button>().image.sprite = drinksCategoryList[i].spriteFood;
                buttonsDrinks[i].GetComponentInChildren<Text>().text = drinksCategoryList[i].price.ToString();
                buttonsDrinks[i].GetComponentInChildren<Button>().gameObject.AddComponent<Food>().initializeFood(drinksCategoryList[i].foodName, drinksCategoryList[i].price, drinksCategoryList[i].energyFillAmount);
            }
            else
            {
                return;
            }
        }
    }

    #region OnButton Click Events
    /// <summary>
    /// Baby food has no level gate, unlike main meals, candy and drinks.
    /// </summary>
    public void OnButton_BabyFood()
    {
        PlayButtonSound();
        currentActivePanel = panelBabyFood;
        panelBackground.SetActive(false);
        panelBabyFood.SetActive(true);

    }

    public void OnButton_Fruits()
    {
        PlayButtonSound();
        panelBackground.SetActive(false);
        panelFruitsAndVegetables.SetActive(true);
        currentActivePanel = panelFruitsAndVegetables;
    }

    /// <summary>
    /// A locked category shows a message instead of opening; the gate is checked here against the
    /// same 1500 used in Start.
    /// </summary>
    public void OnButton_MainMeal()
    {
        PlayButtonSound();
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) >= 1500)
        {
            panelBackground.SetActive(false);
            panelMainMeal.SetActive(true);
            currentActivePanel = panelMainMeal;
        }
        else
        {
            ShowMessage("Reach Level 15");
        }

    }

    /// <summary>
    /// Here the click sound plays only once the category is unlocked, unlike the other category
    /// buttons.
    /// </summary>
    public void OnButton_CandyFood()
    {
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) >= 3000)
        {
            PlayButtonSound();
            panelBackground.SetActive(false);
            panelCandyFood.SetActive(true);
            currentActivePanel = panelCandyFood;
        }
        else
        {
            ShowMessage("Reach Level 30");
        }
    }

    public void OnButton_Drinks()
    {
        PlayButtonSound();
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) >= 5000)
        {
            panelBackground.SetActive(false);
            panelDrinks.SetActive(true);
            currentActivePanel = panelDrinks;
        }
        else
        {
            ShowMessage("Reach Level 50");
        }
    }

    /// <summary>
    /// On the category chooser, closing lets the preloaded kitchen scene activate. Inside a
    /// category, it returns to the chooser, destroys every dropped copy and resets boughtFood, so
    /// the next purchases start at the lowest landing band.
    /// </summary>
    public void OnButton_ClosePanelFood()
    {
        PlayButtonSound();
        if (currentActivePanel == panelBackground)
        {
            asynch.allowSceneActivation = true;
        }
        else
        {
            currentActivePanel.SetActive(false);
            panelBackground.SetActive(true);
            currentActivePanel = panelBackground;

            foreach (GameObject go in boughtFoodList)
            {
                DestroyImmediate(go);
            }
            boughtFoodList.Clear();
            boughtFood = 0;
        }
    }



    /// <summary>
    /// Buys the button that raised the click, read from
    /// EventSystem.current.currentSelectedGameObject; its Food component was added when the
    /// categories were filled. With enough coins, it deducts the price, increments the PlayerPrefs
    /// count keyed by the food's name, and drops a sprite copy along a path; otherwise it shows a
    /// shortage message.
    /// </summary>
    public void OnButton_BuyFood()
    {
        float duration = 1.25f;

        GameObject selectedItem = EventSystem.current.currentSelectedGameObject;
        // A player with exactly the price can buy, ending at 0 coins.
        if (PlayerPrefs.GetInt(Constants.COINS) >= selectedItem.GetComponent<Food>().price)
        {
            PlayBuySound();
            PlayerPrefs.SetInt(Constants.COINS, PlayerPrefs.GetInt(Constants.COINS) - selectedItem.GetComponent<Food>().price);
            textCoins.text = PlayerPrefs.GetInt(Constants.COINS).ToString();
            // The food name is used directly as the PlayerPrefs key, so items sharing a name share
            // one count; a missing key reads 0, so the first purchase stores 1.
            PlayerPrefs.SetInt(selectedItem.GetComponent<Food>().foodName, PlayerPrefs.GetInt(selectedItem.GetComponent<Food>().foodName) + 1);

            GameObject food;
            bool positionFixed = false;
            boughtFood++;

            //Instantiate Food Animation

            food = Instantiate(prefabJumpingFood, selectedItem.transform.position, Quaternion.identity);
            // A random tilt of up to 25 degrees either way and a random sorting order from 1 to 8
            // keep stacked copies from looking identical.
            food.transform.eulerAngles += new Vector3(0f, 0f, Random.Range(-25f, 25f));
            food.GetComponent<SpriteRenderer>().sprite = selectedItem.GetComponent<Image>().sprite;
            food.GetComponent<SpriteRenderer>().sortingOrder = Random.Range(1, 9);
            boughtFoodList.Add(food);


            List<Transform> vectorPathList = new List<Transform>();

            // The path is every position at or below the copy's height, plus the position just
            // before the first such one. Example: positions with y 3, 2, 1, 0 and a copy at y 1.5
            // give a path of y 2, 1, 0. At least one match must exist and the first match must
            // have a predecessor, since both are indexed directly.
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i].position.y <= food.transform.position.y)
                {
                    if (!positionFixed)
                    {
                        //Takes the position one step before
                        vectorPathList.Add(positions[i - 1]);
                        positionFixed = true;
                    }
                    vectorPathList.Add(positions[i]);
                }
            }
            //Container for the path
            Vector3[] vectorPathArray = new Vector3[vectorPathList.Count];

            for (int i = 0; i < vectorPathList.Count; i++)
            {
                vectorPathArray[i] = vectorPathList[i].position;
            }
            //Organize Food randomly
            if (boughtFood <= 12)
            {
                vectorPathArray[vectorPathArray.Length - 1] += new Vector3(Random.Range(-0.55f, 0.55f), Random.Range(-0.1f, 0.1f));
            }
            if (boughtFood > 12 && boughtFood < 16)
            {
                vectorPathArray[vectorPathArray.Length - 1] += new Vector3(0f, 0.45f, 0f);
                vectorPathArray[vectorPathArray.Length - 1] += new Vector3(Random.Range(-0.55f, 0.55f), Random.Range(-0.1f, 0.1f));
            }
            else
            {
                if (boughtFood >= 16 && boughtFood < 24)
                {
                    vectorPathArray[vectorPathArray.Length - 1] += new Vector3(0f, 0.65f, 0f);
                    vectorPathArray[vectorPathArray.Length - 1] += new Vector3(Random.Range(-0.85f, 0.85f), Random.Range(-0.1f, 0.1f));
                }
            }



            if (boughtFood >= 24)
            {
                vectorPathArray[vectorPathArray.Length - 1] += new Vector3(0f, 0.75f, 0f);
                vectorPathArray[vectorPathArray.Length - 1] += new Vector3(Random.Range(-0.85f, 0.85f), Random.Range(-0.1f, 0.1f));
            }

            // iTween follows the whole path in 1.25 s and bounces at the end.
            iTween.MoveTo(food, iTween.Hash("path", vectorPathArray, "easetype", iTween.EaseType.easeOutBounce, "time", duration));

        }
        else
        {
            ShowMessage("You don't have enough coins to buy " + selectedItem.GetComponent<Food>().foodName);
        }
    }

    #endregion

    /// <summary>
    /// Reuses one message panel: it sets the panel's first Text child and fires the Animator's Open
    /// trigger, and OnButton_Ok fires Close.
    /// </summary>
    void ShowMessage(string message)
    {
        panelMessage.GetComponentInChildren<Text>().text = message;
        panelMessage.GetComponent<Animator>().SetTrigger("Open");
    }

    public void OnButton_Ok()
    {
        panelMessage.GetComponent<Animator>().SetTrigger("Close");
    }

    #region Audio Player

    /// <summary>
    /// Sound plays only when the SOUND setting is exactly 1; a missing key reads 0 and stays
    /// silent.
    /// </summary>
    void PlayButtonSound()
    {
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            audioSource.PlayOneShot(soundButtonClick);
        }
    }

    void PlayBuySound()
    {
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            audioSource.PlayOneShot(soundBuyFood);
        }
    }
    #endregion
}
