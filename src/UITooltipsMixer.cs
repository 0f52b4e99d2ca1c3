/*
 * Each frame in the cooking scene, shows a tooltip beside the cursor when the mouse ray hits the
 * object tagged Mixer, and hides it otherwise. The message depends on whether any of the four
 * challenge singletons is non-null: if one is, it tells the player to finish the mini-game first;
 * if none is, it says to blend. It does not check the tutorial preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITooltipsMixer : MonoBehaviour
{
    public Image Phase1ToolTip;
    public float OffSet;

    private void Update()
    {
        Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        // The raycast is evaluated before the scene test, so it is cast every frame, even outside
        // the cooking scene.
        if (Physics.Raycast(screenRay, out RaycastHit info) && ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking)
        {
            // Si c'est le mixer
            if (info.collider.tag == "Mixer")
            {
                Phase1ToolTip.gameObject.SetActive(true);
                // Pivot (1,0) anchors the bottom-right corner, so the tooltip opens up and to the
                // left of the cursor.
                Phase1ToolTip.GetComponent<RectTransform>().pivot = new Vector2(1f, 0f);
                Phase1ToolTip.transform.position = new Vector3(Input.mousePosition.x + OffSet, Input.mousePosition.y + OffSet, Input.mousePosition.z);
                if (MortarChallenge.SINGLETON != null || PotChallenge.SINGLETON != null || TajineChallenge.SINGLETON != null || MysticCubeChallenge.SINGLETON != null)
                {
                    Phase1ToolTip.GetComponentInChildren<Text>().text = "FINISH THE MINI-GAME FIRST !";
                }
                else
                {
                    Phase1ToolTip.GetComponentInChildren<Text>().text = "BLEND INGREDIENTS !";
                }
            }
            else
            {
                Phase1ToolTip.gameObject.SetActive(false);
            }
        }
        else
        {
            Phase1ToolTip.gameObject.SetActive(false);
        }
    }
}
