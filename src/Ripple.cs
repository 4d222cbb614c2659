/*
 * Expands a ripple from nothing to 2.5 times its scale over one second, fading its colour alpha
 * from 1 to 0, then destroys it. It is given a fixed rotation at start.
 */
using UnityEngine;

public class Ripple : MonoBehaviour
{
    private Transform myTransform;
    /// <summary>
    /// Scale starts at 0 and rises by elapsed time, so half a second in it is 0.5, the size is 1.25
    /// and the alpha is 0.5.
    /// </summary>
    private float scale;

    void Start()
    {
        myTransform = transform;
        myTransform.localScale = Vector3.zero;
        myTransform.eulerAngles = new Vector3(270, 180, 180);
    }

    void Update()
    {
        if (scale < 1)
        {
            scale += Time.deltaTime;
            myTransform.localScale = new Vector3(scale, scale, scale) * 2.5f;
            renderer.material.SetColor("_Color", new Color(1, 1, 1, (1 - scale)));
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
