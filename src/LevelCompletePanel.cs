/*
 * Plays the unlock sound at most maxTimesSoundSouldPlay times; each call uses up one play, even
 * when sound is off.
 */
using UnityEngine;

public class LevelCompletePanel : MonoBehaviour 
{
	[System.NonSerialized]
	public int maxTimesSoundSouldPlay;
	
	public void PlaySound ()
	{
		if (maxTimesSoundSouldPlay-- > 0) 
		{
			if (PlayerPrefs.GetInt (Constants.SOUND) == 1) 
			{
				GetComponent<AudioSource> ().PlayOneShot (AudioManager.instance.unlockItem);
			}
		}
	}
}
