/*
 * Shows a tutorial tooltip beside a UI element when the pointer enters it, but only on the object
 * tagged BackToPhase1Button. Pointer exit and OnPointerClick hide the tooltip. Its position comes
 * from Self, which Awake sets to this transform when left unassigned. OnPointerClick takes no
 * event data, so it is not an IPointerClickHandler callback and has to be called from elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIToolTipPhase2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Transform Self;
    public Image Phase2ToolTip;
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
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1 && tag == "BackToPhase1Button")
        {
            Phase2ToolTip.gameObject.SetActive(true);
            Phase2ToolTip.GetComponentInChildren<Text>().text = "COOK MORE INGREDIENTS!";
            // The offsets apply per axis: with Self at (400, 300), OffSetX 50 and OffSetY -30, the
            // tooltip goes to (450, 270).
            Phase2ToolTip.transform.position = new Vector3(Self.position.x + OffSetX, Self.position.y + OffSetY, Self.position.z);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
           Phase2ToolTip.gameObject.SetActive(false);
        }   
    }

    public void OnPointerClick()
    {
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            Phase2ToolTip.gameObject.SetActive(false);
        }
    }
}
