/*
 * Mystic cube reaction; an absent second reagent stays "None" and is omitted when saved.
 */
using System.ComponentModel;
using System.Xml.Serialization;

public class XMLMysticCubeReaction : XMLReaction
{
    [XmlElement("SecondReagentName"), DefaultValue("None")]
    public string SecondReagentName = "None";
}
