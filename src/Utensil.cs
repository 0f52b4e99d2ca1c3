/*
 * Base for the cooking utensils: each frame in the cooking scene it raycasts from the mouse, grows
 * the utensil and its carousel visual while hovered and shrinks them otherwise, and on a left
 * click makes it the selected utensil and hands it to the utensil manager. StartUsing turns the
 * selected reagents into a difficulty through the subclass, then either triggers a bad reaction or
 * has the subclass create its challenge. The static SELECTEDUTENSIL, written on click, is read by
 * the scaling and by the wait coroutines. Static helpers load the challenge prefabs from
 * Resources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Utensil : MonoBehaviour {
	public static Utensil UTENSILLOCKED;
	public static Utensil SELECTEDUTENSIL;

	public int Index;
	public Challenge Challenge;

	[Header("References")]
	public Transform Self;
	public Collider Collider;

	[Header("Identification")]
	public string Name;
	public int DatabaseID;
	public UtensilEnumElement UtensilElement;

	public int MaxIngredients;
	public bool CanUseSun;
	/// <summary>
	/// Reagents chosen for the next use; StartUsing does nothing while this is empty.
	/// </summary>
	public List<Reagent> SelectedReagents = new List<Reagent>();
	public List<Reagent> ResultReagents = new List<Reagent>();
	private Vector3 baseScale;
	/// <summary>
	/// Hover growth factor and speed: at 3.5, timeSpent goes from 0 to 1 in about 0.29 s, reaching
	/// 1.2 times the base scale.
	/// </summary>
	public float MaxScale = 1.2f;
	public float TimeToScale = 3.5f;
	public bool canBeUsed = true;
	/// <summary>
	/// Hover progress, clamped to 0..1 and used as the Lerp factor.
	/// </summary>
	private float timeSpent;

	public GameObject MyReward;
	public GameObject RewardFX;
	public GameObject PerfectRewardFX;

	/// <summary>
	/// Fills unset references from this object before caching the scale; subclasses call it before
	/// setting their SINGLETON.
	/// </summary>
	protected virtual void Awake () {
		if(Self == null)
			Self = transform;
		if(Collider == null)
			Collider = GetComponentInChildren<Collider>();
		baseScale = Self.localScale;
	}

	protected virtual void Update () {
		if(ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking || (ObjectiveButtonHandler.SINGLETON != null && (ObjectiveButtonHandler.SINGLETON.RecipeBook.activeSelf || ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf || ObjectiveButtonHandler.SINGLETON.SettingsPanel.activeSelf)))
            return;
		CheckMouse();
	}

	public virtual void StartUsing() {
		if(SelectIngredientToReactButtonHandler.SINGLETON != null) {
			// Returns silently with no reagents or when canBeUsed is off.
			if(SelectedReagents.Count < 1 || canBeUsed == false) return;
			Difficulty difficulty = GetDifficulty();
			// A null difficulty means no valid reaction: the handler does the bad reaction and any
			// reward effect is told to end; the reference cleared is the selected utensil's, not
			// necessarily this one's.
			if(difficulty == null) {
				SelectIngredientToReactButtonHandler.SINGLETON.DoBadReaction();

				GameObject tempRewardFX = GameObject.FindGameObjectWithTag ("RewardFX");
				if (tempRewardFX != null) {
					tempRewardFX.GetComponent<Animator>().SetBool("EndAnim", true);
				}
				SELECTEDUTENSIL.MyReward = null;
			} else {
				CreateChallenge(difficulty);
			}
		}
	}

	public abstract void CreateChallenge(Difficulty difficulty);

	public abstract void EndUse(ChallengeState challengeState);

	public abstract Difficulty GetDifficulty();

	public void CheckMouse() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Hover counts only when the raycast's nearest hit is this utensil's collider and the
		// pointer is not over a UI element; clicks are checked only then.
		if(Physics.Raycast(ray, out hit) && hit.collider == Collider && !EventSystem.current.IsPointerOverGameObject()) {
			CheckLeftClick();
			scaleUp();
		}
		else {
			scaleDown();
		}
	}

	public virtual void CheckLeftClick() {
		if(Input.GetMouseButtonDown(0) && UtensilManager.SINGLETON != null) {
			SELECTEDUTENSIL = this;
			UtensilManager.SINGLETON.UtensilMovementSettings(this);
		}
	}

	public void SetChallengeVisible(bool visible) {
		// Challenge must already be set.
		this.Challenge.gameObject.SetActive(visible);
	}

	public abstract void OnSetActiveUtensil();
	public abstract void OnSetInactiveUtensil();

	public static MortarChallenge MortarChallengePrefab() {
		// Each call loads the prefab from Resources and returns its component; callers instantiate
		// the copy.
		return ((GameObject)Resources.Load("Prefabs/Challenges/MortarChallenge")).GetComponent<MortarChallenge>();
	}

	public static MysticCubeChallenge MysticCubeChallengePrefab() {
		return ((GameObject)Resources.Load("Prefabs/Challenges/MysticCubeChallenge")).GetComponent<MysticCubeChallenge>();
	}

	public static PotChallenge PotChallengePrefab() {
		return ((GameObject)Resources.Load("Prefabs/Challenges/PotChallenge")).GetComponent<PotChallenge>();
	}

	public static TajineChallenge TajineChallengePrefab() {
		return ((GameObject)Resources.Load("Prefabs/Challenges/TajineChallenge")).GetComponent<TajineChallenge>();
	}

	private void scaleUp() {
		// Scaling freezes on every utensil while the selected utensil has a challenge.
		if(SELECTEDUTENSIL.Challenge == null) {
			// At 60 fps one frame adds 3.5/60, about 0.058, to the progress.
			timeSpent += Time.deltaTime * TimeToScale;

			if(timeSpent > 1) {
				timeSpent = 1;
			}

			Self.localScale = Vector3.Lerp(baseScale, baseScale * MaxScale, timeSpent);
			// The visual element at this utensil's place in the carousel (the visuals are added in
			// the same order) is scaled from this utensil's baseScale, not its own.
			UtensilTransition.SINGLETON.UtensilVisualElements[UtensilManager.SINGLETON.Utensils.IndexOf(this)].transform.localScale = Vector3.Lerp(baseScale, baseScale * MaxScale, timeSpent);
		}
	}

	private void scaleDown() {
		if(SELECTEDUTENSIL.Challenge == null) {
			timeSpent -= Time.deltaTime * TimeToScale;
			
			if(timeSpent < 0) {
				timeSpent = 0;
			}
			Self.localScale = Vector3.Lerp(baseScale, baseScale * MaxScale, timeSpent);
			UtensilTransition.SINGLETON.UtensilVisualElements[UtensilManager.SINGLETON.Utensils.IndexOf(this)].transform.localScale = Vector3.Lerp(baseScale, baseScale * MaxScale, timeSpent);
		}
	}

	protected System.Collections.IEnumerator WaitUntilItStoppedMovingToShowVisibleIngredientList() {
        // Polls every 0.1 s while the carousel moves, then shows the ingredient list only if this
        // utensil is still selected.
        while(UtensilManager.SINGLETON.Moving) {
            yield return new WaitForSeconds(.1f);
		}
		if(Utensil.SELECTEDUTENSIL == this) {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(true);
		}
    }
}
