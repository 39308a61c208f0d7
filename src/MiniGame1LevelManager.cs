/*
 * Runs the distance of a mini-game 1 run: while the run is on and the sub is not sinking or
 * crashed, distance grows by speed (metres a second, doubled by ExtraSpeed) and is shown on the HUD,
 * and the pickups come toward the sub at that speed; one that has passed (x below 0) or been taken
 * goes pickupSpan further ahead. At the end of a run the run's coins go to the shop's balance and a
 * new best distance is saved.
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
    public Transform[] pickups;
    public float pickupSpan = 600f;
    public int coins;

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

        foreach (Transform pickup in pickups)
        {
            pickup.position += Vector3.left * speed * speedMultiplier * Time.deltaTime;
            if (pickup.position.x < 0f)
            {
                PickupTaken(pickup);
            }
        }
    }

    public void StartLevel()
    {
        distance = 0f;
        coins = 0;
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
        MiniGame1SaveManager.coinAmmount += coins;
        if ((int)distance > MiniGame1SaveManager.bestDistance)
        {
            MiniGame1SaveManager.bestDistance = (int)distance;
        }
        MiniGame1SaveManager.SaveData();
        MiniGame1GUIManager.instance.UpdateUIText(MiniGame1SaveManager.coinAmmount, MiniGame1SaveManager.bestDistance);
    }

    public void ReviveUsed()
    {
        isRunning = true;
    }

    /// <summary>
    /// Puts a pickup pickupSpan further ahead, so the run brings it again.
    /// </summary>
    public void PickupTaken(Transform pickup)
    {
        pickup.position += Vector3.right * pickupSpan;
    }
}
