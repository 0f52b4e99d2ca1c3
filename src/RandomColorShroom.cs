/*
 * Gives the first child renderer's material a random colour, with matching emission, at start.
 */
using UnityEngine;

public class RandomColorShroom : MonoBehaviour {
    void Start() {
        Material mat = GetComponentInChildren<Renderer>().material;
        mat.color = new Color(Random.value, Random.value, Random.value);
        mat.SetColor("_EmissionColor", mat.color);
    }
}
