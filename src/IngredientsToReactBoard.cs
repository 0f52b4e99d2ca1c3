/*
 * Drop target for the react bowl. A dragged reagent dropped here goes to the react handler's
 * SelectIngredient, and if it is a cooking result, its reward effect is ended. Awake publishes
 * SINGLETON.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class IngredientsToReactBoard : MonoBehaviour , IDropHandler
{
    public static IngredientsToReactBoard SINGLETON;

    private void Awake()
    {
        SINGLETON = this;
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (Reagent.REAGENTBEINGDRAGGED != null)
        {
            SelectIngredientToReactButtonHandler.SINGLETON.SelectIngredient(Reagent.REAGENTBEINGDRAGGED);
            if (eventData.pointerDrag.GetComponent<CookingResult>() != null)
            {
                eventData.pointerDrag.GetComponent<CookingResult>().DestroyFX();
            }
        }
    }



}
