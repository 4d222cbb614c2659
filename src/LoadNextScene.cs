/*
 * Fades the whole scene in and out through a full-screen quad and shares that state in static
 * fields. The fade opacity starts at 1 and drops by 0.5 per second, so the fade-in takes two
 * seconds. Load sets the target scene and flips the fade back toward opaque, and the scene is
 * loaded once the opacity reaches 1. Audio volume and the textAlpha used by the GUI scripts both
 * move opposite to the fade. A second quad darkens toward 0.7 while showingStats is set.
 */
using UnityEngine;

public class LoadNextScene : MonoBehaviour
{
    public Renderer darkQuad;

    public static string nextScene;
    public static bool loading;
    public static bool showingStats;
    public static float textAlpha;

    private float currentAlpha;
    private float darkAlpha;
    private Material currentColor;

    void Start()
    {
        currentAlpha = 1f;
        currentColor = renderer.material;
        // The statics outlive a scene, so each new scene starts with them reset.
        loading = false;
        showingStats = false;
    }

    void Update()
    {
        // Sound comes up as the screen clears and goes silent as it blacks out.
        AudioListener.volume = 1 - currentAlpha;

        if (loading == false)
        {
            if (currentAlpha > 0)
            {
                currentAlpha -= Time.deltaTime * 0.5f;
            }
        }
        else
        {
            if (currentAlpha < 1)
            {
                currentAlpha += Time.deltaTime * 0.5f;
            }
            else
            {
                // This call repeats every frame until the new scene replaces this one.
                Application.LoadLevel(nextScene);
            }
        }

        if (showingStats == true)
        {
            if (darkAlpha < 0.7f)
            {
                darkAlpha += Time.deltaTime * 0.5f;
            }
        }
        else
        {
            if (darkAlpha > 0)
            {
                darkAlpha -= Time.deltaTime * 0.5f;
            }
            
        }

        // The inverse of the fade, so text is fully visible only when the screen is clear.
        textAlpha = 1 - currentAlpha;
        currentColor.color = new Color(1, 1, 1, currentAlpha);
        darkQuad.material.color = new Color(1, 1, 1, darkAlpha);
    }

    public static void Load(string scene)
    {
        nextScene = scene;
        loading = true;
    }
}
