/*
 * Baking reagent entry with a name, a count, a colour, and minimum and maximum extrusion values.
 */
using UnityEngine;

[System.Serializable]
public struct StructBakingReagent
{
    public string Name;
    public int NumberOfReagents;
    public Color Colour;

    public float MinExtrude;
    public float MaxExtrude;
}
