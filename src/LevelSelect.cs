/*
 * Runs the stage-select screen. It loads saved player stats on wake and draws the heading and back
 * label on a 480x320 layout scaled to the screen.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
    public GUIStyle customGUI;
    public GameObject music;

    void Awake()
    {
        _PlayerStats.Load();
    }

    void Update()
    {
        // Once a load has begun and the fade is about three-quarters done, the menu music object
        // is destroyed.
        if (LoadNextScene.textAlpha <= 0.25f && LoadNextScene.loading)
        {
            Destroy(music.gameObject);
        }
    }

    void OnGUI()
    {
        // Scales every GUI coordinate below from the 480x320 reference to the actual screen size.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480f, Screen.height / 320f, 1));
        GUI.color = new Color(1, 1, 1, LoadNextScene.textAlpha);
        GUI.Label(new Rect(0, 10, 480, 40), "STAGE SELECT", customGUI);
        GUI.Label(new Rect(0, 280, 480, 40), "BACK TO TITLE", customGUI);
    }
}
