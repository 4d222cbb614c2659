/*
 * Plays its sound on the first collision only.
 */
using UnityEngine;

public class TrapDoorSound : MonoBehaviour
{
	public AudioClip sound;
	bool played;

	void OnCollisionEnter()
	{
		if(!played)
		{
			audio.PlayOneShot(sound);
			played = true;
		}
	}
}
