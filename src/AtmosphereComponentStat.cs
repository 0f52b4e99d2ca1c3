/*
 * Serializable record pairing a named atmosphere component with its colour and percentage share.
 */
using UnityEngine;

[System.Serializable]
public struct AtmosphereComponentStat
{
    public string Name;
    public Color Color;
    public float Percentage;
}
