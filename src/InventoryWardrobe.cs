/*
 * Serializable wardrobe entry with unlock level, price and name. LevelsRoom shows it at its unlock
 * level and picks the reward icon from wardrobeType, falling back to the outfit icon.
 */
using UnityEngine;

[System.Serializable]
public class InventoryWardrobe  
{
	public int requiredLevelToUnlock, price;
	public string itemName = "New item";
	public string wardrobeType;
	public bool hasWings, hasOutfitPrefab;

	public InventoryWardrobe()
	{

	}

	public InventoryWardrobe(int _requiredLevelToUnlock, int _price,string _itemName, string _wardrobeType, bool _hasWings, bool _hasOutfitPrefab)
	{
		itemName = _itemName;
		requiredLevelToUnlock = _requiredLevelToUnlock;
		price = _price;
		wardrobeType = _wardrobeType;
		hasWings = _hasWings;
		hasOutfitPrefab = _hasOutfitPrefab;
	}
}
