using UnityEngine;

/// <summary>
/// Phase 4 uses the planet's weather and decoration prefabs (Prefabs.cs); here they get the
/// values their inspector held: snow whitens and an ash storm darkens the solid tiles they fall
/// on, grass and moss take the colour of their tile, a shade darker.
/// </summary>
public static partial class Prefabs
{
    static partial void PlanetPhase()
    {
        var snow = Load("Prefabs/Planet/Weathers/Snow").GetComponent<Weather>();
        snow.ChangesGroundColor = true;
        snow.ColorGroundTakes = Color.white;
        var ash = Load("Prefabs/Planet/Weathers/AshStorm").GetComponent<Weather>();
        ash.ChangesGroundColor = true;
        ash.ColorGroundTakes = new Color(0.3f, 0.3f, 0.3f, 1);
        foreach (var plant in new[] { "Grass", "Moss" })
        {
            var decoration = Load("Prefabs/Planet/Decorations/" + plant).GetComponent<Decoration>();
            decoration.TakeGroundColor = true;
            decoration.ColorDifferenceToApply = new Color(0.1f, 0.1f, 0.1f, 0);
        }
    }
}
