/*
 * Acts as the mini game hub: each button starts an asynchronous load of its scene, and OnGUI turns
 * the pending load into a visible progress bar and percentage. OnButton_OpenApp launches another
 * installed Android app by package id through the Java bridge, falling back to that app's page in
 * the store selected by UIButtonHandler.Store. Closing shows an interstitial and returns to the
 * living room a moment later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class MiniGames : MonoBehaviour
{	
    private string generatedURL;

    bool fail = false;

	public GameObject LoadingRaycaster;
	AsyncOperation async;

    void Start()
	{
        Screen.orientation = ScreenOrientation.Portrait;
        // Resets the time scale to normal speed on entry.
        Time.timeScale = 1;
    }

	public void OnButton_MiniGame1() {
		LoadScene (Constants.MINI_GAME_1);
	}
	public void OnButton_MiniGame2() {
		LoadScene (Constants.MINI_GAME_2);
	}
	public void OnButton_MiniGame3() {
		LoadScene (Constants.MINI_GAME_3);
	}
	public void OnButton_MiniGame4() {
		LoadScene (Constants.MINI_GAME_4);
	}
	public void OnButton_MiniGame5() {
		LoadScene (Constants.MINI_GAME_5);
	}

	/// <summary>
	/// Once a load has started, async stays non-null, so the loading canvas is shown and refreshed
	/// on every GUI event. The percentage uses N0 rounding, so a progress of 0.456 shows "46%".
	/// </summary>
	void OnGUI() {
		if (async != null) {
			LoadingRaycaster.GetComponent<Canvas> ().enabled = true;
			LoadingRaycaster.transform.GetChild (0).GetChild (0).GetComponent<Image> ().fillAmount = async.progress;
			LoadingRaycaster.GetComponentInChildren<Text> ().text = string.Format ("{0:N0}%", async.progress * 100); // show the current progress of the operation in percentage
		} 
	}

    /// <summary>
    /// When getLaunchIntentForPackage throws or returns null, fail is set and the store page for
    /// gameID is opened instead; with any other Store value nothing opens. All Java objects created
    /// here are disposed afterwards, with joIntent only when it exists.
    /// </summary>
    public void OnButton_OpenApp(string gameID)
    {   
        fail = false;
		// gets the build-in android activity
		AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject joUnityActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		// gets the Android-Java bridge
		AndroidJavaObject joPackageManager = joUnityActivity.Call<AndroidJavaObject>("getPackageManager");
        // try to get the intent to launch the game
        AndroidJavaObject joIntent = null;
        try
        {
            joIntent = joPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", gameID);
        }
        catch(Exception)
        {            
            fail = true;
        }

        if (joIntent == null)
        {
            fail = true;
        }

        if (fail)
        {
			if (UIButtonHandler.instance.Store == UIButtonHandler.SelectStore.Google_Play) {
				generatedURL = "https://play.google.com/store/apps/details?id=" + gameID;       
           		Application.OpenURL(generatedURL);                
			} else if(UIButtonHandler.instance.Store == UIButtonHandler.SelectStore.Amazon_Store) {
				generatedURL = "http://www.amazon.com/gp/mas/dl/android?p=" + gameID;
				Application.OpenURL(generatedURL);  
			}
            
        }
        else
        {
            joUnityActivity.Call("startActivity", joIntent);
        }
        jcUnityPlayer.Dispose();
        joUnityActivity.Dispose();
        joPackageManager.Dispose();
        if (joIntent != null)
        {
            joIntent.Dispose();
        }

    }

	/// <summary>
	/// Keeps the AsyncOperation in async so OnGUI can display its progress.
	/// </summary>
	public void LoadScene (string scene) {		
		async = SceneManager.LoadSceneAsync (scene); // start to load the target scene
		Loading ();
	}
	IEnumerator Loading() {		
		yield return async;
	}

    public void OnButton_Close()
    {       
		AdvertisementManager.instance.ShowMiniGamesExitInterstitial ();
        // Invoke finds LoadingScene by its name string, so renaming that method stops the return
        // to the living room; the 0.15 s delay follows the interstitial request.
        Invoke("LoadingScene", 0.15f);
    }

	void LoadingScene() {
		LoadScene(Constants.LIVINGROOM);
	}
}
