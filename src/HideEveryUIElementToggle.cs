/*
 * A toggle that hides a list of objects and, when turned back on, restores only those that were
 * active at Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class HideEveryUIElementToggle : MonoBehaviour
{
	public static HideEveryUIElementToggle SINGLETON;

	public Toggle Toggle;
	public List<GameObject> GameobjectsToHide = new List<GameObject>();
	public List<bool> GameobjectsToHideState = new List<bool>();

	void Awake() 
	{
		if(SINGLETON == null)
		{
			SINGLETON = this;
		}

		if(Toggle == null)
		{
			Toggle = GetComponent<Toggle>();
		}

		Toggle.isOn = true;		
	}

    // Start is called before the first frame update
    void Start()
    {
		// Records each object's active state once, index-aligned with GameobjectsToHide, so later
		// changes to those objects are not remembered.
		foreach(GameObject objectToHide in GameobjectsToHide)
		{
			if(objectToHide.activeSelf)
			{
				GameobjectsToHideState.Add(true);
			}
			else
			{
				GameobjectsToHideState.Add(false);
			}
		}
    }

	public void OnToggle()
	{
		for(int i = 0; i < GameobjectsToHide.Count; i++)
		{
			// On restores the recorded snapshot; off hides every listed object.
			if(Toggle.isOn && GameobjectsToHideState[i])
			{
				GameobjectsToHide[i].SetActive(true);
			}
			else
			{
				GameobjectsToHide[i].SetActive(false);
			}
		}
	}
}
