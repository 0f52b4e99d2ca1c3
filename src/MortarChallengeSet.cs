/*
 * Non-serializable struct holding a list of integer spawn-zone entries for a mortar challenge set.
 */
using System.Collections.Generic;
using UnityEngine;

public struct MortarChallengeSet
{
    public List<int> SpawnZones;
}
