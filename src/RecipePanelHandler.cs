/*
 * Builds one hidden recipe tile for each unlocked recipe, then reveals up to two tiles that
 * mention the reagent in CurrentReagentName. When further matches exist, it shows an AndMore
 * marker instead of more tiles. Recipes and RecipeGOs are parallel lists: index i of one pairs
 * with index i of the other, and the shuffle moves both together. Start creates fresh lists, loads
 * the tiles and hides the panel until a reagent shows it. Clicking the panel toggles the recipe
 * book.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RecipePanelHandler : MonoBehaviour, IPointerClickHandler {

	public static RecipePanelHandler SINGLETON;
	public Transform Self;
	public GameObject RecipePrefab;

	[HideInInspector]
	public string CurrentReagentName = string.Empty;
	[HideInInspector]
	public string CurrentUtensilName = string.Empty;
	public List<Recipe> Recipes;
	public List<RecipeGO> RecipeGOs;
	public List<RecipeGO> RecipeGOsShown;
	public Transform RecipeParent;
	public Text RecipeName;
	public Text RecipeDescription;
	public GameObject AndMore;
    public Sprite BlankSprite;
	public GameObject RecipeBook;
    public GameObject PauseMenu;
	private System.Random random;

	private void Awake() {
		// Each new instance takes over the singleton, unlike the classes that keep the first
		// instance.
		SINGLETON = this;
		if (Self == null) {
			Self = transform;
		}
		random = new System.Random();
	}

	private void Start() {
        Recipes = new List<Recipe>();
        RecipeGOs = new List<RecipeGO>();
        RecipeGOsShown = new List<RecipeGO>();
		LoadRecipes();
		gameObject.SetActive(false);
	}

	public void LoadRecipes() {
		Recipes = RecipeDBLoader.SINGLETON.GetAllUnlockedRecipes();
		foreach (Recipe r in Recipes) {
			// Tiles are added to RecipeGOs in the same order as Recipes, which keeps the two lists
			// index-aligned.
			RecipeGO recipe = Instantiate(RecipePrefab, RecipeParent).GetComponent<RecipeGO>();
			// Utensil
			if (r.UtensilVisible) {
				Sprite s = getUtensilSprite(r.UtensilName);
				recipe.UtensilImage.sprite = s;
				recipe.UtensilImage.color = Color.white;
				recipe.UtensilImage.enabled = true;
				recipe.UtensilButton.gameObject.SetActive(true);
				recipe.Plus2Button.gameObject.SetActive(true);
				recipe.UtensilText.gameObject.SetActive(false);
			} else {
				recipe.UtensilImage.sprite = BlankSprite;
				recipe.UtensilImage.enabled = false;
				recipe.UtensilButton.gameObject.SetActive(false);
				recipe.Plus2Button.gameObject.SetActive(true);
			}
			// First Reagent
			if (r.FirstReagentVisible) {
				Sprite s = getIngredientSprite(r.FirstReagentName);
				if (s == null) s = getIngredientNotFoundSprite();
				if (s != null) {
					recipe.Reagent1Image.sprite = s;
					recipe.Reagent1Image.color = getIngredientColour(r.FirstReagentName);
					recipe.Reagent1Image.enabled = true;
					recipe.Reagent1Text.gameObject.SetActive(false);
				} else {
					recipe.Reagent1Image.sprite = BlankSprite;
					recipe.Reagent1Image.enabled = false;
					recipe.Reagent1Text.text = r.FirstReagentName;
                }
				recipe.Reagent1Button.gameObject.SetActive(true);
			} else {
				recipe.Reagent1Image.sprite = BlankSprite;
				recipe.Reagent1Image.enabled = false;
				recipe.Reagent1Text.text = "?";
                recipe.Reagent1Button.gameObject.SetActive(false);
            }
			// Second Reagent
			if (r.SecondReagentName == null || r.SecondReagentName == string.Empty || r.SecondReagentName == "None") {
				recipe.Reagent2.SetActive(false);
				recipe.PlusButton.gameObject.SetActive(false);
			} else if (r.SecondReagentVisible) {
				Sprite s = getIngredientSprite(r.SecondReagentName);
				if (s == null) s = getIngredientNotFoundSprite();
				if (s != null) {
					recipe.Reagent2Image.sprite = s;
					recipe.Reagent2Image.color = getIngredientColour(r.SecondReagentName);
					recipe.Reagent2Image.enabled = true;
					recipe.Reagent2Text.gameObject.SetActive(false);
				} else {
					recipe.Reagent2Image.sprite = BlankSprite;
					recipe.Reagent2Image.enabled = false;
					recipe.Reagent2Text.text = r.SecondReagentName;
				}
				recipe.Reagent2Button.gameObject.SetActive(true);
				recipe.PlusButton.gameObject.SetActive(true);
			} else {
				recipe.Reagent2Image.sprite = BlankSprite;
				recipe.Reagent2Image.enabled = false;
				recipe.Reagent2Text.text = "?";
				recipe.Reagent2Button.gameObject.SetActive(false);
				recipe.PlusButton.gameObject.SetActive(true);
			}
			// Result
			if (r.ResultVisible) {
				Sprite s = getIngredientSprite(r.ResultName);
				if (s == null) s = getIngredientNotFoundSprite();
				if (s != null) {
					recipe.ResultImage.sprite = s;
					recipe.ResultImage.color = getIngredientColour(r.ResultName);
					recipe.ResultImage.enabled = true;
					recipe.ResultText.gameObject.SetActive(false);
				} else {
					recipe.ResultImage.sprite = BlankSprite;
					recipe.ResultImage.enabled = false;
					recipe.ResultText.text = r.ResultName;
				}
				recipe.ResultButton.gameObject.SetActive(true);
				recipe.EqualsButton.gameObject.SetActive(true);
			} else {
				recipe.ResultImage.sprite = BlankSprite;
				recipe.ResultImage.enabled = false;
				recipe.ResultText.text = "?";
				recipe.ResultButton.gameObject.SetActive(false);
				recipe.EqualsButton.gameObject.SetActive(true);
			}
			// Perfect Result
			if (r.PerfectResultVisible) {
				Sprite s = getIngredientSprite(r.PerfectResultName);
				if (s == null) s = getIngredientNotFoundSprite();
				if (s != null) {
					recipe.PerfectResultImage.sprite = s;
					recipe.PerfectResultImage.color = getIngredientColour(r.PerfectResultName);
					recipe.PerfectResultImage.enabled = true;
					recipe.PerfectResultText.gameObject.SetActive(false);
				} else {
					recipe.PerfectResultImage.sprite = BlankSprite;
					recipe.PerfectResultImage.enabled = false;
					recipe.PerfectResultText.text = r.PerfectResultName;
				}
				recipe.PerfectResultButton.gameObject.SetActive(true);
				recipe.OrButton.gameObject.SetActive(true);
			} else {
				recipe.PerfectResultImage.sprite = BlankSprite;
				recipe.PerfectResultImage.enabled = false;
				recipe.PerfectResultText.text = "?";
				recipe.PerfectResultButton.gameObject.SetActive(false);
                recipe.OrButton.gameObject.SetActive(true);
            }
			// Every tile starts hidden, and UpdateRecipes reveals the ones that match.
			recipe.SelfGO.SetActive(false);
			RecipeGOs.Add(recipe);
			recipe.name = r.Name;
		}
		// Shuffle the recipe list!
		RandomizeRecipeOrder();
	}

	public void UpdateRecipes() {
		// With neither name set there is nothing to filter on, so the current tiles stay as they
		// are.
		if (CurrentReagentName == string.Empty && CurrentUtensilName == string.Empty) return;
		// Remove existing recipes
		foreach (RecipeGO r in RecipeGOsShown) {
			r.SelfGO.SetActive(false);
		}
		RecipeGOsShown = new List<RecipeGO>();

		RecipeName.text = CurrentReagentName.ToUpper();
		RecipeDescription.text = FindDescription(CurrentReagentName).ToUpper();
		// At most two tiles are shown. With matches at indices 1, 4 and 7, tiles 1 and 4 are
		// shown; at index 7 the counter is already 2, so only the last branch fires, AndMore is
		// shown and the loop stops.
		int showCounter = 0;
		for (int i = 0; i < Recipes.Count; i++) {
			// A name match counts only when that slot is visible, so hidden parts of a recipe
			// never reveal it. Both branches reveal a tile the same way, and tiles come in list
			// order, which the shuffle sets.
			if (showCounter < 2 && ((Recipes[i].ResultName == CurrentReagentName && Recipes[i].ResultVisible)
				|| (Recipes[i].PerfectResultName == CurrentReagentName && Recipes[i].PerfectResultVisible))) {
				// Display First
				if (!RecipeGOs[i].SelfGO.activeSelf) {
					RecipeGOs[i].SelfGO.SetActive(true);
					RecipeGOsShown.Add(RecipeGOs[i]);
				}
				showCounter++;
				continue;
			}
			if (showCounter < 2 && ((Recipes[i].FirstReagentName == CurrentReagentName && Recipes[i].FirstReagentVisible)
				|| (Recipes[i].SecondReagentName == CurrentReagentName && Recipes[i].SecondReagentVisible))) {
				// Display Second
				if (!RecipeGOs[i].SelfGO.activeSelf) {
					RecipeGOs[i].SelfGO.SetActive(true);
					RecipeGOsShown.Add(RecipeGOs[i]);
				}	
				showCounter++;
				continue;
			} else if ((Recipes[i].ResultName == CurrentReagentName && Recipes[i].ResultVisible)
				|| (Recipes[i].PerfectResultName == CurrentReagentName && Recipes[i].PerfectResultVisible)
				|| (Recipes[i].FirstReagentName == CurrentReagentName && Recipes[i].FirstReagentVisible)
				|| (Recipes[i].SecondReagentName == CurrentReagentName && Recipes[i].SecondReagentVisible)) {
					// There are more recipes that are not shown
					AndMore.SetActive(true);
					return;
				
			}
		}
		// This is reached only when no match went past the two that are shown.
		AndMore.SetActive(false);
	}

	public void UpdateRecipeNames() {
		if (CurrentReagentName == string.Empty && CurrentUtensilName == string.Empty) return;
		// Don't show recipe tiles when using tool 2
		RecipeName.text = CurrentReagentName.ToUpper();
		RecipeDescription.text = FindDescription(CurrentReagentName).ToUpper();
		// Hides the tiles from the last UpdateRecipes while keeping the RecipeGOsShown list
		// itself.
		for (int i = 0; i < RecipeGOsShown.Count; i++) {
			RecipeGOsShown[i].gameObject.SetActive(false);
		}
		AndMore.SetActive(false);
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Left) {
			OnClick();
		}
	}

	public void OnClick() {
		if (RecipeBook != null) {
			// Toggles the recipe book, and closes the pause menu whenever one is assigned.
			RecipeBook.SetActive(!RecipeBook.activeSelf);
		}
        if (PauseMenu != null) {
            PauseMenu.SetActive(false);
		}
    }

	public string FindDescription(string reagentName) {
		// Descriptions come from the cooking database, keyed by reagent name.
		return CookingDBLoader.SINGLETON.GetDescription(reagentName);
	}

	public void RandomizeRecipeOrder() {
		// This order is not saved outside of the scene
		List<Recipe> newList = new List<Recipe>();
		List<RecipeGO> newListGO = new List<RecipeGO>();
		// Each pass draws a random remaining index and moves that entry out of both lists at once,
		// so pairs stay together. For example, with [A, B, C] and a roll of 1, B comes first and
		// [A, C] remain for the next roll. An empty list gives empty lists.
		while (Recipes.Count > 0) {
			int roll = random.Next(0, Recipes.Count);
			newList.Add(Recipes[roll]);
			newListGO.Add(RecipeGOs[roll]);
			Recipes.RemoveAt(roll);
			RecipeGOs.RemoveAt(roll);
		}
		Recipes = newList;
		RecipeGOs = newListGO;
		// Transform sibling order is set to match the new list order.
		for (int i = 0; i < Recipes.Count; i++) {
			RecipeGOs[i].Self.SetSiblingIndex(i);
		}
	}

	private Sprite getIngredientSprite(string ingredientName) {
		// The sprite file name comes from the cooking database rather than the ingredient name.
		// Resources.Load returns null when no sprite exists at that path, and LoadRecipes falls
		// back in that case.
		string name = CookingDBLoader.SINGLETON.GetSpriteName(ingredientName);
		return Resources.Load<Sprite>("Sprites/Ingredients/" + name);
	}

	private Sprite getIngredientNotFoundSprite() {
		return Resources.Load<Sprite>("Sprites/Ingredients/UI_ING_Unbound");
	}

	private Sprite getUtensilSprite(string utensilName) {
		// Enum.Parse throws if the name is not a UtensilEnumElement member, and members without a
		// case get the mortar sprite.
		UtensilEnumElement toolEnum = (UtensilEnumElement) System.Enum.Parse(typeof(UtensilEnumElement), utensilName);
		switch (toolEnum) {
			case UtensilEnumElement.Mortar:
				return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Mortar");
			case UtensilEnumElement.Tajine:
				return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Tajine");
			case UtensilEnumElement.Pot:
				return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Pot");
			case UtensilEnumElement.MysticCube:
				return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_MysticCube");
		}
		return Resources.Load<Sprite>("Sprites/Utensils/UI_UST_Mortar");
	}

	private Color getIngredientColour(string ingredientName) {
		Color ingredientColour = CookingDBLoader.SINGLETON.GetReagentColour(ingredientName);
		// Alpha is forced to 1 so tile images are opaque whatever alpha the database stores.
		return new Color(ingredientColour.r,
			ingredientColour.g,
			ingredientColour.b, 1f);
	}
}
