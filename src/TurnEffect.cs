/*
 * Starts at a random z angle, then spins 25 degrees per second.
 */
using UnityEngine;

public class TurnEffect : MonoBehaviour
{
	Transform myTransform;
	
	void Start()
	{
		myTransform = transform;
		myTransform.Rotate(Vector3.forward * Random.Range(0,360));
	}
	
	void Update()
	{
		myTransform.Rotate(Vector3.forward * Time.deltaTime * 25);
	}
}
