/*
 * Swaps a text label's colour between NormalColor and HilightedColor as the pointer enters and
 * leaves the object, through event-system pointer callbacks; Start applies the normal colour
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UITextButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Text ButtonText;
    public Color NormalColor;
    public Color HilightedColor;
    public void Start()
    {
        ButtonText.color = NormalColor;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        ButtonText.color = HilightedColor;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        ButtonText.color = NormalColor;
    }
}
