// Jobs 34-38 (mini-games 4 and 5, puzzle, colouring book) and their rules, run through the start's scene table.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGames45PuzzleColoringTests : Play
{
    /// <summary>
    /// Formats a point with the invariant culture so the command text always uses a dot as the
    /// decimal separator on any machine locale, for example At(1.5f, -3) gives "1.5 -3".
    /// </summary>
    static string At(float x, float y) => x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Only active tiles under SquareLayer are returned, because Unity's GetComponentsInChildren
    /// skips inactive objects by default.
    /// </summary>
    static MiniGame4SquareScript[] Tiles() => EngineHost.Find("SquareLayer").GetComponentsInChildren<MiniGame4SquareScript>();

    static void PlayMemory()
    {
        // Starts an easy game and lets 3.5 s of game time pass before the first tap.
        Run("frames 1", "press MiniGame4UIManager.OnButton_Play", "press MiniGame4UIManager.OnButton_Easy", "wait 3.5");
        // Tiles that share an ImageId are grouped, so each group holds the matching partners
        // whatever their order in the hierarchy.
        foreach (var pair in Tiles().GroupBy(t => t.ImageId))
        {
            var tiles = pair.ToList();
            // Taps tiles two by two within a group: a group of four gives the pairs (0,1) and
            // (2,3), and in a group of three the last tile is never tapped. The 1.2 s wait after
            // each pair lets the game settle before the next pair is tapped.
            for (int i = 0; i + 1 < tiles.Count; i += 2)
                Run("tap " + At(tiles[i].transform.position.x, tiles[i].transform.position.y), "tap " + At(tiles[i + 1].transform.position.x, tiles[i + 1].transform.position.y), "wait 1.2");
        }
        Run("wait 1");
    }

    // A finger draws the other side's paddle aside, then drives this side's paddle into the resting ball, which goes to the far goal.
    static void Point(float start, float hit) => Run("down " + At(3, -start), "frames 10", "up", "down " + At(0, start), "move " + At(0, hit), "wait 0.5", "up", "wait 3");

    /// <summary>
    /// Picks picture n and drags each of its rows*cols pieces, named Piece{n}_{k}, to the centre of
    /// its cell in a 10 by 10 area that spans -5..5 on both axes. Cells are filled row by row from
    /// the top left.
    /// </summary>
    static void SolvePuzzle(int n, int rows, int cols)
    {
        Run("press PuzzleUIManager.OnButton_PickImage " + n);
        for (int k = 1; k <= rows * cols; k++)
        {
            Vector3 p = EngineHost.Find("Piece" + n + "_" + k).transform.position;
            // Column is (k-1)%cols and row is (k-1)/cols; for a 2x2 puzzle, k=3 gives column 0 and
            // row 1, so x = -5 + 5*0.5 = -2.5 and y = 5 - 5*1.5 = -2.5.
            float x = -5 + 10f / cols * ((k - 1) % cols + 0.5f), y = 5 - 10f / rows * ((k - 1) / cols + 0.5f);
            // Each drag first moves half a unit right of the press point, then to the target cell,
            // and waits 0.6 s before the next piece is picked up.
            Run("down " + At(p.x, p.y), "move " + At(p.x + 0.5f, p.y), "move " + At(x, y), "up", "wait 0.6");
        }
        Run("wait 1");
    }

    [Fact]
    public void MiniGame4_FindingAllPairs_WinsPaysAndSavesBest()
    {
        Start(Constants.MINI_GAME_4);
        PlayMemory();
        int score = Find<MiniGame4GameManager>("MiniGame4GameManager").score;
        Assert.True(EngineHost.Find("gameWonPanel").activeSelf);
        Assert.True(score >= 1000);
        // The integer division gives the expected coins; a score of 1000 gives 1000/180 = 5.
        Assert.Equal(score / 180, Coins);
        Assert.Equal(5, Xp);
        Assert.Equal(30f, PlayerPrefs.GetFloat(Constants.LIVINGROOM_ENERGY));
        // The best score is saved under a key that names the difficulty, here EASY.
        Assert.Equal(score, PlayerPrefs.GetInt("MiniGame4HighScoreForEASY"));
    }

    [Fact]
    public void MiniGame5_PlayerScoresSixGoals_WinsAndPays()
    {
        Start(Constants.MINI_GAME_5);
        // The finger goes down on the paddle row before the loop, so every later "move" drags it.
        Run("frames 1", "press MiniGame5UIManager.OnButton_Play", "press MiniGame5UIManager.OnButton_Ai", "press MiniGame5UIManager.OnButton_Easy", "down 0 -3.5");
        Rigidbody ball = Find<Rigidbody>("Ball");
        // Each counter records one kind of bounce, judged by comparing the ball's velocity before
        // and after a single frame.
        int returned = 0, saved = 0, walls = 0, sucked = 0;
        // The player keeps the paddle's left end under the ball, so the ball goes back up at an angle.
        for (int f = 0; f < 3000 && !Active("gameOverPanel"); f++)
        {
            Vector3 v = ball.velocity;
            Run("move " + At(ball.transform.position.x + 0.8f, -3.5f), "frames 1");
            Vector3 p = ball.transform.position;
            // A downward ball that turns upward in the lower half counts as returned by the
            // player's paddle; the next line counts the mirror case in the upper half as saved by
            // the other paddle.
            if (v.y < 0 && ball.velocity.y > 0 && p.y < 0) returned++;
            if (v.y > 0 && ball.velocity.y < 0 && p.y > 0) saved++;
            // A sign change in the x velocity while the ball is more than 4 units from the centre
            // counts as a wall bounce.
            if (v.x * ball.velocity.x < 0 && Mathf.Abs(p.x) > 4) walls++;
            // A goal pulls the ball toward its middle at half its speed.
            if (Mathf.Abs(p.y) > 4.5f && v.magnitude > 0 && Mathf.Abs(ball.velocity.magnitude - v.magnitude / 2) < 0.01f) sucked++;
        }
        // The rally must show each kind of event at least once before the final result is checked.
        Assert.True(returned > 0 && saved > 0 && walls > 0 && sucked > 0);
        Assert.Equal("Player Won", Find<Text>("gameOverText").text);
        Assert.Equal("6", Find<Text>("player1Score").text);
        Assert.Equal(2, Coins);
        Assert.Equal(5, Xp);
    }

    [Fact]
    public void Puzzle_SolvingTheFirst_PaysOnceAndUnlocksOnlyTheSecond()
    {
        Start(Constants.PUZZLE);
        Run("frames 1");
        // Picture 1 starts locked, which shows that the unlock comes from solving picture 0.
        Assert.False(Find<Button>("PuzzleButton1").interactable);
        SolvePuzzle(0, 2, 2);
        Run("wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PUZZLE_SOLVED + "0"));
        Assert.True(Find<Button>("PuzzleButton1").interactable);
        Assert.False(EngineHost.Find("Lock1").activeSelf);
        Assert.False(Find<Button>("PuzzleButton2").interactable);
        Assert.Equal(2, Coins);
        Assert.Equal(8f, PlayerPrefs.GetFloat(Constants.LIVINGROOM_ENERGY));
        Run("press PuzzleUIManager.OnButton_ClosePuzzle", "wait 1");
        Assert.Equal(Constants.LIVINGROOM, Scene);
    }

    // Job 37 with its rule: pictures 1..level+5 open; at level 1 picture 7 stays locked and picture 6 opens the painting.
    [Fact]
    public void ColoringBookSelect_LevelOne_PictureSixOpensPaintingSevenLocked()
    {
        // This is written before Start, so the select scene reads it when it loads.
        PlayerPrefs.SetInt(Constants.XP_LEVEL, 100);
        Start(Persistent.SELECT_SCENE_NAME);
        // The first tap must leave the game in the select scene. The second tap, at 560 680, must
        // open the paint scene with selectedImage 6.
        Run("frames 1", "tap 160 360", "frames 1");
        Assert.Equal(Persistent.SELECT_SCENE_NAME, Scene);
        Run("tap 560 680", "frames 1");
        Assert.Equal(Persistent.PAINT_SCENE_NAME, Scene);
        Assert.Equal(6, Persistent.selectedImage);
    }

    [Fact]
    public void ColoringBookPaint_FillBrushAndPicker_ChangePixels()
    {
        Start(Persistent.PAINT_SCENE_NAME);
        Run("frames 1", "press ColoringBookGameController.OnButton_Color 2", "tap 360 640");
        Texture2D texture = Find<Painter>("Painter").texture;
        // Equal sizes mean one texture pixel spans one world unit.
        Assert.Equal(texture.width, Find<SpriteRenderer>("Painter").sprite.bounds.size.x);
        Assert.True(texture.GetPixel(0, 0) == Color.blue && texture.GetPixel(3, 3) == Color.blue);
        Run("press ColoringBookGameController.OnButton_Color 0", "press ColoringBookGameController.OnButton_Brush");
        Assert.True(EngineHost.Find("brushSizePanel").activeSelf);
        // The slider is set directly rather than dragged, so the next tap paints with size 1.
        Find<Slider>("brushSizeSlider").value = 1;
        Run("tap 135 415");
        // Only pixel (0,0) turns red while (1,1) stays blue, so size 1 repaints a single pixel
        // here.
        Assert.True(texture.GetPixel(0, 0) == Color.red && texture.GetPixel(1, 1) == Color.blue);
        Run("press UIManager.ColorPickerToggle", "tap 360 640");
        // While the picker is open, a tap on the picture leaves the pixels unchanged.
        Assert.True(EngineHost.Find("colorPicker").activeSelf && texture.GetPixel(2, 2) == Color.blue);
        // The picker is toggled off again before Exit is pressed.
        Run("press UIManager.ColorPickerToggle", "press ColoringBookGameController.OnButton_Exit", "frames 1");
        Assert.Equal(Persistent.SELECT_SCENE_NAME, Scene);
    }

    // Rule: mini-game 4 keeps the best score per difficulty; a worse win leaves it.
    [Fact]
    public void MiniGame4_WorseWin_KeepsTheSavedBest()
    {
        // A best score that a real easy game falls below in the other test is seeded before the
        // scene loads.
        PlayerPrefs.SetInt("MiniGame4HighScoreForEASY", 5000);
        Start(Constants.MINI_GAME_4);
        PlayMemory();
        Assert.True(EngineHost.Find("gameWonPanel").activeSelf);
        Assert.Equal(5000, PlayerPrefs.GetInt("MiniGame4HighScoreForEASY"));
    }

    // Rule: mini-game 4 scores only matching pairs; a miss turns both tiles back; a pair found after 330 s of play is worth the least, 10.
    [Fact]
    public void MiniGame4_Miss_ScoresNothingAndHidesTiles_SlowPairScoresTen()
    {
        Start(Constants.MINI_GAME_4);
        Run("frames 1", "press MiniGame4UIManager.OnButton_Play", "press MiniGame4UIManager.OnButton_Easy", "wait 3.5");
        var tiles = Tiles();
        var a = tiles[0];
        // b is the first tile whose image differs from a, so tapping a then b is a miss.
        var b = tiles.First(t => t.ImageId != a.ImageId);
        Run("tap " + At(a.transform.position.x, a.transform.position.y), "tap " + At(b.transform.position.x, b.transform.position.y), "wait 1.2");
        Assert.Equal(0, Find<MiniGame4GameManager>("MiniGame4GameManager").score);
        Assert.Equal(a.ImageId0, a.GetComponent<SpriteRenderer>().sprite);
        Assert.False(a.isDisplayed || b.isDisplayed);
        var c = tiles.First(t => t != a && t.ImageId == a.ImageId);
        // After 340 s, a is tapped again with its true partner c, so the pair counts as found
        // late.
        Run("wait 340", "tap " + At(a.transform.position.x, a.transform.position.y), "tap " + At(c.transform.position.x, c.transform.position.y), "wait 1.2");
        Assert.True(int.Parse(Find<Text>("timerText").text) > 330);
        Assert.Equal(10, Find<MiniGame4GameManager>("MiniGame4GameManager").score);
    }

    // Rule: mini-game 5 in two-player mode counts each side's goals and names player 2 on the top side's sixth.
    [Fact]
    public void MiniGame5_TwoPlayers_TopSixthGoalWinsForPlayer2()
    {
        Start(Constants.MINI_GAME_5);
        Run("frames 1", "press MiniGame5UIManager.OnButton_Play", "press MiniGame5UIManager.OnButton_2Players");
        // Point(3, …) plays for player 2 six times. Point(-3, -2.3f) plays for player 1 only five
        // times, so the match ends 6 to 5.
        for (int i = 0; i < 6; i++)
        {
            // The first top point drives the paddle to 0.4 instead of 2.3.
            Point(3, i == 0 ? 0.4f : 2.3f);
            if (i < 5)
                Point(-3, -2.3f);
        }
        Assert.Equal("6", Find<Text>("player2Score").text);
        Assert.Equal("5", Find<Text>("player1Score").text);
        Assert.Equal("Player 2 Won", Find<Text>("gameOverText").text);
        Assert.Equal(2, Coins);
    }

    // Rule: the puzzle pays coins only below 95 living-room energy, but still unlocks.
    [Fact]
    public void Puzzle_AtHighEnergy_UnlocksWithoutCoins()
    {
        // Exactly 95 is the first value that pays no coins.
        PlayerPrefs.SetFloat(Constants.LIVINGROOM_ENERGY, 95f);
        Start(Constants.PUZZLE);
        Run("frames 1");
        SolvePuzzle(0, 2, 2);
        Assert.Equal(0, Coins);
        // Picture 1 is marked unlocked even though no coins were paid.
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PUZZLE_UNLOCKED + "1"));
    }
}
