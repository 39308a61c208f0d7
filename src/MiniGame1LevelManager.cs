/*
 * Runs the distance of a mini-game 1 run: while the run is on and the sub is not sinking or
 * crashed, distance grows by speed (metres a second, doubled by ExtraSpeed) and is shown on the HUD.
 * At the end of a run a new best distance is saved.
 */
using UnityEngine;

public class MiniGame1LevelManager : MonoBehaviour
{
    public MiniGame1PlayerManager playerManager;
    public MiniGame1PowerupManager powerupManager;
    public float speed = 10f;
    public float speedMultiplier = 1f;
    public float distance;
    public bool isRunning;

    void Awake()
    {
        // Loaded here so MiniGame1GUIManager.Start reads the saved values.
        MiniGame1SaveManager.LoadData();
    }

    void Update()
    {
        if (!isRunning || playerManager.playerStatus == PlayerStatus.Sinking ||
            playerManager.playerStatus == PlayerStatus.Crashed)
        {
            return;
        }

        distance += speed * speedMultiplier * Time.deltaTime;
        MiniGame1GUIManager.instance.UpdateDistance((int)distance);
    }

    public void StartLevel()
    {
        distance = 0f;
        isRunning = true;
        playerManager.ResetPlayer();
        powerupManager.ResetPowerups();
    }

    public void PauseLevel()
    {
        isRunning = false;
    }

    public void ResumeLevel()
    {
        isRunning = true;
    }

    public void Restart()
    {
        StartLevel();
    }

    public void LevelEnded()
    {
        isRunning = false;
        if ((int)distance > MiniGame1SaveManager.bestDistance)
        {
            MiniGame1SaveManager.bestDistance = (int)distance;
            MiniGame1SaveManager.SaveData();
        }
        MiniGame1GUIManager.instance.UpdateUIText(MiniGame1SaveManager.coinAmmount, MiniGame1SaveManager.bestDistance);
    }

    public void ReviveUsed()
    {
        isRunning = true;
    }
}
