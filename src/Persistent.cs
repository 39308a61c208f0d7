/*
 * Keeps one object alive across scene loads so the picture number picked in the select scene
 * reaches the paint scene, where Painter reads it.
 */
using UnityEngine;

public class Persistent : MonoBehaviour
{
    public const string IMAGEPREFIX = "ColoringBook/Image";
    public const string WHITESUFFIX = "White";
    public const string SELECT_SCENE_NAME = "ColoringBookSelect";
    public const string PAINT_SCENE_NAME = "ColoringBookPaint";
    public static readonly string MAIN_MENU_SCENE_NAME = Constants.MINIGAMES;

    public static Persistent instance;
    // Static, so a duplicate found by name before it is destroyed still sets the picture.
    public static int selectedImage = 1;

    void Awake()
    {
        // A later copy destroys itself, so instance stays the first object and only that one is
        // kept across loads.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetSelectedImageAndPaint(int imageNumber)
    {
        selectedImage = imageNumber;
        MyUtils.ChangeScene(PAINT_SCENE_NAME);
    }
}
