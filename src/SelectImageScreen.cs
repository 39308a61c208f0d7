/*
 * Builds the picture list at scene start. For each numbered picture it loads the white texture
 * from Resources and shows it as a thumbnail. An unlocked picture gets a click handler that passes
 * its number to Persistent, and a locked one shows its overlay instead. Escape or the home button
 * returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class SelectImageScreen : MonoBehaviour {

    public Transform content;
    public GameObject imagePrefab;
    public float scaleFactor;
    public int numImages;

    Persistent persistent;
	// Use this for initialization
	void Start () {
        persistent = GameObject.Find("Persistent").GetComponent<Persistent>();
        for (int i = 1; i <= numImages; i++)
        {
            // The loop variable is shared by every lambda, so each click handler captures this
            // per-pass copy; without it every button would pass numImages + 1.
            int imageNumber = i;
            GameObject newElement = Instantiate(imagePrefab, content);
            newElement.transform.localScale = Vector3.one;
            Texture2D newTexture = ((Resources.Load(Persistent.IMAGEPREFIX + i.ToString()+ Persistent.WHITESUFFIX)) as Texture2D);
			
			newTexture.Compress (false);
			
            // The sprite rectangle starts at the texture's origin and must fit inside it, so each
            // texture needs at least 720 × scaleFactor by 1200 × scaleFactor pixels.
            Sprite sprite = Sprite.Create(newTexture, new Rect(0, 0, 720f * scaleFactor, 1200f * scaleFactor), new Vector2(0, 0));
            newElement.transform.GetChild(0).GetComponent<Image>().sprite = sprite;

            // With level 0 the test reads 0 > i - 6, which holds for pictures 1 to 5 only, so
            // those five are clickable and the rest show the second child.
            if (XpLevel.instance.GetXpLevel()  > (i - 1) - 5)
            {
                newElement.transform.GetChild(1).gameObject.SetActive(false);
                newElement.GetComponent<Button>().onClick.AddListener(() => 
				{ ColoringBookAudioManager.instance.PlaySound(ColoringBookAudioManager.instance.hint); GoToColoring(imageNumber); });
            }
            else
            {
                newElement.transform.GetChild(1).gameObject.SetActive(true);
            }
			
			newTexture = null;
        }
		
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
    }

    void GoToColoring(int imageNumber)
    {
        persistent.SetSelectedImageAndPaint(imageNumber);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			ColoringBookAudioManager.instance.PlaySound(ColoringBookAudioManager.instance.hint);
            MyUtils.ChangeScene(Persistent.MAIN_MENU_SCENE_NAME);
        }
    }	

	public void GoHome()
	{
		ColoringBookAudioManager.instance.PlaySound(ColoringBookAudioManager.instance.hint);
		MyUtils.ChangeScene(Persistent.MAIN_MENU_SCENE_NAME);
	}

    void LoadTextureToImage(Image image, Texture texture)
    {
    }
}
