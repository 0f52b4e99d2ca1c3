/*
 * Holds one mortar entry of the utensil XML; Create clones the mortar prefab and copies that
 * entry's name, ID and ingredient limit onto its utensil component.
 */
using System.Xml.Serialization;
using UnityEngine;

public class XMLMortar : XMLUtensil
{
    /// <summary>
    /// Reads the reactions from a MortarReactions element, one per MortarReaction child.
    /// </summary>
    [XmlArray("MortarReactions"), XmlArrayItem("MortarReaction")]
    public XMLMortarReaction[] Reactions;

    /// <summary>
    /// Returns the created mortar from the XMLMortar
    /// </summary>
    /// <returns>
    /// Returns a Mortar
    /// </returns>
    public override Utensil Create()
    {
        GameObject thisMortar = GameObject.Instantiate(UtensilDBLoader.MortarPrefab());

        Utensil retval = thisMortar.GetComponent<Utensil>();

        retval.name = Name;
        retval.Name = Name;
        retval.DatabaseID = ID;
        retval.UtensilElement = UtensilEnumElement.Mortar;
        retval.CanUseSun = false;
        retval.MaxIngredients = MaxIngredients;

        return retval;
    }
}
