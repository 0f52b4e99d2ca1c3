/*
 * Moves and turns this object through the phase transitions 1 to 2, 2 to 1, 2 to 3, 3 to 4 and 4
 * to 1 as per-frame interpolations. Each public trigger records a start time, a start pose and a
 * journey length, then raises a flag. Update calls all five Smooth methods every frame, and only
 * those whose flag is set do anything. The triggers and Smooth methods share startTime,
 * oldRotation, oldTransfrom and the journey lengths, so starting one transition overwrites values
 * another in progress is reading. A finished transition calls into other singletons such as
 * MixerMovement, UtensilTransition and Dough.
 */
using UnityEngine;

public class TransitionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static TransitionManager SINGLETON;

    [HideInInspector] public bool InPosition;
    public GameObject Mixer;
    public Transform PlacementforPhase3;
    [HideInInspector] public bool SetupTransiCamera;
    public float Speed;
    [HideInInspector] public float startTime;

    /// <summary>
    /// Degrees between the start and end x rotation, set by Transi1To2 and reused by the return
    /// lerp in Smooth2To1.
    /// </summary>
    private float journeyLengthX;

    [HideInInspector] public bool FollowMixeur;
    [HideInInspector] public bool BoolTransi2To1;
    [HideInInspector] public bool BackToPhase1Engaged;
    [HideInInspector] public Vector3 oldRotation;
    [HideInInspector] public Vector3 newRotation;

    public bool startPhase2To3Transi;
    private float journeyLengthY;
    public float SpeedPhase2;
    public float journeyTime;
    private Transform MixerTransform;

    /// <summary>
    /// Holds this same transform, not a snapshot, so its position is the current position every
    /// time it is read.
    /// </summary>
    private Transform oldTransfrom;
    private bool onceForPhase3;
    private Transform planetTemp;
    private bool InPositionPlanetPhase3;
    private bool RotationEndPhase3;
    public float speedPhase3;
    /// <summary>
    /// Unity reports local Euler angles in the 0 to 360 range, so this target reads back as (21,
    /// 180, 0), which is the form Smooth2To3 compares against.
    /// </summary>
    private Vector3 rotationForPhase3 = new Vector3(381, 180, 0);

    /// <summary>
    /// Grows by a fixed 0.012 per frame, not by time, so the phase 3 turn takes about 84 frames
    /// whatever the speed settings.
    /// </summary>
    private float fracJourneyRotation;

    [HideInInspector] public Vector3 PlacementForPhase4;
    private bool PlacementPhase4;
    /// <summary>
    /// Shared by the 3-to-4 and 4-to-1 trips; each trigger sets it to the distance left to cover.
    /// </summary>
    private float journeyLength;
    public float SpeedPhase4;

    /// <summary>
    /// Pose captured in Start; Smooth4To1 brings the object back to it.
    /// </summary>
    private Vector3 startPlacement;
    private Vector3 startEulerAngle;
    private bool PlacementPhase4To1;
    public float SpeedPhase4To1;

    public GameObject ButtonToDisable;
    public GameObject UIToDisable;
    /// <summary>
    /// Assigned only in OnclicTransi2To3, to a sun that has an Animator; Smooth3To4 reads it when
    /// phase 4 is reached.
    /// </summary>
    private GameObject AnimatorSun;

    private void Awake()
    {
        SINGLETON = this;
    }

    private void Start()
    {
        startPlacement = transform.position;
        startEulerAngle = transform.localEulerAngles;

        if (MixerTransform == null)
        {
            // The tag lookup runs only if nothing is assigned yet.
            MixerTransform = GameObject.FindGameObjectWithTag("Mixer").transform;
        }
    }

    void Update()
    {
        Smooth1To2();
        Smooth2To1();
        Smooth2To3();
        Smooth3To4();
        Smooth4To1();
    }

    private void Smooth1To2()
    {
        if (SetupTransiCamera)
        {
            // Example: with Speed 15 and a 30 degree x change, fracJourney is 0.5 after 1 s and 1
            // after 2 s; Vector3.Lerp clamps anything beyond 1.
            float distCover = (Time.time - startTime) * Speed;
            float fracJourney = distCover / journeyLengthX;
            transform.localEulerAngles = Vector3.Lerp(oldRotation, newRotation, fracJourney);


            // Ends only when both x and y have reached the target, as read back in 0 to 360 form.
            if (transform.localEulerAngles.x >= newRotation.x)
            {
                if (transform.localEulerAngles.y >= newRotation.y)
                {
                    FollowMixeur = true;
                    MixerMovement.SINGLETON.Phase1ToPhase2();
                    SetupTransiCamera = false;
                    // Any sun displacement above 0.01 is set to 0.94 and flagged to return.
                    if (MovingSun.SINGLETON.Displacement > 0.01f)
                    {
                        MovingSun.SINGLETON.Displacement = 0.94f;
                        MovingSun.SINGLETON.needsToReturn = true;
                    }
                }
            }
        }
        if (FollowMixeur)
        {
            // Uses the same minus 15 degree x offset as the target built in Transi1To2, so the
            // hand-off from the lerp doesn't jump.
            transform.LookAt(Mixer.transform);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x - 15, transform.localEulerAngles.y,
                transform.localEulerAngles.z);
        }
    }

    private void Smooth2To1()
    {
        if (BackToPhase1Engaged)
        {
            float distCover = (Time.time - startTime) * Speed;
            float fracJourney = distCover / journeyLengthX;
            // Plays the Transi1To2 lerp in reverse, using startTime and journeyLengthX as last
            // set; by the time the fraction passes 1, Lerp has already clamped to oldRotation.
            transform.localEulerAngles = Vector3.Lerp(newRotation, oldRotation, fracJourney);
            if (fracJourney > 1)
            {
                FollowMixeur = false;
                BoolTransi2To1 = false;
                BackToPhase1Engaged = false;
            }
        }
    }

    private void Smooth2To3()
    {
        if (startPhase2To3Transi)
        {
            float distCover = (Time.time - startTime) * speedPhase3;
            float fracJourney = distCover / journeyLengthY;
            if (Vector3.Distance(transform.position, PlacementforPhase3.position) > 1)
            {
                // Because oldTransfrom is this transform, each frame covers fracJourney ×
                // deltaTime / 0.0185 of the remaining gap, so the steps grow as time passes; the
                // deltaTime factor evens out frame-rate differences.
                transform.position = Vector3.Lerp(oldTransfrom.position, PlacementforPhase3.position, fracJourney * Time.deltaTime/0.0185f);
                transform.LookAt(planetTemp);
            }
            else
            {
                InPositionPlanetPhase3 = true;
            }

            // The turn starts once the object is within 46 units, so it overlaps the end of the
            // approach.
            if (Vector3.Distance(transform.position, PlacementforPhase3.position) < 46)
            {
                fracJourneyRotation += 0.012f;
                // On the first frame in range only the current rotation is recorded as the start;
                // the lerp begins on the next frame.
                if (onceForPhase3)
                {
                    transform.localEulerAngles =
                        Vector3.Lerp(oldRotation, rotationForPhase3, fracJourneyRotation);
                }
                if (!onceForPhase3)
                {
                    oldRotation = transform.localEulerAngles;
                    onceForPhase3 = true;
                }

                // Vector3 == is approximate in Unity, so this fires once the clamped lerp settles
                // on the target.
                if (transform.localEulerAngles ==
                    new Vector3(rotationForPhase3.x - 360, rotationForPhase3.y, rotationForPhase3.z))
                {
                    RotationEndPhase3 = true;
                }
            }

            // Each condition can be met first and stays set until OnclicTransi2To3 resets it.
            if (InPositionPlanetPhase3 && RotationEndPhase3)
            {
                startPhase2To3Transi = false;
                MovementBool();
                if (Dough.SINGLETON != null)
                {
                    Dough.SINGLETON.CanSetP4Placement = true;
                }
                
            }
        }
    }

    private void Smooth3To4()
    {
        if (PlacementPhase4)
        {
            float distCover = (Time.time - startTime) * Speed;
            float fracJourney = distCover / journeyLength;
            // The angle fraction runs at twice the rate, so the turn to (0, 180, 0) completes in
            // half the time fracJourney takes to reach 1.
            float distCoverAngle = (Time.time - startTime) * Speed * 2;
            float fracJourneyAngle = distCoverAngle / journeyLength;

            // Same moving-start easing as in Smooth2To3, passed through SmoothStep; the trip ends
            // only when position and angles both equal their targets under Vector3's approximate
            // ==.
            transform.position = Vector3.Lerp(oldTransfrom.position, PlacementForPhase4, Mathf.SmoothStep(0f, 1f, fracJourney *  Time.deltaTime/0.0185f));
            transform.localEulerAngles =
                Vector3.Lerp(oldRotation, new Vector3(0, 180, 0), Mathf.SmoothStep(0f, 1f, fracJourneyAngle));

            if (transform.position == PlacementForPhase4 &&
                transform.localEulerAngles == new Vector3(0, 180, 0))
            {
                // Hands over to MovingPlanet and the utensils' phase 4 move, and clears the sun
                // animation flag set in OnclicTransi2To3.
                GetComponent<MovingPlanet>().enabled = true;
                PlacementPhase4 = false;
                MovementBool();
                UtensilTransition.SINGLETON.TransitionToPhase4();
                AnimatorSun.GetComponent<Animator>().SetBool("TransiP3Sun", false);

            }
        }
    }

    private void Smooth4To1()
    {
        if (PlacementPhase4To1)
        {
            float distCover = (Time.time - startTime) * SpeedPhase4To1;
            float fracJourney = distCover / journeyLength;
            // Rotation runs four times as fast as position on the way back.
            float distCoverAngle = (Time.time - startTime) * SpeedPhase4To1 * 4;
            float fracJourneyAngle = distCoverAngle / journeyLength;

            transform.position = Vector3.Lerp(oldTransfrom.position, startPlacement, fracJourney * Time.deltaTime/0.0185f);
            transform.localEulerAngles = Vector3.Lerp(oldRotation, startEulerAngle, fracJourneyAngle);

            if (transform.position == startPlacement && transform.localEulerAngles == startEulerAngle)
            {
                // Only the flag is cleared; nothing else is notified when the return completes.
                PlacementPhase4To1 = false;
            }
        }
    }


    ///////////////////////// Call when it's time to transition  //////////////////////
    public void Transi1To2()
    {
        if (MusiqueTransition.SINGLETON != null)
        {
            MusiqueTransition.SINGLETON.once = true;
        }
        // The rotation is saved, LookAt is used only to measure the target, and the rotation is
        // then restored, so the object doesn't snap before the lerp.
        oldRotation = transform.localEulerAngles;
        transform.LookAt(Mixer.transform);
        newRotation = new Vector3(transform.localEulerAngles.x - 15, transform.localEulerAngles.y,
            transform.localEulerAngles.z);
        transform.localEulerAngles = oldRotation;

        startTime = Time.time;
        // Only the x difference sets the duration; all three angles advance with the same
        // fraction.
        journeyLengthX = newRotation.x - oldRotation.x;

        SetupTransiCamera = true;
    }

    public void Transi2To1()
    {
        // Smooth2To1 runs off BackToPhase1Engaged rather than this flag, and clears both when it
        // ends.
        BoolTransi2To1 = true;
        if (MusiqueTransition.SINGLETON != null)
        {
            MusiqueTransition.SINGLETON.once = true;
        }
    }

    public void OnclicTransi2To3()
    {
        if (MusiqueTransition.SINGLETON != null)
        {
            MusiqueTransition.SINGLETON.once = true;
            FindObjectOfType<AudioManager>().Play("Jingle3");
        }

        GameObject[] suns = GameObject.FindGameObjectsWithTag("Sun");
        foreach (GameObject sun in suns)
        {
            // Example: a sun at scale 4 is set to 2 and its particle shape radius is multiplied by
            // 3 (12 / 4).
            float oldScale = sun.transform.localScale.x;
            sun.transform.localScale = new Vector3(2, 2, 2);

            ParticleSystem particleForScale = sun.GetComponentInChildren<ParticleSystem>();
            ParticleSystem.MainModule particleMainForScale = particleForScale.main;
            particleMainForScale.startSize = 6;
            ParticleSystem.ShapeModule particleShapeForScale = particleForScale.shape;
            particleShapeForScale.radius *= 12 / oldScale;


            if (sun.GetComponent<Animator>() != null)
            {
                // If several suns have an Animator, the last one found is kept.
                AnimatorSun = sun;
                sun.GetComponent<Animator>().SetBool("TransiP3Sun", true);
            }
        }

        GameObject[] tracks = GameObject.FindGameObjectsWithTag("Radius");
        for (int i = 0; i < tracks.Length; i++)
        {
            // The radius is enlarged before Initialization so each track is rebuilt at the new
            // size.
            tracks[i].GetComponent<TrackAroundTheSun>().Radius *= 2.8f;
            tracks[i].GetComponent<TrackAroundTheSun>().Initialization();
        }

        oldRotation = transform.localEulerAngles;
        startTime = Time.time;
        // Each trip starts its rotation and end flags afresh.
        fracJourneyRotation = 0;
        onceForPhase3 = false;
        InPositionPlanetPhase3 = false;
        RotationEndPhase3 = false;
        // The distance at the start sets the time scale for the whole approach.
        journeyLengthY = Vector3.Distance(transform.position, PlacementforPhase3.position);
        FollowMixeur = false;
        startPhase2To3Transi = true;
        // During the approach the object keeps facing the object tagged "Dough".
        planetTemp = GameObject.FindGameObjectWithTag("Dough").transform;
        oldTransfrom = transform;
    }

    public void OnClicTransi3To4()
    {
        if (MusiqueTransition.SINGLETON != null)
        {
            MusiqueTransition.SINGLETON.once = true;
            FindObjectOfType<AudioManager>().Play("Jingle4");
        }

        startTime = Time.time;
        oldTransfrom = transform;
        oldRotation = transform.eulerAngles;
        journeyLength = Vector3.Distance(transform.position, PlacementForPhase4);
        PlacementPhase4 = true;
    }

    public void OnClicTransi4To1()
    {
        startTime = Time.time;
        oldTransfrom = transform;
        oldRotation = transform.localEulerAngles;
        journeyLength = Vector3.Distance(transform.position, startPlacement);
        // MovingPlanet, enabled at the end of Smooth3To4, is switched off before the return trip.
        GetComponent<MovingPlanet>().enabled = false;
        PlacementPhase4To1 = true;
        
        // The utensils get a fixed rotation and start their own return, and UtensilManager input
        // is locked.
        UtensilTransition.SINGLETON.transform.localEulerAngles = new Vector3(15.5f, 180, 0);
        UtensilTransition.SINGLETON.TransitionToPhase1();
        UtensilManager.SINGLETON.canDo = false;
        ButtonToDisable.SetActive(false);
        UIToDisable.SetActive(false);
        if (MusiqueTransition.SINGLETON != null)
        {
            FindObjectOfType<AudioManager>().Play("Jingle5");
        }
    }
    /// <summary>
    /// Raised at the end of the 2-to-3 and 3-to-4 trips; nothing in this class clears it.
    /// </summary>
    public void MovementBool()
    {
        InPosition = true;
    }
}
