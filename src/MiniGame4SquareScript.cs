/*
 * Holds one tile's state (its position id, paired image id and matched flag) and maps an image id
 * to the tile's sprite. Each tile also handles its own clicks and passes a hit on an unmatched
 * tile to the game manager.
 */
using UnityEngine;

public class MiniGame4SquareScript : MonoBehaviour
{
    /*======================================================
    CLASS        : MiniGame4SquareScript
    DESCRIPTION  : Handles square and set image to square
    =======================================================*/

    public enum IMAGEID
    {
        Default = 0,
        ImageId1 = 1,
        ImageId2 = 2,
        ImageId3 = 3,
        ImageId4 = 4,
        ImageId5 = 5,
        ImageId6 = 6,
        ImageId7 = 7,
        ImageId8 = 8,
        ImageId9 = 9,
    }

    //global variables 
    public int SquareId;

    /// <summary>
    /// Default (0) marks a square that has no partner yet during pairing.
    /// </summary>
    public IMAGEID ImageId;

    public bool isOccupied;
    /// <summary>
    /// True once the square is matched; it blocks clicks and counts toward the end of the game.
    /// </summary>
    public bool isDisplayed;

    //to store the images we need
    public Sprite ImageId0;
    public Sprite ImageId1;
    public Sprite ImageId2;
    public Sprite ImageId3;
    public Sprite ImageId4;
    public Sprite ImageId5;
    public Sprite ImageId6;
    public Sprite ImageId7;
    public Sprite ImageId8;
    public Sprite ImageId9;
    

    /// <summary>
    /// Returns the sprite for an id from 0 to 9, where 0 is the face-down image. Any other id gives
    /// null.
    /// </summary>
    public Sprite SetSprite(int imageID)
    {
        switch (imageID)
        {
            case 1:
                return ImageId1;
            case 2:
                return ImageId2;
            case 3:
                return ImageId3;
            case 4:
                return ImageId4;
            case 5:
                return ImageId5;
            case 6:
                return ImageId6;
            case 7:
                return ImageId7;
            case 8:
                return ImageId8;
            case 9:
                return ImageId9;
            case 0:
                return ImageId0;
            default:
                return null;
        }

    }

    void Start ()
    {
        isDisplayed = false;
    }
	
	void Update ()
    {
        // Every tile runs this raycast on the same click. Only the tile whose position equals the
        // hit collider's position reacts, so one click reaches one tile.
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Physics.Raycast only hits 3D colliders.
            if (Physics.Raycast(ray, out hit))
            {
                if ((hit.collider != null) && ((hit.collider).transform.tag).Equals(gameObject.tag))
                {
                    //square is touched
                    if ((hit.collider.transform.position).Equals(transform.position) && (isDisplayed == false))
                    {
                        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.squareTouch);

                        MiniGame4GameManager.instance.SquareTouched(this.transform.gameObject);
                    }
                }
            }
        }


    }

}
