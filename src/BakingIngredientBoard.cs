/*
 * Puts the child buttons of this board in alphabetical order of their reagent names. The Start
 * hook calls the sort once through LoadCookingIngredients, and OrderButtons is public so it can
 * run again. Awake stores the instance in the static SINGLETON.
 */
using UnityEngine;
using System.Collections.Generic;

public class BakingIngredientBoard : MonoBehaviour {

	public static BakingIngredientBoard SINGLETON;
	
	public List<Reagent> UnlockedReagent;

	void Awake() { SINGLETON = this; }

	void Start ()
	{
		LoadCookingIngredients();
	}
		

	void LoadCookingIngredients()
	{
		OrderButtons();
	}

	public void OrderButtons()
	{		
	     List<Reagent> ReagentButtonList = new List<Reagent>();

	     foreach (Transform buttonTransform in this.gameObject.GetComponentInChildren<Transform>())
	     {
	     	ReagentButtonList.Add(buttonTransform.GetComponent<Reagent>());
	     }

	     ReagentButtonList.Sort( delegate(Reagent x, Reagent y) {
	     	return string.Compare(x.Name, y.Name);
	     });

	     // Each sorted name is matched back to the child that carries it, and that child moves to
	     // position i. Each child must hold a Reagent, or GetComponent returns null and the Name
	     // read fails.
	     for (int i = 0; i < ReagentButtonList.Count; i++)
	     {
	         foreach (Transform child in this.gameObject.GetComponentInChildren<Transform>())
	         {
	             if (child.GetComponent<Reagent>().Name == ReagentButtonList[i].Name)
	             {
	                 child.SetSiblingIndex(i);
	             }
	         }
	     }
	}

}
