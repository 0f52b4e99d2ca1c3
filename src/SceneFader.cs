/*
 * Fades Image between two colours: Awake applies StartColor, and Update moves the colour toward
 * EndColor while Begin is true and back toward StartColor otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneFader : MonoBehaviour
{

    public static SceneFader SINGLETON;

    public Image Image;

    public Color StartColor;
    public Color EndColor;

    public bool Begin;

    void Awake()
    {
        SINGLETON = this;
        Image.color = StartColor;
    }

    void Update()
    {
        if (Begin)
        {
            // Each frame covers a deltaTime share of the remaining gap, so the fade slows as it
            // nears the target.
            Image.color = Color.Lerp(Image.color, EndColor, Time.deltaTime);
        }
        else
        {
            Image.color = Color.Lerp(Image.color, StartColor, Time.deltaTime);
        }
    }
}
