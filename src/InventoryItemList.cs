/*
 * ScriptableObject asset holding the furniture entries that LevelsRoom searches.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryItemList : ScriptableObject 
{
	public List<InventoryItem> itemList;
}
