/*
 * Runs the gym's two workouts, ab crunches and spins. Each starts from a button handler that
 * checks the saved sleep state, the saved gym energy and whether the character is idle. A workout
 * coroutine hides the animation switch behind a short white fade, waits out the clip's sound,
 * grants coins and XP, then hands off to StopGymAnimations. That same coroutine is the cancel path
 * when a button is pressed mid-workout. The furniture button hides the workout buttons and cancels
 * a running workout, unless the upgrade-window flag is set, in which case it shows the buttons
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GymRoom : MonoBehaviour 
{

	/// <summary>
	/// Set in Start, so it stays null until this component has started.
	/// </summary>
	public static GymRoom instance;

	public GameObject exerciseMat;

	public Image imageFade;

	public GameObject buttonSixPack;
	public GameObject buttonPushUps;
	public GameObject buttonSpin;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		imageFade.color = Color.white;
		// A zero-duration crossfade makes the white overlay transparent at once; later fades raise
		// it to hide animation changes.
		imageFade.CrossFadeAlpha (0.0f, 0.0f, true);
	}

	public void OnButton_Abs()
	{
		if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) 
		{
			if (PlayerPrefs.GetFloat (Constants.GYMROOM_ENERGY) < 95.0f) 
			{
				if (Character.instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
				{
					StartCoroutine (AbsCoroutine ());
				} 
				else 
				{
					// Pressing while the character isn't idle cancels the running workout and
					// returns to idle, so each button also works as a stop.
					StopAllCoroutines ();
					StartCoroutine (StopGymAnimations ());
				}
			} 
			else 
			{
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't workout anymore");
			}
		} 
		else 
		{
			UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
		}
	}

	IEnumerator AbsCoroutine ()
	{
		// The overlay is opaque after 0.1 s, so the animation and sound switch happen out of
		// sight.
		imageFade.CrossFadeAlpha (1.0f, 0.1f, true);
		yield return new WaitForSeconds (0.1f);
		AudioManager.instance.StopSound ();
		Character.instance.PlayAnimation (Constants.ABS, 0.0f);
		Character.instance.PlayCharacterSound (AudioManager.instance.abs, 0.0f);
		yield return new WaitForSeconds (0.1f);
		imageFade.CrossFadeAlpha (0.0f, 0.1f, true);
		// The two 0.1 s waits are subtracted, so with a 3 s clip the sequence lasts 0.1 + 0.1 +
		// 2.8 = 3 s before the reward.
		yield return new WaitForSeconds (AudioManager.instance.abs.length - 0.2f);

		// Energy is checked again after the clip. Random.Range with ints excludes the top value,
		// so each workout adds 10 to 14 XP.
		if (PlayerPrefs.GetFloat (Constants.GYMROOM_ENERGY) < 95.0f) 
		{
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (Random.Range (10, 15));
		}

		StartCoroutine (StopGymAnimations ());
	}

	public void OnButton_Spin()
	{
		if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) 
		{
			if (PlayerPrefs.GetFloat (Constants.GYMROOM_ENERGY) < 95.0f) 
			{
				if (Character.instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE))
				{
					StartCoroutine (SpinCoroutine ());
				} 
				else 
				{
					StopAllCoroutines ();
					StartCoroutine (StopGymAnimations ());
				}
			} 
			else 
			{
				UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Can't workout anymore");
			}
		} 
		else 
		{
			UIButtonHandler.instance.ShowItemPurchasePanel (string.Empty, false, "Wake me up");
		}
	}

	IEnumerator SpinCoroutine ()
	{
		imageFade.CrossFadeAlpha (1.0f, 0.1f, true);
		yield return new WaitForSeconds (0.1f);
		AudioManager.instance.StopSound ();
		Character.instance.PlayAnimation (Constants.SPIN, 0.0f);
		Character.instance.PlayCharacterSound (AudioManager.instance.backFlip, 0.0f);
		yield return new WaitForSeconds (0.1f);
		imageFade.CrossFadeAlpha (0.0f, 0.1f, true);
		// With a 1.5 s back flip sound, the front flip sound starts 0.1 + 0.1 + 1.39 = 1.59 s
		// after the press.
		yield return new WaitForSeconds (AudioManager.instance.backFlip.length - 0.11f);

		Character.instance.PlayCharacterSound (AudioManager.instance.frontFlip, 0.0f);
		yield return new WaitForSeconds (AudioManager.instance.frontFlip.length);

		if (PlayerPrefs.GetFloat (Constants.GYMROOM_ENERGY) < 95.0f) 
		{
			Wallet.instance.IncreaseCoins (5, Wallet.instance.coinStartPosition);
			XpLevel.instance.IncreaseXpValue (Random.Range (10, 15));
		}

		StartCoroutine (StopGymAnimations ());
	}

	IEnumerator StopGymAnimations ()
	{
		// Fades to opaque before the jump to idle so the cut isn't seen. It then resumes the
		// AudioManager sound that the workout stopped.
		imageFade.CrossFadeAlpha (1.0f, 0.1f, true);
		yield return new WaitForSeconds (0.15f);
		Character.instance.PlayAnimation (Constants.IDLE, 0.0f);
		Character.instance.StopCharacterSound ();
		yield return new WaitForSeconds (0.2f);
		imageFade.CrossFadeAlpha (0.0f, 0.1f, true);
		AudioManager.instance.PlaySound ();
	}

	public void OnButton_FurnitureButton()
	{
		// The flag is read before toggleFurnituresWindow runs, so it reflects the window state at
		// the moment of the press.
		if (UIButtonHandler.instance.isFurnitureUpgradeWindowOpen) 
		{
			buttonPushUps.SetActive (true);
			buttonSixPack.SetActive (true);
			buttonSpin.SetActive (true);
		} 
		else 
		{
			if (Character.instance.anim.GetCurrentAnimatorStateInfo (0).IsName (Constants.IDLE) == false) 
			{
				StopAllCoroutines ();
				StartCoroutine(StopGymAnimations());
			}
			buttonPushUps.SetActive (false);
			buttonSixPack.SetActive (false);
			buttonSpin.SetActive (false);
		}
		
		FurnitureUtils.instance.toggleFurnituresWindow ();
	}
}
