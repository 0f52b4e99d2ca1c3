/*
 * Drives the camera and the mystic cube during the cube mini game. While MiniGameRunning is set,
 * Update sends the camera to a fixed viewpoint, rotates the cube from mouse drags, zooms along z
 * from the scroll wheel and turns the camera to face the cube. Start finds the cube and its cloud
 * once, and the cloud is then placed under the cube every frame. When ResetPosCamera is set from
 * outside, Update eases the camera back to its starting pose. The public lerpfloat is shared by
 * the turn toward the cube and the return, so outside code resets it between them.
 */
using UnityEngine;

public class CubeMoving : MonoBehaviour
{
    public static CubeMoving SINGLETON;
    public GameObject MysticCube;
    [HideInInspector]
    public Vector3 DesiredPosition;
    [HideInInspector]
    public bool InMiniGame = false;

    [Header("Teawkable Camera")]
    public float MinZoom = 2;
    public float MaxZoom = 10;
    public float MouseDragSensitivity = 1;
    public float MouseZoomSensitivity = 1;


    [Header("Teawkable Rotation")]
    [Range(1, 100)]
    public float SpinningSpeedMultiplier;
    public float MinRotatingSpeed;
    [Range(1, 100)]
    public float DeacreseSpeedMultiplier;

    public float LerpSpeed;

    private bool clicOnceOnCollider = false;

    private Vector3 mouseDisplacement;
    private RaycastHit movePlanet;

    private Transform self;

    private Vector3 prevMousePosition;
    private Vector3 currentMousePosition;

    [HideInInspector]
    public bool onceForEndAnim;

    /// <summary>
    /// Divisor from mouse pixels to degrees: a 50 pixel drag turns the cube 5 degrees.
    /// </summary>
    private float ReverseSpeed = 10f;


    /// <summary>
    /// Set the first time CameraZoom computes the look-at rotation; nothing in this class clears
    /// it, so the turn keeps the angles from that first pass.
    /// </summary>
    private bool onceForRota;
    [HideInInspector]
    public bool ResetPosCamera;
    /// <summary>
    /// tempbaseRota is the camera rotation before it first turned to the cube and is the target of
    /// the return; tempSavePos and tempSaveRota record where the return starts.
    /// </summary>
    private Vector3 tempbaseRota;
    private Vector3 tempNewRota;
    private Vector3 tempSavePos;
    private Vector3 tempSaveRota;

    /// <summary>
    /// Interpolation factor advanced by Speed each frame, not scaled by time; with Speed 0.02 a
    /// turn or a return takes 50 frames.
    /// </summary>
    [HideInInspector]
    public float lerpfloat;
    private Vector3 basePlacement;
    [HideInInspector]
    public bool MiniGameRunning;
    public float Speed;

    public GameObject cloud;
    private Vector3 cloudBasePos;
    public bool CanUpdateCloud = true;
    public bool CanUpdateCloudForTransiBack = true;

    public bool CloudInPhase4 = true;

    private void Awake()
    {
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
    }

