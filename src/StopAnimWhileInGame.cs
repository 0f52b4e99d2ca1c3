/*
 * Finds four utensil visuals by their clone names in UtensilTransition's list and pauses or
 * resumes their animation for mini-games. The mortar, pot and tajine use the animator bool
 * InMiniGame, and the cube uses the weight of animator layer 1. Start needs
 * UtensilTransition.SINGLETON and its list to be filled already. A name that is not found leaves
 * its field unassigned for the later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class StopAnimWhileInGame : MonoBehaviour
{
    public static StopAnimWhileInGame SINGLETON;

    public GameObject Mortar, Pot, Tajine, Cube;

    public List<GameObject> templist;

    private void Awake()
    {
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
    }

    void Start()
    {
        templist = UtensilTransition.SINGLETON.UtensilVisualElements;
        for (int i = 0; i < templist.Count; i++)
        {
            // Names must match the instantiated objects exactly, including the "(Clone)" suffix.
            if (templist[i].name == "Mortar(Clone)")
            {
                Mortar = templist[i];
            }
            if (templist[i].name == "Pot(Clone)")
            {
                Pot = templist[i];
            }
            if (templist[i].name == "Tajine(Clone)")
            {
                Tajine = templist[i];
            }
            if (templist[i].name == "MysticCube(Clone)")
            {
                Cube = templist[i];
            }
        }
    }

    public void StopAnimMortar()
    {
        Mortar.GetComponentInChildren<Animator>().SetBool("InMiniGame", true);
    }

    public void StartAnimMortar()
    {
        Mortar.GetComponentInChildren<Animator>().SetBool("InMiniGame", false);
    }

    public void StopAnimPot()
    { 
        Pot.GetComponentInChildren<Animator>().SetBool("InMiniGame", true);
    }

    public void StartAnimPot()
    {
        Pot.GetComponentInChildren<Animator>().SetBool("InMiniGame", false);
    }

    public void StopAnimTajine()
    {
        Tajine.GetComponentInChildren<Animator>().SetBool("InMiniGame", true);
    }

    public void StartAnimTajine()
    {
        Tajine.GetComponentInChildren<Animator>().SetBool("InMiniGame", false);
    }

    public void StopAnimCube()
    {
        // Weight 0 mutes layer 1 and leaves the base layer playing; StartAnimCube restores it to
        // full weight.
        Cube.GetComponentInChildren<Animator>().SetLayerWeight(1, 0);
    }

    public void StartAnimCube()
    {
        Cube.GetComponentInChildren<Animator>().SetLayerWeight(1, 1);
    }
}
