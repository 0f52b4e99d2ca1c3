using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Utensil definition read from the XML file, holding the mystic cube reactions.
/// </summary>
public class XMLMysticCube : XMLUtensil
{
    [XmlArray("MysticCubeReactions"), XmlArrayItem("MysticCubeReaction")]
    public XMLMysticCubeReaction[] Reactions;

    /// <summary>
    /// Returns the created mystic cube from the XMLMysticCube
    /// </summary>
    /// <returns>
    /// Returns a Mystic Cube
    /// </returns>
    public override Utensil Create()
    {
        // Each call creates a new scene object, and the prefab must carry a Utensil component or
        // retval is null.
        GameObject thisMysticCube = GameObject.Instantiate(UtensilDBLoader.MysticCubePrefab());

        Utensil retval = thisMysticCube.GetComponent<Utensil>();

        retval.name = Name;
        retval.Name = Name;
        retval.DatabaseID = ID;
        retval.UtensilElement = UtensilEnumElement.MysticCube;
        retval.CanUseSun = false;
        retval.MaxIngredients = MaxIngredients;

        return retval;
    }
}
