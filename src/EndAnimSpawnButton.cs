/*
 * Opens the cube challenge's timed window, stamping its start time, then asks SpawnButon to spawn
 * the button.
 */
using UnityEngine;

public class EndAnimSpawnButton : MonoBehaviour
{
    public void AnimEventSpawnButton()
    {
        MysticCubeChallenge.SINGLETON.CanCheck = true;
        MysticCubeChallenge.SINGLETON.startTime = Time.time;
        SpawnButon.SINGLETON.SpawnButton();
    }
}
