/*
 * Shows the planet-dragging tutorial hint in two ways. Update shows it above a hovered object
 * tagged Dough. FixedUpdate counts physics steps while a Dough exists and forces the hint above it
 * after 300 steps without a left mouse press. Pressing the left button resets the counter and
 * hides the hint. The shared count field links the two paths: once it reaches 300, Update stops
 * hiding the tooltip on a raycast miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToolTipPhase3 : MonoBehaviour
{
    public Image Phase3ToolTip;
    public float OffSet;
    private float count;

    private void Update()
    {
        if(ChangeScene.SINGLETON.CurrentScene == 2 && PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Once count has reached 300, this condition holds even on a miss; info is then
            // default with a null collider, which the next check guards against.
            if (Physics.Raycast(screenRay, out RaycastHit info ) || count >= 300f)
            {
                if (info.collider != null && info.collider.tag == "Dough")
                {
                    Phase3ToolTip.gameObject.SetActive(true);
                    Phase3ToolTip.GetComponentInChildren<Text>().text = "DRAG THE PLANET TO CHANGE ITS POSITION";
                    Phase3ToolTip.transform.position = info.transform.position + new Vector3(0, OffSet, 0);
                }
            }
            else
            {
                Phase3ToolTip.gameObject.SetActive(false);
            }
        }
    }

    private void FixedUpdate()
    {
        if (Dough.SINGLETON != null)
        {
            // count rises once per physics step; at the default 0.02 s fixed timestep, 300 steps
            // is about six seconds.
            count++;
            if(count >= 300f)
            {
                Phase3ToolTip.gameObject.SetActive(true);
                Phase3ToolTip.GetComponentInChildren<Text>().text = "DRAG THE PLANET TO CHANGE ITS POSITION";
                Phase3ToolTip.transform.position = Dough.SINGLETON.transform.position + new Vector3(0, OffSet, 0);
            }

            if (Input.GetMouseButton(0))
            {
                count = 0;
                Phase3ToolTip.gameObject.SetActive(false);
            }
        }
    }
}
