/*
 * Static save data of mini-game 1: shop coins, best distance, owned power-ups and skins.
 * LoadData reads them from PlayerPrefs (MiniGame1LevelManager.Awake calls it); SaveData writes them.
 */
using UnityEngine;

public static class MiniGame1SaveManager
{
    /// <summary>
    /// The shop balance; LevelEnded adds each run's coins to it before calling SaveData.
    /// </summary>
    public static int coinAmmount;
    /// <summary>
    /// Only LevelEnded raises this, when a run's whole-metre distance beats it.
    /// </summary>
    public static int bestDistance;
    public static int extraSpeed;
    public static int shield;
    public static int sonicWave;
    public static int revive;
    public static int currentSkinID;
    public static int skin2Unlocked;

    /// <summary>
    /// Every key defaults to 0 when absent, so a first launch has 0 coins, no best distance,
    /// nothing owned and skin ID 0.
    /// </summary>
    public static void LoadData()
    {
        coinAmmount = PlayerPrefs.GetInt("MiniGame1Coins", 0);
        bestDistance = PlayerPrefs.GetInt("MiniGame1BestDistance", 0);
        extraSpeed = PlayerPrefs.GetInt("MiniGame1ExtraSpeed", 0);
        shield = PlayerPrefs.GetInt("MiniGame1Shield", 0);
        sonicWave = PlayerPrefs.GetInt("MiniGame1SonicWave", 0);
        revive = PlayerPrefs.GetInt("MiniGame1Revive", 0);
        currentSkinID = PlayerPrefs.GetInt("MiniGame1SkinID", 0);
        skin2Unlocked = PlayerPrefs.GetInt("MiniGame1Skin2Unlocked", 0);
    }

    /// <summary>
    /// Writes all eight fields under the same keys LoadData reads, then PlayerPrefs.Save writes
    /// them to disk at once instead of waiting for the app to quit.
    /// </summary>
    public static void SaveData()
    {
        PlayerPrefs.SetInt("MiniGame1Coins", coinAmmount);
        PlayerPrefs.SetInt("MiniGame1BestDistance", bestDistance);
        PlayerPrefs.SetInt("MiniGame1ExtraSpeed", extraSpeed);
        PlayerPrefs.SetInt("MiniGame1Shield", shield);
        PlayerPrefs.SetInt("MiniGame1SonicWave", sonicWave);
        PlayerPrefs.SetInt("MiniGame1Revive", revive);
        PlayerPrefs.SetInt("MiniGame1SkinID", currentSkinID);
        PlayerPrefs.SetInt("MiniGame1Skin2Unlocked", skin2Unlocked);
        PlayerPrefs.Save();
    }
}
