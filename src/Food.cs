/*
 * Holds a food item's name, price and energy amount; the shop adds this component to each item
 * button with AddComponent and fills it through initializeFood.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public int price;
    public int energyFillAmount;
    public string foodName;

    public Food(string _foodName, int _price, int _energyFillAmount)
    {
        foodName = _foodName;
        price = _price;
        energyFillAmount = _energyFillAmount;
    }

    public void initializeFood(string _foodName, int _price, int _energyFillAmount)
    {
        foodName = _foodName;
        price = _price;
        energyFillAmount = _energyFillAmount;
    }


}
