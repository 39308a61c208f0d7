/*
 * Runs for the whole app as one persistent object that loads AdMob interstitial, banner and
 * rewarded ads, starts Heyzap, and polls an Android cross-promotion library for button images.
 * Game screens then ask it for an ad at a given moment. Every show request walks a fixed fallback
 * chain of networks. Each interstitial path dims the screen with the fade overlay, and a close
 * callback or timer later lifts it. Rewarded videos record which reward is owed in rewardState
 * before showing, and the reward is paid when a network reports completion. If the first
 * connectivity check fails, it keeps probing and re-requests the AdMob ads once online.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdvertisementManager : MonoBehaviour
{
    #region Admob Variables

    /// <summary>
    /// Assigned in Start, so other scripts can reach the manager only after Start has run.
    /// </summary>
    public static AdvertisementManager instance;

    private InterstitialAd adMob_Interstitial_1;
    private RewardBasedVideoAd adMob_RewardedVideo_1;
    private BannerView adMob_Banner;

    [Header("AdMob App ID")]
    public string AdMobAppID;

    [Header("Banner ID")]
    public string AdMobBannerID;

    [Header("Interstitials ID")]
    [Header("AdMob")]
    public string AdMobInterstitialID_1;

    public string AdMobRewardedVideoID_1;


    NativeAdType nativ;
    /// <summary>
    /// Set by the AdMob reward callback and consumed in Update, which pays the reward and clears
    /// the flag on the next frame.
    /// </summary>
    private bool shouldRewardUser = false;

    #endregion Admob Variables

    #region Heyzap Variables
    [Header("Heyzap")]
    public string heyzapPublisherID;
    #endregion Heyzap Variables

    #region Cross Promotion variables

    [Header("CrossPromotion")]
    public string dropboxURL;
    public string backupDropboxURL;
    [HideInInspector]
    public bool isAdsTime = false;

    /// <summary>
    /// Assigned through SetCrossPromoButton; while it is null, the cross-promotion rotation skips
    /// its work.
    /// </summary>
    private Button buttonCrossPromotion;

    #endregion Cross Promotion variables



    #region Admob Methods

    private void Start()
    {
        instance = this;

        // Keeps this object, its ad objects and its coroutines alive across scene loads, so ads
        // requested once serve every scene.
        DontDestroyOnLoad(this.gameObject);

        // A zero duration hides the overlay and loading text immediately, so the game starts
        // undimmed.
        imageFade.CrossFadeAlpha(0, 0, true);
        textLoading.CrossFadeAlpha(0, 0, true);

        // Ads are requested before the connectivity probe, so the first requests go out at once
        // and the probe only matters if it fails.
        RequestAllAdvertisements();

        CheckInternetConnection();
    }

    private void RequestAllAdvertisements()
    {
        // AdMob is initialized with the app id before any AdMob ad object is built.
        MobileAds.Initialize(AdMobAppID);
        RequestAdmobInterstitial_1();
        RequestAdMobReward_1();
        RequestAdMobBanner();

        InitializeHeyzap();
        InitializeCrossPromotion();
    }

    /// <summary>
    /// Guards against attaching the rewarded-video handlers more than once, since
    /// RewardBasedVideoAd.Instance is one shared object that is reloaded after every close and on
    /// reconnection.
    /// </summary>
    bool AdMobRewardBasedEventHandlersSet = false;

    /// <summary>
    /// Picks what Reward pays out. Each Show...RewardedVideo method sets it just before showing, so
    /// a later request overwrites an earlier one that has not paid yet.
    /// </summary>
    public enum RewardState : int
    {
        coins,
        giftPackage,
        sleepEnergy,
        doubleCoins,
    }
    [System.NonSerialized]
    public RewardState rewardState = RewardState.coins;

    /// <summary>
    /// Work signalled by ad callbacks is done here, inside Unity's frame loop, rather than within
    /// the callback itself; each flag is cleared so it fires once.
    /// </summary>
    void Update()
    {
        if (shouldRewardUser)
        {
            Reward();
            shouldRewardUser = false;
        }

        if (isAdMobInterstitialClosed)
        {
            isAdMobInterstitialClosed = false;
            FadeOut(true);
        }

    }
    /// <summary>
    /// Pays whatever rewardState names: coins adds 100 and refreshes the wallet display, and
    /// sleepEnergy adds 100 bedroom energy and then runs the bedroom sleep action. giftPackage and
    /// doubleCoins hand off to LivingRoom and UIButtonHandler. Called from Update for AdMob and
    /// directly from the Heyzap listener.
    /// </summary>
    public void Reward()
    {
        switch (rewardState)
        {
            case RewardState.coins:
                Wallet.instance.IncreaseCoins(100);
                Wallet.instance.UpdateUI();
                break;
            case RewardState.giftPackage:
                LivingRoom.instance.OnRewardVideoCompleted();
                break;
            case RewardState.sleepEnergy:
                UIButtonHandler.instance.AddEnergy(Constants.BEDROOM_ENERGY, UIButtonHandler.instance.bedRoomButton, 100);
                BedRoom.instance.OnButton_Sleep();
                break;
            case RewardState.doubleCoins:
                UIButtonHandler.instance.OnRewardVideoCompleted();
                break;
            default:
                break;
        }
    }

    void OnEnable()
    {
        // Subscribed for as long as the component is enabled, so every scene load, reloads
        // included, resets the overlay and the banner.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Starts lifting any dim left from the previous scene, such as one begun just before a
        // scene change.
        FadeOut();
        // The banner is shown only in the mini-games scene and hidden everywhere else.
        if (scene.name == Constants.MINIGAMES)
        {
            ShowAdMobBanner();
        }
        else
        {
            HideAdMobBanner();
        }
    }

    #region AdMob_Interstitials
    private void RequestAdmobInterstitial_1()
    {
        // A fresh InterstitialAd is built for every load, so the close handler is attached to each
        // new object rather than carried over.
        adMob_Interstitial_1 = new InterstitialAd(AdMobInterstitialID_1);
        AdRequest request = new AdRequest.Builder().Build();
        adMob_Interstitial_1.LoadAd(request);
        adMob_Interstitial_1.OnAdClosed += AdMob_Insterstitial_1_OnAdClosed;
    }
    private bool ShowAdmobInterstitial_1()
    {
        // Returns false without dimming when nothing is loaded, which lets callers fall through to
        // the next network.
        if (adMob_Interstitial_1.IsLoaded())
        {
            FadeIn();
            adMob_Interstitial_1.Show();
            return true;
        }
        else
        {
            return false;
        }
    }
    private void DestroyAdmobInterstitial_1()
    {
        if (adMob_Interstitial_1 != null)
        {
            adMob_Interstitial_1.Destroy();
        }
    }
    bool isAdMobInterstitialClosed = false;
    /// <summary>
    /// Sets a flag for Update to lift the overlay after a short delay, then swaps in a newly loaded
    /// interstitial so the next request can show one.
    /// </summary>
    private void AdMob_Insterstitial_1_OnAdClosed(object sender, EventArgs e)
    {
        isAdMobInterstitialClosed = true;
        DestroyAdmobInterstitial_1();
        RequestAdmobInterstitial_1();
    }
    #endregion AdMob_Interstitials

    #region AdMob_Banner
    private void RequestAdMobBanner()
    {
        // A smart-size banner anchored to the bottom. It is hidden right after loading so it stays
        // off until a mini-games scene load calls ShowAdMobBanner.
        adMob_Banner = new BannerView(AdMobBannerID, AdSize.SmartBanner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        adMob_Banner.LoadAd(request);

        adMob_Banner.Hide();

        adMob_Banner.OnAdLoaded += AdMob_Banner_OnAdLoaded;
        adMob_Banner.OnAdFailedToLoad += AdMob_Banner_OnAdFailedToLoad;
    }

    private void AdMob_Banner_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }

    private void AdMob_Banner_OnAdLoaded(object sender, EventArgs e)
    {
    }

    public void ShowAdMobBanner()
    {
        if (adMob_Banner != null)
        {
            adMob_Banner.Show();
        }
    }

    public void HideAdMobBanner()
    {
        if (adMob_Banner != null)
        {
            adMob_Banner.Hide();
        }
    }
    #endregion AdMob_Banner

    #region AdMob_Reward
    //Reward video has to be requested at application start and initialized in here
    private void RequestAdMobReward_1()
    {
        // The rewarded ad is a shared instance, so only the load is repeated later, never this
        // lookup.
        adMob_RewardedVideo_1 = RewardBasedVideoAd.Instance;
        RequestAdmobReward_1();
    }

    private void RequestAdmobReward_1()
    {
        AdRequest request = new AdRequest.Builder().Build();
        adMob_RewardedVideo_1.LoadAd(request, AdMobRewardedVideoID_1);
        if (!AdMobRewardBasedEventHandlersSet)
        {
            adMob_RewardedVideo_1.OnAdRewarded += AdMob_RewardedVideo_1_OnAdRewarded;
            adMob_RewardedVideo_1.OnAdClosed += AdMob_RewardedVideo_1_OnAdClosed;
            AdMobRewardBasedEventHandlersSet = true;
        }
    }

    /// <summary>
    /// Loads the next rewarded video as soon as one closes, whether or not it paid out.
    /// </summary>
    private void AdMob_RewardedVideo_1_OnAdClosed(object sender, EventArgs e)
    {
        RequestAdmobReward_1();
    }

    /// <summary>
    /// Only flags the reward; Update pays it on the next frame, using the rewardState current at
    /// that moment.
    /// </summary>
    private void AdMob_RewardedVideo_1_OnAdRewarded(object sender, Reward e)
    {
        shouldRewardUser = true;
    }

    private bool ShowAdmobRewardedVideo_1()
    {
        if (adMob_RewardedVideo_1.IsLoaded())
        {
            adMob_RewardedVideo_1.Show();
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion AdMob_Reward

    #endregion Admob_Methods

    #region Heyzap Methods
    void InitializeHeyzap()
    {
        Heyzap.HeyzapAds.Start(heyzapPublisherID, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        // Pays through Reward only on a complete result; an incomplete result logs and pays
        // nothing.
        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.Log("Heyzap - Prilera gave you a reward, be grateful");
                Reward();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                Debug.Log("Heyzap - Prilera DID NOT gave you a reward, shut up");
            }
        };
        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
        // Fetches an incentivized ad ahead of time so IsAvailable can report true later.
        Heyzap.HZIncentivizedAd.Fetch();

        // Lifts the overlay with the delayed fade once Heyzap hides its ad, matching the dim set
        // in ShowHeyzapInterstitial.
        Heyzap.HZInterstitialAd.AdDisplayListener interstitialListener = delegate (string adState, string adTag)
        {
            if (adState.Equals("hide"))
            {
                FadeOut(true);
            }
        };
        Heyzap.HZInterstitialAd.SetDisplayListener(interstitialListener);
    }

    private bool ShowHeyzapInterstitial()
    {
        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            FadeIn();
            Heyzap.HZInterstitialAd.Show();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Unlike the interstitial paths, rewarded videos do not dim the screen.
    /// </summary>
    private bool ShowHeyzapRewardedVideo()
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion HeyzapMethods

    #region CrossPromotion Methods
    private AndroidJavaClass crossInterstitialAd;
    private AndroidJavaObject currentActivity;
    private AndroidJavaClass buttonImageDictionaryClass;

    private Texture2D texture;
    private Sprite sprite;

    /// <summary>
    /// Holds AdClass entries in the order the Java dictionary returned them; StartAnimation cycles
    /// through it by index.
    /// </summary>
    private ArrayList adList;
    private AdClass currentAd;

    /// <summary>
    /// Stays zero until DelayLoad finds ads, which keeps ShowCrossPromotion from doing anything
    /// before then.
    /// </summary>
    private int numberOfAds;

    /// <summary>
    /// Pairs a cross-promotion ad id, passed back to Java when the button is tapped, with the
    /// sprite shown on the button.
    /// </summary>
    public class AdClass
    {
        public long adID;
        public Sprite sprite;

        public AdClass(long _adID, Sprite _sprite)
        {
            this.adID = _adID;
            this.sprite = _sprite;
        }
    }

    void InitializeCrossPromotion()
    {
        adList = new ArrayList();
        // Gets the current Android activity from Unity's player class, which the Java
        // cross-promotion calls need.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        crossInterstitialAd = new AndroidJavaClass("com.CrossPromotionUnity.ads.initialisation.CrossInterstitialAd");
        // Hands the Java side the activity and the two URL fields, then starts polling for its ad
        // list.
        crossInterstitialAd.CallStatic("init", currentActivity, dropboxURL, backupDropboxURL);
        StartCoroutine(DelayLoad());
    }

    IEnumerator DelayLoad()
    {
        // Gives the Java side five seconds before the first poll; after that it polls once a
        // second until at least one ad is reported.
        yield return new WaitForSeconds(5);
        while (true)
        {
            buttonImageDictionaryClass = new AndroidJavaClass("com.CrossPromotionUnity.ads.button_dictionary.ButtonImageDictionary");
            buttonImageDictionaryClass.CallStatic("init");

            numberOfAds = buttonImageDictionaryClass.CallStatic<int>("getSize");

            if (numberOfAds > 0)
            {
                for (int i = 0; i < numberOfAds; i++)
                {
                    byte[] imageBytes = buttonImageDictionaryClass.CallStatic<byte[]>("getAdsButtonImage", i);
                    long adId = buttonImageDictionaryClass.CallStatic<long>("getAdsID", i);
                    // Yields a frame per ad so that decoding many images does not stall a single
                    // frame.
                    yield return new WaitForEndOfFrame();
                    // LoadImage replaces the 128x128 starting size with the decoded image's own
                    // size. The sprite covers the whole texture, with its pivot at the bottom-left
                    // corner.
                    texture = new Texture2D(128, 128, TextureFormat.BGRA32, false);
                    texture.LoadImage(imageBytes);
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    adList.Add(new AdClass(adId, sprite));
                }
                // The rotation starts exactly once, after the full list is built, and the polling
                // loop then ends.
                StartCoroutine(StartAnimation());
                break;
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Every three seconds, if a button is set, shakes it, makes it visible and shows the next ad's
    /// sprite, wrapping to the first after the last. With three ads the index runs 0, 1, 2, then
    /// resets to 0. currentAd always matches the sprite on screen, which is what a tap opens.
    /// </summary>
    IEnumerator StartAnimation()
    {
        int i = 0;
        while (true)
        {
            if (buttonCrossPromotion != null)
            {
                iTween.ShakeScale(buttonCrossPromotion.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.5f);
                if (i > numberOfAds - 1)
                {
                    i = 0;
                }
                buttonCrossPromotion.gameObject.SetActive(true);
                currentAd = (AdClass)adList[i++];
                buttonCrossPromotion.image.sprite = currentAd.sprite;
            }
            yield return new WaitForSeconds(3f);
        }
    }

    public void SetCrossPromoButton(Button _buttonCrossPromo)
    {
        buttonCrossPromotion = _buttonCrossPromo;
        // Clearing listeners first means registering the same button again, for example when its
        // scene reloads, leaves a single click handler.
        buttonCrossPromotion.onClick.RemoveAllListeners();
        buttonCrossPromotion.onClick.AddListener(delegate { OnButton_ShowCrossPromotionAd(); });
        // Hidden until StartAnimation has assigned currentAd, so the button cannot be tapped
        // before there is an ad to open.
        buttonCrossPromotion.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dims the screen, asks Java to show the ad whose sprite is currently on the button, then
    /// starts the delayed fade straight away.
    /// </summary>
    public void OnButton_ShowCrossPromotionAd()
    {
        FadeIn();
        crossInterstitialAd.CallStatic("showCrossAd", currentActivity, currentAd.adID);
        FadeOut(true);
    }

    public void ShowCrossPromotion()
    {
        if (numberOfAds > 0)
        {
            FadeIn();
            // Passes -1L instead of a specific ad id.
            crossInterstitialAd.CallStatic("showCrossAd", currentActivity, -1L);
            FadeOut(true);
        }
    }
    #endregion CrossPromotion Methods

    #region CheckInternetConnection

    private void CheckInternetConnection()
    {
        // If connected at launch nothing more happens, since ads were already requested in Start;
        // otherwise it hands off to the retry loop.
        StartCoroutine(checkInternetConnection((bool isConnected) =>
        {
            if (isConnected)
            {
            }
            else
            {
                WaitForInternetConnection();
            }
        }));
    }

    /// <summary>
    /// Re-probes until a probe succeeds, each retry starting a new coroutine from the callback,
    /// then reloads the AdMob ads once.
    /// </summary>
    private void WaitForInternetConnection()
    {
        StartCoroutine(checkInternetConnection((bool isConnected) =>
        {
            if (isConnected)
            {
                ReloadAdvertisements();
            }
            else
            {
                WaitForInternetConnection();
            }
        }));
    }

    /// <summary>
    /// Only the AdMob ads are re-requested; Heyzap and cross-promotion keep their setup from Start.
    /// The new banner stays hidden until the next mini-games scene load shows it.
    /// </summary>
    private void ReloadAdvertisements()
    {
        DestroyAdmobInterstitial_1();
        RequestAdmobInterstitial_1();
        if (adMob_Banner != null)
        {
            adMob_Banner.Destroy();
        }
        RequestAdMobBanner();
        RequestAdmobReward_1();
    }

    /// <summary>
    /// Lets the very first probe run at once; every later probe waits 7.5 seconds, which sets the
    /// retry interval.
    /// </summary>
    bool isThisFirstTimeCheckingForInternet = true;

    IEnumerator checkInternetConnection(Action<bool> action)
    {
        if (!isThisFirstTimeCheckingForInternet)
        {
            yield return new WaitForSeconds(7.5f);
        }
        isThisFirstTimeCheckingForInternet = false;
        // Any request error counts as offline; a response without an error counts as online.
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
        www.Dispose();
    }
    #endregion CheckInternetConnection

    #region Check if ready
    /// <summary>
    /// True when either network has a rewarded video ready, matching the two networks the
    /// Show...RewardedVideo methods try.
    /// </summary>
    public bool IsRewardedVideoReady()
    {
        if (adMob_RewardedVideo_1.IsLoaded() || Heyzap.HZIncentivizedAd.IsAvailable())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion Check if ready

    #region Fade And Shitz
    [Space]
    public Image imageFade;
    public Text textLoading;

    private void FadeIn()
    {
        // The zero duration makes the dim immediate, and raycastTarget lets the overlay swallow
        // taps while an ad is loading or showing.
        imageFade.CrossFadeAlpha(0.9f, 0f, true);
        textLoading.CrossFadeAlpha(1f, 0f, true);
        imageFade.raycastTarget = true;
    }

    /// <summary>
    /// Input is re-enabled at once, while the image fades over 1.55 seconds and the text over 1
    /// second.
    /// </summary>
    public void FadeOut() //instant
    {
        imageFade.CrossFadeAlpha(0.0f, 1.55f, true);
        textLoading.CrossFadeAlpha(0.0f, 1f, true);
        imageFade.raycastTarget = false;
    }

    /// <summary>
    /// The argument only selects this overload; its value is not read. It waits 0.3 seconds and
    /// then fades as FadeOut() does.
    /// </summary>
    public void FadeOut(bool delay) //delayed
    {
        StartCoroutine(FadeOutCoroutine());
    }

    IEnumerator FadeOutCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        imageFade.CrossFadeAlpha(0.0f, 1.55f, true);
        textLoading.CrossFadeAlpha(0.0f, 1f, true);
        imageFade.raycastTarget = false;
    }
    #endregion Fade And Shitz

    #region Entrance Interstitial
    /// <summary>
    /// Tries AdMob, then Heyzap, then cross-promotion, stopping at the first that shows.
    /// ShowMiniGamesExitInterstitial uses the same chain.
    /// </summary>
    public void ShowEntranceInterstitial()
    {
        if (!ShowAdmobInterstitial_1())
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
    }

    #endregion Entrance Interstitial

    #region MiniGamesExitInterstitial
    public void ShowMiniGamesExitInterstitial()
    {
        if (!ShowAdmobInterstitial_1())
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
    }
    #endregion MiniGamesExitInterstitial

    #region MiniGame_1_Interstitial
    private string prefsMiniGame1AdCounter = "prefsadcounter1minigame";
    /// <summary>
    /// The counter persists in PlayerPrefs across sessions and runs in a cycle of four. The 2nd
    /// call tries Heyzap then cross-promotion, the 4th resets to zero and tries the full AdMob
    /// chain, and the 1st and 3rd show nothing.
    /// </summary>
    public void ShowMiniGame1Interstitial()
    {
        int adCounter = PlayerPrefs.GetInt(prefsMiniGame1AdCounter, 0);
        adCounter++;
        PlayerPrefs.SetInt(prefsMiniGame1AdCounter,adCounter);

        if (adCounter==2)
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
        else if (adCounter==4)
        {
            adCounter = 0;
            PlayerPrefs.SetInt(prefsMiniGame1AdCounter, 0);

            if (!ShowAdmobInterstitial_1())
            {
                if (!ShowHeyzapInterstitial())
                {
                    ShowCrossPromotion();
                }
            }
        }
    }
    #endregion MiniGame_1_Interstitial

    #region MiniGame_2_Interstitial
    string prefsMiniGame2AdCounter = "prefsadcounter2minigame";
    /// <summary>
    /// Every call tries to show something: each third call (3, 6, 9...) tries AdMob first, and
    /// other calls try Heyzap then cross-promotion. The counter is never reset. Mini-games 3 to 5
    /// follow the same rule with their own keys.
    /// </summary>
    public void ShowMiniGame2Interstitial()
    {
        int adCounter = PlayerPrefs.GetInt(prefsMiniGame2AdCounter, 0);
        adCounter++;
        PlayerPrefs.SetInt(prefsMiniGame2AdCounter, adCounter);

        if (adCounter % 3 == 0)
        {
            if (!ShowAdmobInterstitial_1())
            {
                if (!ShowHeyzapInterstitial())
                {
                    ShowCrossPromotion();
                }
            }
        }
        else
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
    }
    #endregion MiniGame_2_Interstitial

    #region MiniGame_3_Interstitial
    string prefsMiniGame3AdCounter = "prefsadcounter3minigame";
    public void ShowMiniGame3Interstitial()
    {
        int adCounter = PlayerPrefs.GetInt(prefsMiniGame3AdCounter, 0);
        adCounter++;
        PlayerPrefs.SetInt(prefsMiniGame3AdCounter, adCounter);

        if (adCounter % 3 == 0)
        {
            if (!ShowAdmobInterstitial_1())
            {
                if (!ShowHeyzapInterstitial())
                {
                    ShowCrossPromotion();
                }
            }
        }
        else
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
    }
    #endregion MiniGame_3_Interstitial

    #region MiniGame_4_Interstitial
    string prefsMiniGame4AdCounter = "prefsadcounter4minigame";
    public void ShowMiniGame4Interstitial()
    {
        int adCounter = PlayerPrefs.GetInt(prefsMiniGame4AdCounter, 0);
        adCounter++;
        PlayerPrefs.SetInt(prefsMiniGame4AdCounter, adCounter);

        if (adCounter % 3 == 0)
        {
            if (!ShowAdmobInterstitial_1())
            {
                if (!ShowHeyzapInterstitial())
                {
                    ShowCrossPromotion();
                }
            }
        }
        else
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
    }
    #endregion MiniGame_4_Interstitial

    #region MiniGame_5_Interstitial
    string prefsMiniGame5AdCounter = "prefsadcounter5minigame";
    public void ShowMiniGame5Interstitial()
    {
        int adCounter = PlayerPrefs.GetInt(prefsMiniGame5AdCounter, 0);
        adCounter++;
        PlayerPrefs.SetInt(prefsMiniGame5AdCounter, adCounter);

        if (adCounter % 3 == 0)
        {
            if (!ShowAdmobInterstitial_1())
            {
                if (!ShowHeyzapInterstitial())
                {
                    ShowCrossPromotion();
                }
            }
        }
        else
        {
            if (!ShowHeyzapInterstitial())
            {
                ShowCrossPromotion();
            }
        }
    }
    #endregion MiniGame_5_Interstitial

    #region Livingroom_Rewarded_Video_FreeCoins
    /// <summary>
    /// Sets the reward kind, then tries Heyzap before AdMob, the reverse of the interstitial order.
    /// If neither has a video, a message panel is shown and nothing is paid. The other three
    /// rewarded methods differ only in the reward kind.
    /// </summary>
    public void ShowFreeCoinsRewardVideo()
    {
        rewardState = RewardState.coins;

        if(ShowHeyzapRewardedVideo())
        {
            return;
        }

        if (ShowAdmobRewardedVideo_1())
        {
            return;
        }
 
        UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "There are no ads currently, please try again later");
    }
    #endregion Livingroom_Rewarded_Video_FreeCoins

    #region Livingroom_Gift_Package
    public void ShowGiftPackageRewardedVideo()
    {
        rewardState = RewardState.giftPackage;

        if (ShowHeyzapRewardedVideo())
        {
            return;
        }

        if (ShowAdmobRewardedVideo_1())
        {
            return;
        }

        UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "There are no ads currently, please try again later");
    }
    #endregion Livingroom_Gift_Package

    #region BedRoom_SleepButton
    public void ShowSleepEnergyRewardedVideo()
    {
        rewardState = RewardState.sleepEnergy;

        if (ShowHeyzapRewardedVideo())
        {
            return;
        }

        if (ShowAdmobRewardedVideo_1())
        {
            return;
        }

        UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "There are no ads currently, please try again later");
    }
    #endregion BedRoom_SleepButton

    #region Shop_DoubleCoins
    public void ShowDoubleCoinsRewardedVideo()
    {
        rewardState = RewardState.doubleCoins;

        if (ShowHeyzapRewardedVideo())
        {
            return;
        }

        if (ShowAdmobRewardedVideo_1())
        {
            return;
        }

        UIButtonHandler.instance.ShowItemPurchasePanel(string.Empty, false, "There are no ads currently, please try again later");
    }

    #endregion Shop_DoubleCoins
}
