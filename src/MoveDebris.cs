/*
 * Drifts debris toward +x at 0.5 units per world second, since minus left is right, and destroys
 * it once it passes x 15.
 */
using UnityEngine;

public class MoveDebris : MonoBehaviour
{
    private Transform myTransform;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        myTransform.Translate(-Vector3.left * Time.deltaTime * 0.5f, Space.World);
        if (myTransform.position.x > 15)
        {
            Destroy(gameObject);
        }
    }
}
