/*
 * The sub of mini-game 1, on this object. While the run is on, a held touch moves it up and a
 * release lets it go down, at moveSpeed units a second. Leaving the playfield (below minY or above
 * maxY) without a shield starts a crash: it sinks for sinkTime seconds, then is Crashed and the GUI
 * shows the crash screen with the run's distance. A pickup it touches (a trigger) is collected: a
 * Coin adds one to the run's coins, a power-up adds one of its name, then the pickup goes ahead again.
 */
using UnityEngine;

public class MiniGame1PlayerManager : MonoBehaviour
{
    public static MiniGame1PlayerManager instance;

    public MiniGame1LevelManager levelManager;
    public PlayerStatus playerStatus = PlayerStatus.Idle;
    public PlayerVulnerability vulnerability = PlayerVulnerability.Enabled;
    public float moveSpeed = 300f;
    public float startY = 640f;
    public float minY = 0f;
    public float maxY = 1280f;
    public float sinkTime = 1f;

    private bool isPressed;
    private int skinID;
    private float sinkTimer;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ChangeSkin(MiniGame1SaveManager.currentSkinID);
        ChangeCollider();
    }

    void Update()
    {
        if (!levelManager.isRunning || playerStatus == PlayerStatus.Crashed)
        {
            return;
        }

        Vector3 pos = transform.position;
        if (playerStatus == PlayerStatus.Sinking)
        {
            pos.y -= moveSpeed * Time.deltaTime;
            transform.position = pos;
            sinkTimer -= Time.deltaTime;
            if (sinkTimer <= 0f)
            {
                playerStatus = PlayerStatus.Crashed;
                MiniGame1GUIManager.instance.ShowCrashScreen((int)levelManager.distance);
            }
            return;
        }

        playerStatus = isPressed ? PlayerStatus.MovinUp : PlayerStatus.MovingDown;
        pos.y += (isPressed ? moveSpeed : -moveSpeed) * Time.deltaTime;

        if (pos.y < minY || pos.y > maxY)
        {
            if (vulnerability == PlayerVulnerability.Shielded)
            {
                pos.y = Mathf.Clamp(pos.y, minY, maxY);
            }
            else
            {
                playerStatus = PlayerStatus.Sinking;
                sinkTimer = sinkTime;
            }
        }
        transform.position = pos;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Coin")
        {
            levelManager.coins++;
            MiniGame1GUIManager.instance.UpdateCoins(levelManager.coins);
        }
        else
        {
            MiniGame1GUIManager.instance.ShowPowerup(other.name);
        }
        levelManager.PickupTaken(other.transform);
    }

    public void UpdateInput(bool pressed)
    {
        isPressed = pressed;
    }

    public void SetCharacterAnimationRunning(bool running)
    {
        GetComponent<Animator>().enabled = running;
    }

    public void ChangeSkin(int id)
    {
        skinID = id;
    }

    /// <summary>
    /// Each skin has its own Collider2D on this object, in skin order; only the current one is on.
    /// </summary>
    public void ChangeCollider()
    {
        Collider2D[] colliders = GetComponents<Collider2D>();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = i == skinID;
        }
    }

    /// <summary>
    /// Back to the middle of the playfield, ready to go on (start, restart, revive).
    /// </summary>
    public void ResetPlayer()
    {
        Vector3 pos = transform.position;
        pos.y = startY;
        transform.position = pos;
        playerStatus = PlayerStatus.Idle;
        isPressed = false;
        SetCharacterAnimationRunning(true);
    }
}
