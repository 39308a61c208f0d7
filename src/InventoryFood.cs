/*
 * Serializable food entry holding an id, price, energy filled, sprite, name and category; the
 * empty constructor leaves every field at its default.
 */
using UnityEngine;

[System.Serializable]
public class InventoryFood  
{
	public int foodId;
	public int price;
	public int energyFillAmount;
	public Sprite spriteFood;
	public string foodName;
	public string foodCategory;

	public InventoryFood(int _foodId, int _price, int _energyToFillAmount, Sprite _spriteFood, string _foodName, string _foodCategory)
	{
		foodId = _foodId;
		price = _price;
		energyFillAmount = _energyToFillAmount;
		spriteFood = _spriteFood;
		foodName = _foodName;
		foodCategory = _foodCategory;
	}

	public InventoryFood()
	{

	}
}
