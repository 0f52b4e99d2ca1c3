/*
 * Holds the planet being made as one shared object: CookPlanetUnified fills its reagent lists,
 * temperature, asteroid belt and saved ID, and other scripts read them through SINGLETON.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetStats : MonoBehaviour
{
    public static PlanetStats SINGLETON;
    public int DatabaseID;
    public TemperatureRange Temperature;
    public AsteroidBeltStruct AsteroidBelt;
    public List<StructBakingReagent> Solids;
    public List<StructBakingReagent> Liquids;
    public List<StructBakingReagent> Gases;

    void Awake()
    {
        // Destory other SINGLETON instances.
        if(SINGLETON == null)
        {
            SINGLETON = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}

[System.Serializable]
public class AsteroidBeltStruct
{
    public string Name;
    public int NumberOfReagents;
    public Color Colour;
    /// <summary>
    /// Copies only name, count and colour; extrude values are dropped.
    /// </summary>
    public static AsteroidBeltStruct FromStructBakingReagent(StructBakingReagent sBR)
    {
        return new AsteroidBeltStruct() { Name = sBR.Name, NumberOfReagents = sBR.NumberOfReagents, Colour = sBR.Colour };
    }
}
