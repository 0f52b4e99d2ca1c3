/*
 * Keeps the scene's planets circling the origin and spinning, and lets the player hover over,
 * enlarge, drag and delete them. OrbitingPlanetSpawner fills it through AddPlanet and then
 * PlacePlanets, which spreads the planets on a circle; after that, Update moves every planet each
 * frame. Hover, drag and release form one path in Update that shares FocusedOP, draggedOP and
 * currentScaleTime. Dropping a planet on the DestroyPlanetButton hands off to ConfirmDelete, which
 * sets Waiting to freeze Update until ConfirmationPressed answers, then removes the planet and its
 * label before PlanetBeingDestroyed shrinks it away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Per-planet orbit data. DatabaseID links back to the saved planet so ConfirmDelete can remove it
/// from the database, and InitialScale is the size to return to after hover enlargement.
/// </summary>
[Serializable]
public class OrbitingPlanet
{
    public int DatabaseID;
    public Transform Planet;
    public float OrbitSpeed;
    public float RotationSpeed;
    /// <summary>
    /// Offset along z that PlacePlanets adds; StartY is added on y only when ShouldYVary is set.
    /// </summary>
    public float DistanceFromSun;
    public float StartY;
    public Vector3 InitialScale;
}

public class OrbitPlanetManager : MonoBehaviour
{
    public static OrbitPlanetManager SINGLETON;

    public GameObject PlanetTextPrefab;
    public Transform NameParent;
    public PauseButton PauseButton;

    public float MinDistance;
    public float MaxDistance;
    public float MinSpeed;
    public float MaxSpeed;
    public float MinRotationSpeed;
    public float MaxRotationSpeed;

    public bool ShouldYVary = true;

    /// <summary>
    /// Seconds for a hovered planet to grow from InitialScale to InitialScale * MaxScale.
    /// </summary>
    public float TimeToScale = 0.5f;
    public float MaxScale = 2f;
    /// <summary>
    /// Time spent growing the focused planet, clamped to TimeToScale and reset to 0 whenever focus
    /// or a drag ends.
    /// </summary>
    private float currentScaleTime = 0;

    /// <summary>
    /// Planet under the cursor or being dragged; draggedOP is set only once a click has started a
    /// drag.
    /// </summary>
    private OrbitingPlanet FocusedOP;
    /// <summary>
    /// Marker placed where a drag began. It keeps orbiting in the dragged planet's place, and a
    /// cancelled drop snaps the planet back to it.
    /// </summary>
    public Transform DraggedPlanetOrbit;
    private OrbitingPlanet draggedOP;

    /// <summary>
    /// Plane through the origin that contains the forward and right axes, that is the y = 0 plane
    /// dragged planets slide on.
    /// </summary>
    private Plane yPlane = new Plane(Vector3.zero, Vector3.forward, Vector3.right);

    public ParticleSystem Vortex;

    public DestroyPlanetButton VortexButton;

    //tooltip
    public Transform PlanetTooltip;
    public float PlanetTooltipXOffset;
    public float PlanetTooltipYOffset;

    public GameObject ConfirmationPanel;
    /// <summary>
    /// Null while the confirmation panel waits for an answer; ConfirmationPressed sets it.
    /// </summary>
    public bool? Confirmed;

    private bool paused;

    [SerializeField]
    private List<OrbitingPlanet> planets = new List<OrbitingPlanet>();
    private List<OrbitingName> planetNames = new List<OrbitingName>();

    /// <summary>
    /// True during ConfirmDelete; it stops orbiting, hovering and dragging in Update.
    /// </summary>
    private bool Waiting;

    private void Awake()
    {
        // A duplicate destroys only this component and leaves SINGLETON to the first.
        if (SINGLETON != null)
        {
            Destroy(this);
            return;
        }
        SINGLETON = this;
        if (Vortex != null)
        Vortex.Stop();
    }

    private void Update()
    {
        // While the recipe book, the options menu or the confirmation panel is open, nothing
        // orbits, scales or reacts to the mouse.
        if (MainMenuManager.SINGLETON != null && (MainMenuManager.SINGLETON.RecipeBook.activeSelf || MainMenuManager.SINGLETON.OptionsMenu.activeSelf) || 
            (ConfirmationPanel != null && ConfirmationPanel.activeSelf))
        {
            return;
        }

        if (!paused && !Waiting)
        {
            foreach (var p in planets)
            {
                // A dragged planet follows the mouse, so its orbit step goes to the marker
                // instead; its slot keeps travelling, and a cancelled drop lands it where that
                // orbit has moved on to.
                if (p == draggedOP)
                {
                    DraggedPlanetOrbit.RotateAround(Vector3.zero, Vector3.up, p.OrbitSpeed * Time.deltaTime);
                }
                else
                {
                    p.Planet.RotateAround(Vector3.zero, Vector3.up, p.OrbitSpeed * Time.deltaTime);
                }
                // Self spin runs for every planet, whether dragged or not.
                p.Planet.Rotate(p.Planet.transform.up, p.RotationSpeed * Time.deltaTime);
            }
        }

        //scaling
        if (PauseButton != null && !Waiting)
        {
            // Hovering, scaling and dragging run only when a PauseButton is assigned and no
            // deletion is pending.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (FocusedOP != null)
            {
                //we already have a planet selected
                if (draggedOP != null || (Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider == FocusedOP.Planet.GetComponent<Collider>()))
                {
                    // Focus holds while dragging or while the ray still hits this planet's
                    // collider. With TimeToScale 0.5 and MaxScale 2, after 0.25 s the fraction is
                    // 0.5 and the scale is 1.5 times InitialScale; from 0.5 s on it stays at twice
                    // that size.
                    if (currentScaleTime < TimeToScale)
                    {
                        currentScaleTime += Time.deltaTime;
                    }
                    else
                    {
                        currentScaleTime = TimeToScale;
                    }
                    FocusedOP.Planet.localScale = Vector3.Lerp(FocusedOP.InitialScale, FocusedOP.InitialScale * MaxScale, currentScaleTime / TimeToScale);
                    PlanetTooltip.position = new Vector3(FocusedOP.Planet.position.x + PlanetTooltipXOffset, FocusedOP.Planet.position.y + PlanetTooltipYOffset, FocusedOP.Planet.position.z);
                    // A click starts a drag. The marker takes the planet's position so that a drop
                    // elsewhere can return the planet there.
                    if (Input.GetMouseButtonDown(0))
                    {
                        DraggedPlanetOrbit.position = FocusedOP.Planet.transform.position;
                        draggedOP = FocusedOP;
                        PlanetTooltip.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // The cursor left the planet without a drag, so its size is restored and focus
                    // is cleared.
                    FocusedOP.Planet.localScale = FocusedOP.InitialScale;
                    FocusedOP = null;
                    draggedOP = null;
                    PlanetTooltip.gameObject.SetActive(false);
                    currentScaleTime = 0;
                }
            }
            else
            {
                // The ray is cast again for each planet; a planet whose collider it hits becomes
                // focused and gets the tooltip.
                foreach (var p in planets)
                {
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider == p.Planet.GetComponent<Collider>())
                    {
                        FocusedOP = p;
                        PlanetTooltip.position = new Vector3(FocusedOP.Planet.position.x + PlanetTooltipXOffset, FocusedOP.Planet.position.y + PlanetTooltipYOffset, FocusedOP.Planet.position.z);
                        PlanetTooltip.gameObject.SetActive(true);
                    }
                }
            }
            //work with dragged planet
            if(draggedOP != null && Input.GetMouseButton(0))
            {
                // While the button is held, the dragged planet sits where the cursor ray crosses
                // the y = 0 plane; if the ray does not cross that plane, the planet stays where it
                // is.
                Ray dragRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                float enter = 0.0f;
                if (yPlane.Raycast(dragRay, out enter))
                {
                    draggedOP.Planet.transform.position = dragRay.GetPoint(enter);
                }
            }
            //when we're dragging a planet and let go
            if (draggedOP != null && Input.GetMouseButtonUp(0))
            {
                // Dropped on the destroy button: the flag is cleared and draggedOP is left set,
                // because ConfirmDelete reads it to know which planet to delete.
                if (DestroyPlanetButton.SINGLETON.MouseIsIn)
                {
                    DestroyPlanetButton.SINGLETON.MouseIsIn = false;
                    //DESTROY THIS SHIT
                    StartCoroutine(ConfirmDelete());
                }
                else
                {
                    // Any other drop returns the planet to the orbiting marker at its normal size.
                    if (DraggedPlanetOrbit != null)
                        draggedOP.Planet.transform.position = DraggedPlanetOrbit.position;
                    draggedOP.Planet.localScale = draggedOP.InitialScale;
                    draggedOP = null;
                    FocusedOP = null;
                    currentScaleTime = 0;
                }
                PlanetTooltip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds orbit data from a saved planet. Temperature must parse to a TemperatureRange name or
    /// Enum.Parse throws. Cold gives MaxDistance and MinSpeed, Hot gives MinDistance and MaxSpeed,
    /// and any other value gives the midpoints: distances of 10 and 30 give 20. RotationSpeed maps
    /// SelfRotationSpeed linearly, so 0 gives MinRotationSpeed, 1 gives MaxRotationSpeed, and 0.5
    /// between 10 and 50 gives 30.
    /// </summary>
    public void AddPlanet(Transform newPlanet, XMLPlayerPlanet newXMLPlanet)
    {
        var np = new OrbitingPlanet();
        np.DatabaseID = newXMLPlanet.ID;
        np.Planet = newPlanet;
        np.StartY = newXMLPlanet.StartY;
        TemperatureRange tr = (TemperatureRange)Enum.Parse(typeof(TemperatureRange), newXMLPlanet.Temperature);
        switch (tr)
        {
            case TemperatureRange.Cold:
                np.DistanceFromSun = MaxDistance;
                np.OrbitSpeed = MinSpeed;
                break;
            default:
                np.DistanceFromSun = (MaxDistance + MinDistance) / 2;
                np.OrbitSpeed = (MinSpeed + MaxSpeed) / 2;
                break;

            case TemperatureRange.Hot:
                np.DistanceFromSun = MinDistance;
                np.OrbitSpeed = MaxSpeed;
                break;
        }
        np.RotationSpeed = (newXMLPlanet.SelfRotationSpeed * (MaxRotationSpeed - MinRotationSpeed)) + MinRotationSpeed;
        // Taken before any hover scaling, so it is the size to restore.
        np.InitialScale = newPlanet.localScale;

        // Labels are added in step with planets, so the same index refers to a planet and its
        // label; without the prefab, planetNames stays empty.
        if (PlanetTextPrefab != null)
        {
            var planetName = Instantiate(PlanetTextPrefab).GetComponentInChildren<OrbitingName>();
            planetName.name = newXMLPlanet.Name;
            planetName.transform.SetParent(NameParent);
            planetName.text = newXMLPlanet.Name.ToUpper();
            planetName.PlanetToFollow = np.Planet;
            planetName.ID = newXMLPlanet.ID;
            planetNames.Add(planetName);
        }

        planets.Add(np);
    }

    /// <summary>
    /// Offsets are added to each planet's current position, so each call pushes the planets further
    /// out.
    /// </summary>
    public void PlacePlanets()
    {
        foreach (OrbitingPlanet p in planets)
        {
            if (ShouldYVary)
            {
                p.Planet.position += new Vector3(0f, p.StartY, p.DistanceFromSun);
            }
            else
            {
                p.Planet.position += new Vector3(0f, 0, p.DistanceFromSun);
            }
        }

        // With 4 planets initialAngle is 90, and planet i turns by -90 * i about the y axis
        // through the origin. With no planets the loop body never runs.
        float initialAngle = 360f / planets.Count;

        for (int i = 0; i < planets.Count; i++)
        {
            planets[i].Planet.RotateAround(Vector3.zero, Vector3.up.normalized, -(i * initialAngle));
        }
    }

    /// <summary>
    /// Pausing stops orbit and spin only; hovering and dragging still work.
    /// </summary>
    public void OnButtonClick()
    {
        paused = !paused;
        PauseButton.ChangeImage(paused);
    }

    /// <summary>
    /// Plays the vortex and lerps the planet's scale toward zero every 0.01 s by a fraction that
    /// grows by 0.001 each step, until the particle system stops, then destroys the planet.
    /// ConfirmDelete has already removed it from planets, so Update no longer moves it.
    /// </summary>
    public IEnumerator PlanetBeingDestroyed()
    {
        // Captured before the await so that draggedOP can be cleared for the next drag.
        var planetToDestroy = draggedOP;
        draggedOP = null;
        Vortex.Play();
        VortexButton.Animator.enabled = false;
        VortexButton.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        VortexButton.gameObject.SetActive(false);
        // The tutorial tooltip is hidden only when TutorialOn is 1, which is also the value used
        // when it was never saved.
        if (PlayerPrefs.GetInt("TutorialOn", 1) == 1)
            VortexButton.MainMenuToolTip.gameObject.SetActive(false);
        float scaleLerp = 0f;
        do
        {
            planetToDestroy.Planet.localScale = Vector3.Lerp(planetToDestroy.Planet.localScale, Vector3.zero, scaleLerp);
            yield return new WaitForSeconds(0.01f);
            scaleLerp += 0.001f;
        } while (Vortex.isPlaying);
        Destroy(planetToDestroy.Planet.gameObject);
        VortexButton.gameObject.SetActive(true);
        if (draggedOP == planetToDestroy)
            draggedOP = null;
    }

    /// <summary>
    /// Holds the drag on the confirmation panel, checking every 0.1 s until ConfirmationPressed
    /// sets Confirmed.
    /// </summary>
    IEnumerator ConfirmDelete()
    {
        Waiting = true;
        Confirmed = null;
        ConfirmationPanel.SetActive(true);
        while (Confirmed == null)
            yield return new WaitForSeconds(.1f);
        if (Confirmed == true)
        {
            // The index is read before removal so that the matching label in planetNames can be
            // removed at the same position.
            int i = planets.IndexOf(draggedOP);
            PlayerPlanetDBLoader.SINGLETON.DestroyPlanet(draggedOP.DatabaseID);
            planets.RemoveAt(i);
            // planetNames mirrors planets only when the name prefab is set.
            if (PlanetTextPrefab != null)
            {
                Destroy(planetNames[i].Caret.gameObject);
                Destroy(planetNames[i].gameObject);
                planetNames.RemoveAt(i);
            }

            FocusedOP = null;
            currentScaleTime = 0;
            // draggedOP is still set here; PlanetBeingDestroyed captures it as the planet to
            // shrink.
            StartCoroutine(PlanetBeingDestroyed());
        }
        else
        {
            // Declined: the planet returns to its orbit marker at its normal size.
            draggedOP.Planet.transform.position = DraggedPlanetOrbit.position;
            draggedOP.Planet.localScale = draggedOP.InitialScale;
            draggedOP = null;
            FocusedOP = null;
            currentScaleTime = 0;
            PlanetTooltip.gameObject.SetActive(false);
        }
        ConfirmationPanel.SetActive(false);
        Waiting = false;
    }

    /// <summary>
    /// Answers the pending ConfirmDelete: true deletes the dragged planet, false puts it back.
    /// </summary>
    public void ConfirmationPressed(bool value)
    {
        Confirmed = value;
    }
}
