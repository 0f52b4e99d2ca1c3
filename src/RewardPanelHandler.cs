/*
 * Marks objectives as done on a panel with three fixed slots. ObjectiveValidated compares the id
 * with each slot's ObjectiveButton.correspondingID. On a match it ticks the slot's toggle, shows
 * its reward, turns its label green and shows its reward image.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RewardPanelHandler : MonoBehaviour
{
    public ObjectiveButton Objective1Button;
    public Text Objective1ButtonText;
    public Toggle Objective1Toggle;
    public GameObject Objective1Reward;
    public Image Reward1Image;

    public ObjectiveButton Objective2Button;
    public Text Objective2ButtonText;
    public Toggle Objective2Toggle;
    public GameObject Objective2Reward;
    public Image Reward2Image;

    public ObjectiveButton Objective3Button;
    public Text Objective3ButtonText;
    public Toggle Objective3Toggle;
    public GameObject Objective3Reward;
    public Image Reward3Image;

    public Text HintText;

    /// <summary>
    /// Each slot is checked separately, so an id shared by two slots marks both. An id that matches
    /// no slot changes nothing, and nothing here ever un-marks a slot.
    /// </summary>
    public void ObjectiveValidated(int id)
    {
        if (Objective1Button.correspondingID == id)
        {
            Objective1Toggle.isOn = true;
            Objective1Reward.SetActive(true);

            Objective1ButtonText.color = Color.green;
            Reward1Image.gameObject.SetActive(true);
        }

        if (Objective2Button.correspondingID == id)
        {
            Objective2Toggle.isOn = true;
            Objective2Reward.SetActive(true);

            Objective2ButtonText.color = Color.green;
            Reward2Image.gameObject.SetActive(true);
        }

        if (Objective3Button.correspondingID == id)
        {
            Objective3Toggle.isOn = true;
            Objective3Reward.SetActive(true);

            Objective3ButtonText.color = Color.green;
            Reward3Image.gameObject.SetActive(true);
        }
    }
}
