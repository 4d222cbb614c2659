/*
 * Gives the object a random starting angle about z.
 */
using UnityEngine;

public class TargetRotate : MonoBehaviour
{
	void Start()
	{
		transform.Rotate(Vector3.forward * Random.Range(0, 360));
	}
}
