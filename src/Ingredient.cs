/*
 * Serializable ingredient that names a reagent and gives its physical state: gas, liquid or solid.
 */
using UnityEngine;

[System.Serializable]
public struct Ingredient
{
    public string Name;
    public ReagentState ReagentState;
}

public enum ReagentState
{
    Gas,
    Liquid,
    Solid
}
