/*
 * Non-serializable pair of a reagent name and its gas, liquid or solid state.
 */
using UnityEngine;

public struct SpawnReagent
{
    public string Name;
    public ReagentState State;
}
