/*
 * Each test starts a Game on a fresh temporary copy of the data files, loads scene 1 and calls the
 * loader singletons directly. The utensil loader turns ingredients into reactions and unlocks
 * their results, while the recipe, checklist and planet loaders keep progress. Running "load 1"
 * again makes the loaders read their files anew, so an assertion after it shows the change was
 * written to disk. Ingredient and Collection query the ingredient collection on each call, so they
 * see unlocks made earlier in the same test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the data loaders hold, driven through the loaders the main menu scene creates.
/// </summary>
public class DataTests
{
    static Reagent Ingredient(string name)
    {
        return CookingDBLoader.SINGLETON.CookingIngredientCollection().First(r => r.Name == name);
    }

    static IEnumerable<string> Collection()
    {
        return CookingDBLoader.SINGLETON.CookingIngredientCollection().Select(r => r.Name);
    }

    [Fact]
    public void ReactionFoundWithOneIngredientAgainstNoneAndWithTwoInEitherOrder()
    {
        using var game = new Game("load 1");
        var utensils = UtensilDBLoader.SINGLETON;
        Reagent water = Ingredient("Water"), earth = Ingredient("Earth"), fire = Ingredient("Fire");
        // With one ingredient in the Tajine, Water reacts to Steam, while Earth alone has no
        // reaction and yields null.
        Assert.Equal("Steam", utensils.GetTajineReaction(false, water).Name);
        Assert.Null(utensils.GetTajineReaction(false, earth));
        // Earth with Fire and Fire with Earth both give Lava, so a two-ingredient lookup ignores
        // the order of its arguments.
        Assert.Equal("Lava", utensils.GetTajineReaction(false, earth, fire).Name);
        Assert.Equal("Lava", utensils.GetTajineReaction(false, fire, earth).Name);
        Assert.Equal("Mud", utensils.GetPotReaction(false, earth, water).Name);
    }

    [Fact]
    public void PerfectPathUnlocksBothResultsAndTheRecipeNormalPathLeavesThePerfectHidden()
    {
        using var game = new Game("load 1");
        Assert.DoesNotContain("Sand", Collection());
        // Passing true takes the perfect path: Stone gives Godly Sand, and the names read next
        // show it also unlocked the normal result Sand, which was absent before.
        Assert.Equal("Godly Sand", UtensilDBLoader.SINGLETON.GetMortarReaction(true, Ingredient("Stone")).Name);
        Assert.Equal("Dust", UtensilDBLoader.SINGLETON.GetMortarReaction(false, Ingredient("Earth")).Name);
        var names = Collection().ToList();
        Assert.Contains("Sand", names);
        Assert.Contains("Godly Sand", names);
        Assert.Contains("Dust", names);
        Assert.DoesNotContain("Godly Dust", names);
        var recipes = RecipeDBLoader.SINGLETON.GetAllUnlockedRecipes();
        var sand = recipes.Single(r => r.ResultName == "Sand");
        Assert.True(sand.UtensilVisible && sand.FirstReagentVisible && sand.ResultVisible && sand.PerfectResultVisible);
        var dust = recipes.Single(r => r.ResultName == "Dust");
        Assert.True(dust.UtensilVisible && dust.FirstReagentVisible && dust.ResultVisible);
        Assert.False(dust.PerfectResultVisible);
        Assert.Equal(2, recipes.Count);
    }

    [Fact]
    public void FailedMixAndUtensilUnlockAreStillThereAfterTheFilesAreLoadedAgain()
    {
        using var game = new Game("load 1");
        // Asking for the failed pot result returns Soggy Mess and also unlocks it, as the
        // collection after the reload shows; Burnt Mess was never asked for and stays out.
        Assert.Equal("Soggy Mess", UtensilDBLoader.SINGLETON.GetFailedPotReaction().Name);
        UtensilDBLoader.SINGLETON.UnlockUtensilFromID((int)UtensilEnumElement.MysticCube);
        game.Run("load 1");
        Assert.Contains("Soggy Mess", Collection());
        Assert.DoesNotContain("Burnt Mess", Collection());
        // The utensil file is read straight from disk to show the unlock was saved: MysticCube is
        // marked unlocked, while the untouched Pot is not.
        var file = UtensilDBContainer.Load(Application.dataPath + "/Resources/XMLData/UtensilDatabase/UtensilDatabase.xml");
        Assert.True(file.MysticCube.Unlocked);
        Assert.False(file.Pot.Unlocked);
    }

    [Fact]
    public void ActiveObjectivesAreTheFirstThreeNotDoneAndResetStartsOver()
    {
        using var game = new Game("load 1");
        var checkList = CheckListDBLoader.SINGLETON;
        // Reads the singleton on every call, so after each reload the active list comes from the
        // loader as reloaded from file.
        int[] Active() => CheckListDBLoader.SINGLETON.GetActiveObectives().Select(o => o.ID).ToArray();
        Assert.Equal(new[] { 1, 2, 3 }, Active());
        checkList.CheckObjectives(ObjectiveType.UstensilUse, 1);              // objective 4: not active yet
        // These values complete objectives 2 and 3, so after the reload the first three not done
        // are 1, 4 and 5; 4 is among them because its check came while it was inactive and did not
        // count.
        checkList.CheckObjectives(ObjectiveType.IngredientCreation, 101);
        checkList.CheckObjectives(ObjectiveType.NumberOfIngredients, 8);
        game.Run("load 1");
        Assert.Equal(new[] { 1, 4, 5 }, Active());
        CheckListDBLoader.SINGLETON.ResetObjectives();
        Assert.Equal(new[] { 1, 2, 3 }, Active());
        game.Run("load 1");
        Assert.Equal(new[] { 1, 2, 3 }, Active());
    }

    static XMLPlayerPlanet Planet(string name)
    {
        var planet = new XMLPlayerPlanet { ID = PlayerPlanetDBLoader.SINGLETON.GetNewPlanetID(), Name = name, Temperature = "Warm" };
        planet.Solids = new[] { new XMLPlanetReagent { Name = "Earth", NumberOfReagents = 2, Colour = Color.red } };
        return planet;
    }

    [Fact]
    public void PlanetsSavedRenamedDecoratedAndDestroyedByIdAcrossSystemsWithinTheUnlockedOnes()
    {
        using var game = new Game("load 1");
        var planets = PlayerPlanetDBLoader.SINGLETON;
        planets.SavePlanet(Planet("Kaearia"));
        // With one system unlocked, a forward step stays at system 0. After the unlock, two
        // forward steps end at 1, so stepping stops at the last unlocked system instead of
        // wrapping.
        planets.ChangeSystem(true);
        Assert.Equal(0, planets.GetCurrentSystemID());
        planets.UnlockNewSolarSystem();
        planets.ChangeSystem(true);
        planets.ChangeSystem(true);
        Assert.Equal(1, planets.GetCurrentSystemID());
        planets.SavePlanet(Planet("Zorwatus"));
        planets.SavePlanet(Planet("Veeareth"));
        Assert.Equal(new[] { 2, 3 }, planets.PlanetCollection().Select(p => p.ID));

        // Renaming and decorating take a planet ID and reach planet 1, although it sits in system
        // 0 while system 1 is current. The Hut added as an animal ends up among the Technologies,
        // as the checks after the reload show.
        planets.ChangeName("HOME", 1);
        planets.AddWeatherToPlanet(1, new XMLPlanetWeather { Name = "Rain" });
        planets.AddPlantToPlanet(1, new XMLPlanetDecoration { TileID = 5, Name = "Grass" });
        planets.AddAnimalToPlanet(1, new XMLPlanetDecoration { TileID = 6, Name = "Rabbit" });
        planets.AddAnimalToPlanet(1, new XMLPlanetDecoration { TileID = 7, Name = "Hut" });
        planets.DestroyPlanet(2);
        game.Run("load 1");

        planets = PlayerPlanetDBLoader.SINGLETON;
        Assert.Equal(new[] { 3 }, planets.PlanetCollection().Select(p => p.ID));
        Assert.Equal(2, planets.GetSystemArrayLength());
        planets.ChangeSystem(false);
        planets.ChangeSystem(false);
        var home = Assert.Single(planets.PlanetCollection());
        Assert.Equal("HOME", home.Name);
        Assert.Equal("Rain", home.Weather.Name);
        Assert.Equal(5, Assert.Single(home.Plants).TileID);
        Assert.Equal("Rabbit", Assert.Single(home.Animals).Name);
        Assert.Equal("Hut", Assert.Single(home.Technologies).Name);
        // Planet 2 was destroyed, yet the next ID is 4 and not 2, so the IDs of destroyed planets
        // are not handed out again.
        Assert.Equal(4, planets.GetNewPlanetID());
    }

    [Fact]
    public void GeneratedPlanetNameNeverRepeatsOneInUse()
    {
        using var game = new Game("load 1");
        var reagents = new List<string> { "Water", "Earth" };
        // Seeding with 7 before each call replays the same draws, so a different second name can
        // only come from the first being in use. Saving it upper-cased and comparing without case
        // shows that the in-use check ignores case.
        UnityEngine.Random.InitState(7);
        var first = PlanetNameDBLoader.SINGLETON.GetGoodName(reagents);
        var planet = Planet(first.ToUpper());
        PlayerPlanetDBLoader.SINGLETON.SavePlanet(planet);
        UnityEngine.Random.InitState(7);
        var second = PlanetNameDBLoader.SINGLETON.GetGoodName(reagents);
        Assert.False(string.Equals(first, second, System.StringComparison.OrdinalIgnoreCase));
    }
}
