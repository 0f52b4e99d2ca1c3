/*
 * Lets the player drag the sun along the segment from PointOne to PointTwo, using Displacement as
 * its 0–1 position. Update does nothing in scenes 2 and 3 or while no TajineUtensil exists.
 * Otherwise scale() grows the sun while it is hovered or dragged and keeps the particle radius in
 * proportion. sunDisplacement() maps mouse x onto Displacement. Releasing it past 0.95 locks it at
 * 1, sets IsCooking and starts the tajine if it has no Challenge. Releasing it lower lets it slide
 * back toward PointOne.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingSun : MonoBehaviour
{
    public static MovingSun SINGLETON;

    [Header("Tweakable")]
    public float SpeedGoingBackToPlace;
    public float MaxScale = 1.2f;
    public float TimeToScale = 3.5f;
    public float DistanceToCook;

    public Transform PointOne;
    public Transform PointTwo;
    public float Displacement;

    public Utensil ActualUtensil;

    private float mousePosition;
    private bool canSunMove;

    private bool onceForDistance;

    public Transform Self;
    private bool canReturnValue;

    public bool IsCooking;
    public bool needsToReturn;

    private Vector3 baseScale;

    private RaycastHit rayCastOnSun;

    private ParticleSystem Particles;

    private float timeSpent;

    private float initialParticleRadius;

    void Awake()
    {
        // Keeps the slide-back speed at a minimum of 1 unit of Displacement per second.
        if (SpeedGoingBackToPlace < 1)
        {
            SpeedGoingBackToPlace = 1;
        }

        if (Self == null)
        {
            Self = this.GetComponent<Transform>();
        }

        SINGLETON = this;

        if (Particles == null)
        {
            Particles = GetComponentInChildren<ParticleSystem>();
        }

        // Radius before any scaling; scale() multiplies it by the sun's growth ratio.
        initialParticleRadius = Particles.shape.radius;
    }

	// Use this for initialization
	void Start ()
    {
        baseScale = Self.localScale;

        // The starting position comes from Displacement as set in the inspector.
        this.transform.position = Vector3.Lerp(PointOne.position, PointTwo.position , Displacement);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (ChangeScene.SINGLETON.CurrentScene == 2 || ChangeScene.SINGLETON.CurrentScene == 3 || TajineUtensil.SINGLETON == null)
        {
            return;
        }

        scale();
        sunDisplacement();
	}

    private void sunDisplacement()
    {
        Ray rayCastSun = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(rayCastSun, out rayCastOnSun))
        {
            // A drag only starts on a press made over a collider tagged Sun.
            if(rayCastOnSun.collider.gameObject.tag == "Sun" && Input.GetMouseButtonDown(0))
            {
                canSunMove = true;
            }
        }

        if (canSunMove)
        {
            mousePosition = Input.mousePosition.x;

            if (Input.GetMouseButton(0))
            {
                // Example: PointOne at screen x 100, PointTwo at 500 and the mouse at 300 give
                // 0.5. A mouse outside that range gives values below 0 or above 1.
                Displacement = (mousePosition - Camera.main.WorldToScreenPoint(PointOne.position).x) / (Camera.main.WorldToScreenPoint(PointTwo.position).x - Camera.main.WorldToScreenPoint(PointOne.position).x);
            }
        }

        if (!Input.GetMouseButton(0))
        {
            if (Displacement > 0.95f)
            {
                // needsToReturn means the sun is already locked. Dragging it past PointTwo and
                // releasing there gives 0.94, so the next frames slide it back and stop cooking.
                // Releasing at exactly 1 locks it again.
                if (needsToReturn && Displacement > 1f)
                {
                    Displacement = 0.94f;
                    needsToReturn = false;
                }
                else
                {
                    Displacement = 1f;

                    needsToReturn = true;

                    IsCooking = true;

                    if (TajineUtensil.SINGLETON.Challenge == null)
                    {
                        TajineUtensil.SINGLETON.StartUsing();
                    }
                }
            }
            else if (Displacement < 0.95f)
            {
                // The value 0.95 exactly matches neither branch, so the sun stays put there. Below
                // 0 the sun rests at PointOne, because Lerp clamps, while Displacement keeps
                // falling.
                Displacement -= SpeedGoingBackToPlace * Time.deltaTime;

                IsCooking = false;
            }
        }

        // Vector3.Lerp clamps Displacement to 0–1, so the sun stays on the segment.
        Self.position = Vector3.Lerp(PointOne.position, PointTwo.position, Displacement);

        border();

        // Releasing the button ends the drag, so another press on the sun is needed to move it
        // again.
        if(Input.GetMouseButtonUp(0))
        {
            canSunMove = false;
        }
    }

    public void ResetSun()
    {
    }

    private void border()
    {
        // Snaps to an endpoint when the sun is past it in x and on its outer side in y.
        if (Self.position.x > PointTwo.position.x)
        {
            if (Self.position.y < PointTwo.position.y)
            {
                Self.position = PointTwo.position;
            }
        }
        if (Self.position.x < PointOne.position.x)
        {
            if (Self.position.y > PointOne.position.y)
            {
                Self.position = PointOne.position;
            }
        }
    }

    private void scale()
    {

        Ray rayLaunch = Camera.main.ScreenPointToRay(Input.mousePosition);

        // A sun being dragged keeps growing even when the cursor slips off it.
        if (canSunMove || (Physics.Raycast(rayLaunch, out rayCastOnSun) && rayCastOnSun.collider.transform == Self))
        {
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
        ParticleSystem.ShapeModule shape = Particles.shape;
        // Example: a base x of 1 scaled to 1.2 makes the particle radius 1.2 times its initial
        // value.
        shape.radius = initialParticleRadius * Self.localScale.x / baseScale.x;
    }
}
