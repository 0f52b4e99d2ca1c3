/*
 * Grades a stirring challenge. While enabled, Update measures the spoon's speed each frame, sorts
 * it into a PotMixingSpeed band and compares that band with the difficulty's allowed range.
 * In-range frames add to goodTimeCount, frames above the range add a mistake, and every counted
 * frame spawns colour-coded particles. The game ends after TotalGameTime or on any reading of 100
 * or more, grading through GameSuccess before handing the result to PotUtensil and destroying
 * itself.
 */
using UnityEngine;

public class PotChallenge : Challenge
{

    public ParticleSystem SuccessParticles;
    public ParticleSystem SlowParticles;
    public ParticleSystem FastParticles;

    public Color GoodFXColor;
    public Color SlowFXColor;
    public Color FastFXColor;

    public Color PerfectIngredientColor;
    public Color CrapIngredientColor;

    public Transform Spoon;
    public Vector3 lastSpoonPosition = Vector3.zero;

    PotDifficulty potDifficulty;

    private bool challengeEnabled = false;
    private float timeCount;
    private float goodTimeCount;

    public static PotChallenge SINGLETON;

    #region Abstract

    /// <summary>
    /// Stops the Update loop, time included, until EnableChallenge.
    /// </summary>
    public override void DisableChallenge()
    {
        challengeEnabled = false;
    }

    public override void EnableChallenge()
    {
        challengeEnabled = true;
        // Zero marks the spoon position as unknown, so the first frame after enabling measures no
        // movement and is skipped.
        lastSpoonPosition = Vector3.zero;
    }

    public override ChallengeState GameSuccess()
    {
        // Perfect needs no mistakes and at least SuperTime of good stirring; Success needs
        // strictly more than NormalTime, so with NormalTime 5, exactly 5 s fails.
        if (Mistakes == 0 && goodTimeCount >= potDifficulty.SuperTime)
        {
            return ChallengeState.Perfect;
        }
        else if (goodTimeCount > potDifficulty.NormalTime)
        {
            return ChallengeState.Success;
        }
        else
        {
            return ChallengeState.Failed;
        }
    }

    public override void SetupChallenge(Color goodColor)
    {
        SINGLETON = this;

        Self = GetComponent<RectTransform>();

        potDifficulty = Difficulty as PotDifficulty;

        GoodFXColor = new Color(goodColor.r, goodColor.g, goodColor.b, 1f);
        SlowFXColor = Color.white;
        FastFXColor = Color.black;

        EnableChallenge();
    }

    private void Update()
    {
        if (challengeEnabled)
        {
            // Time advances only while enabled, so pauses from DisableChallenge do not count
            // toward TotalGameTime.
            timeCount += Time.deltaTime;

            //end time
            if (timeCount >= potDifficulty.TotalGameTime)
            {
                PotUtensil.SINGLETON.EndUse(GameSuccess());
                PotUtensil.SINGLETON.EndSpoonControl();
                Destroy(gameObject);
                return;
            }

            if (lastSpoonPosition == Vector3.zero)
            {
                lastSpoonPosition = Spoon.position;
            }

            // Distance per frame is scaled by a seventh of the screen width (integer division) and
            // by frame time: width 1400 gives 200, so 0.2 units in 0.02 s reads 16.5, which is
            // Medium.
            float mixingSpeed = Vector3.Distance(lastSpoonPosition, Spoon.position) / (Screen.width / 7) / Time.deltaTime * 330f;

            lastSpoonPosition = Spoon.position;

            PotMixingSpeed mixingSpeedEnum = PotMixingSpeed.Slow;

            // Near-still frames return early, so they add no good time.
            if (mixingSpeed < 1)//pass frame without reading
            {
                return;
            }
            else if (mixingSpeed < 5)//slow
            {
                mixingSpeedEnum = PotMixingSpeed.Slow;
            }
            else if (mixingSpeed < 20)//medium
            {
                mixingSpeedEnum = PotMixingSpeed.Medium;
            }
            else if (mixingSpeed < 40)//Fast
            {
                mixingSpeedEnum = PotMixingSpeed.Fast;
            }
            else if (mixingSpeed < 100)//VeryFast
            {
                mixingSpeedEnum = PotMixingSpeed.VeryFast;
            }
            else//too fast: the game ends at once, graded as it stands
            {
                PotUtensil.SINGLETON.EndUse(GameSuccess());
                PotUtensil.SINGLETON.EndSpoonControl();
                Destroy(gameObject);
                return;
            }

            // Bands compare by the enum's underlying values; each too-fast frame adds one mistake,
            // so a fast stroke over several frames adds several.
            if (mixingSpeedEnum > potDifficulty.MaxMixingSpeed)
            {
                Mistakes++;

                var newFastParticles = Instantiate(FastParticles);
                newFastParticles.transform.SetParent(PotUtensil.SINGLETON.Self);

                var mainFastParticles = newFastParticles.main;
                mainFastParticles.startColor = FastFXColor;

                newFastParticles.transform.localPosition = new Vector3(0, 1.5f, 0);
            }
            else if (mixingSpeedEnum >= potDifficulty.MinMixingSpeed)
            {
                // Only frames inside the allowed band accumulate good time; slow frames only show
                // particles.
                goodTimeCount += Time.deltaTime;

                var newSuccessParticles = Instantiate(SuccessParticles);
                newSuccessParticles.transform.SetParent(PotUtensil.SINGLETON.Self);

                var mainSuccessParticles = newSuccessParticles.main;
                mainSuccessParticles.startColor = GoodFXColor;

                newSuccessParticles.transform.localPosition = new Vector3(0, 1.5f, 0);
            }
            else
            {
                var newSlowParticles = Instantiate(SlowParticles);
                newSlowParticles.transform.SetParent(PotUtensil.SINGLETON.Self);

                var mainSlowParticles = newSlowParticles.main;
                mainSlowParticles.startColor = SlowFXColor;

                newSlowParticles.transform.localPosition = new Vector3(0, 1.5f, 0);
            }
        }
    }
    #endregion
}
