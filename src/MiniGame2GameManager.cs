/*
 * One game of mini-game 2 lasts gameTime seconds of running (pause stops the clock). Each step the
 * player moves scores 1. Score and time left are shown every frame; when the time runs out a new
 * best is saved under HIGH_SCORE and the UI shows the game-over panel.
 */
using UnityEngine;

public class MiniGame2GameManager : MonoBehaviour
{
    public static MiniGame2GameManager instance;

    public bool isGameRunning;
    public float gameTime = 60f;
    public int score;

    private float timeLeft;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!isGameRunning)
        {
            return;
        }

        timeLeft -= Time.deltaTime;
        if (timeLeft < 0f)
        {
            timeLeft = 0f;
        }
        MiniGame2UIManager.instance.scoreText.text = score.ToString();
        MiniGame2UIManager.instance.timeText.text = Mathf.CeilToInt(timeLeft).ToString();

        if (timeLeft <= 0f)
        {
            GameOver();
        }
    }

    public void ResetGame()
    {
        score = 0;
        timeLeft = gameTime;
        MiniGame2Player.instance.ResetPosition();
        isGameRunning = true;
    }

    private void GameOver()
    {
        isGameRunning = false;
        if (score > PlayerPrefs.GetInt(MiniGame2Constants.HIGH_SCORE))
        {
            PlayerPrefs.SetInt(MiniGame2Constants.HIGH_SCORE, score);
        }
        MiniGame2UIManager.instance.OnGameOver();
    }
}
