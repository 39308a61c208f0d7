/*
 * ScriptableObject asset holding the wardrobe entries that LevelsRoom searches.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryWardrobeList : ScriptableObject 
{
	public List<InventoryWardrobe> itemList;
}
