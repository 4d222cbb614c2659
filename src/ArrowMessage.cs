/*
 * Floats a text label upward from the screen point where it was spawned and fades it out before
 * destroying itself. The label rises 10 pixels per second, and its own opacity drops by 1.5 per
 * second, so it lasts about two-thirds of a second. Its opacity is also multiplied by the scene
 * fade value from LoadNextScene.
 */
using UnityEngine;

public class ArrowMessage : MonoBehaviour
{
    [HideInInspector]
    public string message;
    public GUIStyle customGUI;
    private Transform myTransform;
    private Vector3 myPosition;
    private float myAlpha;

    void Start()
    {
        myTransform = transform;
        // The world position is converted to screen space only once, so later camera movement does
        // not drag the label along.
        myPosition = Camera.main.WorldToScreenPoint(myTransform.position);
        myAlpha = 1;
    }

    void Update()
    {
        myPosition += Vector3.up * Time.deltaTime * 10;

        if (myAlpha > 0)
        {
            myAlpha -= Time.deltaTime * 1.5f;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnGUI()
    {
        GUI.color = new Color(1, 1, 1, LoadNextScene.textAlpha * myAlpha);
        // GUI coordinates count y from the top, so the screen y is flipped, and the 200-wide box
        // is centred on the point.
        GUI.Label(new Rect(myPosition.x - 100, Screen.height - (myPosition.y + 20), 200, 40), message, customGUI);
    }
}
