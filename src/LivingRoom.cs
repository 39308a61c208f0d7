/*
 * Runs the living room scene: the furniture window toggle, scene switches, a wheel of fortune
 * unlocked by a rewarded video, and a set of paid or free character animations that earn coins, XP
 * and energy. Wheel spins follow a fixed prize order whose position is saved in PlayerPrefs, so
 * the sequence carries over between sessions; canSpin and currentPrize carry state from the spin
 * button to the delayed reward coroutine. Every animation handler first toggles its menu panel,
 * then gates on ownership, the IS_SLEEPING flag and LIVINGROOM_ENERGY below 95 before starting a
 * coroutine that mutes music, plays the clip for its audio length, grants rewards and restores the
 * scene.
 */
using System.Collections;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class LivingRoom : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started in the scene.
    /// </summary>
    public static LivingRoom instance;

    public GameObject panelAnimations, panelMusicAnimations, mouse, spider, fluffy;

    public Image imageFade;

    public GameObject roomSpecificCanvas;

    #region Wheel Of Forutne Vars

    [Header("Wheel Of Forutne")]

    //Prizes the user can get
    public Prize[] prizes;

    //Prize received panel
    public GameObject panelPrizeReceived;

    //Prize image (currently visible prize on the pane)
    public Image imagePrize;

    //Prize text(currently visible text on the panel)
    public Text textPrize;

    //The wheel object 
    public GameObject wheelOfFortune;

    //The wheel to rotate without the marker
    public GameObject wheelToRotate;

    //Background image for the wheel
    public Image imageSpinBG;

    //Spinn button on the wheel
    public GameObject buttonSpin;

    /// <summary>
    /// Shown again and restarted when the furniture window closes; RestartAll is called when the
    /// wheel is closed.
    /// </summary>
    public GiftAnimation gift;

    /// <summary>
    /// canSpin stays false from the moment a spin starts until SpinCoroutine hands out the prize,
    /// which blocks double taps during the 10 second rotation.
    /// </summary>
    public bool isWheelOfFortunePanelActive = false, canSpin = true;

    //The normalized angle of close prize
    private float targetAngle;

    /// <summary>
    /// Index into prizes picked by OnButton_Spin and read later by SpinCoroutine and
    /// GiveWheelOfFortuneReward.
    /// </summary>
    private int currentPrize;

    /// <summary>
    /// Re-enabled only when IS_SLEEPING is not 1, so a sleeping character stays hidden after the
    /// wheel closes.
    /// </summary>
    public GameObject characterToHide;

    public GameObject[] objectsToHide;

    #endregion

    /// <summary>
    /// Local mirrors of the Animator "Open" bools; they assume nothing else changes those
    /// parameters.
    /// </summary>
    private bool isAnimationsOpen = false, isMusicAnimationsOpen = false;
    /// <summary>
    /// Hidden for the length of most animation coroutines and re-enabled at their end.
    /// </summary>
    public GameObject[] hideObjectsOnAnimation;

    private int[] mostCommonPrizePosition = { 0 };
    private int[] commonPrizePositions = { 3, 5, 7 };
    private int[] rarePrizePositions = { 2, 6, 9 };
    private int[] epicPrizePositions = { 4, 8 };
    private int[] legendaryPrizePositions = { 1 };

    /// <summary>
    /// Values are wheel slots, indexes into prizes, handed out in this order and repeating after 13
    /// spins. For example a saved spin count of 2 gives prize 9 and stores 3; a count of 12 gives
    /// prize 1 and wraps the stored count to 0.
    /// </summary>
    private int[] predefinedPrizeOrder = { 0, 0, 9, 4, 7, 7, 3, 3, 3, 5, 6, 8, 1 };

    void Start()
    {
        // Forcing the Graphic colours to opaque white and then setting the CanvasRenderer alpha to
        // 0 instantly leaves both overlays invisible while letting later CrossFadeAlpha calls fade
        // them in.
        instance = this;

        imageSpinBG.color = Color.white;
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        imageFade.color = Color.white;
        imageFade.CrossFadeAlpha(0, 0, true);
        Screen.orientation = ScreenOrientation.Portrait;
    }

    /// <summary>
    /// The branch is chosen from the flag as it stands before toggleFurnituresWindow runs: when it
    /// is set, the room canvas and gift come back and the gift animation restarts; otherwise they
    /// are hidden.
    /// </summary>
    public void OnButton_FurnitureButton()
    {
        if (UIButtonHandler.instance.isFurnitureUpgradeWindowOpen)
        {
            roomSpecificCanvas.SetActive(true);
            gift.gameObject.SetActive(true);
            gift.GetComponent<GiftAnimation>().Start();
            imageSpinBG.CrossFadeAlpha(0, 0, true);
            imageFade.color = Color.white;
            imageFade.CrossFadeAlpha(0, 0, true);
        }
        else
        {
            gift.gameObject.SetActive(false);
            roomSpecificCanvas.SetActive(false);
            imageFade.color = Color.white;
            imageFade.CrossFadeAlpha(0, 0, true);
        }
	 FurnitureUtils.instance.toggleFurnituresWindow();
    }

    public void OnButton_Puzzle()
    {
        UIButtonHandler.instance.OnButton_LoadLevel(Constants.PUZZLE);
    }

    public void OnButton_Wardrobe()
    {
		// A sleeping character (IS_SLEEPING == 1) blocks the wardrobe and shows the "Wake me up"
		// message instead.
		if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1) {
			// Saves the current scene name under PREVIOUS_LOADED_SCENE before the wardrobe scene
			// replaces this one.
			PlayerPrefs.SetString (Constants.PREVIOUS_LOADED_SCENE, SceneManager.GetActiveScene().name);
			SceneManager.LoadScene (Constants.WARDROBE);
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");	
		}
    }

    /// <summary>
    /// Opens the wheel after the rewarded video: fades in the backdrop over 0.3 s, shows the wheel
    /// and spin button, shrinks any prize panel away and hides the character and clutter objects.
    /// </summary>
    public void OnRewardVideoCompleted()
    {
        imageSpinBG.CrossFadeAlpha(1, 0.3f, true);
        wheelOfFortune.SetActive(true);
        buttonSpin.SetActive(true);
        iTween.ScaleTo(panelPrizeReceived, Vector3.zero, 0.35f);
        characterToHide.SetActive(false);
        foreach (GameObject objectToHide in objectsToHide)
        {
            objectToHide.SetActive(false);
        }

        isWheelOfFortunePanelActive = true;
    }

    public void OnButton_Spin()
    {
        if (canSpin)
        {
            canSpin = false;
            buttonSpin.SetActive(false);

            // The saved spin count, default 0, is the position in predefinedPrizeOrder; it is
            // advanced and saved before the wheel moves, so leaving mid-spin still consumes that
            // prize slot.
            int spinNumber = PlayerPrefs.GetInt(Constants.NUMBER_OF_SPINS, 0);
            currentPrize = predefinedPrizeOrder[spinNumber];

            spinNumber++;
            if (spinNumber >= predefinedPrizeOrder.Length)
            {
                spinNumber = 0;
            }
            PlayerPrefs.SetInt(Constants.NUMBER_OF_SPINS, spinNumber);

            //Normalized angle of the prize
            targetAngle = -36 * currentPrize;

            // The wheel has ten 36 degree slots, so slot n sits at -36n degrees. DeltaAngle
            // returns the shortest signed turn in the range -180 to 180, and subtracting 2160 adds
            // six full backward turns. Example: wheel at z 0 and prize 9 give target -324, delta
            // 36, amount -2124, which ends at 36 degrees, the same as -324.
            float deltaAngle = Mathf.DeltaAngle(wheelToRotate.transform.eulerAngles.z, targetAngle);

            Hashtable table = new Hashtable();
            table.Add("easetype", iTween.EaseType.easeOutQuint);    //method to smooth the wheel                                
            table.Add("amount", new Vector3(0, 0, deltaAngle - (360 * 6)));
            // Ten seconds of easeOutQuint rotation; SpinCoroutine waits slightly longer so the
            // prize appears only after the wheel has settled.
            table.Add("time", 10);

            //Rotate the wheel unsing an Itween function
            iTween.RotateAdd(wheelToRotate, table);

            StartCoroutine(SpinCoroutine());
        }
    }

    private IEnumerator SpinCoroutine()
    {
        // Half a second beyond the 10 second iTween rotation set in OnButton_Spin.
        yield return new WaitForSeconds(10.5f);

        //Display the prize and save it
        GiveWheelOfFortuneReward(prizes[currentPrize].GetSprite(), prizes[currentPrize].GetText());
        canSpin = true;
    }

    /// <summary>
    /// Shows the prize panel with the given sprite and text, then grants prizes[currentPrize]. When
    /// the prize text matches a potion whose "unlocked" key already exists in PlayerPrefs, only the
    /// displayed text and sprite switch to another prize entry (6 for the hungry and energy
    /// potions); the reward granted is still the spun one.
    /// </summary>
    public void GiveWheelOfFortuneReward(Sprite _spritePrize, string _textPrize)
    {
        wheelOfFortune.SetActive(false);
        imagePrize.sprite = _spritePrize;
        imagePrize.preserveAspect = true;
        textPrize.text = _textPrize;

        // The comparison is on the prize text, so it only matches when a Prize's GetText returns
        // exactly the potion constant.
        if (_textPrize == Constants.POTION_HUNGRY)
        {
            if (PlayerPrefs.HasKey(Constants.POTION_HUNGRY + "unlocked"))
            {
                textPrize.text = prizes[6].GetText();
                imagePrize.sprite = prizes[6].GetSprite();
            }
        }

        if (_textPrize == Constants.POTION_ENERGY)
        {
            if (PlayerPrefs.HasKey(Constants.POTION_ENERGY + "unlocked"))
            {
                textPrize.text = prizes[6].GetText();
                imagePrize.sprite = prizes[6].GetSprite();
            }
        }

        // Same check for the max potion; the fallback shown is prize 8.
        if (_textPrize == (Constants.POTION_MAX))
        {
            if (PlayerPrefs.HasKey(Constants.POTION_MAX + "unlocked"))
            {
                textPrize.text = prizes[8].GetText();
                imagePrize.sprite = prizes[8].GetSprite();
            }
        }
        prizes[currentPrize].GiveReward();
        iTween.ScaleTo(panelPrizeReceived, Vector3.one, 0.35f);
    }

    /// <summary>
    /// Restores the room like OnButton_CloseWheelOfFortune, but instead of restarting the gift it
    /// requests another rewarded video, which can lead back to OnRewardVideoCompleted.
    /// </summary>
    public void OnButton_SpinAgain()
    {
        foreach (GameObject objectToHide in objectsToHide)
        {
            objectToHide.SetActive(true);
        }

		if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) == 1) {
			characterToHide.SetActive (false);
		} else {
			characterToHide.SetActive (true);
		}
        imageSpinBG.CrossFadeAlpha(0, 0.35f, true);
        buttonSpin.SetActive(false);
        iTween.ScaleTo(panelPrizeReceived, Vector3.zero, 0.35f);
        isWheelOfFortunePanelActive = false;

        AdvertisementManager.instance.ShowGiftPackageRewardedVideo();
    }

    /// <summary>
    /// Restores everything hidden by OnRewardVideoCompleted, fades out the backdrop over 0.35 s,
    /// hides the spin button and prize panel, and restarts the gift.
    /// </summary>
    public void OnButton_CloseWheelOfFortune()
    {
        foreach (GameObject objectToHide in objectsToHide)
        {
            objectToHide.SetActive(true);
        }

		if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) == 1) {
			characterToHide.SetActive (false);
		} else {
			characterToHide.SetActive (true);
		}
        imageSpinBG.CrossFadeAlpha(0, 0.35f, true);
        buttonSpin.SetActive(false);
        iTween.ScaleTo(panelPrizeReceived, Vector3.zero, 0.35f);
        gift.RestartAll();
        isWheelOfFortunePanelActive = false;
    }

    /// <summary>
    /// Flips the "Open" Animator bool and the local flag together; every animation button calls
    /// this first, so picking an animation closes the panel it was chosen from.
    /// </summary>
    public void OnButton_OpenAnimations()
    {
        UIButtonHandler.instance.PlayButtonSound();
        if (!isAnimationsOpen)
        {
            panelAnimations.GetComponent<Animator>().SetBool("Open", true);
        }
        else
        {
            panelAnimations.GetComponent<Animator>().SetBool("Open", false);
        }
        isAnimationsOpen = !isAnimationsOpen;
    }

    /// <summary>
    /// Same toggle as OnButton_OpenAnimations for the music panel and its "OpenMusicAnimations"
    /// parameter.
    /// </summary>
    public void OnButton_OpenMusicAnimations()
    {
        UIButtonHandler.instance.PlayButtonSound();
        if (!isMusicAnimationsOpen)
        {
            panelMusicAnimations.GetComponent<Animator>().SetBool("OpenMusicAnimations", true);
        }
        else
        {
            panelMusicAnimations.GetComponent<Animator>().SetBool("OpenMusicAnimations", false);
        }
        isMusicAnimationsOpen = !isMusicAnimationsOpen;
    }

    /// <summary>
    /// Free animation with no ownership check, but it starts only while the character's base layer
    /// is in the idle state, so repeated taps during it are ignored without a message.
    /// </summary>
    public void OnButton_TurningIntoRabbit()
    {
        OnButton_OpenAnimations();
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1) {			
			if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
				// Unlike the other handlers, failing this idle check shows no message at all.
				if (Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE)) {
					StartCoroutine(TurningIntoRabbitCourutine());
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
		}
    }

    /// <summary>
    /// Energy is read again after the clip, so coins and XP are granted only if it is still below
    /// 95 at that point, while energy is added regardless. UnityEngine.Random.Range with ints
    /// excludes the upper bound: XP is 8 or 9 and energy here is 15 to 19.
    /// </summary>
    private IEnumerator TurningIntoRabbitCourutine()
    {
        AudioManager.instance.StopSound();
        yield return new WaitForSeconds(0.1f);
        Character.instance.PlayAnimation(Constants.TURNING_INTO_RABBIT);
        Character.instance.PlayCharacterSound(AudioManager.instance.ballonFish);
        yield return new WaitForSeconds(AudioManager.instance.ballonFish.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (15, 20));
        yield return new WaitForSeconds(0.3f);
        // Snaps the wheel backdrop invisible in case it was left faded in.
        imageSpinBG.CrossFadeAlpha(0, 0f, true);
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Checks run in order: purchase first, which opens the purchase panel for SCAREDOFMOUSE if it
    /// is not owned, then sleep, then energy below 95.
    /// </summary>
    public void OnButton_ScaredOfMouse()
    {
        OnButton_OpenAnimations();
        if (UIButtonHandler.instance.IsBought(Constants.SCAREDOFMOUSE))
		{
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) {
				if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
					StartCoroutine (ScaredOfMouseCoroutine ());
				} else {
					UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (Constants.SCAREDOFMOUSE, true, string.Empty);
		}
    }

    /// <summary>
    /// The mouse prop appears 0.5 s before the character reacts and is hidden again 0.35 s after
    /// the rewards; energy gained is 10 to 14.
    /// </summary>
    private IEnumerator ScaredOfMouseCoroutine()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        mouse.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Character.instance.PlayAnimation(Constants.SCAREDOFMOUSE);
        Character.instance.PlayCharacterSound(AudioManager.instance.scaredOfMouse);
        yield return new WaitForSeconds(AudioManager.instance.scaredOfMouse.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);
        mouse.SetActive(false);
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Same purchase, sleep and energy gate as OnButton_ScaredOfMouse, for SCARED.
    /// </summary>
    public void OnButton_Scared()
    {
        OnButton_OpenAnimations();
        if (UIButtonHandler.instance.IsBought(Constants.SCARED))
        {
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) {
				if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
					StartCoroutine (Scared ());
				} else {
					UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (Constants.SCARED, true, string.Empty);
		}
    }

    /// <summary>
    /// The spider prop appears together with the animation and stays for the clip length plus 0.35
    /// s.
    /// </summary>
    private IEnumerator Scared()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        spider.SetActive(true);
        Character.instance.PlayAnimation(Constants.SCARED);
        Character.instance.PlayCharacterSound(AudioManager.instance.scared);
        yield return new WaitForSeconds(AudioManager.instance.scared.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);
        spider.SetActive(false);
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Same purchase, sleep and energy gate, for PINEAPPLEFALLING.
    /// </summary>
    public void OnButton_PineappleFalling()
    {
        OnButton_OpenAnimations();
        if (UIButtonHandler.instance.IsBought(Constants.PINEAPPLEFALLING))
        {
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) {
				if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
					StartCoroutine (PineappleFalling ());
				} else {
					UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (Constants.PINEAPPLEFALLING, true, string.Empty);
		}
    }

    private IEnumerator PineappleFalling()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        Character.instance.PlayAnimation(Constants.PINEAPPLEFALLING);
        Character.instance.PlayCharacterSound(AudioManager.instance.pineappleFalling);
        yield return new WaitForSeconds(AudioManager.instance.pineappleFalling.length);
        // Fades the white overlay in over 0.5 s, keeps it opaque for another 0.5 s, then fades it
        // out while the rewards are granted.
        imageFade.CrossFadeAlpha(1, 0.5f, true);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        imageFade.CrossFadeAlpha(0, 0.5f, true);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);        
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Same purchase, sleep and energy gate, for SNEEZING.
    /// </summary>
    public void OnButton_Sneezing()
    {
        OnButton_OpenAnimations();
        if (UIButtonHandler.instance.IsBought(Constants.SNEEZING))
        {
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) {
				if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
					StartCoroutine (Sneezing ());
				} else {
					UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");	
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (Constants.SNEEZING, true, string.Empty);
		}
    }

    private IEnumerator Sneezing()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        // The fluffy prop is visible from the start of the animation until 0.35 s after the
        // rewards.
        fluffy.SetActive(true);
        Character.instance.PlayAnimation(Constants.SNEEZING);
        Character.instance.PlayCharacterSound(AudioManager.instance.sneezing);
        yield return new WaitForSeconds(AudioManager.instance.sneezing.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);
        fluffy.SetActive(false);
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Free music animation: toggles the music panel and only checks sleep and energy.
    /// </summary>
    public void OnButton_PlayingInstrument()
    {
        OnButton_OpenMusicAnimations();
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1) {
			if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
				StartCoroutine (PlayingInstrument ());
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
		}
    }

    /// <summary>
    /// Same sequence as the other animation coroutines without a prop: mute, hide, play for the
    /// clip length, reward, restore, then resume music 0.5 s later.
    /// </summary>
    private IEnumerator PlayingInstrument()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        Character.instance.PlayAnimation(Constants.PLAYINGINSTRUMENT);
        Character.instance.PlayCharacterSound(AudioManager.instance.playingInstrument);
        yield return new WaitForSeconds(AudioManager.instance.playingInstrument.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);        
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Purchase, sleep and energy gate for DANCE, with the music panel toggled instead of the
    /// animations panel.
    /// </summary>
    public void OnButton_Dance()
    {
        OnButton_OpenMusicAnimations();
        if (UIButtonHandler.instance.IsBought(Constants.DANCE))
        {
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) {
				if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
					StartCoroutine (Dance ());
				} else {
					UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");				
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (Constants.DANCE, true, string.Empty);
		}
    }

    private IEnumerator Dance()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        Character.instance.PlayAnimation(Constants.DANCE);
        Character.instance.PlayCharacterSound(AudioManager.instance.dance);
        yield return new WaitForSeconds(AudioManager.instance.dance.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }

    /// <summary>
    /// Purchase, sleep and energy gate for SINGING, toggling the music panel.
    /// </summary>
    public void OnButton_Singing()
    {
        OnButton_OpenMusicAnimations();
        if (UIButtonHandler.instance.IsBought(Constants.SINGING))
        {
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) {
				if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
					StartCoroutine (Singing ());
				} else {
					UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't play anymore");
				}
			} else {
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");				
			}
		} else {
			UIButtonHandler.instance.ShowItemPurchasePanel (Constants.SINGING, true, string.Empty);
		}
    }

    /// <summary>
    /// Reward timing matches PlayingInstrument: coins and XP only if energy is still below 95 after
    /// the clip, then 10 to 14 energy.
    /// </summary>
    private IEnumerator Singing()
    {
        AudioManager.instance.StopSound();
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        Character.instance.PlayAnimation(Constants.SINGING);
        Character.instance.PlayCharacterSound(AudioManager.instance.singing);
        yield return new WaitForSeconds(AudioManager.instance.singing.length);
		if (PlayerPrefs.GetFloat (Constants.LIVINGROOM_ENERGY) < 95) {
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (UnityEngine.Random.Range (8, 10));
		}
		UIButtonHandler.instance.AddEnergy (Constants.LIVINGROOM_ENERGY, UIButtonHandler.instance.livingRoomButton, UnityEngine.Random.Range (10, 15));
        yield return new WaitForSeconds(0.35f);
        imageSpinBG.CrossFadeAlpha(0, 0, true);
        foreach (var item in hideObjectsOnAnimation)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySound();
    }
}
