/*
 * Grades the mystic cube challenge by time. Its window opens when EndAnimSpawnButton sets
 * startTime and CanCheck, and Update ends the game once the time limit passes or SpawnButon's
 * count reaches spawnAmount. Each ending grades through GameSuccess, informs CubeUtensil, removes
 * the button and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MysticCubeChallenge : Challenge
{
    public static MysticCubeChallenge SINGLETON;
    public float startTime;
    public float GameMaxTimer;
    public float GamePerfectTimer;

    public bool CanCheck = false;

    public GameObject PrefabButon;

    /// <summary>
    /// Hands the camera back: CubeMoving starts its return, and clearing onceForEndAnim lets the
    /// next game redo its setup.
    /// </summary>
    public override void DisableChallenge()
    {
        CubeMoving.SINGLETON.ResetPosCamera = true;
        CubeMoving.SINGLETON.lerpfloat = 0;
        CubeMoving.SINGLETON.onceForEndAnim = false;
        CubeMoving.SINGLETON.MiniGameRunning = false;
        CubeUtensil.SINGLETON.Collider.enabled = true;

    }

    public override void EnableChallenge()
    {
        var cubeDifficulty = Difficulty as MysticCubeDifficulty;
        GameMaxTimer = cubeDifficulty.NormalTimer;
        GamePerfectTimer = cubeDifficulty.SuperTimer;
        SpawnButon.SINGLETON.spawnAmount = Random.Range(cubeDifficulty.MinDotsPerFaceNB, cubeDifficulty.MaxDotsPerFaceNB);
        CubeUtensil.SINGLETON.Collider.enabled = false;
    }

    /// <summary>
    /// Also resets the cube's animator and rotation and closes the window. With startTime 10, max
    /// 30 and perfect 15, time 14 is Perfect, 22 is Success, and 40 or later is Failed.
    /// </summary>
    public override ChallengeState GameSuccess()
    {
        CubeMoving.SINGLETON.ResartAnim();
        CubeResetPosEndGame.SINGLETON.ResetPos();

        CanCheck = false;

        if (Time.time >= startTime + GameMaxTimer)
        {
            return ChallengeState.Failed;
        }
        else if (Time.time <= startTime + GamePerfectTimer)
        {
            return ChallengeState.Perfect;
        }
        else
        {
            return ChallengeState.Success;
        }
    }

    public override void SetupChallenge(Color goodColor)
    {
        SINGLETON = this;
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (CanCheck)
        {
            if (Time.time >= startTime + GameMaxTimer)
            {
                CubeUtensil.SINGLETON.EndUse(GameSuccess());
                SpawnButon.SINGLETON.DestroyButton();
                Destroy(gameObject);
                return;
            }
        }
        // Checked even before the window opens, so reaching spawnAmount ends the game at any time.
        if (SpawnButon.SINGLETON.count >= SpawnButon.SINGLETON.spawnAmount)
        {
            CubeUtensil.SINGLETON.EndUse(GameSuccess());
            SpawnButon.SINGLETON.DestroyButton();
            Destroy(gameObject);
        }

    }
}
