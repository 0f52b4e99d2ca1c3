/*
 * Recipe book button feedback: the icon starts in its normal colour, turns to the highlight colour
 * on hover, and on click takes the colour chosen by ClickedColorIsHilightedColor. While the
 * TutorialOn preference is 1, its default, hovering also fills and places the main-menu tooltip
 * and leaving or clicking hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RecipeBookUIButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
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
        IconReference.color = IconNormalColor;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        IconReference.color = IconHilightedColor;

        // The tooltip reference is used without a null check, so it must be assigned whenever
        // ButtonHasTooltip is true.
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1 && ButtonHasTooltip)
        {
            MainMenuToolTip.gameObject.SetActive(true);
            MainMenuToolTip.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
            MainMenuToolTip.GetComponentInChildren<Text>().text = StringToShow;
            // With pivot (1, 0), a button at (200, 100) and offsets (-20, 30) puts the tooltip's
            // bottom-right corner at (180, 130).
            MainMenuToolTip.transform.position = new Vector3(Self.position.x + OffSetX, Self.position.y + OffSetY, Self.position.z);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IconReference.color = IconNormalColor;

        // Hiding does not consult ButtonHasTooltip.
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            MainMenuToolTip.gameObject.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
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
            MainMenuToolTip.gameObject.SetActive(false);
        }
    }
}
