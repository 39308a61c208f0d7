using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Furniture upgrade window of a room: opens and closes it, and buys the decoration picked in it.
/// Decorations are indices into the room's items of the furniture catalogue; a bought one is placed
/// under the room object its objectParentName names, and placed again when the room loads.
/// </summary>
public class FurnitureUtils : MonoBehaviour
{
    public static FurnitureUtils instance;

    public GameObject furnitureWindow;
    public InventoryItemList inventoryList;

    // The catalogue items of this room (the tutorial's tour furnishes the living room).
    public List<InventoryItem> roomItems;

    // Set when the player taps a decoration; the tutorial waits on it.
    public bool tutorial;

    InventoryItem selectedItem;

    void Awake()
    {
        instance = this;
        furnitureWindow.SetActive(false);
        string room = SceneManager.GetActiveScene().name == Constants.TUTORIAL ? Constants.LIVINGROOM : SceneManager.GetActiveScene().name;
        roomItems = inventoryList.itemList.FindAll(item => item.sceneName == room);
        foreach (InventoryItem item in roomItems)
            if (PlayerPrefs.GetString("Furniture_" + item.sceneName + "_" + item.objectParentName) == item.itemName)
                PlaceDecoration(item);
    }

    public void toggleFurnituresWindow()
    {
        bool open = !UIButtonHandler.instance.isFurnitureUpgradeWindowOpen;
        furnitureWindow.SetActive(open);
        UIButtonHandler.instance.isFurnitureUpgradeWindowOpen = open;
    }

    public void OnButton_Decoration(int index)
    {
        selectedItem = roomItems[index];
        tutorial = true;
    }

    /// <summary>
    /// Buys the picked decoration, unless it is owned already, and places it.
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
            PlaceDecoration(selectedItem);
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "You do not have enough coins");
        }
    }

    /// <summary>
    /// Puts the item's prefab under its parent object in place of what was there, and saves it as
    /// that parent's choice in the room.
    /// </summary>
    void PlaceDecoration(InventoryItem item)
    {
        Transform parent = GameObject.Find(item.objectParentName).transform;
        for (int i = 0; i < parent.childCount; i++)
            Destroy(parent.GetChild(i).gameObject);
        Instantiate(Resources.Load("Textures/Furnitures/" + item.sceneName + "/" + item.objectParentName + "/Prefabs/" + item.itemName), parent);
        PlayerPrefs.SetString("Furniture_" + item.sceneName + "_" + item.objectParentName, item.itemName);
    }
}
