/*
 * Checks the main menu's solar system, built from three saved planets: how each planet is rebuilt
 * with its decorations and name, how orbits and speeds follow its temperature, and how pausing,
 * the name and orbit toggles, destruction through the vortex and switching between solar systems
 * behave. Menu writes the three-planet save and clicks Start before the test's own commands, and
 * the helpers measure positions in the horizontal x–z plane.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's solar system, on three saved planets: hot ZORSTO, warm WATERIA, cold FROSTY.</summary>
public class SolarSystemTests
{
    /// <summary>
    /// The save is written before Start so the menu builds its planets from it.
    /// </summary>
    static Game Menu(params string[] commands)
    {
        var game = new Game();
        game.WriteData("PlayerPlanet", Game.ThreePlanets());
        game.Run("click Start");
        game.Run(commands);
        return game;
    }

    static Transform Planet(string name) { return Game.Find("Planets/" + name).transform; }
    /// <summary>
    /// Heading around the vertical axis in degrees, from −180 to 180.
    /// </summary>
    static float Angle(Transform t) { return Mathf.Atan2(t.position.x, t.position.z) * 180 / Mathf.PI; }
    /// <summary>
    /// Distance from the origin in the x–z plane, the height being ignored.
    /// </summary>
    static float Distance(Transform t) { return Mathf.Sqrt(t.position.x * t.position.x + t.position.z * t.position.z); }
    /// <summary>
    /// Smallest turn between two headings, from 0 to 180; for example 170 and −170 give 340, folded
    /// to 20.
    /// </summary>
    static float Turned(float from, float to) { var d = Math.Abs(to - from) % 360; return d > 180 ? 360 - d : d; }

    [Fact]
    public void SavedPlanetsAreRebuiltWithTheirDecorationsAndNamesFollowThem()
    {
        using var game = Menu("wait 0.5");
        Assert.NotNull(Planet("ZORSTO").Find("AshStorm(Clone)"));
        Assert.True(Planet("ZORSTO").GetChild(0).gameObject.activeSelf, "gases give an atmosphere");
        Assert.False(Planet("FROSTY").GetChild(0).gameObject.activeSelf, "no gas, no atmosphere");
        foreach (var deco in new[] { "Grass(Clone)", "Rabbit(Clone)", "Hut(Clone)" }) Assert.NotNull(Planet("WATERIA").Find(deco));
        Assert.True(Planet("FROSTY").GetComponentInChildren<AsteroidBelt>().LineRenderer.enabled);
        // Scale 4 plus 0.5 for each of three (5.5).
        Assert.Equal(4 + 3 * 0.5f, Planet("WATERIA").localScale.x, 3);
        var name = Game.Find<OrbitingName>("PlanetNames/FROSTY");
        // The name label follows its planet in x and z.
        Assert.Equal(Planet("FROSTY").position.x, name.transform.position.x, 3);
        Assert.Equal(Planet("FROSTY").position.z, name.transform.position.z, 3);
    }

    [Fact]
    public void OrbitsDependOnTemperatureAndStartEvenlySpread()
    {
        using var game = Menu();
        // Orbit radius is 30, 50 or 70, hot to cold.
        Assert.Equal(30, Distance(Planet("ZORSTO")), 2);
        Assert.Equal(50, Distance(Planet("WATERIA")), 2);
        Assert.Equal(70, Distance(Planet("FROSTY")), 2);
        // Three planets start 120 degrees apart.
        Assert.Equal(120, Turned(Angle(Planet("ZORSTO")), Angle(Planet("WATERIA"))), 0);
        Assert.Equal(120, Turned(Angle(Planet("WATERIA")), Angle(Planet("FROSTY"))), 0);
        var before = new[] { "ZORSTO", "WATERIA", "FROSTY" }.Select(n => Angle(Planet(n))).ToArray();
        game.Run("wait 1");
        var turned = new[] { "ZORSTO", "WATERIA", "FROSTY" }.Select((n, i) => Turned(before[i], Angle(Planet(n)))).ToArray();
        // In one second the hot planet turns 6 degrees, the warm one 4 and the cold one 2, rounded
        // to whole degrees.
        Assert.Equal(6, turned[0], 0);
        Assert.Equal(4, turned[1], 0);
        Assert.Equal(2, turned[2], 0);
    }

    [Fact]
    public void PauseStopsAndRestartsTheOrbitsAndSwitchesItsImage()
    {
        using var game = Menu("click PauseButton");
        var pause = Game.Find<PauseButton>("PauseButton");
        // While paused the button shows its play image.
        Assert.Same(pause.PlayImage, pause.TargetImage.sprite);
        var at = Planet("ZORSTO").position;
        game.Run("wait 1");
        Assert.Equal(at, Planet("ZORSTO").position);
        game.Run("click PauseButton", "wait 1");
        Assert.Same(pause.PauseImage, pause.TargetImage.sprite);
        Assert.NotEqual(at, Planet("ZORSTO").position);
    }

    [Fact]
    public void NameAndOrbitTogglesHideAndAreKeptForTheNextLoad()
    {
        using var game = Menu("wait 0.5", "click NamesToggle", "click OrbitsToggle");
        // Game.Find throws when the name is hidden, as checked here.
        Assert.ThrowsAny<Exception>(() => Game.Find("PlanetNames/ZORSTO"));
        Assert.Null(GameObject.Find("Orbit30"));
        game.Run("load 1", "wait 0.5");
        // Both toggles are stored in PlayerPrefs as 0, and the reload keeps the orbits hidden.
        Assert.Equal(0, PlayerPrefs.GetInt("OrbitNamesOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("OrbitsOn", 1));
        Assert.Null(GameObject.Find("Orbit70"));
        game.Run("click NamesToggle", "click OrbitsToggle");
        Assert.NotNull(Game.Find("PlanetNames/ZORSTO"));
        Assert.NotNull(Game.Find("Orbit70"));
    }

    [Fact]
    public void DestroyAsksFirstNoKeepsThePlanetYesRemovesIt()
    {
        // Paused so the planet stays under the pointer.
        using var game = Menu("click PauseButton");
        var planet = Planet("WATERIA");
        var scale = planet.localScale;
        game.Run("point Planets/WATERIA", "wait 0.2");
        // Hovering enlarges the planet and shows its tooltip.
        Assert.True(planet.localScale.x > scale.x);
        Assert.True(Game.Find("PlanetTooltip").activeSelf);
        // Dropping a planet on the vortex button asks for confirmation.
        game.Run("press", "hover VortexButton", "release");
        Assert.True(Game.Find("ConfirmationPanel").activeSelf);
        game.Run("click No", "wait 0.5");
        // On No the planet returns to its orbit and original scale.
        Assert.Equal(50, Distance(planet), 1);
        Assert.Equal(scale, planet.localScale);
        Assert.False(GameObject.Find("ConfirmationPanel"));

        game.Run("point Planets/WATERIA", "press", "hover VortexButton", "release", "click Yes", "wait 0.5");
        // On Yes it is removed from the save at once and starts to shrink.
        Assert.DoesNotContain("WATERIA", game.DataFile("PlayerPlanet"));
        Assert.True(planet.localScale.x < scale.x);
        // A planet dragged while the vortex runs stays in hand and goes back to its orbit when let go.
        var other = Planet("ZORSTO");
        var otherScale = other.localScale;
        game.Run("point Planets/ZORSTO", "press", "mouse 900 300", "wait 6", "release", "wait 0.5");
        Assert.Equal(30, Distance(other), 1);
        Assert.Equal(otherScale, other.localScale);
        // After the vortex ends, the destroyed planet's Transform compares equal to null.
        game.Run("wait 6");
        Assert.True(planet == null);
        var names = Game.Find("PlanetNames").GetComponentsInChildren<OrbitingName>();
        // The remaining names and the planets they follow keep their order.
        Assert.Equal(new[] { "ZORSTO", "FROSTY" }, names.Select(n => n.text));
        Assert.Equal(new[] { "ZORSTO", "FROSTY" }, names.Select(n => n.PlanetToFollow.name));
    }

    [Fact]
    public void SolarSystemsSwitchOnlyAmongTheUnlockedOnes()
    {
        using var game = Menu();
        Assert.Equal("Cradle", Game.Find<InputField>("SolarSystemName").text);
        Assert.Equal("Helios", Game.Find<InputField>("SunName").text);
        // With a single unlocked system neither switch button is shown.
        Assert.Null(GameObject.Find("PreviousSystemButton"));
        Assert.Null(GameObject.Find("NextSystemButton"));
        // Validating objective 12 unlocks a second system.
        CheckListDBLoader.SINGLETON.CheckListObjectiveValidated(12);
        game.Run("load 1", "click NextSystemButton");
        Assert.Equal("Far Reach", Game.Find<InputField>("SolarSystemName").text);
        Assert.Equal("Vega", Game.Find<InputField>("SunName").text);
        // Far Reach is the last unlocked system, so there is no next button.
        Assert.Null(GameObject.Find("NextSystemButton"));
        // GetComponentsInChildren includes the parent itself; skipping it shows that this system
        // has no planets.
        Assert.Empty(Game.Find("Planets").GetComponentsInChildren<Transform>().Skip(1));
        game.Run("click PreviousSystemButton");
        Assert.Equal("Cradle", Game.Find<InputField>("SolarSystemName").text);
        // Going back rebuilds the first system's saved planets.
        Assert.NotNull(Game.Find("Planets/FROSTY"));
    }
}
