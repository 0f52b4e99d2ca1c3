using UnityEngine;

public class PlanetTransition : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Reagents is set to the list FluidManager holds, not a copy made here.
        GetComponent<Dough>().Reagents = FluidManager.SINGLETON.SelectedReagents;
    }
}
