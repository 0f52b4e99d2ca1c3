using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Scene-wide loader for the recipe XML database: one recipe per utensil reaction, with the ID of
/// that reaction and which of its parts the player has seen. Every change is written back at once.
/// </summary>
public class RecipeDBLoader : MonoBehaviour
{
    public static RecipeDBLoader SINGLETON;
    const string path = "/Resources/XMLData/RecipeDatabase/RecipeDatabase.xml";

    RecipeDBContainer recipeDBContainer;

    void Awake()
    {
        recipeDBContainer = RecipeDBContainer.Load(Application.dataPath + path);

        if (recipeDBContainer == null)
        {
            print("Recipe Database Container failed loading");
        }

        SINGLETON = this;
    }

    public List<Recipe> GetAllRecipes()
    {
        return new List<Recipe>(recipeDBContainer.Recipes);
    }

    /// <summary>
    /// A recipe counts as unlocked as soon as one of its parts is visible.
    /// </summary>
    public List<Recipe> GetAllUnlockedRecipes()
    {
        return recipeDBContainer.Recipes.FindAll(r => r.UtensilVisible || r.FirstReagentVisible || r.SecondReagentVisible
                                                    || r.ResultVisible || r.PerfectResultVisible);
    }

    // Each flag reveals one part; false leaves that part as it was. The utensil is revealed with any
    // part, since the reaction was made with it.

    public void UnlockMortarRecipePart(XMLMortarReaction reaction, bool firstReagent = true, bool result = true, bool perfectResult = true)
    {
        unlockRecipePart(UtensilEnumElement.Mortar.ToString(), reaction.ID, true, firstReagent, false, result, perfectResult);
    }

    public void UnlockTajineRecipePart(XMLTajineReaction reaction, bool firstReagent = true, bool secondReagent = true, bool result = true, bool perfectResult = true)
    {
        unlockRecipePart(UtensilEnumElement.Tajine.ToString(), reaction.ID, true, firstReagent, secondReagent, result, perfectResult);
    }

    public void UnlockPotRecipePart(XMLPotReaction reaction, bool utensil = true, bool firstReagent = true, bool secondReagent = true, bool result = true, bool perfectResult = true)
    {
        unlockRecipePart(UtensilEnumElement.Pot.ToString(), reaction.ID, utensil, firstReagent, secondReagent, result, perfectResult);
    }

    public void UnlockMysticCubeRecipePart(XMLMysticCubeReaction reaction, bool firstReagent = true, bool secondReagent = true, bool result = true, bool perfectResult = true)
    {
        unlockRecipePart(UtensilEnumElement.MysticCube.ToString(), reaction.ID, true, firstReagent, secondReagent, result, perfectResult);
    }

    public void UnlockPressureCookerRecipePart(XMLPressureCookerReaction reaction)
    {
        unlockRecipePart(UtensilEnumElement.PressureCooker.ToString(), reaction.ID, true, true, true, true, true);
    }

    /// <summary>
    /// Reveals every part of the recipe with that ID (objective reward).
    /// </summary>
    public void UnlockRecipe(int id)
    {
        Recipe recipe = recipeDBContainer.Recipes.Find(r => r.ID == id);
        if (recipe == null)
            return;

        setVisible(recipe, true);
        recipeDBContainer.Save(Application.dataPath + path);
    }

    public void UnlockAllRecipes()
    {
        foreach (Recipe recipe in recipeDBContainer.Recipes)
            setVisible(recipe, true);
        recipeDBContainer.Save(Application.dataPath + path);
    }

    public void LockAllRecipes()
    {
        foreach (Recipe recipe in recipeDBContainer.Recipes)
            setVisible(recipe, false);
        recipeDBContainer.Save(Application.dataPath + path);
    }

    void unlockRecipePart(string utensilName, int reactionID, bool utensil, bool firstReagent, bool secondReagent, bool result, bool perfectResult)
    {
        Recipe recipe = recipeDBContainer.Recipes.Find(r => r.UtensilName == utensilName && r.ID == reactionID);
        if (recipe == null)
            return;

        recipe.UtensilVisible |= utensil;
        recipe.FirstReagentVisible |= firstReagent;
        recipe.SecondReagentVisible |= secondReagent;
        recipe.ResultVisible |= result;
        recipe.PerfectResultVisible |= perfectResult;
        recipeDBContainer.Save(Application.dataPath + path);
    }

    static void setVisible(Recipe recipe, bool visible)
    {
        recipe.UtensilVisible = visible;
        recipe.FirstReagentVisible = visible;
        recipe.SecondReagentVisible = visible;
        recipe.ResultVisible = visible;
        recipe.PerfectResultVisible = visible;
    }
}

/// <summary>
/// Root of RecipeDatabase.xml; the recipes are written with Recipe's own public fields.
/// </summary>
[XmlRoot("RecipeDatabase")]
public class RecipeDBContainer
{
    [XmlArray("Recipes"), XmlArrayItem("Recipe")]
    public List<Recipe> Recipes = new List<Recipe>();

    public static RecipeDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<RecipeDBContainer>(path);
    }

    public void Save(string path)
    {
        XMLDatabaseFile.Save(this, path);
    }
}
