/*
 * Exposes a static ForceToSpeaker whose body is empty, so calls return at once.
 */
using UnityEngine;

public class iPhoneSpeaker : MonoBehaviour {
	
	public static void ForceToSpeaker()
	{}
}
