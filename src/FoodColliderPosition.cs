/*
 * Places the food collider at a fixed local height on start, slightly higher (1.877 instead of
 * 1.761) once the stored XP level reaches the grown-up threshold.
 */
using UnityEngine;

public class FoodColliderPosition : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) < Constants.GROWNUP_LEVEL_THRESHOLD)
        {
            gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, 1.761f, 0);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1.877f, 0f);
        }
    }
}
