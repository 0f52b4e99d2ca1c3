/*
 * Five utensil kinds, from Mortar to PressureCooker; Mortar is the default zero value.
 */
using UnityEngine;

public enum UtensilEnumElement
{
    Mortar,
    Tajine,
    Pot,
    MysticCube,
    PressureCooker
}
