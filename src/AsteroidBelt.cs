/*
 * Lays out Segments points of a ring on a LineRenderer in the local XZ plane, at Radius times the
 * larger of two sibling scales, then hides it. Awake builds it once and Show only re-enables it,
 * so new Radius or Segments values need another Initialization call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class AsteroidBelt : MonoBehaviour
{
    public LineRenderer LineRenderer;

    public float Radius;

    public int Segments;

    public Transform Self;

    public void Show()
    {
        LineRenderer.enabled = true;
    }

    void Awake()
    {
        Initialization();
    }

    public void Initialization()
    {
        if (LineRenderer == null)
        {
            LineRenderer = GetComponent<LineRenderer>();
        }
        if (Self == null)
        {
            Self = transform;
        }
        // Reads the siblings at child indices 0 and 2, so the parent must have at least three
        // children.
        float LargestParentChildScale = Mathf.Max(Self.parent.GetChild(0).localScale.x, Self.parent.GetChild(2).localScale.x);

        float newx = 0;
        float newy = 0;
        float newz = 0;

        // Points start at 20 degrees and step 360/Segments. With Segments 0 the loop never runs
        // and the line stays empty.
        float Turn = 20.0f;

        LineRenderer.positionCount = Segments;
        LineRenderer.startWidth = 10;
        LineRenderer.endWidth = 10;

        for (int point = 0; point < Segments; point++)
        {
            newx = Mathf.Sin(Mathf.Deg2Rad * Turn) * Radius * LargestParentChildScale;
            newz = Mathf.Cos(Mathf.Deg2Rad * Turn) * Radius * LargestParentChildScale;
            LineRenderer.SetPosition(point, new Vector3(newx, newy, newz));
            Turn += 360f / Segments;
        }
        LineRenderer.enabled = false;
    }
}
