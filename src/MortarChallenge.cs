/*
 * Runs the mortar rhythm challenge. SetupChallenge builds a random queue of sets, each a list of
 * zone indices, and ShowNextSet plays the front set as particles before enabling the three zone
 * buttons. OnZoneClick compares each tap with the first remaining zone of the front set, spawns
 * success or failure particles, and has Update bounce MortarAnim down and back. A correct tap
 * consumes that zone, while a wrong one counts a mistake and drops the whole set. When no sets
 * remain, GameSuccess grades the mistakes, MortarUtensil receives the result and this object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MortarChallenge : Challenge
{
    public static MortarChallenge SINGLETON;
    //mortar buttons
    public Button LeftZoneButton;
    public Image LeftZoneButtonImage;

    public Button MiddleZoneButton;
    public Image MiddleZoneButtonImage;

    public Button RightZoneButton;
    public Image RightZoneButtonImage;

    public ParticleSystem ParticlesToHit;
    public ParticleSystem SuccessFailureParticles;

    public Color GoodFXColor;
    public Color BadFXColor;

    public Color SuccessFXColor;
    public Color FailureFXColor;

    private int numberOfSets;
    /// <summary>
    /// The front of the list is the set being played; sets and their zones are consumed from index
    /// 0.
    /// </summary>
    private List<MortarChallengeSet> Sets;

    /// <summary>
    /// Delay before the first particle of a set and after each particle, so a set of 3 takes 4
    /// delays before the buttons unlock.
    /// </summary>
    private float timeBetweenFX;
    [SerializeField]
    public GameObject MortarAnim;

    /// <summary>
    /// doAnim runs the bounce; reverse marks the return leg from desiredPosition back to basePos.
    /// </summary>
    private bool doAnim=false;
    private bool reverse=false;

    private float startime;
    private float journeyLength;

    private Vector3 basePos;
    private Vector3 desiredPosition;

    private void Update()
    {
        if (doAnim)
        {
            // Legs move at 10 units per second; with the one-unit drop set in OnZoneClick,
            // journeyLength is 1 and each leg lasts 0.1 s.
            float distCovered =(Time.time-startime)*10;
            float fractionOfJourney = distCovered / journeyLength;


            if (!reverse)
            MortarAnim.transform.position = Vector3.Lerp(basePos, desiredPosition, fractionOfJourney);

            // The lerp is clamped, so the way down ends on desiredPosition and the way back starts.
            if (!reverse && MortarAnim.transform.position == desiredPosition)
            {
                
                reverse = true;
                startime = Time.time;
                // Zero here makes the reverse block below hold MortarAnim at desiredPosition on
                // this frame, while the return leg is timed from now.
                fractionOfJourney = 0;
            }

            if (reverse)
            {
                Debug.Log(fractionOfJourney);
                MortarAnim.transform.position = Vector3.Lerp( desiredPosition,basePos, fractionOfJourney);

                
                // Lerp clamps, so the frame that passes 1 has already placed MortarAnim back on
                // basePos before the bounce stops.
                if (fractionOfJourney > 1)
                {
                    reverse = false;
                    doAnim = false;
                }
            }
           
        }

    }
    #region Abstract

    /// <summary>
    /// Also makes this instance the singleton, so each new challenge replaces the previous one.
    /// </summary>
    public override void SetupChallenge(Color goodColor)
    {
        SINGLETON = this;
        Self = GetComponent<RectTransform>();

        MortarDifficulty mortarDifficulty = Difficulty as MortarDifficulty;

        Sets = new List<MortarChallengeSet>();

        timeBetweenFX = mortarDifficulty.DelayBetweenParticles;

        GoodFXColor = new Color(goodColor.r, goodColor.g, goodColor.b,1f);
        // The fake colour is the RGB complement of the good one: good (1, 0.5, 0) gives bad (0,
        // 0.5, 1); both are forced opaque.
        BadFXColor = new Color(1-goodColor.r, 1-goodColor.g, 1-goodColor.b, 1f);

        SuccessFXColor = new Color(0.1f, 0.8f, 0.1f, 1f);
        FailureFXColor = new Color(0.8f, 0.1f, 0.1f, 1f);

        //difficulty variables
        numberOfSets = Random.Range(mortarDifficulty.MinNumberOfSets, mortarDifficulty.MaxNumberOfSets + 1);

        // Integer Random.Range excludes its maximum, so the +1 makes both bounds inclusive: Min 2
        // and Max 4 give 2, 3 or 4 sets, and each set gets zones 0, 1 or 2.
        for (int i = 0; i < numberOfSets; i++)
        {
            MortarChallengeSet challengeSet = new MortarChallengeSet();

            int randomParticleNumber = Random.Range(mortarDifficulty.MinParticlesPerSet, mortarDifficulty.MaxParticlesPerSet+1);
            challengeSet.SpawnZones = new List<int>();

            for (int j = 0; j < randomParticleNumber; j++)
            {
                int randomSpawnZone = Random.Range(0, 3);//randomly determine where should the particles spawn
                challengeSet.SpawnZones.Add(randomSpawnZone);
            }

            Sets.Add(challengeSet);
        }

        // Zone buttons start fully transparent and non-interactable; ShowNextSet enables them
        // after a set has been shown.
        LeftZoneButtonImage.color = new Color(1, 1, 1, 0);
        MiddleZoneButtonImage.color = new Color(1, 1, 1, 0);
        RightZoneButtonImage.color = new Color(1, 1, 1, 0);

        LeftZoneButton.interactable = false;
        MiddleZoneButton.interactable = false;
        RightZoneButton.interactable = false;


        StartCoroutine("ShowNextSet");
    }

    /// <summary>
    /// Handles a tap on zone 0 (left), 1 (middle) or 2 (right), and any other value falls to the
    /// left case; every tap also starts or restarts the bounce.
    /// </summary>
    public void OnZoneClick(int zone)
    {
        // basePos is captured only when no bounce runs, so a tap during a bounce restarts the
        // current leg between the same two positions.
        if (doAnim==false)
        {
        basePos = MortarAnim.transform.position;
        desiredPosition = basePos+new Vector3(0, -1, 0);
        }
        doAnim = true;

        startime = Time.time;

        // Recomputed on each tap, but it is always one unit, since desiredPosition is only ever
        // set one unit below basePos.
        journeyLength = Vector3.Distance(basePos, desiredPosition);

        switch (zone)
        {
            case 0://left particle
            default:

                // Only the first remaining zone of the front set is checked, so zones must be
                // tapped in the order they were shown.
                if (Sets[0].SpawnZones[0] != 0)//is not left particle
                {
                    // A wrong tap counts one mistake and discards the rest of the set, so that set
                    // adds one mistake and ends.
                    Mistakes++;//add missclick

                    //go to next set
                    GoToNextSet();

                    // Feedback appears over the tapped zone: local x 0.5 for left, 0 for middle
                    // and -0.5 for right, matching the spawn positions in ShowNextSet.
                    var newFailureParticles = Instantiate(SuccessFailureParticles);
                    newFailureParticles.transform.SetParent(MortarUtensil.SINGLETON.Self);

                    var mainFailParticles = newFailureParticles.main;
                    mainFailParticles.startColor = FailureFXColor;

                    newFailureParticles.transform.localPosition = new Vector3(0.5f, 1f, 0);
                }
                else
                {
                    //remove this element from list
                    Sets[0].SpawnZones.RemoveAt(0);

                    // Emptying the set with correct taps advances to the next set without a
                    // mistake.
                    if (Sets[0].SpawnZones.Count == 0)
                    {
                        GoToNextSet();
                    }

                    var newSuccessParticles = Instantiate(SuccessFailureParticles);
                    newSuccessParticles.transform.SetParent(MortarUtensil.SINGLETON.Self);

                    var mainSuccessParticles = newSuccessParticles.main;
                    mainSuccessParticles.startColor = SuccessFXColor;

                    newSuccessParticles.transform.localPosition = new Vector3(0.5f, 1f, 0);
                }
                break;
            case 1://middle particle
                if (Sets[0].SpawnZones[0] != 1)//is not middle particle
                {
                    Mistakes++;//add missclick
                    //go to next set
                    GoToNextSet();

                    var newFailureParticles = Instantiate(SuccessFailureParticles);
                    newFailureParticles.transform.SetParent(MortarUtensil.SINGLETON.Self);

                    var mainFailParticles = newFailureParticles.main;
                    mainFailParticles.startColor = FailureFXColor;

                    newFailureParticles.transform.localPosition = new Vector3(0f, 1f, 0);
                }
                else
                {
                    //remove this element from list
                    Sets[0].SpawnZones.RemoveAt(0);

                    if (Sets[0].SpawnZones.Count == 0)
                    {
                        GoToNextSet();
                    }

                    var newSuccessParticles = Instantiate(SuccessFailureParticles);
                    newSuccessParticles.transform.SetParent(MortarUtensil.SINGLETON.Self);

                    var mainSuccessParticles = newSuccessParticles.main;
                    mainSuccessParticles.startColor = SuccessFXColor;

                    newSuccessParticles.transform.localPosition = new Vector3(0f, 1f, 0);
                }
                break;
            case 2://right particle
                if (Sets[0].SpawnZones[0] != 2)//is not right particle
                {
                    Mistakes++;//add missclick

                    //go to next set
                    GoToNextSet();

                    var newFailureParticles = Instantiate(SuccessFailureParticles);
                    newFailureParticles.transform.SetParent(MortarUtensil.SINGLETON.Self);

                    var mainFailParticles = newFailureParticles.main;
                    mainFailParticles.startColor = FailureFXColor;

                    newFailureParticles.transform.localPosition = new Vector3(-0.5f, 1f, 0);
                }
                else
                {
                    //remove this element from list
                    Sets[0].SpawnZones.RemoveAt(0);

                    if (Sets[0].SpawnZones.Count == 0)
                    {
                        GoToNextSet();
                    }

                    var newSuccessParticles = Instantiate(SuccessFailureParticles);
                    newSuccessParticles.transform.SetParent(MortarUtensil.SINGLETON.Self);

                    var mainSuccessParticles = newSuccessParticles.main;
                    mainSuccessParticles.startColor = SuccessFXColor;

                    newSuccessParticles.transform.localPosition = new Vector3(-0.5f, 1f, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Drops the front set. On the last set it reports the grade to MortarUtensil, releases pestle
    /// control and destroys this challenge; otherwise it shows the next set, which disables the
    /// buttons until that set has played.
    /// </summary>
    void GoToNextSet()
    {
        //remove this set
        Sets.RemoveAt(0);

        if (Sets.Count == 0)//there is no more sets
        {
            MortarUtensil.SINGLETON.EndUse(GameSuccess());
            MortarUtensil.SINGLETON.EndPestleControl();
            Destroy(gameObject);
        }
        else
        {
            //show the next set
            StartCoroutine("ShowNextSet");
        }
    }

    /// <summary>
    /// Only the buttons' interactability changes; particles and the bounce keep running.
    /// </summary>
    public override void DisableChallenge()
    {
        LeftZoneButton.interactable = false;
        MiddleZoneButton.interactable = false;
        RightZoneButton.interactable = false;
    }

    public override void EnableChallenge()
    {
        LeftZoneButton.interactable = true;
        MiddleZoneButton.interactable = true;
        RightZoneButton.interactable = true;
    }

    /// <summary>
    /// Plays the front set: buttons off, one wait, then each zone as a particle in the good colour
    /// followed by a wait, and buttons on only after the last particle.
    /// </summary>
    public IEnumerator ShowNextSet()
    {
        DisableChallenge();

        yield return new WaitForSeconds(timeBetweenFX);

        // FakeParticleOccurrence acts as a percentage: Random.Range(0, 100) yields 0 to 99, so a
        // value of 25 adds a decoy to about a quarter of the particles.
        foreach (int spawnZone in Sets[0].SpawnZones)
        {
            //dificuldade determina a probabilidade de ocorrer fake spawn
            bool fakeParticle = Random.Range(0, 100) < ((MortarDifficulty)Difficulty).FakeParticleOccurrence;

            // Each particle system is parented under MortarUtensil's Self and placed by zone in
            // its local space.
            var newParticleSys = Instantiate(ParticlesToHit);
            newParticleSys.transform.SetParent(MortarUtensil.SINGLETON.Self);

            var mainParticle = newParticleSys.main;
            mainParticle.startColor = GoodFXColor;

            switch (spawnZone)
            {
                case 0://instantiate in the left side
                default:
                    newParticleSys.transform.localPosition = new Vector3(0.5f, 1f, 0);

                    // The decoy takes the bad colour and one of the two other zones, chosen with
                    // equal odds, so it never overlaps the real particle.
                    if (fakeParticle)
                    {
                        //instantuiate an fake particle
                        var newFakeParticleSys = Instantiate(ParticlesToHit);
                        newFakeParticleSys.transform.SetParent(MortarUtensil.SINGLETON.Self);

                        var mainFakeParticle = newFakeParticleSys.main;
                        mainFakeParticle.startColor = BadFXColor;

                        //randomly decide on which other spaces the fake particles will spawn
                        int randomFakeSpawn = Random.Range(0, 2);

                        if (randomFakeSpawn == 0)
                        {
                            newFakeParticleSys.transform.localPosition = new Vector3(-0.5f, 1f, 0);
                        }
                        else
                        {
                            newFakeParticleSys.transform.localPosition = new Vector3(0f, 1f, 0);
                        }
                    }
                    break;
                case 1://instantiate in the middle
                    newParticleSys.transform.localPosition = new Vector3(0f, 1f, 0);

                    if (fakeParticle)
                    {
                        //instantuiate an fake particle
                        var newFakeParticleSys = Instantiate(ParticlesToHit);
                        newFakeParticleSys.transform.SetParent(MortarUtensil.SINGLETON.Self);

                        var mainFakeParticle = newFakeParticleSys.main;
                        mainFakeParticle.startColor = BadFXColor;

                        //randomly decide on which other spaces the fake particles will spawn
                        int randomFakeSpawn = Random.Range(0, 2);

                        if (randomFakeSpawn == 0)
                        {
                            newFakeParticleSys.transform.localPosition = new Vector3(0.5f, 1f, 0);
                        }
                        else
                        {
                            newFakeParticleSys.transform.localPosition = new Vector3(-0.5f, 1f, 0);
                        }
                    }
                    break;
                case 2://instantiate in the right side
                    newParticleSys.transform.localPosition = new Vector3(-0.5f, 1f, 0);

                    if (fakeParticle)
                    {
                        //instantuiate an fake particle
                        var newFakeParticleSys = Instantiate(ParticlesToHit);
                        newFakeParticleSys.transform.SetParent(MortarUtensil.SINGLETON.Self);

                        var mainFakeParticle = newFakeParticleSys.main;
                        mainFakeParticle.startColor = BadFXColor;

                        //randomly decide on which other spaces the fake particles will spawn
                        int randomFakeSpawn = Random.Range(0, 2);

                        if (randomFakeSpawn == 0)
                        {
                            newFakeParticleSys.transform.localPosition = new Vector3(0f, 1f, 0);
                        }
                        else
                        {
                            newFakeParticleSys.transform.localPosition = new Vector3(0.5f, 1f, 0);
                        }
                    }
                    break;
            }

            yield return new WaitForSeconds(timeBetweenFX);
        }
        //enable challenge after all particles are spawned
        EnableChallenge();
    }

    /// <summary>
    /// Zero mistakes is Perfect, and failing more than half of the sets fails: with 4 sets, 3
    /// mistakes give 6 &gt; 4 and fail, while 2 give 4, which is not above 4, and succeed.
    /// </summary>
    public override ChallengeState GameSuccess()
    {
        if (Mistakes == 0)
        {
            return ChallengeState.Perfect;
        }
        else if (Mistakes * 2 > numberOfSets)
        {
            return ChallengeState.Failed;
        }
        else
        {
            return ChallengeState.Success;
        }
    }
    #endregion
}
