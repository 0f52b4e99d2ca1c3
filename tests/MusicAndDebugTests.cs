/*
 * The tests cover the music and the debug keys that the game scene reads. All five tracks keep
 * playing, and the music moves between phases by volume, with a jingle at each change. Sound looks
 * a source up by name in AudioManager, and Playing checks that only the current phase's track is
 * above half volume. The waits let each fade and phase change finish before it is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MusicAndDebugTests
{
    static AudioSource Sound(string name) { return AudioManager.INSTANCE.ReturnAudioSource(name); }

    /// <summary>The track of the phase is above 0.5 and every other track lower.</summary>
    static void Playing(string track)
    {
        foreach (var t in new[] { "Menu", "Phase1", "Phase2", "Phase3", "Phase4" })
        {
            Assert.True(Sound(t).isPlaying);
            if (t == track) Assert.True(Sound(t).volume > 0.5f, t);
            else Assert.True(Sound(t).volume < 0.5f, t);
        }
    }

    [Fact]
    public void EachSceneAndPhaseFadesItsTrackInWithTheTransitionJingles()
    {
        using var game = new Game("click Start", "wait 1");
        Playing("Menu");
        game.Run("click PlayButton", "wait 1");
        Playing("Phase1");
        // Jingle n plays on the move into phase n, and Jingle5 plays on the way back from phase 4.
        game.Run("key I", "key KeypadPlus", "click Mixer");
        Assert.True(Sound("Jingle2").isPlaying);
        game.Run("wait 9");
        Playing("Phase2");
        game.Run("click Water", "click CreateDoughButton");
        Assert.True(Sound("Jingle3").isPlaying);
        game.Run("wait 5");
        Playing("Phase3");
        game.Run("click ConfirmButton");
        Assert.True(Sound("Jingle4").isPlaying);
        game.Run("wait 8");
        Playing("Phase4");
        game.Run("click Phase4UI/BackButton");
        Assert.True(Sound("Jingle5").isPlaying);
        game.Run("load 1", "wait 1");
        Playing("Menu");
    }

    [Fact]
    public void MortarResultsPlayTheirSoundAndTestKeysTheirs()
    {
        using var game = new Game("load 2", "click Stone", "click Use");
        CookingTests.PlayMortar(game, 0);
        Assert.True(Sound("PerfectIngredient").isPlaying);
        game.Run("key Space", "key A");
        Assert.True(Sound("TestSound").isPlaying);
        Assert.True(Sound("Test2").isPlaying);
    }

    [Fact]
    public void MusicToggleMutesEveryTrackAndRestoresTheCurrentOne()
    {
        using var game = new Game("load 2", "wait 1", "key Escape", "click PauseMenu/Settings", "click MusicToggle");
        // The music toggle sets every AudioSource on the transition object to zero; toggling it
        // back restores the current phase's track to 0.5 and leaves the menu track at zero.
        Assert.All(MusiqueTransition.SINGLETON.GetComponents<AudioSource>(), a => Assert.Equal(0, a.volume));
        game.Run("click MusicToggle");
        Assert.Equal(0.5f, Sound("Phase1").volume);
        Assert.Equal(0, Sound("Menu").volume);
    }

    [Fact]
    public void DebugKeysUnlockLockReloadAndValidate()
    {
        using var game = new Game("load 2", "key Alpha2", "key Alpha3");
        // Alpha2 and Alpha3 unlock the Pot and the MysticCube, which are listed after the Mortar.
        Assert.Equal(new[] { "Mortar", "Pot", "MysticCube" }, UtensilManager.SINGLETON.Utensils.Select(u => u.Name));
        int loads = Engine.SceneLoads;
        // R reloads the scene, which shows up as one more scene load.
        game.Run("key R");
        Assert.Equal(loads + 1, Engine.SceneLoads);
        game.Run("key I");
        Assert.Contains("Godly Ice", CookingIngredientBoard.SINGLETON.GetComponentsInChildren<Reagent>().Select(r => r.Name));
        Assert.Contains("Warped Mess", CookingIngredientBoard.SINGLETON.GetComponentsInChildren<Reagent>().Select(r => r.Name));
        game.Run("key O");
        Assert.Equal(RecipeDBLoader.SINGLETON.GetAllRecipes().Count, RecipeDBLoader.SINGLETON.GetAllUnlockedRecipes().Count);

        // Keypad1 and Keypad3 act on the objectives, and after the reload the objective on the
        // first button is no longer active.
        var first = ObjectiveButtonHandler.SINGLETON.Objective1Button.correspondingID;
        game.Run("key Keypad1", "key Keypad3", "load 2");
        Assert.DoesNotContain(first, CheckListDBLoader.SINGLETON.GetActiveObectives().Select(o => o.ID));

        // Alpha0 resets progress: only the Mortar, the five starting ingredients, no unlocked
        // recipes, objectives 1 to 3 and two mixer slots remain.
        game.Run("key Alpha0");
        Assert.Equal(new[] { "Mortar" }, UtensilManager.SINGLETON.Utensils.Select(u => u.Name));
        // The board's names are sorted before the comparison, so the test does not depend on their
        // order on the board.
        Assert.Equal(new[] { "Air", "Earth", "Fire", "Stone", "Water" }, CookingIngredientBoard.SINGLETON.GetComponentsInChildren<Reagent>().Select(r => r.Name).OrderBy(n => n));
        Assert.Empty(RecipeDBLoader.SINGLETON.GetAllUnlockedRecipes());
        Assert.Equal(new[] { 1, 2, 3 }, CheckListDBLoader.SINGLETON.GetActiveObectives().Select(o => o.ID));
        Assert.Equal(2, PlayerPrefs.GetInt("MixerSlots", 0));
    }

    [Fact]
    public void MixerSlotKeysChangeTheSlotsWithoutBound()
    {
        using var game = new Game("load 2", "key KeypadPlus", "key KeypadPlus");
        Assert.Equal(4, PlayerPrefs.GetInt("MixerSlots", 2));
        // Two presses of plus take the slots from 2 to 4, and five presses of minus take them from
        // 4 to -1, so no lower limit holds the count.
        game.Run("key KeypadMinus", "key KeypadMinus", "key KeypadMinus", "key KeypadMinus", "key KeypadMinus");
        Assert.Equal(-1, PlayerPrefs.GetInt("MixerSlots", 2));
    }

    [Fact]
    public void SolarSystemKeysUnlockTheNextSystemAndKeypad6GoesToTheMenu()
    {
        using var game = new Game("load 2", "key G");
        // G unlocks a second solar system, and back in the menu the next-system button is shown.
        Assert.Equal(2, PlayerPlanetDBLoader.SINGLETON.GetSystemArrayLength());
        game.Run("key Keypad6");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Game.Find("NextSystemButton").activeSelf);
    }
}
