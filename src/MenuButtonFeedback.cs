/*
 * Menu button feedback that recolours the icon on hover and click and, while TutorialOn is 1 (its
 * default), drives the shared main-menu tooltip. Objects tagged "SystemButton" skip every colour
 * change but still show and hide the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuButtonFeedback : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [Header("Icon Settings")]
    [Tooltip("Drag the child image")]
    public Image IconReference;
    public Color IconNormalColor;
    public Color IconHilightedColor;

    public bool ClickedColorIsHilightedColor;

    [Header("Tooltip Settings")]
    public Image MainMenuToolTip;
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

    public void Start()
    {
        // The icon begins in IconNormalColor whatever colour it had in the scene.
        if (tag != "SystemButton")
        {
            IconReference.color = IconNormalColor;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (tag != "SystemButton")
        {
            IconReference.color = IconHilightedColor;
        }

        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1 && ButtonHasTooltip)
        {
            // Unlike exit and click, this path does not check MainMenuToolTip for null, so the
            // reference must be set whenever ButtonHasTooltip is true and the tutorial is on.
            MainMenuToolTip.gameObject.SetActive(true);
            MainMenuToolTip.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
            MainMenuToolTip.GetComponentInChildren<Text>().text = StringToShow;
            // The tooltip's bottom-right corner, fixed by the pivot above, is placed at the button
            // position plus the offsets.
            MainMenuToolTip.transform.position = new Vector3(Self.position.x + OffSetX, Self.position.y + OffSetY, Self.position.z);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (tag != "SystemButton")
        {
            IconReference.color = IconNormalColor;
        }

        // Hiding ignores ButtonHasTooltip, so leaving any button closes the tooltip while the
        // tutorial is on.
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1 && MainMenuToolTip != null)
        {
            MainMenuToolTip.gameObject.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (tag != "SystemButton")
        {
            if (ClickedColorIsHilightedColor)
            {
                IconReference.color = IconHilightedColor;
            }
            else
            {
                IconReference.color = IconNormalColor;
            }
        }        
        
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1 && MainMenuToolTip != null)
        {
            MainMenuToolTip.gameObject.SetActive(false);
        }
    }
}
