/*
 * A click starts the fade to the Title scene and plays a menu sound, unless a scene load is
 * already under way.
 */
using UnityEngine;

public class BackToTitle : MonoBehaviour
{
    public AudioClip menuSound;

    void OnMouseDown()
    {
        if (LoadNextScene.loading)
        {
            return;
        }

        LoadNextScene.Load("Title");
        audio.PlayOneShot(menuSound);
    }
}
