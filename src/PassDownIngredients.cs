/*
 * Moves every Reagent found under one container to another and keeps the oven board's
 * UnlockedReagent list in step. If the destination has a BakingIngredientBoard, it gains the
 * reagents; otherwise a board on the source loses them. The board that changed then reorders its
 * buttons. Nothing happens unless a CookingIngredientBoard singleton exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PassDownIngredients : MonoBehaviour {
	public static PassDownIngredients SINGLETON;
	public Transform previousIngredientParent;
	public Transform nextIngredientParent;
	public SelectIngredientToReactButtonHandler IngredientToReactSingleton;
	public SelectIngredientToBakeButtonHandler IngredientToBakeSingleton;

	private void Awake() {
		// The first instance to wake becomes the singleton, and later instances leave it
		// unchanged.
		if (SINGLETON == null) {
			SINGLETON = this;
		}
	}
	
	public void PassDown() {
		if (CookingIngredientBoard.SINGLETON != null) {
			// Passing from bowl to unlocked ingredients
			BakingIngredientBoard nextBIB = nextIngredientParent.GetComponent<BakingIngredientBoard>();
			BakingIngredientBoard previousBIB = previousIngredientParent.GetComponent<BakingIngredientBoard>();
			foreach (Reagent r in previousIngredientParent.GetComponentsInChildren<Reagent>()) {
				r.transform.SetParent(nextIngredientParent);
				if (nextBIB != null) {
					// Shoving reagents into Oven
					nextBIB.UnlockedReagent.Add(r);
				} else if (previousBIB != null) {
					// Removing reagents from Oven
					previousBIB.UnlockedReagent.Remove(r);
				}
				// Scale and rotation are reset so moved reagents match their new container.
				r.transform.localScale = new Vector3(1, 1, 1);
				r.transform.localEulerAngles = Vector3.zero;
			}
			if (nextBIB != null) {
				nextBIB.OrderButtons();
			} else if (previousBIB != null) {
				previousBIB.OrderButtons();
			}
		}
	}
}
