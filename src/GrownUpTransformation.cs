/*
 * Plays a transformation sequence while the next scene loads behind it. Start begins loading the
 * saved last scene, or the living room when none is saved, with activation held. It then shrinks
 * the fade image, fires the Animator's Start trigger and queues sounds. Animation events later
 * swap the characters and drive the star particles. LoadCorrectScene releases the loaded scene
 * once the fade image has grown back over the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GrownUpTransformation : MonoBehaviour
{
	public GameObject baby;
	public GameObject grownUp;
	private ParticleSystem particleStars;
	private ParticleSystem.EmissionModule emissionModule;
	public Image imageXpFade;
	private AsyncOperation async;
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;


	// Use this for initialization
	void Start()
	{
		async = SceneManager.LoadSceneAsync(PlayerPrefs.GetString(Constants.LAST_LOAD_SCENE, Constants.LIVINGROOM));// new scene to load
		// Held activation keeps the loaded scene from replacing this one until LoadCorrectScene
		// sets it true.
		async.allowSceneActivation = false;

		StartCoroutine(LoadCorrectScene());

		iTween.ScaleTo(imageXpFade.gameObject, Vector3.zero, 3);

		StartDelay();
		AudioDelay();
		particleStars = GetComponent<ParticleSystem>();
		emissionModule = particleStars.emission;
	}

	public void AnimationEventSuperEmiter()
	{
		ParticleSystem.MainModule main = particleStars.main;
		main.startLifetime = 5;
		main.startSpeed = new ParticleSystem.MinMaxCurve(0.5f, 8);
		emissionModule.rate = 7000;
		main.gravityModifier = 0.75f;
	}

	public void StopEmmiting()
	{
		particleStars.Stop();
	}

	public void ChangeCharacter()
	{
		baby.SetActive(false);
		grownUp.SetActive(true);
		iTween.ScaleTo(grownUp, Vector3.one, 0.5f);
	}

	private void StartDelay()
	{
		GetComponent<Animator>().SetTrigger("Start");
	}

	public void AudioDelay()
	{
		// GetInt returns 0 for a missing key, so sound stays off until SOUND is saved as 1.
		if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
		{
			GetComponent<AudioSource>().Play();
			StartCoroutine(AudioDelayCoroutine());
		}
	}

	private IEnumerator AudioDelayCoroutine()
	{
		// The wait uses clip3's length rather than the source's own clip, so clip1 starts that
		// long after Play and clip2 follows after clip1's length.
		yield return new WaitForSeconds(clip3.length);
		GetComponent<AudioSource>().PlayOneShot(clip1);
		yield return new WaitForSeconds(clip1.length);
		GetComponent<AudioSource>().PlayOneShot(clip2);
	}

	private IEnumerator LoadCorrectScene()
	{
		// Timeline: 11 s after Start the fade grows for 1.5 s, so the scene switch comes about
		// 12.5 s in, provided loading has finished.
		yield return new WaitForSeconds(11);
		iTween.ScaleTo(imageXpFade.gameObject, new Vector3(40, 40, 1), 1.5f);
		yield return new WaitForSeconds(1.5f);
		async.allowSceneActivation = true;
	}
}
