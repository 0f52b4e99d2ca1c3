/*
 * Declares CookingIngredient as a Reagent subtype with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class CookingIngredient : Reagent
{

}
