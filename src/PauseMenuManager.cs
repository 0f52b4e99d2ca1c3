/*
 * Runs the in-game pause menu: toggling it with Escape, ticking objectives, changing scenes, and
 * the same saved options and colour-blindness filter as the main menu, under the same PlayerPrefs
 * keys. The panels themselves belong to ObjectiveButtonHandler.SINGLETON, which must exist
 * whenever Escape is pressed or a page handler runs. Start restores every option, and each handler
 * saves its change at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public class PauseMenuManager : MonoBehaviour
{
    public static PauseMenuManager SINGLETON;

    [Header("Recipe button")]
    public ObjectiveButton Objective1Button;
    public Text Objective1ButtonText;
    public Toggle Objective1Toggle;
    public ObjectiveButton Objective2Button;
    public Text Objective2ButtonText;
    public Toggle Objective2Toggle;
    public ObjectiveButton Objective3Button;
    public Text Objective3ButtonText;
    public Toggle Objective3Toggle;

    [Header("Toggle")]
    public Toggle TutorialToggle;
    public Toggle StarsToggle;
    public Toggle AlternativeFontToggle;
    public Font NormalFont;
    public Font AlternativeFont;

    [Header("Colorblindness")]
    public Button ColorBlindnessButton;
    public Text ColorBlindnessButtonText;
    public ColorBlindTypes ColorBlindnessFilter;
    public PostProcessingProfile PostProcessingProfileDefault;
    public List<PostProcessingProfile> PostProcessProfiles = new List<PostProcessingProfile>();

    private void Awake()
    {
        // Unlike the main menu, each new instance replaces the singleton, so it refers to the
        // latest one to wake.
        SINGLETON = this;
    }

    private void Start()
    {
        TutorialToggle.isOn = PlayerPrefs.GetInt("TutorialOn", 1) == 0 ? false : true;
        StarsToggle.isOn = PlayerPrefs.GetInt("StarsOn", 1) == 0 ? false : true;
        AlternativeFontToggle.isOn = PlayerPrefs.GetInt("AlternativeFontOn", 0) == 0 ? false : true;
        if (AlternativeFontToggle.isOn)
        {
            FindAllTextsAndReplace();
        }
        ColorBlindnessFilter = (ColorBlindTypes)PlayerPrefs.GetInt("ColorblindnessType", 0);
        ColorBlindnessButtonText.text = ColorBlindnessFilter.ToString().ToUpper();
        ChangeVisualAid();
    }

    void Update()
    {
        // Escape hides every page while the pause menu is open; otherwise it hands off to
        // OnObjectiveClick.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf)
            {
                HideAllPages();
            }
            else
            {
                ObjectiveButtonHandler.SINGLETON.OnObjectiveClick();
            }
        }
    }

    /// <summary>
    /// Each of the three buttons is checked separately, so an ID shared by several buttons ticks
    /// all of their toggles. An unknown ID changes nothing, and toggles are never cleared here.
    /// </summary>
    public void ObjectiveValidated(int id)
    {
        if (Objective1Button.correspondingID == id)
        {
            Objective1Toggle.isOn = true;
        }
        if (Objective2Button.correspondingID == id)
        {
            Objective2Toggle.isOn = true;
        }
        if (Objective3Button.correspondingID == id)
        {
            Objective3Toggle.isOn = true;
        }
    }

    public void OnBackToGameClick()
    {
        HideAllPages();
    }
    public void OnNewGameClick()
    {
        // Build index 2 is the scene the main menu's play button also loads; build index 1 is the
        // menu scene.
        SceneManager.LoadScene(2);
    }
    public void OnMenuClick()
    {
        SceneManager.LoadScene(1);
    }
    public void OnSettingsClick()
    {
        // Clears every page first, so the settings panel is the only page shown.
        HideAllPages();
        ObjectiveButtonHandler.SINGLETON.SettingsPanel.SetActive(true);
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
        // FindObjectsOfTypeAll includes inactive objects, so texts on hidden pages switch font as
        // well.
        var textResources = Resources.FindObjectsOfTypeAll(typeof(Text)) as Text[];
        foreach (Text textResource in textResources)
        {
            textResource.font = AlternativeFontToggle.isOn ? AlternativeFont : NormalFont;
        }
    }

    public void OnSwitchVisualAid()
    {
        // Moves to the next filter, wrapping to None after the last value, and saves it before
        // reapplying.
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
        // A filter n other than None selects PostProcessProfiles[n - 1], so the list needs one
        // profile for each such filter; None restores PostProcessingProfileDefault.
        if (ColorBlindnessFilter != ColorBlindTypes.None)
            behaviour.profile = PostProcessProfiles[(int)ColorBlindnessFilter - 1];
        else behaviour.profile = PostProcessingProfileDefault; // Should be the default profile
    }


    public void OnRecipeBookClick()
    {
        HideAllPages();

        if (ObjectiveButtonHandler.SINGLETON.RecipeBook != null)
        {
            ObjectiveButtonHandler.SINGLETON.RecipeBook.SetActive(true);
        }
    }

    public void HideAllPages()
    {

        // The recipe book is null-checked, so a scene may leave it out; the pause menu and
        // settings panel must always be assigned.
        if (ObjectiveButtonHandler.SINGLETON.RecipeBook != null)
            ObjectiveButtonHandler.SINGLETON.RecipeBook.SetActive(false);


        ObjectiveButtonHandler.SINGLETON.PauseMenu.SetActive(false);
        ObjectiveButtonHandler.SINGLETON.SettingsPanel.SetActive(false);

    }
}
