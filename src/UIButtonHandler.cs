/*
 * Keeps its state in PlayerPrefs: coins under COINS, each room's energy as a float under that
 * room's key, bought items under item plus "bought", potions under potion plus "unlocked", and the
 * sound and music flags. Awake hides every panel, and Start fills the counters, bars and toggles
 * from the saved values and hooks the ad buttons to AdvertisementManager. Buying takes two steps:
 * ShowItemPurchasePanel records the item and shows the offer, then OnButton_Buy charges for it
 * through Wallet. Energy, XP and audio go through the EnergyHandler, XpLevel and AudioManager
 * singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The HUD of each room scene: room buttons with their energy, coins, XP, the purchase panel,
/// settings and the potion cabinet.
/// </summary>
public class UIButtonHandler : MonoBehaviour
{
    public static UIButtonHandler instance;

    public enum SelectStore { Google_Play, Amazon_Store }
    public SelectStore Store;

    [Header("Room buttons")]
    public GameObject livingRoomButton;
    public GameObject kitchenRoomButton;
    public GameObject bathRoomButton;
    public GameObject bedRoomButton;

    [Header("Coins and XP")]
    public Text coinsText;
    public Text textXpLevel;
    public Image imageXpFill;
    public GameObject xpLevelPanel;
    public GameObject levelCompletedPanel;

    [Header("Purchase panel")]
    public GameObject purchaseItemPanel;
    public Text textPurchaseItem;
    public GameObject buttonBuy;

    [Header("Settings")]
    public GameObject settingsPanel;
    public Toggle toggleSound;
    public Toggle toggleMusic;

    [Header("Potion cabinet")]
    public GameObject potionCabinet;
    public GameObject potionHungry;
    public GameObject potionEnergy;
    public GameObject potionMax;

    [Header("Ads")]
    public Button buttonDoubleCoins;
    public Button buttonCrossPromotion;

    /// <summary>
    /// HideInInspector keeps these public flags off the Inspector; each starts false, matching the
    /// panels Awake hides.
    /// </summary>
    [HideInInspector]
    public bool isFurnitureUpgradeWindowOpen, isSettingsOpen, isPotionCabinetOpen, isPurchaseItemPanelOpen;

    /// <summary>
    /// Set by ShowItemPurchasePanel and read by OnButton_Buy.
    /// </summary>
    private string itemToBuy;

    /// <summary>
    /// Coin price of each item for sale; both the offer text and OnButton_Buy index this directly,
    /// so any item offered for sale needs an entry here.
    /// </summary>
    private static readonly Dictionary<string, int> prices = new Dictionary<string, int>
    {
        { Constants.SCAREDOFMOUSE, 100 }, { Constants.SCARED, 100 }, { Constants.PINEAPPLEFALLING, 150 },
        { Constants.SNEEZING, 150 }, { Constants.DANCE, 200 }, { Constants.SINGING, 200 },
        { Constants.HARP, 250 }, { Constants.SCARY_OCTOPUS, 250 }, { Constants.PIANO, 300 },
        { Constants.DRUM + "1", 300 }, { Constants.DANCE_1, 400 }
    };

    private void Awake()
    {
        instance = this;
        xpLevelPanel.SetActive(false);
        levelCompletedPanel.SetActive(false);
        purchaseItemPanel.SetActive(false);
        settingsPanel.SetActive(false);
        potionCabinet.SetActive(false);
    }

    private void Start()
    {
        coinsText.text = PlayerPrefs.GetInt(Constants.COINS).ToString();
        ShowEnergy(livingRoomButton, Constants.LIVINGROOM_ENERGY);
        ShowEnergy(kitchenRoomButton, Constants.KITCHENROOM_ENERGY);
        ShowEnergy(bathRoomButton, Constants.BATHROOM_ENERGY);
        ShowEnergy(bedRoomButton, Constants.BEDROOM_ENERGY);
        ShowXp();
        // Sound is read with no default, so a missing key gives 0 and the toggle starts off; music
        // passes 1 and starts on.
        toggleSound.isOn = PlayerPrefs.GetInt(Constants.SOUND) == 1;
        toggleMusic.isOn = PlayerPrefs.GetInt(Constants.MUSIC, 1) == 1;

        buttonDoubleCoins.onClick.AddListener(AdvertisementManager.instance.ShowDoubleCoinsRewardedVideo);
        AdvertisementManager.instance.SetCrossPromoButton(buttonCrossPromotion);
    }

    public void OnButton_LoadLevel(string sceneName)
    {
        PlayButtonSound();
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Adds to a room's energy and shows it on that room's button.
    /// </summary>
    public void AddEnergy(string key, GameObject roomButton, float amount)
    {
        // Saves first, then ShowEnergy reads the saved value back under the same key.
        EnergyHandler.instance.AddEnergy(key, amount);
        ShowEnergy(roomButton, key);
    }

    private void ShowEnergy(GameObject roomButton, string key)
    {
        // Energy is kept on a 0 to 100 scale; 75 gives a fill of 0.75, and a missing key reads 0,
        // an empty bar.
        roomButton.GetComponentInChildren<Image>().fillAmount = PlayerPrefs.GetFloat(key) / 100f;
    }

    #region Purchase panel
    /// <summary>
    /// Offers the item for its price when purchase is true; otherwise only shows the message.
    /// </summary>
    public void ShowItemPurchasePanel(string item, bool purchase, string message = "")
    {
        itemToBuy = item;
        // For example, HARP with purchase true shows "Buy for 250 coins?"; with purchase false the
        // Buy button is hidden, so no charge can follow.
        textPurchaseItem.text = purchase ? "Buy for " + prices[item] + " coins?" : message;
        buttonBuy.SetActive(purchase);
        purchaseItemPanel.SetActive(true);
        isPurchaseItemPanelOpen = true;
    }

    public void OnButton_Buy()
    {
        PlayButtonSound();
        // DecreaseCoins either spends the coins and refreshes the coin text or changes nothing;
        // only on success is the item marked under the key IsBought reads.
        if (Wallet.instance.DecreaseCoins(prices[itemToBuy]))
        {
            PlayerPrefs.SetInt(itemToBuy + "bought", 1);
            OnButton_ClosePurchasePanel();
        }
        else
        {
            // The panel stays open with Buy hidden, so the player can only close it, and the item
            // stays unbought.
            textPurchaseItem.text = "You do not have enough coins";
            buttonBuy.SetActive(false);
        }
    }

    public void OnButton_ClosePurchasePanel()
    {
        purchaseItemPanel.SetActive(false);
        isPurchaseItemPanelOpen = false;
    }

    public bool IsBought(string item)
    {
        // A missing key reads 0, so every item starts unbought.
        return PlayerPrefs.GetInt(item + "bought") == 1;
    }
    #endregion

    #region Settings
    public void OnButton_Settings()
    {
        PlayButtonSound();
        isSettingsOpen = !isSettingsOpen;
        settingsPanel.SetActive(isSettingsOpen);
    }

    public void OnToggle_Sound(bool value)
    {
        // Nothing else needs to change here, because PlayButtonSound reads this key each time it
        // plays.
        PlayerPrefs.SetInt(Constants.SOUND, value ? 1 : 0);
    }

    public void OnToggle_Music(bool value)
    {
        PlayerPrefs.SetInt(Constants.MUSIC, value ? 1 : 0);
        // Music starts or stops at once, not at the next scene load.
        if (value)
        {
            AudioManager.instance.PlaySound();
        }
        else
        {
            AudioManager.instance.StopSound();
        }
    }
    #endregion

    /// <summary>
    /// Opens or closes the potion cabinet, showing the potions the wheel unlocked.
    /// </summary>
    public void OnButton_PotionCabinet()
    {
        PlayButtonSound();
        isPotionCabinetOpen = !isPotionCabinetOpen;
        potionCabinet.SetActive(isPotionCabinetOpen);
        // Checked on every press, whether the cabinet opens or closes, so a potion unlocked since
        // the last press shows; a missing key hides it.
        potionHungry.SetActive(PlayerPrefs.GetInt(Constants.POTION_HUNGRY + "unlocked") == 1);
        potionEnergy.SetActive(PlayerPrefs.GetInt(Constants.POTION_ENERGY + "unlocked") == 1);
        potionMax.SetActive(PlayerPrefs.GetInt(Constants.POTION_MAX + "unlocked") == 1);
    }

    #region XP
    /// <summary>
    /// Shows the level and its progress; opens the level-completed panel when the level rose.
    /// </summary>
    public void RefreshXp()
    {
        ShowXp();
        // The panel opens only when GetXpLevel returns more than XpLevel's stored xpLevel field;
        // an equal or lower value leaves it shut.
        if (XpLevel.instance.GetXpLevel() > XpLevel.instance.xpLevel)
        {
            // Set before the panel is activated, so it applies from its first frame.
            levelCompletedPanel.GetComponent<LevelCompletePanel>().maxTimesSoundSouldPlay = 1;
            levelCompletedPanel.SetActive(true);
        }
    }

    private void ShowXp()
    {
        textXpLevel.text = XpLevel.instance.GetXpLevel().ToString();
        imageXpFill.fillAmount = XpLevel.instance.GetXpValue();
    }

    public void OnButton_XpLevel()
    {
        PlayButtonSound();
        // Toggles from the panel's own activeSelf, so this panel needs no flag.
        xpLevelPanel.SetActive(!xpLevelPanel.activeSelf);
    }

    public void OnButton_CloseLevelCompleted()
    {
        levelCompletedPanel.SetActive(false);
    }
    #endregion

    public void PlayButtonSound()
    {
        // The same SOUND key the settings toggle writes; 0 or a missing key means silent.
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            AudioManager.instance.source.PlayOneShot(AudioManager.instance.buttonClick);
        }
    }

    /// <summary>
    /// Pays the double-coins rewarded video: the balance is doubled.
    /// </summary>
    public void OnRewardVideoCompleted()
    {
        // Adds the current balance to itself, so 120 coins become 240; IncreaseCoins then
        // refreshes the coin text through UpdateUI.
        Wallet.instance.IncreaseCoins(PlayerPrefs.GetInt(Constants.COINS));
    }
}
