/*
 * Swaps the button sprite: the play sprite while paused, the pause sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    public Image TargetImage;

    public Sprite PlayImage;
    public Sprite PauseImage;


    public void ChangeImage(bool isPaused)
    {
        if (isPaused)
        {
            TargetImage.sprite = PlayImage;
        }
        else
        {
            TargetImage.sprite = PauseImage;
        }
    }
}
