/// <summary>
/// Eleven objective kinds, covering creations, utensil use, counts of planets, recipes and
/// ingredients, and discoveries.
/// </summary>
public enum ObjectiveType
{
    IngredientCreation,
    PerfectResultCreation,
    UstensilUse,
    NumberOfPlanetsInSolarSystem,
    TotalNumberOfPlanets,
    NumberOfRecipesFound,
    NumberOfGodlySeen,
    NumberOfIngredients,
    Discovery,
    PlanetCreationWithIngredient,
    PlanetCreationWithTemperature
}
