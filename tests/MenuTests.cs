/*
 * The tests cover the title and main menu: page switching, the play and quit buttons, and options
 * that are stored in PlayerPrefs and applied again on load. Settings are checked after "load 1"
 * reloads the menu, and in one test after Restart starts a new player that keeps its PlayerPrefs
 * in a file in the data folder.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleStartLoadsTheMainMenu()
    {
        using var game = new Game("click Start");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuPagesShowAndHideAndPlayAndQuit()
    {
        using var game = new Game("click Start", "click RecipeBookButton");
        Assert.False(MainMenuManager.SINGLETON.Menu.activeSelf);
        Assert.True(MainMenuManager.SINGLETON.RecipeBook.activeSelf);
        game.Run("click BackButton", "click OptionButton");
        Assert.True(MainMenuManager.SINGLETON.OptionsMenu.activeSelf);
        Assert.False(MainMenuManager.SINGLETON.Menu.activeSelf);
        game.Run("click BackButton");
        Assert.True(MainMenuManager.SINGLETON.Menu.activeSelf);
        Assert.False(MainMenuManager.SINGLETON.OptionsMenu.activeSelf);
        game.Run("click PlayButton");
        // The play button loads the scene at build index 2, which the other tests reach with "load
        // 2"; the quit button sets Engine.QuitRequested, which the test reads.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        game.Run("load 1", "click QuitButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OptionTogglesAreStoredAndReadBackOnReload()
    {
        using var game = new Game("click Start", "click OptionButton", "click TutorialToggle", "click StarsToggle");
        // An unticked toggle stores 0, and the default of 1 passed to GetInt would show if nothing
        // had been stored.
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("StarsOn", 1));
        // The stars stay active right after the toggle and are gone only once the menu loads
        // again, so this setting takes effect on load.
        Assert.True(Game.Find("Stars").activeSelf);
        game.Run("load 1", "click OptionButton");
        Assert.False(Game.Find<Toggle>("TutorialToggle").isOn);
        Assert.False(Game.Find<Toggle>("StarsToggle").isOn);
        Assert.Null(GameObject.Find("Stars"));
        game.Run("click TutorialToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialOn", 1));
    }

    [Fact]
    public void SettingsAndRewardsSurviveARestartOfThePlayer()
    {
        using var game = new Game();
        // Restarting at once makes this session keep its PlayerPrefs in the file in the data
        // folder, so the second Restart starts from what this session wrote.
        game.Restart();
        // KeypadPlus in the game scene raises MixerSlots from 2 to 3, which is why three
        // ingredients fit in the mixer after the restart.
        game.Run("click Start", "click OptionButton", "click TutorialToggle", "click ColorBlindnessButton", "click BackButton", "click OrbitsToggle",
            "click PlayButton", "key KeypadPlus", "load 1", "click QuitButton");
        game.Restart();
        game.Run("click Start", "click OptionButton");
        Assert.False(Game.Find<Toggle>("TutorialToggle").isOn);
        Assert.Equal("PROTANOPIA", MainMenuManager.SINGLETON.ColorBlindnessButtonText.text);
        Assert.False(Game.Find<Toggle>("OrbitsToggle").isOn);
        game.Run("click BackButton", "click PlayButton", "click Mixer", "wait 9", "click Water", "click Earth", "click Stone");
        Assert.Equal(3, FluidManager.SINGLETON.SelectedReagents.Count);
    }

    [Fact]
    public void AlternativeFontReachesEveryTextInactiveOnesIncluded()
    {
        using var game = new Game("click Start", "click OptionButton", "click AlternativeFontToggle");
        var texts = (Text[])Resources.FindObjectsOfTypeAll(typeof(Text));
        // FindObjectsOfTypeAll also returns inactive objects; this check makes sure at least one
        // inactive Text is among them, so the font check covers that case.
        Assert.Contains(texts, t => !t.gameObject.activeInHierarchy);
        Assert.All(texts, t => Assert.Same(MainMenuManager.SINGLETON.AlternativeFont, t.font));
        game.Run("load 1");
        Assert.Equal(1, PlayerPrefs.GetInt("AlternativeFontOn", 0));
        Assert.All((Text[])Resources.FindObjectsOfTypeAll(typeof(Text)), t => Assert.Same(MainMenuManager.SINGLETON.AlternativeFont, t.font));
        game.Run("click OptionButton", "click AlternativeFontToggle");
        Assert.All((Text[])Resources.FindObjectsOfTypeAll(typeof(Text)), t => Assert.Same(MainMenuManager.SINGLETON.NormalFont, t.font));
    }

    [Fact]
    public void ColourBlindFilterCyclesAndWrapsToNone()
    {
        using var game = new Game("click Start", "click OptionButton", "click ColorBlindnessButton");
        var manager = MainMenuManager.SINGLETON;
        var camera = Camera.main.GetComponent<PostProcessingBehaviour>();
        Assert.Equal("PROTANOPIA", manager.ColorBlindnessButtonText.text);
        Assert.Same(manager.PostProcessProfiles[0], camera.profile);
        // After n clicks, for n from 1 to 8, profile n-1 is shown. The first click gave PROTANOPIA
        // with profile 0, seven more give ACHROMATOMALY with profile 7, and the stored int equals
        // the enum value.
        game.Run(Enumerable.Repeat("click ColorBlindnessButton", 7).ToArray());
        Assert.Equal("ACHROMATOMALY", manager.ColorBlindnessButtonText.text);
        Assert.Equal((int)ColorBlindTypes.Achromatomaly, PlayerPrefs.GetInt("ColorblindnessType", 0));
        Assert.Same(manager.PostProcessProfiles[7], camera.profile);
        // A ninth click wraps to NONE and the menu profile. A tenth returns to PROTANOPIA, which
        // the reload then reads back from PlayerPrefs.
        game.Run("click ColorBlindnessButton");
        Assert.Equal("NONE", manager.ColorBlindnessButtonText.text);
        Assert.Same(manager.PostProcessingProfileMenu, camera.profile);
        game.Run("click ColorBlindnessButton", "load 1");
        Assert.Equal("PROTANOPIA", MainMenuManager.SINGLETON.ColorBlindnessButtonText.text);
        Assert.Same(MainMenuManager.SINGLETON.PostProcessProfiles[0], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
    }
}
