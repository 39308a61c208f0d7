using UnityEngine;

/// <summary>
/// Coin balance, kept in PlayerPrefs under COINS. Made in the splash scene and kept across scenes.
/// </summary>
public class Wallet : MonoBehaviour
{
    public static Wallet instance;

    /// <summary>
    /// The point added coins fly from toward the counter.
    /// </summary>
    public Transform coinStartPosition;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void IncreaseCoins(int amount, Transform startPosition = null)
    {
        IncreaseCoinsDontUpdateUI(amount, startPosition);
        UpdateUI();
    }

    public void IncreaseCoinsDontUpdateUI(int amount, Transform startPosition = null)
    {
        PlayerPrefs.SetInt(Constants.COINS, PlayerPrefs.GetInt(Constants.COINS) + amount);
    }

    /// <summary>
    /// Spends the coins and returns true, or returns false and changes nothing when short.
    /// </summary>
    public bool DecreaseCoins(int amount)
    {
        int coins = PlayerPrefs.GetInt(Constants.COINS);
        if (coins < amount)
        {
            return false;
        }
        PlayerPrefs.SetInt(Constants.COINS, coins - amount);
        UpdateUI();
        return true;
    }

    /// <summary>
    /// Shows the balance on the HUD of the current scene, when it has one.
    /// </summary>
    public void UpdateUI()
    {
        if (UIButtonHandler.instance != null)
        {
            UIButtonHandler.instance.coinsText.text = PlayerPrefs.GetInt(Constants.COINS).ToString();
        }
    }
}
