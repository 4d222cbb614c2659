/*
 * Hides this object's renderer at start while leaving the object and its collider active.
 */
using UnityEngine;

public class HideOnStart : MonoBehaviour
{
    void Start()
    {
        transform.renderer.enabled = false;
    }
}
