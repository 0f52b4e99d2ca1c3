/*
 * While IsMoving is true, eases PlanetTransform toward the object named PlanetPositionPhase3 each
 * frame. Within 0.5 units it stops and, if a Dough exists, lets it be moved.
 */
using UnityEngine;

public class DoughMovement : MonoBehaviour
{
    public Transform PlanetTransform;
    public bool IsMoving;
    private Vector3 planetDestination;
    // Use this for initialization
    void Start()
    {
        planetDestination = GameObject.Find("PlanetPositionPhase3").transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if(!IsMoving)
        {
            return;
        }

        // Each frame covers a deltaTime share of the remaining gap, so the motion slows as it
        // nears the target.
        PlanetTransform.position = Vector3.Lerp(PlanetTransform.position, planetDestination, Time.deltaTime);

        if(Vector3.Distance(PlanetTransform.position, planetDestination) < 0.5f)
        {
            IsMoving = false;
            if(Dough.SINGLETON != null)
            {
                Dough.SINGLETON.CanBeMoved = true;
            }
        }
    }
}
