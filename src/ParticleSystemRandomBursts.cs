/*
 * Start runs as an endless coroutine. It waits a random 10 to 14 whole seconds, plays this
 * object's particle system for three seconds, then stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemRandomBursts : MonoBehaviour
{
	IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(10, 15));
            gameObject.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(3);
			gameObject.GetComponent<ParticleSystem>().Stop();
		}
	}	
}
