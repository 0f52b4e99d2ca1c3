/*
 * Shows a frame while the mouse points at the object tagged Sun or at anything under a
 * TajineUtensil. This applies only in the cooking scene, with a Tajine utensil present and the sun
 * barely moved. Every other case hides the frame, so each frame leaves it in a defined state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITooltipSun : MonoBehaviour
{
    public Image FrameHundler;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Displacement below 0.1 gates the hint; through short-circuit evaluation,
        // MovingSun.SINGLETON is read only after the scene and Tajine checks pass.
        if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking && TajineUtensil.SINGLETON != null && MovingSun.SINGLETON.Displacement < 0.1f)
        {
            Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(screenRay, out RaycastHit info))
            {
                // Si c'est le soleil 
                if (info.collider.gameObject.tag == "Sun" || info.collider.GetComponentInParent<TajineUtensil>() != null)
                {
                    FrameHundler.gameObject.SetActive(true);
                }
                else
                {
                    FrameHundler.gameObject.SetActive(false);
                }
            }
            else
            {
                FrameHundler.gameObject.SetActive(false);
            }
        }
        else
        {
            FrameHundler.gameObject.SetActive(false);
        }
    }
}
