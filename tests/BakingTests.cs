/*
 * Baking-phase tests drive a Game built from a script of commands: loads, clicks, drags, key
 * presses and waits. Each test then runs more commands with Run and asserts on scene singletons,
 * UI labels, material values, the camera and the saved XML data. Shared scripts and readers keep
 * the tests short: ToMixer and MakeDough are fixed command lists, Count and Fill read a reagent's
 * mixer label and fluid level, Drag builds a press, move and release between the hot and cold
 * tracks, and SavedPlanet reads the planet database back from disk. Each test holds its Game in a
 * using declaration, so the game is disposed when the test ends, and one test rewrites data files
 * through DataFile and WriteData before loading.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BakingTests
{
    /// <summary>
    /// The first test splits these nine into one and eight: one step after the click the scene
    /// index is already 1, and eight more reach the mixer's phase-2 placement and UI.
    /// </summary>
    static readonly string[] ToMixer = { "click Mixer", "wait 9" };
    /// <summary>
    /// Five steps after the click are enough for the dough to settle near PlanetPositionPhase3, as
    /// the dough test checks within 0.5.
    /// </summary>
    static readonly string[] MakeDough = { "click CreateDoughButton", "wait 5" };

    /// <summary>
    /// The label reads "count / 3" in these tests, for example "1 / 3" after one click on Water.
    /// </summary>
    static string Count(string reagent) { return Game.Find<Text>("MixerIngredients/" + reagent + "/NumberOfItemsText").text; }
    /// <summary>
    /// The value comes from the fluid object named after the reagent, such as "Water
    /// LiquidControl". In the stub, reading .material gives the renderer's own copy, made once from
    /// its shared material. GetFloat gives 0 for a name that was never set.
    /// </summary>
    static float Fill(string reagent) { return Game.Find<FluidControl>(reagent + " LiquidControl").MeshRenderer.material.GetFloat("_FillAmount"); }
    static float ScreenX(Vector3 p) { return Camera.main.WorldToScreenPoint(p).x; }

    /// <summary>Drags the dough to the fraction <paramref name="f"/> of the way from the hot track's end to the cold one's, on screen.</summary>
    static string[] Drag(float f)
    {
        // When f is 0 the target x is the hot track's screen x, when f is 1 it is the cold
        // track's, and 0.5 is halfway. Values such as -1 and 2 lie past the ends. The y stays at
        // the hot track's screen y.
        var hot = Camera.main.WorldToScreenPoint(TrackAroundTheSun.HOTTRACK.OfficialPosition);
        float x = hot.x + f * (ScreenX(TrackAroundTheSun.COLDTRACK.OfficialPosition) - hot.x);
        // The invariant culture writes x with a dot, whatever the machine's locale, so the command
        // text parses the same everywhere. The y is truncated to an int.
        return new[] { "point Dough(Clone)", "press", "mouse " + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (int)hot.y, "release" };
    }

    static XMLPlayerPlanet SavedPlanet(int id, out int system)
    {
        // The database is read from the game's Resources folder on disk, so it sees what the
        // baking step just saved.
        var data = PlayerPlanetDBContainer.Load(Application.dataPath + "/Resources/XMLData/PlayerPlanetDatabase/PlayerPlanetDatabase.xml");
        // This is the index of the first solar system that holds a planet with the ID, or -1 when
        // none does; the planet returned in that case is null.
        system = data.SolarSystems.FindIndex(s => s.Planets.Exists(p => p.ID == id));
        return system < 0 ? null : data.SolarSystems[system].Planets.Find(p => p.ID == id);
    }

    [Fact]
    public void MixerClickShrinksTheUtensilsTurnsTheCameraAndPassesTheReagentsDown()
    {
        // One step after the click the scene has already switched, and the reagents have moved
        // from the ingredient board to the baking board.
        using var game = new Game("load 2", "click Mixer", "wait 1");
        Assert.Equal(1, ChangeScene.SINGLETON.CurrentScene);
        Assert.Equal(new[] { "Air", "Earth", "Fire", "Stone", "Water" }, Names("BakingBoard"));
        Assert.Empty(Names("IngredientBoard"));
        game.Run("wait 8");
        // This is checked to four decimals after the remaining eight steps.
        Assert.Equal(0.00681f, UtensilTransition.SINGLETON.transform.localScale.x, 4);
        Assert.Equal(MixerMovement.SINGLETON.Phase2Placement.transform.position, MixerMovement.SINGLETON.transform.position);
        Assert.True(Game.Find("Phase2UI").activeInHierarchy);
        // The camera looks at the mixer, tilted 15 degrees up.
        var toMixer = MixerMovement.SINGLETON.transform.position - Camera.main.transform.position;
        // Atan2 of the negated height and depth gives the camera's downward pitch toward the
        // mixer, from which the 15 degrees are taken off. For example, a mixer 10 below and 10 in
        // front (toMixer = (0, -10, -10)) gives atan2(10, 10) = 45, so the pitch is 30.
        float pitch = Mathf.Atan2(-toMixer.y, -toMixer.z) * 180 / Mathf.PI - 15;
        Assert.True(new Vector3(pitch, 180, 0) == Camera.main.transform.eulerAngles);
    }

    [Fact]
    public void MixerClickDuringAMiniGameChangesNothing()
    {
        // Alpha1, Stone and Use start the mortar mini-game before the mixer is clicked, so the
        // asserts expect scene 0, the default camera at (0, 3, 10) and utensils at scale 1.
        using var game = new Game("load 2", "key Alpha1", "click Stone", "click Use", "click Mixer", "wait 3");
        Assert.Equal(0, ChangeScene.SINGLETON.CurrentScene);
        Assert.Equal(new Vector3(0, 3, 10), Camera.main.transform.position);
        Assert.Equal(1, UtensilTransition.SINGLETON.transform.localScale.x);
        Assert.True(UtensilManager.SINGLETON.canDo);
    }

    [Fact]
    public void ReagentsFillTheMixerByClickAndPlusMinusUpToTheSlotsAndTheLayersFollow()
    {
        using var game = new Game("load 2");
        game.Run(ToMixer);
        // Before any reagent is in the mixer, the dough button is inactive; it is reached through
        // the mixer's own children.
        Assert.False(Game.Find("Mixer").transform.Find("FluidManager/CreateDoughButton").gameObject.activeSelf);
        game.Run("click Water");
        Assert.Equal("1 / 3", Count("Water"));
        Assert.True(Game.Find("CreateDoughButton").activeInHierarchy);
        // The plus button brings Water to two portions. Stone is left out because only two slots
        // exist; the slot test raises this to three. Names lists the newest reagent first.
        game.Run("click Water/PlusButton", "click Earth", "click Stone", "wait 2");
        Assert.Equal(new[] { "Earth", "Water" }, Names("MixerIngredients"));
        Assert.Equal("2 / 3", Count("Water"));
        // Layers stack: 2 then 2 + 1 portions of 2 slots x 3, between empty 5.1 and full -4.1.
        Assert.Equal(5.1f - 9.2f * 2 / 6, Fill("Water"), 3);
        Assert.Equal(5.1f - 9.2f * 3 / 6, Fill("Earth"), 3);
        // Minus on Earth's single portion removes it from the mixer and destroys its fluid object,
        // so the name lookup throws.
        game.Run("click Earth/MinusButton", "wait 2");
        Assert.Equal(new[] { "Water" }, Names("MixerIngredients"));
        Assert.ThrowsAny<System.Exception>(() => Game.Find("Earth LiquidControl"));
    }

    [Fact]
    public void DoughButtonHidesWhenTheLastReagentIsDraggedOutOrTakenByMinus()
    {
        using var game = new Game("load 2");
        game.Run(ToMixer);
        // Dragging the only reagent back to the baking board must hide the button, just as
        // removing it with minus does below.
        game.Run("click Water", "drag MixerIngredients/Water BakingBoard");
        Assert.Empty(Names("MixerIngredients"));
        Assert.False(SelectIngredientToBakeButtonHandler.SINGLETON.CreateDoughButton.activeSelf);
        game.Run("click Earth", "click Earth/MinusButton");
        Assert.Empty(Names("MixerIngredients"));
        Assert.False(SelectIngredientToBakeButtonHandler.SINGLETON.CreateDoughButton.activeSelf);
    }

    [Fact]
    public void BackButtonReturnsCameraMixerUtensilsAndReagentsWithEmptyBowls()
    {
        using var game = new Game("load 2", "key Alpha1", "click Stone", "point Tajine", "press", "release", "wait 2", "click Water");
        Assert.Equal(new[] { "Stone" }, MortarUtensil.SINGLETON.SelectedReagents.Select(r => r.Name));
        game.Run(ToMixer);
        game.Run("click Water", "click BackToPhase1", "wait 22");
        Assert.Equal(0, ChangeScene.SINGLETON.CurrentScene);
        Assert.True(new Vector3(15, 180, 0) == Camera.main.transform.eulerAngles);
        Assert.Equal(MixerMovement.SINGLETON.Phase1Placement.transform.position, MixerMovement.SINGLETON.transform.position);
        Assert.Equal(1, UtensilTransition.SINGLETON.transform.localScale.x);
        Assert.Equal(new[] { "Air", "Earth", "Fire", "Stone", "Water" }, Names("IngredientBoard"));
        Assert.Empty(Names("BakingBoard"));
        // Both earlier bowls, the mortar's Stone and the tajine's Water, are expected to be empty
        // after the return, along with the Water put in the mixer.
        Assert.All(UtensilManager.SINGLETON.Utensils, u => Assert.Empty(u.SelectedReagents));
        Assert.False(SelectIngredientToBakeButtonHandler.SINGLETON.CreateDoughButton.activeInHierarchy);
    }

    [Fact]
    public void DoughRisesFromTheMixerSettlesBetweenTheTracksAndTakesTheTemperatureOfItsThird()
    {
        using var game = new Game("load 2");
        game.Run(ToMixer);
        game.Run("click Water", "click CreateDoughButton");
        var dough = Dough.SINGLETON;
        var confirm = SelectIngredientToBakeButtonHandler.SINGLETON.ConfirmButton.gameObject;
        // The dough starts more than 15 above the mixer, and the confirm button stays hidden until
        // the dough is first dragged.
        Assert.True(dough.transform.position.y > MixerMovement.SINGLETON.transform.position.y + 15);
        Assert.False(confirm.activeInHierarchy);
        Assert.Equal(2, ChangeScene.SINGLETON.CurrentScene);
        Assert.All(new[] { TrackAroundTheSun.HOTTRACK, TrackAroundTheSun.WARMTRACK, TrackAroundTheSun.COLDTRACK }, t => Assert.True(t.LineRenderer.enabled));
        game.Run("wait 5");
        Assert.True(Vector3.Distance(dough.transform.position, Game.Find("PlanetPositionPhase3").transform.position) < 0.5f);
        Assert.True(new Vector3(21, 180, 0) == Camera.main.transform.eulerAngles);
        // Pressing at the confirm button while it is hidden still leaves the dough at its starting
        // Warm temperature.
        game.Run("point ConfirmButton", "press", "release");
        Assert.Equal(TemperatureRange.Warm, dough.Temperature);
        // Dragging past the hot end gives Hot and a red material, and shows the confirm button 5
        // units below the dough.
        game.Run(Drag(-1));
        Assert.Equal(TemperatureRange.Hot, dough.Temperature);
        Assert.Equal(Color.red, dough.GetComponent<Renderer>().material.color);
        Assert.True(confirm.activeInHierarchy);
        Assert.Equal(dough.transform.position - new Vector3(0, 5, 0), confirm.transform.position);
        // Dragging past the cold end leaves the dough exactly on the cold track's position, not
        // beyond it.
        game.Run(Drag(2));
        Assert.Equal(TemperatureRange.Cold, dough.Temperature);
        Assert.Equal(Color.blue, dough.GetComponent<Renderer>().material.color);
        Assert.Equal(TrackAroundTheSun.COLDTRACK.OfficialPosition, dough.transform.position);
        // The track splits into thirds with borders near 1/3 and 2/3: 0.3 is Hot, 0.36 and 0.64
        // are Warm, and 0.7 is Cold.
        foreach (var (f, t) in new[] { (0.3f, TemperatureRange.Hot), (0.36f, TemperatureRange.Warm), (0.64f, TemperatureRange.Warm), (0.7f, TemperatureRange.Cold) })
        {
            game.Run(Drag(f));
            Assert.Equal(t, dough.Temperature);
        }
    }

    [Fact]
    public void BakingFillsPlanetStatsSavesThePlanetChecksTheObjectivesAndMovesOn()
    {
        using var game = new Game();
        // Objectives 6 (a hot planet) and 9 (a planet with mud) are among the three active ones.
        var checkList = XDocument.Parse(game.DataFile("CheckList"));
        // Every listed objective is marked done, which leaves objectives 6 and 9 open.
        foreach (var o in checkList.Descendants("Objective").Where(o => new[] { "1", "2", "3", "4", "5", "7", "8" }.Contains((string)o.Attribute("ID"))))
            o.Element("Done").Value = "true";
        game.WriteData("CheckList", checkList.ToString());
        // Saved in the current system, the second of two unlocked, after three planets.
        var data = Game.ThreePlanets();
        // All systems are unlocked and the current one is set to 1, so the saved planet should
        // land in system 1.
        game.WriteData("PlayerPlanet", data.Replace("<CurrentSystem>0</CurrentSystem>", "<CurrentSystem>1</CurrentSystem>").Replace("<Unlocked>false</Unlocked>", "<Unlocked>true</Unlocked>"));
        game.Run("load 2", "key I");
        game.Run(ToMixer);
        // The asserts expect two Water portions and one Mud portion. At Hot, Water counts as a
        // gas; the freeze test shows it becomes a solid when cold and a liquid when warm.
        game.Run("click Water", "click Water", "click Mud");
        game.Run(MakeDough);
        // A fraction of 0.1 lies in the hot third.
        game.Run(Drag(0.1f));
        var at = Dough.SINGLETON.transform.position;
        game.Run("click ConfirmButton");
        var stats = PlanetStats.SINGLETON;
        Assert.Equal(TemperatureRange.Hot, stats.Temperature);
        Assert.Equal("Water", stats.Gases.Single().Name);
        Assert.Equal(2, stats.Gases[0].NumberOfReagents);
        Assert.Empty(stats.Liquids);
        var mud = stats.Solids.Single();
        Assert.Equal(("Mud", 1, 0.05f, 0.15f), (mud.Name, mud.NumberOfReagents, mud.MinExtrude, mud.MaxExtrude));
        Assert.Equal(CookingDBLoader.SINGLETON.CookingIngredientCollection().First(r => r.Name == "Mud").Colour, mud.Colour);
        var planet = SavedPlanet(stats.DatabaseID, out int system);
        // The three planets already in the data give this one ID 4.
        Assert.Equal((4, 1, "Hot"), (stats.DatabaseID, system, planet.Temperature));
        // The name is one of eight prefixes, then "wat" or "mud" (the first three letters of one
        // of the two reagents), then one of eight endings.
        Assert.Matches(new Regex("^(Ka|Zor|Ve|Ul|Mi|Tor|Xa|Bel)(wat|mud)(ia|on|us|ara|eth|ix|ora|une)$"), planet.Name);
        var saved = planet.Solids.Single();
        Assert.Equal(("Mud", 1, 0.05f, 0.15f, mud.Colour), (saved.Name, saved.NumberOfReagents, saved.MinExtrude, saved.MaxExtrude, saved.Colour));
        Assert.Empty(planet.Liquids);
        Assert.Equal(("Water", 2), (planet.Gases.Single().Name, planet.Gases[0].NumberOfReagents));
        Assert.InRange(planet.StartY, -300, 99);
        // The checklist is read again after baking, so this reflects what the game saved.
        var done = XDocument.Parse(game.DataFile("CheckList")).Descendants("Objective").Where(o => (string)o.Element("Done") == "true").Select(o => (string)o.Attribute("ID"));
        Assert.Contains("6", done);
        Assert.Contains("9", done);
        game.Run("wait 6");
        Assert.Equal(3, ChangeScene.SINGLETON.CurrentScene);
        Assert.False(SelectIngredientToBakeButtonHandler.SINGLETON.ConfirmButton.gameObject.activeInHierarchy);
        // After six more steps the scene is 3, and the camera stands 10 units in z from where the
        // dough was confirmed.
        Assert.True(at + new Vector3(0, 0, 10) == Camera.main.transform.position);
    }

    [Fact]
    public void CountsStopAtThreeAndNewReagentsAtMixerSlots()
    {
        using var game = new Game("load 2");
        game.Run(ToMixer);
        // Five additions still show "3 / 3", so a reagent's count is capped at three.
        game.Run("repeat 4 click Water", "click Water/PlusButton");
        Assert.Equal("3 / 3", Count("Water"));
        game.Run("click Earth", "click Stone");
        Assert.Equal(new[] { "Earth", "Water" }, Names("MixerIngredients"));
        // The new slot count takes effect on the next click, without a reload. Stone then enters
        // first in the list, and Fire is refused because all three slots are full.
        PlayerPrefs.SetInt("MixerSlots", 3);
        game.Run("click Stone", "click Fire");
        Assert.Equal(new[] { "Stone", "Earth", "Water" }, Names("MixerIngredients"));
    }

    [Fact]
    public void LiquidsFreezeWhenColdAndStayLiquidWhenWarm()
    {
        using var game = new Game("load 2");
        // Both rounds run in the same game, with key R between them. Water dragged to the cold end
        // (1) becomes one solid; dragged halfway (0.5) it becomes one liquid. Neither round gives
        // a gas.
        foreach (var (f, solids, liquids) in new[] { (1f, 1, 0), (0.5f, 0, 1) })
        {
            game.Run(ToMixer);
            game.Run("click Water");
            game.Run(MakeDough);
            game.Run(Drag(f));
            game.Run("click ConfirmButton");
            Assert.Equal((solids, liquids, 0), (PlanetStats.SINGLETON.Solids.Count, PlanetStats.SINGLETON.Liquids.Count, PlanetStats.SINGLETON.Gases.Count));
            game.Run("key R");
        }
    }
}
