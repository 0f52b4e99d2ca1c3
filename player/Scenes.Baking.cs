using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Phases 2 and 3 of the game scene. A click on the mixer takes the camera to it (phase 2): the
/// cooking board's reagents pass down to the baking board, a click on one pours it into the mixer,
/// the create-dough button on top of the mixer makes the dough. In phase 3 the dough settles on the
/// warm track beside the sun, with the hot track nearer the sun and the cold one further (towards
/// +X, the screen's left), and the camera looks down at it; confirm bakes it.
/// </summary>
public static partial class Scenes
{
    /// <summary>Centre of the temperature tracks: the sun's resting place (its PointOne).</summary>
    static readonly Vector3 TracksCentre = new Vector3(4, 3, 2);
    /// <summary>Radii of the hot, warm and cold tracks; TransitionManager widens them 2.8 times when the dough is made.</summary>
    static readonly float[] TrackRadii = { 1, 2, 3 };
    /// <summary>Where the dough settles (PlanetPositionPhase3): on the warm track once widened.</summary>
    static Vector3 DoughSettle { get { return TracksCentre + new Vector3(TrackRadii[1] * 2.8f, 0, 0); } }

    static partial void Phase2(ChangeScene change, Transform canvas, TransitionManager transitions)
    {
        var mixer = transitions.Mixer;
        var utensilTransition = Object.FindObjectOfType<UtensilTransition>();
        Make.On(mixer.Add<Button>(), utensilTransition, "UtensilTransi");

        // The cooking board hands its reagents down after the phase-1 UI is hidden, so it stays
        // shown (empty in the other phases): it leaves the phase-1 UI for a panel of its own, at
        // the same depth under the canvas (a dragged reagent goes three levels up) and before it
        // (the board's reagents are found before the bowls' copies).
        var cookingBoard = Object.FindObjectOfType<CookingIngredientBoard>();
        var cookingPanel = Make.UI("CookingBoardPanel", canvas, 150, 540).transform;
        cookingPanel.SetSiblingIndex(cookingBoard.transform.parent.GetSiblingIndex());
        cookingBoard.transform.SetParent(cookingPanel, true);

        // The baking board is shown (empty) from the start as well: the reagents pass down to it as
        // the trip starts, and every drag's end orders it, which needs it active. Making the dough
        // hides it. The rest of the phase-2 UI, the handler included (its Start hides the
        // create-dough button), appears when the camera arrives.
        var panel = Make.UI("IngredientPanel", canvas, 150, 540);
        var ui = Make.UI("Phase2UI", canvas);
        change.Items[1].ItemsToHide.Add(ui.transform);
        var board = Make.UI("BakingBoard", panel.transform, 150, 540).Add<BakingIngredientBoard>();
        var selected = Make.UI("MixerIngredients", ui.transform, 1700, 540);
        Make.Text("Text", Make.UI("MixerSlots", ui.transform, 1700, 800).Add<UISlotMixer>().transform);

        // The liquid layers sit inside the mixer.
        var fluids = Make.Obj("FluidManager", mixer.transform).Add<FluidManager>();
        fluids.transform.localScale = Vector3.one * 0.2f;
        fluids.LiquidPrefab = Prefabs.Load("Prefabs/Baking/Liquid");
        fluids.LiquidFlow = Make.Obj("LiquidFlow", fluids.transform, 0, 4, 0).Add<ParticleSystem>();
        change.Items[1].ItemsToHide.Add(fluids.transform);

        var handler = Make.UI("SelectIngredientToBake", ui.transform).Add<SelectIngredientToBakeButtonHandler>();
        handler.Dough = Prefabs.Load("Prefabs/Baking/Dough");
        handler.IngredientPanel = panel;
        handler.SelectedIngredientsParent = selected.transform;

        // The create-dough button is a 3D button (tag MixerButton) on top of the mixer; it goes with
        // the liquid, so it shows in phase 2 only, when the handler shows it.
        var create = Make.Obj("CreateDoughButton", fluids.transform, 0, 3.5f, 0);
        create.tag = "MixerButton";
        create.transform.localScale = Vector3.one * 1.25f;
        create.Add<SphereCollider>();
        create.SetActive(false);
        var createButton = create.Add<Button>();
        Make.On(createButton, handler, "OnUseClickUnified");
        Make.On(createButton, transitions, "OnclicTransi2To3");
        handler.CreateDoughButton = create;

        // Phase 3 objects the handler names; the dough shows the confirm button 5 units under itself
        // and puts the arrows 5 units to its sides (they start where it settles). Their group
        // appears when the camera arrives and baking hides it: the dough shows the button again in
        // its last frame.
        var s = DoughSettle;
        var phase3 = Make.Obj("Phase3Items");
        change.Items[2].ItemsToHide.Add(phase3.transform);
        var confirm = Make.Obj("ConfirmButton", phase3.transform, s.x, s.y - 5, s.z).Add<Button>();
        Make.On(confirm, handler, "BakePlanet");
        Make.On(confirm, transitions, "OnClicTransi3To4");
        handler.ConfirmButton = confirm;
        handler.RightArrow = Make.Obj("RightArrow", phase3.transform, s.x - 5, s.y, s.z).transform;
        handler.LeftArrow = Make.Obj("LeftArrow", phase3.transform, s.x + 5, s.y, s.z).transform;
        // The dough keeps Scene4GO 16 units behind itself.
        handler.Scene4GO = Make.Obj("Scene4GO", null, s.x, s.y, s.z + 16).transform;
        handler.PlanetSpawnEffect = Make.Obj("PlanetSpawnEffect").Add<ParticleSystem>();

        // The first PassDownIngredients awake is the one UtensilTransi calls.
        var passDown = Make.Obj("PassDownIngredients").Add<PassDownIngredients>();
        passDown.previousIngredientParent = cookingBoard.transform;
        passDown.nextIngredientParent = board.transform;
        var passBack = Make.Obj("PassBackIngredients").Add<PassDownIngredients>();
        passBack.previousIngredientParent = board.transform;
        passBack.nextIngredientParent = cookingBoard.transform;
        foreach (var p in new[] { passDown, passBack })
        {
            p.IngredientToReactSingleton = Object.FindObjectOfType<SelectIngredientToReactButtonHandler>();
            p.IngredientToBakeSingleton = handler;
        }

        var back = Make.Button("BackToPhase1", ui.transform, passBack, "PassDown");
        back.transform.position = new Vector3(100, 1000, 0);
        back.tag = "BackToPhase1Button";
        Make.On(back, change, "BackToPhase1", false);
        Make.On(back, transitions, "Transi2To1");
        Make.On(back, mixer.GetComponent<MixerMovement>(), "Phase2ToPhase1");
        Make.On(back, utensilTransition, "UtensilTransiBack");
    }

