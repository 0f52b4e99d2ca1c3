/*
 * Draws one temperature track as a closed circle with a LineRenderer and registers itself as the
 * static hot, warm or cold track by its Temperature. OfficialPosition, Radius along x from its
 * position, is the end point that Dough drags between.
 */
using UnityEngine;

public class TrackAroundTheSun : MonoBehaviour
{
    public static TrackAroundTheSun COLDTRACK;
    public static TrackAroundTheSun WARMTRACK;
    public static TrackAroundTheSun HOTTRACK;

    public LineRenderer LineRenderer;
    public TemperatureRange Temperature;
    public Vector3 OfficialPosition;

    public float Radius;
    public int Segments;
    public Transform Self;

    private void Awake()
    {
        Initialization();
    }

    // Fonction appelée lors du lancement de l'application ou lors d'un changement d'échelle.
    public void Initialization()
    {
        if(LineRenderer == null)
        {
            LineRenderer = GetComponent<LineRenderer>();
        }
        if(Self == null)
        {
            Self = transform;
        }

        // Radius is divided by the parent's x scale so the circle keeps its size under a scaled
        // parent; a parent is required here.
        float scaleParent = Self.parent.localScale.x;
        float x;
        float y = 0;
        float z;

        float angle = 20f;
        LineRenderer.positionCount = (Segments + 1);
        LineRenderer.startWidth = 0.2f;
        LineRenderer.endWidth = 0.2f;

        // Segments + 1 points starting at 20 degrees close the loop, the last point repeating the
        // first; for example 4 segments give 20, 110, 200, 290 and 380 degrees.
        for(int i = 0; i< Segments+1; i++)
        {
            x = (Mathf.Sin(Mathf.Deg2Rad * angle)) * Radius / scaleParent;
            z = (Mathf.Cos(Mathf.Deg2Rad * angle)) * Radius / scaleParent;

            LineRenderer.SetPosition(i, new Vector3(x, y, z));

            angle += (360f / Segments);
        }

        switch(Temperature)
        {
            case TemperatureRange.Hot:
                HOTTRACK = this;
                break;
            case TemperatureRange.Warm:
                WARMTRACK = this;
                break;
            case TemperatureRange.Cold:
                COLDTRACK = this;
                break;
        }

        OfficialPosition = Self.position + new Vector3(Radius, 0, 0);
    }

    public void ActivateTrack()
    {
        LineRenderer.enabled = true;
    }
}
