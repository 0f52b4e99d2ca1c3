/*
 * Abstract base for challenges: holds a rect, difficulty and mistake count, and declares setup,
 * success-check, enable and disable hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class Challenge : MonoBehaviour
{
    public RectTransform Self;
    public Difficulty Difficulty;
    public int Mistakes;

    public abstract void SetupChallenge(Color goodColor);

    public abstract ChallengeState GameSuccess();

    public abstract void DisableChallenge();

    public abstract void EnableChallenge();
}
