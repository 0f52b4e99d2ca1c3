/*
 * Shows or hides this object by the StarsOn preference, which counts as on when never saved.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
    private void Start()
    {
        CheckStars();
    }

    public void CheckStars()
    {
        if(PlayerPrefs.GetInt("StarsOn", 1) == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
