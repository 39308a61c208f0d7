/*
 * Runs the menus of the block game. It shows and hides panels, and stores the sound and music
 * switches in PlayerPrefs, with both defaulting to on. It pauses by setting Time.timeScale to 0
 * and grants rewards at game over. Each click sound plays only when the sound preference is 1.
 * Each preference change is mirrored onto both the main and the pause toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame3UIManager : MonoBehaviour {
	public static MiniGame3UIManager instance;

	public GameObject mainPanel;
	public GameObject gamePlayUIPanel;
	public GameObject gameOverPanel;
	public GameObject gamePlayPanel;
	public GameObject pausePanel;
	public GameObject quitPanel;
	public GameObject exitPanel;
	public Text scoreText;
	public Text highScoreText;

	[Space]
	public GameObject backgroundMusic;

	[Space]
	public Toggle toggleSound;
	public Toggle toggleMusic;

	public Toggle togglePauseSound;
	public Toggle togglePauseMusic;

	public AudioClip deleteRow;
	public AudioClip setShape;
	public AudioClip buttonSound;

	/// <summary>
	/// Plays the button clicks. The landing sound in the shape code goes through the game scene's
	/// own source instead.
	/// </summary>
	private AudioSource source;

	void Start() {
		source = GetComponent<AudioSource>();
		// Other scripts reach the audio clips, such as setShape, through this static instance.
		MiniGame3UIManager.instance = this;
		// A missing key is written as 1, so later GetInt calls read sound as on rather than the
		// default of 0.
		if (PlayerPrefs.HasKey("MiniGame3Sound")) {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
				this.toggleSound.isOn = true;
			} else {
				this.toggleSound.isOn = false;
			}
		} else {
			PlayerPrefs.SetInt("MiniGame3Sound", 1);
			this.toggleSound.isOn = true;
		}

		if (PlayerPrefs.HasKey("MiniGame3Music")) {
			if (PlayerPrefs.GetInt("MiniGame3Music") == 1) {
				this.toggleMusic.isOn = true;
				this.backgroundMusic.SetActive(true);
			} else {
				this.toggleMusic.isOn = false;
				this.backgroundMusic.SetActive(false);
			}
		} else {
			PlayerPrefs.SetInt("MiniGame3Music", 1);
			this.toggleMusic.isOn = true;
			this.backgroundMusic.SetActive(true);
		}

		this.UpdateSoundToggles();
	}

	/// <summary>
	/// Copies each preference onto the toggles of both panels, so a change made on one panel shows
	/// on the other.
	/// </summary>
	public void UpdateSoundToggles() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.toggleSound.isOn = true;
			this.togglePauseSound.isOn = true;
		} else {
			this.toggleSound.isOn = false;
			this.togglePauseSound.isOn = false;
		}
		if (PlayerPrefs.GetInt("MiniGame3Music") == 1) {
			this.toggleMusic.isOn = true;
			this.togglePauseMusic.isOn = true;
		} else {
			this.toggleMusic.isOn = false;
			this.togglePauseMusic.isOn = false;
		}
	}

	public void OnToggle_Sound(bool value) {
		if (value) {
			PlayerPrefs.SetInt("MiniGame3Sound", 1);
			// The click plays only when sound is turned on; turning it off stays silent.
			this.source.PlayOneShot(buttonSound);
		} else {
			PlayerPrefs.SetInt("MiniGame3Sound", 0);
		}
		this.UpdateSoundToggles();
	}

	public void OnToggle_Music(bool value) {
		if (value) {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
				this.source.PlayOneShot(buttonSound);
			}

			PlayerPrefs.SetInt("MiniGame3Music", 1);
		} else {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
				this.source.PlayOneShot(buttonSound);
			}

			PlayerPrefs.SetInt("MiniGame3Music", 0);
		}
		// Activating or deactivating the music object starts or stops the background music at
		// once.
		this.backgroundMusic.SetActive(value);
		this.UpdateSoundToggles();
	}

	public void OnButton_Play() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}

		// Resets timeScale in case the game was left paused.
		Time.timeScale = 1;
		this.mainPanel.SetActive(false);
		this.gamePlayUIPanel.SetActive(true);

		this.gameOverPanel.SetActive(false);
		this.gamePlayPanel.SetActive(true);
		this.pausePanel.SetActive(false);
	}

	public void OnGameOver() {
		this.gamePlayUIPanel.SetActive(false);
		this.mainPanel.SetActive(false);
		this.gamePlayPanel.SetActive(false);
		this.gameOverPanel.SetActive(true);
		this.pausePanel.SetActive(false);

		this.scoreText.text = "" + MiniGame3GameScene.instance.currentScore.ToString();
		this.highScoreText.text = "" + MiniGame3GameScene.instance.getHighScore().ToString();

		// Rewards are granted each time this runs: the score divided by 100 as coins, plus fixed
		// amounts of energy and XP.
		Wallet.instance.IncreaseCoins(MiniGame3GameScene.instance.currentScore / 100);
		EnergyHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, 30);
		XpLevel.instance.IncreaseXpValue(5);
	}

	public void OnButton_Home() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}

		Time.timeScale = 1;
		this.mainPanel.SetActive(true);
		this.gameOverPanel.SetActive(false);
		this.gamePlayPanel.SetActive(false);
		this.gamePlayUIPanel.SetActive(false);
		this.pausePanel.SetActive(false);
		this.quitPanel.SetActive(false);

	}

	public void OnButton_Quit() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}
		this.quitPanel.SetActive(true);
	}


	public void OnButton_QuitYes() {
		// Confirming the quit leads to the same state as the Home button, click sound included.
		this.OnButton_Home();
	}

	public void OnButton_QuitNo() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}
		this.quitPanel.SetActive(false);
	}

	public void OnButton_Replay() {
		AdvertisementManager.instance.ShowMiniGame3Interstitial();
		this.mainPanel.SetActive(false);
		this.gamePlayUIPanel.SetActive(true);

		this.gameOverPanel.SetActive(false);
		this.gamePlayPanel.SetActive(false);
		// Switching gamePlayPanel off and back on in one call runs OnDisable and then OnEnable on
		// its components.
		this.gamePlayPanel.SetActive(true);
		this.pausePanel.SetActive(false);
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}

		Time.timeScale = 1;
	}

	public void OnButton_Pause() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}
		// A timeScale of 0 halts scaled time, so anything driven by it waits until Continue sets
		// it back to 1.
		Time.timeScale = 0;
		this.pausePanel.SetActive(true);
		this.UpdateSoundToggles();
	}

	public void OnButton_Continue() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}

		Time.timeScale = 1;
		this.pausePanel.SetActive(false);
	}

	public void OnButton_Exit() {
		// Loads the Constants.MINIGAMES scene without asking; OnButton_ExitYes does the same.
		SceneManager.LoadScene(Constants.MINIGAMES);
	}

	public void OnButton_ExitNo() {
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			this.source.PlayOneShot(buttonSound);
		}
		// Only hides the exit prompt, leaving the game state and timeScale as they are.
		this.exitPanel.SetActive(false);
	}

	public void OnButton_ExitYes() {
		SceneManager.LoadScene(Constants.MINIGAMES);
	}
}
