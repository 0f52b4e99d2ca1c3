/*
 * Holds a spawned weather's name and the ground-colour settings PlanetGeneration reads.
 */
using UnityEngine;

public class Weather : MonoBehaviour {
    public string Name;
    public int TileID;

    [Header("Tweakable")]
    public bool TakeGroundColor;
    public bool ChangesGroundColor;
    public Color ColorGroundTakes;
}
