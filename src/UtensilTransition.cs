/*
 * Moves and scales this utensil group through the phase changes, together with the tagged cloud
 * visuals and the mystic cube's cloud. UtensilTransi starts the shrink from the base position to
 * endPoint, and TransitionPhase1To2 hands off to TransitionManager when it finishes.
 * TransitionPhase2To1 plays the shrink in reverse. TransitionToPhase4 and TransitionToPhase1 drive
 * the later moves, and the last of these ends in a level load. Update runs every step each frame
 * and only the flagged ones act; they share startTimeLerp, journeyLengthLerp and the scale
 * constants, and Initialization fills the lists that the transitions read.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtensilTransition : MonoBehaviour
{
    public static UtensilTransition SINGLETON;


    public GameObject endPoint;
    public GameObject startPoint;
    /// <summary>
    /// Position recorded in Initialization; the outbound trip starts here and both return trips end
    /// here.
    /// </summary>
    private Vector3 basePlacement;
    [HideInInspector] public float startTimeLerp;
    private float journeyLengthLerp;
    private float journeyLengthScale;
    [HideInInspector] public bool startTransi;
    [HideInInspector] public bool startTransiBack;
    [HideInInspector] public bool FollowBacktransi;
    [HideInInspector] public bool DoOnce;
    /// <summary>
    /// Set to this transform itself, so its position is always the current one and the phase 4 and
    /// phase 1 lerps start each frame from wherever the object is.
    /// </summary>
    private Transform placementEndPhase2;
    private bool moveToPhase4;
    public bool correctPlacementPhase4;
    public Transform PlacementPhase4;
    public float SpeedPhase4;
    public List<GameObject> VisualUtensils = new List<GameObject>();
    public List<GameObject> CloudList = new List<GameObject>();
    public List<GameObject> UtensilVisualElements = new List<GameObject>();
    /// <summary>
    /// Entry i is the starting scale of CloudList[i]; the cloud lerps rely on that index pairing.
    /// </summary>
    private List<Vector3> cloudScale = new List<Vector3>();
    /// <summary>
    /// The group shrinks from full size 1 to newScale, and the clouds shrink to cloudNewScale.
    /// </summary>
    private float oldScale = 1;
    private float newScale = 6.810022E-03f;
    private float cloudNewScale = 7.691189E-03f;
    /// <summary>
    /// Cleared after the hand-off to TransitionManager and set again when the back trip ends.
    /// </summary>
    private bool onceforTransi = true;
    public float speedLerp = 1;
    private bool moveToPhase1;
    [HideInInspector] public bool canDo = true;
    /// <summary>
    /// Offsets of the cube's cloud from MysticCube at full size and when shrunk.
    /// </summary>
    private Vector3 movingCubeCloudBasePos = new Vector3(0, -1.3f, 0);
    private Vector3 movingCubeCloudNewPost = new Vector3(0, -0.009040833f, 0);
    /// <summary>
    /// Never set back to true here, so this instance loads the level only once.
    /// </summary>
    private bool onceForLevelLoad = true;

    private void Awake()
    {
        SINGLETON = this;
    }

    void Start()
    {
        Initialization();
    }

    public void Initialization()
    {
        startPoint = gameObject;
        basePlacement = transform.position;
        // Each utensil's grandchildren are added to VisualUtensils; the list isn't cleared, so a
        // second call appends the same objects again.
        foreach (var utensil in UtensilManager.SINGLETON.Utensils)
        {
            foreach (Transform child in utensil.transform)
            {
                foreach (Transform childi in child.transform)
                {
                    VisualUtensils.Add(childi.gameObject);
                }
            }
        }

        foreach (var UtensilVisualElement in UtensilVisualElements)
        {
            // Parenting the elements to this object makes them move and scale with it.
            UtensilVisualElement.transform.SetParent(this.transform);
            foreach (Transform child in UtensilVisualElement.transform)
            {
                foreach (Transform childi in child.transform)
                {
                    childi.gameObject.SetActive(true);
                }
            }
        }

        // The gathered utensil grandchildren are hidden, while the grandchildren of
        // UtensilVisualElements were just activated.
        for (int i = 0; i < VisualUtensils.Count; i++)
        {
            VisualUtensils[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        TransitionPhase1To2();
        TransitionPhase2To1();
        CorrectPlacement();
        Transition2To4();
        Transition4To1();
    }

    public void UtensilTransi()
    {
        // Won't start while a trip is running, while the utensils are moving, or while any of the
        // four challenges still exists.
        if (canDo && !UtensilManager.SINGLETON.Moving && MortarChallenge.SINGLETON == null && PotChallenge.SINGLETON == null && TajineChallenge.SINGLETON == null && MysticCubeChallenge.SINGLETON == null)
        {
            UtensilManager.SINGLETON.canDo = false;
            // CloudList[i] is read back at the same i, so this pairing with cloudScale holds when
            // CloudList starts empty.
            for (int i = 0; i < GameObject.FindGameObjectsWithTag("CloudVisual").Length; i++)
            {
                CloudList.Add(GameObject.FindGameObjectsWithTag("CloudVisual")[i]);
                cloudScale.Add(CloudList[i].transform.localScale);
            }

            startTransi = true;
            startTimeLerp = Time.time;
            // The distance from the first visual utensil sets the trip length, so VisualUtensils
            // needs at least one entry.
            journeyLengthLerp = Vector3.Distance(VisualUtensils[0].gameObject.transform.position, gameObject.transform.position);
            for (int i = 0; i < VisualUtensils.Count; i++)
            {
                VisualUtensils[i].SetActive(false);
            }
            ChangeScene.SINGLETON.MoveToNextScene();
            PassDownIngredients.SINGLETON.PassDown();
            // This canDo and UtensilManager's both stay off until TransitionPhase2To1 finishes.
            canDo = false;
            CubeMoving.SINGLETON.CanUpdateCloud = false;
            if (GameObject.FindGameObjectWithTag("RewardFX") != null)
            {
                GameObject.FindGameObjectWithTag("RewardFX").GetComponent<Animator>().SetBool("EndAnim", true);
            }
            if (MusiqueTransition.SINGLETON != null)
            {
                FindObjectOfType<AudioManager>().Play("Jingle2");
            }
        }
    }

    //// Si tu appelles ça, tu reviens en arrière
    public void UtensilTransiBack()
    {
        FollowBacktransi = true;
    }


    public void TransitionToPhase4()
    {
        moveToPhase4 = true;
        startTimeLerp = Time.time;
        placementEndPhase2 = transform;
        journeyLengthLerp = Vector3.Distance(transform.position, PlacementPhase4.position);
        // Phase 4 facing is set at once, at the start of the move.
        transform.localEulerAngles = new Vector3(32f, 212.5f, 2.5f);
    }

    public void TransitionToPhase1()
    {
        startTimeLerp = Time.time;
        journeyLengthLerp = Vector3.Distance(transform.position, basePlacement);
        // 1 − 0.006810022 ≈ 0.99319, the scale span Transition4To1 divides by.
        journeyLengthScale = oldScale - newScale;
        moveToPhase1 = true;
        correctPlacementPhase4 = false;
        CubeMoving.SINGLETON.CanUpdateCloud = true;
    }


    private void TransitionPhase1To2()
    {
        if (startTransi)
        {
            if (CubeUtensil.SINGLETON != null)
            {
                CubeMoving.SINGLETON.CanUpdateCloudForTransiBack = false;
            }
            // Example: speedLerp 1 and journeyLengthLerp 4 give fracJourney 0.5 at 2 s; SmoothStep
            // keeps that at 0.5, so the scale is about 0.503, and because SmoothStep clamps,
            // everything settles at 4 s.
            float distCover = (Time.time - startTimeLerp) * speedLerp;
            float fracJourney = distCover / journeyLengthLerp;


            transform.localScale = Vector3.Lerp(new Vector3(oldScale, oldScale, oldScale),
                new Vector3(newScale, newScale, newScale), Mathf.SmoothStep(0f, 1f, fracJourney));
            transform.position = Vector3.Lerp(basePlacement, endPoint.transform.position,
                Mathf.SmoothStep(0f, 1f, fracJourney));
            for (int i = 0; i < CloudList.Count; i++)
            {
                CloudList[i].transform.localScale = Vector3.Lerp(cloudScale[i],
                    new Vector3(cloudNewScale, cloudNewScale, cloudNewScale), Mathf.SmoothStep(0f, 1f, fracJourney));
            }

            // The cube's cloud follows MysticCube's current position while moving between the two
            // offsets.
            if (CubeUtensil.SINGLETON != null)
            {
                CubeMoving.SINGLETON.cloud.transform.position =
                    Vector3.Lerp(
                        CubeMoving.SINGLETON.MysticCube.transform.position +
                        movingCubeCloudBasePos,
                        CubeMoving.SINGLETON.MysticCube.transform.position +
                        movingCubeCloudNewPost,
                        Mathf.SmoothStep(0f, 1f, fracJourney));
            }

            // Handing off to the camera only when the scale and position have both reached their
            // end, within the lerp's rounding; onceforTransi limits the call to once per trip.
            if (transform.localScale == new Vector3(newScale, newScale, newScale) && transform.position == endPoint.transform.position)
            {
                if (onceforTransi)
                {
                    TransitionManager.SINGLETON.Transi1To2();
                    onceforTransi = false;
                }
            }
        }
    }

    private void TransitionPhase2To1()
    {
        if (startTransiBack)
        {
            // Dividing by 5 makes the back trip take five times as long as the outbound one over
            // the same distance.
            float distCover = (Time.time - startTimeLerp) * speedLerp / 5;
            float fracJourney = distCover / journeyLengthLerp;


            transform.localScale = Vector3.Lerp(new Vector3(newScale, newScale, newScale),
                new Vector3(oldScale, oldScale, oldScale), Mathf.SmoothStep(0f, 1f, fracJourney));
            transform.position = Vector3.Lerp(endPoint.transform.position, basePlacement,
                Mathf.SmoothStep(0f, 1f, fracJourney));
            for (int i = 0; i < CloudList.Count; i++)
            {
                CloudList[i].transform.localScale = Vector3.Lerp(
                    new Vector3(cloudNewScale, cloudNewScale, cloudNewScale), cloudScale[i],
                    Mathf.SmoothStep(0f, 1f, fracJourney));
            }

            if (CubeUtensil.SINGLETON != null)
            {
                CubeMoving.SINGLETON.cloud.transform.position =
                    Vector3.Lerp(
                        CubeMoving.SINGLETON.MysticCube.transform.position +
                        movingCubeCloudNewPost,
                        CubeMoving.SINGLETON.MysticCube.transform.position +
                        movingCubeCloudBasePos,
                        Mathf.SmoothStep(0f, 1f, fracJourney));
            }

            // Only scale is checked; position reaches basePlacement on the same fraction.
            if (transform.localScale == new Vector3(oldScale, oldScale, oldScale))
            {
                startTransiBack = false;
                onceforTransi = true;
                canDo = true;
                UtensilManager.SINGLETON.canDo = true;
                if (CubeUtensil.SINGLETON != null)
                {
                    CubeMoving.SINGLETON.CanUpdateCloud = true;
                    CubeMoving.SINGLETON.CanUpdateCloudForTransiBack = true;
                }
            }

            // Called every frame while the back trip runs, including the last one.
            SelectIngredientToReactButtonHandler.SINGLETON.EmptyUtensils();
        }
    }

    private void Transition2To4()
    {
        if (moveToPhase4)
        {
            // Linear, with no SmoothStep; the move ends within 0.01 units rather than on exact
            // equality.
            float distCover = (Time.time - startTimeLerp) * SpeedPhase4;
            float fracJourney = distCover / journeyLengthLerp;

            transform.position = Vector3.Lerp(placementEndPhase2.position, PlacementPhase4.position, fracJourney);
            if (Vector3.Distance(transform.position, PlacementPhase4.position) < 0.01f)
            {
                moveToPhase4 = false;
                correctPlacementPhase4 = true;
            }
        }
    }

    private void Transition4To1()
    {
        if (moveToPhase1)
        {
            float distCover = (Time.time - startTimeLerp) * speedLerp;
            float fracJourney = distCover / journeyLengthLerp;
            // Scale advances 20 times slower than speedLerp alone; with speedLerp 1 it reaches
            // full size after about 19.9 s (20 × 0.99319), independent of the distance.
            float distCoverScale = (Time.time - startTimeLerp) * speedLerp / 20;
            float fracJourneyScale = distCoverScale / journeyLengthScale;
            transform.localScale = Vector3.Lerp(new Vector3(newScale, newScale, newScale),
                new Vector3(oldScale, oldScale, oldScale), fracJourneyScale);
            // Starts from placementEndPhase2, which only TransitionToPhase4 sets, so that call
            // must have come first.
            transform.position = Vector3.Lerp(placementEndPhase2.position, basePlacement, fracJourney);
            for (int i = 0; i < CloudList.Count; i++)
            {
                CloudList[i].transform.localScale = Vector3.Lerp(
                    new Vector3(cloudNewScale, cloudNewScale, cloudNewScale), cloudScale[i], fracJourneyScale);
            }
            // The level loads only when position and scale are both back; onceForLevelLoad
            // stops it from loading again on later frames.
            if (transform.position == basePlacement)
            {
                if (transform.localScale == new Vector3(oldScale, oldScale, oldScale))
                {
                    if (onceForLevelLoad)
                    {
                        GameObject.Find("LevelLoader").GetComponent<LevelLoader>().LoadLevel(2);
                        onceForLevelLoad = false;
                    }
                }
            }
        }
    }

    void CorrectPlacement()
    {
        // While UtensilManager moves the utensils, the visual elements are re-synced every frame.
        if (UtensilManager.SINGLETON.Moving)
        {
            ChangePlacement();
        }

        // This runs after the phase 1 and back-trip steps in Update, so the pin to endPoint
        // overrides their position for the frame.
        if (FollowBacktransi)
        {
            transform.position = endPoint.transform.position;
        }
    }

    public void ChangePlacement()
    {
        // Elements are matched by index, so UtensilVisualElements needs at least as many entries
        // as Utensils; the rotation set is the same on every pass.
        for (int i = 0; i < UtensilManager.SINGLETON.Utensils.Count; i++)
        {
            UtensilVisualElements[i].transform.position = UtensilManager.SINGLETON.Utensils[i].transform.position;
            transform.rotation = Quaternion.Euler(UtensilManager.SINGLETON.transform.eulerAngles);
        }
    }
}
