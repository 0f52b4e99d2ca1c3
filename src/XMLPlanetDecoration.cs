/*
 * Holds a planet decoration's tile number and name, mapped to XML elements for XmlSerializer.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class XMLPlanetDecoration
{
    /// <summary>
    /// XmlSerializer omits PlanetTile when TileID is 0.
    /// </summary>
    [XmlElement("PlanetTile")]
    [System.ComponentModel.DefaultValue(0)]
    public int TileID;

    [XmlElement("Name"), System.ComponentModel.DefaultValue("")]
    public string Name = string.Empty;
}
