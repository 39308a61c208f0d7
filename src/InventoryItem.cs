/*
 * Serializable furniture entry. LevelsRoom lists it when requiredLevelToUnlock equals a level and
 * builds its prefab resource path from sceneName, objectParentName and itemName.
 */
using UnityEngine;

[System.Serializable]
public class InventoryItem  
{
	public int requiredLevelToUnlock, price;
	public string itemName = "New item";
	public string sceneName, objectParentName;

	public InventoryItem()
	{

	}

	public InventoryItem(string _sceneName, int _requiredLevelToUnlock, int _price, string _itemName, string _objectParentName)
	{
		itemName = _itemName;
		requiredLevelToUnlock = _requiredLevelToUnlock;
		price = _price;
		sceneName = _sceneName;
		objectParentName = _objectParentName;
	}
}
