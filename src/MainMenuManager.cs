/*
 * Drives the main menu: three panels shown one at a time, saved player options, and a
 * colour-blindness filter applied through the main camera's post-processing profile. Start reads
 * each option from PlayerPrefs into its toggle and reapplies the font and filter. Each toggle or
 * button handler writes its value straight back under the same key the pause menu uses, so both
 * menus start from the same settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;

public class MainMenuManager : MonoBehaviour
{

    /// <summary>
    /// Set only by the first instance to wake; later instances leave it pointing at the first one.
    /// </summary>
    public static MainMenuManager SINGLETON;

    [Header("Buttons")]
    public Button PlayButton;
    public Button RecipeBookButton;
    public Button OptionButton;
    public Button QuitButton;

    [Header("Other")]
    public GameObject Menu;
    public GameObject RecipeBook;
    public GameObject OptionsMenu;

    [Header("Toggle")]
    public Toggle TutorialToggle;
    public Toggle StarsToggle;
    public Toggle AlternativeFontToggle;
    public Font NormalFont;
    public Font AlternativeFont;

    public Button ColorBlindnessButton;
    public Text ColorBlindnessButtonText;
    /// <summary>
    /// Cycled by OnSwitchVisualAid and stored as its integer value under "ColorblindnessType".
    /// </summary>
    public ColorBlindTypes ColorBlindnessFilter;


    public PostProcessingProfile PostProcessingProfileMenu;
    /// <summary>
    /// One profile for each filter other than None, in enum order; filter value n uses entry n - 1.
    /// </summary>
    public List<PostProcessingProfile> PostProcessProfiles = new List<PostProcessingProfile>();

    private void Awake()
    {
        if(SINGLETON == null)
        {
            SINGLETON = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Options are stored as 1 or 0, and any nonzero value reads as on. Tutorial and stars
        // default to on when unset, the alternative font to off.
        TutorialToggle.isOn = PlayerPrefs.GetInt("TutorialOn", 1) == 0 ? false : true;
        StarsToggle.isOn = PlayerPrefs.GetInt("StarsOn", 1) == 0 ? false : true;
        AlternativeFontToggle.isOn = PlayerPrefs.GetInt("AlternativeFontOn", 0) == 0 ? false : true;
        // Only the alternative font needs applying at start; with the toggle off, the texts keep
        // the font they already have.
        if (AlternativeFontToggle.isOn)
        {
            FindAllTextsAndReplace();
        }
        ColorBlindnessFilter = (ColorBlindTypes)PlayerPrefs.GetInt("ColorblindnessType", 0);
        ColorBlindnessButtonText.text = ColorBlindnessFilter.ToString().ToUpper();
        ChangeVisualAid();
    }

    public void OnPlayClick()
    {
        SceneManager.LoadScene(2);
    }

    public void OnMenuButton()
    {
        Menu.SetActive(true);
        RecipeBook.SetActive(false);
        OptionsMenu.SetActive(false);
    }

    public void OnRecipeBookButton()
    {
        Menu.SetActive(false);
        RecipeBook.SetActive(true);
        OptionsMenu.SetActive(false);
    }

    public void OnOptionButton()
    {
        Menu.SetActive(false);
        RecipeBook.SetActive(false);
        OptionsMenu.SetActive(true);
    }

    public void OnTutorialToggleClick()
    {
        PlayerPrefs.SetInt("TutorialOn", TutorialToggle.isOn ? 1 : 0);
    }

    public void OnStarsToggleClick()
    {
        PlayerPrefs.SetInt("StarsOn", StarsToggle.isOn ? 1 : 0);
    }

    public void OnAlternativeFontToggleClick()
    {
        PlayerPrefs.SetInt("AlternativeFontOn", AlternativeFontToggle.isOn ? 1 : 0);
        FindAllTextsAndReplace();
    }

    /// <summary>
    /// Find all texts and replace them with a new font
    /// </summary>
    private void FindAllTextsAndReplace()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so texts on hidden panels switch too
        // and already show the chosen font when opened.
        var textResources = Resources.FindObjectsOfTypeAll(typeof(Text)) as Text[];
        foreach (Text textResource in textResources)
        {
            textResource.font = AlternativeFontToggle.isOn ? AlternativeFont : NormalFont;
        }
    }

    public void OnSwitchVisualAid()
    {
        // Steps to the next enum value, and wraps back to None after the last one.
        if ((int)ColorBlindnessFilter < System.Enum.GetValues(typeof(ColorBlindTypes)).Length - 1)
        {
            ColorBlindnessFilter = (ColorBlindTypes)((int)ColorBlindnessFilter + 1);
        }
        else ColorBlindnessFilter = ColorBlindTypes.None;
        PlayerPrefs.SetInt("ColorblindnessType", (int)ColorBlindnessFilter);
        ColorBlindnessButtonText.text = ColorBlindnessFilter.ToString().ToUpper();
        ChangeVisualAid();
    }

    private void ChangeVisualAid()
    {
        PostProcessingBehaviour behaviour = Camera.main.GetComponent<PostProcessingBehaviour>();
        // Camera.main must exist and carry a PostProcessingBehaviour. For example, filter 2 uses
        // PostProcessProfiles[1].
        if (ColorBlindnessFilter != ColorBlindTypes.None)
            behaviour.profile = PostProcessProfiles[(int)ColorBlindnessFilter - 1];
        else behaviour.profile = PostProcessingProfileMenu; // Should be the default profile
    }

    public void OnQuitClick()
    {
        Application.Quit();
    }
}
