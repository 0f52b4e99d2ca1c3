using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's tooltips and feedback: each phase's UI group holds its hints (hidden with it
/// when the camera leaves the phase), the buttons get their highlight and tooltip scripts, the
/// hide-interface toggle and the cursor. The tooltip images are hidden until a script shows them.
/// </summary>
public static partial class Scenes
{
    static void FeedbackGameScene(Transform canvas, TransitionManager transitions)
    {
        var phase1 = canvas.Find("Phase1UI");
        var phase2 = canvas.Find("Phase2UI");
        var phase4 = canvas.Find("Phase4UI");
        // Phase 1: the hints over the utensils, over the mixer (drawn over the former), the sun's
        // arrow and frame (along the sun's way to the selected utensil), and the frame of a new result.
        var utensilTip = phase1.gameObject.Add<UIToolTipPhase1>();
        utensilTip.Phase1ToolTip = Tip("ToolTipPhase1", phase1);
        utensilTip.OffSet = 20;
        var mixerTip = phase1.gameObject.Add<UITooltipsMixer>();
        mixerTip.Phase1ToolTip = Tip("ToolTipMixer", phase1);
        mixerTip.OffSet = 20;
        var sun = Object.FindObjectOfType<MovingSun>();
        Vector2 from = Camera.main.WorldToScreenPoint(sun.PointOne.position), to = Camera.main.WorldToScreenPoint(sun.PointTwo.position);
        var arrow = phase1.gameObject.Add<UIArrowSun>();
        arrow.Arrow = Tip("SunArrow", phase1, false);
        arrow.Arrow.transform.position = (from + to) / 2;
        var frame = phase1.gameObject.Add<UITooltipSun>();
        frame.FrameHundler = Tip("SunFrame", phase1, false);
        frame.FrameHundler.transform.position = to;
        var created = Make.Image("NewIngredientFrame", phase1, true);
        created.transform.position = new Vector3(1100, 250, 0);
        var newIngredient = created.gameObject.Add<UITooltipNewIngredient>();
        newIngredient.FrameHundler = created;
        newIngredient.RewardText = created.GetComponentInChildren<Text>();

        // Phase 2: the create-dough button's hint and the back button's.
        var blend = phase2.gameObject.Add<UIToolTipBlendIngredient>();
        blend.BlendToolTip = Tip("ToolTipBlendIngredient", phase2);
        blend.OffSet = 20;
        var back = phase2.Find("BackToPhase1").gameObject;
        var backTip = back.Add<UIToolTipPhase2>();
        backTip.Phase2ToolTip = Tip("ToolTipPhase2", phase2);
        backTip.OffSetX = 120;
        Make.On(back.GetComponent<Button>(), backTip, "OnPointerClick");

        // Phase 3: the dough's hint, placed in the world above the dough, with the phase-3 items
        // (shown in phase 3 only). Phase 4: the planet's frame, the buttons' hints (the destroy
        // button's icon animates while pointed at).
        var phase3 = GameObject.Find("Phase3Items");
        var doughTip = phase3.Add<UIToolTipPhase3>();
        doughTip.Phase3ToolTip = Tip("ToolTipPhase3", phase3.transform);
        doughTip.OffSet = 3;
        phase4.gameObject.Add<UITooltipPlanetP4>().FrameHandler = Tip("PlanetFrame", phase4, false);
        var destroy = Object.FindObjectOfType<DestroyPlanetPhase4>();
        PlanetTip(transitions.ButtonToDisable, destroy.MainMenuToolTip, "BACK TO THE KITCHEN: COOK A NEW PLANET");
        PlanetTip(destroy.DestroyButton, destroy.MainMenuToolTip, "DESTROY THIS PLANET");
        destroy.DestroyButton.Add<UIDestroyButtonP4Feedback>();
        Make.Obj("DestroyIcon", destroy.DestroyButton.transform).Add<Animator>().enabled = false;

        // Shared: the game tooltip, the buttons' highlights, the text buttons and recipe book tabs.
        var tooltip = Tip("GameToolTip", canvas);
        var objectives = Object.FindObjectOfType<ObjectiveButtonHandler>();
        foreach (var o in new[] { objectives.Objective1Button, objectives.Objective2Button, objectives.Objective3Button })
            Feedback<MainGameButtonFeedback>(o, tooltip, "YOUR OBJECTIVES: CLICK TO PAUSE");
        Feedback<MainGameButtonFeedback>(phase1.Find("Use"), tooltip, "USE THE SELECTED UTENSIL");
        Feedback<MainGameButtonFeedback>(back.transform, tooltip, null);
        foreach (var page in new[] { objectives.PauseMenu, objectives.SettingsPanel, objectives.RecipeBook })
            foreach (Transform child in page.transform)
                if (child.GetComponent<Button>() != null && child.GetComponent<ObjectiveButton>() == null)
                    TextButton(child);
        var book = objectives.RecipeBook.GetComponentInChildren<RecipeBookMenu>(true);
        string[] pages = { "Recipe", "Planet", "Objective", "Reward", "Decoration" };
        foreach (var tab in pages)
            Feedback<RecipeBookUIButton>((Image)typeof(RecipeBookMenu).GetField(tab + "PageButton").GetValue(book), tooltip, "YOUR " + tab.ToUpper() + "S");

        // The hide-interface toggle: on (as saved in the scene) before its change is wired.
        var hide = Make.Toggle("HideInterfaceToggle", canvas);
        hide.transform.position = new Vector3(1850, 60, 0);
        hide.isOn = true;
        var hider = hide.gameObject.Add<HideEveryUIElementToggle>();
        Make.On(hide, hider, "OnToggle");
        Feedback<MainGameButtonFeedback>(hide, tooltip, "HIDE OR SHOW THE INTERFACE");
        foreach (var name in new[] { "Objectives", "RecipePanel", "CookingBoardPanel", "Phase1UI/UtensilBowls", "Phase1UI/Use", "Phase4UI/PlanetPanel" })
            hider.GameobjectsToHide.Add(canvas.Find(name).gameObject);

        // The cursor: the recipe panel shows the base one (ResetCursor); the tooltips go over
        // everything else.
        CursorFingers(canvas);
        canvas.Find("RecipePanel").tag = "ResetCursor";
        tooltip.transform.SetAsLastSibling();
        Cursor();
    }

    /// <summary>The buttons and toggles without a feedback script show the clickable cursor (tag CursorFinger).</summary>
    static void CursorFingers(Transform canvas)
    {
        foreach (var s in canvas.GetComponentsInChildren<Selectable>(true))
            if ((s is Button || s is Toggle) && s.tag == "Untagged" && s.GetComponent<MenuButtonFeedback>() == null
                && s.GetComponent<MainGameButtonFeedback>() == null && s.GetComponent<UIToolTipPhase4>() == null)
                s.tag = "CursorFinger";
    }

    /// <summary>A hidden tooltip image (with its text) under <paramref name="parent"/>.</summary>
    static Image Tip(string name, Transform parent, bool withText = true)
    {
        var image = Make.Image(name, parent, withText);
        image.gameObject.SetActive(false);
        return image;
    }

    /// <summary>
    /// Hover feedback of a button: its icon's highlight colour and its tooltip. The menu's, the
    /// game's and the recipe book tabs' scripts hold the same fields under one or two names.
    /// </summary>
    static void Feedback<T>(Component button, Image tooltip, string text) where T : MonoBehaviour
    {
        var feedback = button.gameObject.Add<T>();
        void Set(string field, object value) { typeof(T).GetField(field).SetValue(feedback, value); }
        Set("IconReference", Make.Image("Icon", button.transform));
        Set("IconNormalColor", Color.white);
        Set("IconHilightedColor", Color.yellow);
        Set(typeof(T) == typeof(MainGameButtonFeedback) ? "OfficialGameSceneToolTip" : "MainMenuToolTip", tooltip);
        Set("StringToShow", text);
        Set("ButtonHasTooltip", text != null);
        Set("OffSetY", 60f);
    }

    /// <summary>A text button: its text turns yellow while pointed at.</summary>
    static void TextButton(Component button)
    {
        var text = button.gameObject.Add<UITextButton>();
        text.ButtonText = button.GetComponentInChildren<Text>(true);
        text.NormalColor = Color.white;
        text.HilightedColor = Color.yellow;
    }

    static void PlanetTip(GameObject button, Image tooltip, string text)
    {
        var tip = button.Add<UIToolTipPhase4>();
        tip.Phase4ToolTip = tooltip;
        tip.StringToShow = text;
        tip.OffSetY = 60;
    }
}
