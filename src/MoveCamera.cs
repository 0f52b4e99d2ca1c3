/*
 * Once StartMove raises IsMoving, each frame eases the camera toward NewCameraPosition and
 * planetTransform toward a point fixed in Start. When the camera is within 0.1 units it snaps in
 * place and stops. If a Dough exists, the planet snaps too and the dough becomes movable.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public static MoveCamera SINGLETON;

    public Transform NewCameraPosition;
    public Transform Self;
    public Transform planetTransform;
    public bool IsMoving;

    private Vector3 planetDestination;
    private void Awake()
    {
        SINGLETON = this;

        if (Self == null)
        {
            Self = this.transform;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Example: a cold-track OfficialPosition of (10,0,0) and a hot-track Radius of 4 give
        // (6,0,0).
        planetDestination = TrackAroundTheSun.COLDTRACK.OfficialPosition + new Vector3(-TrackAroundTheSun.HOTTRACK.Radius, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsMoving)
        {
            return;
        }
        // Each frame covers a deltaTime share of the remaining gap, so the motion eases out and
        // the 0.1 threshold ends it.
        Self.position = Vector3.Lerp(Self.position, NewCameraPosition.position, 1 * Time.deltaTime);

        planetTransform.position = Vector3.Lerp(planetTransform.position, planetDestination, 1 * Time.deltaTime);

        if (Vector3.Distance(Self.position, NewCameraPosition.position) < .1f)
        {
            Self.position = NewCameraPosition.position;
            IsMoving = false;

            // Without a Dough, the planet stays wherever its lerp left it rather than snapping.
            if (Dough.SINGLETON != null)
            {
                planetTransform.position = planetDestination;
                Dough.SINGLETON.CanBeMoved = true;
            }
        }
    }

    public void StartMove()
    {
        IsMoving = true;
    }
}
