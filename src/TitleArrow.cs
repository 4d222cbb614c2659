/*
 * Flies one title-menu arrow in from 6 units left, at a time set by its index, with one shoot and
 * one impact sound. Clicking it loads a scene. Start shows the replacement model instead when the
 * player is upgraded.
 */
using UnityEngine;

public class TitleArrow : MonoBehaviour
{
	public int index;
	public AudioClip[] shootSound;
	public AudioClip[] impactSound;
	public AudioClip menuSound;
	public GameObject replacement;
	Transform myTransform;
	Vector3 endLocation;
	float speed;
	float timer;
	bool playedShoot;
	bool playedImpact;

	void Start()
	{
		myTransform = transform;
		endLocation = myTransform.position;
		myTransform.position += Vector3.left * 6;
		// The int overload returns -1 or 0 degrees.
		myTransform.Rotate(Vector3.forward * Random.Range(-1, 1));
		speed = Random.Range(15f, 20f);
		if(_PlayerStats.upgraded == 1)
		{
			renderer.enabled = false;
			replacement.SetActive(true);
		}
		else
		{
			renderer.enabled = true;
			replacement.SetActive(false);
		}
	}

	void Update()
	{
		timer += Time.deltaTime * Random.Range(0.8f, 1.2f);
		// Starts once the truncated timer exceeds index: index 1 waits until the timer reaches 2,
		// about two seconds at the jittered 0.8–1.2 rate.
		if((int)timer > index)
		{
			if(!playedShoot)
			{
				audio.PlayOneShot(shootSound[Random.Range(0, shootSound.Length)]);
				playedShoot = true;
			}
			if(Vector3.Distance(myTransform.position, endLocation) > 0.2f)
			{
				myTransform.position = Vector3.Lerp(myTransform.position, endLocation, speed * Time.deltaTime);
			}
			else
			{
				if(!playedImpact)
				{
					audio.PlayOneShot(impactSound[Random.Range(0, impactSound.Length)]);
					playedImpact = true;
				}
			}
		}
	}

	void OnMouseDown()
	{
		// Clicks are ignored while a load runs; indexes other than 1 and 2 only play the menu
		// sound.
		if (LoadNextScene.loading) return;
		switch(index)
		{
			case 1:
				LoadNextScene.Load("LevelSelect");
				break;
			case 2:
				LoadNextScene.Load("Stats");
				break;
		}
		audio.PlayOneShot(menuSound);
	}
}
