/*
 * Lets a puzzle piece be dragged with the mouse and snaps it into its cell when it is released
 * over that cell. pieceNumber picks the cell collider at index pieceNumber - 1 in the manager's
 * positionColliders, so numbering starts at 1 and follows the grid's row order. A correct drop
 * tweens the piece into place, locks it and reports to the manager. ResetPosition returns the
 * piece to its saved start.
 */
using UnityEngine;

public class PuzzlePiece : MonoBehaviour
{
    //Public
    public int pieceNumber;


    //Private
    Vector3 myTouchposition;
    bool isInPosition = false;
    bool updatePosition = false;
    public PuzzleGameManager puzzleGameManager;
    /// <summary>
    /// OnMouseUp tests this last drag point (the grab point until the piece is dragged), not the
    /// release point.
    /// </summary>
    Vector3 newPos; //Used for creating an offset in the piece to the touchArea
    Vector3 originalPosition;

    private void Start()
    {
        originalPosition = transform.position;
        isInPosition = false;
    }

    public void SetOriginalPosition()
    {
        originalPosition = transform.position;
    }

    private void OnMouseDown()
    {
        PuzzleSound.instance.PlaySound(PuzzleSound.instance.pickedUp);

        Vector3 myPosition = Camera.main.WorldToScreenPoint(transform.position);
        myTouchposition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, myPosition.z));
        newPos = myTouchposition;

        GetComponent<Collider2D>().enabled = false;
        // Raised by one while held; OnMouseUp lowers it again.
        GetComponent<SpriteRenderer>().sortingOrder += 1; //Take it on Top
    }

    private void OnMouseUp()
    {
        GetComponent<Collider2D>().enabled = true;
        GetComponent<SpriteRenderer>().sortingOrder -= 1; //Restore Position

        if (puzzleGameManager.positionColliders[pieceNumber - 1].OverlapPoint(newPos))
        {
            PuzzleSound.instance.PlaySound(PuzzleSound.instance.correctPlacement);

            isInPosition = true;

            iTween.MoveTo(gameObject, puzzleGameManager.positionColliders[pieceNumber - 1].transform.position, .5f);
            GetComponent<Collider2D>().enabled = false;
            // After placement the net change is -1, so placed pieces sit below loose ones;
            // ResetPosition adds the 1 back.
            GetComponent<SpriteRenderer>().sortingOrder -= 1; //To stay behind the pieces that were already put
            puzzleGameManager.ReportCorrectPiecePlaced();
        }
    }

    private void OnMouseDrag()
    {

        if (!isInPosition)
        {
            Vector3 myPosition = Camera.main.WorldToScreenPoint(transform.position);
            newPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, myPosition.z));

            // The piece only follows once the pointer drifts more than 0.02 from the grab point,
            // so a plain click does not jump its centre to the cursor.
            if (Vector3.Distance(newPos, myTouchposition) > 0.02f)
            {
                transform.position = newPos;
            }
        }
    }

    public void ResetPosition()
    {
        transform.position = originalPosition;
        isInPosition = false;
        GetComponent<Collider2D>().enabled = true;
        GetComponent<SpriteRenderer>().sortingOrder += 1; //Restore Position
    }

}
