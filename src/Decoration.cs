using UnityEngine;

/// <summary>
/// Settings read when a plant prefab is placed on a tile.
/// </summary>
public class Decoration : MonoBehaviour
{
    /// <summary>
    /// When set, the decoration takes its tile's colour minus ColorDifferenceToApply.
    /// </summary>
    public bool TakeGroundColor;
    public Color ColorDifferenceToApply;
}
