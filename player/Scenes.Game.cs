/*
 * Builds the game scene in code. It creates the managers and the main camera and registers four
 * camera stops, each with its own lists of items to hide and show. It then hands the shared
 * objects to the per-phase builders in a fixed order. Each builder finds objects made by earlier
 * ones, through an argument, a field or FindObjectOfType. So SharedUI comes before Phase1, Phase1
 * before Phase2, Phase2 before Phase4, and the feedback pass runs last, over everything already
 * built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 2, the game scene. The camera looks down -Z at the utensil carousel: the selected utensil
/// stands nearest, at (0, 0, 3), the sun above it on the left, the mixer lower right. Phases 2, 3
/// and 4 are added by their own builders (the partial methods below).
/// </summary>
public static partial class Scenes
{
    static void GameScene()
    {
        Databases();
        // The loader is found by type rather than passed in, so the object carrying
        // UtensilDBLoader must already exist when Databases returns.
        Difficulties(Object.FindObjectOfType<UtensilDBLoader>());
        Make.Obj("PlanetStats").Add<PlanetStats>();
        // UtensilDBLoader adds the visuals to UtensilTransition while UtensilManager wakes.
        var utensilTransition = Make.Obj("UtensilTransition").Add<UtensilTransition>();
        var utensilManager = Make.Obj("UtensilManager").Add<UtensilManager>();

        // The camera starts where CameraPosition1 is registered below, (0, 3, 10); a yaw of 180
        // turns it to look along -Z, and a pitch of 15 tilts it down.
        var camera = MainCamera(0, 3, 10, 15);
        camera.transform.eulerAngles = new Vector3(15, 180, 0);
        var transitions = camera.gameObject.Add<TransitionManager>();
        // MovingPlanet sits on the camera from the start but disabled; Phase4 later fetches it
        // with GetComponent and sets its planet and zoom fields.
        camera.gameObject.Add<MovingPlanet>().enabled = false;
        var cubeCamera = camera.gameObject.Add<CubeMoving>();
        cubeCamera.LerpSpeed = 5;
        cubeCamera.Speed = 0.05f;
        var canvas = Canvas();

        // Phases 1..4 are CurrentScene 0..3; only the count of camera positions is read.
        var change = Make.Obj("ChangeScene").Add<ChangeScene>();
        change.MovingCamera = camera.transform;
        // One row per phase: phase 1's view, phase 2's view close to the mixer's phase-2 spot (0,
        // 1, 6), then the two far stops for phases 3 and 4.
        float[,] positions = { { 0, 3, 10 }, { 0, 2, 6 }, { 0, 30, -20 }, { 0, 0, 30 } };
        for (int i = 0; i < 4; i++)
        {
            change.CameraPositions.Add(Make.Obj("CameraPosition" + (i + 1), change.transform, positions[i, 0], positions[i, 1], positions[i, 2]).transform);
            // Both lists start empty so that the phase builders can index Items[0] to Items[3] and
            // Add to them; this loop must therefore run before those builders.
            change.Items.Add(new SceneItems { ItemsToHide = new List<Transform>(), ItemsToShowFirst = new List<Transform>() });
        }

        // SharedUI runs first because Phase1 hands objectives.RecipeBook and objectives.PauseMenu
        // to the recipe panel.
        var objectives = SharedUI(canvas);
        Phase1(change, canvas, transitions, utensilTransition, utensilManager, objectives);
        // Phase2 reads transitions.Mixer and looks up the cooking board and the react handler, all
        // of which Phase1 creates.
        Phase2(change, canvas, transitions);
        Phase3(change, canvas, transitions);
        Phase4(change, canvas, transitions);
        // The feedback pass looks up Phase1UI, Phase2UI, Phase4UI, Phase3Items and the destroy
        // button by name or type, so it has to follow all four phase builders.
        FeedbackGameScene(canvas, transitions);
        Make.Obj("DebugForJury").Add<DebugForJury>();
        Make.Obj("CheckWhenNewScene").Add<CheckWhenNewScene>();
        Make.Obj("TestSounds").Add<test>();
    }

    /// <summary>Phase 2 (mixer and baking board); it also wires the mixer's click (transitions.Mixer) to UtensilTransition.UtensilTransi.</summary>
    static partial void Phase2(ChangeScene change, Transform canvas, TransitionManager transitions);
    /// <summary>Phase 3 (temperature tracks, dough placement).</summary>
    static partial void Phase3(ChangeScene change, Transform canvas, TransitionManager transitions);
    /// <summary>Phase 4 (the baked planet).</summary>
    static partial void Phase4(ChangeScene change, Transform canvas, TransitionManager transitions);

    /// <summary>The challenge levels, index = the Difficulty of a reaction in the data - 1.</summary>
    static void Difficulties(UtensilDBLoader db)
    {
        // Each local helper creates a fresh ScriptableObject instance in memory. The list order,
        // not a field, sets the level: element 0 is Difficulty 1.
        MortarDifficulty Mortar(float delay, int fake, int sets, int particles)
        {
            var d = ScriptableObject.CreateInstance<MortarDifficulty>();
            d.DelayBetweenParticles = delay; d.FakeParticleOccurrence = fake;
            // Each range is one wide. For example, Mortar(0.8f, 20, 2, 2) gives 2 to 3 sets and 2
            // to 3 particles per set.
            d.MinNumberOfSets = sets; d.MaxNumberOfSets = sets + 1;
            d.MinParticlesPerSet = particles; d.MaxParticlesPerSet = particles + 1;
            return d;
        }
        TajineDifficulty Tajine(float burning, float coolDown, float total)
        {
            var d = ScriptableObject.CreateInstance<TajineDifficulty>();
            d.BurningTimer = burning; d.CoolDownTimer = coolDown; d.TotalCookTime = total;
            return d;
        }
        PotDifficulty Pot(PotMixingSpeed min, PotMixingSpeed max, float normal, float super, float total)
        {
            var d = ScriptableObject.CreateInstance<PotDifficulty>();
            d.MinMixingSpeed = min; d.MaxMixingSpeed = max; d.NormalTime = normal; d.SuperTime = super; d.TotalGameTime = total;
            return d;
        }
        MysticCubeDifficulty Cube(int minDots, int maxDots, float normal, float super)
        {
            var d = ScriptableObject.CreateInstance<MysticCubeDifficulty>();
            d.MinDotsPerFaceNB = minDots; d.MaxDotsPerFaceNB = maxDots; d.NormalTimer = normal; d.SuperTimer = super;
            return d;
        }
        // Every utensil gets exactly two levels, so the data may only use Difficulty 1 or 2 for a
        // reaction.
        db.MortarDifficulties = new List<MortarDifficulty> { Mortar(1f, 0, 1, 1), Mortar(0.8f, 20, 2, 2) };
        db.TajineDifficulties = new List<TajineDifficulty> { Tajine(10, 3, 5), Tajine(8, 2, 7) };
        db.PotDifficulties = new List<PotDifficulty> { Pot(PotMixingSpeed.Medium, PotMixingSpeed.Fast, 2, 4, 6), Pot(PotMixingSpeed.Fast, PotMixingSpeed.Fast, 3, 5, 7) };
        db.CubeDifficulties = new List<MysticCubeDifficulty> { Cube(1, 3, 20, 10), Cube(2, 4, 15, 7) };
    }

    /// <summary>
    /// Phase 1: the utensil carousel, the sun, the mixer, the ingredient board, the four bowls with
    /// their result lists, the Use button and the recipe panel.
    /// </summary>
    static void Phase1(ChangeScene change, Transform canvas, TransitionManager transitions, UtensilTransition utensilTransition,
        UtensilManager utensilManager, ObjectiveButtonHandler objectives)
    {
        // The carousel radius is 3, which matches the selected utensil standing at z = 3 on the
        // camera's side.
        utensilManager.Radius = 3;
        utensilManager.RotationSpeed = 4;
        utensilManager.ChallengeParent = Make.UI("Challenges", canvas).transform;
        utensilTransition.endPoint = Make.Obj("UtensilEndPoint", null, 0, -1, 2);
        utensilTransition.PlacementPhase4 = Make.Obj("UtensilPlacementPhase4").transform;
        utensilTransition.SpeedPhase4 = 1;
        // The utensils move back at speedLerp / 5 and grow back at speedLerp / 20: 4 brings them back in about 5 s.
        utensilTransition.speedLerp = 4;
        Make.Obj("StopAnimWhileInGame").Add<StopAnimWhileInGame>();

        // The sun is dragged from PointOne (left) to PointTwo (above the selected utensil) to cook.
        var sun = Make.Obj("Sun", null, 4, 3, 2);
        // Its starting position equals PointOne, so the sun begins at rest. The same point (4, 3,
        // 2) is the centre of the phase-3 temperature tracks.
        sun.tag = "Sun";
        sun.transform.localScale = Vector3.one * 0.8f;
        sun.Add<SphereCollider>();
        sun.Add<Animator>();
        Make.Obj("SunParticles", sun.transform).Add<ParticleSystem>();
        var movingSun = sun.Add<MovingSun>();
        movingSun.PointOne = Make.Obj("PointOne", null, 4, 3, 2).transform;
        // PointTwo is 2.5 units above the selected utensil at (0, 0, 3), which is where the drag
        // to cook ends.
        movingSun.PointTwo = Make.Obj("PointTwo", null, 0, 2.5f, 3).transform;
        movingSun.SpeedGoingBackToPlace = 1;

        // The mixer starts at its phase-1 placement; its cloud sits one unit below it.
        var mixer = Make.Obj("Mixer", null, -4, -1, 5);
        mixer.tag = "Mixer";
        mixer.Add<SphereCollider>();
        var mixerMovement = mixer.Add<MixerMovement>();
        mixerMovement.Phase1Placement = Make.Obj("MixerPlacementPhase1", null, -4, -1, 5);
        mixerMovement.Phase2Placement = Make.Obj("MixerPlacementPhase2", null, 0, 1, 6);
        mixerMovement.cloud = Make.Obj("MixerCloud", null, -4, -2, 5);
        // Phase2 gets the mixer only through this field, to add the button that starts the trip to
        // the mixer.
        transitions.Mixer = mixer;

        // Hidden while the camera is away from phase 1. Drags reparent a reagent three levels up.
        var ui = Make.UI("Phase1UI", canvas);
        // Items[0] belongs to phase 1. The feedback pass later finds the Use button and the bowls
        // under this group by the paths "Phase1UI/Use" and "Phase1UI/UtensilBowls".
        change.Items[0].ItemsToHide.Add(ui.transform);
        Make.UI("IngredientBoard", ui.transform, 150, 540).Add<CookingIngredientBoard>();
        var bowls = Make.UI("UtensilBowls", ui.transform, 960, 150).Add<IngredientsToReactBoard>();
        var handler = bowls.gameObject.Add<SelectIngredientToReactButtonHandler>();
        string[] utensils = { "Mortar", "Tajine", "Pot", "Cube" };
        string[] results = { "MortarResultList", "PanResultList", "PotResultList", "CubeResultList" };
        // The three handler lists are filled together, so index i names the same utensil in each:
        // 0 mortar, 1 tajine, 2 pot, 3 cube. The result-list names are taken from results[i] as
        // they stand.
        for (int i = 0; i < 4; i++)
        {
            var panel = Make.UI(utensils[i] + "Panel", bowls.transform, 960, 150);
            handler.SelectedIngredientsParentParent.Add(panel.transform);
            handler.SelectedIngredientsParent.Add(Make.UI(utensils[i] + "Bowl", panel.transform, 900, 150).transform);
            handler.SelectedResultParent.Add(Make.UI(results[i], panel.transform, 1100, 150).transform);
        }
        // The Use button sits centred near the bottom of a 1920-wide layout; its name "Use" is
        // what the feedback pass looks for.
        Make.Button("Use", ui.transform, handler, "OnUseClick").transform.position = new Vector3(960, 60, 0);

        // Besides being built here, this panel is tagged ResetCursor and added to the
        // hide-interface list by the feedback pass, which finds it by the name "RecipePanel".
        var recipes = Make.UI("RecipePanel", canvas, 450, 540).Add<RecipePanelHandler>();
        recipes.RecipePrefab = Prefabs.Load("Prefabs/Menu/RecipeGO");
        recipes.BlankSprite = Resources.Load<Sprite>("Sprites/Blank");
        recipes.RecipeBook = objectives.RecipeBook;
        recipes.PauseMenu = objectives.PauseMenu;
        recipes.RecipeParent = Make.UI("Recipes", recipes.transform, 450, 500).transform;
        recipes.RecipeName = Make.Text("RecipeName", recipes.transform);
        recipes.RecipeDescription = Make.Text("RecipeDescription", recipes.transform);
        recipes.AndMore = Make.Text("AndMore", recipes.transform, "AND MORE").gameObject;
        // Each feedback image is passed to its own script as that script's sprite.
        var p1 = Make.Image("P1PanelFeedback", canvas);
        p1.gameObject.Add<P1PanelFeedback>().BlackSSprite = p1;
        var p2 = Make.Image("P2PanelFeedback", canvas);
        p2.gameObject.Add<P2PanelFeedback>().BlackSSprite = p2;
    }

    /// <summary>
    /// The UI of every phase: objectives (whose parent holds the notifications), pause menu with
    /// settings and recipe book, reward panel, notifications and the loading screen.
    /// </summary>
    static ObjectiveButtonHandler SharedUI(Transform canvas)
    {
        var objectives = Make.UI("Objectives", canvas, 1700, 1000).Add<ObjectiveButtonHandler>();
        // The objective handler's slots get OnObjectiveClick; the pause menu's and the reward
        // panel's slots are built by the same helper without a click target.
        ObjectiveSlots(objectives, objectives.transform);
        var pauseMenu = Make.Obj("PauseMenuManager").Add<PauseMenuManager>();
        objectives.PauseMenu = Make.UI("PauseMenu", canvas);
        ObjectiveSlots(pauseMenu, objectives.PauseMenu.transform);
        Make.Button("BackToGame", objectives.PauseMenu.transform, pauseMenu, "OnBackToGameClick");
        Make.Button("NewGame", objectives.PauseMenu.transform, pauseMenu, "OnNewGameClick");
        Make.Button("Menu", objectives.PauseMenu.transform, pauseMenu, "OnMenuClick");
        Make.Button("Settings", objectives.PauseMenu.transform, pauseMenu, "OnSettingsClick");
        Make.Button("RecipeBookButton", objectives.PauseMenu.transform, pauseMenu, "OnRecipeBookClick");
        objectives.SettingsPanel = Make.UI("SettingsPanel", canvas);
        // The settings builder fills the pause menu's toggles, colour-blindness button, fonts and
        // post-processing fields through out parameters.
        Settings(objectives.SettingsPanel.transform, pauseMenu, out pauseMenu.TutorialToggle, out pauseMenu.StarsToggle, out pauseMenu.AlternativeFontToggle,
            out pauseMenu.ColorBlindnessButton, out pauseMenu.ColorBlindnessButtonText, out pauseMenu.NormalFont, out pauseMenu.AlternativeFont,
            out pauseMenu.PostProcessingProfileDefault, pauseMenu.PostProcessProfiles);
        Make.Button("BackButton", objectives.SettingsPanel.transform, pauseMenu, "OnBackToGameClick");
        objectives.RecipeBook = Make.UI("RecipeBook", canvas);
        RecipeBook(objectives.RecipeBook.transform);
        Make.Button("BackButton", objectives.RecipeBook.transform, pauseMenu, "OnBackToGameClick");

        var reward = Make.UI("RewardPanel", canvas).Add<RewardPanelHandler>();
        ObjectiveSlots(reward, reward.transform);
        // Make.Wire has to set the reward fields, because the loop below reads them back by name
        // and uses them immediately. A null field there, or a misspelt name, would throw a
        // NullReferenceException.
        Make.Wire(reward);
        // All three reward entries and their images start hidden.
        for (int i = 1; i <= 3; i++)
        {
            ((GameObject)typeof(RewardPanelHandler).GetField("Objective" + i + "Reward").GetValue(reward)).SetActive(false);
            ((Image)typeof(RewardPanelHandler).GetField("Reward" + i + "Image").GetValue(reward)).gameObject.SetActive(false);
        }
        objectives.RewardPanel = reward;
        // These pages are hidden only after all their children are built. This is why the feedback
        // pass searches them with includeInactive set to true.
        foreach (var page in new[] { objectives.PauseMenu, objectives.SettingsPanel, objectives.RecipeBook, reward.gameObject }) page.SetActive(false);

        var notifications = Make.Obj("InGameNotification").Add<InGameNotification>();
        notifications.TextPrefab = Prefabs.Load("Prefabs/UI/NotificationText");
        // The three notification styles differ only in colour; each is shown for a TimeShown of 3.
        notifications.ErrorNotificationPrefab = Notification(Color.red);
        notifications.NormalNotificationPrefab = Notification(Color.white);
        notifications.RewardNotificationPrefab = Notification(Color.yellow);

        var loader = Make.UI("LevelLoader", canvas).Add<LevelLoader>();
        // The loading screen's splash image starts hidden.
        Make.Wire(loader).SplashScreen.gameObject.SetActive(false);
        return objectives;
    }

    /// <summary>The three objective slots of <paramref name="owner"/> (button, blank text, toggle); those of the handler open the pause menu.</summary>
    static void ObjectiveSlots(MonoBehaviour owner, Transform parent)
    {
        // The owner is null when it is not an ObjectiveButtonHandler, and in that case no click
        // method name is given.
        var handler = owner as ObjectiveButtonHandler;
        for (int i = 1; i <= 3; i++)
        {
            string name = "Objective" + i;
            // Every owner type must declare public fields named ObjectiveNButton,
            // ObjectiveNButtonText and ObjectiveNToggle, because they are set through reflection
            // below.
            var button = Make.Button(name, parent, handler, handler == null ? null : "OnObjectiveClick");
            // Blank until ObjectiveButtonHandler fills it (the reward panel's empty slots stay blank).
            button.GetComponentInChildren<Text>().text = "";
            owner.GetType().GetField(name + "Button").SetValue(owner, button.gameObject.Add<ObjectiveButton>());
            // Both Text lookups run before the toggle is added under the button, so they can only
            // find the button's own Text and never one inside the toggle.
            owner.GetType().GetField(name + "ButtonText").SetValue(owner, button.GetComponentInChildren<Text>());
            owner.GetType().GetField(name + "Toggle").SetValue(owner, Make.Toggle(name + "Toggle", button.transform));
        }
    }

    /// <summary>
    /// Returns a new notification style with the given colour and a TimeShown of 3.
    /// </summary>
    static NotificationTextScriptableObject Notification(Color colour)
    {
        var n = ScriptableObject.CreateInstance<NotificationTextScriptableObject>();
        n.NotificationColor = colour;
        n.TimeShown = 3;
        return n;
    }
}
