/*
 * Destroys every object whose collider enters this trigger, arrows included.
 */
using UnityEngine;

public class DeleteAll : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        Destroy(col.gameObject);
    }
}
