/*
 * A reagent produced by cooking. It fades in while CanAlphaThisTime is set, and once endAlpha is
 * set it fades out and then removes itself. What a click does depends on the scene. In cooking, a
 * result in the react bowl is sent back to the board and faded out, and any other result is
 * selected for reacting. In baking, a result not yet in the bowl is selected for baking. Dragging
 * publishes it as REAGENTBEINGDRAGGED so board drop handlers can act on it. Ending the drag snaps
 * it back and reorders both boards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CookingResult : Reagent
{

    Image Image;
    float alpha;
    /// <summary>
    /// Update runs once per frame, so 0.02 per frame takes 50 frames to go from 0 to 1.
    /// </summary>
    float speed = 0.02f;
    bool endAlpha;
    public bool CanAlphaThisTime;

    protected override void Awake()
    {
        base.Awake();
        Image = GetComponent<Image>();
    }

    private void Update()
    {
        if (alpha <= 1 && !endAlpha  && CanAlphaThisTime) //increase alpha each frame
        {
            alpha += speed;
            Image.color = new Color(Image.color.r, Image.color.g, Image.color.b, alpha);
        }
        if (endAlpha) //remove alpha and once 0 destroy
        {
            alpha -= speed;
            Image.color = new Color(Image.color.r, Image.color.g, Image.color.b, alpha);
            // When fully transparent, it is removed through the react handler, and
            // CanAlphaThisTime is cleared so the fade-in branch stops.
            if (Image.color.a <= 0)
            {
                SelectIngredientToReactButtonHandler.SINGLETON.RemoveIngredient(this);
                CanAlphaThisTime = false;
            }
        }


    }

    public override void OnClick()
    {

        if (beingDragged)
            return;

        if (SelectIngredientToReactButtonHandler.SINGLETON != null)
        {
            if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking)
            {
                if (InBowl)  //case it is inside the ingredient to react bowl
                {
                    if (GameObject.FindGameObjectWithTag("RewardFX") != null)
                    {
                        GameObject.FindGameObjectWithTag("RewardFX").GetComponent<Animator>().SetBool("EndAnim",true);
                    }
                    // Removal from the bowl is deferred until the fade reaches 0 in Update, while
                    // AddToList puts a copy on the board immediately.
                    endAlpha = true;
                    CookingIngredientBoard.SINGLETON.AddToList(this);
                   
                }
                else   //case it is inside the BaseIngredient Bowl
                {

                    SelectIngredientToReactButtonHandler.SINGLETON.SelectIngredient(this);

                }
            }
        }
        // Both handler checks run independently; the current scene decides which one applies.
        if (SelectIngredientToBakeButtonHandler.SINGLETON != null)
        {
            if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Baking)
            {
                if (InBowl)
                {
                    return;//case it is inside the Baking Ingredient bowl
                }
                else
                {
                    SelectIngredientToBakeButtonHandler.SINGLETON.SelectIngredient(this);
                }
            }
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
    
        OriginParent = transform.parent;
        // Leaves its bowl layout for an ancestor three levels up while dragged; OriginParent lets
        // OnEndDrag put it back.
        transform.SetParent(transform.parent.parent.parent);
        // Turning raycasts off lets the drop event reach the board under the pointer instead of
        // this object.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        REAGENTBEINGDRAGGED = this;

        startPosition = transform.position;

        beingDragged = true;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        REAGENTBEINGDRAGGED = null;

        // Always returns to its original parent and position; a board's OnDrop has already acted
        // on the drop, because Unity fires OnDrop before OnEndDrag.
        transform.SetParent(OriginParent);
        transform.position = startPosition;

        beingDragged = false;
        if (CookingIngredientBoard.SINGLETON != null)
            CookingIngredientBoard.SINGLETON.OrderButtons();
        if (BakingIngredientBoard.SINGLETON != null)
            BakingIngredientBoard.SINGLETON.OrderButtons();
    }

    public void DestroyFX()
    {
        if (GameObject.FindGameObjectWithTag("RewardFX") != null)
        {
            GameObject.FindGameObjectWithTag("RewardFX").GetComponent<Animator>().SetBool("EndAnim", true);
        }
    }
}
