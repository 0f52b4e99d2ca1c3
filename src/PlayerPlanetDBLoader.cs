using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide loader for the saved planets and solar systems. Planets are found by ID in any
/// system; new planets go into the current system. Every change is written back at once.
/// </summary>
public class PlayerPlanetDBLoader : MonoBehaviour
{
    public static PlayerPlanetDBLoader SINGLETON;
    const string path = "/Resources/XMLData/PlayerPlanetDatabase/PlayerPlanetDatabase.xml";

    PlayerPlanetDBContainer playerPlanetDBContainer;

    void Awake()
    {
        playerPlanetDBContainer = PlayerPlanetDBContainer.Load(Application.dataPath + path);

        if (playerPlanetDBContainer == null)
        {
            print("Player Planet Database Container failed loading");
        }

        SINGLETON = this;
    }

    XMLSolarSystem currentSystem
    {
        get { return playerPlanetDBContainer.SolarSystems[playerPlanetDBContainer.CurrentSystem]; }
    }

    void save()
    {
        playerPlanetDBContainer.Save(Application.dataPath + path);
    }

    XMLPlayerPlanet findPlanet(int planetID)
    {
        foreach (XMLSolarSystem system in playerPlanetDBContainer.SolarSystems)
        {
            XMLPlayerPlanet planet = system.Planets.Find(p => p.ID == planetID);
            if (planet != null)
                return planet;
        }
        return null;
    }

    /// <summary>
    /// The planets of the current system.
    /// </summary>
    public List<XMLPlayerPlanet> PlanetCollection()
    {
        return new List<XMLPlayerPlanet>(currentSystem.Planets);
    }

    /// <summary>
    /// One more than the highest planet ID of every system, starting at 1.
    /// </summary>
    public int GetNewPlanetID()
    {
        int max = 0;
        foreach (XMLSolarSystem system in playerPlanetDBContainer.SolarSystems)
            foreach (XMLPlayerPlanet planet in system.Planets)
                if (planet.ID > max)
                    max = planet.ID;
        return max + 1;
    }

    /// <summary>
    /// Adds the planet to the current system, then checks the planet count objectives.
    /// </summary>
    public void SavePlanet(XMLPlayerPlanet planet)
    {
        currentSystem.Planets.Add(planet);
        save();

        int total = 0;
        foreach (XMLSolarSystem system in playerPlanetDBContainer.SolarSystems)
            total += system.Planets.Count;
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.NumberOfPlanetsInSolarSystem, currentSystem.Planets.Count);
        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.TotalNumberOfPlanets, total);
    }

    /// <summary>
    /// Empty when no planet has that ID.
    /// </summary>
    public string GetName(int planetID)
    {
        XMLPlayerPlanet planet = findPlanet(planetID);
        return planet == null ? string.Empty : planet.Name;
    }

    public void ChangeName(string newName, int planetID)
    {
        XMLPlayerPlanet planet = findPlanet(planetID);
        if (planet == null)
            return;

        planet.Name = newName;
        save();
    }

    /// <summary>
    /// True when a saved planet of any system has that name, whatever the case.
    /// </summary>
    public bool IsPlanetNameTaken(string name)
    {
        foreach (XMLSolarSystem system in playerPlanetDBContainer.SolarSystems)
            foreach (XMLPlayerPlanet planet in system.Planets)
                if (string.Equals(planet.Name, name, System.StringComparison.OrdinalIgnoreCase))
                    return true;
        return false;
    }

    public void DestroyPlanet(int planetID)
    {
        foreach (XMLSolarSystem system in playerPlanetDBContainer.SolarSystems)
        {
            if (system.Planets.RemoveAll(p => p.ID == planetID) > 0)
            {
                save();
                return;
            }
        }
    }

    public void AddWeatherToPlanet(int planetID, XMLPlanetWeather weather)
    {
        XMLPlayerPlanet planet = findPlanet(planetID);
        // The weather is reported once per tile it spawns on; only a new name is a change.
        if (planet == null || (planet.Weather != null && planet.Weather.Name == weather.Name))
            return;

        planet.Weather = weather;
        save();
    }

    public void AddPlantToPlanet(int planetID, XMLPlanetDecoration plant)
    {
        XMLPlayerPlanet planet = findPlanet(planetID);
        if (planet == null)
            return;

        planet.Plants = append(planet.Plants, plant);
        save();
    }

    /// <summary>
    /// Planet generation saves technologies through here too; a name the FaunaFlora database knows
    /// as a technology goes to Technologies, so the menu rebuilds it with GetTech.
    /// </summary>
    public void AddAnimalToPlanet(int planetID, XMLPlanetDecoration animal)
    {
        XMLPlayerPlanet planet = findPlanet(planetID);
        if (planet == null)
            return;

        if (FaunaFloraDBLoader.SINGLETON.GetTech(animal.Name) != null)
            planet.Technologies = append(planet.Technologies, animal);
        else
            planet.Animals = append(planet.Animals, animal);
        save();
    }

    static XMLPlanetDecoration[] append(XMLPlanetDecoration[] array, XMLPlanetDecoration decoration)
    {
        List<XMLPlanetDecoration> list = new List<XMLPlanetDecoration>(array);
        list.Add(decoration);
        return list.ToArray();
    }

    public string GetSystemName()
    {
        return currentSystem.Name;
    }

    public string GetSunName()
    {
        return currentSystem.SunName;
    }

    public int GetCurrentSystemID()
    {
        return playerPlanetDBContainer.CurrentSystem;
    }

    /// <summary>
    /// The number of systems the player can move between, the unlocked ones.
    /// </summary>
    public int GetSystemArrayLength()
    {
        return playerPlanetDBContainer.SolarSystems.FindAll(s => s.Unlocked).Count;
    }

    /// <summary>
    /// Moves to the next or previous system when that one is unlocked.
    /// </summary>
    public void ChangeSystem(bool next)
    {
        int target = playerPlanetDBContainer.CurrentSystem + (next ? 1 : -1);
        if (target < 0 || target >= playerPlanetDBContainer.SolarSystems.Count || !playerPlanetDBContainer.SolarSystems[target].Unlocked)
            return;

        playerPlanetDBContainer.CurrentSystem = target;
        save();
    }

    /// <summary>
    /// Unlocks the first locked system, if any is left.
    /// </summary>
    public void UnlockNewSolarSystem()
    {
        XMLSolarSystem system = playerPlanetDBContainer.SolarSystems.Find(s => !s.Unlocked);
        if (system == null)
            return;

        system.Unlocked = true;
        save();
    }
}
