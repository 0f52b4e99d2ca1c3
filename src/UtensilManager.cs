/*
 * Arranges the utensils in a ring around this object and turns the ring so a clicked utensil moves
 * into slot 0. Awake loads and sorts the utensils, and Start spreads them around the circle. A
 * click goes through UtensilMovementSettings, which renumbers the slots and queues an angle;
 * Update then eases that angle off frame by frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtensilManager : MonoBehaviour
{
    public static UtensilManager SINGLETON;

    public int RotationSpeed = 2;
    [Range(1f, 5f)] public float UtensilAcceleration = 1f;
    [HideInInspector] public bool canDo = true;

    [HideInInspector] public List<Utensil> Utensils;
    public Transform ChallengeParent;

    /// <summary>
    /// Degrees still to turn. Clicks add to it, so a click during a turn extends the remaining
    /// rotation.
    /// </summary>
    public float AngleLeft = 0;
    public bool Moving;  
    private float angleDifferenceBetweenObjects;

    [Header("Tweakable")]
    [Range(1f, 10f)] public float Radius;
    [Range(1f, 100f)] public float TimeRotating;

    float numberOfPointForBehind;
    private RaycastHit raycastOnUstensils;

    public Transform Self;

    private void Awake()
    {
        SINGLETON = this;
        if (Self == null)
        {
            Self = transform;
        }
        LoadUtensils();
    }

    void Start()
    {
        Initialize();
    }

    void Update()
    {
        if (Moving == false)
            return;

        doMove();
    }

    /// <summary>
    /// Existing entries are destroyed first, so a reload replaces the utensils instead of
    /// duplicating them. The collection must not be empty, because its first entry becomes the
    /// selected utensil.
    /// </summary>
    public void LoadUtensils()
    {
        foreach (Utensil utensil in Utensils)
        {
            Destroy(utensil.gameObject);
        }
        Utensils = new List<Utensil>();
        foreach (Utensil utensil in UtensilDBLoader.SINGLETON.UtensilCollection())
        {
            utensil.Self.SetParent(Self);
            Utensils.Add(utensil);
            utensil.Self.localPosition = Vector3.zero;
        }
        orderUtensilGameObjects();

        Utensil.SELECTEDUTENSIL = Utensils[0];
    }

    //Function to initialize the object holder
    public void Initialize()
    {
        // Walks the child count, so the children must match the Utensils list one to one and in
        // the same order, which orderUtensilGameObjects sets up.
        for (int i = 0; i < transform.childCount; i++)
        {
            Utensils[i].transform.localPosition += new Vector3(0, 0, Radius);
            Utensils[i].Index = i;
            if (i==3)
            {
                Utensils[i].transform.localPosition = new Vector3(0, 1, Radius);
            }
        }
        //Math the new angle difference between objects
        angleDifferenceBetweenObjects = 360f / Utensils.Count;
        for (int i = 0; i < Utensils.Count; i++)
        {
            // Utensil i turns by -i times the spacing; with four utensils the spacing is 90
            // degrees, so utensil 2 sits at -180.
            Utensils[i].transform.RotateAround(Self.position, Self.up, -i * angleDifferenceBetweenObjects);
        }
        UtensilTransition.SINGLETON.ChangePlacement();
    }

    private void orderUtensilGameObjects()
    {
        // After sorting, each child whose Name matches gets its list position as its sibling
        // index, so the hierarchy follows the list.
        Utensils.Sort((x, y) => x.DatabaseID.CompareTo(y.DatabaseID));

        for (int i = 0; i < Utensils.Count; i++)
        {
            foreach (Transform utensilObject in gameObject.GetComponentInChildren<Transform>())
            {
                if (utensilObject.GetComponent<Utensil>().Name == Utensils[i].Name)
                {
                    utensilObject.SetSiblingIndex(i);
                }
            }
        }
    }

    public void UtensilMovementSettings(Utensil clickedUtensil)
    {
        if (canDo == false)
            return;

        if (ObjectiveButtonHandler.SINGLETON != null)
        {
            if (ObjectiveButtonHandler.SINGLETON.RecipeBook.activeSelf || ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf || ObjectiveButtonHandler.SINGLETON.SettingsPanel.activeSelf)
            {
                return;
            }
        }

        if (MortarChallenge.SINGLETON != null)
        {
            if (Utensil.SELECTEDUTENSIL != MortarUtensil.SINGLETON)
            {
                MortarUtensil.SINGLETON.OnSetInactiveUtensil();
            }
        }
        if (TajineChallenge.SINGLETON != null)
        {
            if (Utensil.SELECTEDUTENSIL != TajineUtensil.SINGLETON)
            {
                TajineUtensil.SINGLETON.OnSetInactiveUtensil();
            }
        }
        if (PotChallenge.SINGLETON != null)
        {
            if (Utensil.SELECTEDUTENSIL != PotUtensil.SINGLETON)
            {
                PotUtensil.SINGLETON.OnSetInactiveUtensil();
            }
        }
        if (MysticCubeChallenge.SINGLETON != null)
        {
            if (Utensil.SELECTEDUTENSIL != CubeUtensil.SINGLETON)
            {
                CubeUtensil.SINGLETON.OnSetInactiveUtensil();
            }
        }

        Moving = true;

        if (clickedUtensil.Index != 0)
        {
            Utensil.SELECTEDUTENSIL.OnSetActiveUtensil();
            // The ring turns by the spacing times the clicked index; with five utensils, 72
            // degrees each, index 2 adds 144.
            AngleLeft += angleDifferenceBetweenObjects * clickedUtensil.Index;
        }

        Utensil selectedUtensil = null;
        List<int> tmpIndex = new List<int>();

        for (int i = 0; i < Utensils.Count; i++)
        {
            if (Utensils[i].Index == 0)
            {
                selectedUtensil = Utensils[i];
            }
            // The new index is the old one minus the clicked index, wrapped by the count. With
            // five utensils and index 2 clicked, 2 becomes 0 and 0 becomes 3.
            tmpIndex.Add(Utensils[i].Index - clickedUtensil.Index);
            if (tmpIndex[i] < 0)
            {
                tmpIndex[i] = Utensils.Count + tmpIndex[i];
            }
        }
        for (int i = 0; i < Utensils.Count; i++)
        {
            Utensils[i].Index = tmpIndex[i];
        }
    }

    private void doMove()
    {
        // Each frame turns the fraction deltaTime * RotationSpeed of what remains, easing out. At
        // 0.02 and 2 with 144 degrees left, this frame turns 5.76 degrees.
        float amountRotated = Mathf.Lerp(0, AngleLeft, Time.deltaTime * RotationSpeed);

        Self.Rotate(Self.up, amountRotated);
        AngleLeft -= amountRotated;

        // The easing alone would only approach zero, so below half a degree the rest is applied at
        // once and movement stops.
        if (Mathf.Abs(AngleLeft) < 0.5f)
        {
            Self.Rotate(Self.up, AngleLeft);
            AngleLeft = 0;
            Moving = false;
        }
    }
}
