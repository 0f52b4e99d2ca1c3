/*
 * Chooses the hardware cursor each frame from the mouse button, the UI elements under the pointer
 * and the 3D collider under it, and moves this object to the pointer's world position. The
 * SetCursor call made last in a frame wins, so UI and physics hits override the base and
 * held-button cursors set first.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class MouseCursor : MonoBehaviour
{
	public Texture2D BaseSprite;
	public Texture2D HoldDownCursor;
	public Texture2D CanClicCursor;
	public Texture2D WritingCursor;

	private List<RaycastResult> raycastResults = new List<RaycastResult>();

	/// <summary>
	/// Cleared when the physics ray finds a clickable object, which stops the base-sprite reset at
	/// the top of the next frame from replacing that cursor.
	/// </summary>
	private bool UpdateRaycastPhysics = true;



	void Awake() 
	{
		Cursor.visible = true;
	}

	// Update is called once per frame
	void Update ()
	{
		Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// The world point is converted to Vector2, so the object's z is set to 0.
		transform.position = pos;

		// raycastResults still holds the previous frame's UI hits here, since it is refilled
		// further down.
		if(Input.GetMouseButton(0) == false && raycastResults.Count == 0 && UpdateRaycastPhysics == true)
		{
			Cursor.SetCursor(BaseSprite, Vector2.zero, CursorMode.Auto);
		}

		if(Input.GetMouseButton(0) == true)
		{
			Cursor.SetCursor(HoldDownCursor, Vector2.zero, CursorMode.Auto);
		}

		PointerEventData pointerData = new PointerEventData (EventSystem.current);
		pointerData.position = Input.mousePosition;
		raycastResults.Clear ();
		EventSystem.current.RaycastAll (pointerData, raycastResults);
		if (raycastResults.Count > 0 && Input.GetMouseButton(0) == false)
		{
			List<string> gameObjectTags = new List<string> ();
			foreach (RaycastResult result in raycastResults)
			{
				gameObjectTags.Add (result.gameObject.tag);

				if (result.gameObject.GetComponent<MenuButtonFeedback> () != null ||
				    result.gameObject.GetComponent<MainGameButtonFeedback> () != null ||
				    result.gameObject.GetComponent<UIToolTipPhase4> () != null ||
				    result.gameObject.tag == "CursorFinger" ||
				    result.gameObject.name == "BackgroundMenuUI")
				{
					Cursor.SetCursor(CanClicCursor, Vector2.zero, CursorMode.Auto);
				}
			}
			// All on this non-empty list is true only when every UI hit carries the tag, so a
			// single differently tagged hit leaves the earlier choice in place.
			if (gameObjectTags.All(t => t == "ResetCursor"))
			{
				Cursor.SetCursor(BaseSprite, Vector2.zero, CursorMode.Auto);
			}

			if (gameObjectTags.All(t => t == "NamePlanet"))
			{
				Cursor.SetCursor(WritingCursor, Vector2.zero, CursorMode.Auto);
			}

			gameObjectTags.Clear ();
		}

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		RaycastHit hit;
		// Physics hits are only considered when no UI element is under the pointer and the button
		// is up.
		if (Physics.Raycast(ray, out hit) && raycastResults.Count == 0 && Input.GetMouseButton(0) == false)
		{
			if (hit.collider.tag == "UtensilVisual" || hit.collider.tag == "Dough" || hit.collider.tag == "MixerButton" || hit.collider.tag == "Sun" || hit.collider.name == "Hexasphere")
			{
				Cursor.SetCursor(CanClicCursor, Vector2.zero, CursorMode.Auto);
				UpdateRaycastPhysics = false;
			}
			else
			{
				UpdateRaycastPhysics = true;
			}
		}
		else
		{
			UpdateRaycastPhysics = true;
		}
	}
}
