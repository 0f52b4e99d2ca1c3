using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UITooltipNewIngredient : MonoBehaviour
{
    public Text RewardText;
    public Image FrameHundler;

    /// <summary>
    /// Cleared and reused each frame instead of allocating a new list.
    /// </summary>
    private List<RaycastResult> raycastResults = new List<RaycastResult>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        PointerEventData eventDataCurrentPosition  = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = Input.mousePosition;
        raycastResults.Clear();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, raycastResults);


        if(raycastResults.Count > 0)
        {
            // The first hit in a result list decides what is shown; a hit before it clears the
            // text and colour.
            foreach(RaycastResult raycast in raycastResults)
            {
                // Results are grouped by the name of each hit's parent.
                string parentName = raycast.gameObject.transform.parent.name;
                if (parentName == "MortarResultList" || parentName == "PanResultList" || parentName == "PotResultList" || parentName == "CubeResultList")
                {
                    // Alpha 120/255, about 0.47, darkens the frame behind the reward text.
                    FrameHundler.GetComponent<Image>().color = new Color(0f, 0f, 0f, 120f / 255f);
                    // The reward name is the hovered object's own name, in upper case.
                    RewardText.text = " YOU CREATED : " + raycast.gameObject.name.ToUpper() + " !";
                    break;
                }
                else
                {
                    FrameHundler.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                    RewardText.text = string.Empty;
                }
            }
        }
        else
        {
            FrameHundler.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            RewardText.text = string.Empty;
        }
    }
}
