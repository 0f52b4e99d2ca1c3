/*
 * Checks phase 4, the planet generated from a baked dough, by driving the game as a player: which
 * reagents and temperature produce which tiles, weather, plants, animals and technologies, and
 * what is written to the PlayerPlanet and CheckList data files. Bake plays the whole path from the
 * mixer to the confirmed dough, and the helpers read the Hexasphere's tiles and children and the
 * saved XML. Other tests cover dragging and zooming, destroying the planet and going back to the
 * first scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using HexasphereGrid;
using UnityEngine;
using Xunit;

/// <summary>Phase 4: the baked planet generated on the grid, turned, zoomed, renamed, destroyed; back to phase 1.</summary>
public class PlanetTests
{
    /// <summary>
    /// Bakes a planet through the player: every ingredient and a third mixer slot unlocked (debug
    /// keys I and +), the reagents clicked into the mixer, the dough dragged past the hot or cold
    /// track's end (left where it settles for warm), confirmed; the camera then reaches phase 4.
    /// </summary>
    static Game Bake(TemperatureRange temperature, params string[] reagents) { return Bake(new Game(), temperature, reagents); }
    /// <summary>
    /// Uses the given game so a test can edit its data files before baking.
    /// </summary>
    static Game Bake(Game game, TemperatureRange temperature, params string[] reagents)
    {
        game.Run("load 2", "key I", "key KeypadPlus", "click Mixer", "wait 9");
        // Each reagent is clicked once, so a repeated name adds that reagent again.
        game.Run(reagents.Select(r => "click " + r).ToArray());
        game.Run("click CreateDoughButton", "wait 5");
        if (temperature != TemperatureRange.Warm)
        {
            var hot = Camera.main.WorldToScreenPoint(TrackAroundTheSun.HOTTRACK.OfficialPosition);
            var cold = Camera.main.WorldToScreenPoint(TrackAroundTheSun.COLDTRACK.OfficialPosition);
            // Mirrors the other track across the wanted one so the drag goes past it; for example
            // hot.x 600 and cold.x 800 give 400 for hot and 1000 for cold. The y of the hot track
            // is used for both.
            var x = temperature == TemperatureRange.Hot ? 2 * hot.x - cold.x : 2 * cold.x - hot.x;
            game.Run("point Dough(Clone)", "press", "mouse " + (int)x + " " + (int)hot.y, "release");
        }
        // The waits let each camera move finish before the next step.
        game.Run("click ConfirmButton", "wait 6");
        return game;
    }

    static Hexasphere Planet() { return Game.Find<Hexasphere>("Hexasphere"); }
    /// <summary>
    /// Names of the planet's spawned children: the first four children are skipped, "(Clone)" is
    /// stripped and duplicates are removed, keeping first-seen order.
    /// </summary>
    static List<string> Spawned() { return Planet().transform.Cast<Transform>().Skip(4).Select(t => t.name.Replace("(Clone)", "")).Distinct().ToList(); }
    /// <summary>
    /// Angle in degrees between two rotations, from 2·acos(|dot|); the absolute value treats q and
    /// −q as the same rotation, and Min(1) keeps rounding above 1 from making Acos return NaN.
    /// </summary>
    static double Angle(Quaternion a, Quaternion b) { return 2 * System.Math.Acos(System.Math.Min(1, System.Math.Abs(Quaternion.Dot(a, b)))) * 180 / System.Math.PI; }
    /// <summary>
    /// Tint of the first child's material, the atmosphere.
    /// </summary>
    static Color Tint(Transform planet) { return planet.GetChild(0).GetComponent<MeshRenderer>().material.GetColor("_TintColor"); }
    /// <summary>
    /// Single() throws unless the save holds exactly one planet.
    /// </summary>
    static XElement SavedPlanet(Game game) { return XDocument.Parse(game.DataFile("PlayerPlanet")).Descendants("Planet").Single(); }
    /// <summary>
    /// Decoration names of one kind (Plants, Animals, Technologies) as saved, without duplicates.
    /// </summary>
    static List<string> Saved(Game game, string kind) { return SavedPlanet(game).Element(kind).Elements().Select(e => e.Element("Name").Value).Distinct().ToList(); }

    [Fact]
    public void BakedPlanetIsMadeFromItsReagentsWithLifeSavedOnItsTilesAndRenamedInCapitalsInBothScenes()
    {
        // Objectives 1 to 9 done, so the Discovery of grass (10) is active.
        using var game = new Game();
        // The first nine objectives are marked done in the data file before the game bakes.
        var checklist = XDocument.Parse(game.DataFile("CheckList"));
        foreach (var o in checklist.Descendants("Objective").Take(9)) o.Element("Done").Value = "true";
        game.WriteData("CheckList", checklist.ToString());
        Bake(game, TemperatureRange.Warm, "Earth", "Water", "Air");
        var tiles = Planet().tiles;
        // Equal parts of Earth and Water give 126 tiles each; the Earth tiles are brown and raised
        // by 0.05 to 0.2.
        Assert.Equal(126, tiles.Count(t => t.Ingredient.Name == "Earth" && t.color == new Color(0.45f, 0.3f, 0.15f) && t.extrudeAmount >= 0.05f && t.extrudeAmount <= 0.2f));
        // Water becomes a liquid LiquidMix ingredient, extruded by 2.
        Assert.Equal(126, tiles.Count(t => t.Ingredient.Name == "LiquidMix" && t.Ingredient.ReagentState == ReagentState.Liquid && t.extrudeAmount == 2));
        Assert.False(Planet().transparent);
        var atmosphere = Planet().transform.GetChild(0);
        Assert.True(atmosphere.gameObject.activeSelf);
        // With a gas in the mix the atmosphere child is shown, at a scale of 1.3.
        Assert.Equal(1.3f, atmosphere.localScale.x, 3);
        // The tint is the gases' colour alone (air), in phase 4 as in the menu.
        var air = new Color(0.8f, 0.9f, 1f, 1f / 255f);
        Assert.Equal(air, Tint(Planet().transform));
        // Spawned objects appear in this order: weather, plants, animals, technologies.
        Assert.Equal(new[] { "Rain", "Grass", "WaterLily", "Rabbit", "Fish", "Hut", "Boat" }, Spawned());
        // Saved names may hold spaces, as in "Water Lily", while the spawned object's name has
        // none.
        Assert.Equal("Rain", SavedPlanet(game).Element("Weather").Attribute("Name").Value);
        Assert.Equal(new[] { "Grass", "Water Lily" }, Saved(game, "Plants"));
        Assert.Equal(new[] { "Rabbit", "Fish" }, Saved(game, "Animals"));
        Assert.Equal(new[] { "Hut", "Boat" }, Saved(game, "Technologies"));
        // Objective number 10 (index 9) is now done.
        Assert.Contains("<Done>true</Done>", XDocument.Parse(game.DataFile("CheckList")).Descendants("Objective").ElementAt(9).ToString());
        Assert.Equal(SavedPlanet(game).Attribute("Name").Value.ToUpper(), Game.Find<OrbitingName>("PlanetName").text);
        var saved = new[] { "Plants", "Animals", "Technologies" }.SelectMany(k => SavedPlanet(game).Element(k).Elements()).ToList();
        // Each saved decoration has one spawned child; weather objects and the four skipped
        // children are not saved in these lists.
        Assert.Equal(Planet().transform.Cast<Transform>().Count(t => t.GetComponent<Weather>() == null) - 4, saved.Count);
        foreach (var d in saved)
        {
            var name = d.Element("Name").Value;
            // A decoration saved without a PlanetTile is read as tile 0.
            int tile = int.Parse(d.Element("PlanetTile")?.Value ?? "0");
            var centre = Planet().GetTileCenter(tile, false, true);
            Assert.Contains(Planet().transform.Cast<Transform>(), t => t.name == name.Replace(" ", "") + "(Clone)" && t.localPosition == centre);
            // Water-bound decorations sit on LiquidMix tiles, all others on Earth.
            Assert.Equal(name == "Water Lily" || name == "Fish" || name == "Boat" ? "LiquidMix" : "Earth", Planet().tiles[tile].Ingredient.Name);
        }
        // The typed name is stored and shown in upper case.
        game.Run("type PlanetName Gaia");
        Assert.Equal("GAIA", Game.Find<OrbitingName>("PlanetName").text);
        Assert.Equal("GAIA", SavedPlanet(game).Attribute("Name").Value);
        game.Run("load 1");
        // In the menu the planet object is named after the saved name, and it keeps the same tint.
        Assert.Equal(air, Tint(Game.Find("Planets/GAIA").transform));
        game.Run("type GAIA new world");
        Assert.Equal("NEW WORLD", Game.Find<OrbitingName>("PlanetNames/GAIA").text);
        Assert.Equal("NEW WORLD", SavedPlanet(game).Attribute("Name").Value);
    }

    [Fact]
    public void DraggingTurnsThePlanetWhichKeepsTurningSlowlyAndTheWheelZoomsWithinLimits()
    {
        using var game = Bake(TemperatureRange.Warm, "Stone");
        var planet = Planet().transform;
        // Drags 240 px to the right from the screen centre.
        game.Run("mouse 960 540", "press", "mouse 1200 540", "release");
        var released = planet.rotation;
        // The message states the ratio being checked: an eighth of the screen turns the planet by
        // more than an eighth of a turn.
        Assert.True(Angle(Quaternion.identity, released) > 40, "an eighth of the screen turns it by more than an eighth of a turn");
        game.Run("wait 2");
        var later = planet.rotation;
        game.Run("wait 1");
        // After letting go it keeps turning, between 1 and 6.1 degrees per second.
        Assert.InRange(Angle(later, planet.rotation), 1, 6.1f);
        // The camera starts 16 from the planet's centre, 5 a notch; it stays 2 to 20 off its surface (radius 1.5).
        var camera = Camera.main.transform;
        float z = planet.position.z;
        Assert.Equal(z + 16, camera.position.z, 2);
        game.Run("scroll 1", "wait 1");
        // One notch forward: 16 − 5 = 11.
        Assert.Equal(z + 11, camera.position.z, 1);
        game.Run("repeat 2 scroll 1", "wait 1");
        // Two more would give 1, below the 3.5 limit (1.5 + 2), so it stops at 3.5.
        Assert.Equal(z + 3.5f, camera.position.z, 2);
        game.Run("repeat 5 scroll -1", "wait 1");
        // Five notches back give 3.5 + 25, clamped to 21.5 (1.5 + 20).
        Assert.Equal(z + 21.5f, camera.position.z, 2);
        game.Run("scroll 1", "wait 1");
        // Zooming resumes from the clamped distance: 21.5 − 5 = 16.5.
        Assert.Equal(z + 16.5f, camera.position.z, 1);
    }

    [Fact]
    public void DestroyAsksFirstThenRemovesThePlanetAndShrinksItInTheVortex()
    {
        using var game = Bake(TemperatureRange.Warm, "Stone");
        game.Run("click DestroyButton", "wait 0.2");
        Assert.True(Game.Find("ConfirmationBox").activeSelf);
        // Refusing closes the box and leaves the saved planet and its scale of 3.
        game.Run("click No", "wait 0.2");
        Assert.Null(GameObject.Find("ConfirmationBox"));
        Assert.Single(XDocument.Parse(game.DataFile("PlayerPlanet")).Descendants("Planet"));
        Assert.Equal(3, Planet().transform.localScale.x);
        game.Run("click DestroyButton", "wait 0.2", "click Yes", "wait 0.5");
        // Confirming removes the planet from the save at once and starts the vortex.
        Assert.Empty(XDocument.Parse(game.DataFile("PlayerPlanet")).Descendants("Planet"));
        Assert.True(Game.Find<ParticleSystem>("Vortex").isPlaying);
        // Part-way through, the scale has dropped below its start of 3.
        Assert.InRange(Planet().transform.localScale.x, 0.01f, 2.9f);
        Assert.Null(GameObject.Find("DestroyButton"));
        game.Run("wait 2");
        // After the shrink the Hexasphere object is gone.
        Assert.Null(GameObject.Find("Hexasphere"));
    }

    [Fact]
    public void BackButtonBringsCameraAndUtensilsBackAndReloadsThroughTheLoadingScreen()
    {
        using var game = Bake(TemperatureRange.Warm, "Stone");
        game.Run("click BackButton", "wait 2");
        // The camera returns to its first-scene pose.
        Assert.True(Camera.main.transform.position == new Vector3(0, 3, 10) && Camera.main.transform.eulerAngles == new Vector3(15, 180, 0));
        Assert.False(TransitionManager.SINGLETON.ButtonToDisable.activeSelf || TransitionManager.SINGLETON.UIToDisable.activeSelf);
        var loader = Game.Find<LevelLoader>("LevelLoader");
        while (!loader.SplashScreen.gameObject.activeSelf) game.Run("wait 0");
        Assert.Equal(1, UtensilTransition.SINGLETON.transform.localScale.x);
        var slider = new List<float>();
        var text = new List<string>();
        // Compares with Unity's overloaded null check, which becomes true once the loader object
        // is destroyed; until then one slider value and one text are recorded per frame.
        while (loader != null)
        {
            slider.Add(loader.Slider.value);
            text.Add(loader.progressText.text);
            game.Run("wait 0");
        }
        // Progress never goes down, is read at least twice and passes 0.3 before the loader goes.
        Assert.True(slider.Count >= 2 && slider.SequenceEqual(slider.OrderBy(v => v)) && slider.Last() > 0.3f);
        // The text is the slider value times 100 followed by "%".
        Assert.Equal(slider.Last() * 100 + "%", text.Last());
        Assert.Contains("Sand", Game.Find("IngredientBoard").transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void TileSharesAddUpToEveryTileAndLiquidAloneIsSeeThroughWithoutAtmosphere()
    {
        // 3 earth, 1 stone, 3 water: 42%, 14%, 42% of 252 rounded down, the 7 left dealt in turn.
        using (var game = Bake(TemperatureRange.Warm, "Earth", "Earth", "Earth", "Stone", "Water", "Water", "Water"))
        {
            var tiles = Planet().tiles;
            // The three counts add up to the 252 tiles.
            Assert.Equal(new[] { 107, 37, 108 }, new[] { "Earth", "Stone", "LiquidMix" }.Select(n => tiles.Count(t => t.Ingredient.Name == n)));
            Assert.Equal(252, tiles.Length);
        }
        using (var game = Bake(TemperatureRange.Warm, "Water"))
        {
            // Water alone makes the planet see-through at 0.8, with no atmosphere because there is
            // no gas.
            Assert.True(Planet().transparent);
            Assert.Equal(0.8f, Planet().transparencyTiles, 3);
            Assert.False(Planet().transform.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void WeatherNeedsItsTemperatureSolidsLiquidsAndGases()
    {
        // Water freezes when cold: snow needs it solid, with air; without air no weather comes.
        using (var game = Bake(TemperatureRange.Cold, "Water", "Air"))
        {
            Assert.Equal(new[] { "Snow" }, Spawned());
            // Frozen water shows as white tiles.
            Assert.Contains(Planet().tiles, t => t.color == Color.white);
        }
        using (var game = Bake(TemperatureRange.Cold, "Water")) Assert.Empty(Spawned());
        // Ash storm needs hot, with a solid and a gas (fire), and does not appear when warm.
        using (var game = Bake(TemperatureRange.Hot, "Stone", "Fire")) Assert.Equal(new[] { "AshStorm" }, Spawned());
        using (var game = Bake(TemperatureRange.Warm, "Stone", "Fire")) Assert.Empty(Spawned());
    }

    [Fact]
    public void PlantsNeedTheirTemperatureReagentsAndWeather()
    {
        using (var game = Bake(TemperatureRange.Warm, "Water", "Air")) Assert.Contains("WaterLily", Spawned());
        // Without air, water alone grows no water lily.
        using (var game = Bake(TemperatureRange.Warm, "Water")) Assert.DoesNotContain("WaterLily", Spawned());
        using (var game = Bake(TemperatureRange.Warm, "Sand")) Assert.Empty(Spawned());
    }

    [Fact]
    public void AnimalsNeedTheirPlantsAndTechnologiesTheirAnimals()
    {
        // Without water no grass grows, so no rabbit comes and no hut is built.
        using (var game = Bake(TemperatureRange.Warm, "Earth", "Air")) Assert.Empty(Spawned());
        // Hot sand gives a cactus and then a lizard, with no weather.
        using (var game = Bake(TemperatureRange.Hot, "Sand")) Assert.Equal(new[] { "Cactus", "Lizard" }, Spawned());
        // Water alone gives fish and boat.
        using (var game = Bake(TemperatureRange.Warm, "Water")) Assert.Equal(new[] { "Fish", "Boat" }, Spawned());
    }
}
