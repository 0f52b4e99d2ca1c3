/*
 * Each frame, raycasts the UI under the mouse and shows BlackSSprite when any hit is named
 * "TextObjectif", hiding it only when nothing is under the pointer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIObjectives : MonoBehaviour
{
	public Image BlackSSprite;
	private List<RaycastResult> raycastResults = new List<RaycastResult>();
	void Update ()
	{
		PointerEventData pointerData = new PointerEventData (EventSystem.current);
		pointerData.position = Input.mousePosition;
		raycastResults.Clear ();
		EventSystem.current.RaycastAll (pointerData, raycastResults);
		if(raycastResults.Count > 0)
		{
			foreach (RaycastResult result in raycastResults)
			{
				// Hits with other names leave the sprite in its current state.
				if (result.gameObject.name == "TextObjectif" )
				{
					BlackSSprite.gameObject.SetActive(true);	
				}
			}
		}
		else
		{
			BlackSSprite.gameObject.SetActive(false);	
		}
	}
}
