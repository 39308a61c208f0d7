/*
 * Builds a grid of drop-target colliders over the puzzle image and counts correctly placed pieces.
 * When none are left, it pays rewards, unlocks the next puzzle and flashes the screen.
 * GenerateColliders must run before any piece is dropped, because PuzzlePiece looks up its target
 * at index pieceNumber - 1 and then calls ReportCorrectPiecePlaced. Update polls the count every
 * frame and starts FinishedGame at zero. The coroutine sets the count back to 100 so that it
 * starts only once per puzzle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleGameManager : MonoBehaviour
{
    //Public
    public SpriteRenderer srPuzzle;
    public GameObject[] Puzzle; //store the pieces of the puzzle
    /// <summary>
    /// Cloned once per grid cell; it needs a BoxCollider2D, which is read both as Collider2D and as
    /// BoxCollider2D.
    /// </summary>
    public GameObject piecePositioner;
    /// <summary>
    /// Its alpha is faded from 0 to 1 and back when a puzzle is finished.
    /// </summary>
    public SpriteRenderer flash;

    //Private
    GameObject positioner;
    /// <summary>
    /// 100 is the idle value that keeps Update from finishing the game before a puzzle is set up
    /// and after it ends.
    /// </summary>
    int numberOfPiecesLeft = 100;
    float energyToGive;

    [System.NonSerialized]
    public Collider2D[] positionColliders; //Store all the positionsPiece colliders

    int currentPlayingLevel;

    public void GenerateColliders(int rows, int collumns, int _currentPlayingLevel)
    {
        currentPlayingLevel = _currentPlayingLevel;
        // Two energy per piece: a 4 by 5 puzzle gives 20 pieces and 40 energy.
        numberOfPiecesLeft = rows * collumns;
        energyToGive = numberOfPiecesLeft * 2;

        //Destroy all the PositionPieceColliders if there is already some in the scene.
        if (positionColliders != null)
        {
            if (positionColliders.Length > 0)
            {
                for (int i = 0; i < positionColliders.Length; i++)
                {
                    Destroy(positionColliders[i].gameObject);
                }
            }
        }

        //Create a list of PositionCollider (the amount varies according to the number of pieces)
        positionColliders = new Collider2D[numberOfPiecesLeft];

        //Get the sizes of the puzzle
        float puzzleWidth = srPuzzle.bounds.size.x;
        float puzzleHeight = srPuzzle.bounds.size.y;

        //Set Initial Condition
        int posCounter = 1;
        // Cell centres are computed around the world origin from the sprite's size, so the grid
        // lines up while the puzzle sprite is centred there.
        float firstPositionX = (-(puzzleWidth / 2));
        float firstPositionY = (puzzleHeight / 2);
        float heigthForNewPosiition = puzzleHeight / rows;
        float widthForNewPosition = puzzleWidth / collumns;

        float colldierWidth;
        float collidterHeight;


        // Collider sizes come from the piece count, not from the cell size; any count not listed
        // gets 2.5 by 2.5.
        switch (numberOfPiecesLeft)
        {
            case 4:
                colldierWidth = 5.5f;
                collidterHeight = 7.5f;
                break;
            case 6:
                colldierWidth = 5.5f;
                collidterHeight = 7.5f;
                break;
            case 8:
                colldierWidth = 5.5f;
                collidterHeight = 7.5f;
                break;
            case 16:
                colldierWidth = 4.5f;
                collidterHeight = 4.5f;
                break;
            case 20:
                colldierWidth = 3.5f;
                collidterHeight = 4.5f;
                break;
            case 25:
                colldierWidth = 3.5f;
                collidterHeight = 3.5f;
                break;
            case 30:
                colldierWidth = 2.5f;
                collidterHeight = 3f;
                break;
            default:
                colldierWidth = 2.5f;
                collidterHeight = 2.5f;
                break;
        }

        //Create the Positions for the puzzle pieces and save the reference to being used
        for (int i = 1; i < (rows + 1); i++)
        {
            for (int j = 1; j < (collumns + 1); j++)
            {
                //If is first coll
                if (j == 1)
                {
                    //If is too first row
                    if (i == 1)
                    {
                        positioner = Instantiate(piecePositioner, new Vector3(firstPositionX + (widthForNewPosition / 2), firstPositionY - (heigthForNewPosiition / 2), 0), Quaternion.identity);
                        positionColliders[posCounter - 1] = positioner.GetComponent<Collider2D>();
                        positioner.name = "position" + (posCounter++);
                        positioner.GetComponent<BoxCollider2D>().size = new Vector2(colldierWidth, collidterHeight);
                    }
                    else //Not first row
                    {
                        positioner = Instantiate(piecePositioner, new Vector3(firstPositionX + (widthForNewPosition / 2), firstPositionY - (i * heigthForNewPosiition) + (heigthForNewPosiition / 2), 0), Quaternion.identity);
                        positionColliders[posCounter - 1] = positioner.GetComponent<Collider2D>();
                        positioner.name = "position" + (posCounter++);
                        positioner.GetComponent<BoxCollider2D>().size = new Vector2(colldierWidth, collidterHeight);
                    }
                }
                else //Not first column
                {
                    //If is too first row
                    if (i == 1)
                    {
                        positioner = Instantiate(piecePositioner, new Vector3(firstPositionX + (j * widthForNewPosition) - (widthForNewPosition / 2), firstPositionY - (heigthForNewPosiition / 2), 0), Quaternion.identity);
                        positionColliders[posCounter - 1] = positioner.GetComponent<Collider2D>();
                        positioner.name = "position" + (posCounter++);
                        positioner.GetComponent<BoxCollider2D>().size = new Vector2(colldierWidth, collidterHeight);
                    }
                    else //Not first row
                    {
                        positioner = Instantiate(piecePositioner, new Vector3(firstPositionX + (j * widthForNewPosition) - (widthForNewPosition / 2), firstPositionY - (i * heigthForNewPosiition) + (heigthForNewPosiition / 2), 0), Quaternion.identity);
                        positionColliders[posCounter - 1] = positioner.GetComponent<Collider2D>();
                        positioner.name = "position" + (posCounter++);
                        positioner.GetComponent<BoxCollider2D>().size = new Vector2(colldierWidth, collidterHeight);
                    }
                }
            }
        }
    }


    //Called by the PuzzlePiece, when one is correctly placed
    public void ReportCorrectPiecePlaced()
    {
        numberOfPiecesLeft--;
    }



    void Update()
    {
        if (numberOfPiecesLeft == 0)
        {
            StartCoroutine(FinishedGame());
        }
    }

    IEnumerator FinishedGame()
    {
        //Play Sound
        PuzzleSound.instance.PlaySound(PuzzleSound.instance.finishedPuzzle);

        // Coins and XP are only paid while living-room energy is below 95, but the energy is
        // always added. Coins are energy / 4, floored and clamped to 1..10: 40 energy pays 10
        // coins, and 8 energy pays 2.
        if (PlayerPrefs.GetFloat(Constants.LIVINGROOM_ENERGY) < 95)
        {
            int coinsToGive = Mathf.Clamp(Mathf.FloorToInt(energyToGive / 4), 1, 10);
            Wallet.instance.IncreaseCoins(coinsToGive, Wallet.instance.coinStartPosition);
            XpLevel.instance.IncreaseXpValue(coinsToGive);
        }
        EnergyHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, energyToGive);
        // The next level is unlocked and the current one marked solved before the UI refreshes its
        // list.
        PlayerPrefs.SetInt(Constants.PUZZLE_UNLOCKED + (currentPlayingLevel + 1).ToString(), 1);
        PlayerPrefs.SetInt(Constants.PUZZLE_SOLVED + currentPlayingLevel.ToString(), 1);
        PuzzleUIManager.instance.UnlockPuzzles();

        // This is reset before the first yield, so the next Update cannot start a second
        // coroutine.
        numberOfPiecesLeft = 100; //To prevent the Finishing loop

        //Wait a moment
        yield return new WaitForSeconds(.2f);

        //Make it opaque
        float alphaValue = 0;
        // Steps of 0.05 take about 20 waits each way, and each wait lasts at least one frame.
        while (alphaValue < 1)
        {
            flash.color = new Color(1, 1, 1, alphaValue);
            alphaValue += 0.05f;
            yield return new WaitForSeconds(.01f);
        }
        // Snaps to exactly opaque, since the float steps can stop just short of or past 1.
        flash.color = new Color(1, 1, 1, 1);

        //Go back to transparent
        while (alphaValue > 0)
        {
            flash.color = new Color(1, 1, 1, alphaValue);
            alphaValue -= 0.05f;
            yield return new WaitForSeconds(.01f);
        }
        flash.color = new Color(1, 1, 1, 0);
    }

}
