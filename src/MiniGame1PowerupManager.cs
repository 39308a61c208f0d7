/*
 * Power-ups of a mini-game 1 run. One at a time, each lasts powerupDuration seconds of running
 * time: ExtraSpeed doubles the run speed, Shield keeps the sub inside the playfield instead of
 * crashing, SonicBlast blasts what is ahead (no obstacles exist, so it only takes the slot).
 * Revive puts a crashed sub back in the middle and the run goes on.
 */
using UnityEngine;

public class MiniGame1PowerupManager : MonoBehaviour
{
    public MiniGame1LevelManager levelManager;
    public MiniGame1PlayerManager playerManager;
    public float powerupDuration = 5f;
    public PowerupUsage powerupUsage = PowerupUsage.Enabled;

    private float timer;

    void Update()
    {
        if (powerupUsage == PowerupUsage.Enabled || !levelManager.isRunning)
        {
            return;
        }

        timer -= Time.deltaTime;
        if (timer <= 0f)
        {
            ResetPowerups();
        }
    }

    public bool CanUsePowerup()
    {
        return levelManager.isRunning && powerupUsage == PowerupUsage.Enabled &&
            playerManager.playerStatus != PlayerStatus.Sinking &&
            playerManager.playerStatus != PlayerStatus.Crashed;
    }

    public void ExtraSpeed()
    {
        Begin();
        levelManager.speedMultiplier = 2f;
    }

    public void Shield()
    {
        Begin();
        playerManager.vulnerability = PlayerVulnerability.Shielded;
    }

    public void SonicBlast()
    {
        Begin();
    }

    public void Revive()
    {
        ResetPowerups();
        playerManager.ResetPlayer();
    }

    public void ResetPowerups()
    {
        powerupUsage = PowerupUsage.Enabled;
        levelManager.speedMultiplier = 1f;
        playerManager.vulnerability = PlayerVulnerability.Enabled;
    }

    private void Begin()
    {
        powerupUsage = PowerupUsage.Disabled;
        timer = powerupDuration;
    }
}
