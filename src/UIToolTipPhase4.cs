/*
 * Shows a tutorial tooltip with a configurable message when the pointer enters this UI element and
 * hides it on exit, both only while the tutorial preference is on. The tooltip is placed at Self's
 * position plus per-axis offsets. It is then pushed left if its right edge would pass the screen
 * edge.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class UIToolTipPhase4 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Transform Self;
    public Image Phase4ToolTip;
    public string StringToShow;
    public float OffSetX;
    public float OffSetY;

    void Awake()
    {
        if (Self == null)
        {
            Self = transform;
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            Phase4ToolTip.gameObject.SetActive(true);
            Phase4ToolTip.GetComponentInChildren<Text>().text = StringToShow;
            Phase4ToolTip.transform.position = new Vector3(Self.position.x + OffSetX, Self.position.y + OffSetY, Self.position.z);

            // The test treats position.x as the left edge: with a width of 200 on a 1920-wide
            // screen, an x of 1800 becomes 1720.
            if (Phase4ToolTip.transform.position.x + Phase4ToolTip.GetComponent<RectTransform>().rect.width > Screen.width)
            {
                // The two-argument Vector3 constructor sets z to 0 here.
                Phase4ToolTip.transform.position = new Vector3(Screen.width - Phase4ToolTip.GetComponent<RectTransform>().rect.width, Phase4ToolTip.transform.position.y);
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            Phase4ToolTip.gameObject.SetActive(false);
        }
    }
}
