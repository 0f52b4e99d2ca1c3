/*
 * Hover and click feedback for an in-game button: the pointer handlers recolour the icon and,
 * while the TutorialOn preference is 1 (its default), show or hide a shared tooltip image placed
 * next to the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainGameButtonFeedback : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [Header("Icon Settings")]
    [Tooltip("Drag the child image")]
    public Image IconReference;
    public Color IconNormalColor;
    public Color IconHilightedColor;

    public bool ClickedColorIsHilightedColor;

    [Header("Tooltip Settings")]

    public Image OfficialGameSceneToolTip;
    [Tooltip("Text show in the tooltip in game")]
    public string StringToShow;

    public float OffSetX;
    public float OffSetY;

    [Tooltip("No need to tweak this one")]
    public Transform Self;

    public bool ButtonHasTooltip = true;
    void Awake() 
    {
        if(Self == null)
        {
            Self = transform;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        IconReference.color = IconHilightedColor;

        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1 && ButtonHasTooltip)
        {
            OfficialGameSceneToolTip.gameObject.SetActive(true);
            // A pivot of (1, 0) anchors the tooltip by its bottom-right corner, so with the button
            // at (100, 50) and offsets (-10, 20) the corner lands at (90, 70) and the box extends
            // left and up.
            OfficialGameSceneToolTip.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
            OfficialGameSceneToolTip.GetComponentInChildren<Text>().text = StringToShow;
            OfficialGameSceneToolTip.transform.position = new Vector3(Self.position.x + OffSetX, Self.position.y + OffSetY, Self.position.z);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // The tooltip is hidden here even when ButtonHasTooltip is false, as long as the tutorial
        // preference is on.
        IconReference.color = IconNormalColor;

        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            OfficialGameSceneToolTip.gameObject.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // After a click the icon keeps the highlight colour only if ClickedColorIsHilightedColor
        // is set.
        if(ClickedColorIsHilightedColor)
        {
            IconReference.color = IconHilightedColor;
        }
        else
        {
            IconReference.color = IconNormalColor;
        }
        
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            OfficialGameSceneToolTip.gameObject.SetActive(false);
        }
    }
}
