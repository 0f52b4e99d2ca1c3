using System.Collections.Generic;
using UnityEngine;
using System;


/// <summary>
/// Scene-wide loader for the utensil XML database; every reaction lookup below reads from the
/// container loaded in Awake, and every state change is written back to the same file.
/// </summary>
public class UtensilDBLoader : MonoBehaviour
{
    public static UtensilDBLoader SINGLETON;
    /// <summary>
    /// Appended to Application.dataPath, so the file is read from inside the project folder rather
    /// than through Resources.Load.
    /// </summary>
    const string path = "/Resources/XMLData/UtensilDatabase/UtensilDatabase.xml";
    const string ScriptableObjectsPath = "Assets/Resources/ScriptableObjects/";

    UtensilDBContainer utensilDBContainer;

    /// <summary>
    /// The diferent Difficulty mortar element reactions that are obtained after creating the database with the editor script
    /// </summary>
    public List<MortarDifficulty> MortarDifficulties;
    /// <summary>
    /// The diferent Difficulty tajine element reactions that are obtained after creating the database with the editor script
    /// </summary>
    public List<TajineDifficulty> TajineDifficulties;
    /// <summary>
    /// The diferent Difficulty pot element reactions that are obtained after creating the database with the editor script
    /// </summary>
    public List<PotDifficulty> PotDifficulties;
    /// <summary>
    /// The diferent Difficulty mystic cube element reactions that are obtained after creating the database with the editor script
    /// </summary>
    public List<MysticCubeDifficulty> CubeDifficulties;

    void Awake()
    {
        // If loading fails the container stays null and every later member access on it throws, so
        // nothing below guards against a failed load.
        utensilDBContainer = UtensilDBContainer.Load(Application.dataPath + path);

        if (utensilDBContainer == null)
        {
            print("Utensil Database Container failed loading");
        }

        // Assigned after the load, and even when the load failed, so other scripts can reach an
        // instance whose container is null.
        SINGLETON = this;
    }

    /// <summary>
    /// Get a Utensil Collection element
    /// For internal use only
    /// Donwt use this function unless you know what you are doing
    /// </summary>
    /// <returns>
    /// Returns a list of utensil based on the utensils unlocked
    /// </returns>
    public List<Utensil> UtensilCollection()
    {
        // The order mortar, tajine, pot, mystic cube is kept both here and in the visual elements
        // list, so index i in one matches index i in the other.
        List<Utensil> retval = new List<Utensil>();

        if (utensilDBContainer.Mortar.Unlocked)
        {
            retval.Add(utensilDBContainer.Mortar.Create());
            // Visuals are only added when a transition object exists; without it the returned
            // utensils have no matching visual elements.
            if (UtensilTransition.SINGLETON != null)
            {
                UtensilTransition.SINGLETON.UtensilVisualElements.Add(Instantiate(MortarVisualPrefab()));
            }
        }
        if (utensilDBContainer.Tajine.Unlocked)
        {
            retval.Add(utensilDBContainer.Tajine.Create());
            if (UtensilTransition.SINGLETON != null)
            {
                UtensilTransition.SINGLETON.UtensilVisualElements.Add(Instantiate(TajineVisualPrefab()));
            }
        }
        if (utensilDBContainer.Pot.Unlocked)
        {
            retval.Add(utensilDBContainer.Pot.Create());
            if (UtensilTransition.SINGLETON != null)
            {
                UtensilTransition.SINGLETON.UtensilVisualElements.Add(Instantiate(PotVisualPrefab()));
            }
        }
        if (utensilDBContainer.MysticCube.Unlocked)
        {
            retval.Add(utensilDBContainer.MysticCube.Create());
            if (UtensilTransition.SINGLETON != null)
            {
                UtensilTransition.SINGLETON.UtensilVisualElements.Add(Instantiate(MysticCubeVisualPrefab()));
            }
        }

        return retval;
    }

    /// <summary>
    /// Given the reactionSO Load the reaction from the xml and get the asociated cooking result
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is an optional parameter that is the reagent that is already inside</param>
    /// <returns>
    /// Returns the Cooking Result that corresponds to that combination and null if there is no combination
    /// </returns>
    public CookingResult CreatePressureCookerReaction(Reagent reagent1, Reagent reagent2 = null)
    {
        // The pressure cooker reports utensil index 0, the same index the mortar uses.
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Mortar);

