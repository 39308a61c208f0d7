using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kitchen food stock: eating takes one of the slot's food from its PlayerPrefs count.
/// </summary>
public class FoodUtils : MonoBehaviour
{
    public static FoodUtils instance;

    // The kitchen's food slots, each holding a Food.
    public GameObject[] foodSlots;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (GameObject foodSlot in foodSlots)
            ShowStock(foodSlot, PlayerPrefs.GetInt(foodSlot.GetComponent<Food>().foodName));
    }

    public void CharacterAteFood(GameObject foodSlot)
    {
        string foodName = foodSlot.GetComponent<Food>().foodName;
        int count = Mathf.Max(PlayerPrefs.GetInt(foodName) - 1, 0);
        PlayerPrefs.SetInt(foodName, count);
        ShowStock(foodSlot, count);
    }

    /// <summary>
    /// The slot holds the Food; its count text shows the stock left, and an empty slot is hidden.
    /// </summary>
    void ShowStock(GameObject foodSlot, int count)
    {
        foodSlot.GetComponentInChildren<Text>().text = count.ToString();

        if (count == 0)
            foodSlot.SetActive(false);
    }
}
