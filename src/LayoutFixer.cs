/*
 * Sets the bottom padding of the attached HorizontalLayoutGroup by screen shape whenever its
 * RectTransform changes size.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutFixer : MonoBehaviour 
{
    private float width;

    private float height;

    private float aspectRatio;
    
	void Start () 
    {
    }   

    void Awake()
    {
        GetResolution();
    }

    void FixResolution()
    {
        GetResolution();

        // The ratio is height over width. A 1080x1920 portrait screen gives 1.78 and gets 5 units;
        // a ratio of 1.5 or less gets 2.
        if (aspectRatio > 1.5f)
        {
            GetComponent<HorizontalLayoutGroup>().padding.bottom = 5;
        }
        else
        {
            GetComponent<HorizontalLayoutGroup>().padding.bottom = 2;
        }
    }

    void GetResolution()
    {
        width = Screen.width;
        height = Screen.height;

        aspectRatio = height/width;
    }
    
    protected void OnRectTransformDimensionsChange()
    {
        FixResolution();
    }    
}
