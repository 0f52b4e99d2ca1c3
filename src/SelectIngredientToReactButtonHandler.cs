/*
 * Manages the ingredient and result panels for each cooking utensil. It copies chosen reagents
 * into the selected utensil and turns the outcome of a utensil challenge into result objects. Each
 * panel list is indexed by a utensil's DatabaseID, so the lists and the IDs must line up.
 * SelectIngredient fills Utensil.SELECTEDUTENSIL.SelectedReagents, and OnUseClick starts the
 * utensil. Smash, Fry, Boil and Spin each fetch results from UtensilDBLoader for one utensil, then
 * call ClearIngredients and move the results into that utensil's result panel. ClearIngredients
 * empties every utensil, not just the one that was used.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectIngredientToReactButtonHandler : MonoBehaviour
{

	public static SelectIngredientToReactButtonHandler SINGLETON;
    /// <summary>
    /// These three lists are indexed by utensil DatabaseID. ChangeVisibleIngredientList reads index
    /// i of SelectedResultParent for each i of SelectedIngredientsParentParent, so that list must
    /// be at least as long.
    /// </summary>
    public List<Transform> SelectedIngredientsParent;
    public List<Transform> SelectedIngredientsParentParent;
    public List<Transform> SelectedResultParent;

    private void Awake()
	{
		SINGLETON = this;
	}

	void Start ()
	{
		// Hide all ingredient lists besides the first
		for (int i = 1; i < SelectedIngredientsParentParent.Count; i++)
		{
			SelectedIngredientsParentParent[i].gameObject.SetActive(false);
		}
	}

	public void SelectIngredient(Reagent Ingredient)
	{
		// The bowl holds copies, so a reagent already there is recognised by its name.
		if (Utensil.SELECTEDUTENSIL.SelectedReagents.Exists(r => r.Name == Ingredient.Name)) { return; } // Don't want to add a reagent twice

        // When the bowl is full, the oldest ingredient at index 0 is destroyed to make room. With
        // MaxIngredients 2 and two already held, the first one goes.
        if (Utensil.SELECTEDUTENSIL.SelectedReagents.Count >= Utensil.SELECTEDUTENSIL.MaxIngredients) { RemoveIngredient(Utensil.SELECTEDUTENSIL.SelectedReagents[0]); }

        // Any reward effect still playing is told to end its animation when a new ingredient is
        // chosen.
        if (GameObject.FindGameObjectWithTag("RewardFX") != null) { GameObject.FindGameObjectWithTag("RewardFX").GetComponent<Animator>().SetBool("EndAnim", true); }

        // The bowl gets its own copy, so destroying it later leaves the source button in place.
        Reagent instanceReagent = Instantiate(Ingredient);
        instanceReagent.name = instanceReagent.Name;

        instanceReagent.Button.interactable = true;

        instanceReagent.GetComponentInChildren<Image>().color = new Color(instanceReagent.Colour.r, instanceReagent.Colour.g, instanceReagent.Colour.b, 1);
        
        Utensil.SELECTEDUTENSIL.SelectedReagents.Add(instanceReagent);

        // The copy goes into the ingredient panel for the selected utensil's DatabaseID.
        instanceReagent.transform.SetParent(SelectedIngredientsParent[Utensil.SELECTEDUTENSIL.DatabaseID]);

		instanceReagent.InBowl = true;

		Utensil.SELECTEDUTENSIL.canBeUsed = true;
	}
	
	public void RemoveIngredient(Reagent Ingredient)
	{
		// A reagent that is not in the selected utensil's list is left alone and not destroyed.
		if (Utensil.SELECTEDUTENSIL.SelectedReagents.Contains(Ingredient))
	        	{
		    		Utensil.SELECTEDUTENSIL.SelectedReagents.Remove(Ingredient);

			 	Destroy(Ingredient.gameObject);
			} 
	}

    /// <summary>
    /// Empties only the SelectedReagents of every utensil. Results stay, unlike in
    /// ClearIngredients.
    /// </summary>
    public void EmptyUtensils()
    {
        List<Utensil> utensils = UtensilManager.SINGLETON.Utensils;
        foreach (Utensil utensil in utensils)
        {
            // Iterates over a copy because the removal edits the list being walked.
            List<Reagent> selectedRs = new List<Reagent>(utensil.SelectedReagents);
            foreach (Reagent r in selectedRs)
            {
                utensil.SelectedReagents.Remove(r);
                Destroy(r.gameObject);
            }
        }
    }

	// When Utensil is clicked on
	public void OnUseClick()
	{
        // A utensil with no ingredients does not start.
        if (Utensil.SELECTEDUTENSIL.SelectedReagents.Count < 1) { return; }
        Utensil.SELECTEDUTENSIL.StartUsing();
	}


    public void Smash(ChallengeState challengeState)
    {
        List<CookingResult> results = new List<CookingResult>();

        switch (challengeState)
        {
            // Any state other than Perfect or Failed gives one normal result. Only the first
            // ingredient is read.
            default:
                results.Add(UtensilDBLoader.SINGLETON.GetMortarReaction(false, MortarUtensil.SINGLETON.SelectedReagents[0]));
                break;
            // Perfect gives two results, the special one first and then the normal one.
            case ChallengeState.Perfect:
                results.Add(UtensilDBLoader.SINGLETON.GetMortarReaction(true, MortarUtensil.SINGLETON.SelectedReagents[0]));
                results.Add(UtensilDBLoader.SINGLETON.GetMortarReaction(false, MortarUtensil.SINGLETON.SelectedReagents[0]));

                // Count the Godly results the player has seen
                PlayerPrefs.SetInt("GodlySeen", PlayerPrefs.GetInt("GodlySeen", 0) + 1);
                // The stored count goes up before the check, so if GodlySeen was 4, the objectives
                // see 5.
                CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfGodlySeen, PlayerPrefs.GetInt("GodlySeen", 0));
                break;
            case ChallengeState.Failed:
                results.Add(UtensilDBLoader.SINGLETON.GetFailedMortarReaction());
                break;
            
        }

        // Clearing has to come after the reactions are fetched, because they read
        // SelectedReagents[0]. It also destroys earlier results held by the other utensils.
        ClearIngredients();

        // Add a copy of the result prefab to the UI as a reagent
        foreach (CookingResult result in results)
        {
            MortarUtensil.SINGLETON.ResultReagents.Add(result);
            result.transform.SetParent(SelectedResultParent[MortarUtensil.SINGLETON.DatabaseID]);
            result.InBowl = true;

            // The alpha flag is set only when this utensil is the one on screen.
            if (MortarUtensil.SINGLETON == Utensil.SELECTEDUTENSIL) { result.CanAlphaThisTime = true; }
        }
		// Utensil cannot be used again
		MortarUtensil.SINGLETON.canBeUsed = false;
    }

    public void Fry(ChallengeState challengeState)
    {
        List<CookingResult> results = new List<CookingResult>();

        switch (challengeState)
        {
            default:
                // One ingredient uses the single-reagent lookup. Any other count reads the first
                // two ingredients, so a third is ignored and fewer than one fails on the index.
                if (TajineUtensil.SINGLETON.SelectedReagents.Count == 1)
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetTajineReaction(false, TajineUtensil.SINGLETON.SelectedReagents[0]));
                }
                else
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetTajineReaction(false, TajineUtensil.SINGLETON.SelectedReagents[0], TajineUtensil.SINGLETON.SelectedReagents[1]));
                }
                break;
            case ChallengeState.Perfect:
                if (TajineUtensil.SINGLETON.SelectedReagents.Count == 1)
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetTajineReaction(true, TajineUtensil.SINGLETON.SelectedReagents[0]));
                    results.Add(UtensilDBLoader.SINGLETON.GetTajineReaction(false, TajineUtensil.SINGLETON.SelectedReagents[0]));

                }
                else
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetTajineReaction(true, TajineUtensil.SINGLETON.SelectedReagents[0], TajineUtensil.SINGLETON.SelectedReagents[1]));
                    results.Add(UtensilDBLoader.SINGLETON.GetTajineReaction(false, TajineUtensil.SINGLETON.SelectedReagents[0], TajineUtensil.SINGLETON.SelectedReagents[1]));
                }
            // Count the Godly results the player has seen
                PlayerPrefs.SetInt("GodlySeen", PlayerPrefs.GetInt("GodlySeen", 0) + 1);
                CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfGodlySeen, PlayerPrefs.GetInt("GodlySeen", 0));
                break;
            case ChallengeState.Failed:
                results.Add(UtensilDBLoader.SINGLETON.GetFailedTajineReaction());
                break;
        }

        ClearIngredients();

        // Add a copy of the result prefab to the UI as a reagent
        foreach (CookingResult result in results)
        {
            TajineUtensil.SINGLETON.ResultReagents.Add(result);
            result.transform.SetParent(SelectedResultParent[TajineUtensil.SINGLETON.DatabaseID]);
            result.InBowl = true;

            if (TajineUtensil.SINGLETON == Utensil.SELECTEDUTENSIL) { result.CanAlphaThisTime = true; }
        }
        // Utensil cannot be used again
        TajineUtensil.SINGLETON.canBeUsed = false;
    }

    public void Boil(ChallengeState challengeState)
    {
        List<CookingResult> results = new List<CookingResult>();

        switch (challengeState)
        {
            default:
                // The pot picks between the one- and two-ingredient lookups the same way the
                // tajine does.
                if (PotUtensil.SINGLETON.SelectedReagents.Count == 1)
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetPotReaction(false, PotUtensil.SINGLETON.SelectedReagents[0]));
                }
                else
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetPotReaction(false, PotUtensil.SINGLETON.SelectedReagents[0], PotUtensil.SINGLETON.SelectedReagents[1]));
                }
                break;
            case ChallengeState.Perfect:
                // In this Perfect branch the pot adds a single result, fetched with the special
                // flag.
                if (PotUtensil.SINGLETON.SelectedReagents.Count == 1)
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetPotReaction(true, PotUtensil.SINGLETON.SelectedReagents[0]));

                }
                else
                {
                    results.Add(UtensilDBLoader.SINGLETON.GetPotReaction(true, PotUtensil.SINGLETON.SelectedReagents[0], PotUtensil.SINGLETON.SelectedReagents[1]));
                }
                PlayerPrefs.SetInt("GodlySeen", PlayerPrefs.GetInt("GodlySeen", 0) + 1);
                CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfGodlySeen, PlayerPrefs.GetInt("GodlySeen", 0));
                break;
            case ChallengeState.Failed:
                results.Add(UtensilDBLoader.SINGLETON.GetFailedPotReaction());
                break;
        }

        ClearIngredients();
        // Add a copy of the result prefab to the UI as a reagent
        foreach (CookingResult result in results)
        {
            PotUtensil.SINGLETON.ResultReagents.Add(result);
            result.transform.SetParent(SelectedResultParent[PotUtensil.SINGLETON.DatabaseID]);
            result.InBowl = true;

            if (PotUtensil.SINGLETON == Utensil.SELECTEDUTENSIL) { result.CanAlphaThisTime = true; }
        }
        // Utensil cannot be used again
        PotUtensil.SINGLETON.canBeUsed = false;
    }

    public void Spin(ChallengeState challengeState)
    {
        List<CookingResult> results = new List<CookingResult>();

        switch (challengeState)
        {
            // The cube, like the mortar, reads only its first ingredient.
            default:
                results.Add(UtensilDBLoader.SINGLETON.GetMysticCubeReaction(false, CubeUtensil.SINGLETON.SelectedReagents[0]));
                break;
            case ChallengeState.Perfect:
                results.Add(UtensilDBLoader.SINGLETON.GetMysticCubeReaction(true, CubeUtensil.SINGLETON.SelectedReagents[0]));
                results.Add(UtensilDBLoader.SINGLETON.GetMysticCubeReaction(false, CubeUtensil.SINGLETON.SelectedReagents[0]));
                PlayerPrefs.SetInt("GodlySeen", PlayerPrefs.GetInt("GodlySeen", 0) + 1);
                CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfGodlySeen, PlayerPrefs.GetInt("GodlySeen", 0));
                break;
            case ChallengeState.Failed:
                results.Add(UtensilDBLoader.SINGLETON.GetFailedMysticCubeReaction());
                break;
        }

        ClearIngredients();

        // Add a copy of the result prefab to the UI as a reagent
        foreach (CookingResult result in results)
        {
            CubeUtensil.SINGLETON.ResultReagents.Add(result);
            result.transform.SetParent(SelectedResultParent[CubeUtensil.SINGLETON.DatabaseID]);
            result.InBowl = true;

            if (CubeUtensil.SINGLETON == Utensil.SELECTEDUTENSIL) { result.CanAlphaThisTime = true; }
        }
        // Utensil cannot be used again
        CubeUtensil.SINGLETON.canBeUsed = false;
    }

	public void DoBadReaction()
	{
		// Every utensil is cleared before the bad-reaction result is placed, so it appears alone.
		ClearIngredients();
		
		BadReaction();
	}
	
	// If you mix the wrong ingredients, try again
	private void BadReaction()
	{
		// The bad-reaction prefab is loaded and instantiated fresh on each call.
		BadReaction instanceReagent = BadReactionPrefab();

		instanceReagent.Button.interactable = true;
		instanceReagent.name = instanceReagent.Name;
		// The result panel of the selected utensil is recorded as the origin parent, so a drag of
		// this result has that panel as its home.
		instanceReagent.OriginParent = SelectedResultParent[Utensil.SELECTEDUTENSIL.DatabaseID];
		
		instanceReagent.transform.SetParent(SelectedResultParent[Utensil.SELECTEDUTENSIL.DatabaseID]);
		Utensil.SELECTEDUTENSIL.ResultReagents.Add(instanceReagent);
		instanceReagent.InBowl = true;
	}
	// Destroy old reagents
	public void ClearIngredients()
	{
        // Clear the results from each Utensil
        List<Utensil> utensils = UtensilManager.SINGLETON.Utensils;
        // Both selected and result reagents of every utensil are copied before removal, for the
        // same reason given in EmptyUtensils.
        foreach (Utensil utensil in utensils)
        {
            List<Reagent> selectedRs = new List<Reagent>(utensil.SelectedReagents);
            foreach (Reagent r in selectedRs)
            {
                utensil.SelectedReagents.Remove(r);
                Destroy(r.gameObject);
            }
            List<Reagent> resultRs = new List<Reagent>(utensil.ResultReagents);
            foreach (Reagent r in resultRs)
            {
                utensil.ResultReagents.Remove(r);
                Destroy(r.gameObject);
            }
        }
	}

	public void ChangeVisibleIngredientList (bool showActiveIList)
	{
		// Show or hide the list of ingredients in the pot
		for (int i = 0; i < SelectedIngredientsParentParent.Count; i++)
		{		
			// Only the selected utensil's panels follow the flag, and all others are hidden. With
			// DatabaseID 2 and true, index 2 is shown and indexes 0, 1 and 3 are hidden.
			if (i == Utensil.SELECTEDUTENSIL.DatabaseID) 
			{ 
				SelectedIngredientsParentParent[i].gameObject.SetActive(showActiveIList);
                SelectedResultParent[i].gameObject.SetActive(showActiveIList);
            }
			else
			{ 
				SelectedIngredientsParentParent[i].gameObject.SetActive(false);
                SelectedResultParent[i].gameObject.SetActive(false);
            }
		}
	}

	public BadReaction BadReactionPrefab()
	{
		return Instantiate(Resources.Load("Prefabs/Ingredients/BadReactionPrefab") as GameObject).GetComponent<BadReaction>();
	}
    
}
