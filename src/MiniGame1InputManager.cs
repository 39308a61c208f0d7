/*
 * Turns touches into either on-screen button presses or player steering. Each touch is tested at
 * its world position with a zero-length Physics2D raycast. A collider tagged Button is nudged down
 * and kept in button, while a touch on empty space tells MiniGame1PlayerManager to start input.
 * Sliding off the button or lifting the finger puts the button back; lifting with no button held
 * stops player input. The first touch the component sees is ignored and only arms it for later
 * touches.
 */
using UnityEngine;

public class MiniGame1InputManager : MonoBehaviour
{
    public MiniGame1GUIManager guiManager;
    public MiniGame1PlayerManager playerManager;
    /// <summary>
    /// -1 sets every bit, so the raycast hits colliders on all layers unless set otherwise.
    /// </summary>
    public LayerMask mask = -1;

    RaycastHit2D hit;
    Vector3 inputPos;
    Vector3 tempPos;
    Transform button;
    /// <summary>
    /// Starts true so the first touch does nothing; only the end of that touch clears it.
    /// </summary>
    private bool isFirstTouch = true;

    void Update()
    {
        GetTouches();
    }

    /// <summary>
    /// Unused: Handles the left mouse press/click
    /// </summary>
    void GetClicks()
    {
        //Get position of touch/click in the world
        inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        inputPos.z = 0f;
        //Raycast
        hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), .1f, mask);

        if (Input.GetMouseButtonDown(0))
        {   
            if (!isFirstTouch)
            {          
                //Check if hit is empty and whether it has hit something
                if (hit.collider != null)
                {
                    //if yes, check if it's a button
                    ButtonPressed(hit.transform);
                }
                else
                {
                    playerManager.UpdateInput(true);
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (hit.collider == null && button)
            {
                ButtonReleased();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (!isFirstTouch)
            {
                if (button)
                {
                    ButtonReleased();
                }
                else
                {
                    playerManager.UpdateInput(false);
                }
            }
            else
            {
                isFirstTouch = false;
            }
        }
    }

    /// <summary>
    /// Handles the screen touch event
    /// </summary>
    void GetTouches()
    {
        foreach (Touch t in Input.touches)
        {
            //Get position of touch/click in the world
            inputPos = Camera.main.ScreenToWorldPoint(t.position);
            inputPos.z = 0f;            

            // On a press, empty space starts player input and a Button-tagged collider is pushed
            // down. Any other collider does neither.
            if (t.phase == TouchPhase.Began)
            {
                //Press
                if (!isFirstTouch)
                {
                    //Raycast
                    hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), .1f, mask);

                    //Check if hit is empty and whether it has hit something
                    if (hit.collider != null)
                    {
                        //if yes, check if it's a button
                        ButtonPressed(hit.transform);
                    }
                    else
                    {
                        playerManager.UpdateInput(true);
                    }
                }
            }
            else if (t.phase == TouchPhase.Moved)
            {
                //Raycast
                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), .1f, mask);
                //Check if hit is empty, if not, set the hit object
                if (hit.collider == null && button)
                {
                    //if hit a button, call the button click function
                    ButtonReleased();
                }
            }
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                //Release / unpress
                if (!isFirstTouch)
                {
                    //if yes, check whether the released button or character movement
                    if (button)
                    {
                        // Lifting while a button is held only puts the button back and leaves
                        // player input unchanged.
                        ButtonReleased();
                    }
                    else
                    {
                        // Stops the player input started by a press on empty space.
                        playerManager.UpdateInput(false);
                    }
                }
                else
                {
                    // The first touch only arms the component, so whatever it pressed never steers
                    // the player.
                    isFirstTouch = false;
                }
            }
        }
    }

    /// <summary>
    /// Checks whether the touch hit a button
    /// </summary>
    void ButtonPressed(Transform hitTransform)
    {
        //Check if collider object is tagged as Button, if not exit the method
        if (hitTransform.tag != "Button")
        {
            // Untagged colliders leave button unset, so the later release takes the player-input
            // path.
            return;
        }

        // The button drops 0.05 world units as press feedback, and ButtonReleased undoes the drop.
        button = hitTransform.transform;
        tempPos = button.position;
        tempPos.y -= 0.05f;
        button.position = tempPos;
    }

    /// <summary>
    /// Releases the button to call button click function
    /// </summary>
    void ButtonReleased()
    {
        // Raises the button by the same 0.05 and clears button, so each press must be matched by
        // exactly one release or the button drifts.
        tempPos = button.position;
        tempPos.y += 0.05f;
        button.position = tempPos;
        button = null;
    }
}
