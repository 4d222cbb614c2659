/*
 * Shows one life slot. It is full with its effect on while lives is at least its index, and empty
 * otherwise. For example, with 2 lives, hearts 1 and 2 are full and heart 3 is empty.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    public int index;
    public Material fullHeart;
    public Material emptyHeart;
    public GameObject effect;

    private Renderer myRenderer;

    void Start()
    {
        myRenderer = transform.renderer;
    }

    void Update()
    {
        if (SpawnTargets.lives < index)
        {
            myRenderer.material = emptyHeart;
            effect.SetActive(false);
        }
        else
        {
            myRenderer.material = fullHeart;
            effect.SetActive(true);
        }
    }
}
