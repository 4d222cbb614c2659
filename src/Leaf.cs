/*
 * Gives a spawned leaf a small random spin, except for leaves created in the first second of play.
 */
using System;
using UnityEngine;

public class Leaf : MonoBehaviour
{
    void Start()
    {
        if (Time.time > 1)
        {
            // The int overload gives each axis a torque of -2 to 1.
            rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2)));
        }
    }
}
