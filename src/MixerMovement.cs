/*
 * Moves the mixer between Phase1Placement and Phase2Placement, spinning it and resizing it and the
 * cloud. It also grows the mixer slightly while the mouse hovers over it in the cooking scene.
 * Phase1ToPhase2 or Phase2ToPhase1 raise a one-frame start flag and a movement flag together. On
 * the next Update the start block records start scales, start time and distance and turns rotation
 * on. The movement block then advances by elapsed time until the mixer reaches its target. There
 * it calls TransitionManager.MovementBool and stops rotating.
 */
using UnityEngine;

public class MixerMovement : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake becomes SINGLETON; later ones leave it unchanged.
    /// </summary>
    public static MixerMovement SINGLETON;
    /**********************************************************************************/

    [HideInInspector] public bool Initialization;
    [HideInInspector] public bool InitializationPhase2;
    [HideInInspector] public bool InitializationEndPhase1;
    [HideInInspector] public bool InitializationEndPhase2;

    /**********************************************************************************/

    public GameObject Phase1Placement;
    public GameObject Phase2Placement;
    public GameObject cloud;
    public float speed = 1;

    private float startTime;
    private float journeyLength;
    /// <summary>
    /// Uniform scale the mixer reaches when it arrives at Phase2Placement.
    /// </summary>
    private float newScale = 4f;

    private Vector3 startScale;
    private Vector3 cloudScale;

    /**********************************************************************************/

    private bool rotateFromP1 = false;
    private bool rotateFromP2 =  false;

    /// <summary>
    /// Degrees per second, so a half-turn takes about 5.4 seconds.
    /// </summary>
    private float speedRotate = 33.5f;

    public Transform Self;

    public float MaxScale = 1.2f;
    public float TimeToScale = 3.5f;
    private Vector3 baseScale;
    private float timeSpent;

    // Use this for initialization
    void Awake ()
    {
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
        if (Self == null)
        {
            Self = this.transform;
        }
    }

    void Start()
    {
        // Hover scaling always uses this size taken at Start as its base, not whatever size a
        // transition leaves.
        baseScale = Self.localScale;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Uses Unity's approximate Vector3 equality, so hover scaling only works while the mixer
        // sits at Phase1Placement. When Self is this transform, it sets the scale every frame from
        // baseScale and overrides the scale a return move left.
        if(ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking && this.transform.position == Phase1Placement.transform.position)
        {
            scale();
        }

        if(rotateFromP1)
        {
            this.transform.Rotate(Vector3.up, Time.deltaTime * speedRotate);
        }
        if (rotateFromP2)
        {
            this.transform.Rotate(Vector3.up, Time.deltaTime * -speedRotate);
        }

        ////////////Start
        
        if(Initialization == true)
        {
            startScale = this.transform.localScale;
            cloudScale = cloud.transform.localScale;
            startTime = Time.time;
            journeyLength = Vector3.Distance(Phase1Placement.transform.position,
                                             Phase2Placement.transform.position);
            Initialization = false;

            rotateFromP1 = true;
        }

        if (InitializationPhase2 == true)
        {
            startScale = this.transform.localScale;
            cloudScale = cloud.transform.localScale;
            startTime = Time.time;
            journeyLength = Vector3.Distance(Phase2Placement.transform.position,
                                             Phase1Placement.transform.position);
            InitializationPhase2 = false;

            rotateFromP2 = true;
        }

        /////////End

        if (InitializationEndPhase1 == true)
        {
            // Example: journeyLength 10 and speed 1 give fracJourney 0.5 after 5 seconds. Slerp
            // and Lerp clamp at 1, so the mixer arrives after journeyLength/speed seconds.
            float distCovered = (Time.time - startTime) * speed;
            float fracJourney = distCovered / journeyLength;

            this.transform.position = Vector3.Slerp(Phase1Placement.transform.position,
                                                    Phase2Placement.transform.position,
                                                    fracJourney);

            this.transform.localScale = Vector3.Lerp(startScale,new Vector3(newScale, newScale, newScale), fracJourney);

            // The cloud grows alongside the mixer, toward its own fixed target scale.
            cloud.transform.localScale = Vector3.Lerp(cloudScale, new Vector3(2.771513f, 2.771513f, 2.771513f), fracJourney);
            // This only holds once fracJourney reaches 1, so MovementBool runs once, on the frame
            // of arrival.
            if (this.transform.position == Phase2Placement.transform.position)
            {
                TransitionManager.SINGLETON.MovementBool();
                InitializationEndPhase1 = false;

                rotateFromP1 = false;
            }
        }

        if (InitializationEndPhase2 == true)
        {
            float distCovered = (Time.time - startTime) * speed;
            float fracJourney = distCovered / journeyLength;

            this.transform.position = Vector3.Slerp(Phase2Placement.transform.position,
                                                    Phase1Placement.transform.position,
                                                    fracJourney);
            // On the way back, the mixer and cloud shrink toward the same small fixed scale.
            this.transform.localScale = Vector3.Lerp(startScale, new Vector3(0.2039542f, 0.2039542f, 0.2039542f), fracJourney);
            cloud.transform.localScale = Vector3.Lerp(cloudScale, new Vector3(0.2039542f, 0.2039542f, 0.2039542f), fracJourney);

            if (this.transform.position == Phase1Placement.transform.position)
            {
                TransitionManager.SINGLETON.MovementBool();
                InitializationEndPhase2 = false;

                rotateFromP2 = false;
            }
        }

    }

    public void Phase1ToPhase2()
    {
        Initialization = true;
        InitializationEndPhase1 = true;
    }

    public void Phase2ToPhase1()
    {
        InitializationPhase2 = true;
        InitializationEndPhase2 = true;
    }

    private void scale()
    {

        Ray rayLaunch = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(rayLaunch, out hit) && hit.collider.tag == "Mixer")
        {
            // With TimeToScale 3.5, hovering goes from base size to full MaxScale in about 0.29
            // seconds. Leaving the mixer shrinks it back at the same rate.
            timeSpent += Time.deltaTime * TimeToScale;
            if (timeSpent > 1)
            {
                timeSpent = 1;
            }
            Self.localScale = Vector3.Lerp(baseScale, baseScale * MaxScale, timeSpent);
        }
        else
        {
            timeSpent -= Time.deltaTime * TimeToScale;
            if (timeSpent < 0)
            {
                timeSpent = 0;
            }

            Self.localScale = Vector3.Lerp(baseScale, baseScale * MaxScale, timeSpent);
        }
    }
}
