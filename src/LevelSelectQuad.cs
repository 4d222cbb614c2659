/*
 * Represents one stage tile on the select screen. The scene to load comes from the object's name,
 * and the stage index comes from the name's two characters at offset 5. The tile shows the stage's
 * high score, a medal, or a locked state. A stage is locked until the one before it has been
 * played. Clicking the tile records the stage as the one being played and starts loading its
 * scene.
 */
using UnityEngine;

public class LevelSelectQuad : MonoBehaviour
{
    public GUIStyle smallGUI;
    public AudioClip sound;
    public Material[] medals;
    public Material locked;
    public GameObject medal;

    private Transform myTransform;
    private string thisScene;
    private string showScore;
    private int thisStage;
    private Vector3 myPosition;
    private int off;

    void Start()
    {
        // Vertical offset of the score label below the tile, one seventh of the screen height.
        off = Screen.height / 7;
        myTransform = transform;
        thisScene = gameObject.name;
        // Two digits parsed as a number minus one, so "01" at offset 5 gives stage index 0, which
        // indexes the stats arrays.
        thisStage = int.Parse(thisScene.Substring(5, 2)) - 1;
        myPosition = Camera.main.WorldToScreenPoint(myTransform.position);
        showScore = _PlayerStats.highScore[thisStage].ToString();

        // Left-pads the score with zeros to six characters, so 1234 becomes "001234"; longer
        // scores are left as they are.
        while (showScore.Length < 6)
        {
            showScore = "0" + showScore;
        }
        // The score must be strictly above a threshold: above gold gives medals[0], above silver
        // gives medals[1], and anything else gives medals[2].
        if (_PlayerStats.highScore[thisStage] > _PlayerStats.goldScore)
        {
            medal.transform.renderer.material = medals[0];
        }
        else if (_PlayerStats.highScore[thisStage] > _PlayerStats.silverScore)
        {
            medal.transform.renderer.material = medals[1];
        }
        else
        {
            medal.transform.renderer.material = medals[2];
        }
        // The first stage is never locked; it only hides its medal until it has been played.
        if (thisStage == 0)
        {
            if (_PlayerStats.hasPlayed[0] == 0)
            {
                medal.SetActive(false);
            }
        }
        else
        {
            if (_PlayerStats.hasPlayed[thisStage - 1] == 0)
            {
                myTransform.renderer.material = locked;
                // Disabling the collider stops OnMouseDown, so a locked tile cannot be chosen.
                collider.enabled = false;
            }

            if (_PlayerStats.hasPlayed[thisStage] == 0)
            {
                medal.SetActive(false);
            }
        }
    }

    void OnMouseDown()
    {
        _PlayerStats.levelPlaying = thisStage;
        LoadNextScene.Load(thisScene);
        // The collider is switched off after a click so the tile cannot trigger a second load.
        collider.enabled = false;
        audio.PlayOneShot(sound);
    }

    void OnGUI()
    {
        // A played stage shows its padded score tinted yellow, grey or brown by the same
        // thresholds as the medal. An unplayed stage shows "Locked" or dashes.
        if (_PlayerStats.hasPlayed[thisStage] == 1)
        {
            if (_PlayerStats.highScore[thisStage] > _PlayerStats.goldScore)
            {
                GUI.color = new Color(1, 1, 0, LoadNextScene.textAlpha);

            }
            else if (_PlayerStats.highScore[thisStage] > _PlayerStats.silverScore)
            {
                GUI.color = new Color(0.4f, 0.4f, 0.4f, LoadNextScene.textAlpha);
            }
            else
            {
                GUI.color = new Color(0.6f, 0.4f, 0.2f, LoadNextScene.textAlpha);
            }
            GUI.Label(new Rect(myPosition.x - 100, Screen.height - (myPosition.y - off), 200, 40), showScore, smallGUI);
        }
        else
        {
            GUI.color = new Color(1, 1, 1, LoadNextScene.textAlpha);
            if (thisStage > 0 && _PlayerStats.hasPlayed[thisStage - 1] == 0)
            {
                GUI.Label(new Rect(myPosition.x - 100, Screen.height - (myPosition.y - off), 200, 40), "Locked", smallGUI);
            }
            else
            {
                GUI.Label(new Rect(myPosition.x - 100, Screen.height - (myPosition.y - off), 200, 40), "------", smallGUI);
            }
        }
    }
}
