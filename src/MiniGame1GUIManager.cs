/*
 * Drives every screen of the mini-game and sits between the player's button presses and the level,
 * player, mission and power-up managers. Button handlers toggle panels and call
 * MiniGame1LevelManager to start, pause, resume, restart or end a run. The shop and power-up
 * methods change the static counters on MiniGame1SaveManager, save them, and redraw the shop
 * through UpdateShopPrices. Update sends Escape to the same handlers the buttons use, choosing by
 * isPlayButtonClicked and isOnlyMenuActive. A crash either starts a revive countdown, held in
 * reviveCoroutine so retry or revive can stop it, or pays out rewards and opens the finish screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame1GUIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so it stays null for any script that reads it before this
    /// component's Start has run.
    /// </summary>
    public static MiniGame1GUIManager instance;

    [Header("External items")]
    public GameObject player;
    public Sprite subs1;
    public Sprite subs2;
    public RuntimeAnimatorController sub1;
    public RuntimeAnimatorController sub2;
    public MiniGame1LevelManager levelManager;
    public MiniGame1PlayerManager playerManager;
    public MiniGame1MissionManager missionManager;
    public MiniGame1PowerupManager powerupManager;
    public Animator backgroundMover;

    [Header("UI Panels")]
    public GameObject menuPanel;
    public GameObject pausePanel;
    public GameObject missionsPanel;
    public GameObject shopPanel;
    public GameObject howToUsePanel;
    public GameObject infoPanel;
    public GameObject confirmationPanel;
    public GameObject exitPanel;

    [Header("UI Text")]
    public Text coinAmmountPlayPage;
    public Text distancePlayPage;
    public Text coinAmmountShop;
    public Text distanceBest;
    /// <summary>
    /// Indexed in step with shopPrices, so it needs at least as many entries as shopPrices or
    /// UpdateShopPrices throws.
    /// </summary>
    public Text[] shopItemsPrices;
    /// <summary>
    /// Needs at least four entries, one per count that UpdateShopPrices writes: speed, shield,
    /// sonic blast, revive.
    /// </summary>
    public Text[] shopItemsAmmount;

    [Header("UI Buttons")]
    public GameObject resumeButton;
    /// <summary>
    /// Indexed 0 speed, 1 shield, 2 sonic blast, 3 revive, matching the numbers passed to
    /// ShowPowerUpIcon and HidePowerUpIcon.
    /// </summary>
    public List<GameObject> powerupIcons;
    /// <summary>
    /// One image per skin, indexed by MiniGame1SaveManager.currentSkinID, so it needs at least two
    /// entries.
    /// </summary>
    public Image[] playerShopButtons;
    /// <summary>
    /// UpdateShopPrices uses index 0 for the locked second skin, 1 for an owned skin not in use and
    /// 2 for the skin in use.
    /// </summary>
    public Sprite[] buttonSprites;

    [Header("Variables")]
    public float reviveCountdown;
    /// <summary>
    /// Prices are kept as text and parsed with int.Parse on each purchase, so each entry must be a
    /// plain integer; indices 0 to 3 are the power-ups and 4 is the second skin.
    /// </summary>
    public string[] shopPrices;
    private Coroutine reviveCoroutine;
    private bool isPlayButtonClicked;
    private int numberofRestart;
    /// <summary>
    /// True while only the menu panel is open; each sub-panel button clears it and BackToMenuPanel
    /// sets it again, which lets Escape tell a bare menu from one with a sub-panel on top.
    /// </summary>
    private bool isOnlyMenuActive = true;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        instance = this;
        UpdateUIText(MiniGame1SaveManager.coinAmmount, MiniGame1SaveManager.bestDistance);
        missionManager.LoadData();
    }

    void Update()
    {
        // Before Play, Escape leaves a bare menu, closes an open sub-panel, or exits the
        // mini-game. During a run it first closes the confirmation window, then resumes from pause
        // if resume is allowed, and otherwise pauses.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isPlayButtonClicked)
            {
                if (menuPanel.activeSelf && isOnlyMenuActive)
                {
                    BackToMainMenu();
                }
                else if (missionsPanel.activeSelf || shopPanel.activeSelf || howToUsePanel.activeSelf || infoPanel.activeSelf)
                {
                    BackToMenuPanel();
                }
                else
                {
                    OnExitButtonClicked();
                }
            }
            else
            {
                if (confirmationPanel.activeSelf && pausePanel.activeSelf)
                {
                    CloseConfirmationWindow();
                }
                else if(pausePanel.activeSelf && resumeButton.GetComponent<Button>().interactable)
                {
                    Resume();
                }
                else
                {
                    OnPauseButtonClicked();
                }
            }
            
        }
    }

    //Main screen button click functions
    /// <summary>
    /// Handles the main play button click.
    /// </summary>
    public void OnPlayButtonClicked()
    {
        // Switches Escape handling in Update to the in-run branch; only
        // ConfirmationButtonYesClicked clears it again.
        isPlayButtonClicked = true;
        MiniGame1MusicHandler.instance.PlayClickSound();
        backgroundMover.SetBool("isPlaying", true);
        levelManager.StartLevel();
        // Shows icons only for power-ups already owned.
        SetPowerUpIconsOnStart();
    }

    /// <summary>
    /// Shows the menu panel when menu button is clicked.
    /// </summary>
    public void OnMenuButtonClicked()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        menuPanel.SetActive(true);
    }

    //Pause screen button click functions
    /// <summary>
    /// Pauses the level and shows the pause panel.
    /// </summary>
    public void OnPauseButtonClicked()
    {
        // Pausing is refused while the player is sinking or crashed, so the crash sequence cannot
        // be interrupted.
        if (playerManager.playerStatus != PlayerStatus.Sinking &&
            playerManager.playerStatus != PlayerStatus.Crashed)
        {
            MiniGame1MusicHandler.instance.PlayClickSound();
            // Reloads mission data so the pause panel shows current progress.
            missionManager.LoadData();
            // Re-enables resume, which ShowFinishScreen may have disabled.
            resumeButton.GetComponent<Button>().interactable = true;
            pausePanel.SetActive(true);

            levelManager.PauseLevel();
            playerManager.SetCharacterAnimationRunning(false);
        }
    }

    /// <summary>
    /// Resumes the level and hides the pause panel.
    /// </summary>
    public void OnResumeButtonClicked()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        pausePanel.SetActive(false);

        levelManager.ResumeLevel();
        playerManager.SetCharacterAnimationRunning(true);
    }

    /// <summary>
    /// Restarts the level
    /// </summary>
    public void OnRetryButtonClicked()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        // Stops a running revive countdown. Otherwise it would later hide the revive icon and open
        // the finish screen over the restarted run.
        if (reviveCoroutine != null)
        {
            StopCoroutine(reviveCoroutine);
        }

        pausePanel.SetActive(false);

        levelManager.Restart();

        Reset();

        AdvertisementManager.instance.ShowMiniGame1Interstitial();
    }

    /// <summary>
    /// Handles the sound and music button clicks
    /// </summary>
    public void OnSoundButtonClicked()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        MiniGame1MusicHandler.instance.OnButtonSound();
    }

    public void OnMusicButtonClicked()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        MiniGame1MusicHandler.instance.OnButtonMusic();
    }

    public void OnButtonInfoClicked()
    {
        isOnlyMenuActive = false;
        MiniGame1MusicHandler.instance.PlayClickSound();
        infoPanel.SetActive(true);
    }

    /// <summary>
    /// Handles the shop, missions and how to use button click events for main screen
    /// </summary>
    public void OnShopButtonClicked()
    {
        isOnlyMenuActive = false;
        MiniGame1MusicHandler.instance.PlayClickSound();
        UpdateShopPrices();
        shopPanel.SetActive(true);
    }

    public void OnMissionsButtonClicked()
    {
        isOnlyMenuActive = false;
        MiniGame1MusicHandler.instance.PlayClickSound();
        missionManager.LoadData();
        missionsPanel.SetActive(true);
    }

    public void OnHowToUseButtonClicked()
    {
        isOnlyMenuActive = false;
        MiniGame1MusicHandler.instance.PlayClickSound();
        howToUsePanel.SetActive(true);
    }

    /// <summary>
    /// Loads main menu when exit
    /// </summary>
    public void OnExitButtonClicked()
    {
        // Leaves at once without showing exitPanel.
        SceneManager.LoadScene(Constants.MINIGAMES);
    }

    /// <summary>
    /// Confirmation window to exit the mini game
    /// </summary>
    public void OnButton_ExitYes()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        SceneManager.LoadScene(Constants.MINIGAMES);
    }

    public void OnButton_ExitNo()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        exitPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the confirmation window
    /// </summary>
    public void ShowConfirmationWindow()
    {
        confirmationPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the confirmation window
    /// </summary>
    public void CloseConfirmationWindow()
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        confirmationPanel.SetActive(false);
    }

    /// <summary>
    /// Event listener function for confirmation button
    /// </summary>
    public void ConfirmationButtonYesClicked()
    {
        isPlayButtonClicked = false;
        // Reloads the whole mini-game scene, so every manager is rebuilt rather than reset in
        // place.
        SceneManager.LoadScene(Constants.MINI_GAME_1);
    }

    /// <summary>
    /// Handles the navigation of game screens
    /// </summary>
    public void BackToMainMenu()
    {
        // Hides every panel and stops the background animation; isOnlyMenuActive is left as it is.
        backgroundMover.SetBool("isPlaying", false);
        MiniGame1MusicHandler.instance.PlayClickSound();
        menuPanel.SetActive(false);
        pausePanel.SetActive(false);
        missionsPanel.SetActive(false);
        shopPanel.SetActive(false);
        howToUsePanel.SetActive(false);
        infoPanel.SetActive(false);
    }

    public void BackToMenuPanel()
    {
        isOnlyMenuActive = true;
        MiniGame1MusicHandler.instance.PlayClickSound();
        missionsPanel.SetActive(false);
        infoPanel.SetActive(false);
        howToUsePanel.SetActive(false);
        shopPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the crash panel with collected coins
    /// </summary>
    public void ShowCrashScreen(int distance)
    {
        missionManager.LoadData();

        // When at least one revive is owned, the payout and finish screen are left to the
        // countdown, and the run can still go on through UseRevive.
        if(MiniGame1SaveManager.revive > 0)
        {
            reviveCoroutine = StartCoroutine(ReviveCountdown(distance));
        }
        else
        {
            // The finish screen opens after a 2 second delay, while the rewards are granted
            // at once.
            Invoke("ShowFinishScreen", 2f);
            PayOut(distance);
        }
    }

    void PayOut(int distance)
    {
        // Integer division turns distance into coins: 1000 gives 6, and anything under 150
        // gives 0.
        distance = (distance / 150);

        Wallet.instance.IncreaseCoins(distance, null);
        // Each such run also grants 30 energy and 5 experience, whatever the distance.
        EnergyHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, 30f);
        XpLevel.instance.IncreaseXpValue(5);
    }

    public void ShowFinishScreen()
    {
        // The pause panel doubles as the end screen, with resume disabled, before the level
        // manager is told the run is over.
        pausePanel.SetActive(true);
        resumeButton.GetComponent<Button>().interactable = false;

        levelManager.LevelEnded();
    }

    /// <summary>
    /// Displays the powerup icon at top right of the game screen
    /// </summary>
    public void ShowPowerup(string name)
    {
        // Each known name adds one to its saved count and saves. Revive gets no icon here because
        // only ReviveCountdown shows its icon, after a crash. Unknown names change nothing but
        // still refresh the shop.
        switch (name)
        {
            case "ExtraSpeed":
                MiniGame1SaveManager.extraSpeed++;
                MiniGame1SaveManager.SaveData();
                ShowPowerUpIcon(0);
                break;
            case "Shield":
                MiniGame1SaveManager.shield++;
                MiniGame1SaveManager.SaveData();
                ShowPowerUpIcon(1);
                break;
            case "SonicBlast":
                MiniGame1SaveManager.sonicWave++;
                MiniGame1SaveManager.SaveData();
                ShowPowerUpIcon(2);
                break;
            case "Revive":
                MiniGame1SaveManager.revive++;
                MiniGame1SaveManager.SaveData();
                break;
            default:
                break;
        }

        UpdateShopPrices();
    }

    /// <summary>
    /// Updates the score and coin values on the UI
    /// </summary>
    public void UpdateDistance(int newDist)
    {
        distancePlayPage.text = newDist.ToString();
    }

    public void UpdateCoins(int newAmmount)
    {
        coinAmmountPlayPage.text = newAmmount.ToString();
    }

    public void Resume()
    {
        // Unlike OnResumeButtonClicked, this plays no click sound.
        pausePanel.gameObject.SetActive(false);
        levelManager.ResumeLevel();
        playerManager.SetCharacterAnimationRunning(true);
    }

    /// <summary>
    /// Resets the values on the UI
    /// </summary>
    public void Reset()
    {
        coinAmmountPlayPage.text = "0";
        distancePlayPage.text = "0";
    }

    /// <summary>
    /// Handles the shop buttons
    /// </summary>
    public void BuyPowerUp(int powerUpNo)
    {
        MiniGame1MusicHandler.instance.PlayClickSound();
        // Shop buttons pass 1 to 4 for the power-ups, in shopPrices order, and 5 and 6 for the two
        // skins; any other number only plays the click sound.
        switch (powerUpNo)
        {
            //Speed
            case 1: BuySpeed();
                break;
            //Shield
            case 2: BuyShield();
                break;
            //Sonic Blast
            case 3: BuySonicBlast();
                break;
            //Revive
            case 4: BuyRevive();
                break;
            //Player1
            case 5: BuyPlayer1();
                break;
            //Player2
            case 6: BuyPlayer2();
                break;
            default:
                break;
        }
    }

    private void BuySpeed()
    {
        int price = int.Parse(shopPrices[0]);

        // Buying is allowed down to exactly zero coins: with 100 coins and a price of 100 the
        // purchase goes through and leaves 0.
        if ((MiniGame1SaveManager.coinAmmount - price) >= 0)
        {
            // Coins are taken off before SaveData, so one save stores both the lower balance and
            // the new item.
            MiniGame1SaveManager.coinAmmount -= price;

            MiniGame1SaveManager.extraSpeed++;
            MiniGame1SaveManager.SaveData();

            // Reports the purchase to the mission manager under the same name ShowPowerup uses.
            missionManager.ShopEvent("ExtraSpeed");
            UpdateShopPrices();
        }
    }

    private void BuyShield()
    {
        // Same steps as BuySpeed, with the price at index 1.
        int price = int.Parse(shopPrices[1]);

        if ((MiniGame1SaveManager.coinAmmount - price) >= 0)
        {
            MiniGame1SaveManager.coinAmmount -= price;

            MiniGame1SaveManager.shield++;
            MiniGame1SaveManager.SaveData();

            missionManager.ShopEvent("Shield");
            UpdateShopPrices();
        }
    }

    private void BuySonicBlast()
    {
        // Same steps as BuySpeed, with the price at index 2.
        int price = int.Parse(shopPrices[2]);

        if ((MiniGame1SaveManager.coinAmmount - price) >= 0)
        {
            MiniGame1SaveManager.coinAmmount -= price;

            MiniGame1SaveManager.sonicWave++;
            MiniGame1SaveManager.SaveData();

            missionManager.ShopEvent("SonicBlast");
            UpdateShopPrices();
        }
    }

    private void BuyRevive()
    {
        // Same steps as BuySpeed, with the price at index 3.
        int price = int.Parse(shopPrices[3]);

        if ((MiniGame1SaveManager.coinAmmount - price) >= 0)
        {
            MiniGame1SaveManager.coinAmmount -= price;

            MiniGame1SaveManager.revive++;
            MiniGame1SaveManager.SaveData();

            missionManager.ShopEvent("Revive");
            UpdateShopPrices();
        }
    }

    private void BuyPlayer1()
    {
        // The first skin costs nothing, so this only acts when the other skin is in use.
        if(MiniGame1SaveManager.currentSkinID != 0)
        {
            MiniGame1SaveManager.currentSkinID = 0;
            MiniGame1SaveManager.SaveData();
            // Sprite, animator, player manager skin and collider are switched together so that
            // look and hit area match.
            player.GetComponent<SpriteRenderer>().sprite = subs1;
            player.GetComponent<Animator>().runtimeAnimatorController = sub1;
            playerManager.ChangeSkin(0);
            UpdateShopPrices();
            MiniGame1PlayerManager.instance.ChangeCollider();
        }
    }

    private void BuyPlayer2()
    {
        // skin2Unlocked works as a 0/1 flag. While it is 0, the skin must be bought at the price
        // at index 4, which also selects it. Once it is 1, the button only selects the skin, at no
        // cost.
        if(MiniGame1SaveManager.skin2Unlocked == 0)
        {
            int price = int.Parse(shopPrices[4]);
            if ((MiniGame1SaveManager.coinAmmount - price) >= 0)
            {
                MiniGame1SaveManager.coinAmmount -= price;
                MiniGame1SaveManager.skin2Unlocked = 1;
                MiniGame1SaveManager.currentSkinID = 1;
                MiniGame1SaveManager.SaveData();
                player.GetComponent<SpriteRenderer>().sprite = subs2;
                player.GetComponent<Animator>().runtimeAnimatorController = sub2;
                playerManager.ChangeSkin(1);
                UpdateShopPrices();
            }
        }
        else if(MiniGame1SaveManager.currentSkinID != 1)
        {
            MiniGame1SaveManager.currentSkinID = 1;
            MiniGame1SaveManager.SaveData();
            player.GetComponent<SpriteRenderer>().sprite = subs2;
            player.GetComponent<Animator>().runtimeAnimatorController = sub2;
            playerManager.ChangeSkin(1);
            UpdateShopPrices();
        }

        MiniGame1PlayerManager.instance.ChangeCollider();
    }

    /// <summary>
    /// Handles the powerup icon click events
    /// </summary>
    public void UsePowerUp(int powerUpNo)
    {
        // Called from the in-game power-up icons, numbered 1 to 4 as in BuyPowerUp.
        switch (powerUpNo)
        {
            //Speed
            case 1: UseExtraSpeed();
                break;
            //Shield
            case 2: UseShield();
                break;
            //Sonic Blast
            case 3: UseSonicBlast();
                break;
            //Revive
            case 4: UseRevive();
                break;
            default:
                break;
        }
    }

    private void UseExtraSpeed()
    {
        // When the power-up manager refuses, nothing is spent and the icon stays.
        if (!powerupManager.CanUsePowerup())
        {
            return;
        }

        MiniGame1MusicHandler.instance.PlayPowerupUsedSound();

        MiniGame1SaveManager.extraSpeed--;
        MiniGame1SaveManager.SaveData();
        UpdateShopPrices();

        // The icon is hidden after one use even when the count is still above zero; only
        // ShowPowerup or SetPowerUpIconsOnStart shows it again.
        HidePowerUpIcon(0);
        powerupManager.ExtraSpeed();
    }

    private void UseShield()
    {
        if (!powerupManager.CanUsePowerup())
        {
            return;
        }

        MiniGame1MusicHandler.instance.PlayPowerupUsedSound();

        MiniGame1SaveManager.shield--;
        MiniGame1SaveManager.SaveData();
        UpdateShopPrices();

        HidePowerUpIcon(1);
        powerupManager.Shield();
    }

    private void UseSonicBlast()
    {
        if (!powerupManager.CanUsePowerup())
        {
            return;
        }

        MiniGame1MusicHandler.instance.PlayPowerupUsedSound();

        MiniGame1SaveManager.sonicWave--;
        MiniGame1SaveManager.SaveData();
        UpdateShopPrices();

        HidePowerUpIcon(2);
        powerupManager.SonicBlast();
    }

    private void UseRevive()
    {
        // The countdown is stopped first so it cannot open the finish screen after the revive. The
        // level and power-up managers then continue the run.
        MiniGame1MusicHandler.instance.PlayReviveSound();

        StopCoroutine(reviveCoroutine);
        levelManager.ReviveUsed();
        powerupManager.Revive();

        MiniGame1SaveManager.revive--;
        MiniGame1SaveManager.SaveData();
        UpdateShopPrices();

        HidePowerUpIcon(3);
    }

    /// <summary>
    /// Displays only that powerups which the player owns
    /// </summary>
    public void SetPowerUpIconsOnStart()
    {
        // Only turns icons on, so icons for power-ups at zero keep whatever state they had. Revive
        // has no check here because its icon appears only after a crash.
        if (MiniGame1SaveManager.extraSpeed > 0)
        {
            powerupIcons[0].gameObject.SetActive(true);
        }

        if (MiniGame1SaveManager.shield > 0)
        {
            powerupIcons[1].gameObject.SetActive(true);
        }

        if (MiniGame1SaveManager.sonicWave > 0)
        {
            powerupIcons[2].gameObject.SetActive(true);
        }
    }

    public void ShowPowerUpIcon(int powerUpNo)
    {
        powerupIcons[powerUpNo].gameObject.SetActive(true);
    }

    public void HidePowerUpIcon(int powerUpNo)
    {
        powerupIcons[powerUpNo].gameObject.SetActive(false);
    }

    /// <summary>
    /// Revive powerup will come active only if the player ship falls
    /// </summary>
    IEnumerator ReviveCountdown(int distance)
    {
        // Example with reviveCountdown 5: the icon appears 1.5 seconds after the crash and stays
        // for 3.5 seconds. The run is then paid and the finish screen opens unless UseRevive or retry has stopped the
        // coroutine.
        yield return new WaitForSeconds(1.5f);

        ShowPowerUpIcon(3);

        yield return new WaitForSeconds(reviveCountdown - 1.5f);

        HidePowerUpIcon(3);
        PayOut(distance);
        ShowFinishScreen();
    }

    public void UpdateShopPrices()
    {
        // Counts follow the order of shopItemsAmmount and of the power-up entries in shopPrices.
        int[] itemCounts = 
            { MiniGame1SaveManager.extraSpeed, MiniGame1SaveManager.shield, MiniGame1SaveManager.sonicWave, MiniGame1SaveManager.revive };

        for (int i = 0; i < shopPrices.Length; i++)
        {
            shopItemsPrices[i].text = shopPrices[i];
        }

        for (int i = 0; i < itemCounts.Length; i++)
        {
            shopItemsAmmount[i].text = itemCounts[i].ToString();
        }

        // The skin in use always gets sprite 2. With currentSkinID 1, button 1 gets 2 and button 0
        // gets 1. With currentSkinID 0 and skin2Unlocked 1, button 0 gets 2 and button 1 gets 1.
        // While still locked, button 1 gets 0.
        playerShopButtons[MiniGame1SaveManager.currentSkinID].sprite = buttonSprites[2];
        if(MiniGame1SaveManager.currentSkinID == 1)
        {
            playerShopButtons[0].sprite = buttonSprites[1];
        }
        else if (MiniGame1SaveManager.skin2Unlocked == 1)
        {
            playerShopButtons[1].sprite = buttonSprites[1];
        }
        else
        {
            playerShopButtons[1].sprite = buttonSprites[0];
        }

        coinAmmountShop.text = MiniGame1SaveManager.coinAmmount.ToString();
    }

    public void UpdateUIText(int coinsAmmount, int bestDistance)
    {
        // Writes to the shop's coin label, not the in-run one, and adds M after the best distance.
        coinAmmountShop.text = coinsAmmount.ToString();
        distanceBest.text = bestDistance.ToString() + "M";
    }
}
