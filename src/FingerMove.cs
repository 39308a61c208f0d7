/*
 * Glides this pointer object onto a target over one second with iTween and enables the target's
 * button; the coroutines set the animator's Tap flag after a delay in seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FingerMove : MonoBehaviour
{
	public Animator anim;

	// Use this for initialization
	void Start()
	{

	}

	public void MoveToObject(Transform target)
	{
		iTween.MoveTo(gameObject, target.position, 1.0f);
		target.gameObject.GetComponentInChildren<Button>().interactable = true;
	}

	private IEnumerator StartTapping(float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		anim.SetBool("Tap", true);
	}

	private IEnumerator StopTapping(float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		anim.SetBool("Tap", false);
	}
}
