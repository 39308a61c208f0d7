/*
 * Shop missions of mini-game 1: buy missionGoal of each power-up. Purchases are counted in
 * PlayerPrefs ("MiniGame1Mission" + item) and LoadData writes the progress into missionText.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame1MissionManager : MonoBehaviour
{
    public Text missionText;
    public int missionGoal = 3;

    private readonly string[] items = { "ExtraSpeed", "Shield", "SonicBlast", "Revive" };

    public void LoadData()
    {
        string text = string.Empty;
        foreach (string item in items)
        {
            int count = Mathf.Min(PlayerPrefs.GetInt("MiniGame1Mission" + item, 0), missionGoal);
            text += "Buy " + missionGoal + " " + item + ": " + count + "/" + missionGoal + "\n";
        }
        missionText.text = text;
    }

    public void ShopEvent(string item)
    {
        PlayerPrefs.SetInt("MiniGame1Mission" + item, PlayerPrefs.GetInt("MiniGame1Mission" + item, 0) + 1);
        LoadData();
    }
}
