using UnityEngine;

/// <summary>
/// Furniture upgrade window of a room: opens and closes it, and buys the decoration picked in it.
/// Decorations are indices into the furniture catalogue.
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
    /// Buys the picked decoration, unless it is owned already.
    /// </summary>
    public void OnButton_Buy()
    {
        if (selectedItem == null)
            return;

        if (XpLevel.instance.GetXpLevel() < selectedItem.requiredLevelToUnlock)
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Reach Level " + selectedItem.requiredLevelToUnlock);
            return;
        }

        string ownedKey = "Furniture_" + selectedItem.itemName;
        if (PlayerPrefs.GetInt(ownedKey) == 1 || Wallet.instance.DecreaseCoins(selectedItem.price))
        {
            PlayerPrefs.SetInt(ownedKey, 1);
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "You do not have enough coins");
        }
    }
}