    static partial void Phase3(ChangeScene change, Transform canvas, TransitionManager transitions)
    {
        // The camera turns to the mixer in 1 s (Speed over the pitch change, about 2 degrees) and
        // goes on to phase 4 in about 4 s; the phase-3 trip takes about 1.5 s.
        transitions.Speed = 2;
        transitions.speedPhase3 = 5;

        // The tracks around the sun; each ends Radius along +X from the centre, hot nearest.
        var tracks = Make.Obj("TemperatureTracks", null, TracksCentre.x, TracksCentre.y, TracksCentre.z);
        tracks.transform.localScale = Vector3.one * 2;
        var temperatures = new[] { TemperatureRange.Hot, TemperatureRange.Warm, TemperatureRange.Cold };
        for (int i = 0; i < 3; i++)
        {
            var track = Make.Obj(temperatures[i] + "Track", tracks.transform);
            track.tag = "Radius";
            track.Add<LineRenderer>().enabled = false;
            var orbit = track.Add<TrackAroundTheSun>();
            orbit.Temperature = temperatures[i];
            orbit.Radius = TrackRadii[i];
            orbit.Segments = 36;
        }

        // The dough settles on the warm track; the camera ends 16 units back from it, looking
        // down 21 degrees (TransitionManager's phase-3 angle) along -Z.
        var settle = DoughSettle;
        Make.Obj("PlanetPositionPhase3", null, settle.x, settle.y, settle.z);
        var back = Quaternion.Euler(21, 180, 0) * Vector3.forward * -16;
        transitions.PlacementforPhase3 = Make.Obj("CameraPlacementPhase3", null, settle.x + back.x, settle.y + back.y, settle.z + back.z).transform;
    }
}
