using UnityEngine;
using UnityEngine.UI;
using HexasphereGrid;

/// <summary>
/// The prefab templates the scripts load or instantiate, registered by path: built in code,
/// outside every scene, never awake. Art is a blank placeholder.
/// </summary>
public static partial class Prefabs
{
    public static void Register()
    {
        Resources.Register("Fonts/NormalFont", new Font { name = "NormalFont" });
        Resources.Register("Fonts/AlternativeFont", new Font { name = "AlternativeFont" });
        Ingredients();
        Menu();
        Planet();
        Game();
        Baking();
    }

    public static GameObject Load(string path) { return (GameObject)Resources.Load(path); }

    /// <summary>An ingredient button: the reagent script, Image, Button, CanvasGroup and a Text child.</summary>
    static GameObject Reagent<T>(string path) where T : Component
    {
        var go = Make.UI(path.Substring(path.LastIndexOf('/') + 1));
        go.Add<Image>();
        go.Add<Button>();
        go.Add<CanvasGroup>();
        go.tag = "CursorFinger";
        Make.Text("Text", go.transform);
        go.Add<T>();
        Resources.Register(path, go);
        return go;
    }

    static void Ingredients()
    {
        Reagent<CookingIngredient>("Prefabs/Ingredients/CookingIngredientPrefab");
        Reagent<CookingResult>("Prefabs/Ingredients/CookingResultPrefab");
        Reagent<PerfectCookingResult>("Prefabs/Ingredients/PerfectCookingResultPrefab");
        Reagent<BadReaction>("Prefabs/Ingredients/BadReactionPrefab");
        var baking = Reagent<BakingReagent>("Prefabs/Ingredients/BakingImageReagentPrefab").GetComponent<BakingReagent>();
        baking.NumberOfItemsText = Make.Text("NumberOfItemsText", baking.transform);
        Make.Button("PlusButton", baking.transform, baking, "OnPlusButtonClick");
        Make.Button("MinusButton", baking.transform, baking, "OnMinusButtonClick");

        var recipe = Make.UI("RecipeReagentPrefab").Add<RecipeReagent>();
        recipe.gameObject.Add<Image>();
        recipe.NameText = Make.Text("NameText", recipe.transform);
        recipe.ChildImage = Make.Image("ChildImage", recipe.transform);
        Resources.Register("Prefabs/Ingredients/RecipeReagentPrefab", recipe.gameObject);
    }

    static void Menu()
    {
        // A recipe line of the recipe book: each part a holder with its button, text and image.
        var recipe = Make.UI("RecipeGO").Add<RecipeGO>();
        foreach (var part in new[] { "Reagent1", "Reagent2", "Result", "Utensil", "PerfectResult" })
        {
            var holder = Make.UI(part, recipe.transform);
            var button = Make.Button(part + "Button", holder.transform);
            typeof(RecipeGO).GetField(part).SetValue(recipe, holder);
            typeof(RecipeGO).GetField(part + "Button").SetValue(recipe, button);
            typeof(RecipeGO).GetField(part + "Text").SetValue(recipe, button.GetComponentInChildren<Text>());
            typeof(RecipeGO).GetField(part + "Image").SetValue(recipe, button.GetComponent<Image>());
        }
        recipe.SelfGO = recipe.gameObject;
        recipe.Self = recipe.transform;
        Make.Wire(recipe);
        recipe.PlusButton.GetComponentInChildren<Text>().text = "+";
        recipe.Plus2Button.GetComponentInChildren<Text>().text = "+";
        recipe.EqualsButton.GetComponentInChildren<Text>().text = "=";
        recipe.OrButton.GetComponentInChildren<Text>().text = "OR";
        Resources.Register("Prefabs/Menu/RecipeGO", recipe.gameObject);

        Resources.Register("Prefabs/Menu/PlanetName", PlanetName(null).gameObject);
    }

    /// <summary>A planet's name (in the menu, in phase 4): an OrbitingName whose end of edit stores the new name.</summary>
    public static OrbitingName PlanetName(Transform parent)
    {
        var name = Make.UI("PlanetName", parent).Add<OrbitingName>();
        name.tag = "NamePlanet";
        Make.Text("Text", name.transform);
        name.Image = Make.Image("Background", name.transform);
        name.Image.gameObject.SetActive(false);
        Make.On(name, name, "OnEndIt");
        return name;
    }

    /// <summary>
    /// A planet: Hexasphere and collider on the root; child 0 the atmosphere, child 1 the base,
    /// child 2 the part scaled by the reagent count, then the asteroid belt.
    /// </summary>
    public static GameObject PlanetObject(string name)
    {
        var planet = Make.Obj(name);
        planet.Add<Hexasphere>();
        planet.Add<SphereCollider>();
        Make.Obj("Atmosphere", planet.transform).Add<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        Make.Obj("Base", planet.transform).Add<MeshRenderer>();
        Make.Obj("Scaled", planet.transform);
        var belt = Make.Obj("AsteroidBelt", planet.transform).Add<AsteroidBelt>();
        belt.LineRenderer = belt.gameObject.Add<LineRenderer>();
        belt.LineRenderer.enabled = false;
        belt.Radius = 0.8f;
        belt.Segments = 36;
        return planet;
    }

    static void Planet()
    {
        Resources.Register("Prefabs/Planet/Planet", PlanetObject("Planet"));
        // Snow whitens and an ash storm darkens the solid tiles they fall on; grass and moss take the
        // colour of their tile, a shade darker.
        foreach (var weather in new[] { "Rain", "Snow", "AshStorm" })
        {
            var go = Make.Obj(weather);
            var w = go.Add<Weather>();
            if (weather != "Rain")
            {
                w.ChangesGroundColor = true;
                w.ColorGroundTakes = weather == "Snow" ? Color.white : new Color(0.3f, 0.3f, 0.3f, 1);
            }
            Make.Obj("Visual", go.transform).Add<MeshRenderer>();
            Resources.Register("Prefabs/Planet/Weathers/" + weather, go);
        }
        foreach (var deco in new[] { "Grass", "Cactus", "WaterLily", "Moss", "Rabbit", "Fish", "Lizard", "Hut", "Boat" })
        {
            var go = Make.Obj(deco);
            Make.Obj("Visual", go.transform).Add<MeshRenderer>();
            if (deco == "Grass" || deco == "Moss")
            {
                var decoration = go.Add<Decoration>();
                decoration.TakeGroundColor = true;
                decoration.ColorDifferenceToApply = new Color(0.1f, 0.1f, 0.1f, 0);
            }
            Resources.Register("Prefabs/Planet/Decorations/" + deco, go);
        }
    }

    /// <summary>The game scene's prefabs: phase 1 and shared (Prefabs.Game.cs), phases 2 and 3.</summary>
    static partial void Game();
    static partial void Baking();
}
