/*
 * Lets the player drag a door object sideways. Pulling it past x -7.5 slides it shut to -15.5 and
 * then calls ToiletRoom.UseToilet, which later calls GetOutOfToilet to reset it. Dragging works
 * only while bathroom energy is below 95, the furniture window is closed, no diaper change is
 * running and blockUser is clear. Releasing the door short of the threshold starts a coroutine
 * that slides it back to its start x, and a new press cancels that coroutine. The flags isInToilet
 * and blockUser are shared by the mouse handlers, Update and the coroutines.
 */
using System.Collections;
using UnityEngine;

public class ToiletDoor : MonoBehaviour
{
    public static ToiletDoor instance;
    Vector3 startPosition;
    bool isInToilet;

    bool blockUser;

    Coroutine returnDoorCoroutine;

    bool isCoroutineActive;
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        startPosition = transform.position;
    }

    private void OnMouseDrag()
    {
        if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 95)
        {
            if (!ToiletRoom.instance.furnitureUpradeWindow.activeSelf && !ToiletRoom.instance.isChangingDiaper && !blockUser)
            {
                if (isInToilet)
                    return;

                Vector3 mousePosition = Input.mousePosition;
                mousePosition.z = Camera.main.nearClipPlane;
                Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
                objPosition.z = gameObject.transform.position.z;
                // The world x under the cursor is multiplied by 12, so the door moves 12 times as
                // far as the pointer, while y stays fixed.
                objPosition.x = objPosition.x * 12f;
                objPosition.y = transform.position.y;
                gameObject.transform.position = objPosition;
            }
        }
        else {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Cant use toilet anymore");
        }
    }

    private void OnMouseDown()
    {
        if (returnDoorCoroutine != null)
        {
            StopCoroutine(returnDoorCoroutine);
        }
    }

    private void OnMouseUp()
    {
        if (!isInToilet)
        {
            // The coroutine's first step sets blockUser before the next line runs, so the flag
            // ends up cleared either way.
            returnDoorCoroutine = StartCoroutine(ReturnDoorToStart());
        }
        blockUser = false;
    }

    private void Update()
    {
        if (!ToiletRoom.instance.furnitureUpradeWindow.activeSelf)
        {
            // Clamps the door so it never moves left of -15.5.
            if (transform.position.x < -15.5)
            {
                transform.position = new Vector3(-15.5f, transform.position.y, transform.position.z);
            }
            // GoInsideToilet sets isInToilet in its first step, before yielding, so this starts
            // only one slide per closing.
            if (transform.position.x < -7.5 && !isInToilet)
            {
                StartCoroutineGoInsideToilet();
            }
            // Pulling the door back right of -6.5 while inside snaps it shut again and blocks
            // further dragging until release.
            if (transform.position.x > -6.5 && isInToilet)
            {
                blockUser = true;
                transform.position = new Vector3(-15.5f, transform.position.y, transform.position.z);
            }
        }
    }

    public void StartCoroutineGoInsideToilet()
    {
        StartCoroutine(GoInsideToilet());
    }

    IEnumerator ReturnDoorToStart()
    {
        blockUser = true;
        if (transform.position.x < startPosition.x)
        {
            // Moves 0.4 per step and can overshoot by up to one step. From -5 toward a start of 0,
            // it takes 13 steps and stops at 0.2.
            while (transform.position.x < startPosition.x)
            {
                transform.position += new Vector3(.4f, 0, 0);
                yield return new WaitForSeconds(0.01f);
            }
        }
        else
        {
            while (transform.position.x > startPosition.x)
            {
                transform.position += new Vector3(-.4f, 0, 0);
                yield return new WaitForSeconds(0.01f);
            }
        }
    }
    IEnumerator GoInsideToilet()
    {
        isInToilet = true;
        blockUser = true;
        yield return new WaitForEndOfFrame();

        // Steps of 0.2 can pass -15.5 slightly, and Update's clamp then pulls the door back to
        // -15.5.
        while (transform.position.x > -15.5f)
        {
            transform.position += new Vector3(-.2f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
        ToiletRoom.instance.UseToilet();
    }

    /// <summary>
    /// Called by ToiletRoom after the visit. It puts the door back at its start and clears
    /// isInToilet so the door can close again.
    /// </summary>
    public void GetOutOfToilet()
    {
        isInToilet = false;
        blockUser = true;
        transform.position = startPosition;
    }

    /// <summary>
    /// The guard flag stops repeated presses from stacking slides. Because -12 lies past the -7.5
    /// threshold, Update starts GoInsideToilet once the door crosses it.
    /// </summary>
    public void OnButton_ToiletSeat()
    {
        if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 95)
        {
            if (!isCoroutineActive)
            {
                StartCoroutine(ToiletSeatCoroutine());
            }
        }
        else
        {
            UIButtonHandler.instance.ShowItemPurchasePanel("", false, "Cant use toilet anymore");
        }
    }

    IEnumerator ToiletSeatCoroutine()
    {
        isCoroutineActive = true;
        while (transform.position.x > -12)
        {
            transform.position += new Vector3(-.25f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
        isCoroutineActive = false;
    }

}
