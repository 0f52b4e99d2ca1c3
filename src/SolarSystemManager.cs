/*
 * Shows the current solar system's name and its sun's name from PlayerPlanetDBLoader, and lets the
 * player step to the previous or next system, which changes the loader's current system and
 * reloads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SolarSystemManager : MonoBehaviour
{
    public static SolarSystemManager SINGLETON;

    public OrbitingName SolarSystemName;
    public OrbitingName SunName;

    public Button PreviousSolarSystemButton;
    public Button NextSolarSystemButton;

    private void Awake()
    {
        // Only the first instance is kept as SINGLETON.
        if(SINGLETON == null)
            SINGLETON = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SolarSystemName.text = PlayerPlanetDBLoader.SINGLETON.GetSystemName();
        SunName.text = PlayerPlanetDBLoader.SINGLETON.GetSunName();
        checkButtonsEnabled();
    }

    public void NextSystemClick()
    {
        PlayerPlanetDBLoader.SINGLETON.ChangeSystem(true);
        checkButtonsEnabled();
        SceneManager.LoadScene(1);
    }

    public void PreviousSystemClick()
    {
        PlayerPlanetDBLoader.SINGLETON.ChangeSystem(false);
        checkButtonsEnabled();
        SceneManager.LoadScene(1);
    }

    void checkButtonsEnabled()
    {
        // Previous is hidden at system 0 and Next at the last index. With 3 systems, ID 2 hides
        // Next, and a single system hides both.
        if (PlayerPlanetDBLoader.SINGLETON.GetCurrentSystemID() == 0)
        {
            PreviousSolarSystemButton.gameObject.SetActive(false);
        }
        else
        {
            PreviousSolarSystemButton.gameObject.SetActive(true);
        }
        if (PlayerPlanetDBLoader.SINGLETON.GetCurrentSystemID() == PlayerPlanetDBLoader.SINGLETON.GetSystemArrayLength() - 1)
        {
            NextSolarSystemButton.gameObject.SetActive(false);
        }
        else
        {
            NextSolarSystemButton.gameObject.SetActive(true);
        }
    }
}
