// Attention modifier conditions si rajoute de nouveau types
public enum RewardType
{
    /// <summary>
    /// Appending new members keeps the values already stored unchanged.
    /// </summary>
    Ingredient, Utensil, Recipe, MixerSlot, NewSolarSystem, Hint
}
