/*
 * Keeps the player's total experience in PlayerPrefs under the XP_LEVEL key and derives a level
 * from it. The object survives scene loads, and adding experience refreshes the UI and can open
 * the grow-up scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class XpLevel : MonoBehaviour
{
    public static XpLevel instance;
    public int xpValue;
    public int xpLevel;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        xpValue = PlayerPrefs.GetInt(Constants.XP_LEVEL, 0);
    }


    public void IncreaseXpValue(int _increaseValue)
    {
        xpLevel = GetXpLevel();
        xpValue = PlayerPrefs.GetInt(Constants.XP_LEVEL);
        // Read before the increase, so the grow-up scene loads only on the call that crosses the
        // threshold.
        bool grownUp = xpValue >= Constants.GROWNUP_LEVEL_THRESHOLD;
        xpValue += _increaseValue;

        if (xpValue > Constants.MAX_XP_LEVEL)
        {
            xpValue = Constants.MAX_XP_LEVEL;
            PlayerPrefs.SetInt(Constants.XP_LEVEL, Constants.MAX_XP_LEVEL);
        }

        PlayerPrefs.SetInt(Constants.XP_LEVEL, xpValue);
        
        if (UIButtonHandler.instance != null)
        {
            UIButtonHandler.instance.RefreshXp();
        }

        // The first time XP reaches the threshold the grow-up cut-scene plays, then returns here;
        // from the brushing room it returns to the bathroom, where that room goes back to.
        if (!grownUp && xpValue >= Constants.GROWNUP_LEVEL_THRESHOLD)
        {
            string sceneName = SceneManager.GetActiveScene().name;
            PlayerPrefs.SetString(Constants.LAST_LOAD_SCENE, sceneName == Constants.BRUSHING_ROOM ? Constants.BATHROOM : sceneName);
            SceneManager.LoadScene(Constants.GROWNUP);
        }
    }

    /// <summary>
    /// Each 100 XP is one level: a stored total of 250 gives 2.5, floored to level 2.
    /// </summary>
    public int GetXpLevel()
    {
        return Mathf.FloorToInt(PlayerPrefs.GetInt(Constants.XP_LEVEL) / 100f);
    }

    /// <summary>
    /// Progress through the current level as a fraction: 250 gives 50 / 100 = 0.5.
    /// </summary>
    public float GetXpValue()
    {
        return PlayerPrefs.GetInt(Constants.XP_LEVEL) % 100 / 100f;

    }
}
