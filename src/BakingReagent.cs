/*
 * A baking reagent counts how many portions are in use, from 1 up to MAXITEMS. Its plus and minus
 * buttons change the count and tell FluidManager that the proportions changed. A count below 1
 * removes and destroys it. Ending a drag sends it back to where it started and takes it out of the
 * bake selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BakingReagent : Reagent {

	public int NumberOfItems;
    public Text NumberOfItemsText;

	public static BakingReagent Instantiate()
	{
		BakingReagent returnVal = Instantiate(BakingReagentPrefab()).GetComponent<BakingReagent>();
		returnVal.NumberOfItems = 1;
		return returnVal;
	}

	public static GameObject BakingReagentPrefab()
	{
		return Resources.Load("Prefabs/Ingredients/BakingImageReagentPrefab") as GameObject;
	}

	// If the Reagent is released after being dragged
	public override void OnEndDrag(PointerEventData eventData)
	{			
		// Raycasts are turned back on so the reagent can take pointer events again after the drag.
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		
		Reagent.REAGENTBEINGDRAGGED = null;
		
		transform.SetParent(OriginParent);
		
		transform.position = startPosition;
		
		beingDragged = false;

		if (SelectIngredientToBakeButtonHandler.SINGLETON != null)
		{
			SelectIngredientToBakeButtonHandler.SINGLETON.RemoveIngredient(this);
		}
	}

	public static int MAXITEMS = 3;

	public void Create(Reagent reagent)
    {
		name = reagent.Name;
		Name = reagent.Name;
		ID = reagent.ID;
		State = reagent.State;
		Colour = reagent.Colour;
		MinExtrude = reagent.MinExtrude;
		MaxExtrude = reagent.MaxExtrude;

		GetComponent<Image>().sprite = reagent.GetComponent<Image>().sprite;
		GetComponent<Image>().color = new Color(Colour.r, Colour.g, Colour.b, 1);
    }

    public override void UpdateText()
    {
        base.UpdateText();
		
		if (NumberOfItemsText != null)
		{
        	NumberOfItemsText.text = NumberOfItems.ToString() + " / 3";
		}
    }

    public void OnPlusButtonClick()
    {
        // At the cap nothing changes: with 3 items and MAXITEMS 3, a plus click returns at once.
        if (NumberOfItems >= MAXITEMS) { return; }
        
	    NumberOfItems++;
		
        UpdateText();
		FluidManager.SINGLETON.OnProportionChange();
    }
	public void OnMinusButtonClick()
    {
		NumberOfItems--;
		// FluidManager hears of the change while this reagent is still in SelectedReagents, with
		// the count already lowered, for example from 1 to 0.
		FluidManager.SINGLETON.OnProportionChange();
		
		// At zero the reagent leaves the selection, loses its fluid control and is destroyed. If
		// it was the last one, the dough button is hidden.
		if (NumberOfItems < 1)
		{
			FluidManager.SINGLETON.SelectedReagents.Remove(this);
			FluidManager.SINGLETON.RemoveFluidControl(this.Name);
			Destroy(gameObject);
			if (FluidManager.SINGLETON.SelectedReagents.Count == 0) { SelectIngredientToBakeButtonHandler.SINGLETON.CreateDoughButton.SetActive(false); }
		}
        UpdateText();
    }
}
