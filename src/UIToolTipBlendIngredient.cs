/*
 * Each frame in the Baking scene, while the TutorialOn preference is 1 (its default), raycasts
 * from the mouse. It shows a tooltip beside the cursor when the hit collider is tagged MixerButton
 * and hides it otherwise. Outside those conditions Update does nothing, so the tooltip keeps
 * whatever state it last had.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToolTipBlendIngredient : MonoBehaviour
{
    public Image BlendToolTip;
    public float OffSet;

    private void Update()
    {
        if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Baking && PlayerPrefs.GetInt("TutorialOn", 1) == 1)
        {
            Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(screenRay, out RaycastHit info))
            {
                if (info.collider.tag == "MixerButton")
                {
                    BlendToolTip.gameObject.SetActive(true);
                    BlendToolTip.GetComponentInChildren<Text>().text = "BLEND INGREDIENTS!";
                    // The offset is added to both screen x and y: with OffSet 20 and the mouse at
                    // (100, 50), the tooltip lands at (120, 70).
                    BlendToolTip.transform.position = new Vector3(Input.mousePosition.x + OffSet, Input.mousePosition.y + OffSet, Input.mousePosition.z);
                }
                else
                {
                    BlendToolTip.gameObject.SetActive(false);
                }
            }
            else
            {
                BlendToolTip.gameObject.SetActive(false);
            }
        }
    }
}
