/*
 * Builds the recipe board. On Start it takes the recipe list from RecipeDBLoader, creates one
 * RecipeGO row per recipe and fills each slot with a sprite, a name or "?" according to the
 * recipe's visibility flags. It also moves every reagent object from CookingDBLoader under the
 * ingredient panel, in name order. Rows start inactive. ShowRecipes later turns on only the rows
 * whose reagents or results name a given ingredient; Start calls it once for "Air", and
 * RecipeReagent's hover and click handlers call it afterwards. Unlocked counts go to the count
 * texts and to CheckListDBLoader objectives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class RecipeBoardHandler : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to Awake; RecipeReagent reaches the board through this field.
    /// </summary>
    public static RecipeBoardHandler SINGLETON = null;

    public Transform RecipesParent;
    public Transform IngredientParent;
    public Sprite BlankSprite;
    public GameObject RecipePrefab;

    public Text IngredientCountText;
    public Text IngredientRecipeCountText;
    public Text RecipeCountText;
    public Text DescriptionText;

    /// <summary>
    /// Filled in Start from RecipeDBLoader; its index order is shared with AllRecipeGOs.
    /// </summary>
    public List<Recipe> AllRecipes = null;
    /// <summary>
    /// Holds one row per recipe, added in AllRecipes order by placeRecipes. ShowRecipes looks rows
    /// up by the same index, so row i must stand for recipe i.
    /// </summary>
    public List<RecipeGO> AllRecipeGOs = null;

    public List<RecipeReagent> AllReagents = null;
    /// <summary>
    /// Static: the reagent the player clicked to pin its recipes. While it is set, hovering over
    /// other reagents leaves the shown recipes unchanged; RecipeReagent.OnClick sets and clears it.
    /// </summary>
    public static RecipeReagent ReagentLockedOn = null;

    private void Awake()
    {
        // A second instance leaves the existing SINGLETON in place instead of replacing it.
        if (SINGLETON == null)
            SINGLETON = this;
    }

    private void Start()
    {
        // Depends on RecipeDBLoader.SINGLETON and CookingDBLoader.SINGLETON already being
        // assigned.
        AllRecipes = RecipeDBLoader.SINGLETON.GetAllRecipes();
        placeRecipes();
        placeIngredients();
        // Runs after placeRecipes, so every row already exists when ShowRecipes indexes
        // AllRecipeGOs; the board starts filtered to "Air".
        ShowRecipes("Air");
    }

    /// <summary>
    /// Creates a row for every recipe and fills its slots. A recipe counts as totally unlocked only
    /// when its utensil, first reagent, result and perfect result are all visible, plus its second
    /// reagent when it has one. That tally feeds RecipeCountText and the NumberOfRecipesFound
    /// objective.
    /// </summary>
    private void placeRecipes()
    {
        int totallyUnlockedCounter = 0;
        int allCounter = 0;

        for (int i = 0; i < AllRecipes.Count; i++)
        {
            
            RecipeGO newRecipe = Instantiate(RecipePrefab, RecipesParent).GetComponent<RecipeGO>();
            bool totallyUnlcoked = true;

            // A hidden utensil shows "?" and no button, but Plus2Button stays active in both
            // branches, so only the slot itself is masked.
            if (AllRecipes[i].UtensilVisible)
            {
                // getUtensilSprite parses the name as a UtensilEnumElement, so a UtensilName that
                // is not in that enum throws here.
                Sprite utensilSprite = getUtensilSprite(AllRecipes[i].UtensilName);
                newRecipe.UtensilImage.sprite = utensilSprite;
                newRecipe.UtensilImage.color = Color.white;
                newRecipe.UtensilImage.enabled = true;
                newRecipe.UtensilButton.gameObject.SetActive(true);
                newRecipe.Plus2Button.gameObject.SetActive(true);
                newRecipe.UtensilText.text = AllRecipes[i].UtensilName.ToUpper();
            }
            else
            {
                newRecipe.UtensilImage.sprite = BlankSprite;
                newRecipe.UtensilImage.enabled = false;
                newRecipe.UtensilText.text = "?";
                newRecipe.UtensilButton.gameObject.SetActive(false);
                newRecipe.Plus2Button.gameObject.SetActive(true);
                totallyUnlcoked = false;
            }

            // The row's object name is built as UTENSIL+First+Second=Result, with the second part
            // only when a second reagent exists, and real names are used even for hidden slots.
            // For example, a Pot recipe with first reagent Air, no second reagent and result R is
            // named "POT+Air=R".
            newRecipe.name = AllRecipes[i].UtensilName.ToUpper();

            if (AllRecipes[i].FirstReagentVisible)
            {
                // The sprite lookup falls back twice: first the database sprite, then the shared
                // UI_ING_Unbound sprite. If neither loads, the image is hidden but the name is
                // still shown instead of "?".
                Sprite ingredientSprite = getIngredientSprite(AllRecipes[i].FirstReagentName);

                if (ingredientSprite == null)
                {
                    ingredientSprite = getIngredientNotFoundSprite();
                }

                if (ingredientSprite == null)
                {
                    newRecipe.Reagent1Image.sprite = BlankSprite;
                    newRecipe.Reagent1Image.enabled = false;
                    newRecipe.Reagent1Text.text = AllRecipes[i].FirstReagentName.ToUpper();
                }
                else
                {
                    newRecipe.Reagent1Image.sprite = ingredientSprite;
                    newRecipe.Reagent1Image.color = getIngredientColour(AllRecipes[i].FirstReagentName);
                    newRecipe.Reagent1Image.enabled = true;
                    newRecipe.Reagent1Text.text = AllRecipes[i].FirstReagentName.ToUpper();
                }                

                newRecipe.Reagent1Button.gameObject.SetActive(true);
            }
            else
            {
                newRecipe.Reagent1Image.sprite = BlankSprite;
                newRecipe.Reagent1Image.enabled = false;
                newRecipe.Reagent1Text.text = "?";
                newRecipe.Reagent1Button.gameObject.SetActive(false);
                totallyUnlcoked = false;
            }
            newRecipe.name = newRecipe.name + "+" + AllRecipes[i].FirstReagentName;

            // A second reagent that is null, empty or the literal "None" marks a one-ingredient
            // recipe. Its slot and plus button are hidden, and it does not block totally-unlocked
            // status.
            if (AllRecipes[i].SecondReagentName == null || AllRecipes[i].SecondReagentName == string.Empty || AllRecipes[i].SecondReagentName == "None")
            {
                newRecipe.Reagent2.SetActive(false);
                newRecipe.PlusButton.gameObject.SetActive(false);
            }
            else
            {
                if (AllRecipes[i].SecondReagentVisible)
                {
                    Sprite ingredientSprite = getIngredientSprite(AllRecipes[i].SecondReagentName);

                    if (ingredientSprite == null)
                    {
                        ingredientSprite = getIngredientNotFoundSprite();
                    }

                    if (ingredientSprite == null)
                    {
                        newRecipe.Reagent2Image.sprite = BlankSprite;
                        newRecipe.Reagent2Image.enabled = false;
                        newRecipe.Reagent2Text.text = AllRecipes[i].SecondReagentName.ToUpper();
                    }
                    else
                    {
                        newRecipe.Reagent2Image.sprite = ingredientSprite;
                        newRecipe.Reagent2Image.color = getIngredientColour(AllRecipes[i].SecondReagentName);
                        newRecipe.Reagent2Image.enabled = true;                        
                        newRecipe.Reagent2Text.text = AllRecipes[i].SecondReagentName.ToUpper();
                    }
                    
                    newRecipe.Reagent2Button.gameObject.SetActive(true);
                    newRecipe.PlusButton.gameObject.SetActive(true);
                    newRecipe.name = newRecipe.name + "+" + AllRecipes[i].SecondReagentName;
                }
                else
                {
                    newRecipe.Reagent2Image.sprite = BlankSprite;
                    newRecipe.Reagent2Image.enabled = false;
                    newRecipe.Reagent2Text.text = "?";
                    newRecipe.Reagent2Button.gameObject.SetActive(false);
                    // As with the other slots, a hidden second reagent keeps its PlusButton active
                    // and shows only "?".
                    newRecipe.PlusButton.gameObject.SetActive(true);
                    totallyUnlcoked = false;
                    newRecipe.name = newRecipe.name + "+" + AllRecipes[i].SecondReagentName;
                }
            }

            if (AllRecipes[i].ResultVisible)
            {
                Sprite ingredientSprite = getIngredientSprite(AllRecipes[i].ResultName);

                if (ingredientSprite == null)
                {
                    ingredientSprite = getIngredientNotFoundSprite();
                }

                if (ingredientSprite == null)
                {
                    newRecipe.ResultImage.sprite = BlankSprite;
                    newRecipe.ResultImage.enabled = false;
                    newRecipe.ResultText.text = AllRecipes[i].ResultName.ToUpper();
                }
                else
                {
                    newRecipe.ResultImage.sprite = ingredientSprite;
                    newRecipe.ResultImage.color = getIngredientColour(AllRecipes[i].ResultName);
                    newRecipe.ResultImage.enabled = true;                    
                    newRecipe.ResultText.text = AllRecipes[i].ResultName.ToUpper();
                }

                newRecipe.ResultButton.gameObject.SetActive(true);
                newRecipe.EqualsButton.gameObject.SetActive(true);
            }
            else
            {
                newRecipe.ResultImage.sprite = BlankSprite;
                newRecipe.ResultImage.enabled = false;
                newRecipe.ResultText.text = "?";
                newRecipe.ResultButton.gameObject.SetActive(false);
                // EqualsButton stays active whether or not the result is visible.
                newRecipe.EqualsButton.gameObject.SetActive(true);
                totallyUnlcoked = false;
            }

            newRecipe.name = newRecipe.name + "=" + AllRecipes[i].ResultName;


            // The perfect result is not part of the row name, but its visibility still counts
            // toward totally unlocked.
            if (AllRecipes[i].PerfectResultVisible)
            {
                Sprite ingredientSprite = getIngredientSprite(AllRecipes[i].PerfectResultName);

                if (ingredientSprite == null)
                {
                    ingredientSprite = getIngredientNotFoundSprite();
                }

                if (ingredientSprite == null)
                {
                    newRecipe.PerfectResultImage.sprite = BlankSprite;
                    newRecipe.PerfectResultImage.enabled = false;
                    newRecipe.PerfectResultText.text = AllRecipes[i].PerfectResultName.ToUpper();
                }
                else
                {
                    newRecipe.PerfectResultImage.sprite = ingredientSprite;
                    newRecipe.PerfectResultImage.color = getIngredientColour(AllRecipes[i].PerfectResultName);
                    newRecipe.PerfectResultImage.enabled = true;
                    newRecipe.PerfectResultText.text = AllRecipes[i].PerfectResultName.ToUpper();
                }                

                newRecipe.PerfectResultButton.gameObject.SetActive(true);
                newRecipe.OrButton.gameObject.SetActive(true);
            }
            else
            {
                newRecipe.PerfectResultImage.sprite = BlankSprite;
                newRecipe.PerfectResultImage.enabled = false;
                newRecipe.PerfectResultText.text = "?";
                newRecipe.PerfectResultButton.gameObject.SetActive(false);
                newRecipe.OrButton.gameObject.SetActive(true);
                totallyUnlcoked = false;
            }

            // Reading back at index i gives this same row only while AllRecipeGOs started empty.
            // Rows stay hidden until ShowRecipes selects them.
            AllRecipeGOs.Add(newRecipe);
            AllRecipeGOs[i].gameObject.SetActive(false);
            if (totallyUnlcoked)
            {
                totallyUnlockedCounter++;
                // Cached on the row so that ShowRecipes can count without checking the visibility
                // flags again.
                newRecipe.TotallyUnlocked = true;
            }
            allCounter++;
        }

        RecipeCountText.text = "TOTAL RECIPES" + "\n" + totallyUnlockedCounter + " / " + allCounter;

        // The objective is given the totally unlocked count, not allCounter.
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfRecipesFound, totallyUnlockedCounter);
    }

    /// <summary>
    /// Moves every reagent object under IngredientParent. Locked ones are deactivated but still
    /// counted in the total, so 12 unlocked out of 40 reads "12 / 40".
    /// </summary>
    private void placeIngredients()
    {
        AllReagents = CookingDBLoader.SINGLETON.GetRecipeReagents();
        int unlockedCounter = 0;
        int allCounter = 0;

        foreach(var ingredient in AllReagents)
        {
            GameObject go = ingredient.gameObject;

            go.transform.SetParent(IngredientParent);
            if (ingredient.Unlocked)
            {
                unlockedCounter++;
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }

            allCounter++;
        }

        IngredientCountText.text = "INGREDIENTS" +"\n"+ unlockedCounter + " / " + allCounter;
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfIngredients, unlockedCounter);
        // Must run after the reparenting, since sibling indices only order the children of
        // IngredientParent.
        orderIngredients();
    }

    /// <summary>
    /// Sorts AllReagents by GetOfficialName and sets each object's sibling index to its list
    /// position, so the panel lists the ingredients in that order. GetOfficialName turns "Godly X"
    /// into "X2", which sorts after "X".
    /// </summary>
    private void orderIngredients()
    {
        AllReagents.Sort((RecipeReagent x, RecipeReagent y) => { return string.Compare(x.GetOfficialName, y.GetOfficialName); });
        for (int i = 0; i < AllReagents.Count; i++)
        {
            AllReagents[i].transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Turns on only the rows whose first or second reagent, result or perfect result equals
    /// reagentName exactly (case-sensitive) and turns off the rest; the utensil is never matched.
    /// It then shows the totally-unlocked and matched counts for that ingredient, and its
    /// description in upper case.
    /// </summary>
    public void ShowRecipes(string reagentName)
    {
        
        int totallyUnlockedCounter = 0;
        int allCounter = 0;
        for (int i = 0; i < AllRecipes.Count; i++)
        {
            if (AllRecipes[i].FirstReagentName == reagentName || AllRecipes[i].SecondReagentName == reagentName || AllRecipes[i].ResultName == reagentName || AllRecipes[i].PerfectResultName == reagentName)
            {
                AllRecipeGOs[i].gameObject.SetActive(true);
                if(AllRecipeGOs[i].TotallyUnlocked)
                    totallyUnlockedCounter++;

                allCounter++;
            }            
            else
                AllRecipeGOs[i].gameObject.SetActive(false);
        }
        // For example, 5 matching rows of which 3 are totally unlocked read "3 / 5".
        IngredientRecipeCountText.text = "INGREDIENT RECIPES" + "\n" + totallyUnlockedCounter + " / " + allCounter;

        DescriptionText.text = CookingDBLoader.SINGLETON.GetDescription(reagentName).ToUpper();
    }

    /// <summary>
    /// The file name comes from CookingDBLoader. Resources.Load returns null when nothing is at
    /// that path, and placeRecipes handles that with the fallback sprite.
    /// </summary>
    private Sprite getIngredientSprite(string ingredientName)
    {
        string spriteName = CookingDBLoader.SINGLETON.GetSpriteName(ingredientName);
        return Resources.Load<Sprite>("Sprites/Ingredients/" + spriteName);      
    }

    private Sprite getIngredientNotFoundSprite()
    {
        return Resources.Load<Sprite>("Sprites/Ingredients/UI_ING_Unbound");
    }

    /// <summary>
    /// Keeps the stored RGB but forces alpha to 1, so the slot image is opaque whatever alpha the
    /// reagent colour holds.
    /// </summary>
    private Color getIngredientColour(string ingredientName)
    {
        Color originalColor = CookingDBLoader.SINGLETON.GetReagentColour(ingredientName);

        return new Color(originalColor.r, originalColor.g, originalColor.b, 1);
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and throws on a name that is not in UtensilEnumElement. A
    /// defined value with no case of its own falls back to the mortar sprite.
    /// </summary>
    private Sprite getUtensilSprite(string utensilName)
    {
        UtensilEnumElement utensil = (UtensilEnumElement)Enum.Parse(typeof(UtensilEnumElement), utensilName);        

        switch (utensil)
        {
            case UtensilEnumElement.Mortar:
                {
                    return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Mortar");
                }
            case UtensilEnumElement.Tajine:
                {
                    return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Tajine");
                }
            case UtensilEnumElement.Pot:
                {
                    return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Pot");
                }
            case UtensilEnumElement.MysticCube:
                {
                    return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_MysticCube");
                }
            default:
                return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Mortar");
        }
    }
}
