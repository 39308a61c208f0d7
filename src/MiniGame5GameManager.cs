/*
 * Runs the match flow. A start call sets who controls each paddle and the bot difficulty, clears
 * the scores and serves from the centre. The ball's goal handler then calls BottomWin or TopWin.
 * Each point either runs a reset chain, resetMatch followed by ResetBallPosition, or ends the game
 * through EndGameAndDefineWinner, which passes the winner text to the UI manager. matchStatus
 * stays waiting during every reset and becomes game only after the serve delay. The ball, sound
 * and UI objects are reached through their static instance fields, so they must exist in the scene
 * before a match starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGame5GameManager : MonoBehaviour
{
    #region Enums
    public enum GameWinner
    {
        top, bottom
    }


    public enum MatchWinner
    {
        start, topPaddle, bottomPaddle
    }

    public enum MatchMode
    {
        singleplayer, multiplayer
    }

    public enum MatchStatus
    {
        waiting, game
    }
    #endregion

    #region Instances
    public static MiniGame5GameManager instance;
    
    public MiniGame5PlayerController bottomPaddle;
    public MiniGame5PlayerController topPaddle;
    /// <summary>
    /// Captured once in Awake; paddles are returned here after every point and at every new match.
    /// </summary>
    private Vector3 bottomPadleOriginalPos;
    private Vector3 topPaddleOriginalPos;

    /// <summary>
    /// Both 0.15 s: the first keeps the ball out of play after a goal, the second separates placing
    /// the ball from setting matchStatus to game.
    /// </summary>
    private float waitTimerForRestart = .15f;
    private float waitTimerForPlay = .15f;

    public Vector3 ballBottomStart;
    public Vector3 ballTopStart;
    public Vector3 ballCenterStart;

    public int bottomPoints;
    public int topPoints;
    public int maxMatchPoints = 5;

    public int lastDifficulty;

    public MatchWinner matchWinner;
    public GameWinner gameWinner;
    public MatchStatus matchStatus;
    public MatchMode matchMode;

    /// <summary>
    /// Copied into the top paddle's IADifficultyMultiplier by SetMatchDifficulty.
    /// </summary>
    public float easy, medium, hard;

    public ParticleSystem particleTop;
    public ParticleSystem particleBottom;

    #endregion

    #region Methods
    void Awake()
    {
        instance = this;

        bottomPadleOriginalPos = bottomPaddle.transform.position;
        topPaddleOriginalPos = topPaddle.transform.position;
    }

    public void SetMatchDifficulty(int difficulty)
    {
        // Bands: 1 or below is easy, 2 is medium, 3 or above is hard, so the 0 passed for
        // multiplayer still sets easy.
        if (difficulty <= 1)
        {
            topPaddle.IADifficultyMultiplier = easy;
        }

        if (difficulty == 2)
        {
            topPaddle.IADifficultyMultiplier = medium;
        }

        if (difficulty >= 3)
        {
            topPaddle.IADifficultyMultiplier = hard;
        }

        lastDifficulty = difficulty;
    }

    public void StartSingleplayerMatch(int diff)
    {
        StartNewMatch(MatchMode.singleplayer, diff);

        MiniGame5UIManager.instance.player1Label.text = "Player :";
        MiniGame5UIManager.instance.player2Label.text = "Computer :";
        MiniGame5UIManager.instance.player1Score.text = "0";
        MiniGame5UIManager.instance.player2Score.text = "0";
    }

    public void StartMultiplayerMatch()
    {
        StartNewMatch(MatchMode.multiplayer, 0);

        MiniGame5UIManager.instance.player1Label.text = "Player 1 :";
        MiniGame5UIManager.instance.player2Label.text = "Player 2 :";
        MiniGame5UIManager.instance.player1Score.text = "0";
        MiniGame5UIManager.instance.player2Score.text = "0";
    }

    public void StartNewMatch(MatchMode mode, int difficulty)
    {
        // Cancels any pending reset, so an earlier point's coroutine cannot move the ball or set
        // the status to game during the new match.
        this.StopAllCoroutines();

        matchMode = mode;
        // EndMatch zeroes the scores and parks the ball at the centre; its own StopAllCoroutines
        // runs before it starts its paddle reset, so that reset still runs.
        EndMatch();

        if(mode == MatchMode.singleplayer)
        {
            topPaddle.currentEntity = MiniGame5PlayerController.Entity.bot;
            bottomPaddle.currentEntity = MiniGame5PlayerController.Entity.player;
        }

        if(mode == MatchMode.multiplayer)
        {
            topPaddle.currentEntity = MiniGame5PlayerController.Entity.player;
            bottomPaddle.currentEntity = MiniGame5PlayerController.Entity.player;
        }

        SetMatchDifficulty(difficulty);

        ResetPaddlePositions();

        // A start serve places the ball at ballCenterStart.
        StartCoroutine(ResetBallPosition(MatchWinner.start));
    }

    public void EndMatch()
    {
        this.StopAllCoroutines();

        bottomPoints = 0;
        topPoints = 0;

        ResetPaddlePositions();

        MiniGame5BallPhysics.instance.rigid.velocity = Vector3.zero;
        MiniGame5BallPhysics.instance.SetBallAtPosition(ballCenterStart);

        matchStatus = MatchStatus.waiting;
    }

    //know which side won a point and call restart for that side
    public void BottomWin()
    {
        // The top particle system plays on a bottom point, and the bottom one on a top point.
        particleTop.Play();
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.playerScore);

        matchWinner = MatchWinner.bottomPaddle;

        bottomPoints += 1;
        MiniGame5UIManager.instance.player1Score.text = bottomPoints.ToString();

        // With maxMatchPoints at 5, points one to five lead to a reset, and the sixth point ends
        // the game.
        if(bottomPoints <= maxMatchPoints)
        {
            StartCoroutine(resetMatch(matchWinner));
        }
        else
        {
            EndGameAndDefineWinner(MatchWinner.bottomPaddle);
        }
    }

    //know which side won a point and call restart for that side
    public void TopWin()
    {
        particleBottom.Play();
        matchWinner = MatchWinner.topPaddle;

        topPoints += 1;
        MiniGame5UIManager.instance.player2Score.text = topPoints.ToString();

        // The top side's score sound depends on the mode: aiScore in singleplayer, playerScore in
        // multiplayer.
        if (matchMode == MatchMode.multiplayer)
        {
            MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.playerScore);
        }
        else if(matchMode == MatchMode.singleplayer)
        {
            MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.aiScore);
        }

        if (topPoints <= maxMatchPoints)
        {
            StartCoroutine(resetMatch(matchWinner));
        }
        else
        {
            EndGameAndDefineWinner(MatchWinner.topPaddle);
        }
    }

    public void EndGameAndDefineWinner(MatchWinner winner)
    {
        // No reset is started here, so the ball and paddles stay still and matchStatus stays
        // waiting until a new start call.
        bottomPaddle.rigid.velocity = Vector3.zero;
        topPaddle.rigid.velocity = Vector3.zero;
        MiniGame5BallPhysics.instance.rigid.velocity = Vector3.zero;

        matchStatus = MatchStatus.waiting;

        if (winner == MatchWinner.topPaddle)
        {
            gameWinner = GameWinner.top;

            if (matchMode == MatchMode.singleplayer)
            {
                MiniGame5UIManager.instance.OnGameOver("Computer Won");
            }
            else
            {
                MiniGame5UIManager.instance.OnGameOver("Player 2 Won");
            }
        }
        else
        {
            gameWinner = GameWinner.bottom;

            if (matchMode == MatchMode.singleplayer)
            {
                MiniGame5UIManager.instance.OnGameOver("Player Won");
            }
            else
            {
                MiniGame5UIManager.instance.OnGameOver("Player 1 Won");
            }
        }
    }
    #endregion

    #region ResetMatch
    private IEnumerator resetMatch(MatchWinner matchWinner)
    {
        matchStatus = MatchStatus.waiting;

        MiniGame5BallPhysics.instance.rigid.velocity = Vector3.zero;
        // The ball is parked 1000 units up so nothing touches it during the wait; its velocity is
        // zeroed first.
        MiniGame5BallPhysics.instance.transform.position = Vector3.zero + Vector3.up * 1000f;
        topPaddle.rigid.velocity = Vector3.zero;
        bottomPaddle.rigid.velocity = Vector3.zero;

        yield return new WaitForSeconds(waitTimerForRestart);

        // Runs only after the wait, so the paddles are still in their scoring positions while the
        // ball is parked.
        ResetPaddlePositions();

        StartCoroutine(ResetBallPosition(matchWinner));
    }

    private IEnumerator ResetBallPosition(MatchWinner matchWinner)
    {
        matchStatus = MatchStatus.waiting;

        // After a top point the ball is placed at ballBottomStart, after a bottom point at
        // ballTopStart, and at the start of a match at the centre.
        if (matchWinner == MatchWinner.topPaddle)
        {
            MiniGame5BallPhysics.instance.SetBallAtPosition(ballBottomStart);
        }

        if (matchWinner == MatchWinner.bottomPaddle)
        {
            MiniGame5BallPhysics.instance.SetBallAtPosition(ballTopStart);
        }
        
        if (matchWinner == MatchWinner.start)
        {
            MiniGame5BallPhysics.instance.SetBallAtPosition(ballCenterStart);
        }
        
        yield return new WaitForSeconds(waitTimerForPlay);
        matchStatus = MatchStatus.game;
    }

    private void ResetPaddlePositions()
    {
        StartCoroutine(ResetPaddlePositionsCoroutine());
    }

    private IEnumerator ResetPaddlePositionsCoroutine()
    {
        // The paddles are moved and stopped only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        topPaddle.transform.position = topPaddleOriginalPos;
        bottomPaddle.transform.position = bottomPadleOriginalPos;

        bottomPaddle.rigid.velocity = Vector3.zero;
        topPaddle.rigid.velocity = Vector3.zero;
    }
    #endregion
}
