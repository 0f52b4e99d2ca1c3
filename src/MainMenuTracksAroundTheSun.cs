/*
 * Draws a circular orbit line with a LineRenderer and shows or hides it from a saved toggle.
 * Initialization runs from Awake: it builds the points and then applies the saved "OrbitsOn"
 * value, which may deactivate the object straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuTracksAroundTheSun : MonoBehaviour
{
    public LineRenderer LineRenderer;
    public float Radius;
    public int Segments;
    public Transform Self;
    public Toggle Toggle;

    private void Awake()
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

        //Change for new scaling
        float parentScale = Self.parent.localScale.x;

        float x = 0f;
        float y = 0f;
        float z = 0f;

        // Points start at 20 degrees and advance 360/Segments each. Segments + 1 points put the
        // last one back on the first, which closes the loop; Segments 36 gives 37 points 10
        // degrees apart.
        float angle = 20f;

        LineRenderer.positionCount = (Segments + 1);
        LineRenderer.startWidth = 2f;
        LineRenderer.endWidth = 2f;

        for (int i = 0; i < (Segments + 1); i++)
        {
            // Dividing by the parent's x scale cancels that scaling, so the drawn radius follows
            // Radius. Segments must be nonzero.
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * Radius / parentScale;
            z = Mathf.Cos(Mathf.Deg2Rad * angle) * Radius / parentScale;

            LineRenderer.SetPosition(i, new Vector3(x, y, z));

            angle += (360f / Segments);
        }

        LineRenderer.enabled = true;

        Toggle.isOn = PlayerPrefs.GetInt("OrbitsOn", 1) == 0 ? false : true;
        OnToggleClick();
    }

    public void OnToggleClick()
    {
        PlayerPrefs.SetInt("OrbitsOn", Toggle.isOn ? 1 : 0);
        gameObject.SetActive(Toggle.isOn);
    }
}
