/*
 * Drives the menus and in-round UI of mini game 2 by switching which panels are active, and keeps
 * the sound and music toggles matched to the SOUND and MUSIC flags stored in PlayerPrefs. Most
 * button handlers play the click through MiniGame2SoundManager, then pass gameplay actions to
 * MiniGame2GameManager (reset and running flag) and MiniGame2Player (moves). The running flag on
 * the game manager is the shared pause state: Pause clears it, Continue sets it and Home clears
 * it. The exit handlers leave for the scene named by Constants.MINIGAMES.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame2UIManager : MonoBehaviour
{
  /// <summary>
  /// Static handle used by other scripts; it is assigned in Start, so it stays null until this
  /// component's Start has run.
  /// </summary>
  public static MiniGame2UIManager instance;

  public GameObject mainPanel;
  public GameObject instructionsPanel;
  public GameObject highScorePanel;
  public GameObject gamePlayUIPanel;
  public GameObject gamePlayPanel;
  public GameObject gameOverPanel;
  public GameObject quitPanel;
  public GameObject pausePanel;
  public GameObject exitPanel;

  public Text scoreText;
  public Text timeText;
  public Text gameoverScoreText;
  public Text highScoreText;
  public Text gameOverHighScoreText;

  [Space]
  public Toggle toggleSound;
  public Toggle toggleMusic;
  public Toggle togglePauseSound;
  public Toggle togglePauseMusic;
  /// <summary>
  /// Music plays by activating this object, and turning music off deactivates it.
  /// </summary>
  public GameObject backgroundMusic;

  AudioSource source;

  void Start()
  {
    Screen.orientation = ScreenOrientation.LandscapeRight;
    instance = this;
    // A missing key counts as on and is written as 1, and any stored value other than 1 counts as
    // off.
    if (PlayerPrefs.HasKey(MiniGame2Constants.SOUND))
    {
      if (PlayerPrefs.GetInt(MiniGame2Constants.SOUND) == 1)
      {
        toggleSound.isOn = true;
      }
      else
      {
        toggleSound.isOn = false;
      }
    }
    else
    {
      PlayerPrefs.SetInt(MiniGame2Constants.SOUND, 1);
      toggleSound.isOn = true;
    }

    if (PlayerPrefs.HasKey(MiniGame2Constants.MUSIC))
    {
      if (PlayerPrefs.GetInt(MiniGame2Constants.MUSIC) == 1)
      {
        toggleMusic.isOn = true;
        backgroundMusic.SetActive(true);
      }
      else
      {
        toggleMusic.isOn = false;
        backgroundMusic.SetActive(false);
      }
    }
    else
    {
      PlayerPrefs.SetInt(MiniGame2Constants.MUSIC, 1);
      toggleMusic.isOn = true;
      backgroundMusic.SetActive(true);
    }

    // Also copies the flags onto the pause-panel toggles, which the branches above leave
    // untouched.
    UpdateSoundToggles();
  }

  // this is called in OnToggle_Sound() & OnToggle_Music()
  // and other places where needed
  public void UpdateSoundToggles()
  {
    // The main-menu and pause-panel toggles are set from the stored flags, so both panels show the
    // same state.
    if (PlayerPrefs.GetInt(MiniGame2Constants.SOUND) == 1)
    {
      toggleSound.isOn = true;
      togglePauseSound.isOn = true;
    }
    else
    {
      toggleSound.isOn = false;
      togglePauseSound.isOn = false;
    }

    if (PlayerPrefs.GetInt(MiniGame2Constants.MUSIC) == 1)
    {
      toggleMusic.isOn = true;
      togglePauseMusic.isOn = true;
    }
    else
    {
      toggleMusic.isOn = false;
      togglePauseMusic.isOn = false;
    }
  }

  public void OnToggle_Sound(bool value)
  {
    // The click is played only when sound is switched on, after the flag has already been stored
    // as 1.
    if (value)
    {
      PlayerPrefs.SetInt(MiniGame2Constants.SOUND, 1);
      MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    }
    else
    {
      PlayerPrefs.SetInt(MiniGame2Constants.SOUND, 0);
    }
    UpdateSoundToggles();
  }

  public void OnToggle_Music(bool value)
  {
    // Here the click depends on the stored sound flag, not on the music value, while the
    // background music object follows the value directly.
    if (value)
    {
      if (PlayerPrefs.GetInt(MiniGame2Constants.SOUND) == 1)
      {
        MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
      }
      PlayerPrefs.SetInt(MiniGame2Constants.MUSIC, 1);
    }
    else
    {
      if (PlayerPrefs.GetInt(MiniGame2Constants.SOUND) == 1)
      {
        MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
      }
      PlayerPrefs.SetInt(MiniGame2Constants.MUSIC, 0);
    }
    backgroundMusic.SetActive(value);
    UpdateSoundToggles();
  }

  public void OnButton_Play()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    mainPanel.SetActive(false);
    instructionsPanel.SetActive(false);
    highScorePanel.SetActive(false);
    gamePlayUIPanel.SetActive(true);
    gamePlayPanel.SetActive(true);
    gameOverPanel.SetActive(false);
    // ResetGame runs only after the gameplay panels have been activated.
    MiniGame2GameManager.instance.ResetGame();
  }

  public void OnButton_Replay()
  {
    // Same steps as Play, except that an interstitial is requested first.
    AdvertisementManager.instance.ShowMiniGame2Interstitial();
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    mainPanel.SetActive(false);
    instructionsPanel.SetActive(false);
    highScorePanel.SetActive(false);
    gamePlayUIPanel.SetActive(true);
    gamePlayPanel.SetActive(true);
    gameOverPanel.SetActive(false);
    MiniGame2GameManager.instance.ResetGame();
  }

  public void OnButton_Instructions()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    mainPanel.SetActive(false);
    instructionsPanel.SetActive(true);
    highScorePanel.SetActive(false);
    gamePlayPanel.SetActive(false);
    gamePlayUIPanel.SetActive(false);
    gameOverPanel.SetActive(false);
  }

  public void OnButton_HighScore()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    mainPanel.SetActive(false);
    instructionsPanel.SetActive(false);
    highScorePanel.SetActive(true);
    gamePlayPanel.SetActive(false);
    gamePlayUIPanel.SetActive(false);
    gameOverPanel.SetActive(false);

    // GetInt returns 0 when no high score has been stored yet.
    highScoreText.text = string.Empty + PlayerPrefs.GetInt(MiniGame2Constants.HIGH_SCORE);
  }

  public void OnButton_Pause()
  {
    // Pausing is ignored unless a round is running, so the pause panel does not open over the
    // menus or after a round has stopped.
    if (MiniGame2GameManager.instance.isGameRunning)
    {
      MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
      MiniGame2GameManager.instance.isGameRunning = false;
      pausePanel.SetActive(true);
      // Refreshes the toggles so the pause-panel ones match the stored flags.
      UpdateSoundToggles();
    }
  }

  public void OnButton_Continue()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    // Resuming restores the running flag that Pause cleared.
    MiniGame2GameManager.instance.isGameRunning = true;
    pausePanel.SetActive(false);
  }

  public void OnButton_Quit()
  {
    quitPanel.SetActive(true);
  }

  public void OnButton_QuitYes()
  {
    // Both overlays are closed first, because Home only switches the main panels and leaves the
    // quit and pause panels as they are.
    quitPanel.SetActive(false);
    pausePanel.SetActive(false);
    OnButton_Home();
  }

  public void OnButton_QuitNo()
  {
    quitPanel.SetActive(false);
  }

  public void OnButton_Home()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    // Leaving a round for the menu ends it, so its clock stops.
    MiniGame2GameManager.instance.isGameRunning = false;
    mainPanel.SetActive(true);
    instructionsPanel.SetActive(false);
    highScorePanel.SetActive(false);
    gamePlayPanel.SetActive(false);
    gamePlayUIPanel.SetActive(false);
    gameOverPanel.SetActive(false);
  }

  public void OnButton_Left()
  {
    // The direction buttons forward straight to the player instance.
    MiniGame2Player.instance.OnMoveLeft();
  }

  public void OnButton_Right()
  {
    MiniGame2Player.instance.OnMoveRight();
  }

  public void OnButton_Up()
  {
    MiniGame2Player.instance.OnMoveUp();
  }

  public void OnButton_Down()
  {
    MiniGame2Player.instance.OnMoveDown();
  }

  public void OnGameOver()
  {
    // The final score is copied from the live score label, so it shows whatever text that label
    // holds at this moment.
    gameoverScoreText.text = scoreText.text;
    // The high score is read from PlayerPrefs when this is called, so a new record must be saved
    // before the call to be shown.
    gameOverHighScoreText.text = string.Empty + PlayerPrefs.GetInt(MiniGame2Constants.HIGH_SCORE);

    mainPanel.SetActive(false);
    instructionsPanel.SetActive(false);
    highScorePanel.SetActive(false);
    gamePlayPanel.SetActive(false);
    gamePlayUIPanel.SetActive(false);
    gameOverPanel.SetActive(true);
  }

  public void OnButton_Exit()
  {
    // Leaves for the mini-games scene at once, without the click sound that ExitYes plays.
    SceneManager.LoadScene(Constants.MINIGAMES);
  }

  public void OnButton_ExitYes()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    SceneManager.LoadScene(Constants.MINIGAMES);
  }

  public void OnButton_ExitNo()
  {
    MiniGame2SoundManager.instance.PlaySound(MiniGame2SoundManager.instance.button);
    exitPanel.SetActive(false);
  }
}
