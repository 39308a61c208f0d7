/*
 * Handles the kitchen scene's buttons. One toggles the furniture window, one loads the food shop
 * scene and one forwards to the shared potion cabinet handler. Start publishes the component as
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KitchenRoom : MonoBehaviour 
{
    public static KitchenRoom instance;

    public GameObject colliderRange;

    public GameObject panelButtons;

    // Use this for initialization
    void Start () 
    {
        instance = this;
    }

    public void OnButton_FurnitureButton()
    {
        FurnitureUtils.instance.toggleFurnituresWindow ();
    }

    public void OnButton_FoodShop()
    {
        SceneManager.LoadScene (Constants.FOOD_SHOP);
    }

    public void OnButton_PotionShop()
    {
        UIButtonHandler.instance.OnButton_PotionCabinet ();
    }
}
