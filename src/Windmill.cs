/*
 * Spins about z in a random direction, at 5 degrees per second times SpawnTargets.gameSpeed.
 */
using UnityEngine;

public class Windmill : MonoBehaviour
{
	Transform myTransform;
	int dir;

	void Start()
	{
		myTransform = transform;
		dir = Random.Range(0, 2);
		// Maps 0 to -1, so dir is always -1 or 1.
		if(dir == 0)
		{
			dir = -1;
		}
	}

	void Update()
	{
		myTransform.Rotate(Vector3.forward * dir * Time.deltaTime * SpawnTargets.gameSpeed * 5);
	}
}
