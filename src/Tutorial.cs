/*
 * Scripts the guided first-run tour as coroutines. In the tutorial scene, TutorialScenario walks
 * the player through the microphone, the furniture shop, a purchase, hitting the character and the
 * way to the bathroom. In other scenes, TutorialBathRoom runs until FIRST_START is saved. Each
 * step sets a panel text, moves the finger pointer and enables one button. It then polls flags on
 * other singletons (VoiceRecording, UIButtonHandler, FurnitureUtils, Wallet, Character, BathRoom)
 * before disabling the button again, which keeps the player on the script. Panel close and open
 * triggers are separated by half-second waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
	public GameObject freeCoinsButton;
	public GameObject furnitureButton;
	public GameObject microphoneButton;
	public GameObject decorationButton;
	public GameObject tutorialText;
	public GameObject fingerPointer;
	public GameObject buyButton;
	public GameObject backFromFurniture;
	public GameObject head;
	public GameObject leftCheek;
	public GameObject sink;
	public Button sinkButton;
	// Set when the teeth brushing starts during the tour; the brushing room loads the bathroom
	// again, and the tour goes on from there.
	private static bool teethBrushed;

	private void Start()
	{
		if (SceneManager.GetActiveScene().name == Constants.TUTORIAL)
		{
			StartCoroutine(TutorialScenario());
		}
		else if (PlayerPrefs.GetInt(Constants.FIRST_START) != 1)
		{
			// GetInt yields 0 for a missing key, so this tour starts whenever the component starts
			// outside the tutorial scene until FIRST_START is saved as 1.
			StartCoroutine(TutorialBathRoom());
		}
	}
	/// <summary>
	/// The Tutorial Scenario.
	/// </summary>
	/// <returns>The scenario.</returns>
	private IEnumerator TutorialScenario()
	{
		// WaitUntil polls once per frame and GetMouseButtonDown is true only in the press frame,
		// so each such wait needs a fresh tap; the 2 s wait before the next one keeps a quick
		// double tap from skipping the panel.
		yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		yield return new WaitForSeconds(2);
		yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		fingerPointer.SetActive(true);
		FingerMove(microphoneButton);
		microphoneButton.GetComponent<Button>().interactable = true;
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Tap on the mic and talk to me. Tap again to and I will repeat.";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		// These four waits follow one record-and-playback cycle in order: recording starts, stops,
		// playback starts, playback ends.
		yield return new WaitUntil(() => VoiceRecording.instance.isRecording == true);
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitUntil(() => VoiceRecording.instance.isRecording == false);
		yield return new WaitUntil(() => VoiceRecording.instance.isPlaying == true);
		yield return new WaitUntil(() => VoiceRecording.instance.isPlaying == false);
		microphoneButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Awesome";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Let’s go shopping!";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		FingerMove(furnitureButton);
		furnitureButton.GetComponent<Button>().interactable = true;
		// The button is enabled only for its step and turned off once the awaited flag appears.
		yield return new WaitUntil(() => UIButtonHandler.instance.isFurnitureUpgradeWindowOpen == true);
		furnitureButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "To change room floor tap the floor icon";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		FingerMove(decorationButton);
		decorationButton.GetComponent<Button>().interactable = true;
		yield return new WaitUntil(() => FurnitureUtils.instance.tutorial == true);
		decorationButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Click BUY to make a purchase!";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		FingerMove(buyButton);
		buyButton.GetComponent<Button>().interactable = true;
		// Waits for the purchase panel to open and then close before the not-enough-coins message.
		yield return new WaitUntil(() => UIButtonHandler.instance.isPurchaseItemPanelOpen == true);
		yield return new WaitUntil(() => UIButtonHandler.instance.isPurchaseItemPanelOpen == false);
		buyButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "You do not have enough coins";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "I will add some coins";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		// Grants 100 coins from the wallet's start position; the later wait needs the saved COINS
		// value to be exactly 0, so a purchase that leaves any balance keeps that step waiting.
		Wallet.instance.IncreaseCoins(100, Wallet.instance.coinStartPosition);
		yield return new WaitForSeconds(2.5f);
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Try again";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		buyButton.GetComponent<Button>().interactable = true;
		yield return new WaitUntil(() => PlayerPrefs.GetInt(Constants.COINS) == 0);
		buyButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Wow, awesome, now let’s get back";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		FingerMove(backFromFurniture);
		backFromFurniture.GetComponent<Button>().interactable = true;
		yield return new WaitUntil(() => UIButtonHandler.instance.isFurnitureUpgradeWindowOpen == false);
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "To play with me hit me!";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		leftCheek.SetActive(true);
		// Bounces the finger between a point 4.5 units right of the head and the head itself,
		// switching every 0.7 s; the flag is checked once per 1.4 s round, so the next line can
		// run up to that long after the hit.
		while (Character.instance.tutorial == false)
		{
			FingerMove(head.transform.position, 4.5f);
			yield return new WaitForSeconds(0.7f);
			FingerMove(head);
			yield return new WaitForSeconds(0.7f);
		}
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Ouch";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		yield return new WaitForSeconds(2);
		tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Let’s see the other room";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		// The scenario ends here; leaving for the bathroom is up to the enabled button's own
		// handler.
		FingerMove(UIButtonHandler.instance.bathRoomButton);
		UIButtonHandler.instance.bathRoomButton.GetComponentInChildren<Button>().interactable = true;
	}
	/// <summary>
	/// Tutorials the bath room.
	/// </summary>
	/// <returns>The bath room.</returns>
	private IEnumerator TutorialBathRoom()
	{
		// On the first pass the intro runs; when the bathroom scene loads again after brushing,
		// teethBrushed is already true and the tour goes straight to waiting for brushing to end.
		if (!teethBrushed)
		{
			yield return new WaitForSeconds(0.25f);
			tutorialText.GetComponentInChildren<Text>().text = "Great";
			tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
			yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
			tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
			yield return new WaitForSeconds(0.5f);
			tutorialText.GetComponentInChildren<Text>().text = "Touch different objects to use them!";
			tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
			FingerMove(sink);
			sinkButton.interactable = true;
			yield return new WaitUntil(() => BathRoom.instance.isBrushing == true);
			teethBrushed = true;
			fingerPointer.SetActive(false);
			tutorialText.GetComponent<Animator>().SetTrigger("ClosePanel");
		}
		// Reached on both passes, this waits for brushing to stop before the closing message.
		yield return new WaitUntil(() => BathRoom.instance.isBrushing == false);
		yield return new WaitForSeconds(0.5f);
		tutorialText.GetComponentInChildren<Text>().text = "Excellent! Now we can play.";
		tutorialText.GetComponent<Animator>().SetTrigger("OpenPanel");
		yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
		// FIRST_START is saved and the static flag cleared before loading the living room, so the
		// tour does not start again.
		PlayerPrefs.SetInt(Constants.FIRST_START, 1);
		teethBrushed = false;
		SceneManager.LoadScene(Constants.LIVINGROOM);
	}
	/// <summary>
	/// Fingers the move.
	/// </summary>
	/// <param name="target">Target.</param>
	private void FingerMove(GameObject target)
	{
		// iTween moves the pointer to the target GameObject's position over 1 s.
		iTween.MoveTo(fingerPointer, target, 1);
	}

	private void FingerMove(Vector3 target, float xOffset)
	{
		// Vector3 is a struct, so the offset changes only this copy and not the head's position.
		Vector3 newTarget = target;
		newTarget.x += xOffset;
		iTween.MoveTo(fingerPointer, newTarget, 1);
	}
}
