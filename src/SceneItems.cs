/*
 * Two transform lists per scene: the items to hide and the items to show first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct SceneItems
{
    public List<Transform> ItemsToHide;
    public List<Transform> ItemsToShowFirst;
}