        foreach (XMLPressureCookerReaction reaction in utensilDBContainer.PressureCooker.Reactions)
        {
            // Three ways to match: reagent1 alone when the reaction has no second reagent, or both
            // reagents in either order. With reagent2 null only the first clause can be true, so
            // reagent1 must be non-null.
            if ((reaction.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, reaction.SecondReagentName)
                || (reagent2 != null) && (reaction.FirstReagentName == reagent1.Name) && (reaction.SecondReagentName == reagent2.Name)
                || (reagent2 != null) && (reaction.FirstReagentName == reagent2.Name) && (reaction.SecondReagentName == reagent1.Name))
            {
                // A name with no matching cooking result falls through to the next reaction
                // instead of returning.
                CookingResult cookingResult = CookingDBLoader.SINGLETON.GetCookingResult(reaction.ResultName);  // Helper function to get cookingResult By name
                if (cookingResult != null)
                {
                    CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.IngredientCreation, cookingResult.ID);
                    RecipeDBLoader.SINGLETON.UnlockPressureCookerRecipePart(reaction);                              // To unlock the recipe part for the pot element
                    CookingDBLoader.SINGLETON.UnlockCookingResult(reaction.ResultName);                             // To add to cooking DB collection because we created that result element
                    return cookingResult;
                }
                else
                {
                    print("If you see this, tell Alex, he'll want to know. " + reaction.FirstReagentName + " + " + reaction.SecondReagentName + " using the pressure cooker.");
                }
           }
        }

        // Null means no reaction matched or none of the matching ones resolved to a cooking
        // result.
        return null;
    }

    /// <summary>
    /// Given the reactionSO Load the reaction from the xml and get the asociated cooking result
    /// </summary>
    /// <param name="perfectReaction">Gets the perfect reaction if the combination is perfect or the normal result otherwise</param>
    /// <param name="reagent">is the reagent that we put in the inventory</param>
    /// <returns>
    /// Returns the Cooking Result that corresponds to that combination and null if there is no combination
    /// </returns>
    public CookingResult GetMortarReaction(bool perfectReaction, Reagent reagent)
    {
        // Objectives are counted as a utensil use before the lookup, so a combination that fails
        // still counts.
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Mortar);

        // Only the first reaction whose first reagent matches is used; later duplicates for the
        // same reagent are never reached.
        XMLMortarReaction reactionSO = Array.Find(utensilDBContainer.Mortar.Reactions, x => x.FirstReagentName == reagent.Name); //Get reaction

        //If the reaction is null then the combination is not possible
        if (reactionSO == null)
        {
            return null;
        }

        if (perfectReaction)
        {
            // The cookingResult.ID access on the next line throws if the perfect name does not
            // resolve.
            CookingResult cookingResult = CookingDBLoader.SINGLETON.GetPerfectCookingResult(reactionSO.PerfectResultName);
            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.PerfectResultCreation, cookingResult.ID);
            // A perfect result also unlocks the normal result, so both appear in the collection.
            CookingDBLoader.SINGLETON.UnlockCookingResult(reactionSO.ResultName);
            CookingDBLoader.SINGLETON.UnlockPerfectCookingResult(reactionSO.PerfectResultName);
            RecipeDBLoader.SINGLETON.UnlockMortarRecipePart(reactionSO);                              // To unlock the recipe part for the mortar element

            return cookingResult;
        }
        else
        {
            CookingResult cookingResult = CookingDBLoader.SINGLETON.GetCookingResult(reactionSO.ResultName);
            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.IngredientCreation, cookingResult.ID);
            CookingDBLoader.SINGLETON.UnlockCookingResult(reactionSO.ResultName);
            // The flag arguments select which recipe parts are unlocked; the normal path passes
            // false in the last position that the perfect path leaves at its defaults.
            RecipeDBLoader.SINGLETON.UnlockMortarRecipePart(reactionSO, true, true, false);               // To unlock the normal recipe part for the mortar element

            return cookingResult;
        }
    }

    /// <summary>
    /// Called when you try to do a combination that is not possible
    /// Unlocks the gemwaded fatted mix
    /// </summary>
    /// <returns>
    /// Return the gemwaded fatted mix asociated to the mortar
    /// </returns>
    public CookingResult GetFailedMortarReaction()
    {
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Mortar);

        // The flag is written to disk straight away, so the failed mix stays unlocked after a
        // restart.
        utensilDBContainer.Mortar.FailedResult.IsUnlocked = true;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");

        return utensilDBContainer.Mortar.FailedResult.Create();
    }

    /// <summary>
    /// Given a reagent it obtains the MortarDifficulty element 
    /// </summary>
    /// <param name="reagent">is the reagent from the reaction</param>
    /// <returns>
    /// Returns the mortar difficulty element with that reagent and null if there is no combination possible
    /// </returns>
    public MortarDifficulty GetMortarReactionDifficulty(Reagent reagent)
    {
        XMLMortarReaction reactionSO = Array.Find(utensilDBContainer.Mortar.Reactions, x => x.FirstReagentName == reagent.Name);

        if (reactionSO == null)
            return null;

        // Difficulty in the XML is 1-based: Difficulty 1 reads MortarDifficulties[0]. A value of 0
        // or above the list count throws.
        return MortarDifficulties[reactionSO.Difficulty - 1];
    }

    /// <summary>
    /// Given a Reagent it obtains the color of the result
    /// </summary>
    /// <param name="reagent">is the reagent from the reaction</param>
    /// <returns>
    /// Returns the Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetMortarReactionColor(Reagent reagent)
    {
        XMLMortarReaction reactionSO = Array.Find(utensilDBContainer.Mortar.Reactions, x => x.FirstReagentName == reagent.Name);

        // Callers are expected to have already checked that a reaction exists, for example with
        // the difficulty lookup that returns null.
        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetResultColour(reactionSO.ResultName);
    }

    /// <summary>
    /// Given a Reagent it obtains the color of the result
    /// </summary>
    /// <param name="reagent">is the reagent from the reaction</param>
    /// <returns>
    /// Returns the Cooking Result perfect color of that reaction for hinting the player
    /// </returns>
    public Color GetMortarPerfectReactionColor(Reagent reagent)
    {
        XMLMortarReaction reactionSO = Array.Find(utensilDBContainer.Mortar.Reactions, x => x.FirstReagentName == reagent.Name);

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetPerfectResultColour(reactionSO.PerfectResultName);
    }

    /// <summary>
    /// Obtains the color for the fatted mix
    /// </summary>
    /// <returns>
    /// Returns the Cooking Result perfect color of that reaction for hinting the player
    /// </returns>
    public Color GetFailedMortarReactionColor()
    {
        return utensilDBContainer.Mortar.FailedResult.Colour;
    }

    /// <summary>
    ///  Given two reagents this function obtains the cooking result asociataed from the database
    /// </summary>
    /// <param name="perfectReaction">Gets the perfect reaction if the combination is perfect or the normal result otherwise</param>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the tajine</param>
    /// <returns>
    /// Returns the Cooking Result that corresponds to that combination and null if there is no combination
    /// </returns>
    public CookingResult GetTajineReaction(bool perfectReaction, Reagent reagent1, Reagent reagent2 = null)
    {
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Tajine);

        // Same three-way match as the pressure cooker: reagent1 alone against an empty second
        // slot, or both reagents in either order.
        XMLTajineReaction reactionSO = Array.Find(utensilDBContainer.Tajine.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        //If the reaction is null then the combination is not possible
        if (reactionSO == null)
            return null;

        if (perfectReaction)
        {
            CookingResult cookingResult = CookingDBLoader.SINGLETON.GetPerfectCookingResult(reactionSO.PerfectResultName);
            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.PerfectResultCreation, cookingResult.ID);
            // Here the recipe part is unlocked before the cooking results, the reverse of the
            // mortar order; the calls do not read each other's output.
            RecipeDBLoader.SINGLETON.UnlockTajineRecipePart(reactionSO);                              // To unlock the recipe part for the tajine element
            CookingDBLoader.SINGLETON.UnlockCookingResult(reactionSO.ResultName);
            CookingDBLoader.SINGLETON.UnlockPerfectCookingResult(reactionSO.PerfectResultName);

            return cookingResult;
        }
        else
        {
            CookingResult cookingResult = CookingDBLoader.SINGLETON.GetCookingResult(reactionSO.ResultName);
            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.IngredientCreation, cookingResult.ID);
            // One more flag than the mortar call, passed to UnlockTajineRecipePart, with false
            // last on the normal path.
            RecipeDBLoader.SINGLETON.UnlockTajineRecipePart(reactionSO, true, true, true, false);               // To unlock the normal recipe part for the tajine element
            CookingDBLoader.SINGLETON.UnlockCookingResult(reactionSO.ResultName);

            return cookingResult;
        }
    }

    /// <summary>
    /// Called when you try to do a combination that is not possible
    /// Gets the gemwaded fatted mix
    /// </summary>
    /// <returns>
    /// Return the gemwaded fatted mix asociated to the tajine
    /// </returns>
    public CookingResult GetFailedTajineReaction()
    {
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Tajine);

        utensilDBContainer.Tajine.FailedResult.IsUnlocked = true;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");

        return utensilDBContainer.Tajine.FailedResult.Create();
    }

    /// <summary>
    /// Given two reagents this function obtains the TajineDifficulty element of the reaction from the database 
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the tajine</param>
    /// <returns>
    /// Returns the Tajine difficulty element element with that combination and null if there is no combination available
    /// </returns>
    public TajineDifficulty GetTajineReactionDifficulty(Reagent reagent1, Reagent reagent2 = null)
    {
        XMLTajineReaction reactionSO = Array.Find(utensilDBContainer.Tajine.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        if (reactionSO == null)
            return null;

        // 1-based like the mortar: Difficulty 2 reads TajineDifficulties[1].
        return TajineDifficulties[reactionSO.Difficulty - 1];
    }

    /// <summary>
    /// Given two reagents this function obtains the color of the result of the reaction from the database 
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the tajine</param>
    /// <returns>
    /// Returns the Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetTajineReactionColor(Reagent reagent1, Reagent reagent2 = null)
    {
        XMLTajineReaction reactionSO = Array.Find(utensilDBContainer.Tajine.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetResultColour(reactionSO.ResultName);
    }



    /// <summary>
    /// Given two reagents this function obtains the perfect color of the result of the reaction from the database 
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the tajine</param>
    /// <returns>
    /// Returns the perfect Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetTajinePerfectReactionColor(Reagent reagent1, Reagent reagent2 = null)
    {
        XMLTajineReaction reactionSO = Array.Find(utensilDBContainer.Tajine.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetPerfectResultColour(reactionSO.PerfectResultName);
    }

    /// <summary>
    /// Obtains the color for the fatted mix
    /// </summary>
    /// <returns>
    /// Returns a fetted mix color for the player
    /// </returns>
    public Color GetFailedTajineReactionColor()
    {
        return utensilDBContainer.Tajine.FailedResult.Colour;
    }

    /// <summary>
    /// Given reagents this function obtains the cooking result asociataed from the database
    /// </summary>
    /// <param name="perfectReaction">Gets the perfect reaction if the combination is perfect or the normal result otherwise</param>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the tajine</param>
    /// <returns>
    /// Returns the Cooking Result that corresponds to that combination and null if there is no combination
    /// </returns>
    public CookingResult GetPotReaction(bool perfectReaction, Reagent reagent1, Reagent reagent2 = null)
    {
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Pot);

        // Reactions are checked in file order and the first match returns, so an earlier entry
        // hides a later one with the same reagents.
        foreach (XMLPotReaction reaction in utensilDBContainer.Pot.Reactions)
        {
            if ((reaction.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, reaction.SecondReagentName)
                || (reagent2 != null) && (reaction.FirstReagentName == reagent1.Name) && (reaction.SecondReagentName == reagent2.Name)
                || (reagent2 != null) && (reaction.SecondReagentName == reagent1.Name) && (reaction.FirstReagentName == reagent2.Name))
            {
                if (perfectReaction)
                {
                    CookingResult cookingResult = CookingDBLoader.SINGLETON.GetPerfectCookingResult(reaction.PerfectResultName);
                    CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.PerfectResultCreation, cookingResult.ID);
                    CookingDBLoader.SINGLETON.UnlockCookingResult(reaction.ResultName);
                    CookingDBLoader.SINGLETON.UnlockPerfectCookingResult(reaction.PerfectResultName);
                    RecipeDBLoader.SINGLETON.UnlockPotRecipePart(reaction);
                    return cookingResult;
                }
                else
                {
                    CookingResult cookingResult = CookingDBLoader.SINGLETON.GetCookingResult(reaction.ResultName);
                    CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.IngredientCreation, cookingResult.ID);
                    CookingDBLoader.SINGLETON.UnlockCookingResult(reaction.ResultName);
                    // Five flags for the pot recipe part, with false last on the normal path.
                    RecipeDBLoader.SINGLETON.UnlockPotRecipePart(reaction, true, true, true, true, false);
                    return cookingResult;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Called when you try to do a combination that is not possible
    /// Gets the gemwaded fatted mix
    /// </summary>
    /// <returns>
    /// Return the gemwaded fatted mix asociated to the pot
    /// </returns>
    public CookingResult GetFailedPotReaction()
    {
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.Pot);

        utensilDBContainer.Pot.FailedResult.IsUnlocked = true;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");

        return utensilDBContainer.Pot.FailedResult.Create();
    }

    /// <summary>
    /// Given two reagents this function obtains the PotDifficulty element of the reaction from the database 
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the pot</param>
    /// <returns>
    /// Returns the pot difficulty element element with that combination and null if there is no combination available
    /// </returns>
    public PotDifficulty GetPotReactionDifficulty(Reagent reagent1, Reagent reagent2 = null)
    {
        XMLPotReaction reactionSO = Array.Find(utensilDBContainer.Pot.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        if (reactionSO == null)
            return null;

        // Difficulty 3 reads PotDifficulties[2]; the value must lie between 1 and the list count.
        return PotDifficulties[reactionSO.Difficulty - 1];
    }

    /// <summary>
    /// Given two reagents this function obtains the color of the result of the reaction from the database 
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the pot</param>
    /// <returns>
    /// Returns the Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetPotReactionColor(Reagent reagent1, Reagent reagent2 = null)
    {
        XMLPotReaction reactionSO = Array.Find(utensilDBContainer.Pot.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetResultColour(reactionSO.ResultName);
    }

    /// <summary>
    /// Given two reagents this function obtains the perfect color of the result of the reaction from the database 
    /// </summary>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <param name="reagent2">is the reagent that is already inside the pot</param>
    /// <returns>
    /// Returns the perfect Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetPotPerfectReactionColor(Reagent reagent1, Reagent reagent2 = null)
    {
        XMLPotReaction reactionSO = Array.Find(utensilDBContainer.Pot.Reactions, x => ((x.FirstReagentName == reagent1.Name) && CheckNullName(reagent2, x.SecondReagentName)
                                    || (reagent2 != null) && (x.FirstReagentName == reagent1.Name) && (x.SecondReagentName == reagent2.Name)
                                    || (reagent2 != null) && (x.SecondReagentName == reagent1.Name) && (x.FirstReagentName == reagent2.Name)));

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetPerfectResultColour(reactionSO.PerfectResultName);
    }

    /// <summary>
    /// Obtains the color for the fatted mix
    /// </summary>
    /// <returns>
    /// Returns a fetted mix color for the player
    /// </returns>
    public Color GetFailedPotReactionColor()
    {
        return utensilDBContainer.Pot.FailedResult.Colour;
    }

    /// <summary>
    /// Given one reagent this function obtains the cooking result asociataed from the database
    /// </summary>
    /// <param name="perfectReaction">Gets the perfect reaction if the combination is perfect or the normal result otherwise</param>
    /// <param name="reagent1">is the reagent that we put in the inventory</param>
    /// <returns>
    /// Returns the Cooking Result that corresponds to that combination and null if there is no combination
    /// </returns>
    public CookingResult GetMysticCubeReaction(bool perfectReaction, Reagent reagent1)
    {
        // The mystic cube reports utensil index 3 for objectives.
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.MysticCube);

        foreach (XMLMysticCubeReaction reaction in utensilDBContainer.MysticCube.Reactions)
        {
            // Only the first reagent is compared; SecondReagentName on cube reactions is not
            // consulted.
            if (reaction.FirstReagentName == reagent1.Name)
            {
                if (perfectReaction)
                {
                    CookingResult cookingResult = CookingDBLoader.SINGLETON.GetPerfectCookingResult(reaction.PerfectResultName);
                    CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.PerfectResultCreation, cookingResult.ID);
                    CookingDBLoader.SINGLETON.UnlockCookingResult(reaction.ResultName);
                    CookingDBLoader.SINGLETON.UnlockPerfectCookingResult(reaction.PerfectResultName);
                    RecipeDBLoader.SINGLETON.UnlockMysticCubeRecipePart(reaction);
                    return cookingResult;
                }
                else
                {
                    CookingResult cookingResult = CookingDBLoader.SINGLETON.GetCookingResult(reaction.ResultName);
                    CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.IngredientCreation, cookingResult.ID);
                    CookingDBLoader.SINGLETON.UnlockCookingResult(reaction.ResultName);
                    RecipeDBLoader.SINGLETON.UnlockMysticCubeRecipePart(reaction, true, true, true, false);
                    return cookingResult;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Called when you try to do a combination that is not possible
    /// Gets the gemwaded fatted mix
    /// </summary>
    /// <returns>
    /// Return the gemwaded fatted mix asociated to the mystic cube
    /// </returns>
    public CookingResult GetFailedMysticCubeReaction()
    {
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.UstensilUse, (int)UtensilEnumElement.MysticCube);

        utensilDBContainer.MysticCube.FailedResult.IsUnlocked = true;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");

        return utensilDBContainer.MysticCube.FailedResult.Create();
    }

    /// <summary>
    /// Given a reagent it obtains the MysticCubeDifficulty element 
    /// </summary>
    /// <param name="reagent">is the reagent from the reaction</param>
    /// <returns>
    /// Returns the mystic cube difficulty element with that reagent and null if there is no combination possible
    /// </returns>
    public MysticCubeDifficulty GetMysticCubeReactionDifficulty(Reagent reagent)
    {
        XMLMysticCubeReaction reactionSO = Array.Find(utensilDBContainer.MysticCube.Reactions, x => x.FirstReagentName == reagent.Name);

        if (reactionSO == null)
            return null;

        // 1-based: Difficulty 1 reads CubeDifficulties[0].
        return CubeDifficulties[reactionSO.Difficulty - 1];
    }

    /// <summary>
    /// Given a Reagent it obtains the color of the result
    /// </summary>
    /// <param name="reagent">is the reagent from the reaction</param>
    /// <returns>
    /// Returns the Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetMysticCubeReactionColor(Reagent reagent)
    {
        XMLMysticCubeReaction reactionSO = Array.Find(utensilDBContainer.MysticCube.Reactions, x => x.FirstReagentName == reagent.Name);

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetResultColour(reactionSO.ResultName);
    }

    /// <summary>
    /// Given a Reagent it obtains the PERFECT color of the result
    /// </summary>
    /// <param name="reagent">is the reagent from the reaction</param>
    /// <returns>
    /// Returns the Perfect Cooking Result color of that reaction for hinting the player
    /// </returns>
    public Color GetMysticCubePerfectReactionColor(Reagent reagent)
    {
        XMLMysticCubeReaction reactionSO = Array.Find(utensilDBContainer.MysticCube.Reactions, x => x.FirstReagentName == reagent.Name);

        if (reactionSO == null)
            throw new Exception("This function should only be thrown when there are no possible errors");

        return CookingDBLoader.SINGLETON.GetPerfectResultColour(reactionSO.PerfectResultName);
    }

    /// <summary>
    /// Obtains the color for the fatted mix
    /// </summary>
    /// <returns>
    /// Returns the Gemwadded fatted mix mixture color for the mystic cube
    /// </returns>
    public Color GetFailedMysticCubeReactionColor()
    {
        return utensilDBContainer.MysticCube.FailedResult.Colour;
    }

    /// <summary>
    /// Given an utensil ID it unlocks the corresponding utensil in the database
    /// </summary>
    /// <param name="id">id of the utensil</param>
    public void UnlockUtensilFromID(int id)
    {
        // An id that matches none of the four cases unlocks nothing, but the file is still saved.
        switch (id)
        {
            case (int)UtensilEnumElement.Mortar:
                utensilDBContainer.Mortar.Unlocked = true;
                break;
            case (int)UtensilEnumElement.Tajine:
                utensilDBContainer.Tajine.Unlocked = true;
                break;
            case (int)UtensilEnumElement.Pot:
                utensilDBContainer.Pot.Unlocked = true;
                break;
            case (int)UtensilEnumElement.MysticCube:
                utensilDBContainer.MysticCube.Unlocked = true;
                break;
        }

        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");
    }

    /// <summary>
    /// Resets the tables of Utensils
    /// DANGEROUS, you locked every mortar, you can no longer get the recipes
    /// </summary>
    public void LockEveryUtensil()
    {
        // The mortar is not in this list, so it keeps its unlocked state.
        utensilDBContainer.Tajine.Unlocked = false;
        utensilDBContainer.Pot.Unlocked = false;
        utensilDBContainer.MysticCube.Unlocked = false;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");
    }

    /// <summary>
    /// Checks if two reagents are null comparing one to a reagent name
    /// </summary>
    /// <param name="r">one of the two elements that might be null</param>
    /// <param name="reagentToCheck">the name of the reagent</param>
    /// <returns>
    /// Returns true if one of the elements is null
    /// Return false if both elements need to be checked
    /// </returns>
    public bool CheckNullName(Reagent r, string reagentToCheck)
    {
        // A second reagent that is present never counts as an empty slot, so the caller must
        // compare it by name.
        if (r != null)
            return false;

        // null, "None" and the empty string all mean the reaction has no second reagent; "None" is
        // the default written for cube reactions.
        if (reagentToCheck == null || reagentToCheck == "None" || reagentToCheck == string.Empty)
            return true;

        return false;
    }

    /// <summary>
    /// Obtains a utensil reagent description from the name
    /// </summary>
    /// <param name="reagentName">is the name of the failed reagent</param>
    /// <returns>
    /// Returns the description of the failed reagent
    /// </returns>
    public string GetUtensilReagentDescription(string reagentName)
    {
        // Utensils are checked in a fixed order, so if two failed results share a name the earlier
        // utensil wins.
        if (utensilDBContainer.Mortar.FailedResult.Name == reagentName)
            return utensilDBContainer.Mortar.FailedResult.Description;

        if (utensilDBContainer.Tajine.FailedResult.Name == reagentName)
            return utensilDBContainer.Tajine.FailedResult.Description;

        if (utensilDBContainer.Pot.FailedResult.Name == reagentName)
            return utensilDBContainer.Pot.FailedResult.Description;

        if (utensilDBContainer.MysticCube.FailedResult.Name == reagentName)
            return utensilDBContainer.MysticCube.FailedResult.Description;

        // An empty string means the name is not a failed result of any utensil.
        return string.Empty;
    }

    /// <summary>
    /// Obtains a utensil reagent sprite name from its name
    /// </summary>
    /// <param name="reagentName">is the name of the reagent</param>
    /// <returns>
    /// Returns the sprite name of that reagent (not the path)
    /// </returns>
    public string GetUtensilReagentSpriteName(string reagentName)
    {
        if (utensilDBContainer.Mortar.FailedResult.Name == reagentName)
            return utensilDBContainer.Mortar.FailedResult.SpriteName;

        if (utensilDBContainer.Tajine.FailedResult.Name == reagentName)
            return utensilDBContainer.Tajine.FailedResult.SpriteName;

        if (utensilDBContainer.Pot.FailedResult.Name == reagentName)
            return utensilDBContainer.Pot.FailedResult.SpriteName;

        if (utensilDBContainer.MysticCube.FailedResult.Name == reagentName)
            return utensilDBContainer.MysticCube.FailedResult.SpriteName;

        return string.Empty;
    }

    /// <summary>
    /// Obtains a list of RecipeReagents that are the failed reactions in utensils
    /// </summary>
    /// <returns>
    /// Returns a list of recipe reagents that are the failed reactions
    /// </returns>
    public List<RecipeReagent> GetUtensilRecipeReagents()
    {
        List<RecipeReagent> retval = new List<RecipeReagent>();

        // All four are returned whether unlocked or not, in mortar, tajine, pot, cube order.
        retval.Add(utensilDBContainer.Mortar.FailedResult.ToRecipeReagent());
        retval.Add(utensilDBContainer.Tajine.FailedResult.ToRecipeReagent());
        retval.Add(utensilDBContainer.Pot.FailedResult.ToRecipeReagent());
        retval.Add(utensilDBContainer.MysticCube.FailedResult.ToRecipeReagent());

        return retval;
    }

    /// <summary>
    /// Obtains a list of reagents that are the failed reactions in utensils filtering the ones that are unlocked
    /// </summary>
    /// <returns>
    /// Returns a list of reagents that are the failed reactions and are unlocked
    /// </returns>
    public List<Reagent> GetUnlockedFailedReaction()
    {
        List<Reagent> retval = new List<Reagent>();

        if (utensilDBContainer.Mortar.FailedResult.IsUnlocked)
            retval.Add(utensilDBContainer.Mortar.FailedResult.Create());
        if (utensilDBContainer.Tajine.FailedResult.IsUnlocked)
            retval.Add(utensilDBContainer.Tajine.FailedResult.Create());
        if (utensilDBContainer.Pot.FailedResult.IsUnlocked)
            retval.Add(utensilDBContainer.Pot.FailedResult.Create());
        if (utensilDBContainer.MysticCube.FailedResult.IsUnlocked)
            retval.Add(utensilDBContainer.MysticCube.FailedResult.Create());

        return retval;
    }

    /// <summary>
    /// Unlocks the Failed utensil reactions
    /// </summary>
    public void UnlockAllUtensilReagents()
    {
        utensilDBContainer.Mortar.FailedResult.IsUnlocked = true;
        utensilDBContainer.Tajine.FailedResult.IsUnlocked = true;
        utensilDBContainer.Pot.FailedResult.IsUnlocked = true;
        utensilDBContainer.MysticCube.FailedResult.IsUnlocked = true;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");
    }

    /// <summary>
    /// Resets the failed mixes inside utensils
    /// DANGEROUS, you locked every ingredient, you can no longer get the recipes
    /// </summary>
    public void LockEveryUtensilReagent()
    {
        utensilDBContainer.Mortar.FailedResult.IsUnlocked = false;
        utensilDBContainer.Tajine.FailedResult.IsUnlocked = false;
        utensilDBContainer.Pot.FailedResult.IsUnlocked = false;
        utensilDBContainer.MysticCube.FailedResult.IsUnlocked = false;
        utensilDBContainer.Save(Application.dataPath + "//Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");
    }

    /// <summary>
    /// Obtains the tajine prefab
    /// </summary>
    /// <returns>
    /// Returns the tajine prefab
    /// </returns>
    public static GameObject TajinePrefab()
    {
        // Resources.Load returns null when no asset is at the path; the cast then yields null and
        // Instantiate fails in the caller.
        return (GameObject)Resources.Load("Prefabs/Utensils/TajinePrefab");
    }

    /// <summary>
    /// Obtains the pressure cooker prefab
    /// </summary>
    /// <returns>
    /// Returns the pressure cooker prefab
    /// </returns>
    public static GameObject PressureCookerPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/PressureCookerPrefab");
    }

    /// <summary>
    /// Obtains the mortar prefab
    /// </summary>
    /// <returns>
    /// Returns the mortar prefab
    /// </returns>
    public static GameObject MortarPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/MortarPrefab");
    }

    /// <summary>
    /// Obtains the pot prefab
    /// </summary>
    /// <returns>
    /// Returns the pot prefab
    /// </returns>
    public static GameObject PotPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/PotPrefab");
    }

    /// <summary>
    /// Obtains the mystic cube prefab
    /// </summary>
    /// <returns>
    /// Returns the mystic cube prefab
    /// </returns>
    public static GameObject MysticCubePrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/MysticCubePrefab");
    }

    /// <summary>
    /// Obtains the tajine visual prefab
    /// </summary>
    /// <returns>
    /// Returns the tajine visual prefab
    /// </returns>
    public static GameObject TajineVisualPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/VisualUtensils/Tajine");
    }

    /// <summary>
    /// Obtains the pressure cooker visual prefab
    /// </summary>
    /// <returns>
    /// Returns the pressure cooker visual prefab
    /// </returns>
    public static GameObject PressureCookerVisualPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/VisualUtensils/PressureCooker");
    }

    /// <summary>
    /// Obtains the Mortar visual prefab
    /// </summary>
    /// <returns>
    /// Returns the Mortar visual prefab
    /// </returns>
    public static GameObject MortarVisualPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/VisualUtensils/Mortar");
    }

    /// <summary>
    /// Obtains the Pot visual prefab
    /// </summary>
    /// <returns>
    /// Returns the Pot visual prefab
    /// </returns>
    public static GameObject PotVisualPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/VisualUtensils/Pot");
    }

    /// <summary>
    /// Obtains the mystic cube visual prefab
    /// </summary>
    /// <returns>
    /// Returns the mystic cube visual prefab
    /// </returns>
    public static GameObject MysticCubeVisualPrefab()
    {
        return (GameObject)Resources.Load("Prefabs/Utensils/VisualUtensils/MysticCube");
    }
}
