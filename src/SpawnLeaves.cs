/*
 * Drops a leaf every 3 to 15 seconds at a random point in a 6 by 6 area, 8 to 12 units up. The
 * first leaf appears on the first frame, which Leaf leaves without a spin because it is within the
 * first second.
 */
using System;
using UnityEngine;

public class SpawnLeaves : MonoBehaviour
{
    public GameObject leaf;

    private float leafTime;

    void Update()
    {
        if (leafTime > 0)
        {
            leafTime -= Time.deltaTime;
        }
        else
        {
            leafTime = UnityEngine.Random.Range(3f, 15f);
            Instantiate(leaf, 
                new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(8f, 12f), UnityEngine.Random.Range(-3f, 3f)), 
                Quaternion.identity);
        }
    }
}
