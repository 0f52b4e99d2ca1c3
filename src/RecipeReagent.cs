/*
 * One ingredient tile on the recipe board. Hovering over it shows the recipes that involve it. A
 * left or right click pins or unpins it through the static RecipeBoardHandler.ReagentLockedOn and
 * tints its ChildImage while it is pinned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class RecipeReagent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    public string Name = string.Empty;
    public string Description = string.Empty;
    public Color Colour = new Color(0, 0, 0, 0);
    public bool Unlocked = false;

    public Image ChildImage = null;
    public Text NameText = null;

    /// <summary>
    /// Sort key used by RecipeBoardHandler. A name containing "Godly" has "Godly " removed and "2"
    /// appended, so "Godly Air" becomes "Air2".
    /// </summary>
    public string GetOfficialName
    {
        get
        {
            if (Name.Contains("Godly"))
            {
                string GodName = Name.Replace("Godly ", string.Empty);
                return GodName + "2";
            }

            return Name;
        }
    }

    public virtual void OnPointerClick(PointerEventData eventData)
	{
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            OnClick();
        }

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnClick();
        }
    }

    /// <summary>
    /// Hovering changes the shown recipes only while no tile is pinned.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(RecipeBoardHandler.SINGLETON != null && RecipeBoardHandler.ReagentLockedOn == null)
            RecipeBoardHandler.SINGLETON.ShowRecipes(Name);
    }

    /// <summary>
    /// Clicking the pinned tile unpins it; clicking another tile clears the old tint and pins this
    /// one with a translucent black tint. In both cases the recipes for this tile are shown.
    /// </summary>
    private void OnClick()
    {
        if(RecipeBoardHandler.SINGLETON != null)
        {
            if (RecipeBoardHandler.ReagentLockedOn != null)
                RecipeBoardHandler.ReagentLockedOn.ChildImage.color = new Color();
            
            if (RecipeBoardHandler.ReagentLockedOn == this)
                RecipeBoardHandler.ReagentLockedOn = null;
            else
            {
                RecipeBoardHandler.ReagentLockedOn = this;
                RecipeBoardHandler.ReagentLockedOn.ChildImage.color = new Color(0, 0, 0, 0.3f);
            }
        }

        RecipeBoardHandler.SINGLETON.ShowRecipes(Name);
    }
}
