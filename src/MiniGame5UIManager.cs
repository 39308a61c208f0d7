/*
 * Runs the paddle match's menu flow. Each button handler plays the click sound and shows panels
 * through ActivatePanel; the match buttons also start a match on the game manager. Sound and music
 * choices are saved in PlayerPrefs as 1 or 0 and mirrored into both the menu and the pause
 * toggles, and music is switched by activating the background music object. At the end of a match,
 * OnGameOver shows the result and pays rewards based on the game manager's mode and last
 * difficulty. Pause works by setting Time.timeScale to 0, and Home or Resume set it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGame5UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; other scripts reach the UI through it.
    /// </summary>
    public static MiniGame5UIManager instance;
    public GameObject mainPanel;
    public GameObject instructionsPanel;
    public GameObject selectModePanel;
    public GameObject aiChoseDifficultyPanel;
    public GameObject gamePlayUIPanel;
    public GameObject gameOverPanel;
    public GameObject quitPanel;
    public GameObject exitPanel;
    public GameObject pausePanel;

    [Space]
    public GameObject gamePlay;
    /// <summary>
    /// Its active state is the music setting; its first child is switched on when a match starts
    /// and off at game over.
    /// </summary>
    public GameObject backgroundMusic;

    public Text gameOverText;

    [Space]
    public Toggle toggleSound;
    public Toggle toggleMusic;
    public Toggle togglePauseSound;
    public Toggle togglePauseMusic;

    [Space]
    public Text player1Label;
    public Text player2Label;

    [Space]
    public Text player1Score;
    public Text player2Score;
    [System.NonSerialized]
    public bool isAiMode;

    void Start()
    {
        instance = this;

        //Sound Manager
        if (PlayerPrefs.HasKey(MiniGame5Constants.SOUND))
        {
            if (PlayerPrefs.GetInt(MiniGame5Constants.SOUND) == 1)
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
            PlayerPrefs.SetInt(MiniGame5Constants.SOUND, 1);

            toggleSound.isOn = true;
        }
        //Music Manager
        if (PlayerPrefs.HasKey(MiniGame5Constants.MUSIC))
        {
            if (PlayerPrefs.GetInt(MiniGame5Constants.MUSIC) == 1)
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
            PlayerPrefs.SetInt(MiniGame5Constants.MUSIC, 1);
            toggleMusic.isOn = true;
            backgroundMusic.SetActive(true);
        }
    }

    /// <summary>
    /// Copies both saved settings into the menu and pause toggles so the two panels always agree.
    /// </summary>
    public void UpdateSoundToggles()
    {
        //Pause Panel
        if (PlayerPrefs.GetInt(MiniGame5Constants.SOUND) == 1)
        {
            toggleSound.isOn = true;
            togglePauseSound.isOn = true;
        }
        else
        {
            toggleSound.isOn = false;
            togglePauseSound.isOn = false;
        }
        if (PlayerPrefs.GetInt(MiniGame5Constants.MUSIC) == 1)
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
        if (value == true)
        {
            PlayerPrefs.SetInt(MiniGame5Constants.SOUND, 1);
            // The click is played after saving 1, so PlaySound lets it through.
            MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        }
        else
        {
            // No click is heard here, because PlaySound reads the 0 just saved.
            PlayerPrefs.SetInt(MiniGame5Constants.SOUND, 0);
        }
        UpdateSoundToggles();
    }

    public void OnToggle_Music(bool value)
    {
        if (value == true)
        {
            PlayerPrefs.SetInt(MiniGame5Constants.MUSIC, 1);
            MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        }
        else
        {
            PlayerPrefs.SetInt(MiniGame5Constants.MUSIC, 0);
        }

        // The music object follows the toggle directly, whichever way it went.
        backgroundMusic.SetActive(value);
        UpdateSoundToggles();
    }

    public void OnButton_Instruction()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(instructionsPanel);
    }

    public void OnButton_Home()
    {
        // Home is also reached from the pause panel through QuitYes, so time has to be restarted
        // here.
        Time.timeScale = 1;
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(mainPanel);
    }

    public void OnButton_Play()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(selectModePanel);
    }

    public void OnButton_Ai()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(aiChoseDifficultyPanel);
    }

    public void OnButton_Easy()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(gamePlayUIPanel, gamePlay);
        backgroundMusic.transform.GetChild(0).gameObject.SetActive(true);
        // Difficulty 1 is later read back as lastDifficulty to pick the reward and the replay
        // path.
        MiniGame5GameManager.instance.StartSingleplayerMatch(1);
    }

    public void OnButton_Medium()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(gamePlayUIPanel, gamePlay);
        backgroundMusic.transform.GetChild(0).gameObject.SetActive(true);
        MiniGame5GameManager.instance.StartSingleplayerMatch(2);
    }

    public void OnButton_Hard()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        ActivatePanel(gamePlayUIPanel, gamePlay);
        backgroundMusic.transform.GetChild(0).gameObject.SetActive(true);
        MiniGame5GameManager.instance.StartSingleplayerMatch(3);
    }

    public void OnButton_2Players()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        isAiMode = false;
        // The panel order differs from the difficulty buttons, but ActivatePanel shows both either
        // way.
        ActivatePanel(gamePlay, gamePlayUIPanel);
        backgroundMusic.transform.GetChild(0).gameObject.SetActive(true);
        MiniGame5GameManager.instance.StartMultiplayerMatch();
    }


    /// <summary>
    /// Rewards are paid on every game over, whatever the message says.
    /// </summary>
    public void OnGameOver(string message)
    {
        backgroundMusic.transform.GetChild(0).gameObject.SetActive(false);
        ActivatePanel(gameOverPanel);
        gameOverText.text = message;
        RewardPlayer();
    }

    /// <summary>
    /// Coins depend on the mode: singleplayer difficulty 1, 2 and 3 pay 2, 4 and 6, any other value
    /// pays none, and multiplayer pays 2. Every call also adds 30 living-room energy and 5 XP, so a
    /// hard win pays 6 coins, 30 energy and 5 XP.
    /// </summary>
    void RewardPlayer()
    {
        if (MiniGame5GameManager.instance.matchMode == MiniGame5GameManager.MatchMode.singleplayer)
        {
            if (MiniGame5GameManager.instance.lastDifficulty == 1)
            {
                Wallet.instance.IncreaseCoins(2);
            }
            else if (MiniGame5GameManager.instance.lastDifficulty == 2)
            {
                Wallet.instance.IncreaseCoins(4);
            }
            else if (MiniGame5GameManager.instance.lastDifficulty == 3)
            {
                Wallet.instance.IncreaseCoins(6);
            }
        }
        else if (MiniGame5GameManager.instance.matchMode == MiniGame5GameManager.MatchMode.multiplayer)
        {
            Wallet.instance.IncreaseCoins(2);
        }
        EnergyHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, 30);
        XpLevel.instance.IncreaseXpValue(5);
    }

    public void OnButton_Replay()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        // The interstitial is requested before the match restarts.
        AdvertisementManager.instance.ShowMiniGame5Interstitial();
        if (MiniGame5GameManager.instance.matchMode == MiniGame5GameManager.MatchMode.singleplayer)
        {
            switch (MiniGame5GameManager.instance.lastDifficulty)
            {
                case 1:
                    OnButton_Easy();
                    break;
                case 2:
                    OnButton_Medium();
                    break;
                case 3:
                    OnButton_Hard();
                    break;
                // An unknown difficulty falls back to Easy.
                default:
                    OnButton_Easy();
                    break;
            }
        }
        else if (MiniGame5GameManager.instance.matchMode == MiniGame5GameManager.MatchMode.multiplayer)
        {
            OnButton_2Players();
        }
    }


    void Reset()
    {

    }

    /// <summary>
    /// Hides every panel and the gameplay object, then shows one or two of them. Overlays such as
    /// pause, quit and exit are toggled directly elsewhere so that the screen beneath them stays
    /// visible.
    /// </summary>
    public void ActivatePanel(GameObject panel, GameObject panel2 = null)
    {
        mainPanel.SetActive(false);
        instructionsPanel.SetActive(false);
        selectModePanel.SetActive(false);
        aiChoseDifficultyPanel.SetActive(false);
        gamePlayUIPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        quitPanel.SetActive(false);
        exitPanel.SetActive(false);
        pausePanel.SetActive(false);
        gamePlay.SetActive(false);


        panel.SetActive(true);
        if (panel2 != null)
        {
            panel2.SetActive(true);
        }
    }

    public void OnButton_Exit()
    {
        // Leaves for the mini-games scene without a click sound.
        SceneManager.LoadScene(Constants.MINIGAMES);
    }

    public void OnButton_ExitYes()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);
        SceneManager.LoadScene(Constants.MINIGAMES);
    }
    public void OnButton_ExitNo()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);

        exitPanel.SetActive(false);
    }

    /// <summary>
    /// A time scale of 0 stops physics and WaitForSeconds; the toggles are refreshed so the pause
    /// panel shows the saved settings.
    /// </summary>
    public void OnButton_Pause()
    {
        pausePanel.SetActive(true);
        Time.timeScale = 0;
        UpdateSoundToggles();
    }

    public void OnButton_Resume()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void OnButton_Quit()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);

        // Shown on top without ActivatePanel, so the game stays visible beneath it.
        quitPanel.SetActive(true);
    }

    public void OnButton_QuitNo()
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.button);

        quitPanel.SetActive(false);
    }

    public void OnButton_QuitYes()
    {
        // Going Home hides the quit panel along with everything else and restores the time scale.
        OnButton_Home();
    }



}
