using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide loader for the ingredient XML database: base ingredients, cooking results and perfect
/// ("Godly ...") results. Every unlock is written back to the same file at once.
/// </summary>
public class CookingDBLoader : MonoBehaviour
{
    public static CookingDBLoader SINGLETON;
    const string path = "/Resources/XMLData/CookingDatabase/CookingDatabase.xml";

    CookingDBContainer cookingDBContainer;

    void Awake()
    {
        cookingDBContainer = CookingDBContainer.Load(Application.dataPath + path);

        if (cookingDBContainer == null)
        {
            print("Cooking Database Container failed loading");
        }

        SINGLETON = this;
    }

    /// <summary>
    /// Creates a live reagent for every reagent the player has: base ingredients, unlocked results,
    /// unlocked perfect results and unlocked failed mixes of the utensils.
    /// </summary>
    public List<Reagent> CookingIngredientCollection()
    {
        List<Reagent> retval = new List<Reagent>();

        foreach (XMLCookingIngredient ingredient in cookingDBContainer.BaseIngredients)
            retval.Add(ingredient.Create());
        foreach (XMLCookingResult result in cookingDBContainer.CookingResults)
            if (result.IsUnlocked)
                retval.Add(result.Create());
        foreach (XMLPerfectCookingResult result in cookingDBContainer.PerfectCookingResults)
            if (result.IsUnlocked)
                retval.Add(result.Create());

        retval.AddRange(UtensilDBLoader.SINGLETON.GetUnlockedFailedReaction());

        return retval;
    }

    /// <summary>
    /// Returns a new live cooking result with that name, or null if there is none.
    /// </summary>
    public CookingResult GetCookingResult(string name)
    {
        XMLCookingResult result = Array.Find(cookingDBContainer.CookingResults, x => x.Name == name);
        return result == null ? null : result.Create();
    }

    /// <summary>
    /// Returns a new live perfect cooking result with that name, or null if there is none.
    /// </summary>
    public CookingResult GetPerfectCookingResult(string name)
    {
        XMLPerfectCookingResult result = Array.Find(cookingDBContainer.PerfectCookingResults, x => x.Name == name);
        return result == null ? null : result.Create();
    }

    public Color GetResultColour(string name)
    {
        return Array.Find(cookingDBContainer.CookingResults, x => x.Name == name).Colour;
    }

    public Color GetPerfectResultColour(string name)
    {
        return Array.Find(cookingDBContainer.PerfectCookingResults, x => x.Name == name).Colour;
    }

    /// <summary>
    /// Colour of any reagent by name, the utensils' failed mixes included; clear when unknown.
    /// </summary>
    public Color GetReagentColour(string name)
    {
        XMLReagent reagent = findReagent(name);
        if (reagent != null)
            return reagent.Colour;

        // The failed mixes live in the utensil database, which only hands them out as recipe
        // book entries; those are read and thrown away.
        Color retval = new Color(0, 0, 0, 0);
        foreach (RecipeReagent failed in UtensilDBLoader.SINGLETON.GetUtensilRecipeReagents())
        {
            if (failed.Name == name)
                retval = failed.Colour;
            Destroy(failed.gameObject);
        }
        return retval;
    }

    /// <summary>
    /// Description of any reagent by name, the utensils' failed mixes included; empty when unknown.
    /// </summary>
    public string GetDescription(string reagentName)
    {
        XMLReagent reagent = findReagent(reagentName);
        if (reagent != null)
            return reagent.Description;

        return UtensilDBLoader.SINGLETON.GetUtensilReagentDescription(reagentName);
    }

    /// <summary>
    /// Sprite name (not the path) of any reagent by name, the utensils' failed mixes included;
    /// empty when unknown.
    /// </summary>
    public string GetSpriteName(string reagentName)
    {
        XMLReagent reagent = findReagent(reagentName);
        if (reagent != null)
            return reagent.SpriteName;

        return UtensilDBLoader.SINGLETON.GetUtensilReagentSpriteName(reagentName);
    }

    /// <summary>
    /// Creates a recipe book entry for every reagent, locked ones and the failed mixes included;
    /// each entry's Unlocked flag tells whether the player has it.
    /// </summary>
    public List<RecipeReagent> GetRecipeReagents()
    {
        List<RecipeReagent> retval = new List<RecipeReagent>();

        foreach (XMLCookingIngredient ingredient in cookingDBContainer.BaseIngredients)
            retval.Add(ingredient.ToRecipeReagent());
        foreach (XMLCookingResult result in cookingDBContainer.CookingResults)
            retval.Add(result.ToRecipeReagent());
        foreach (XMLPerfectCookingResult result in cookingDBContainer.PerfectCookingResults)
            retval.Add(result.ToRecipeReagent());

        retval.AddRange(UtensilDBLoader.SINGLETON.GetUtensilRecipeReagents());

        return retval;
    }

    public void UnlockCookingResult(string name)
    {
        XMLCookingResult result = Array.Find(cookingDBContainer.CookingResults, x => x.Name == name);
        if (result == null)
            return;

        result.IsUnlocked = true;
        cookingDBContainer.Save(Application.dataPath + path);
    }

    public void UnlockPerfectCookingResult(string name)
    {
        XMLPerfectCookingResult result = Array.Find(cookingDBContainer.PerfectCookingResults, x => x.Name == name);
        if (result == null)
            return;

        result.IsUnlocked = true;
        cookingDBContainer.Save(Application.dataPath + path);
    }

    /// <summary>
    /// Unlocks every cooking result and perfect result.
    /// </summary>
    public void UnlockAllIngredients()
    {
        setAllUnlocked(true);
    }

    /// <summary>
    /// Locks every cooking result and perfect result again; the base ingredients stay.
    /// </summary>
    public void LockEveryIngredient()
    {
        setAllUnlocked(false);
    }

    void setAllUnlocked(bool unlocked)
    {
        foreach (XMLCookingResult result in cookingDBContainer.CookingResults)
            result.IsUnlocked = unlocked;
        foreach (XMLPerfectCookingResult result in cookingDBContainer.PerfectCookingResults)
            result.IsUnlocked = unlocked;

        cookingDBContainer.Save(Application.dataPath + path);
    }

    XMLReagent findReagent(string name)
    {
        XMLReagent retval = Array.Find(cookingDBContainer.BaseIngredients, x => x.Name == name);
        if (retval == null)
            retval = Array.Find(cookingDBContainer.CookingResults, x => x.Name == name);
        if (retval == null)
            retval = Array.Find(cookingDBContainer.PerfectCookingResults, x => x.Name == name);
        return retval;
    }
}
