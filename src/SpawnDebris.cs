/*
 * Spawns a random debris prefab at this object's position with a random yaw. Because the timer
 * starts at zero, the first piece appears on the first frame, and later pieces follow every 30 to
 * 60 seconds.
 */
using System;
using UnityEngine;

public class SpawnDebris : MonoBehaviour
{
    public GameObject[] debris;

    private int debrisAmount;
    private float debrisTime;
    private Transform myTransform;
    private GameObject newObject;

    void Start()
    {
        myTransform = transform;
        debrisAmount = debris.Length;
    }

    void Update()
    {
        if (debrisTime > 0)
        {
            debrisTime -= Time.deltaTime;
        }
        else
        {
            debrisTime = UnityEngine.Random.Range(30f, 60f);
            newObject = Instantiate(debris[UnityEngine.Random.Range(0, debrisAmount)], myTransform.position, Quaternion.identity) as GameObject;
            // The int overload gives yaw from 0 to 359 degrees.
            newObject.transform.Rotate(Vector3.up * UnityEngine.Random.Range(0, 360));
        }
    }
}
