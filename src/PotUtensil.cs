/*
 * Lets the player stir with a spoon that follows the mouse across a screen band during a pot
 * challenge, pinned to the band's edges when the mouse leaves it, then restores the spoon and
 * spawns a reward effect above the pot. CreateChallenge builds the challenge from one or two
 * selected reagents, gives it the spoon's transform and its colours, starts spoon control and
 * shows it once the utensil carousel stops. EndUse passes the result to the ingredient handler,
 * disables the challenge and restores the spoon pose cached in Start. The spoonMoving flag gates
 * the tracking in Update and is set and cleared by these steps.
 */
using UnityEngine;

public class PotUtensil : Utensil {
	public static PotUtensil SINGLETON;
	public GameObject Spoon;
	/// <summary>
	/// Cached as local position and local rotation in Start; EndSpoonControl restores both.
	/// </summary>
	public Vector3 InitialSpoonPosition;
	public Quaternion InitialSpoonRotation;
	/// <summary>
	/// Euler angles in degrees applied to the spoon while it follows the mouse.
	/// </summary>
	public Vector3 StraightSpoonRotation;

	/// <summary>
	/// Set in Start by integer division on the screen width: at 1920 px the band is 822 to 1097 px.
	/// </summary>
	public float LeftSpoonPosition;
	public float RightSpoonPosition;
	
	/// <summary>
	/// True while Update makes the spoon track the mouse.
	/// </summary>
	private bool spoonMoving;

	protected override void Awake() {
		base.Awake();
		SINGLETON = this;
	}

	new protected void Start() {
		LeftSpoonPosition = Screen.width*3/7;
		RightSpoonPosition = Screen.width*4/7;
		// Requires an active object tagged Spoon in the scene, since its transform is read right
		// away.
		Spoon = GameObject.FindGameObjectWithTag("Spoon");
		InitialSpoonPosition = Spoon.transform.localPosition;
		InitialSpoonRotation = Spoon.transform.localRotation;
	}
	