    void Start()
    {
        self = GetComponent<Transform>();
        //for the respaw
        basePlacement = transform.position;
        DesiredPosition = transform.position;
        // Only the element named MysticCube(Clone) is used, and only grandchildren of its children
        // are searched for Cloud.
        var visualElements = UtensilTransition.SINGLETON.UtensilVisualElements;

        for (int i = 0; i < visualElements.Count; i++)
        {
            if (visualElements[i].name == "MysticCube(Clone)")
            {
                MysticCube = visualElements[i];
                foreach (Transform child in MysticCube.transform)
                {
                    foreach (Transform grandchild in child)
                    {

                        if (grandchild.name == "Cloud")
                        {
                            cloud = grandchild.gameObject;
                            // Detached while keeping its world position, so the cloud no longer
                            // follows the cube's rotation; Update moves it each frame instead.
                            cloud.transform.SetParent(null, true);
                        }
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (CubeUtensil.SINGLETON != null)
        {
            //follow PlanetOfEverything
            if (CanUpdateCloud) cloud.transform.position = MysticCube.transform.position + new Vector3(0, -1.3f, 0);
            // With CanUpdateCloud false and CanUpdateCloudForTransiBack true, neither line runs
            // and the cloud stays where it is.
            if (!CanUpdateCloud && !CanUpdateCloudForTransiBack) cloud.transform.position = MysticCube.transform.position + new Vector3(0, -0.009040833f, 0);
            //if cube is in mini game
            if (MiniGameRunning)
            {
                // Runs on the first frame of a mini game only: resets the turn factor, sets the
                // animator's InMiniGame and sends the camera to a fixed viewpoint;
                // MysticCubeChallenge clears onceForEndAnim so the next game repeats it.
                if (!onceForEndAnim)
                {
                    tempSavePos = basePlacement;
                    DesiredPosition = basePlacement;
                    lerpfloat = 0;
                    MysticCube.GetComponentInChildren<Animator>().SetBool("InMiniGame", true);
                    onceForEndAnim = true;
                    DesiredPosition = new Vector3(-.5f, 6, 8.8f);
                }
                SetUpForMoving();
                CameraZoom();
            }

            //if you reset the position for the cam after the minigame
            if (ResetPosCamera && transform.localEulerAngles != tempbaseRota)
            {
                // Rotation and position share lerpfloat, so they arrive together; the return stops
                // once the factor reaches 1, and the factor is cleared for the next turn.
                lerpfloat += Speed;
                transform.localEulerAngles = Vector3.Lerp(tempSaveRota, tempbaseRota, lerpfloat);
                transform.position = Vector3.Lerp(tempSavePos, basePlacement, lerpfloat);
                if (lerpfloat >= 1)
                {
                    ResetPosCamera = false;
                    lerpfloat = 0;
                }
            }
        }
    }

    /// <summary>
    /// Arms dragging whenever either mouse button goes down; no collider is tested here.
    /// </summary>
    void RaycastForMovingPlanet()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            clicOnceOnCollider = true;
        }
    }
    /// <summary>
    /// Rotates the cube by the mouse movement since the last call: both horizontal branches change
    /// the y angle by minus dx/10, and vertical movement adds dy/10 to the z angle.
    /// </summary>
    void MovingThePlanet()
    {
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {

            mouseDisplacement = currentMousePosition - prevMousePosition;

            if (mouseDisplacement.x > 0)
            {
                MysticCube.transform.eulerAngles = new Vector3(MysticCube.transform.eulerAngles.x, MysticCube.transform.eulerAngles.y - (mouseDisplacement.x / ReverseSpeed), MysticCube.transform.eulerAngles.z);
            }
            if (mouseDisplacement.x < 0)
            {
                MysticCube.transform.eulerAngles = new Vector3(MysticCube.transform.eulerAngles.x, MysticCube.transform.eulerAngles.y + Mathf.Abs(mouseDisplacement.x / ReverseSpeed), MysticCube.transform.eulerAngles.z);

            }

            if (mouseDisplacement.y < 0)
            {
                MysticCube.transform.eulerAngles = new Vector3(MysticCube.transform.eulerAngles.x, MysticCube.transform.eulerAngles.y, MysticCube.transform.eulerAngles.z + (mouseDisplacement.y / ReverseSpeed));

            }
            if (mouseDisplacement.y > 0)
            {
                MysticCube.transform.eulerAngles = new Vector3(MysticCube.transform.eulerAngles.x, MysticCube.transform.eulerAngles.y, MysticCube.transform.eulerAngles.z + (mouseDisplacement.y / ReverseSpeed));

            }
        }

        prevMousePosition = currentMousePosition;
    }


    /// <summary>
    /// Order matters: the drag is applied before the press check, so on a press frame the previous
    /// position is synced to the current one first and the first drag frame starts without a jump.
    /// </summary>
    void SetUpForMoving()
    {
        currentMousePosition = Input.mousePosition;
        if (clicOnceOnCollider)
        {
            MovingThePlanet();
        }

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            prevMousePosition = currentMousePosition;
            RaycastForMovingPlanet();
        }

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            clicOnceOnCollider = false;
        }

    }

    void CameraZoom()
    {
        if (self.position.z >= MysticCube.transform.position.z - MysticCube.transform.lossyScale.z / 2 - MinZoom)
        {
            if (self.position.z <= MaxZoom)
            {
                float scrollFactor = Input.GetAxis("Mouse ScrollWheel");

                if (scrollFactor != 0)
                {
                    // Positive scroll lowers z: with sensitivity 1, a scroll of 0.1 moves the
                    // target 0.1 toward negative z.
                    DesiredPosition += Vector3.forward * (scrollFactor * MouseZoomSensitivity) * (-1);
                }

            }
        }


        // Covers the fraction deltaTime*LerpSpeed of the remaining gap each frame, for example
        // 0.016*5 = 8 percent.
        self.position = Vector3.Lerp(self.position, DesiredPosition, Time.deltaTime * LerpSpeed);

        // Clamping both the position and DesiredPosition keeps the ease from pushing past the
        // limit again; a cube at z 0 with depth 1 and MinZoom 2 gives a lower bound of 2.5.
        if (self.position.z < MysticCube.transform.position.z + MysticCube.transform.lossyScale.z / 2 + MinZoom)
        {
            float clampNumber = (MysticCube.transform.position.z + MysticCube.transform.lossyScale.z / 2 + MinZoom);

            self.position = new Vector3(self.position.x, self.position.y, clampNumber);
            DesiredPosition = new Vector3(self.position.x, self.position.y, clampNumber);
        }
        if (self.position.z > MaxZoom)
        {
            float clampNumber = MaxZoom;
            self.position = new Vector3(self.position.x, self.position.y, clampNumber);
            DesiredPosition = new Vector3(self.position.x, self.position.y, clampNumber);
        }
        if (!UtensilManager.SINGLETON.Moving)
        {
            // Finds the look-at rotation by applying LookAt and then restoring the old angles, so
            // the turn can be interpolated.
            if (!onceForRota)
            {
                tempbaseRota = transform.localEulerAngles;
                transform.LookAt(MysticCube.transform);
                tempNewRota = transform.localEulerAngles;
                transform.eulerAngles = tempbaseRota;
                onceForRota = true;
            }
            if (lerpfloat <= 1)
            {
                transform.localEulerAngles = Vector3.Lerp(tempbaseRota, tempNewRota, lerpfloat += Speed);
            }
            // After the turn completes, the pose is saved each frame as the start of the later
            // return, and the camera keeps facing the cube.
            if (lerpfloat > 1)
            {
                tempSavePos = transform.position;
                tempSaveRota = transform.localEulerAngles;
                transform.LookAt(MysticCube.transform);
            }
        }
    }

    public void ResartAnim()
    {
        MysticCube.GetComponentInChildren<Animator>().SetBool("InMiniGame", false);
    }
}
