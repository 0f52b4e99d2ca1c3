/*
 * Lets the player grind with a pestle that follows the mouse across a screen band while a mortar
 * challenge runs, then restores the pestle and spawns a reward effect. CreateChallenge spawns the
 * challenge under the shared challenge parent, hands it the pestle, turns on pestle control and
 * shows the challenge once the utensil carousel stops moving. EndUse passes the result to the
 * ingredient handler, disables the challenge and puts the pestle back to the pose captured in
 * Start. The pestleMoving flag, set when control starts and cleared when it ends or the utensil is
 * deselected, gates the mouse tracking in Update.
 */
using UnityEngine;

public class MortarUtensil : Utensil {
	/// <summary>
	/// Assigned in Awake, so with several mortars the last one awakened is the one kept.
	/// </summary>
	public static MortarUtensil SINGLETON;
	public GameObject Pestle;
	/// <summary>
	/// Captured in Start as local position and world rotation; EndPestleControl restores both.
	/// </summary>
	public Vector3 InitialPestlePosition;
	public Quaternion InitialPestleRotation;
	/// <summary>
	/// Euler angles in degrees, applied to the pestle whenever it is under mouse control.
	/// </summary>
	public Vector3 StraightPestleRotation;

	/// <summary>
	/// Set in Start by integer division on the screen width: at 1920 px the band is 822 to 1097 px.
	/// </summary>
	public float LeftPestlePosition;
	public float RightPestlePosition;
	
	/// <summary>
	/// True while Update makes the pestle track the mouse.
	/// </summary>
	private bool pestleMoving;

	protected override void Awake() {
		base.Awake();
		SINGLETON = this;
	}

	/// <summary>
	/// Requires an active object tagged Pilon in the scene, since its transform is read right away.
	/// </summary>
	new protected void Start() {
		LeftPestlePosition = Screen.width*3/7;
		RightPestlePosition = Screen.width*4/7;
		Pestle = GameObject.FindGameObjectWithTag("Pilon");
		InitialPestlePosition = Pestle.transform.localPosition;
		InitialPestleRotation = Pestle.transform.rotation;
	}
	
	protected override void Update () {
		// Outside the cooking scene, or while the recipe book, pause menu or settings panel is
		// open, nothing runs, not even the base hover and click check.
		if(ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking || (ObjectiveButtonHandler.SINGLETON != null && (ObjectiveButtonHandler.SINGLETON.RecipeBook.activeSelf || ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf || ObjectiveButtonHandler.SINGLETON.SettingsPanel.activeSelf)))
            return;
		base.Update();
		if(pestleMoving) {
			float x = Input.mousePosition.x;
			// Inside the band the pestle sits at the mouse x, three fifths up the screen (648 px
			// at 1080 px high) and 6.17 units from the camera, with the cursor hidden; outside it
			// the pestle stays where it last was and the cursor shows.
			if (x > LeftPestlePosition && x < RightPestlePosition) {
				Pestle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Screen.height * 3 / 5, 6.17f));
				Pestle.transform.rotation = Quaternion.Euler(StraightPestleRotation);
				Cursor.visible = false;
			}
			else {
				Cursor.visible = true;
			}
		}
	}	

	public override void EndUse(ChallengeState challengeState) {
		
		// The result reaches the ingredient handler before the challenge is disabled; the
		// ingredient list is shown again only when that handler exists.
		if(SelectIngredientToReactButtonHandler.SINGLETON != null) {
			SelectIngredientToReactButtonHandler.SINGLETON.Smash(challengeState);
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(true);
		}
        
		Challenge.DisableChallenge();

		EndPestleControl();

		StopAnimWhileInGame.SINGLETON.StartAnimMortar();

		// A perfect result gets the perfect effect and sound, any other state the basic ones; the
		// effect spawns 3 units above the mortar and is kept in MyReward so the next
		// CreateChallenge can end it.
		if (challengeState == ChallengeState.Perfect){
			MyReward = Instantiate(PerfectRewardFX, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
			FindObjectOfType<AudioManager>().Play("PerfectIngredient");
		}else{
			MyReward = Instantiate(RewardFX, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
			FindObjectOfType<AudioManager>().Play("BasicIngredient");
		}
	}

	public override Difficulty GetDifficulty() {
		// Only the first selected reagent decides the difficulty; a null result makes StartUsing
		// do a bad reaction instead.
		return UtensilDBLoader.SINGLETON.GetMortarReactionDifficulty(SelectedReagents[0]);
	}

	public override void CreateChallenge(Difficulty difficulty) {
		// While MortarChallenge.SINGLETON is set, a second call does nothing.
		if(MortarChallenge.SINGLETON != null) return;
		MortarChallenge mortarChallenge = Instantiate(MortarChallengePrefab());
		mortarChallenge.transform.SetParent(UtensilManager.SINGLETON.ChallengeParent);
		mortarChallenge.Difficulty = difficulty;
		mortarChallenge.MortarAnim = Pestle;
        
		this.Challenge = mortarChallenge;

		StartPestleControl();

		mortarChallenge.SetupChallenge(UtensilDBLoader.SINGLETON.GetMortarReactionColor(SelectedReagents[0]));

		OnSetActiveUtensil();

		StopAnimWhileInGame.SINGLETON.StopAnimMortar();

		// Ends the previous reward effect's animation if an object tagged RewardFX exists, then
		// forgets the reference.
		if (MyReward != null) {
			if (GameObject.FindGameObjectWithTag ("RewardFX")) {
				GameObject.FindGameObjectWithTag ("RewardFX").GetComponent<Animator> ().SetBool ("EndAnim", true);
			}
			MyReward = null;
		}
	}
	
	public void StartPestleControl() {
		Pestle.transform.rotation = Quaternion.Euler(StraightPestleRotation);
		pestleMoving = true;
	}
	
	public void EndPestleControl() {
		// Returns the pestle to its cached pose and shows the cursor, which Update may have
		// hidden.
		Pestle.transform.localPosition = InitialPestlePosition;
		Pestle.transform.rotation = InitialPestleRotation;
		pestleMoving = false;
		Cursor.visible = true;
	}

	/// <summary>
	/// Hides and disables the challenge without destroying it, so WaitUntilItStoppedMoving can show
	/// it again; Challenge must already be set.
	/// </summary>
	public override void OnSetInactiveUtensil() {
		this.SetChallengeVisible(false);
		this.Challenge.DisableChallenge();
		pestleMoving = false;
		Cursor.visible = true;
	}

	public override void OnSetActiveUtensil() {
		// Both branches hide the ingredient list first; with no mortar challenge only the list
		// returns after the carousel stops, otherwise the challenge and pestle control return.
		if(MortarChallenge.SINGLETON == null) {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
			StartCoroutine(WaitUntilItStoppedMovingToShowVisibleIngredientList());
		}
		else {
			SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
			StartCoroutine(WaitUntilItStoppedMoving());
		}
	}

	private System.Collections.IEnumerator WaitUntilItStoppedMoving() {
        // Polls every 0.1 s until the carousel stops; if another utensil was selected meanwhile,
        // nothing is shown.
        while(UtensilManager.SINGLETON.Moving) {
            yield return new WaitForSeconds(.1f);
		}
		if(Utensil.SELECTEDUTENSIL == this) {
			SetChallengeVisible(true);
			Challenge.EnableChallenge();
			pestleMoving = true;
		}
    }
}
