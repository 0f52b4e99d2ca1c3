using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Scene-wide loader for the planet name parts; builds names for new planets.
/// </summary>
public class PlanetNameDBLoader : MonoBehaviour
{
    public static PlanetNameDBLoader SINGLETON;
    const string path = "/Resources/XMLData/PlanetNameDatabase/PlanetNameDatabase.xml";

    PlanetNameDBContainer planetNameDBContainer;

    void Awake()
    {
        planetNameDBContainer = PlanetNameDBContainer.Load(Application.dataPath + path);

        if (planetNameDBContainer == null)
        {
            print("Planet Name Database Container failed loading");
        }

        SINGLETON = this;
    }

    /// <summary>
    /// Builds prefix + the first letters of one of the reagents + suffix, e.g. "Ka" + "wat" + "ia",
    /// and tries again until no saved planet has the name; after many tries a number is added.
    /// </summary>
    public string GetGoodName(List<string> reagentNames)
    {
        for (int attempt = 0; ; attempt++)
        {
            string prefix = planetNameDBContainer.Prefixes[Random.Range(0, planetNameDBContainer.Prefixes.Length)];
            string suffix = planetNameDBContainer.Suffixes[Random.Range(0, planetNameDBContainer.Suffixes.Length)];
            string middle = string.Empty;
            if (reagentNames.Count > 0)
            {
                string reagent = reagentNames[Random.Range(0, reagentNames.Count)].Replace(" ", string.Empty);
                middle = reagent.Substring(0, Mathf.Min(3, reagent.Length)).ToLower();
            }

            string name = prefix + middle + suffix;
            if (attempt >= 20)
                name += " " + (attempt - 18);

            if (!PlayerPlanetDBLoader.SINGLETON.IsPlanetNameTaken(name))
                return name;
        }
    }
}

/// <summary>
/// Root of PlanetNameDatabase.xml.
/// </summary>
[XmlRoot("PlanetNameDatabase")]
public class PlanetNameDBContainer
{
    [XmlArray("Prefixes"), XmlArrayItem("Prefix")]
    public string[] Prefixes;
    [XmlArray("Suffixes"), XmlArrayItem("Suffix")]
    public string[] Suffixes;

    public static PlanetNameDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<PlanetNameDBContainer>(path);
    }
}
