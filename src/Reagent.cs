/*
 * Base behaviour for an ingredient button that can be clicked, right-clicked, hovered and dragged.
 * A left click adds the reagent to or removes it from the bowl through the cooking or baking
 * selection handler, depending on the current scene. Hovering fills RecipePanelHandler with this
 * reagent's recipes, and a right click locks that view through the shared REAGENTLOCKED, which the
 * hover and exit handlers respect. While dragging, REAGENTBEINGDRAGGED names the button, and
 * OnEndDrag puts it back in OriginParent at its start position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class Reagent : MonoBehaviour, 
			IBeginDragHandler, 
			IDragHandler,
			IEndDragHandler,
			IPointerClickHandler,
			IPointerEnterHandler,
			IPointerExitHandler
{
	
	/// <summary>
	/// This is set only while a drag that began on an interactable button is in progress.
	/// </summary>
	public static Reagent REAGENTBEINGDRAGGED;
	/// <summary>
	/// This names the reagent whose recipes stay shown in the panel, and is null when none is
	/// locked.
	/// </summary>
	public static Reagent REAGENTLOCKED;
	protected Vector3 startPosition;
	[Header("Identifiers")]
	public string Name;
	public int ID;
	public ReagentState State;
	public Color Colour;
	public float MinExtrude;
	public float MaxExtrude;
	public Button Button;
	public Text ButtonText;
	public Image ButtonImage;
	[HideInInspector]
	public bool InBowl;
	[SerializeField]
	protected bool beingDragged;
	public Transform OriginParent;
	public Transform Self;

	protected virtual void Awake() {
		if (Self == null) {
			Self = transform;
		}
		if (Button == null) {
			Button = GetComponent<Button>();
			ButtonText = GetComponentInChildren<Text>();
			ButtonImage = GetComponent<Image>();
		}
		beingDragged = false;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	protected void Start() {
		UpdateText();
	}

	public virtual void OnClick() {
		// Clicks are ignored while this reagent is being dragged.
		if (beingDragged) return;
		if (SelectIngredientToReactButtonHandler.SINGLETON != null 
			&& ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking) {
			if (InBowl) {
				SelectIngredientToReactButtonHandler.SINGLETON.RemoveIngredient(this);
			} else {
				SelectIngredientToReactButtonHandler.SINGLETON.SelectIngredient(this);
			}
		}
		if (SelectIngredientToBakeButtonHandler.SINGLETON != null 
			&& ChangeScene.SINGLETON.CurrentScene == SceneMode.Baking) {
			if (!InBowl) {
				SelectIngredientToBakeButtonHandler.SINGLETON.SelectIngredient(this);
			}
		}
	}

	public virtual void OnRightClick() {
		// Locking works only in the cooking scene and only for reagents outside the bowl.
		if (InBowl || ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking) return;
		if (REAGENTLOCKED != null) {
			// Names are compared, so right-clicking the locked reagent again unlocks it and clears
			// the panel's reagent.
			if (REAGENTLOCKED.Name == Name) {
				REAGENTLOCKED = null;
				if (RecipePanelHandler.SINGLETON != null) {
					RecipePanelHandler.SINGLETON.CurrentReagentName = string.Empty;
					RecipePanelHandler.SINGLETON.UpdateRecipes();
				}
				return;
			} else {
				// The previous reagent is unlocked by running its own handler, which takes the
				// branch above for it.
				REAGENTLOCKED.OnRightClick();
			}
		}
		REAGENTLOCKED = this;
		P1PanelFeedback.SINGLETON.TransformToFollow = Self;
		if (RecipePanelHandler.SINGLETON != null) {
			RecipePanelHandler.SINGLETON.CurrentReagentName = Name;
			RecipePanelHandler.SINGLETON.UpdateRecipes();
		}
	}

	public virtual void OnBeginDrag(PointerEventData eventData) {
		OriginParent = Self.parent;
		// SetParent makes the button the last child of an ancestor two levels above its container,
		// so it draws over its former siblings while it moves.
		Self.SetParent(Self.parent.parent.parent);
		if (Button.interactable) {
			REAGENTBEINGDRAGGED = this;
			startPosition = Self.position;
			// Raycasts must pass through the dragged button so that whatever lies under the
			// pointer can receive the drop.
			GetComponent<CanvasGroup>().blocksRaycasts = false;
			beingDragged = true;
		}
	}

	public void OnDrag(PointerEventData eventData) {
		Self.position = Input.mousePosition;
	}

	public virtual void OnEndDrag(PointerEventData eventData) {
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		REAGENTBEINGDRAGGED = null;
		// The button always returns to its original container and start position, and then both
		// boards reorder their buttons.
		Self.SetParent(OriginParent);
		Self.position = startPosition;
		beingDragged = false;
		if (CookingIngredientBoard.SINGLETON != null) {
			CookingIngredientBoard.SINGLETON.OrderButtons();
		}
		if (BakingIngredientBoard.SINGLETON != null) {
			BakingIngredientBoard.SINGLETON.OrderButtons();
		}
	}

	public virtual void OnPointerClick(PointerEventData eventData) {
		if (Button.interactable) {
			if (eventData.button == PointerEventData.InputButton.Left) {
				OnClick();
			} else if (eventData.button == PointerEventData.InputButton.Right && RecipePanelHandler.SINGLETON != null) {
				OnRightClick();
			}
		}
	}

	public virtual void OnPointerEnter(PointerEventData eventData) {
		// When nothing is locked, hovering in the cooking scene shows this reagent's recipes and
		// aligns the panel vertically with the button, keeping the panel's own x and z.
		if (RecipePanelHandler.SINGLETON != null
			&& REAGENTLOCKED == null
			&& !InBowl 
			&& ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking) {
			RecipePanelHandler.SINGLETON.CurrentReagentName = Name;
			// A locked utensil keeps its utensil filter and keeps the P1 feedback target where it
			// is.
			if (Utensil.UTENSILLOCKED == null) {
				RecipePanelHandler.SINGLETON.CurrentUtensilName = string.Empty;
				P1PanelFeedback.SINGLETON.TransformToFollow = Self;
			}
			RecipePanelHandler.SINGLETON.UpdateRecipes();
			RecipePanelHandler.SINGLETON.gameObject.SetActive(true);
			RecipePanelHandler.SINGLETON.Self.position = new Vector3(RecipePanelHandler.SINGLETON.Self.position.x, 
				Self.position.y, RecipePanelHandler.SINGLETON.Self.position.z);
		} else if (RecipePanelHandler.SINGLETON != null
			&& ChangeScene.SINGLETON.CurrentScene == SceneMode.Baking) {
			RecipePanelHandler.SINGLETON.CurrentReagentName = Name;
			RecipePanelHandler.SINGLETON.CurrentUtensilName = string.Empty;
			P2PanelFeedback.SINGLETON.TransformToFollow = Self;
			RecipePanelHandler.SINGLETON.UpdateRecipeNames();
			RecipePanelHandler.SINGLETON.gameObject.SetActive(true);
			RecipePanelHandler.SINGLETON.Self.position = new Vector3(RecipePanelHandler.SINGLETON.Self.position.x, 
				Self.position.y, RecipePanelHandler.SINGLETON.Self.position.z);
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		// A locked reagent keeps the panel open; otherwise the panel hides and its recipe order is
		// reshuffled for the next hover.
		if (RecipePanelHandler.SINGLETON != null && REAGENTLOCKED == null) {
			RecipePanelHandler.SINGLETON.CurrentReagentName = string.Empty;
			RecipePanelHandler.SINGLETON.gameObject.SetActive(false);
			RecipePanelHandler.SINGLETON.RandomizeRecipeOrder();
		}
	}

	public virtual void UpdateText() {
		if (ButtonText != null) {
			ButtonText.text = Name;
		}
	}

	/// <summary>
	/// Subclasses override this when their official name differs from Name.
	/// </summary>
	public virtual string GetOfficialName {
		get { return Name; }
	}
}
