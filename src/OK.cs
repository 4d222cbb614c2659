/*
 * A click starts the fade to the LevelSelect scene and plays a menu sound, unless a load is
 * already in progress.
 */
using UnityEngine;

public class OK : MonoBehaviour
{
    public AudioClip menuSound;

    void OnMouseDown()
    {
        if (LoadNextScene.loading)
        {
            return;
        }

        LoadNextScene.Load("LevelSelect");
        audio.PlayOneShot(menuSound);
    }
}
