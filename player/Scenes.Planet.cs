using HexasphereGrid;
using UnityEngine;

/// <summary>
/// Phase 4 of the game scene: the baked planet, its name field, the destroy button with its
/// confirmation box and vortex, and the way back to phase 1.
/// </summary>
public static partial class Scenes
{
    static partial void Phase4(ChangeScene change, Transform canvas, TransitionManager transitions)
    {
        // The dough keeps Scene4GO 16 units behind it and the camera stops 10 units in front of it
        // (TransitionManager.PlacementForPhase4), looking down -Z. The planet sits 6 units beyond
        // where the dough was baked, 16 from the camera.
        var group = Object.FindObjectOfType<SelectIngredientToBakeButtonHandler>().Scene4GO;

        // The Hexasphere appears (and generates itself in Start) only when the camera arrives.
        var planet = Prefabs.PlanetObject("Hexasphere");
        planet.transform.SetParent(group, false);
        planet.transform.localPosition = new Vector3(0, 0, -22);
        planet.transform.localScale = Vector3.one * 3;
        change.Items[3].ItemsToHide.Add(planet.transform);
        var generation = planet.Add<PlanetGeneration>();
        generation.Atmosphere = planet.transform.GetChild(0).gameObject;
        generation.AsteroidBelt = planet.GetComponentInChildren<AsteroidBelt>();

        // Dragging turns the planet (a full-width drag is a turn) and it keeps spinning after
        // release; the wheel moves the camera 5 units a notch, 2 to 20 units off the planet's surface.
        var moving = transitions.GetComponent<MovingPlanet>();
        moving.ActivePlanet = planet;
        moving.MouseDragSensitivity = 360;
        moving.SpinningSpeedMultiplier = 20;
        moving.DeacreseSpeedMultiplier = 5;
        moving.MinRotatingSpeed = 0.1f;
        moving.MinZoom = 2;
        moving.MaxZoom = 20;
        moving.MouseZoomSensitivity = 5;
        moving.LerpSpeed = 5;
        // The way back takes about a second (the move to phase 4 runs at TransitionManager.Speed).
        transitions.SpeedPhase4To1 = 10;

        var ui = Make.UI("Phase4UI", canvas);
        change.Items[3].ItemsToHide.Add(ui.transform);
        var panel = Make.UI("PlanetPanel", ui.transform);
        transitions.UIToDisable = panel;
        transitions.ButtonToDisable = Make.Button("BackButton", ui.transform, transitions, "OnClicTransi4To1").gameObject;
        transitions.ButtonToDisable.transform.position = new Vector3(100, 1000, 0);

        // The planet's name, stored in capitals when the edit ends.
        var name = Prefabs.PlanetName(panel.transform);
        name.transform.position = new Vector3(960, 950, 0);
        generation.NameToChange = name;

        var destroy = Make.UI("DestroyPlanetPhase4", panel.transform, 1800, 100).Add<DestroyPlanetPhase4>();
        destroy.PlanetGeneration = generation;
        destroy.DestroyButton = Make.Button("DestroyButton", destroy.transform, destroy, "OnClick").gameObject;
        destroy.Vortex = Make.Obj("Vortex", group, 0, 0, -22).Add<ParticleSystem>();
        var main = destroy.Vortex.main;
        main.duration = 2f;
        destroy.MainMenuToolTip = Tip("Phase4ToolTip", panel.transform);
        destroy.ConfirmationBox = Make.UI("ConfirmationBox", destroy.transform, 960, 540);
        Make.Text("Question", destroy.ConfirmationBox.transform, "DESTROY THIS PLANET?");
        Make.Button("Yes", destroy.ConfirmationBox.transform, destroy, "ConfirmationPressed", true);
        Make.Button("No", destroy.ConfirmationBox.transform, destroy, "ConfirmationPressed", false);
        destroy.ConfirmationBox.SetActive(false);
    }
}
