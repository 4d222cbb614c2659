/*
 * Starts at a random z angle, then turns a quarter degree per second.
 */
using UnityEngine;

public class TurnBeam : MonoBehaviour
{
	Transform myTransform;

	void Start()
	{
		myTransform = transform;
		myTransform.Rotate(Vector3.forward * Random.Range(0,360));
	}

	void Update()
	{
		myTransform.Rotate(Vector3.forward * Time.deltaTime * 0.25f);
	}
}
