/*
 * Switches between the menu, difficulty, gameplay, win, quit and info panels and keeps the sound
 * and music toggles in step with PlayerPrefs. Each difficulty button sets the game manager's
 * static GameMode and then starts the round. The game manager calls OnGameWon when the last pair
 * is found; it shows the result and grants coins, energy and experience. Buttons that leave a
 * round stop the game manager's coroutines, which ends its timer and hint animation. The quit
 * panel pauses time, so every way out of it has to restore timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame4UIManager : MonoBehaviour
{
    /*====================================================
    CLASS        : MiniGame4UIManager
    DESCRIPTION  : Handles all UI Related functionality for mini game 4
    ====================================================*/

    public static MiniGame4UIManager instance;


    public GameObject mainPanel;
    public GameObject selectModePanel;
    public GameObject gamePlayUIPanel;
    public GameObject gamePlay;
    public GameObject gameWonPanel;
    public GameObject exitPanel;
    public GameObject quitPanel;
    public GameObject infoPanel;

    public GameObject buttonNext;

    public Text highScoreText;

    [Space]
    public Toggle toggleSound;
    public Toggle toggleMusic;


    //as the game start , initialize the toggle according the playerPrefs stored


    void Start()
    {
        //landscape screen
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        instance = this;

        // With no saved value, both settings default to on and are saved as 1, which OnPlaySound
        // needs before it will play anything.
        if (PlayerPrefs.HasKey(MiniGame4Constants.SOUND))
        {
            if (PlayerPrefs.GetInt(MiniGame4Constants.SOUND) == 1)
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
            PlayerPrefs.SetInt(MiniGame4Constants.SOUND, 1);
            toggleSound.isOn = true;
        }


        if (PlayerPrefs.HasKey(MiniGame4Constants.MUSIC))
        {
            if (PlayerPrefs.GetInt(MiniGame4Constants.MUSIC) == 1)
            {
                toggleMusic.isOn = true;
            }
            else
            {
                toggleMusic.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt(MiniGame4Constants.MUSIC, 1);
            toggleMusic.isOn = true;
        }
    }


    #region ui_toggle
    /*======================================================
    Section        : UI Toggle
    DESCRIPTION    : Toggle Current state for background music and sound efx, also stores in playerPrefs
    =====================================================*/

    public void OnToggle_Sound(bool value)
    {
        if (value == true)
        {
            PlayerPrefs.SetInt(MiniGame4Constants.SOUND, 1);
        }
        else
        {
            PlayerPrefs.SetInt(MiniGame4Constants.SOUND, 0);
        }

        // The click sound comes after the setting is saved, so it plays only when sound has just
        // been turned on.
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
    }


    /// <summary>
    /// The click sound uses the sound setting; the music setting is saved inside BackgroundMusic.
    /// </summary>
    public void OnToggle_Music(bool value)
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
        MiniGame4SoundManager.instance.BackgroundMusic(value);
    }

    #endregion




    #region ui_button
    /*======================================================
    Section        : UI Button section
    DESCRIPTION    : Buttons for transition game panels and screens
    =====================================================*/

    public void OnButton_Play()
    {
        // Stopping the game manager's coroutines ends any timer or hint still running from an
        // earlier round.
        StopAllCoroutines();
        MiniGame4GameManager.instance.StopAllCoroutines();


        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);      
        mainPanel.SetActive(false);
        selectModePanel.SetActive(true);
        gamePlayUIPanel.SetActive(false);
        gameWonPanel.SetActive(false);
        gamePlay.SetActive(false);
    }

    public void OnButton_RePlay()
    {
        // The interstitial ad is shown before returning to difficulty selection.
        AdvertisementManager.instance.ShowMiniGame4Interstitial();

        StopAllCoroutines();
        MiniGame4GameManager.instance.StopAllCoroutines();

        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);

        mainPanel.SetActive(false);
        selectModePanel.SetActive(true);
        gamePlayUIPanel.SetActive(false);
        gameWonPanel.SetActive(false);
        gamePlay.SetActive(false);
    }

    public void OnButton_Easy()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);

        selectModePanel.SetActive(false);
        gamePlay.SetActive(true);
        gamePlayUIPanel.SetActive(true);
        // GameMode must be set before InitializeGameScene, which reads it for the grid size, the
        // hint length and the high-score key.
        MiniGame4GameManager.GameMode = MiniGame4GameManager.GAMEMODE.EASY;
        MiniGame4GameManager.instance.InitializeGameScene();
    }

    public void OnButton_Medium()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);

        selectModePanel.SetActive(false);
        gamePlay.SetActive(true);
        gamePlayUIPanel.SetActive(true);
        MiniGame4GameManager.GameMode = MiniGame4GameManager.GAMEMODE.MEDIUM;
        MiniGame4GameManager.instance.InitializeGameScene();
    }

    public void OnButton_Hard()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);

        selectModePanel.SetActive(false);
        gamePlay.SetActive(true);
        gamePlayUIPanel.SetActive(true);
        MiniGame4GameManager.GameMode = MiniGame4GameManager.GAMEMODE.HARD;
        MiniGame4GameManager.instance.InitializeGameScene();
    }


    public void OnButton_Next()
    {
        AdvertisementManager.instance.ShowMiniGame4Interstitial();

        StopAllCoroutines();
        MiniGame4GameManager.instance.StopAllCoroutines();

        // All panels are hidden first; the next difficulty's handler then turns on the gameplay
        // panels.
        mainPanel.SetActive(false);
        selectModePanel.SetActive(false);
        gamePlayUIPanel.SetActive(false);
        gameWonPanel.SetActive(false);
        gamePlay.SetActive(false);

        // EASY leads to MEDIUM and MEDIUM to HARD. HARD has no next step, and OnGameWon hides this
        // button there.
        if (MiniGame4GameManager.GameMode == MiniGame4GameManager.GAMEMODE.EASY)
        {
            OnButton_Medium();
        }
        else if (MiniGame4GameManager.GameMode == MiniGame4GameManager.GAMEMODE.MEDIUM)
        {
            OnButton_Hard();
        }

    }

    public void OnButton_Home()
    {
        StopAllCoroutines();
        MiniGame4GameManager.instance.StopAllCoroutines();

        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);

        mainPanel.SetActive(true);
        selectModePanel.SetActive(false);
        gamePlayUIPanel.SetActive(false);
        gameWonPanel.SetActive(false);
        gamePlay.SetActive(false);
        exitPanel.SetActive(false);
        quitPanel.SetActive(false);

        Time.timeScale = 1;
    }

    public void OnGameWon()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.gameWon);

        mainPanel.SetActive(false);
        selectModePanel.SetActive(false);
        gamePlayUIPanel.SetActive(false);
        gamePlay.SetActive(false);

        // This label shows the score of the round just finished.
        highScoreText.text = string.Empty + MiniGame4GameManager.instance.score.ToString();

        gameWonPanel.SetActive(true);


        // Integer division: a score of 1000 gives 5 coins, and any score under 180 gives none.
        Wallet.instance.IncreaseCoins(MiniGame4GameManager.instance.score / 180, null);
        EnergyHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, 30f);
        XpLevel.instance.IncreaseXpValue(5);


        if (MiniGame4GameManager.GameMode == MiniGame4GameManager.GAMEMODE.HARD)
        {
            //next disabled
            buttonNext.SetActive(false);
        }
        else
        {
            //next enabled
            buttonNext.SetActive(true);
        }


    }



    public void OnButton_Back()
    {
    }


    public void OnButton_Exit()
    {
        // Loads the scene named by the shared constant, leaving the mini game.
        SceneManager.LoadScene(Constants.MINIGAMES);
    }

    public void OnButton_ExitNo()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
        exitPanel.SetActive(false);
    }


    public void OnButton_ExitYes()
    {
        SceneManager.LoadScene(Constants.MINIGAMES);
    }

    public void OnButton_Quit()
    {
        //Exit panel open only in play (gamePlay) time  
        Time.timeScale = 0;
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
        quitPanel.SetActive(true);
    }



    public void OnButton_QuitYes()
    {
        // OnButton_Home also sets timeScale back to 1, undoing the pause from OnButton_Quit.
        OnButton_Home(); //will again go to mainMenu
    }


    public void OnButton_QuitNo()
    {
        // Resumes scaled time, so the round's timer counts again.
        Time.timeScale = 1;
        quitPanel.SetActive(false);

        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
    }


    public void OnButton_Info()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
        infoPanel.SetActive(true);
    }


    public void OnButton_BackFromInfo()
    {
        MiniGame4SoundManager.instance.OnPlaySound(MiniGame4SoundManager.instance.button);
        infoPanel.SetActive(false);
    }


    #endregion

}
