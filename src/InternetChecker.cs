/*
 * Checks connectivity by requesting a web page 7.5 s after start. On an error it logs and calls
 * Start again, so checks repeat until one succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InternetChecker : MonoBehaviour 
{
	void Start ()
	{
		StartCoroutine (checkInternetConnection ((bool isConnected) => 
		{
			Debug.Log ("Internet is " + isConnected.ToString ());
			if (!isConnected) 
			{
				Start ();
			}
		}));
	}

	IEnumerator checkInternetConnection (System.Action<bool> action)
	{
		Debug.Log ("Started Coroutine and waiting");
		yield return new WaitForSeconds (7.5f);
		Debug.Log ("Will now check for internet");
		WWW www = new WWW ("http://google.com");
		yield return www;

		if (www.error != null) 
		{
			action (false);
		} 
		else 
		{
			action (true);
		}
		www.Dispose ();
	}
}
