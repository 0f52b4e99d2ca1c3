/*
 * Declares an abstract utensil subtype that adds no members of its own.
 */
using UnityEngine;

public abstract class PressureCookerUtensil : Utensil {
}
