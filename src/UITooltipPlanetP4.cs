/*
 * Shows a frame whenever the mouse ray hits a collider named Hexasphere, until the player first
 * scrolls the mouse wheel. alreadyZoomed is never reset, so after that scroll the frame stays
 * hidden for the rest of this component's life.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITooltipPlanetP4 : MonoBehaviour
{
    public Image FrameHandler;
    
    private bool alreadyZoomed = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(screenRay, out RaycastHit info) && !alreadyZoomed)
        {
            if (info.collider.name == "Hexasphere")
            {
                FrameHandler.gameObject.SetActive(true);
            }
            else
            {
                FrameHandler.gameObject.SetActive(false);
            }

        }
        else
        {
            FrameHandler.gameObject.SetActive(false);
        }

        // The scroll check comes after the raycast, so the frame hides from the following frame
        // onward, not in the frame where scrolling happens.
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll != 0)
        {
            alreadyZoomed = true;
        }
    }
}
