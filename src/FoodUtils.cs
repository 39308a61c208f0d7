using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kitchen food stock: eating takes one of the slot's food from its PlayerPrefs count.
/// </summary>
public class FoodUtils : MonoBehaviour
{
    public static FoodUtils instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The slot holds the Food; its count text shows the stock left, and an empty slot is hidden.
    /// </summary>
    public void CharacterAteFood(GameObject foodSlot)
    {
        string foodName = foodSlot.GetComponent<Food>().foodName;
        int count = Mathf.Max(PlayerPrefs.GetInt(foodName) - 1, 0);
        PlayerPrefs.SetInt(foodName, count);

        Text textCount = foodSlot.GetComponentInChildren<Text>();
        if (textCount != null)
            textCount.text = count.ToString();

        if (count == 0)
            foodSlot.SetActive(false);
    }
}
