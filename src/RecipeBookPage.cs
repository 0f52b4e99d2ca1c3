/*
 * Five recipe book pages; Recipes, the first member, is the enum's default value.
 */
using UnityEngine;

[System.Serializable]
public enum RecipeBookPage
{
    Recipes,
    Planets,
    Objectives,
    Rewards,
    Decorations
}
