/*
 * Destroys the current planet after a yes/no prompt: OnClick starts a coroutine that shows the
 * confirmation box and waits for ConfirmationPressed, then on yes removes the planet from the
 * database and plays a shrinking animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DestroyPlanetPhase4 : MonoBehaviour
{
    public GameObject DestroyButton;
    public HexasphereGrid.PlanetGeneration PlanetGeneration;

    public ParticleSystem Vortex;

    public Image MainMenuToolTip;

    public GameObject ConfirmationBox;
    /// <summary>
    /// Null means the prompt is still waiting for an answer.
    /// </summary>
    public bool? Confirmed;

    public void OnClick()
    {
        StartCoroutine(ConfirmDelete());
    }

    IEnumerator DestroyPlanet()
    {
        DestroyButton.SetActive(false);
        Vortex.Play();

        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            MainMenuToolTip.gameObject.SetActive(false);
        }

        float lerpPercent = 0;
        do
        {
            // Lerp starts from the current scale, so each step shrinks by a growing fraction: the
            // first pass uses 0 and changes nothing, the second removes 0.1%, and so on until the
            // vortex stops.
            PlanetGeneration.Hexa.transform.localScale = Vector3.Lerp(PlanetGeneration.Hexa.transform.localScale, Vector3.zero, lerpPercent);

            yield return new WaitForSeconds(0.01f);

            lerpPercent += 0.001f;
        } while (Vortex.isPlaying);

        PlanetGeneration.Hexa.gameObject.SetActive(false);
    }

    IEnumerator ConfirmDelete()
    {
        Confirmed = null;
        ConfirmationBox.SetActive(true);

        // Polled every 0.1 s; the box is hidden afterwards whether the answer was yes or no.
        while (Confirmed == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (Confirmed == true)
        {
            //Set database
            PlayerPlanetDBLoader.SINGLETON.DestroyPlanet(PlanetStats.SINGLETON.DatabaseID);

            StartCoroutine(DestroyPlanet());
        }

        ConfirmationBox.SetActive(false);
    }

    public void ConfirmationPressed(bool value)
    {
        Confirmed = value;
    }
}
