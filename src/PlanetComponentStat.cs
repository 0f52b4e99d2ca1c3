/*
 * Planet component with a name, a colour, a percentage share, and minimum and maximum extrusion
 * bounds.
 */
using UnityEngine;

[System.Serializable]
public struct PlanetComponentStat
{
    public string Name;
    public Color Color;
    public float Percentage;

    public float MinExtrusion;
    public float MaxExtrusion;
}
