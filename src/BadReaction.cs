/*
 * A failed cooking result the player can discard. A click outside a drag removes it from the
 * selected utensil's ResultReagents and destroys it. Ending a drag hands it to the react handler
 * for removal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BadReaction : CookingResult
{
    public override void OnClick()
    {

        if (!beingDragged)
        {
            Utensil.SELECTEDUTENSIL.ResultReagents.Remove(this);
            Destroy(gameObject);
        }

    }


    public override void OnBeginDrag(PointerEventData eventData)
    {

        OriginParent = transform.parent;
        // Unlike CookingResult, it never sets REAGENTBEINGDRAGGED, so board drop handlers ignore
        // it.
        transform.SetParent(transform.parent.parent.parent);
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        startPosition = transform.position;

        beingDragged = true;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {

        SelectIngredientToReactButtonHandler.SINGLETON.RemoveIngredient(this);
    }



 

}
