/*
 * Runs the tajine utensil: it builds a tajine challenge from one or two selected reagents, shows
 * it once the utensil carousel stops, and on the result fries the ingredients and spawns a reward
 * effect that then follows the tajine. Unlike the mortar and pot, it moves no tool with the mouse.
 * EndUse leaves the challenge enabled, and deselecting the utensil changes nothing here because
 * OnSetInactiveUtensil is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TajineUtensil : Utensil {
	public static TajineUtensil SINGLETON;

	protected override void Update () {
		// Nothing runs outside the cooking scene or while the recipe book, pause menu or settings
		// panel is open.
		if(ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking || (ObjectiveButtonHandler.SINGLETON != null && (ObjectiveButtonHandler.SINGLETON.RecipeBook.activeSelf || ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf || ObjectiveButtonHandler.SINGLETON.SettingsPanel.activeSelf)))
            return;
		base.Update();
		// Keeps the reward effect 3 units above the tajine each frame.
		if (MyReward != null) {
			MyReward.transform.position = transform.position + new Vector3(0, 3f, 0);
		}
	}

	protected override void Awake()
    {
        base.Awake();
        SINGLETON = this;
    }

	public override void EndUse(ChallengeState challengeState) {
		if (SelectIngredientToReactButtonHandler.SINGLETON != null) {
			SelectIngredientToReactButtonHandler.SINGLETON.Fry(challengeState);
			// The fry result is always passed on, but the ingredient list returns only while the
			// tajine is still the selected utensil.
			if(Utensil.SELECTEDUTENSIL == this) {
				SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(true);
			}	
		}

		StopAnimWhileInGame.SINGLETON.StartAnimTajine();

		// A perfect result gets the perfect effect, any other state the basic one, spawned 3 units
		// above the tajine.
		if(challengeState == ChallengeState.Perfect){
			MyReward = Instantiate(PerfectRewardFX, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
		}else{
			MyReward = Instantiate(RewardFX, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
		}
	}

	public override Difficulty GetDifficulty() {
		// With one reagent the second slot is passed as null; with more, only the first two count.
		if (SelectedReagents.Count == 1)
			return UtensilDBLoader.SINGLETON.GetTajineReactionDifficulty (SelectedReagents [0], null);
		else
			return UtensilDBLoader.SINGLETON.GetTajineReactionDifficulty (SelectedReagents [0], SelectedReagents [1]);
	}

	public override void CreateChallenge(Difficulty difficulty) {
		// While TajineChallenge.SINGLETON is set, a second call does nothing.
		if(TajineChallenge.SINGLETON != null) return;
		TajineChallenge tajineChallenge = Instantiate(TajineChallengePrefab());
		tajineChallenge.transform.SetParent(UtensilManager.SINGLETON.ChallengeParent);
		tajineChallenge.Difficulty = difficulty;
        
		this.Challenge = tajineChallenge;
		// The perfect colour's alpha is forced to 1 so it is fully opaque whatever the lookup
		// stores.
		if (SelectedReagents.Count == 1) {
			tajineChallenge.SetupChallenge(UtensilDBLoader.SINGLETON.GetTajineReactionColor(SelectedReagents[0], null));
			Color tempColor = UtensilDBLoader.SINGLETON.GetTajinePerfectReactionColor(SelectedReagents[0], null);
			tajineChallenge.PerfectIngredientColor = new Color(tempColor.r, tempColor.g, tempColor.b, 1);
		}
		else {
			tajineChallenge.SetupChallenge(UtensilDBLoader.SINGLETON.GetTajineReactionColor(SelectedReagents[0], SelectedReagents[1]));
			Color tempColor = UtensilDBLoader.SINGLETON.GetTajinePerfectReactionColor(SelectedReagents[0], SelectedReagents[1]);
			tajineChallenge.PerfectIngredientColor = new Color(tempColor.r, tempColor.g, tempColor.b, 1);
		}

		// The failed colour does not depend on the reagents.
		tajineChallenge.CrapIngredientColor = UtensilDBLoader.SINGLETON.GetFailedTajineReactionColor();
		OnSetActiveUtensil();

		StopAnimWhileInGame.SINGLETON.StopAnimTajine();
		
		// Ends the previous reward effect's animation if one is tagged RewardFX, then forgets the
		// reference.
		if (MyReward != null) {
			GameObject tempRewardFX = GameObject.FindGameObjectWithTag ("RewardFX");
			if (tempRewardFX != null) {
				tempRewardFX.GetComponent<Animator>().SetBool("EndAnim", true);
			}
			MyReward = null;
		}
	}

	public override void OnSetActiveUtensil() {
		// Both branches hide the ingredient list first; with no tajine challenge only the list
		// returns after the carousel stops, otherwise the challenge does.
		if(TajineChallenge.SINGLETON == null) {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
			StartCoroutine(WaitUntilItStoppedMovingToShowVisibleIngredientList());
		}
		else {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
			StartCoroutine(WaitUntilItStoppedMoving());
		}
	}

	/// <summary>
	/// Leaves the challenge as it is when another utensil is selected.
	/// </summary>
	public override void OnSetInactiveUtensil() { }

	private System.Collections.IEnumerator WaitUntilItStoppedMoving() {
        // Polls every 0.1 s until the carousel stops, then shows and enables the challenge only if
        // the tajine is still selected.
        while(UtensilManager.SINGLETON.Moving) {
            yield return new WaitForSeconds(.1f);
		}
		if(Utensil.SELECTEDUTENSIL == this) {
			SetChallengeVisible(true);
			Challenge.EnableChallenge();
		}
    }

}
