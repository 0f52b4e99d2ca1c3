/*
 * Runs the cube utensil's mini-game cycle. CreateChallenge spawns one MysticCubeChallenge, using
 * the difficulty and color looked up for the first selected reagent. It then pauses the cube's
 * animation layer, turns off its collider and activates it. OnSetActiveUtensil re-enables a
 * running challenge once UtensilManager stops moving; with no challenge, it hides the ingredient
 * list and starts WaitUntilItStoppedMovingToShowVisibleIngredientList. EndUse spins the reaction
 * selector, resumes the animation and spawns a reward effect, which Update keeps two units above
 * the cube until the next CreateChallenge lets it go.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeUtensil : Utensil {
    /// <summary>
    /// Set after base.Awake on every Awake, so the last cube to wake is the one referenced.
    /// </summary>
    public static CubeUtensil SINGLETON;
    
    protected override void Awake() {

        base.Awake();
        SINGLETON = this;
    }
    
    protected override void Update()
    {
        // Skips all per-frame work, including base.Update, outside the cooking scene or while the
        // recipe book, pause menu or settings panel is open. Because && binds tighter than ||, a
        // null ObjectiveButtonHandler only skips the panel checks.
        if(ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking || ObjectiveButtonHandler.SINGLETON != null && (ObjectiveButtonHandler.SINGLETON.RecipeBook.activeSelf || ObjectiveButtonHandler.SINGLETON.PauseMenu.activeSelf || ObjectiveButtonHandler.SINGLETON.SettingsPanel.activeSelf))
        {
            return;
        }

        base.Update();
        if(MyReward != null) {
            MyReward.transform.position = transform.position +new Vector3(0,2,0);
        }
    }

    public override void EndUse(ChallengeState challengeState) {
        if(SelectIngredientToReactButtonHandler.SINGLETON != null) {
            SelectIngredientToReactButtonHandler.SINGLETON.Spin(challengeState);
            // Shows the ingredient list again only if the player has not switched to another
            // utensil meanwhile.
            if(Utensil.SELECTEDUTENSIL == this)
            {
                SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(true);
            }
        }
        this.Challenge.DisableChallenge();
        StopAnimWhileInGame.SINGLETON.StartAnimCube();
        if(challengeState == ChallengeState.Perfect) {
            MyReward = Instantiate(PerfectRewardFX, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
        } else {
            MyReward = Instantiate(RewardFX, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
        }
    }

    public override Difficulty GetDifficulty() {
        // Reads SelectedReagents[0], so at least one reagent must be selected before this is
        // called.
        return UtensilDBLoader.SINGLETON.GetMysticCubeReactionDifficulty(SelectedReagents[0]);
    }

    public override void CreateChallenge(Difficulty difficulty) {
        // MysticCubeChallenge.SINGLETON being set means one challenge exists, so a second call
        // creates nothing.
        if (MysticCubeChallenge.SINGLETON != null) {
            // A challenge is already certainly running
            return;
        }

        MysticCubeChallenge challenge = Instantiate(MysticCubeChallengePrefab());
        challenge.Difficulty = difficulty;
        this.Challenge = challenge;
        challenge.SetupChallenge(UtensilDBLoader.SINGLETON.GetMysticCubeReactionColor(SelectedReagents[0]));

        CubeMoving.SINGLETON.MiniGameRunning = true;
        StopAnimWhileInGame.SINGLETON.StopAnimCube();
        Collider.enabled = false;
        OnSetActiveUtensil();
        // A reward left from the last round gets its EndAnim flag set. The reference is then
        // dropped so Update stops dragging the effect along with the cube.
        if(MyReward != null)
        {
            GameObject RewardGO = GameObject.FindGameObjectWithTag("RewardFX");
            if(RewardGO != null)
            {
                RewardGO.GetComponent<Animator>().SetBool("EndAnim", true);
            }

            MyReward = null;
        }
    }

    public override void OnSetActiveUtensil() {
        if (MysticCubeChallenge.SINGLETON == null) {
            SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
            StartCoroutine(WaitUntilItStoppedMovingToShowVisibleIngredientList());
            return;
        }
        SelectIngredientToReactButtonHandler.SINGLETON.ChangeVisibleIngredientList(false);
        // The challenge is shown by the coroutine below, only after the utensil move has finished.
        StartCoroutine(WaitUntilItStoppedMoving());
        CubeMoving.SINGLETON.MiniGameRunning = true;
        Challenge.EnableChallenge();
    }

    public override void OnSetInactiveUtensil() {
        this.Challenge.DisableChallenge();
    }

    /// <summary>
    /// Polls every 0.1 s until the move ends. If another utensil was selected during the move, the
    /// challenge stays hidden.
    /// </summary>
    IEnumerator WaitUntilItStoppedMoving() {
        while (UtensilManager.SINGLETON.Moving) {
            yield return new WaitForSeconds(0.1f);
        }
        if (Utensil.SELECTEDUTENSIL == this) {
            SetChallengeVisible(true);
            Challenge.EnableChallenge();
        }
    }
}
