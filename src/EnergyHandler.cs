using UnityEngine;

/// <summary>
/// Room energies, floats from 0 to 100 in PlayerPrefs. Made in the splash scene and kept across
/// scenes.
/// </summary>
public class EnergyHandler : MonoBehaviour
{
    public static EnergyHandler instance;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AddEnergy(string key, float amount)
    {
        PlayerPrefs.SetFloat(key, Mathf.Clamp(PlayerPrefs.GetFloat(key) + amount, 0, 100));
    }
}
