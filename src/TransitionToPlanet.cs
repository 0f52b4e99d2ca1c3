/*
 * Keeps a wheel counter that scroll frames raise or lower and that resets 0.1 s after each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransitionToPlanet : MonoBehaviour
{
    private Vector3 basePosition;

    private float WheelTotalMovement;

    void Start()
    {
        basePosition = transform.position;
    }

    void Update()
    {

        float ScrollAmount = Input.GetAxis("Mouse ScrollWheel");

        // Each frame's scroll, up or down, moves the total by one.
        if(ScrollAmount > 0)
        {
            WheelTotalMovement += 1.0f;
            // Each scroll frame starts its own reset. Frames at 0 and 0.05 s give 2, and the first
            // reset zeroes it at 0.1 s.
            StartCoroutine(ResetWheel());
        }
        if (ScrollAmount < 0)
        {
            WheelTotalMovement -= 1.0f;
            StartCoroutine(ResetWheel());
        }
    }

    IEnumerator ResetWheel()
    {
        yield return new WaitForSeconds(.1f);
        WheelTotalMovement = 0;
    }
}
