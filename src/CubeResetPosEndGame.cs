/*
 * Exposes its first instance as SINGLETON; ResetPos zeroes this object's local rotation when a
 * cube game is graded.
 */
using UnityEngine;

public class CubeResetPosEndGame : MonoBehaviour
{
    public static CubeResetPosEndGame SINGLETON;

    private void Awake()
    {
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
    }
    public void ResetPos()
    {
        transform.localEulerAngles = new Vector3(0, 0, 0);
    }
}
