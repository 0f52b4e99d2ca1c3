/*
 * The tests drive the player through the scenes with commands and then read what the interface
 * shows: tooltip texts, icon colours, the current cursor's name and which objects are active. Tip
 * relies on GameObject.Find returning only active objects, so null means the tooltip is hidden. A
 * visible tooltip's text comes from a Text on it or on its children. Each wait in the phase walk
 * lets the transition finish before the next phase's objects are pointed at.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Tooltips, highlights, the hide-interface toggle and the cursor.</summary>
public class FeedbackTests
{

    /// <summary>The text of the tooltip <paramref name="name"/>, or null when it is hidden.</summary>
    static string Tip(string name)
    {
        var tip = GameObject.Find(name);
        return tip == null ? null : tip.GetComponentInChildren<Text>().text;
    }
    static Color Icon(string button) { return Game.Find<Image>(button + "/Icon").color; }
    static string Cursor() { return UnityEngine.Cursor.current.name; }

    [Fact]
    public void EachPhaseShowsItsHintsAndTheButtonsTheirTooltipAndHighlight()
    {
        using var game = new Game("click Start", "hover PlayButton");
        Assert.Equal("PLAY: COOK INGREDIENTS AND BAKE PLANETS", Tip("MainMenuToolTip"));
        Assert.Equal(Color.yellow, Icon("PlayButton"));
        game.Run("load 2", "hover Use");
        Assert.Equal("USE THE SELECTED UTENSIL", Tip("GameToolTip"));
        Assert.Equal(Color.yellow, Icon("Use"));
        // Leaving the button hides its tooltip and turns the icon from the hover yellow back to
        // white.
        game.Run("leave");
        Assert.Null(Tip("GameToolTip"));
        Assert.Equal(Color.white, Icon("Use"));
        game.Run("point Mortar");
        Assert.Equal("ADD AN INGREDIENT TO USE THE MORTAR", Tip("ToolTipPhase1"));

        // Nine seconds cover the move to phase 2, whose tooltip replaces the phase 1 one; on fresh
        // data the mixer shows a limit of 2 ingredients.
        game.Run("click Mixer", "wait 9", "hover BackToPhase1");
        Assert.Null(GameObject.Find("ToolTipPhase1"));
        Assert.Equal("COOK MORE INGREDIENTS!", Tip("ToolTipPhase2"));
        Assert.Equal("MAX NUMBER OF INGREDIENTS: 2", Game.Find<Text>("MixerSlots/Text").text);
        game.Run("click Water", "point CreateDoughButton");
        Assert.Equal("BLEND INGREDIENTS!", Tip("ToolTipBlendIngredient"));

        // Five seconds after the dough is created, phase 3 shows its hint over the instantiated
        // dough.
        game.Run("click CreateDoughButton", "wait 5", "point Dough(Clone)");
        Assert.Equal("DRAG THE PLANET TO CHANGE ITS POSITION", Tip("ToolTipPhase3"));

        game.Run("click ConfirmButton", "wait 6", "point Hexasphere");
        Assert.True(Game.Find("PlanetFrame").activeSelf);
        game.Run("scroll 1", "wait 0.1");
        Assert.Null(GameObject.Find("PlanetFrame"));
        game.Run("hover DestroyButton");
        Assert.Equal("DESTROY THIS PLANET", Tip("Phase4ToolTip"));
        Assert.True(Game.Find<Animator>("DestroyIcon").enabled);
        game.Run("leave");
        Assert.Null(GameObject.Find("Phase4ToolTip"));
        Assert.False(Game.Find<Animator>("DestroyIcon").enabled);
    }

    [Fact]
    public void CursorIsClickableOverButtonsAndClickableObjectsHeldWhileDownWritingOverAName()
    {
        // The three-planet file is written before the main menu loads, so the planet names exist;
        // hovering one of them gives the writing cursor.
        using var game = new Game();
        game.WriteData("PlayerPlanet", Game.ThreePlanets());
        game.Run("click Start", "hover PlanetNames/FROSTY");
        Assert.Equal("WritingCursor", Cursor());
        game.Run("click OptionButton", "hover BackButton");
        Assert.Equal("ClickableCursor", Cursor());
        Assert.Contains("cursor ClickableCursor", game.Run("show Canvas"));

        game.Run("load 2");
        Assert.Equal("BaseCursor", Cursor());
        game.Run("point Mortar");
        Assert.Equal("ClickableCursor", Cursor());
        // Pressing over a clickable object shows the hold-down cursor until release, and moving
        // the mouse away then brings back the base cursor.
        game.Run("press");
        Assert.Equal("HoldDownCursor", Cursor());
        game.Run("release", "mouse 5 5", "wait 0.1");
        Assert.Equal("BaseCursor", Cursor());
        game.Run("hover Stone");
        Assert.Equal("ClickableCursor", Cursor());
    }

    [Fact]
    public void UtensilHintAsksToSelectItThenForAnIngredientThenHowToUseIt()
    {
        using var game = new Game("load 2", "key Alpha1", "point Tajine");
        Assert.Equal("CLICK TO SELECT THE TAJINE", Tip("ToolTipPhase1"));
        // The hint follows the state: an unselected Tajine asks to be selected, and the Mortar
        // asks to be clicked once Stone is chosen.
        game.Run("click Stone", "point Mortar");
        Assert.Equal("CLICK TO USE THE MORTAR", Tip("ToolTipPhase1"));
        // Pressing and releasing on the Tajine selects it. Two seconds later, with no ingredient
        // chosen for it, the hint asks for one and the sun arrow and frame appear; pointing
        // elsewhere hides the arrow.
        game.Run("point Tajine", "press", "release", "wait 2", "point Tajine");
        Assert.Equal("ADD AN INGREDIENT TO USE THE TAJINE", Tip("ToolTipPhase1"));
        Assert.True(Game.Find("SunArrow").activeSelf && Game.Find("SunFrame").activeSelf);
        game.Run("point Mortar");
        Assert.Null(GameObject.Find("SunArrow"));
        // Once Water is chosen, the hint tells how to heat the Tajine, and moving the mouse to
        // screen point 5,5 hides both the hint and the arrow.
        game.Run("click Water", "point Tajine");
        Assert.Equal("DRAG THE SUN TOWARDS THE MIDDLE TO HEAT UP THE TAJINE", Tip("ToolTipPhase1"));
        game.Run("mouse 5 5");
        Assert.Null(GameObject.Find("ToolTipPhase1"));
        Assert.Null(GameObject.Find("SunArrow"));
    }

    [Fact]
    public void MixerHintAsksToFinishTheMiniGameFirst()
    {
        using var game = new Game("load 2", "point Mixer");
        Assert.Equal("BLEND INGREDIENTS !", Tip("ToolTipMixer"));
        // Using the Mortar on Stone starts its mini-game, and while the mini-game runs the Mixer
        // hint changes.
        game.Run("click Stone", "click Use", "point Mixer");
        Assert.Equal("FINISH THE MINI-GAME FIRST !", Tip("ToolTipMixer"));
    }

    [Fact]
    public void NewResultNamesWhatWasCreatedOnADarkerFrame()
    {
        // The sun is dragged to PointTwo and, six seconds later, to PointOne, which cooks Water
        // into Godly Steam; hovering its entry in the result list fills the frame.
        using var game = new Game("load 2", "key Alpha1", "point Tajine", "press", "release", "wait 2", "click Water",
            "point Sun", "press", "point PointTwo", "release", "wait 6", "point Sun", "press", "point PointOne", "release", "wait 0.1",
            "hover PanResultList/Godly Steam");
        var frame = Game.Find<Image>("NewIngredientFrame");
        Assert.Equal(" YOU CREATED : GODLY STEAM !", frame.GetComponentInChildren<Text>().text);
        // The frame is black at alpha 120 of 255 while a result is named; hovering a plain
        // ingredient clears the text and makes the frame fully transparent.
        Assert.Equal(new Color(0, 0, 0, 120f / 255f), frame.color);
        game.Run("hover Water");
        Assert.Equal("", frame.GetComponentInChildren<Text>().text);
        Assert.Equal(0, frame.color.a);
    }

    [Fact]
    public void TutorialOffShowsNoHintsButTheHighlights()
    {
        // Clicking the tutorial toggle once from its starting on state turns hints off before play
        // begins, yet hover highlights still show.
        using var game = new Game("click Start", "click OptionButton", "click TutorialToggle", "click BackButton", "click PlayButton", "key Alpha1");
        game.Run("point Tajine");
        Assert.Null(GameObject.Find("ToolTipPhase1"));
        game.Run("hover Use");
        Assert.Null(GameObject.Find("GameToolTip"));
        Assert.Equal(Color.yellow, Icon("Use"));
        game.Run("click Mixer", "wait 9", "hover BackToPhase1");
        Assert.Null(GameObject.Find("ToolTipPhase2"));
    }

    [Fact]
    public void HideInterfaceHidesTheListAndBringsBackOnlyWhatWasShown()
    {
        using var game = new Game("load 2", "click HideInterfaceToggle");
        var hider = Game.Find<HideEveryUIElementToggle>("HideInterfaceToggle");
        Assert.All(hider.GameobjectsToHide, o => Assert.False(o.activeSelf));
        game.Run("click HideInterfaceToggle");
        // GameobjectsToHide and GameobjectsToHideState are read by index as parallel lists, so
        // each object comes back to the active state it had before hiding.
        for (int i = 0; i < hider.GameobjectsToHide.Count; i++)
            Assert.Equal(hider.GameobjectsToHideState[i], hider.GameobjectsToHide[i].activeSelf);
        Assert.True(Game.Find("Objectives").activeSelf);
        // The recipe panel was hidden when the scene started: it stays so.
        Assert.False(GameObject.Find("Canvas").transform.Find("RecipePanel").gameObject.activeSelf);
    }
}
