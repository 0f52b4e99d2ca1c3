/*
 * Runs the child animator only while the pointer is over this object; disabling it on exit freezes
 * the animation where it stopped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDestroyButtonP4Feedback : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    Animator ChildrenAnimator;
    void Start()
    {
        ChildrenAnimator = GetComponentInChildren<Animator>();
    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        ChildrenAnimator.enabled = true;
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        ChildrenAnimator.enabled = false;
    }
}
