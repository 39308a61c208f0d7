/*
 * ScriptableObject asset that stores a list of food entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryFoodList : ScriptableObject 
{
	public List<InventoryFood> itemList;
}
