/*
 * Runs the splash screen. On resume it asks Android for write access to external storage, then
 * plays a loading animation and reveals a Next button. Next shows an interstitial ad and loads the
 * tutorial, the bedroom or the first gameplay scene according to saved prefs. If the permission is
 * denied, a panel appears whose OK button opens the app's system settings page; resuming from
 * there starts the request again. A hint button shows random lines in a bubble.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Hide_Splash : MonoBehaviour
{
	public Image imageSplash;

	public GameObject loadingImage;

	public GameObject btnNext;

	public GameObject panelPermissions;

	public Image imageFade;
	
	public Text textHint;

	public GameObject hintObject;
	
	/// <summary>
	/// Index of the hint last shown; it starts at 0.
	/// </summary>
	private int randomHintNumber;
	
	private bool isPermisionDenied;

	/// <summary>
	/// Guards StartGame so that only one request runs per resume. It is cleared before the player
	/// is sent to settings.
	/// </summary>
	private bool alreadyAskedForPermission;

	private bool isCoroutineOver;

	private string[] hints = new string[] {"Go poop", "Try To poop", "Poop a little bit harder", "Uf it stinks", "Watch more ads", "earn me more money", "I wont give anynthing back"};

	// Use this for initialization
	void Start ()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during loading.
		Screen.sleepTimeout = -1;
		// Sound and music are switched on at every launch, overwriting saved choices.
		PlayerPrefs.SetInt (Constants.SOUND, 1);
		PlayerPrefs.SetInt (Constants.MUSIC, 1);
		imageFade.CrossFadeAlpha (0.0f, 0.0f, true);
	}

	void LoadUnityEditor ()
	{
		SceneManager.LoadScene (1);
	}

	void OnApplicationPause (bool pause) 
	{
		// StartGame runs only from here, when the app resumes and no request is pending.
		if (!pause && !alreadyAskedForPermission) 
		{
			StartGame ();
		}
	}

	void StartGame ()
	{
		alreadyAskedForPermission = true;
		
		// Runtime permission requests exist from API level 23; older devices go straight to the
		// loading animation.
		if (getSDKInt () >= 23) 
		{
			StartCoroutine (RequestPermissionsCoroutine ());
		} 
		else 
		{
			StartCoroutine(HideMeCoroutine());
		}
	}

	IEnumerator RequestPermissionsCoroutine ()
	{
		AndroidPermissionsManager.RequestPermission (new string[] {Constants.PERMISSION_WRITE_EXTERNAL_STORAGE}, new AndroidPermissionCallback ((string grantedPermission) => 
		{
			isCoroutineOver = true;
			isPermisionDenied = false;
		}, 
		(string deniedPermission) => 
		{
			isCoroutineOver = true;
			isPermisionDenied = true;
		}));

		// The callbacks set isCoroutineOver. Resetting it afterwards lets a later request wait
		// again.
		yield return new WaitUntil (()=> isCoroutineOver == true);
		isCoroutineOver = false;

		if (isPermisionDenied) 
		{
			ShowPermissionPanel ();
		}
		else
		{
			StartCoroutine(HideMeCoroutine());
		}
	}

	void OpenSettings ()
	{
		try 
		{
        	using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				string packageName = currentActivity.Call<string>("getPackageName");
				using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri")) 
				using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null)) 
				using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject)) 
				{
					intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
					intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);
					currentActivity.Call("startActivity", intentObject);
				}
			}
    	} 
		catch (System.Exception e) 
		{
        	Debug.LogException(e);
    	}
	}
	static int getSDKInt() 
	{
    	using (var version = new AndroidJavaClass("android.os.Build$VERSION")) 
		{
        	return version.GetStatic<int>("SDK_INT");
    	}
	}

	void ShowPermissionPanel ()
	{
		iTween.ScaleTo (panelPermissions, Vector3.one, 0.5f);
	}

	public void OnButton_OK ()
	{
		StartCoroutine(HidePermisionPanelCoroutine());
	}

	IEnumerator HidePermisionPanelCoroutine ()
	{
		iTween.ScaleTo (panelPermissions, Vector3.zero, 0.5f);
		imageFade.CrossFadeAlpha (0.0f, 0.5f, true);
		yield return new WaitForSecondsRealtime (0.35f);

		// Cleared so that the resume after returning from settings triggers a fresh request.
		alreadyAskedForPermission = false;

		OpenSettings ();
	}
	
	public void OnButton_Hint ()
	{
		int randomeNumber = UnityEngine.Random.Range(0, hints.Length);
		// Redraws until the index differs from the last one, so no hint shows twice in a row and
		// the first hint shown is never index 0.
		while (randomeNumber == randomHintNumber) 
		{
			randomeNumber = UnityEngine.Random.Range(0, hints.Length);
		}
		
		randomHintNumber = randomeNumber;
		
		textHint.text = hints [randomHintNumber];

		iTween.ShakeScale (hintObject, new Vector3 (0.15f, 0.15f, 0), 0.15f);
	}

	IEnumerator HideMeCoroutine ()
	{
		// Timeline: the splash fades to half alpha over 2 s, and the loader pops in at 1 s and
		// turns linearly for 5 s. At 5 s the loader shrinks away and Next grows in.
		imageSplash.CrossFadeAlpha (0.5f, 2.0f, true);
		yield return new WaitForSeconds (1.0f);
		iTween.ScaleTo (loadingImage, Vector3.one, 0.2f);
		Hashtable ht = new Hashtable();
		ht.Add("easetype", iTween.EaseType.linear);
		ht.Add("amount", new Vector3(0, 0, -10));
		ht.Add("time", 5);
		iTween.RotateBy (loadingImage, ht);
		yield return new WaitForSeconds (4.0f);
		iTween.ScaleTo (loadingImage, Vector3.zero, 0.25f);
		iTween.ScaleTo (btnNext, Vector3.one, 0.25f);
	}

	public void OnButton_Next()
	{
		StartCoroutine (OnButton_NextCoroutine ());
	}

	IEnumerator OnButton_NextCoroutine ()
	{
		AdvertisementManager.instance.ShowEntranceInterstitial();
		// A short pause after requesting the ad, before the scene switch.
		yield return new WaitForSeconds (0.25f);

		// A first start opens the tutorial. With no saved sleep state the pet is taken as awake and
		// the first gameplay scene loads.
		if (PlayerPrefs.GetInt (Constants.FIRST_START) != 1)
		{
			SceneManager.LoadScene (Constants.TUTORIAL);
		}
		else if (PlayerPrefs.HasKey (Constants.IS_SLEEPING)) 
		{
			if (PlayerPrefs.GetInt (Constants.IS_SLEEPING) != 1) 
			{
				SceneManager.LoadScene (1);
			} 
			else 
			{
				SceneManager.LoadScene (Constants.BEDROOM);
			}
		} 
		else 
		{
			SceneManager.LoadScene (1);
		}
	}
}
