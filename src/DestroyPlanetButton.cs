/*
 * Shows a tutorial tooltip and plays an animation while the pointer hovers this UI button. The
 * tooltip appears only when the TutorialOn preference is 1 or unset. On exit the tooltip is
 * hidden, the animator stops and the rotation resets. Awake keeps the first instance in a static
 * field.
 */
using UnityEngine;
using System.Diagnostics.CodeAnalysis;

using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class DestroyPlanetButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public static DestroyPlanetButton SINGLETON;
    public RectTransform rectTransform;
    public bool MouseIsIn;
    public Image MainMenuToolTip;
    public float OffSetX;
    public float OffSetY;
    public Animator Animator;

    void Start()
    {
        // Start runs after Awake, so this replaces any Animator assigned in the inspector with the
        // one on this GameObject.
        Animator = GetComponent<Animator>();
    }

    void Awake()
    {
        if(SINGLETON == null)
        {
            SINGLETON = this;
        }
        else
        {
            // This destroys only this duplicate component, not its GameObject.
            Destroy(this);
        }

        if(rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        MouseIsIn = true;
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            MainMenuToolTip.gameObject.SetActive(true);
            // A pivot of (1, 0) puts the tooltip's bottom-right corner at the offset point, so it
            // extends up and to the left of it.
            MainMenuToolTip.GetComponent<RectTransform>().pivot = new Vector2(1f, 0f);
            MainMenuToolTip.GetComponentInChildren<Text>().text = "DRAG A PLANET TO DESTROY IT!";
            MainMenuToolTip.transform.position = new Vector3(rectTransform.position.x + OffSetX, rectTransform.position.y + OffSetY, rectTransform.position.z);
        }
        Animator.enabled = true;

    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        MouseIsIn = false;

        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            MainMenuToolTip.gameObject.SetActive(false);
            
        }

        Animator.enabled = false;
        // Disabling the animator leaves the button at whatever rotation it had reached, so the
        // rotation is reset to zero here.
        this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }




}
