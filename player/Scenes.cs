/*
 * Builds each scene's contents in code rather than from scene files, creating objects, components
 * and UI, and wiring button and toggle callbacks to manager scripts by method name. Register pairs
 * each scene index and name with its builder method. MainMenu creates the database loaders before
 * anything else, then the camera, the canvas and the shared tooltip, then the menu pages and the
 * solar system. The static tooltip field is shared state: MainMenu assigns it before any Feedback
 * call, and SolarSystem's Feedback calls read it too, so that order must be kept.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// The scene builders: what the game's scene files held, as far as the scripts read it.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        // Each index is paired with a scene name and the method that fills that scene.
        Engine.RegisterScene(0, "TitleScreen", TitleScreen);
        Engine.RegisterScene(1, "MainMenu", MainMenu);
        Engine.RegisterScene(2, "OfficialGameScene", GameScene);
    }

    /// <summary>
    /// Order matters: the music tracks are concatenated before the jingles, so the tracks take the
    /// first five audio slots.
    /// </summary>
    static readonly string[] tracks = { "Menu", "Phase1", "Phase2", "Phase3", "Phase4" };
    static readonly string[] jingles = { "Jingle1", "Jingle2", "Jingle3", "Jingle4", "Jingle5", "PerfectIngredient", "BasicIngredient", "TestSound", "Test2" };

    /// <summary>The canvas of a scene, with the EventSystem.</summary>
    static Transform Canvas()
    {
        // A new EventSystem is made on every call, so each builder should call Canvas only once.
        Make.Obj("EventSystem").Add<EventSystem>();
        var canvas = Make.UI("Canvas");
        canvas.Add<Canvas>();
        return canvas.transform;
    }

    static void TitleScreen()
    {
        var title = Make.Obj("TitleScreenManager").Add<TitleScreenManager>();
        // Canvas() is called here as an argument, so the title scene gets its canvas and
        // EventSystem through the Start button.
        Make.Button("Start", Canvas(), title, "OnStartClick");
        // The five music tracks first: MusiqueTransition fades the first five AudioSources.
        var music = Make.Obj("AudioManager");
        // Each clip is an empty AudioClip that only carries the sound's name. "Menu" starts at
        // volume 0.5 and the other tracks at 0, and all tracks loop; jingles play once at volume
        // 1. For example, "Phase2" gets volume 0 and loops, while "TestSound" gets volume 1 and
        // does not loop.
        music.Add<AudioManager>().Sounds = tracks.Concat(jingles).Select(n => new Sounds
        {
            Name = n,
            Clip = new AudioClip { name = n },
            Volume = n == "Menu" ? 0.5f : tracks.Contains(n) ? 0f : 1f,
            Pitch = 1f,
            loop = tracks.Contains(n)
        }).ToArray();
        // Added to the same object after the AudioManager's sound list is filled.
        music.Add<MusiqueTransition>().Speed = 0.01f;
    }

    /// <summary>Camera tagged MainCamera with the post-processing behaviour.</summary>
    static Camera MainCamera(float x, float y, float z, float pitch)
    {
        var go = Make.Obj("Main Camera", null, x, y, z);
        go.tag = "MainCamera";
        // The rotation is around the X axis only, and a positive pitch tilts the view downward.
        // MainMenu's call (0, 90, -110, 40) puts the camera 90 up and 110 back, looking 40 degrees
        // down.
        go.transform.eulerAngles = new Vector3(pitch, 0, 0);
        go.Add<PostProcessingBehaviour>();
        return go.Add<Camera>();
    }

    static PostProcessingProfile Profile(string name)
    {
        // Only the name is set; the profile starts with the package's default settings.
        var p = ScriptableObject.CreateInstance<PostProcessingProfile>();
        p.name = name;
        return p;
    }

    /// <summary>The settings shared by the main menu's options page and the game's pause menu.</summary>
    static void Settings(Transform page, MonoBehaviour manager, out Toggle tutorial, out Toggle stars, out Toggle font,
        out Button colorBlind, out Text colorBlindText, out Font normal, out Font alternative, out PostProcessingProfile menuProfile, List<PostProcessingProfile> profiles)
    {
        // The first three toggles and the colour-blindness button call methods on the given
        // manager, looked up by name.
        tutorial = Make.Toggle("TutorialToggle", page, manager, "OnTutorialToggleClick");
        stars = Make.Toggle("StarsToggle", page, manager, "OnStarsToggleClick");
        font = Make.Toggle("AlternativeFontToggle", page, manager, "OnAlternativeFontToggleClick");
        colorBlind = Make.Button("ColorBlindnessButton", page, manager, "OnSwitchVisualAid");
        // The music toggle is created on and calls its own ToggleMusic component, not the manager.
        var music = Make.Toggle("MusicToggle", page);
        music.isOn = true;
        Make.On(music, music.gameObject.Add<ToggleMusic>(), "ToggleMusicFunction");
        // The label text is taken from the button's child Text.
        colorBlindText = colorBlind.GetComponentInChildren<Text>();
        normal = Resources.Load<Font>("Fonts/NormalFont");
        alternative = Resources.Load<Font>("Fonts/AlternativeFont");
        menuProfile = Profile("MenuProfile");
        // Adds one profile per ColorBlindTypes value except None, in the order of the enum's
        // values, each named after its value plus "Profile". The caller's list must already exist;
        // it is appended to, not replaced.
        foreach (ColorBlindTypes t in System.Enum.GetValues(typeof(ColorBlindTypes)))
            if (t != ColorBlindTypes.None) profiles.Add(Profile(t + "Profile"));
    }

    static void MainMenu()
    {
        // Built first, so the loaders exist before the scripts that read them.
        Databases();
        MainCamera(0, 90, -110, 40);
        var canvas = Canvas();

        // Must come before every Feedback call, here and in SolarSystem, because they read this
        // static field.
        tooltip = Tip("MainMenuToolTip", canvas);
        var manager = Make.Obj("MainMenuManager").Add<MainMenuManager>();
        manager.Menu = Make.UI("Menu", canvas);
        manager.PlayButton = Make.Button("PlayButton", manager.Menu.transform, manager, "OnPlayClick");
        manager.RecipeBookButton = Make.Button("RecipeBookButton", manager.Menu.transform, manager, "OnRecipeBookButton");
        manager.OptionButton = Make.Button("OptionButton", manager.Menu.transform, manager, "OnOptionButton");
        manager.QuitButton = Make.Button("QuitButton", manager.Menu.transform, manager, "OnQuitClick");
        manager.RecipeBook = Make.UI("RecipeBook", canvas);
        manager.OptionsMenu = Make.UI("OptionsMenu", canvas);
        Feedback(manager.PlayButton, "PLAY: COOK INGREDIENTS AND BAKE PLANETS");
        Feedback(manager.RecipeBookButton, "THE RECIPES YOU FOUND");
        Feedback(manager.OptionButton, "OPTIONS");
        Feedback(manager.QuitButton, "QUIT THE GAME");
        // Each page gets its own Back button, and both call OnMenuButton.
        foreach (var page in new[] { manager.RecipeBook, manager.OptionsMenu })
            TextButton(Make.Button("BackButton", page.transform, manager, "OnMenuButton"));
        // The out arguments write straight into the manager's fields. PostProcessProfiles must
        // already be a list.
        Settings(manager.OptionsMenu.transform, manager, out manager.TutorialToggle, out manager.StarsToggle, out manager.AlternativeFontToggle,
            out manager.ColorBlindnessButton, out manager.ColorBlindnessButtonText, out manager.NormalFont, out manager.AlternativeFont,
            out manager.PostProcessingProfileMenu, manager.PostProcessProfiles);
        // The recipe book is filled while its page is still active; both pages are hidden
        // afterwards, leaving only Menu visible.
        RecipeBook(manager.RecipeBook.transform);
        manager.RecipeBook.SetActive(false);
        manager.OptionsMenu.SetActive(false);

        Make.Obj("Stars").Add<Stars>();
        SolarSystem(canvas);
        Cursor();
        CursorFingers(canvas);
        Make.Obj("CheckWhenNewScene").Add<CheckWhenNewScene>();
    }

    /// <summary>
    /// Null until MainMenu runs; it then holds the last main menu tooltip built.
    /// </summary>
    static Image tooltip;

    /// <summary>
    /// Shortcut that uses the MenuButtonFeedback type and the shared tooltip.
    /// </summary>
    static void Feedback(Component button, string text) { Feedback<MenuButtonFeedback>(button, tooltip, text); }

    /// <summary>The cursor script with its four cursors.</summary>
    static void Cursor()
    {
        var cursor = Make.Obj("MouseCursor").Add<MouseCursor>();
        // The four cursors are empty textures that only carry their names.
        cursor.BaseSprite = new Texture2D { name = "BaseCursor" };
        cursor.HoldDownCursor = new Texture2D { name = "HoldDownCursor" };
        cursor.CanClicCursor = new Texture2D { name = "ClickableCursor" };
        cursor.WritingCursor = new Texture2D { name = "WritingCursor" };
    }

    /// <summary>The database loaders, created before the scripts that read them.</summary>
    static void Databases()
    {
        var db = Make.Obj("Databases");
        Make.Obj("UtensilDBLoader", db.transform).Add<UtensilDBLoader>();
        Make.Obj("CookingDBLoader", db.transform).Add<CookingDBLoader>();
        Make.Obj("RecipeDBLoader", db.transform).Add<RecipeDBLoader>();
        Make.Obj("CheckListDBLoader", db.transform).Add<CheckListDBLoader>();
        Make.Obj("PlayerPlanetDBLoader", db.transform).Add<PlayerPlanetDBLoader>();
        Make.Obj("FaunaFloraDBLoader", db.transform).Add<FaunaFloraDBLoader>();
        Make.Obj("PlanetNameDBLoader", db.transform).Add<PlanetNameDBLoader>();
    }

    /// <summary>The recipe book page: the recipes, the ingredients and the five page tabs.</summary>
    static void RecipeBook(Transform page)
    {
        // The five tabs below pass their index i to ChangeRecipeBookPage.
        var book = Make.UI("RecipeBookMenu", page).Add<RecipeBookMenu>();
        string[] pages = { "Recipe", "Planet", "Objective", "Reward", "Decoration" };
        for (int i = 0; i < pages.Length; i++)
        {
            var p = Make.UI(pages[i] + "Page", book.transform);
            var tab = Make.Button(pages[i] + "PageButton", book.transform, book, "ChangeRecipeBookPage", i);
            // Reflection fills fields named after the page, such as "RecipePage" and
            // "RecipePageButton". Renaming those fields in RecipeBookMenu still compiles, but
            // GetField then returns null and this line throws.
            typeof(RecipeBookMenu).GetField(pages[i] + "Page").SetValue(book, p);
            typeof(RecipeBookMenu).GetField(pages[i] + "PageButton").SetValue(book, tab.GetComponent<Image>());
            // Only the first page, Recipe, stays visible.
            if (i > 0) p.SetActive(false);
        }
        book.ActiveColor = Color.white;
        book.NonActiveColor = Color.gray;
        // Must follow the loop, because RecipePage is only set inside it.
        var board = Make.UI("RecipeBoardHandler", book.RecipePage.transform).Add<RecipeBoardHandler>();
        board.RecipePrefab = Prefabs.Load("Prefabs/Menu/RecipeGO");
        board.BlankSprite = Resources.Load<Sprite>("Sprites/Blank");
        Make.Wire(board);
    }

    /// <summary>The solar system of the menu: sun, orbits, saved planets, their names and the vortex.</summary>
    static void SolarSystem(Transform canvas)
    {
        Make.Obj("Sun").transform.localScale = Vector3.one * 10;
        var manager = Make.Obj("SolarSystem").Add<OrbitPlanetManager>();
        manager.MinDistance = 30; manager.MaxDistance = 70;
        manager.MinSpeed = 2; manager.MaxSpeed = 6;
        manager.MinRotationSpeed = 10; manager.MaxRotationSpeed = 30;
        manager.ShouldYVary = false;
        manager.PlanetTextPrefab = Prefabs.Load("Prefabs/Menu/PlanetName");
        manager.NameParent = Make.UI("PlanetNames", canvas).transform;
        manager.DraggedPlanetOrbit = Make.Obj("DraggedPlanetOrbit").transform;
        manager.Vortex = Make.Obj("Vortex").Add<ParticleSystem>();
        var main = manager.Vortex.main;
        // Writing to the module copy still changes the particle system, since ParticleSystem
        // modules write through to it.
        main.duration = 2f;

        // The pause button calls the orbit manager's OnButtonClick and also carries the
        // PauseButton script that swaps its sprite.
        var pause = Make.Button("PauseButton", canvas, manager, "OnButtonClick").gameObject.Add<PauseButton>();
        pause.TargetImage = pause.GetComponent<Image>();
        pause.PlayImage = Resources.Load<Sprite>("Sprites/UI/Play");
        pause.PauseImage = Resources.Load<Sprite>("Sprites/UI/Pause");
        // Shows the pause sprite first, since the orbits start running.
        pause.TargetImage.sprite = pause.PauseImage;
        manager.PauseButton = pause;
        Feedback(pause, "PAUSE OR RESUME THE ORBITS");

        var vortex = Make.UI("VortexButton", canvas, 1800, 100);
        vortex.Add<Image>();
        vortex.Add<Animator>();
        manager.VortexButton = vortex.Add<DestroyPlanetButton>();
        manager.VortexButton.MainMenuToolTip = tooltip;
        manager.PlanetTooltip = Tip("PlanetTooltip", canvas).transform;
        manager.ConfirmationPanel = Make.UI("ConfirmationPanel", canvas);
        // Yes and No call the same handler with true and false.
        Make.Button("Yes", manager.ConfirmationPanel.transform, manager, "ConfirmationPressed", true);
        Make.Button("No", manager.ConfirmationPanel.transform, manager, "ConfirmationPressed", false);
        manager.ConfirmationPanel.SetActive(false);

        var spawner = Make.Obj("OrbitingPlanetSpawner").Add<OrbitingPlanetSpawner>();
        spawner.PlanetParent = Make.Obj("Planets").transform;
        spawner.PlanetPrefab = Prefabs.Load("Prefabs/Planet/Planet");
        spawner.SizeOfPlanet = 4;

        // Orbit tracks for the three temperatures, under a scaled parent, sharing one toggle.
        var orbitsToggle = Make.Toggle("OrbitsToggle", canvas);
        Feedback(orbitsToggle, "SHOW OR HIDE THE ORBITS");
        var orbits = Make.Obj("Orbits");
        orbits.transform.localScale = Vector3.one * 10;
        // Three radii: with Min 30 and Max 70 these are 30, 50 and 70, giving objects Orbit30,
        // Orbit50 and Orbit70.
        foreach (var radius in new[] { manager.MinDistance, (manager.MinDistance + manager.MaxDistance) / 2, manager.MaxDistance })
        {
            var track = Make.Obj("Orbit" + radius, orbits.transform).Add<MainMenuTracksAroundTheSun>();
            track.gameObject.Add<LineRenderer>();
            track.Radius = radius;
            track.Segments = 36;
            track.Toggle = orbitsToggle;
            // Every track listens to the same toggle, so one click shows or hides all three
            // orbits.
            Make.On(orbitsToggle, track, "OnToggleClick");
        }

        var names = Make.Toggle("NamesToggle", canvas);
        Feedback(names, "SHOW OR HIDE THE NAMES");
        var nameScript = names.gameObject.Add<NameToggleScript>();
        nameScript.Toggle = names;
        Make.On(names, nameScript, "OnToggleClick");

        var systems = Make.Obj("SolarSystemManager").Add<SolarSystemManager>();
        systems.SolarSystemName = Make.UI("SolarSystemName", canvas).Add<OrbitingName>();
        systems.SunName = Make.UI("SunName", canvas).Add<OrbitingName>();
        systems.PreviousSolarSystemButton = Make.Button("PreviousSystemButton", canvas, systems, "PreviousSystemClick");
        systems.NextSolarSystemButton = Make.Button("NextSystemButton", canvas, systems, "NextSystemClick");
        // Both arrows get the same tag, an Animator and a hover text chosen by which button it is.
        foreach (var b in new[] { systems.PreviousSolarSystemButton, systems.NextSolarSystemButton })
        {
            b.tag = "SystemButton";
            b.gameObject.Add<Animator>();
            b.gameObject.Add<UINextPreviousSystemButton>();
            Feedback(b, b == systems.NextSolarSystemButton ? "NEXT SOLAR SYSTEM" : "PREVIOUS SOLAR SYSTEM");
        }
    }
}
