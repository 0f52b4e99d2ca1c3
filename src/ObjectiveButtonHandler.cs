/*
 * On start, fills three objective slots from CheckListDBLoader's active objectives and mirrors
 * each one into the pause menu and reward panel when those exist. A slot with no objective shows a
 * placeholder and has its toggle disabled. A filled slot stores the objective's ID on its
 * ObjectiveButton. ObjectiveValidated later matches that ID to tick and lock the toggle.
 * OnObjectiveClick chooses which panel to open based on the current scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ObjectiveButtonHandler : MonoBehaviour
{

    public static ObjectiveButtonHandler SINGLETON;

    public ObjectiveButton Objective1Button;
    public Text Objective1ButtonText;
    public Toggle Objective1Toggle;

    public ObjectiveButton Objective2Button;
    public Text Objective2ButtonText;
    public Toggle Objective2Toggle;

    public ObjectiveButton Objective3Button;
    public Text Objective3ButtonText;
    public Toggle Objective3Toggle;

    public GameObject RecipeBook;
    public GameObject PauseMenu;
    public GameObject SettingsPanel;

    public RewardPanelHandler RewardPanel;

    private void Awake()
    {
        SINGLETON = this;
    }

    private void Start()
    {
        CheckListDBLoader.SINGLETON.UpdateObjectives();
        // List indices 0, 1 and 2 go to slots 1, 2 and 3; objectives past the third are not shown.
        List<XMLObjective> activeObjectives = CheckListDBLoader.SINGLETON.GetActiveObectives();
        // With zero objectives, all three slots get the placeholder; with two, only slot 3 does.
        // An empty slot leaves its button's correspondingID unchanged.
        if (activeObjectives.Count < 1)
        {
            Objective1ButtonText.text = "No objective yet".ToUpper();
            // In the empty case, only the pause menu's text is updated; its toggles are not
            // touched.
            if (PauseMenuManager.SINGLETON != null)
                PauseMenuManager.SINGLETON.Objective1ButtonText.text = "No objective yet".ToUpper();
            Objective1Toggle.interactable = false;
        }
        else
        {
            Objective1ButtonText.text = activeObjectives[0].Description.ToUpper();
            Objective1Button.correspondingID = activeObjectives[0].ID;
            if (PauseMenuManager.SINGLETON != null)
            {
                PauseMenuManager.SINGLETON.Objective1ButtonText.text = activeObjectives[0].Description.ToUpper();
                PauseMenuManager.SINGLETON.Objective1Button.correspondingID = activeObjectives[0].ID;
            }
            // The reward panel also receives the sprite and colour of the reward tied to this
            // objective's ID.
            if (RewardPanel != null)
            {
                RewardPanel.Objective1ButtonText.text = activeObjectives[0].Description.ToUpper();
                RewardPanel.Objective1Button.correspondingID = activeObjectives[0].ID;
                RewardPanel.Reward1Image.sprite = CheckListDBLoader.SINGLETON.GetRewardSprite(activeObjectives[0].ID);
                RewardPanel.Reward1Image.color = CheckListDBLoader.SINGLETON.GetRewardColor(activeObjectives[0].ID);
            }
        }
        if (activeObjectives.Count < 2)
        {
            Objective2ButtonText.text = "No objective yet".ToUpper();
            if (PauseMenuManager.SINGLETON != null)
                PauseMenuManager.SINGLETON.Objective2ButtonText.text = "No objective yet".ToUpper();
            Objective2Toggle.interactable = false;
        }
        else
        {
            Objective2ButtonText.text = activeObjectives[1].Description.ToUpper();
            Objective2Button.correspondingID = activeObjectives[1].ID;
            if (PauseMenuManager.SINGLETON != null)
            {
                PauseMenuManager.SINGLETON.Objective2ButtonText.text = activeObjectives[1].Description.ToUpper();
                PauseMenuManager.SINGLETON.Objective2Button.correspondingID = activeObjectives[1].ID;
            }
            if (RewardPanel != null)
            {
                RewardPanel.Objective2ButtonText.text = activeObjectives[1].Description.ToUpper();
                RewardPanel.Objective2Button.correspondingID = activeObjectives[1].ID;
                RewardPanel.Reward2Image.sprite = CheckListDBLoader.SINGLETON.GetRewardSprite(activeObjectives[1].ID);
                RewardPanel.Reward2Image.color = CheckListDBLoader.SINGLETON.GetRewardColor(activeObjectives[1].ID);
            }
        }
        if (activeObjectives.Count < 3)
        {
            Objective3ButtonText.text = "No objective yet".ToUpper();
            if (PauseMenuManager.SINGLETON != null)
                PauseMenuManager.SINGLETON.Objective3ButtonText.text = "No objective yet".ToUpper();
            Objective3Toggle.interactable = false;
        }
        else
        {
            Objective3ButtonText.text = activeObjectives[2].Description.ToUpper();
            Objective3Button.correspondingID = activeObjectives[2].ID;
            if (PauseMenuManager.SINGLETON != null)
            {
                PauseMenuManager.SINGLETON.Objective3ButtonText.text = activeObjectives[2].Description.ToUpper();
                PauseMenuManager.SINGLETON.Objective3Button.correspondingID = activeObjectives[2].ID;
            }
            if (RewardPanel != null)
            {
                RewardPanel.Objective3ButtonText.text = activeObjectives[2].Description.ToUpper();
                RewardPanel.Objective3Button.correspondingID = activeObjectives[2].ID;
                RewardPanel.Reward3Image.sprite = CheckListDBLoader.SINGLETON.GetRewardSprite(activeObjectives[2].ID);
                RewardPanel.Reward3Image.color = CheckListDBLoader.SINGLETON.GetRewardColor(activeObjectives[2].ID);
            }
        }
    }

    /// <summary>
    /// Checks every slot rather than stopping at the first match. Each matching toggle is switched
    /// on and made non-interactable, so the player cannot untick it.
    /// </summary>
    public void ObjectiveValidated(int id)
    {
        if(Objective1Button.correspondingID == id)
        {
            Objective1Toggle.isOn = true;
            Objective1Toggle.interactable = false;
        }
        if (Objective2Button.correspondingID == id)
        {
            Objective2Toggle.isOn = true;
            Objective2Toggle.interactable = false;
        }
        if (Objective3Button.correspondingID == id)
        {
            Objective3Toggle.isOn = true;
            Objective3Toggle.interactable = false;
        }
    }

    public void OnObjectiveClick()
    {
        // In scene 3, toggles the reward panel open or closed; in other scenes, always opens the
        // pause menu. Either way, the recipe book and settings close, and each panel is optional.
        if(ChangeScene.SINGLETON.CurrentScene == 3)
        {
            if (RewardPanel != null)
                RewardPanel.gameObject.SetActive(!RewardPanel.gameObject.activeSelf);//Open reward 
            if(RecipeBook != null)
                RecipeBook.SetActive(false);
            if (PauseMenu != null)
                PauseMenu.SetActive(false);
            if (SettingsPanel != null)
                SettingsPanel.SetActive(false);
        }
        else
        {
            if (RewardPanel != null)
                RewardPanel.gameObject.SetActive(false);
            if (RecipeBook != null)
                RecipeBook.SetActive(false);
            if (PauseMenu != null)
                PauseMenu.SetActive(true);
            if (SettingsPanel != null)
                SettingsPanel.SetActive(false);
        }
    }
}
