// Scene builders (host's part): mini-games 4 and 5, puzzle, colouring book.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Memory pairs: the managers, the tile layer and the tile prefab (1x1 world units, grid around the origin).</summary>
    static void MiniGame4()
    {
        CameraAndEvents();
        MiniGame4UIManager ui = Make<MiniGame4UIManager>("MiniGame4UIManager");
        Panels(ui, "mainPanel", "selectModePanel", "gamePlayUIPanel", "gamePlay", "gameWonPanel", "exitPanel", "quitPanel", "infoPanel");
        // mainPanel is switched on after Panels, so the game opens on the main panel.
        ui.mainPanel.SetActive(true);
        Make<MiniGame4SoundManager>("MiniGame4SoundManager");
        MiniGame4GameManager game = Make<MiniGame4GameManager>("MiniGame4GameManager");
        game.SquareLayer = new GameObject("SquareLayer");
        // Passing false keeps the layer's zero local offset under gamePlay instead of its world
        // position.
        game.SquareLayer.transform.SetParent(ui.gamePlay.transform, false);
        // The tile template, tagged Square, lives under an inactive holder; the game clones it
        // through SquarePrefb.
        GameObject tile = Asset("Square");
        tile.tag = "Square";
        tile.AddComponent<SpriteRenderer>().sprite = Blank(100);
        tile.AddComponent<BoxCollider>();
        tile.AddComponent<MiniGame4SquareScript>();
        game.SquarePrefb = tile;
    }

    /// <summary>Paddle match: field centred at y=0, paddles at y=-3.5/3.5, goals beyond y=+-5, side walls beyond x=+-5.</summary>
    static void MiniGame5()
    {
        CameraAndEvents();
        MiniGame5UIManager ui = Make<MiniGame5UIManager>("MiniGame5UIManager");
        Panels(ui, "mainPanel", "instructionsPanel", "selectModePanel", "aiChoseDifficultyPanel", "gamePlayUIPanel", "gameOverPanel", "quitPanel", "exitPanel", "pausePanel", "gamePlay");
        ui.mainPanel.SetActive(true);
        Make<MiniGame5SoundManager>("MiniGame5SoundManager").gameObject.AddComponent<AudioSource>();
        MiniGame5GameManager game = Make<MiniGame5GameManager>("MiniGame5GameManager");
        // The paddles face each other at y -3.5 and 3.5, and the ball's start points at y -2 and 2
        // are each 1.5 in front of a paddle.
        game.bottomPaddle = Paddle("BottomPaddle", -3.5f, MiniGame5PlayerController.PaddlePosition.bottom);
        game.topPaddle = Paddle("TopPaddle", 3.5f, MiniGame5PlayerController.PaddlePosition.top);
        game.ballBottomStart = new Vector3(0, -2, 0);
        game.ballTopStart = new Vector3(0, 2, 0);
        // The three difficulty values rise from 0.3 through 0.6 to 1.
        game.easy = 0.3f;
        game.medium = 0.6f;
        game.hard = 1f;
        GameObject ball = new GameObject("Ball");
        // The ball has a non-kinematic body of radius 0.3 that the walls and paddles can deflect.
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.3f;
        ball.AddComponent<MiniGame5BallPhysics>();
        // Goals centred at y ±5.5 and 1 deep span 5 to 6 beyond each end of the field.
        Goal("GoalTop", 5.5f);
        Goal("GoalBottom", -5.5f);
        // Walls centred at x ±5.5, 1 wide and 10 tall, cover the sides from x 5 to 6 and y -5 to
        // 5.
        foreach (float x in new[] { -5.5f, 5.5f })
        {
            BoxCollider wall = Make<BoxCollider>(x < 0 ? "WallLeft" : "WallRight");
            wall.transform.position = new Vector3(x, 0, 0);
            wall.size = new Vector3(1, 10, 1);
        }
    }

    /// <summary>
    /// A paddle is a kinematic 1.5 x 0.5 box tagged Player, centred at x 0 and the given y, which
    /// also records which end it guards.
    /// </summary>
    static MiniGame5PlayerController Paddle(string name, float y, MiniGame5PlayerController.PaddlePosition side)
    {
        GameObject paddle = new GameObject(name);
        paddle.tag = "Player";
        paddle.transform.position = new Vector3(0, y, 0);
        paddle.AddComponent<Rigidbody>().isKinematic = true;
        paddle.AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.5f, 1);
        MiniGame5PlayerController controller = paddle.AddComponent<MiniGame5PlayerController>();
        controller.paddlePosition = side;
        return controller;
    }

    /// <summary>
    /// A goal is a 10-wide, 1-deep trigger tagged Goal, so the ball passes through it and is
    /// reported rather than bounced.
    /// </summary>
    static void Goal(string name, float y)
    {
        BoxCollider goal = Make<BoxCollider>(name);
        goal.tag = "Goal";
        goal.isTrigger = true;
        goal.transform.position = new Vector3(0, y, 0);
        goal.size = new Vector3(10, 1, 1);
    }

    /// <summary>Puzzle: a 10x10-unit picture at the origin, 16 puzzles whose pieces ("Piece{n}_{k}") wait below it, and 16 picture buttons ("PuzzleButton{n}").</summary>
    static void Puzzle()
    {
        CameraAndEvents();
        Make<PuzzleSound>("PuzzleSound").gameObject.AddComponent<AudioSource>();
        PuzzleGameManager game = Make<PuzzleGameManager>("PuzzleGameManager");
        game.srPuzzle = Make<SpriteRenderer>("Picture");
        game.srPuzzle.sprite = Blank(10);
        game.piecePositioner = Asset("position");
        game.piecePositioner.AddComponent<BoxCollider2D>();
        PuzzleUIManager ui = Make<PuzzleUIManager>("PuzzleUIManager");
        ui.puzzleGameManager = game;
        Panels(ui, "panelInGameUI");
        // Piece counts per puzzle rise in pairs, from 4 pieces for puzzles 0 and 1 up to 36 for
        // puzzles 14 and 15.
        int[] pieces = { 4, 4, 6, 6, 8, 8, 16, 16, 20, 20, 25, 25, 30, 30, 36, 36 };
        ui.Puzzle = new GameObject[16];
        ui.imagePuzzles = new Image[16];
        ui.spriteColorPuzzle = new Sprite[16];
        for (int n = 0; n < 16; n++)
        {
            ui.Puzzle[n] = new GameObject("Puzzle" + n);
            for (int k = 1; k <= pieces[n]; k++)
            {
                PuzzlePiece piece = Make<PuzzlePiece>("Piece" + n + "_" + k, ui.Puzzle[n]);
                // Pieces are laid out 12 a row, 1.2 apart, starting at (-7, -7) and going down.
                // Piece 13 starts the second row at (-7, -8.2), and piece 36 ends the third row at
                // (6.2, -9.4).
                piece.transform.position = new Vector3(-7 + 1.2f * ((k - 1) % 12), -7 - 1.2f * ((k - 1) / 12), 0);
                piece.gameObject.AddComponent<BoxCollider2D>();
                piece.gameObject.AddComponent<SpriteRenderer>();
                // Piece numbers count from 1, matching the k in the object name.
                piece.pieceNumber = k;
                piece.puzzleGameManager = game;
            }
            Button button = Make<Button>("PuzzleButton" + n, ui.gameObject);
            ui.imagePuzzles[n] = Make<Image>("PuzzleImage" + n, button.gameObject);
            // Each puzzle image holds a Lock child and a Solved child in that order.
            new GameObject("Lock" + n).transform.SetParent(ui.imagePuzzles[n].transform, false);
            new GameObject("Solved" + n).transform.SetParent(ui.imagePuzzles[n].transform, false);
            ui.spriteColorPuzzle[n] = Blank(100, "ColorPuzzle" + n);
        }
    }

    /// <summary>Colouring book picker: Persistent, the audio, and 8 pictures laid out 3 a row from (160, 1000), 200 x 320 apart.</summary>
    static void ColoringBookSelect()
    {
        CameraAndEvents();
        Make<Persistent>("Persistent");
        Make<ColoringBookAudioManager>("ColoringBookAudioManager").gameObject.AddComponent<AudioSource>();
        SelectImageScreen select = Make<SelectImageScreen>("SelectImageScreen");
        // Eight pictures laid 3 a row fill rows 0 to 2, the last row holding two.
        select.numImages = 8;
        select.scaleFactor = 1;
        select.content = new GameObject("content").transform;
        // With TapClick's offsets of -200, 0 and 200, the columns land at x 160, 360 and 560, and
        // the rows at y 1000, 680 and 360.
        select.content.position = new Vector3(360, 1000, 0);
        GameObject picture = Asset("Picture");
        picture.AddComponent<Button>();
        // The 180 x 300 collider leaves a 20-unit gap inside each 200 x 320 step, so adjacent
        // pictures don't overlap.
        picture.AddComponent<BoxCollider2D>().size = new Vector2(180, 300);
        picture.AddComponent<TapClick>();
        Make<Image>("Image", picture);
        new GameObject("Lock").transform.SetParent(picture.transform, false);
        select.imagePrefab = picture;
    }

    /// <summary>Colouring book painting: the picture (4x4 px) drawn 150 units a pixel from (60, 340), so (60..660, 340..940) is the picture.</summary>
    static void ColoringBookPaint()
    {
        CameraAndEvents();
        Make<ColoringBookAudioManager>("ColoringBookAudioManager").gameObject.AddComponent<AudioSource>();
        GameObject paint = new GameObject("Painter");
        paint.tag = "Painter";
        // At 150 units a pixel, the 4-pixel picture spans 600 units, so it covers x 60 to 660 and
        // y 340 to 940 from this corner.
        paint.transform.position = new Vector3(60, 340, 0);
        paint.transform.localScale = new Vector3(150, 150, 1);
        paint.AddComponent<SpriteRenderer>();
        Painter painter = paint.AddComponent<Painter>();
        GameObject controller = new GameObject("GameController");
        controller.tag = "GameController";
        controller.AddComponent<ColoringBookInputManager>();
        controller.AddComponent<ColoringBookGameController>();
        UIManager ui = Make<UIManager>("UIManager");
        Slider slider = Make<Slider>("brushSizeSlider", ui.gameObject);
        slider.maxValue = 50;
        // Moving the slider sets the painter's brush size directly, up to 50.
        slider.onValueChanged.AddListener(painter.SetBrushSize);
        ui.brushSizeSlider = slider.gameObject;
        Panels(ui, "eyedropper", "brushSizePanel", "exitDialog", "colorPicker");
    }

    /// <summary>A prefab stand-in: kept under an inactive holder, so only its clones live.</summary>
    static GameObject Asset(string name)
    {
        // The holder is inactive, so the template never runs, but the template's own active flag
        // stays set and its clones start active.
        GameObject holder = new GameObject(name + " (prefab)");
        holder.SetActive(false);
        GameObject go = new GameObject(name);
        go.transform.SetParent(holder.transform, false);
        return go;
    }

    /// <summary>Host's part of the UI: lays a cloned list item out by its index in its parent (3 a row)
    /// and clicks its Button when tapped, as the EventSystem would.</summary>
    public class TapClick : MonoBehaviour
    {
        /// <summary>
        /// Finds this object's index among its siblings. Index 4 gives (0, -320), the middle of the
        /// second row; without a parent, the position is left alone.
        /// </summary>
        void Start()
        {
            Transform parent = transform.parent;
            for (int i = 0; parent != null && i < parent.childCount; i++)
                if (parent.GetChild(i) == transform)
                    transform.localPosition = new Vector3(-200 + 200 * (i % 3), -320 * (i / 3), 0);
        }

        /// <summary>
        /// Unity calls this when the pointer is released over the same collider it was pressed on;
        /// a button that isn't interactable ignores the tap.
        /// </summary>
        void OnMouseUpAsButton()
        {
            Button button = GetComponent<Button>();
            if (button.interactable)
                button.onClick.Invoke();
        }
    }
}
