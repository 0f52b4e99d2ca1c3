/*
 * Shows the unlocked cooking ingredients as a drop target. On start it fills itself from
 * CookingDBLoader. A reagent dropped onto it is cloned onto the board, duplicates are removed by
 * Name, and the reagent is taken out of the selected utensil's selection. OrderButtons then sorts
 * the board's children alphabetically by official name. Awake publishes SINGLETON, which
 * CookingResult uses to call AddToList and OrderButtons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public class CookingIngredientBoard : MonoBehaviour , IDropHandler
{
    public static CookingIngredientBoard SINGLETON;

    public List<Reagent> UnlockedIngredient;

    private void Awake()
    {
        SINGLETON = this;
    }
    private void Start()
    {
        LoadCookingIngredients();
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (Reagent.REAGENTBEINGDRAGGED != null)
        {
            AddToList(Reagent.REAGENTBEINGDRAGGED);
            if (Utensil.SELECTEDUTENSIL != null)
            {
                if (Utensil.SELECTEDUTENSIL.SelectedReagents.Contains(Reagent.REAGENTBEINGDRAGGED))
                {
                    SelectIngredientToReactButtonHandler.SINGLETON.RemoveIngredient(Reagent.REAGENTBEINGDRAGGED);
                    // If the drop came from a cooking result, its reward effect is ended as well.
                    if (eventData.pointerDrag.GetComponent<CookingResult>() != null)
                    {
                        eventData.pointerDrag.GetComponent<CookingResult>().DestroyFX();
                    }
                }
            }
        }
    }


    void LoadCookingIngredients()
    {
        UnlockedIngredient = new List<Reagent>();
        foreach (Reagent r in CookingDBLoader.SINGLETON.CookingIngredientCollection())
        {
            r.transform.SetParent(transform);
            UnlockedIngredient.Add(r);
        }
        OrderButtons();
    }

    public void AddToList(Reagent ingredient)
    {

        // The board gets a copy rather than the dragged object, with alpha forced to 1 and InBowl
        // cleared, so the original can return to where it came from.
        Reagent BoardButton = Instantiate(ingredient);
        BoardButton.name = BoardButton.Name;
        BoardButton.GetComponentInChildren<Image>().color = new Color(BoardButton.Colour.r, BoardButton.Colour.g, BoardButton.Colour.b, 1);
        UnlockedIngredient.Add(BoardButton);
        BoardButton.gameObject.transform.SetParent(gameObject.transform);
        BoardButton.InBowl = false;
        List<string> seenNames = new List<string>();
        Reagent cloneToDelete = null;
        // Any repeated Name causes the entry appended last, which is the new clone, to be
        // destroyed. For example, board [Egg, Milk] plus a new Egg gives [Egg, Milk, Egg], and the
        // trailing Egg is removed.
        foreach (Reagent r in UnlockedIngredient)
        {
            if (seenNames.Contains(r.Name))
                cloneToDelete = r;
            seenNames.Add(r.Name);
        }
        if (cloneToDelete != null)
        {
            Destroy(UnlockedIngredient[UnlockedIngredient.Count - 1].gameObject);
            UnlockedIngredient.RemoveAt(UnlockedIngredient.Count - 1);
        }
        OrderButtons();
    }

    public void OrderButtons()
    {
        List<Reagent> rList = new List<Reagent>();
        // GetComponentInChildren<Transform> returns this object's own transform, and iterating a
        // Transform yields its direct children.
        foreach (Transform child in gameObject.GetComponentInChildren<Transform>())
        {
            rList.Add(child.GetComponent<Reagent>());          
        }
        rList.Sort((x, y) => string.Compare(x.GetOfficialName,  y.GetOfficialName));
        // For each sorted position, finds the child with the same Name and moves it to that
        // sibling index. For example, [Salt, Egg] sorted to [Egg, Salt] puts Egg at index 0.
        for (int i = 0; i < rList.Count; i++)
        {
            foreach (Transform child in gameObject.GetComponentInChildren<Transform>())
            {
                if(child.GetComponent<Reagent>().Name == rList[i].Name)
                {
                    child.SetSiblingIndex(i);
                }
            }
        }
    }

}
