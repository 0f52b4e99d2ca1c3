/*
 * Liquid component stat in which several names share one colour and one percentage value.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct LiquidComponentStat
{
    public List<string> Names;
    public Color Color;
    public float Percentage;
}
