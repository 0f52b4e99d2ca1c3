/*
 * Plays the attached Animator only while the pointer is over this UI element; leaving disables it
 * and freezes it at its current frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics.CodeAnalysis;

using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class UINextPreviousSystemButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Animator Animator;
    void Start()
    {
        Animator = GetComponent<Animator>();
    }
    	public void OnPointerEnter(PointerEventData pointerEventData)
	{
		Animator.enabled = true;

	}

    	public void OnPointerExit(PointerEventData pointerEventData)
	{
		Animator.enabled = false;

	}
}