	protected override void Update () {
		// Nothing runs outside the cooking scene or while the recipe book, pause menu or settings
		// panel is open, including the reward effect follow below.
		if(ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking || (ObjectiveButtonHandler.SINGLETON != null && (ObjectiveButtonHandler.SINGLETON.RecipeBook.activeSelf || ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf || ObjectiveButtonHandler.SINGLETON.SettingsPanel.activeSelf)))
            return;
		base.Update();
		if(spoonMoving) {
			float x = Input.mousePosition.x;
			// Inside the band the spoon follows the mouse x at three fifths of screen height, 6.17
			// units from the camera, with the cursor hidden.
			if (x > LeftSpoonPosition && x < RightSpoonPosition) {
				Spoon.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Screen.height * 3 / 5, 6.17f));
				Spoon.transform.rotation = Quaternion.Euler(StraightSpoonRotation);
				Cursor.visible = false;
			}
			else {
				// Outside the band the spoon is pinned at the nearer edge: at 1920 px wide a mouse
				// x of 300 puts it at 822 px and one of 1500 at 1097 px, and the cursor shows.
				if(x < LeftSpoonPosition) {
					Spoon.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(LeftSpoonPosition, Screen.height * 3 / 5, 6.17f));
				}
				else {
					Spoon.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(RightSpoonPosition, Screen.height * 3 / 5, 6.17f));
				}
				Cursor.visible = true;
			}
		}
		
		// Keeps the reward effect 3 units above the pot every frame, so it follows the pot as it
		// moves.
		if (MyReward != null) {
			MyReward.transform.position = transform.position + new Vector3(0, 3f, 0);
		}
	}

	public override void EndUse(ChallengeState challengeState) {	
		
		// The result is boiled before the challenge is disabled; the ingredient list returns only
		// when the handler exists.
		if(SelectIngredientToReactButtonHandler.SINGLETON != null) {
			SelectIngredientToReactButtonHandler.SINGLETON.Boil(challengeState);
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(true);
		}	
		
		Challenge.DisableChallenge();

		EndSpoonControl();

		StopAnimWhileInGame.SINGLETON.StartAnimPot();

		// Perfect results get the perfect effect, any other state the basic one; unlike the
		// mortar, no sound is played.
		if(challengeState == ChallengeState.Perfect){
			MyReward = Instantiate(PerfectRewardFX, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
		}else{
			MyReward = Instantiate(RewardFX, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
		}
		
	}

	public override Difficulty GetDifficulty() {
		// With one reagent the second slot is passed as null; with more, only the first two count.
		if(SelectedReagents.Count == 1)
			return UtensilDBLoader.SINGLETON.GetPotReactionDifficulty(SelectedReagents[0], null);
		else
			return UtensilDBLoader.SINGLETON.GetPotReactionDifficulty(SelectedReagents[0], SelectedReagents[1]);
	}

	public override void CreateChallenge(Difficulty difficulty) {
		// While PotChallenge.SINGLETON is set, a second call does nothing.
		if(PotChallenge.SINGLETON != null) return;
		PotChallenge potChallenge = Instantiate(PotChallengePrefab());
		potChallenge.transform.SetParent(UtensilManager.SINGLETON.ChallengeParent);
		potChallenge.Difficulty = difficulty;
        
		this.Challenge = potChallenge;
		potChallenge.Spoon = Spoon.transform;

		StartSpoonControl();
		// The one- or two-reagent lookup gives the challenge colour and the perfect colour, whose
		// alpha is forced to 1 so it is fully opaque whatever the lookup stores.
		if(SelectedReagents.Count == 1) {
			potChallenge.SetupChallenge(UtensilDBLoader.SINGLETON.GetPotReactionColor(SelectedReagents[0], null));
			Color tempColor = UtensilDBLoader.SINGLETON.GetPotPerfectReactionColor(SelectedReagents[0], null);
			potChallenge.PerfectIngredientColor = new Color(tempColor.r, tempColor.g, tempColor.b, 1);
		}
		else {
			potChallenge.SetupChallenge(UtensilDBLoader.SINGLETON.GetPotReactionColor(SelectedReagents[0], SelectedReagents[1]));
			Color tempColor = UtensilDBLoader.SINGLETON.GetPotPerfectReactionColor(SelectedReagents[0], SelectedReagents[1]);
			potChallenge.PerfectIngredientColor = new Color(tempColor.r, tempColor.g, tempColor.b, 1);
		}

		// The failed colour does not depend on the reagents.
		potChallenge.CrapIngredientColor = UtensilDBLoader.SINGLETON.GetFailedPotReactionColor();
		OnSetActiveUtensil();

		StopAnimWhileInGame.SINGLETON.StopAnimPot();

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
	
	public void StartSpoonControl() {
		Spoon.transform.rotation = Quaternion.Euler(StraightSpoonRotation);
		spoonMoving = true;
	}
	
	public void EndSpoonControl() {
		// Returns the spoon to its cached pose and shows the cursor, which Update may have hidden.
		Spoon.transform.localPosition = InitialSpoonPosition;
		Spoon.transform.localRotation = InitialSpoonRotation;
		spoonMoving = false;
		Cursor.visible = true;
	}

	public override void OnSetActiveUtensil() {
		// Both branches hide the ingredient list first; with no pot challenge only the list
		// returns after the carousel stops, otherwise the challenge and spoon control return.
		if(PotChallenge.SINGLETON == null) {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
			StartCoroutine(WaitUntilItStoppedMovingToShowVisibleIngredientList());
		}
		else {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
			StartCoroutine(WaitUntilItStoppedMoving());
		}
	}

	public override void OnSetInactiveUtensil() {
		// Hides and disables the challenge without destroying it; Challenge must already be set.
		this.SetChallengeVisible(false);
		this.Challenge.DisableChallenge();
		spoonMoving = false;
		Cursor.visible = true;
	}

	private System.Collections.IEnumerator WaitUntilItStoppedMoving() {
        // Polls every 0.1 s until the carousel stops; nothing is shown if another utensil was
        // selected meanwhile.
        while(UtensilManager.SINGLETON.Moving) {
            yield return new WaitForSeconds(.1f);
		}
		if(Utensil.SELECTEDUTENSIL == this) {
			SetChallengeVisible(true);
			Challenge.EnableChallenge();
			spoonMoving = true;
		}
    }
}
