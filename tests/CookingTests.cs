/*
 * Phase-1 cooking tests cover the utensil carousel, moving reagents between board and bowls, the
 * recipe panel, and the four mini-games with their graded results. Each test builds a Game from a
 * command script, runs more commands, and asserts on singletons, Names lists, the cursor and saved
 * data after a reload. SunOn and SunOff drag the sun between two points, Select presses a utensil
 * and waits, and Stir builds one repeated back-and-forth mouse move. MortarSet reads which zones
 * the last round of mortar particles asked for, and PlayMortar uses it to answer every round until
 * the mortar challenge ends. PlayMortar is internal, so other test classes can play the mortar
 * too.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class CookingTests
{
    /// <summary>
    /// Dropping the sun on PointTwo puts the tajine on heat, which the tajine test checks through
    /// IsCooking; dropping it on PointOne takes it off.
    /// </summary>
    static readonly string[] SunOn = { "point Sun", "press", "point PointTwo", "release" };
    static readonly string[] SunOff = { "point Sun", "press", "point PointOne", "release" };

    /// <summary>
    /// The wait lets the carousel finish turning; the carousel test expects Moving to be false
    /// afterwards.
    /// </summary>
    static string[] Select(string utensil) { return new[] { "point " + utensil, "press", "release", "wait 2" }; }
    /// <summary>
    /// One repeat command holds two moves separated by ';', so the mouse goes back and forth by
    /// pixels each time. For example, Stir(30, 200) makes 400 moves of 30 pixels.
    /// </summary>
    static string[] Stir(int pixels, int times) { return new[] { "repeat " + times + " mouse 880 540; mouse " + (880 + pixels) + " 540" }; }

    /// <summary>The zones of the particles shown since the last answer, fakes left out.</summary>
    static List<string> MortarSet()
    {
        // The children are kept in order. answered is -1 when no feedback has been shown yet, so
        // Skip(0) keeps every child.
        var shown = Game.Find("Mortar").transform.Cast<Transform>().ToList();
        int answered = shown.FindLastIndex(t => t.name == "Feedback(Clone)");
        // Only sparkles in GoodFXColor count; the others are fakes. An x above 0.1 maps to
        // LeftZone, below -0.1 to RightZone, and anything else to MiddleZone. For example, x = 0.3
        // gives LeftZone.
        return shown.Skip(answered + 1)
            .Where(t => t.name == "Sparkle(Clone)" && t.GetComponent<ParticleSystem>().main.startColor.color == MortarChallenge.SINGLETON.GoodFXColor)
            .Select(t => t.localPosition.x > 0.1f ? "LeftZone" : t.localPosition.x < -0.1f ? "RightZone" : "MiddleZone").ToList();
    }

    /// <summary>A zone other than the first of <paramref name="set"/>: a mistake.</summary>
    static string WrongZone(List<string> set) { return new[] { "LeftZone", "MiddleZone", "RightZone" }.First(z => z != set[0]); }

    /// <summary>Answers each set as shown, the first <paramref name="mistakes"/> sets with a wrong zone.</summary>
    internal static void PlayMortar(Game game, int mistakes)
    {
        // Each round waits 3.5 for its set to be shown. The post-decrement makes mistakes = 3
        // answer three rounds wrongly, one click each, before the rest are answered in the order
        // shown. WrongZone reads set[0], so each set must hold at least one good particle.
        while (MortarChallenge.SINGLETON != null)
        {
            game.Run("wait 3.5");
            var set = MortarSet();
            if (mistakes-- > 0) game.Run("click " + WrongZone(set));
            else game.Run(set.Select(z => "click " + z).ToArray());
        }
    }

    [Fact]
    public void CarouselTurnsTheClickedUtensilToTheFrontAndShowsItsBowl()
    {
        using var game = new Game("load 2");
        // After loading, the mortar is selected and stands at the front, at (0, 0, 3).
        Assert.Same(MortarUtensil.SINGLETON, Utensil.SELECTEDUTENSIL);
        Assert.Equal(new Vector3(0, 0, 3), MortarUtensil.SINGLETON.transform.position);
        // The debug keys unlock and reload; the cube without the tajine leaves a gap in the IDs.
        game.Run("key Alpha2", "key Alpha3");
        Assert.Equal(new[] { "Mortar", "Pot", "MysticCube" }, UtensilManager.SINGLETON.Utensils.Select(u => u.Name));
        game.Run("key Alpha1");
        game.Run(Select("Pot"));
        Assert.Same(PotUtensil.SINGLETON, Utensil.SELECTEDUTENSIL);
        Assert.False(UtensilManager.SINGLETON.Moving);
        // After Select the turn is finished, and the pot stands within 0.01 of the front spot,
        // with only its own bowl panel shown.
        Assert.True((PotUtensil.SINGLETON.transform.position - new Vector3(0, 0, 3)).magnitude < 0.01f);
        Assert.Equal(new[] { "PotPanel" }, Names("UtensilBowls"));
    }

    [Fact]
    public void BoardReagentsGoIntoTheBowlAndBackByClickOrDrag()
    {
        using var game = new Game("load 2");
        Assert.Equal(new[] { "Air", "Earth", "Fire", "Stone", "Water" }, Names("IngredientBoard"));
        // The mortar bowl keeps only the newest of the two, so Stone is dropped for Earth.
        // Clicking a bowl item sends it back, and a drag puts Stone in.
        game.Run("click Stone", "click Earth");
        Assert.Equal(new[] { "Earth" }, Names("MortarBowl"));
        game.Run("click MortarBowl/Earth", "drag Stone MortarBowl");
        Assert.Equal(new[] { "Stone" }, Names("MortarBowl"));
        game.Run("drag MortarBowl/Stone IngredientBoard");
        Assert.Empty(Names("MortarBowl"));
        Assert.Equal(new[] { "Air", "Earth", "Fire", "Stone", "Water" }, Names("IngredientBoard"));
    }

    [Fact]
    public void BowlHoldsMaxIngredientsEachOnceDroppingTheOldest()
    {
        using var game = new Game("load 2", "key Alpha1");
        game.Run(Select("Tajine"));
        // Water stays single in the bowl, whether clicked twice or dragged onto its own bowl. A
        // third reagent drops the oldest one, Water, leaving Earth and Fire.
        game.Run("click Water", "click Water", "drag TajineBowl/Water TajineBowl");
        Assert.Equal(new[] { "Water" }, Names("TajineBowl"));
        game.Run("click Earth", "click Fire");
        Assert.Equal(new[] { "Earth", "Fire" }, Names("TajineBowl"));
    }

    [Fact]
    public void RecipePanelShowsTheHoveredReagentAndLocksOnRightClick()
    {
        using var game = new Game("load 2", "key O", "hover Water");
        var panel = RecipePanelHandler.SINGLETON;
        // The panel shows the name and description in upper case, with two recipe rows active and
        // the "and more" marker shown.
        Assert.Equal("WATER", panel.RecipeName.text);
        Assert.Equal("WET, CLEAR AND READY TO FLOW.", panel.RecipeDescription.text);
        Assert.Equal(2, panel.RecipeGOs.Count(r => r.gameObject.activeSelf));
        Assert.True(panel.AndMore.activeSelf);
        // A right click locks the panel on Water, so hovering Earth keeps WATER; a second right
        // click unlocks it.
        game.Run("rclick Water", "hover Earth");
        Assert.Equal("WATER", panel.RecipeName.text);
        game.Run("rclick Water", "hover Earth");
        Assert.Equal("EARTH", panel.RecipeName.text);
        game.Run("leave");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void MortarWithoutMistakeGivesGodlyAndNormalResultsKeptInTheData()
    {
        using var game = new Game("load 2", "click Stone", "click Use");
        Assert.True(MortarChallenge.SINGLETON != null);
        PlayMortar(game, 0);
        // With no mistakes the list holds the godly result and the normal one, and GodlySeen
        // becomes 1.
        Assert.Equal(new[] { "Godly Sand", "Sand" }, Names("MortarResultList"));
        Assert.Equal(1, PlayerPrefs.GetInt("GodlySeen"));
        game.Run("click MortarResultList/Godly Sand");
        Assert.Contains("Godly Sand", Names("IngredientBoard"));
        game.Run("load 2");
        // After the reload the board holds both Sand and Godly Sand, though only Godly Sand was
        // clicked, and the Sand recipe shows its perfect result.
        Assert.Equal(new[] { "Air", "Earth", "Fire", "Sand", "Godly Sand", "Stone", "Water" }, Names("IngredientBoard"));
        Assert.Contains(RecipeDBLoader.SINGLETON.GetAllUnlockedRecipes(), r => r.ResultName == "Sand" && r.PerfectResultVisible);
    }

    [Fact]
    public void MortarWithSomeMistakesGivesTheNormalResultAndWithTooManyTheFailedMix()
    {
        // Alpha2, Earth and Use start the mortar. The wait shows the first set, and the mouse move
        // at 960 540 brings the pestle into the band.
        using var game = new Game("load 2", "key Alpha2", "click Earth", "click Use", "wait 3.5", "mouse 960 540", "wait 0.1");
        var shown = MortarSet();
        // The pestle in the band hides the cursor; another utensil selected shows it again.
        Assert.False(Cursor.visible);
        game.Run(Select("Pot"));
        Assert.True(Cursor.visible);
        game.Run(Select("Mortar"));
        // A tap (here the one mistake) bounces the pestle down and back to where it was.
        var pestle = MortarUtensil.SINGLETON.Pestle.transform;
        var top = pestle.position;
        // Clicking a wrong zone counts as the one mistake for this round; the pestle is checked
        // below its top 0.1 later and back in place after 0.4 more.
        game.Run("click " + WrongZone(shown), "mouse 5 5", "wait 0.1");
        Assert.True(pestle.position.y < top.y - 0.1f);
        game.Run("wait 0.4");
        Assert.Equal(top, pestle.position);
        PlayMortar(game, 0);
        // With one mistake the result is Dust only, with no godly result; with three mistakes it
        // is Crushed Mess, which is still saved to the board.
        Assert.Equal(new[] { "Dust" }, Names("MortarResultList"));
        game.Run("click Earth", "click Use");
        PlayMortar(game, 3);
        Assert.Equal(new[] { "Crushed Mess" }, Names("MortarResultList"));
        game.Run("load 2");
        Assert.Contains("Crushed Mess", Names("IngredientBoard"));
    }

    [Fact]
    public void TajineCooksWhileTheSunIsOnItAndEndsPerfectOffHeat()
    {
        using var game = new Game("load 2", "key Alpha1");
        game.Run(Select("Tajine"));
        game.Run("click Water");
        game.Run(SunOn);
        Assert.True(MovingSun.SINGLETON.IsCooking);
        // Six steps on heat bring the challenge; taking the tajine off heat then gives both Godly
        // Steam and Steam.
        game.Run("wait 6");
        Assert.True(TajineChallenge.SINGLETON != null);
        game.Run(SunOff);
        game.Run("wait 0.1");
        Assert.Equal(new[] { "Godly Steam", "Steam" }, Names("PanResultList"));
    }

    [Fact]
    public void TajineUndercooksPastTheCoolDownAndBurnsPastTheBurningTimer()
    {
        using var game = new Game("load 2", "key Alpha1");
        game.Run(Select("Tajine"));
        game.Run("click Water");
        game.Run(SunOn);
        // One on, five off, then two on again gives only Steam. The second batch, eleven on, gives
        // Burnt Mess.
        game.Run("wait 1");
        game.Run(SunOff);
        game.Run("wait 5");
        game.Run(SunOn);
        game.Run("wait 2");
        game.Run(SunOff);
        game.Run("wait 0.1");
        Assert.Equal(new[] { "Steam" }, Names("PanResultList"));
        game.Run("click Water");
        game.Run(SunOn);
        game.Run("wait 11");
        game.Run(SunOff);
        game.Run("wait 0.1");
        Assert.Equal(new[] { "Burnt Mess" }, Names("PanResultList"));
    }

    [Fact]
    public void PotStirredInTheSpeedBandLongEnoughIsPerfect()
    {
        using var game = new Game("load 2", "key Alpha2");
        game.Run(Select("Pot"));
        game.Run("click Air", "click Use");
        // Two hundred repetitions at 30 pixels each give Godly Mist.
        game.Run(Stir(30, 200));
        Assert.Equal(new[] { "Godly Mist" }, Names("PotResultList"));
    }

    [Fact]
    public void PotGradesBySpeedBandAndTimeInIt()
    {
        using var game = new Game("load 2", "key Alpha2");
        game.Run(Select("Pot"));
        // A still spoon reads nothing, yet the time runs out: no time in the band fails.
        game.Run("click Air", "click Use", "wait 7");
        Assert.True(PotChallenge.SINGLETON == null);
        Assert.Equal(new[] { "Soggy Mess" }, Names("PotResultList"));
        // Another utensil selected stops the clock and shows the cursor; back on the pot it goes on.
        game.Run("click Air", "click Use", "mouse 900 540", "wait 0.1");
        Assert.False(Cursor.visible);
        game.Run(Select("Mortar"));
        Assert.True(Cursor.visible);
        // While the mortar is selected, seven steps pass and the pot challenge is still alive.
        // Back on the pot, seven more end it.
        game.Run("wait 7");
        Assert.True(PotChallenge.SINGLETON != null);
        game.Run(Select("Pot"));
        game.Run("wait 7");
        Assert.True(PotChallenge.SINGLETON == null);
        // Over NormalTime in the band but under SuperTime: success.
        game.Run("click Air", "click Use");
        // Seventy-five repetitions at 30 pixels, then 120 at 5 pixels, give plain Mist.
        game.Run(Stir(30, 75));
        game.Run(Stir(5, 120));
        Assert.Equal(new[] { "Mist" }, Names("PotResultList"));
        // Frames over MaxMixingSpeed are mistakes, which rule out perfect.
        game.Run("click Air", "click Use");
        // A hundred-pixel swings come after the steady stirring; the result is Mist, not Godly
        // Mist.
        game.Run(Stir(30, 150));
        game.Run(Stir(100, 40));
        Assert.Equal(new[] { "Mist" }, Names("PotResultList"));
        // Past the top band the game ends at once, graded as it stands, and lets the spoon go.
        game.Run("click Air", "click Use", "mouse 700 540", "mouse 1200 540", "wait 0.1");
        Assert.True(PotChallenge.SINGLETON == null);
        Assert.Equal(new[] { "Soggy Mess" }, Names("PotResultList"));
        Assert.Empty(PotUtensil.SINGLETON.SelectedReagents);
        Assert.Equal(PotUtensil.SINGLETON.InitialSpoonPosition, PotUtensil.SINGLETON.Spoon.transform.localPosition);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void MysticCubeButtonsClickedBeforeTheSuperTimerArePerfect()
    {
        using var game = new Game("load 2", "key Alpha3");
        game.Run(Select("MysticCube"));
        // One step after Use the buttons cannot be checked yet; after 1.5 more the camera is near
        // (-0.5, 6, 8.8).
        game.Run("click Air", "click Use", "wait 1");
        Assert.False(MysticCubeChallenge.SINGLETON.CanCheck);
        game.Run("wait 1.5");
        Assert.True((Camera.main.transform.position - new Vector3(-0.5f, 6, 8.8f)).magnitude < 0.05f);
        int buttons = SpawnButon.SINGLETON.spawnAmount;
        // The spawned buttons are addressed as CubeButton(Clone)#1 up to #spawnAmount, each
        // pressed and released.
        for (int i = 1; i <= buttons; i++) game.Run("point CubeButton(Clone)#" + i, "press", "release");
        game.Run("wait 0.5");
        Assert.Equal(new[] { "Godly Ether", "Ether" }, Names("CubeResultList"));
        // After the result the camera is back at its default (0, 3, 10).
        Assert.Equal(new Vector3(0, 3, 10), Camera.main.transform.position);
    }

    [Fact]
    public void MysticCubeTimersGiveSuccessAfterTheSuperTimerAndFailAtTheNormalOne()
    {
        using var game = new Game("load 2", "key Alpha3");
        game.Run(Select("MysticCube"));
        // Pressing every button after 13 steps gives only Ether. After 20 steps the challenge is
        // still running, and 2 more end it as Warped Mess, which the reload shows on the board.
        game.Run("click Air", "click Use", "wait 13");
        int buttons = SpawnButon.SINGLETON.spawnAmount;
        for (int i = 1; i <= buttons; i++) game.Run("point CubeButton(Clone)#" + i, "press", "release");
        game.Run("wait 0.5");
        Assert.Equal(new[] { "Ether" }, Names("CubeResultList"));
        game.Run("click Air", "click Use", "wait 20");
        Assert.True(MysticCubeChallenge.SINGLETON != null);
        game.Run("wait 2");
        Assert.Equal(new[] { "Warped Mess" }, Names("CubeResultList"));
        game.Run("load 2");
        Assert.Contains("Warped Mess", Names("IngredientBoard"));
    }

    [Fact]
    public void UseWithoutReactionGivesABadReactionAndWithAnEmptyBowlNothing()
    {
        // Use with an empty bowl starts no challenge and gives no result.
        using var game = new Game("load 2", "click Use");
        Assert.True(MortarChallenge.SINGLETON == null);
        Assert.Empty(Names("MortarResultList"));
        // Air has no mortar reaction, so Use gives Bad Reaction and empties the bowl; clicking
        // that result removes it from the list.
        game.Run("click Air", "click Use");
        Assert.Equal(new[] { "Bad Reaction" }, Names("MortarResultList"));
        Assert.Empty(Names("MortarBowl"));
        game.Run("click Bad Reaction");
        Assert.Empty(Names("MortarResultList"));
    }
}
