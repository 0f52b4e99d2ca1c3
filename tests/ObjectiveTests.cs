/*
 * Checks the objective checklist through the UI: the texts and toggles of the three objective
 * slots, the same slots mirrored in the pause menu and the reward panel, and the rewards given
 * when an objective is met. Objectives are met either by playing (the mortar helper from
 * CookingTests) or by the debug keypad keys, and a `load 2` reloads the scene so the next
 * objectives take the slots. Other tests cover the pause menu's pages, the settings that the main
 * menu reads back, and the recipe book's counters and filters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ObjectiveTests
{
    /// <summary>
    /// Read on every access rather than cached, so after a scene reload it returns the new scene's
    /// handler; the pause menu test relies on this to tell the old instance from the new one.
    /// </summary>
    static ObjectiveButtonHandler Buttons => ObjectiveButtonHandler.SINGLETON;
    /// <summary>
    /// Collects the three labels in slot order, so the helpers below compare as one array.
    /// </summary>
    static string[] Texts(Text a, Text b, Text c) { return new[] { a.text, b.text, c.text }; }
    static string[] ButtonTexts() { return Texts(Buttons.Objective1ButtonText, Buttons.Objective2ButtonText, Buttons.Objective3ButtonText); }
    static string[] PauseTexts() { var p = PauseMenuManager.SINGLETON; return Texts(p.Objective1ButtonText, p.Objective2ButtonText, p.Objective3ButtonText); }
    /// <summary>
    /// Texts of every NotificationText under the Canvas, in hierarchy order, one per reward notice
    /// shown.
    /// </summary>
    static List<string> Notes() { return Game.Find("Canvas").GetComponentsInChildren<NotificationText>().Select(n => n.text).ToList(); }


    [Fact]
    public void ActiveObjectivesShowInCapitalsAndEmptySlotsSaySoWithTheirToggleDisabled()
    {
        using var game = new Game("load 2");
        // Fresh data: the first three objectives fill the slots, in upper case.
        Assert.Equal(new[] { "USE THE MORTAR", "GRIND SOME SAND", "FIND 7 INGREDIENTS" }, ButtonTexts());
        // The pause menu mirrors the same slots word for word.
        Assert.Equal(ButtonTexts(), PauseTexts());
        Assert.True(Buttons.Objective3Toggle.interactable);
        // The debug keys validate the objective of a slot: four rounds leave two objectives.
        game.Run("repeat 4 key Keypad1; key Keypad2; key Keypad3; load 2");
        // The third slot is left with only its placeholder text.
        Assert.Equal(new[] { "SPIN THE MYSTIC CUBE", "CREATE 5 PLANETS", "NO OBJECTIVE YET" }, ButtonTexts());
        Assert.Equal(ButtonTexts(), PauseTexts());
        // The toggle of an empty slot cannot be clicked.
        Assert.False(Buttons.Objective3Toggle.interactable);
    }

    [Fact]
    public void MeetingObjectivesInPlayTicksThemEverywhereRewardsAndTheNextTakesTheirPlace()
    {
        using var game = new Game("load 2", "click Stone", "click Use");
        // Grinding the clicked Stone meets both the first and the second objective at once.
        CookingTests.PlayMortar(game, 0);
        var reward = Buttons.RewardPanel;
        // Each met objective is ticked in all three places that show it: the slot buttons, the
        // pause menu and the reward panel.
        foreach (var t in new[] { Buttons.Objective1Toggle, Buttons.Objective2Toggle, PauseMenuManager.SINGLETON.Objective1Toggle, PauseMenuManager.SINGLETON.Objective2Toggle, reward.Objective1Toggle, reward.Objective2Toggle })
            Assert.True(t.isOn);
        // A met objective's toggle is locked so it cannot be unticked.
        Assert.False(Buttons.Objective1Toggle.interactable);
        Assert.False(Buttons.Objective3Toggle.isOn);
        // Only met objectives show their reward and its image in the reward panel.
        Assert.True(reward.Objective2Reward.activeSelf && reward.Reward2Image.gameObject.activeSelf);
        Assert.False(reward.Objective3Reward.activeSelf);
        Assert.Equal(Color.green, reward.Objective1ButtonText.color);
        // One notification per reward, in the order the objectives were met.
        Assert.Equal(new[] { "NEW UTENSIL: THE TAJINE", "ONE MORE MIXER SLOT" }, Notes());
        var alpha = Game.Find("Canvas").GetComponentInChildren<NotificationText>().color.a;
        game.Run("wait 0.5");
        // The notification fades by about one alpha unit per second, checked to one decimal place.
        Assert.Equal(alpha - 0.5f, Game.Find("Canvas").GetComponentInChildren<NotificationText>().color.a, 1);
        // The mixer slot count is stored in PlayerPrefs; with the default of 2 the reward brings
        // it to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("MixerSlots", 2));
        // The met objectives keep their slots until the scene is loaded again.
        Assert.Equal("USE THE MORTAR", Buttons.Objective1ButtonText.text);
        game.Run("load 2");
        // After the reload the met objectives are gone and the later ones move up.
        Assert.Equal(new[] { "FIND 7 INGREDIENTS", "COOK WITH THE TAJINE", "MAKE GODLY STEAM" }, ButtonTexts());
        // The utensil reward persists across the reload.
        Assert.Equal(new[] { "Mortar", "Tajine" }, UtensilManager.SINGLETON.Utensils.Select(u => u.Name));
    }

    [Fact]
    public void PauseMenuOpensClosesShowsItsPagesReloadsAndBlocksTheUtensils()
    {
        // Alpha1 is pressed before Escape opens the pause menu, and the test then expects the
        // Mortar to be the selected utensil.
        using var game = new Game("load 2", "key Alpha1", "key Escape");
        var first = Buttons;
        Assert.True(first.PauseMenu.activeSelf);
        // While the pause menu is open, clicking the Tajine does not change the selected utensil.
        game.Run("point Tajine", "press", "release", "wait 2");
        Assert.Same(MortarUtensil.SINGLETON, Utensil.SELECTEDUTENSIL);
        game.Run("key Escape");
        Assert.False(first.PauseMenu.activeSelf);
        // Clicking an objective button reopens the pause menu, which the Settings button then
        // replaces.
        game.Run("click Objectives/Objective1", "click PauseMenu/Settings");
        Assert.True(first.SettingsPanel.activeSelf);
        Assert.False(first.PauseMenu.activeSelf);
        // The settings panel blocks utensil selection too.
        game.Run("point Tajine", "press", "release", "wait 2");
        Assert.Same(MortarUtensil.SINGLETON, Utensil.SELECTEDUTENSIL);
        game.Run("click SettingsPanel/BackButton", "click Objectives/Objective1", "click PauseMenu/RecipeBookButton");
        Assert.True(first.RecipeBook.activeSelf);
        Assert.False(first.PauseMenu.activeSelf);
        game.Run("click RecipeBook/BackButton", "click Objectives/Objective1", "click PauseMenu/BackToGame");
        // Back to game closes every pause page, and only then can the Tajine be selected.
        Assert.False(first.PauseMenu.activeSelf || first.RecipeBook.activeSelf || first.SettingsPanel.activeSelf);
        game.Run("point Tajine", "press", "release", "wait 2");
        Assert.Same(TajineUtensil.SINGLETON, Utensil.SELECTEDUTENSIL);
        // New Game reloads scene 2, so a new handler instance exists.
        game.Run("click Objectives/Objective1", "click PauseMenu/NewGame");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(first, Buttons);
        // Menu goes to scene 1.
        game.Run("click Objectives/Objective1", "click PauseMenu/Menu");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void InGameSettingsAreStoredAndReadByTheMainMenu()
    {
        // Each toggle is clicked once and the colour-blindness button once.
        using var game = new Game("load 2", "key Escape", "click PauseMenu/Settings", "click TutorialToggle", "click StarsToggle", "click AlternativeFontToggle", "click ColorBlindnessButton");
        var pause = PauseMenuManager.SINGLETON;
        // Defaults passed to GetInt are the values before any change, so each reading shows that
        // its setting was flipped: 1 to 0, 1 to 0, 0 to 1.
        Assert.Equal(new[] { 0, 0, 1 }, new[] { PlayerPrefs.GetInt("TutorialOn", 1), PlayerPrefs.GetInt("StarsOn", 1), PlayerPrefs.GetInt("AlternativeFontOn", 0) });
        // FindObjectsOfTypeAll also returns inactive Text objects, so every label, not only the
        // visible ones, must use the alternative font.
        Assert.All((Text[])Resources.FindObjectsOfTypeAll(typeof(Text)), t => Assert.Same(pause.AlternativeFont, t.font));
        Assert.Equal("PROTANOPIA", pause.ColorBlindnessButtonText.text);
        // One click selects PROTANOPIA, which goes with the first post-process profile on the main
        // camera.
        Assert.Same(pause.PostProcessProfiles[0], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
        game.Run("click SettingsPanel/BackButton", "key Escape", "click PauseMenu/Menu", "click OptionButton");
        var menu = MainMenuManager.SINGLETON;
        // The main menu reads the same PlayerPrefs: its toggles show the stored values and, with
        // stars off, no Stars object exists.
        Assert.False(menu.TutorialToggle.isOn || menu.StarsToggle.isOn);
        Assert.True(menu.AlternativeFontToggle.isOn);
        Assert.Null(GameObject.Find("Stars"));
        Assert.Equal("PROTANOPIA", menu.ColorBlindnessButtonText.text);
        Assert.Same(menu.PostProcessProfiles[0], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
    }

    [Fact]
    public void RecipeBookCountsFiltersByHoverLocksOnClickAndTurnsPages()
    {
        using var game = new Game("load 2", "key Escape", "click PauseMenu/RecipeBookButton");
        var book = RecipeBoardHandler.SINGLETON;
        // Counters are "name, newline, found / total".
        Assert.Equal("INGREDIENTS\n5 / 27", book.IngredientCountText.text);
        Assert.Equal("TOTAL RECIPES\n0 / 9", book.RecipeCountText.text);
        // Hovering an ingredient filters the recipe list to those that use it and shows its
        // description.
        game.Run("hover RecipeBoardHandler/IngredientParent/Water");
        Assert.Equal(new[] { "TAJINE+Water=Steam", "POT+Water+Earth=Mud", "POT+Sand+Water=Clay", "MYSTICCUBE+Water=Ice" }, Names("RecipeBoardHandler/RecipesParent"));
        Assert.Equal("WET, CLEAR AND READY TO FLOW.", book.DescriptionText.text);
        // Clicking Water locks the selection, so hovering Air afterwards still shows Water's four
        // recipes in the count.
        game.Run("click RecipeBoardHandler/IngredientParent/Water", "hover RecipeBoardHandler/IngredientParent/Air");
        Assert.Equal("INGREDIENT RECIPES\n0 / 4", book.IngredientRecipeCountText.text);
        // A second click releases the lock, and hovering Air then filters by Air.
        game.Run("click RecipeBoardHandler/IngredientParent/Water", "hover RecipeBoardHandler/IngredientParent/Air");
        Assert.Equal(new[] { "POT+Air=Mist", "MYSTICCUBE+Air=Ether" }, Names("RecipeBoardHandler/RecipesParent"));
        var menu = Game.Find<RecipeBookMenu>("RecipeBookMenu");
        game.Run("click DecorationPageButton");
        // Only the chosen page is listed among the children ending in "Page", and its tab takes
        // the active colour.
        Assert.Equal(new[] { "DecorationPage" }, Names("RecipeBookMenu").Where(n => n.EndsWith("Page")));
        Assert.Equal(menu.ActiveColor, menu.DecorationPageButton.color);
        Assert.Equal(menu.NonActiveColor, menu.RecipePageButton.color);
        game.Run("click RecipePageButton");
        Assert.Equal(new[] { "RecipePage" }, Names("RecipeBookMenu").Where(n => n.EndsWith("Page")));
    }

    [Fact]
    public void MainMenuRecipeBookCountsTheRecipeOfANewResultAsFound()
    {
        using var game = new Game("load 2", "click Stone", "click Use");
        CookingTests.PlayMortar(game, 0);
        // Scene 1's recipe book reads the same save as the game scene.
        game.Run("load 1", "click RecipeBookButton", "hover RecipeBoardHandler/IngredientParent/Sand");
        var book = RecipeBoardHandler.SINGLETON;
        // From 5 to 7 ingredients, and the grind counts as one found recipe, also among Sand's 2
        // recipes.
        Assert.Equal("INGREDIENTS\n7 / 27", book.IngredientCountText.text);
        Assert.Equal("TOTAL RECIPES\n1 / 9", book.RecipeCountText.text);
        Assert.Equal("INGREDIENT RECIPES\n1 / 2", book.IngredientRecipeCountText.text);
    }

    [Fact]
    public void ValidationByIdWantsThatResultAndByCountAtLeastTheTarget()
    {
        using var game = new Game("load 2", "click Earth", "click Use");
        // Grinding Earth instead of Stone yields Dust.
        CookingTests.PlayMortar(game, 1);
        Assert.Equal(new[] { "Dust" }, Names("MortarResultList"));
        // "Use the mortar" is met by any grind, but "Grind some sand" needs Sand as the result, so
        // it stays unticked.
        Assert.True(Buttons.Objective1Toggle.isOn);
        Assert.False(Buttons.Objective2Toggle.isOn);
        // Every ingredient unlocked: opening the recipe book counts 27, over the 7 wanted.
        game.Run("key I", "key Escape", "click PauseMenu/RecipeBookButton");
        // By the time the book is open, the met objective has left the slots and the others have
        // moved up one.
        Assert.Equal(new[] { "GRIND SOME SAND", "FIND 7 INGREDIENTS", "COOK WITH THE TAJINE" }, ButtonTexts());
        // The count objective, now in slot 2, is ticked because 27 is at least the target of 7.
        Assert.True(Buttons.Objective2Toggle.isOn);
        Assert.False(Buttons.Objective1Toggle.isOn);
    }

    [Fact]
    public void EachRewardTypeIsGivenOnce()
    {
        // Keypad2 is pressed a second time after the three slots have been validated.
        using var game = new Game("load 2", "key Keypad1", "key Keypad2", "key Keypad3", "key Keypad2");
        // Three notifications, one per reward type, for the four key presses.
        Assert.Equal(new[] { "NEW UTENSIL: THE TAJINE", "ONE MORE MIXER SLOT", "A HINT IN THE REWARD PANEL" }, Notes());
        Assert.Equal("THE TAJINE CAN COOK A SINGLE INGREDIENT TOO", Buttons.RewardPanel.HintText.text);
        Assert.Equal(3, PlayerPrefs.GetInt("MixerSlots", 2));
        // After reloading, four more rounds and one extra Keypad1 empty every slot.
        game.Run("load 2", "repeat 4 key Keypad1; key Keypad2; key Keypad3; key Keypad1; load 2");
        Assert.Equal(new[] { "NO OBJECTIVE YET", "NO OBJECTIVE YET", "NO OBJECTIVE YET" }, ButtonTexts());
        // The stored mixer slot count has reached 5.
        Assert.Equal(5, PlayerPrefs.GetInt("MixerSlots", 2));
        // Utensils come in the order they were rewarded.
        Assert.Equal(new[] { "Mortar", "Tajine", "Pot", "MysticCube" }, UtensilManager.SINGLETON.Utensils.Select(u => u.Name));
        Assert.Contains("Lava", Names("IngredientBoard"));
        Assert.Contains("Clay", Names("IngredientBoard"));
        // Recipe rewards unlock these recipe IDs.
        Assert.Equal(new[] { 7, 9 }, RecipeDBLoader.SINGLETON.GetAllUnlockedRecipes().Select(r => r.ID));
        Assert.Equal(2, PlayerPlanetDBLoader.SINGLETON.GetSystemArrayLength());
    }
}
