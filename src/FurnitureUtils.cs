using UnityEngine;

/// <summary>
/// Furniture upgrade window of a room: opens and closes it, and buys or places the decoration
/// picked in it. Decorations are indices into the furniture catalogue.
/// </summary>
public class FurnitureUtils : MonoBehaviour
{
    public static FurnitureUtils instance;

    public GameObject furnitureWindow;
    public InventoryItemList inventoryList;

    // Set when the player taps a decoration; the tutorial waits on it.
    public bool tutorial;

    InventoryItem selectedItem;

    void Awake()
    {
        instance = this;
        furnitureWindow.SetActive(false);
    }

    public void toggleFurnituresWindow()
    {
        bool open = !UIButtonHandler.instance.isFurnitureUpgradeWindowOpen;
        furnitureWindow.SetActive(open);
        UIButtonHandler.instance.isFurnitureUpgradeWindowOpen = open;
    }

    public void OnButton_Decoration(int index)
    {
        selectedItem = inventoryList.itemList[index];
        tutorial = true;
    }

    /// <summary>
    /// Places the picked decoration, paying its price first if it is not owned yet.
    /// </summary>
    public void OnButton_Buy()
    {
        if (selectedItem == null)
            return;

        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) / 100 < selectedItem.requiredLevelToUnlock)
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Reach Level " + selectedItem.requiredLevelToUnlock);
            return;
        }

        string ownedKey = "Furniture_" + selectedItem.itemName;
        if (PlayerPrefs.GetInt(ownedKey) == 1 || Wallet.instance.DecreaseCoins(selectedItem.price))
        {
            PlayerPrefs.SetInt(ownedKey, 1);
            PlayerPrefs.SetString("Furniture_" + selectedItem.sceneName + "_" + selectedItem.objectParentName, selectedItem.itemName);
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "You do not have enough coins");
        }
    }
}
