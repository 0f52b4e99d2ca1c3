using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public Image SplashScreen;
    public Slider Slider;
    public Text progressText;

    /// <summary>
    /// load the scene with the given index asynchronously
    /// </summary>
    public void LoadLevel(int SceneIndex)
    {
        StartCoroutine(LoadAsynchronously(SceneIndex));
    }

    /// <summary>
    /// shows loadingscreen while sceen is loading
    /// goes into lvl after loadingscreen
    /// </summary>
    IEnumerator LoadAsynchronously(int SceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneIndex);
        SplashScreen.gameObject.SetActive(true);

        while (!operation.isDone)
        {
            // Unity reports loading progress only up to 0.9 before activation, so it is rescaled
            // to 0..1; the 0.01 keeps the display just below 100%.
            float progress = Mathf.Clamp01(operation.progress / 0.9f - 0.01f);
            Slider.value = progress;
            progressText.text = (progress * 100) + "%";

            yield return null;
        }
    }
}
