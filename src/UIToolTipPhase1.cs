/*
 * Drives the cooking-scene tutorial tooltip. Each frame while the tutorial is on, it raycasts from
 * the mouse and picks a message based on what was hit: the selected utensil, any utensil, or the
 * object tagged Mixer. It then places the tooltip next to the cursor. The three checks are
 * separate ifs rather than else-ifs, so a later match overwrites the text and pivot set by an
 * earlier one in the same frame. A hit on anything else leaves the tooltip as it was; only a
 * complete miss hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToolTipPhase1 : MonoBehaviour
{
    public Image Phase1ToolTip;
    public float OffSet;

    private void Update()
    {
        if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking && PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(screenRay, out RaycastHit info))
            {
                // Si c'est un Utensil actuellement selectionne
                if (info.collider.GetComponentInParent<Utensil>() != null
                    && (info.collider.GetComponentInParent<Utensil>().Index == Utensil.SELECTEDUTENSIL.Index && !UtensilManager.SINGLETON.Moving))
                {
                    // Pivot (0,0) anchors the tooltip's bottom-left corner at the offset cursor
                    // position, so the tooltip extends up and to the right.
                    Phase1ToolTip.GetComponent<RectTransform>().pivot = new Vector2(0f, 0f);
                    Phase1ToolTip.gameObject.SetActive(true);
                    // With no reagents selected, the tooltip asks for an ingredient; the next
                    // check handles one or more reagents.
                    if (Utensil.SELECTEDUTENSIL.SelectedReagents.Count == 0)
                    {
                        Phase1ToolTip.GetComponentInChildren<Text>().text = "ADD AN INGREDIENT TO USE THE " + info.collider.GetComponentInParent<Utensil>().Name.ToUpper();
                    }
                    if (Utensil.SELECTEDUTENSIL.SelectedReagents.Count > 0)
                    {
                        // The Tajine utensil is heated by dragging the sun, so it gets its own
                        // instruction in place of the click prompt.
                        if (Utensil.SELECTEDUTENSIL != TajineUtensil.SINGLETON)
                        {
                            Phase1ToolTip.GetComponentInChildren<Text>().text = "CLICK TO USE THE " + Utensil.SELECTEDUTENSIL.Name.ToUpper();
                        }
                        else
                        {
                            Phase1ToolTip.GetComponentInChildren<Text>().text = "DRAG THE SUN TOWARDS THE MIDDLE TO HEAT UP THE " + Utensil.SELECTEDUTENSIL.Name.ToUpper();
                        }
                    }
                    Phase1ToolTip.transform.position = new Vector3(Input.mousePosition.x + OffSet, Input.mousePosition.y + OffSet, Input.mousePosition.z);
                }

                // Si c'est el Utensil actuellement pas selectionne
                if(info.collider.GetComponentInParent<Utensil>() != null 
                    && info.collider.GetComponentInParent<Utensil>().Index > 0 && !UtensilManager.SINGLETON.Moving) 
                {
                    // Any utensil with Index above 0 matches here, including the selected one.
                    // When the selected utensil's Index is positive, this select prompt replaces
                    // the text written by the block above.
                    Phase1ToolTip.gameObject.SetActive(true);
                    Phase1ToolTip.GetComponent<RectTransform>().pivot = new Vector2(0f, 0f);
                    Phase1ToolTip.GetComponentInChildren<Text>().text = "CLICK TO SELECT THE " + info.collider.GetComponentInParent<Utensil>().Name.ToUpper();
                    Phase1ToolTip.transform.position = new Vector3(Input.mousePosition.x + OffSet, Input.mousePosition.y + OffSet, Input.mousePosition.z);
                };

                // Si c'est le mixer
                if (info.collider.tag == "Mixer")
                {
                    Phase1ToolTip.gameObject.SetActive(true);
                    // Pivot (1,0) puts the bottom-right corner at the offset cursor position, so
                    // the mixer tooltip extends up and to the left.
                    Phase1ToolTip.GetComponent<RectTransform>().pivot = new Vector2(1f, 0f);
                    Phase1ToolTip.GetComponentInChildren<Text>().text = "CREATE DOUGH!";
                    Phase1ToolTip.transform.position = new Vector3(Input.mousePosition.x + OffSet, Input.mousePosition.y + OffSet, Input.mousePosition.z);
                }
            }
            else
            {
                Phase1ToolTip.gameObject.SetActive(false);
            }
        }
    }

}
