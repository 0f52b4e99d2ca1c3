/*
 * From Start, makes the canvas use its own sorting order instead of its parent's.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOverrideSorting : MonoBehaviour
{
   public Canvas canvasComponent;

    // Use this for initialization
    void Start()
    {
        canvasComponent.overrideSorting = true;
    }
}
