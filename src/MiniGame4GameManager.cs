/*
 * Runs one round of the memory game: it lays out a 5-row grid of face-down tiles, gives each tile
 * a partner with the same image, shows them briefly as a hint, and then judges each pair the
 * player flips. The UI manager sets the static GameMode and then calls InitializeGameScene. That
 * call builds the squares, pairs their image ids and starts the hint coroutines. Each square's own
 * click handler calls SquareTouched, which starts Match or NoMatch. The isAnimationSart flag
 * blocks input while a hint or a reveal is playing. When every square is marked displayed, the
 * best score is saved and the UI is told the game was won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame4GameManager : MonoBehaviour
{
    /*====================================================
    CLASS        : MiniGame4GameManager
    DESCRIPTION  : handles the game flow of mini game 4
    ====================================================*/

    public static MiniGame4GameManager instance;

    public Text timerText;
    public Text scoreText;
    public Text highScoreText;

    /// <summary>
    /// Read by InitializeSquares for the column count, by hideHintSquares for the hint length, and
    /// to build the per-difficulty high-score key, so it must be set before InitializeGameScene
    /// runs.
    /// </summary>
    public static GAMEMODE GameMode; //gamemode value will set from ui manager

    public GameObject SquareLayer;
    public GameObject SquarePrefb;

    public ParticleSystem particle1; //particles for rows
    public ParticleSystem particle2; //particles for columns

    public Sprite spriteBlank;

    /// <summary>
    /// Filled row by row, so index = row * columns + column and SquareId = index + 1;
    /// animateHintSquares relies on this order to slice out whole rows.
    /// </summary>
    List<GameObject> squaresList;

    /// <summary>
    /// The pending pick: FirstSquare waits for a partner, and both are cleared once Match or
    /// NoMatch finishes.
    /// </summary>
    GameObject FirstSquare;
    GameObject SecondSquare;

    /// <summary>
    /// Input lock: true during the hint and the one-second reveal after each pair, so SquareTouched
    /// ignores taps.
    /// </summary>
    bool isAnimationSart;

    /// <summary>
    /// Whole seconds counted by TimeCount since the tiles were hidden; it sets the points each
    /// match is worth.
    /// </summary>
    int timer;
    public int score;
    int highScore;
    int rows;
    int columns;
    float aspectRatio;

    public enum GAMEMODE
    {
        EASY = 1,
        MEDIUM,
        HARD
    }

    void Start ()
    {
        instance = this;

        // Height over width, e.g. 1920 by 1080 gives 1.78, which picks size 9.5; a ratio below 1.2
        // or at or above 3 keeps the camera's scene size.
        aspectRatio = (float)Screen.height / (float)Screen.width;

        //changing the camera size according the 
        //resolution of the mobile
        if (aspectRatio < 3.0f && aspectRatio >= 1.85f)
        {
            Camera.main.orthographicSize = 8.6f;
        }
        else if (aspectRatio < 1.85f && aspectRatio >= 1.65f)
        {
            Camera.main.orthographicSize = 9.5f;
        }
        else if (aspectRatio < 1.65f && aspectRatio >= 1.45f)
        {
            Camera.main.orthographicSize = 10.5f;
        }
        else if (aspectRatio < 1.45f && aspectRatio >= 1.2f)
        {
            Camera.main.orthographicSize = 12.5f;
        }
    }

    public void InitializeGameScene()
    {
        //initialize game from given gamemode
        //will set all parameters

        removeSquareRef();
        FirstSquare = null;
        SecondSquare = null;

        isAnimationSart = true;

        timer = 0;
        score = 0;

        if (PlayerPrefs.GetInt(MiniGame4Constants.HIGH_SCORE + GameMode) == 0)
        {
            PlayerPrefs.SetInt(MiniGame4Constants.HIGH_SCORE + GameMode, 0);
        }

        timerText.text = string.Empty + timer;
        scoreText.text = string.Empty + score;

        // One key per difficulty, made by appending the mode's name to the constant, so each mode
        // keeps its own best score.
        highScore = PlayerPrefs.GetInt(MiniGame4Constants.HIGH_SCORE + GameMode);

        highScoreText.text = string.Empty + highScore;

        // Order matters: image ids need the squares list, and the hint needs the ids to choose
        // sprites.
        InitializeSquares();
        assignImageId();

        displayHintSuares();
    }


    public void SquareTouched(GameObject Square)
    {
        // Taps during the hint or a reveal are dropped, so at most two squares are ever face-up
        // and unmatched.
        if (isAnimationSart)
            return;//no action needed

        //display square with its image
        Square.GetComponent<SpriteRenderer>().sprite = Square.GetComponent<MiniGame4SquareScript>().SetSprite((int)Square.GetComponent<MiniGame4SquareScript>().ImageId);
        
        // The first tap of a pair only shows its image and waits for the second.
        if (FirstSquare == null )
        {
            FirstSquare = Square;
        }
        else
        {
            // Tapping the same square twice gives equal ImageIds but equal SquareIds, so it goes
            // to NoMatch and flips back. Both coroutines set the lock before their first yield,
            // which blocks a third tap in the same frame.
            SecondSquare = Square;

            //if one square touched &  contains the same image id for both then it matches an action
            if ((FirstSquare.GetComponent<MiniGame4SquareScript>().SquareId != SecondSquare.GetComponent<MiniGame4SquareScript>().SquareId) && (FirstSquare.GetComponent<MiniGame4SquareScript>().ImageId) == (SecondSquare.GetComponent<MiniGame4SquareScript>().ImageId))
            {
                //match action
                StartCoroutine(Match());
            }
            else
            {
                //no match action
                StartCoroutine(NoMatch());
            }
        }
    }

    void InitializeSquares()
    {
        rows = 5;

        if (GameMode == GAMEMODE.EASY)
        {
            columns = 4;
        }
        else if (GameMode == GAMEMODE.MEDIUM)
        {
            columns = 6;
        }
        else if (GameMode == GAMEMODE.HARD)
        {
            columns = 8;
        }

        //square layer section
        //start to generate squares

        squaresList = new List<GameObject>();

        // Centres the columns: with 4 columns the offset is 1.5 steps, so x runs -1.65w, -0.55w,
        // 0.55w, 1.65w for tile width w and a step of 1.1w. The 10 percent leaves a gap between
        // tiles.
        float xPos = (SquarePrefb.GetComponent<SpriteRenderer>().bounds.size.x * 1.1f) * ((columns / 2.0f) - 0.5f) * -1;
        // Five rows start two steps above the centre, so y runs 2, 1, 0, -1, -2 steps.
        float yPos = (SquarePrefb.GetComponent<SpriteRenderer>().bounds.size.y * 1.1f) * 2;

        int squareId = 1;

        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                GameObject tempSqr = Instantiate(SquarePrefb, new Vector3(xPos, yPos), Quaternion.identity);
                tempSqr.GetComponent<MiniGame4SquareScript>().SquareId = squareId++;
                tempSqr.transform.parent = SquareLayer.transform;
                squaresList.Add(tempSqr);

                xPos += tempSqr.GetComponent<SpriteRenderer>().bounds.size.x * 1.1f;

                // After the last column, x returns to the left edge and y drops one row.
                if (j == (columns - 1))
                {
                    xPos = (SquarePrefb.GetComponent<SpriteRenderer>().bounds.size.x * 1.1f) * ((columns / 2.0f) - 0.5f) * -1;
                    yPos -= tempSqr.GetComponent<SpriteRenderer>().bounds.size.y * 1.1f;
                }
            }
        }

    }//end of section

    void assignImageId()
    {
        //assigns an image id to all the squares

        List<GameObject> squaresAvaliable = new List<GameObject>();
        squaresAvaliable.AddRange(squaresList);


        foreach (var square in squaresList)
        {
            MiniGame4SquareScript sqr = square.GetComponent<MiniGame4SquareScript>();

            // The square leaves the pool first, so it can never be chosen as its own partner.
            squaresAvaliable.Remove(square);

            // A square whose id is still 0 has no partner yet. Squares already given an id as a
            // partner skip this branch, so every image appears exactly twice; the grid sizes of
            // 20, 30 and 40 are even.
            if (sqr.ImageId == 0)
            {
                // The integer Random.Range excludes its upper bound, so ids run from 1 to 7, and
                // several pairs can share the same picture.
                sqr.ImageId = (MiniGame4SquareScript.IMAGEID)Random.Range(1, 8);

                //random square to secup same image id
                GameObject tempSqr = squaresAvaliable[Random.Range(0, squaresAvaliable.Count)];

                tempSqr.GetComponent<MiniGame4SquareScript>().ImageId = sqr.ImageId;

                squaresAvaliable.Remove(tempSqr);
            }

            // An empty pool means every square is paired.
            if (squaresAvaliable.Count <= 0)
                break;//exit from the iteration no need further
        }


        foreach (var item in squaresList)
        {
            // Unmatched state for every square; isGameOver waits until all are true again.
            item.GetComponent<MiniGame4SquareScript>().isDisplayed = false;
        }
    }


    void displayHintSuares()
    {
        //display all squares with its image
        foreach (var square in squaresList)
        {
            MiniGame4SquareScript tempScr = square.GetComponent<MiniGame4SquareScript>();

            square.GetComponent<SpriteRenderer>().sprite = square.GetComponent<MiniGame4SquareScript>().SetSprite((int)(tempScr.ImageId));

            // The face-up sprites are set now, but the squares stay hidden until
            // animateHintSquares shows them row by row.
            square.SetActive(false);

        }//end of iteration

        // Both coroutines run at once. On EASY the 20th tile starts its drop at 1.9 s and lands at
        // 2.9 s, before the 3 s hide. MEDIUM (3.9 s, 4.5 s) and HARD (4.9 s, 6 s) keep the same
        // margin.
        StartCoroutine(animateHintSquares());

        StartCoroutine(hideHintSquares());
    }

    void fadeInSquare(GameObject square)
    {
        SpriteRenderer sqrRenderer = square.GetComponent<SpriteRenderer>();

        // Keeps the colour and sets alpha to one half.
        sqrRenderer.color = new Color(sqrRenderer.color.r, sqrRenderer.color.g, sqrRenderer.color.b, .5f);
    }

    int getScoreCofactor()
    {
        //score decreases according to the completion time

        int scoreCofactor = 100;

        // Uses the time at the moment of the match: a pair found at 45 s is worth 90 points, one
        // at 125 s is worth 70.
        if (timer <= 30)
        {
            scoreCofactor = 100;
        }
        else if (timer <= 60)
        {
            scoreCofactor = 90;
        }
        else if (timer <= 120)
        {
            scoreCofactor = 80;
        }
        else if (timer <= 150)
        {
            scoreCofactor = 70;
        }
        else if (timer <= 180)
        {
            scoreCofactor = 60;
        }
        else if (timer <= 210)
        {
            scoreCofactor = 50;
        }
        else if (timer <= 240)
        {
            scoreCofactor = 40;
        }
        else if (timer <= 270)
        {
            scoreCofactor = 30;
        }
        else if (timer <= 300)
        {
            scoreCofactor = 20;
        }
        else
        {
            scoreCofactor = 10;
        }

        return scoreCofactor;
    }

    bool isGameOver()
    {
        // True only when every square has been matched; the first unmatched one stops the scan.
        foreach (var square in squaresList)
        {
            if (!square.GetComponent<MiniGame4SquareScript>().isDisplayed)
            {
                return false;
            }
        }

        return true;
    }

    void performGameOverActions()
    {
        // The high score is saved before the UI reads the score. StopAllCoroutines ends the
        // self-restarting TimeCount.
        storeHighScore();
        StopAllCoroutines();
        removeSquareRef();
        MiniGame4UIManager.instance.OnGameWon();
    }

    void removeSquareRef()
    {
        //remove
        for (int i = 0; i < SquareLayer.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same while
            // this loop runs.
            Destroy(SquareLayer.transform.GetChild(i).gameObject);
        }
    }

    void storeHighScore()
    {
        // Only a better score overwrites the stored best.
        if (PlayerPrefs.GetInt(MiniGame4Constants.HIGH_SCORE + GameMode) < score)
        {
            PlayerPrefs.SetInt(MiniGame4Constants.HIGH_SCORE + GameMode, score);
        }
    }

    IEnumerator animateHintSquares()
    {
        //animation part

        for (int i = rows - 1; i >= 0; i--)//iteratng from last row to first row
        {
            // Covers indices i*columns up to i*columns+columns-1, which is row i in list order;
            // rows are shown from bottom to top.
            for (int j = (i * columns); j < ((i * columns) + columns); j++)
            {
                GameObject tempSqr = squaresList[j];

                tempSqr.SetActive(true);

                //moving all the square up
                tempSqr.transform.position = new Vector3(tempSqr.transform.position.x, tempSqr.transform.position.y + (tempSqr.GetComponent<SpriteRenderer>().bounds.size.y * 5), tempSqr.transform.position.z);
                // Each square is lifted five tile heights and then tweened back to its grid spot
                // over one second, with 0.1 s between squares.
                iTween.MoveTo(tempSqr, new Vector3(tempSqr.transform.position.x, tempSqr.transform.position.y - (tempSqr.GetComponent<SpriteRenderer>().bounds.size.y * 5), tempSqr.transform.position.z), 1);

                yield return new WaitForSeconds(.1f);
            }
        }
    }

    IEnumerator hideHintSquares()
    {
        if (GameMode == GAMEMODE.EASY)
        {
            yield return new WaitForSeconds(3);
        }
        else if (GameMode == GAMEMODE.MEDIUM)
        {
            yield return new WaitForSeconds(4.5f);
        }
        else if (GameMode == GAMEMODE.HARD)
        {
            yield return new WaitForSeconds(6);
        }

        //hide the squares (not displaying the image
        foreach (var square in squaresList)
        {
            // Sprite 0 is the face-down image.
            square.GetComponent<SpriteRenderer>().sprite = square.GetComponent<MiniGame4SquareScript>().SetSprite(0);
        }

        // Input opens and timing starts only once the tiles are hidden, so the hint time is never
        // counted.
        isAnimationSart = false;

        //start timer from this point
        StartCoroutine(TimeCount());
    }

    IEnumerator TimeCount()
    {
        // Starts a fresh copy of itself each second and runs until StopAllCoroutines.
        // WaitForSeconds uses scaled time, so a timeScale of 0 pauses the count.
        yield return new WaitForSeconds(1);

        timer = timer + 1;
        timerText.text = string.Empty + timer;

        StartCoroutine(TimeCount());
    }

    IEnumerator fadeIn(GameObject square)
    {
        SpriteRenderer sqrRender = square.GetComponent<SpriteRenderer>();

        // Alpha drops 0.08 every 0.03 s. From 1 it takes 13 steps, about 0.4 s, to reach -0.04 and
        // end.
        sqrRender.color = new Color(sqrRender.color.r, sqrRender.color.g, sqrRender.color.b, sqrRender.color.a - .08f);


        yield return new WaitForSeconds(.03f);

        if (sqrRender.color.a > 0)
        {
            StartCoroutine(fadeIn(square));
        }
        else
        {
            // Alpha is restored and the blank sprite left in place, so the matched square stays
            // visible as an empty slot.
            sqrRender.color = new Color(sqrRender.color.r, sqrRender.color.g, sqrRender.color.b, 1);

            sqrRender.sprite = spriteBlank;
        }

    }


    IEnumerator Match()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.match);

        // Locks input for the one-second pause while both images stay visible.
        isAnimationSart = true;

        yield return new WaitForSeconds(1);

        // Scored after the pause, so the timer has advanced by about one second before the points
        // are read.
        score = score + getScoreCofactor();

        scoreText.text = string.Empty + score;

        // Set before isGameOver so the last pair counts as matched. The Update guard then ignores
        // taps on these squares.
        FirstSquare.GetComponent<MiniGame4SquareScript>().isDisplayed = true;
        SecondSquare.GetComponent<MiniGame4SquareScript>().isDisplayed = true;

        StartCoroutine(fadeIn(FirstSquare));
        StartCoroutine(fadeIn(SecondSquare));

        FirstSquare = null;
        SecondSquare = null;

        if (isGameOver())
        {
            performGameOverActions();
        }

        isAnimationSart = false;
    }

    IEnumerator NoMatch()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.nomatch);

        isAnimationSart = true;

        yield return new WaitForSeconds(1);

        // After a miss both squares turn face down again.
        FirstSquare.GetComponent<SpriteRenderer>().sprite = FirstSquare.GetComponent<MiniGame4SquareScript>().SetSprite(0);
        SecondSquare.GetComponent<SpriteRenderer>().sprite = SecondSquare.GetComponent<MiniGame4SquareScript>().SetSprite(0);

        FirstSquare = null;
        SecondSquare = null;

        isAnimationSart = false;
    }
}
