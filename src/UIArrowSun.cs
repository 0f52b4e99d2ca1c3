/*
 * Only in the cooking scene, shows the arrow image while the mouse points at the sun or at part of
 * a tajine, the sun's Displacement is under 0.1 and a tajine instance exists; otherwise the arrow
 * is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIArrowSun : MonoBehaviour
{
    public Image Arrow;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ChangeScene.SINGLETON.CurrentScene==SceneMode.Cooking)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit objectHit;
            if (Physics.Raycast(ray, out objectHit))
            {
                // GetComponentInParent also checks the hit object itself, so a collider on the
                // tajine root counts as well as one on its children.
                if (objectHit.collider.tag == "Sun" || objectHit.collider.GetComponentInParent<TajineUtensil>() != null)
                {
                    if (MovingSun.SINGLETON.Displacement < 0.1f)
                    {
                        if (TajineUtensil.SINGLETON != null)
                        {
                            Arrow.gameObject.SetActive(true);
                        }
                    }
                }
            }
            // Hidden whenever the arrow's conditions above do not all hold.
            if (!Physics.Raycast(ray, out objectHit) || (objectHit.collider.tag != "Sun" && objectHit.collider.GetComponentInParent<TajineUtensil>() == null)
                || MovingSun.SINGLETON.Displacement >= 0.1f || TajineUtensil.SINGLETON == null)
            {
                Arrow.gameObject.SetActive(false);
            }
        }
    }
}
