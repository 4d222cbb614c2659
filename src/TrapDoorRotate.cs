/*
 * Mirrors the object on x at start with even odds.
 */
using UnityEngine;

public class TrapDoorRotate : MonoBehaviour
{
	void Start()
	{
		if(Random.Range(0, 2) == 0)
		{
			transform.localScale = new Vector3(-1, 1, 1);
		}
	}
}
