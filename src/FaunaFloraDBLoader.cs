using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Scene-wide loader for the weathers, plants, animals and technologies a planet can grow, and
/// their prefabs. IDs are unique over the four lists, as Discovery objectives target them.
/// </summary>
public class FaunaFloraDBLoader : MonoBehaviour
{
    public static FaunaFloraDBLoader SINGLETON;
    const string path = "/Resources/XMLData/FaunaFloraDatabase/FaunaFloraDatabase.xml";

    FaunaFloraDBContainer faunaFloraDBContainer;

    void Awake()
    {
        faunaFloraDBContainer = FaunaFloraDBContainer.Load(Application.dataPath + path);

        if (faunaFloraDBContainer == null)
        {
            print("FaunaFlora Database Container failed loading");
        }

        SINGLETON = this;
    }

    public List<XMLWeather> WeatherCollection()
    {
        return new List<XMLWeather>(faunaFloraDBContainer.Weathers);
    }

    public List<XMLPlant> PlantCollection()
    {
        return new List<XMLPlant>(faunaFloraDBContainer.Plants);
    }

    public List<XMLAnimal> AnimalCollection()
    {
        return new List<XMLAnimal>(faunaFloraDBContainer.Animals);
    }

    public List<XMLTechnology> TechCollection()
    {
        return new List<XMLTechnology>(faunaFloraDBContainer.Technologies);
    }

    // The Get* lookups are by Name and return null for an unknown name.

    public XMLWeather GetWeather(string name)
    {
        return Array.Find(faunaFloraDBContainer.Weathers, x => x.Name == name);
    }

    public XMLPlant GetPlant(string name)
    {
        return Array.Find(faunaFloraDBContainer.Plants, x => x.Name == name);
    }

    public XMLAnimal GetAnimal(string name)
    {
        return Array.Find(faunaFloraDBContainer.Animals, x => x.Name == name);
    }

    public XMLTechnology GetTech(string name)
    {
        return Array.Find(faunaFloraDBContainer.Technologies, x => x.Name == name);
    }

    /// <summary>
    /// The weather prefab with that prefab name.
    /// </summary>
    public GameObject WeatherPrefab(string prefabName)
    {
        return (GameObject)Resources.Load("Prefabs/Planet/Weathers/" + prefabName);
    }

    /// <summary>
    /// The decoration prefab with that prefab name; plants, animals and technologies share the
    /// folder.
    /// </summary>
    public GameObject PlantPrefab(string prefabName)
    {
        return (GameObject)Resources.Load("Prefabs/Planet/Decorations/" + prefabName);
    }

    /// <summary>
    /// The prefab of the animal or technology with that Name.
    /// </summary>
    public GameObject AnimalPrefab(string name)
    {
        XMLAnimal animal = GetAnimal(name);
        if (animal != null)
            return PlantPrefab(animal.PrefabName);

        return PlantPrefab(GetTech(name).PrefabName);
    }
}

/// <summary>
/// Fields shared by the FaunaFlora entries. The *Needed lists hold reagent names that must all be
/// on the planet.
/// </summary>
public abstract class XMLFaunaFlora
{
    [XmlAttribute("ID")]                public  int             ID;
    [XmlAttribute("Name")]              public  string          Name;
    [XmlElement("PrefabName")]          public  string          PrefabName;
    /// <summary>
    /// Chance in percent, per tile.
    /// </summary>
    [XmlElement("SpawnPercentage")]     public  int             SpawnPercentage;
    [XmlArray("SolidsNeeded"), XmlArrayItem("Solid")]
                                        public  string[]        SolidsNeeded = new string[0];
}

public class XMLWeather : XMLFaunaFlora
{
    /// <summary>
    /// A TemperatureRange name.
    /// </summary>
    [XmlElement("TemperatureNeeded")]   public  string          TemperatureNeeded;
    [XmlArray("LiquidsNeeded"), XmlArrayItem("Liquid")]
                                        public  string[]        LiquidsNeeded = new string[0];
    [XmlArray("AtmospheresNeeded"), XmlArrayItem("Atmosphere")]
                                        public  string[]        AtmospheresNeeded = new string[0];
}

/// <summary>
/// As a weather, growing on tiles of SpawnReagent (a solid by name, or any liquid tile). WeatherNeeded
/// is a weather name, or "None" for any weather or none.
/// </summary>
public class XMLPlant : XMLWeather
{
    [XmlElement("WeatherNeeded")]       public  string          WeatherNeeded = "None";
    [XmlElement("SpawnReagent")]        public  SpawnReagent    SpawnReagent;
}

/// <summary>
/// As a plant, and each listed plant must have spawned on the planet.
/// </summary>
public class XMLAnimal : XMLPlant
{
    [XmlArray("PlantsNeeded"), XmlArrayItem("Plant")]
                                        public  string[]        PlantsNeeded = new string[0];
}

/// <summary>
/// Needs only solids and spawned animals (or technologies).
/// </summary>
public class XMLTechnology : XMLFaunaFlora
{
    [XmlArray("AnimalsNeeded"), XmlArrayItem("Animal")]
                                        public  string[]        AnimalsNeeded = new string[0];
    [XmlElement("SpawnReagent")]        public  SpawnReagent    SpawnReagent;
}

/// <summary>
/// Root of FaunaFloraDatabase.xml.
/// </summary>
[XmlRoot("FaunaFloraDatabase")]
public class FaunaFloraDBContainer
{
    [XmlArray("Weathers"), XmlArrayItem("Weather")]
    public XMLWeather[] Weathers;
    [XmlArray("Plants"), XmlArrayItem("Plant")]
    public XMLPlant[] Plants;
    [XmlArray("Animals"), XmlArrayItem("Animal")]
    public XMLAnimal[] Animals;
    [XmlArray("Technologies"), XmlArrayItem("Technology")]
    public XMLTechnology[] Technologies;

    public static FaunaFloraDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<FaunaFloraDBContainer>(path);
    }
}
