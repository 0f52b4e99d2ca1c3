/*
 * Holds the ID of the objective that a button currently shows.
 */
using UnityEngine;

public class ObjectiveButton : MonoBehaviour
{
    public int correspondingID;
}
