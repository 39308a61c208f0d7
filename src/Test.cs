/*
 * A debug object that survives scene loads, seeds PlayerPrefs with 99999 coins and the first-start
 * flag, then loads the living room. Update maps single key presses to direct calls on other
 * singletons: reward callbacks, XP, energy, coins, a PlayerPrefs wipe, and vibration. The
 * vibration helpers call the Android vibrator system service, fetched once in Start through the
 * Unity player's current activity, with a Handheld.Vibrate branch for when isAndroid reports
 * false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    public static Test instance;

    AndroidJavaClass unityPlayer;
    AndroidJavaObject currentActivity;
    AndroidJavaObject vibrator;

    public enum _testingRoom { LivingRoom, KitchenRoom, BathRoom, BedRoom, GymRoom, Playground, StageRoom}

    Transform[] children;

    void Start()
    {
        instance = this;
        // Kept alive across scenes so the key bindings in Update keep working after the living
        // room loads.
        DontDestroyOnLoad(gameObject);
        gameObject.name = "TESTING";
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Asks the current Android activity for the "vibrator" system service. The Vibrate and
        // Cancel helpers below call into that object.
        vibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
        PlayerPrefs.SetInt(Constants.COINS, 99999);
        PlayerPrefs.SetInt(Constants.FIRST_START, 1);
        SceneManager.LoadScene(Constants.LIVINGROOM);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            LivingRoom.instance.OnRewardVideoCompleted();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("Deleted Player Prefs");
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            UIButtonHandler.instance.OnRewardVideoCompleted();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            XpLevel.instance.IncreaseXpValue(5);
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            XpLevel.instance.IncreaseXpValue(-25);
        }

        if (Input.GetKeyDown(KeyCode.A)) {
            // Adds -200 to each room's stored energy.
            EnergyHandler.instance.AddEnergy(Constants.BATHROOM_ENERGY, -200);
            EnergyHandler.instance.AddEnergy(Constants.BEDROOM_ENERGY, -200);
            EnergyHandler.instance.AddEnergy(Constants.GYMROOM_ENERGY, -200);
            EnergyHandler.instance.AddEnergy(Constants.KITCHENROOM_ENERGY, -200);
            EnergyHandler.instance.AddEnergy(Constants.LIVINGROOM_ENERGY, -200);
            EnergyHandler.instance.AddEnergy(Constants.PLAYGROUNDROOM_ENERGY, -200);
            EnergyHandler.instance.AddEnergy(Constants.STAGEROOM_ENERGY, -200);
        }

        if (Input.GetKeyDown(KeyCode.D)) {
            EnergyHandler.instance.AddEnergy(Constants.BEDROOM_ENERGY, 200);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            Wallet.instance.IncreaseCoins(100);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            // Decreases coins by the currently stored coin count, bringing the stored total to
            // zero.
            Wallet.instance.DecreaseCoins(PlayerPrefs.GetInt(Constants.COINS));
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            Debug.Log(XpLevel.instance.GetXpValue());
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            XpLevel.instance.IncreaseXpValue(99);
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            // With Android's vibrate(pattern, repeat), index 1 makes the pattern loop from its
            // second entry after the first pass. It keeps going until Cancel runs, here on the C
            // key.
            Vibrate(new long[] { 0, 500, 110, 500, 110, 450, 110, 200, 110, 170, 40, 450, 110, 200, 110, 170, 40, 500 }, 1);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            Cancel();
        }
    }

    /// <summary>
    /// Sets the stored XP level to 450 when it is below the grown-up threshold and to 200
    /// otherwise.
    /// </summary>
    public void OnButton_ToggleSize()
    {
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) < Constants.GROWNUP_LEVEL_THRESHOLD)
        {
            PlayerPrefs.SetInt(Constants.XP_LEVEL, 450);
        }
        else {
            PlayerPrefs.SetInt(Constants.XP_LEVEL, 200);
        }
    }

    public void OnButton_AddCoins() {
        PlayerPrefs.SetInt(Constants.COINS, 95999);
    }

    public void OnButton_DeletePlayerprefs()
    {
        PlayerPrefs.DeleteAll();
    }

    #region Vibration
    private void Vibrate()
    {
        if (isAndroid())
            vibrator.Call("vibrate");
        else
            Handheld.Vibrate();
    }

    private void Vibrate(long milliseconds)
    {
        if (isAndroid())
            vibrator.Call("vibrate", milliseconds);
        else
            Handheld.Vibrate();
    }

    /// <summary>
    /// Passes the pattern array and repeat index straight to the Android vibrator. The non-Android
    /// branch ignores both and gives one default vibration.
    /// </summary>
    private void Vibrate(long[] pattern, int repeat)
    {
        if (isAndroid())
            vibrator.Call("vibrate", pattern, repeat);
        else
            Handheld.Vibrate();
    }

    private bool HasVibrator()
    {
        return isAndroid();
    }

    /// <summary>
    /// Stops any vibration running on the Android vibrator, including a repeating pattern.
    /// </summary>
    private void Cancel()
    {
        if (isAndroid())
            vibrator.Call("cancel");
    }

    private bool isAndroid()
    {

        return true;

    }

   

    #endregion
}
