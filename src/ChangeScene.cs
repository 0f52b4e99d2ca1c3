/*
 * Tracks which scene index is active and switches which objects are shown between scenes.
 * MoveToNextScene, GoToScene and BackToPhase1 each save the old index, pick a new one, hide the
 * old scene's ItemsToHide, show the new scene's ItemsToShowFirst and raise ShouldMove. Update then
 * waits until TransitionManager reports InPosition. It then shows the new scene's ItemsToHide and,
 * for a phase 2 to phase 1 change, starts the timed return on TransitionManager and
 * UtensilTransition. Other scripts read CurrentScene through the static SINGLETON.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    /// <summary>
    /// Set in every Awake, so if several instances exist the last one to wake is the one used.
    /// </summary>
    public static ChangeScene SINGLETON;


    public Transform MovingCamera;

    /// <summary>
    /// Its Count sets how many scenes there are; Items needs at least that many entries, because
    /// scene indices are used to index Items.
    /// </summary>
    public List<Transform> CameraPositions;

    [SerializeField]
    public List<SceneItems> Items;

    /// <summary>
    /// Indexes Items and is compared with SceneMode.Cooking, so scene numbers and list order must
    /// match.
    /// </summary>
    public int CurrentScene;
    public int PreviousScene;

    /// <summary>
    /// Stays true until Update sees TransitionManager arrive, so the arrival work runs once per
    /// scene change.
    /// </summary>
    public bool ShouldMove;

    private void Awake()
    {
        SINGLETON = this;

        if (MovingCamera == null)
        {
            MovingCamera = Camera.main.transform;
        }

        // Starts at 1, so scene 0's items stay visible at startup while every other scene's
        // ItemsToHide start hidden.
        for (int i = 1; i < CameraPositions.Count; i++)
        {
            foreach (Transform item in Items[i].ItemsToHide)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
        if (!ShouldMove)
        {
            return;
        }

        if (TransitionManager.SINGLETON.InPosition)
        {
            // Clearing the flag here uses up the arrival, so the next change has to wait for
            // TransitionManager to set it again.
            TransitionManager.SINGLETON.InPosition = false;
            ShouldMove = false;
            // Objects that were hidden when a scene was left are shown again here, only once the
            // move has finished.
            foreach (Transform item in Items[CurrentScene].ItemsToHide)
            {
                item.gameObject.SetActive(true);
            }

            if (TransitionManager.SINGLETON.BoolTransi2To1)
            {
                TransitionManager.SINGLETON.BackToPhase1Engaged = true;

                TransitionManager.SINGLETON.startTime = Time.time;

                UtensilTransition.SINGLETON.startTransiBack = true;
                UtensilTransition.SINGLETON.startTimeLerp = Time.time;
                UtensilTransition.SINGLETON.FollowBacktransi = false;
            }

            if (UtensilTransition.SINGLETON.startTransi)
            {
                UtensilTransition.SINGLETON.startTransi = false;
            }
        }
    }

    public void MoveToNextScene()
    {
        PreviousScene = CurrentScene;
        CurrentScene++;

        // Wraps around: with 3 camera positions, moving on from scene 2 gives 2+1 = 3, which is
        // reset to 0.
        if (CurrentScene >= CameraPositions.Count)
        {
            CurrentScene = 0;
        }


        ShouldMove = true;

        foreach (Transform item in Items[PreviousScene].ItemsToHide)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in Items[CurrentScene].ItemsToShowFirst)
        {
            item.gameObject.SetActive(true);
        }
    }

    public void GoToScene(int newScene)
    {
        PreviousScene = CurrentScene;
        CurrentScene = newScene;

        // Any index at or above CameraPositions.Count falls back to scene 0.
        if (CurrentScene >= CameraPositions.Count)
        {
            CurrentScene = 0;
        }


        ShouldMove = true;

        // As in MoveToNextScene, the previous scene's items are hidden; the new scene's appear on
        // arrival.
        foreach (Transform item in Items[PreviousScene].ItemsToHide)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in Items[CurrentScene].ItemsToShowFirst)
        {
            item.gameObject.SetActive(true);
        }
    }

    public void BackToPhase1(bool newGame = false)
    {
        PreviousScene = CurrentScene;

        // Always goes to the cooking scene's index, whatever scene it is called from.
        CurrentScene  = SceneMode.Cooking;

        ShouldMove = true;

        foreach (Transform item in Items[PreviousScene].ItemsToHide)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in Items[CurrentScene].ItemsToShowFirst)
        {
            item.gameObject.SetActive(true);
        }
    }
}
