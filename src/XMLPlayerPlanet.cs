using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A planet the player baked, as saved in PlayerPlanetDatabase.xml.
/// </summary>
public class XMLPlayerPlanet
{
    [XmlAttribute("ID")]                public  int                     ID;
    [XmlAttribute("Name")]              public  string                  Name = string.Empty;
    /// <summary>
    /// A TemperatureRange name.
    /// </summary>
    [XmlElement("Temperature")]         public  string                  Temperature;
    [XmlElement("StartY")]              public  int                     StartY;
    [XmlElement("SelfRotationSpeed")]   public  float                   SelfRotationSpeed;
    [XmlElement("AsteroidBelt")]        public  AsteroidBeltStruct      AsteroidBelt;
    [XmlArray("Solids"), XmlArrayItem("Reagent")]
                                        public  XMLPlanetReagent[]      Solids = new XMLPlanetReagent[0];
    [XmlArray("Liquids"), XmlArrayItem("Reagent")]
                                        public  XMLPlanetReagent[]      Liquids = new XMLPlanetReagent[0];
    [XmlArray("Gases"), XmlArrayItem("Reagent")]
                                        public  XMLPlanetReagent[]      Gases = new XMLPlanetReagent[0];
    /// <summary>
    /// Null until a weather spawned on the planet.
    /// </summary>
    [XmlElement("Weather")]             public  XMLPlanetWeather        Weather;
    [XmlArray("Plants"), XmlArrayItem("Plant")]
                                        public  XMLPlanetDecoration[]   Plants = new XMLPlanetDecoration[0];
    [XmlArray("Animals"), XmlArrayItem("Animal")]
                                        public  XMLPlanetDecoration[]   Animals = new XMLPlanetDecoration[0];
    [XmlArray("Technologies"), XmlArrayItem("Technology")]
                                        public  XMLPlanetDecoration[]   Technologies = new XMLPlanetDecoration[0];
}

/// <summary>
/// One reagent of a saved planet, with how many of it went into the dough.
/// </summary>
public class XMLPlanetReagent
{
    [XmlAttribute("Name")]              public  string  Name;
    [XmlElement("NumberOfReagents")]    public  int     NumberOfReagents;
    [XmlElement("Colour")]              public  Color   Colour;
    [XmlElement("MinExtrude")]          public  float   MinExtrude;
    [XmlElement("MaxExtrude")]          public  float   MaxExtrude;
}

/// <summary>
/// The weather of a saved planet, by its FaunaFlora name.
/// </summary>
public class XMLPlanetWeather
{
    [XmlAttribute("Name")]              public  string  Name;
}

/// <summary>
/// A solar system: its name, its sun's name, whether the player has it, and its planets.
/// </summary>
public class XMLSolarSystem
{
    [XmlAttribute("Name")]              public  string  Name;
    [XmlAttribute("SunName")]           public  string  SunName;
    [XmlElement("Unlocked"), DefaultValue(false)]
                                        public  bool    Unlocked;
    [XmlArray("Planets"), XmlArrayItem("Planet")]
                                        public  List<XMLPlayerPlanet>   Planets = new List<XMLPlayerPlanet>();
}

/// <summary>
/// Root of PlayerPlanetDatabase.xml. The unlocked systems come first; CurrentSystem indexes
/// SolarSystems.
/// </summary>
[XmlRoot("PlayerPlanetDatabase")]
public class PlayerPlanetDBContainer
{
    [XmlElement("CurrentSystem")]       public  int     CurrentSystem;
    [XmlArray("SolarSystems"), XmlArrayItem("SolarSystem")]
                                        public  List<XMLSolarSystem>    SolarSystems = new List<XMLSolarSystem>();

    public static PlayerPlanetDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<PlayerPlanetDBContainer>(path);
    }

    public void Save(string path)
    {
        XMLDatabaseFile.Save(this, path);
    }
}
