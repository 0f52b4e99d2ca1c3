/*
 * Runs the tajine heat mini-game each frame from MovingSun.SINGLETON.IsCooking. While heating,
 * cookTime and totalCookTime grow, and passing the difficulty's BurningTimer latches overCooked.
 * While not heating, cookTime falls and coolDownTime grows. On a non-heating frame where
 * overCooked is set or totalCookTime exceeds TotalCookTime, the result of GameSuccess goes to
 * TajineUtensil.EndUse and the challenge destroys itself. Every frame also spawns one particle
 * effect under the tajine, whose prefab and color show the current state.
 */
using UnityEngine;

public class TajineChallenge : Challenge {

    public static TajineChallenge SINGLETON;

    public ParticleSystem GoodParticles;
    public ParticleSystem CoolingDownParticles;
    public ParticleSystem BurntParticles;
    public ParticleSystem HeatingUpParticles;
    public ParticleSystem ChallengeEndedParticles;
    public Color GoodFXColor;
    public Color HeatingUpColor;
    public Color CoolingDownFXColor;
    public Color BurningFXColor;
    public Color PerfectIngredientColor;
    public Color CrapIngredientColor;

    /// <summary>
    /// cookTime is current heat, totalCookTime is progress toward finishing, and coolDownTime is
    /// time since heating last stopped.
    /// </summary>
    private float cookTime;
    private float totalCookTime;
    private float coolDownTime;
    private bool overCooked;
    private bool underCooked;
    
    /// <summary>
    /// Enabling and disabling have no effect on this challenge.
    /// </summary>
    public override void DisableChallenge() {
    }

    public override void EnableChallenge() {
    }

    public override ChallengeState GameSuccess() {
        // Overcooking takes precedence: burnt fails, cooled too long succeeds, otherwise the
        // result is perfect.
        if(overCooked) {
            return ChallengeState.Failed;
        }
        if(underCooked) {
            return ChallengeState.Success;
        }
        return ChallengeState.Perfect;
    }

    public override void SetupChallenge(Color goodColor)
    {
        // The singleton is assigned here rather than in Awake, so it is set only once the
        // challenge is configured.
        SINGLETON = this;
        Self = GetComponent<RectTransform>();
        GoodFXColor = new Color(goodColor.r, goodColor.g, goodColor.b);
        // Each channel is 0.2 darker, clamped at 0. Example: (0.5, 0.1, 0.9) becomes (0.3, 0,
        // 0.7).
        HeatingUpColor.r = Mathf.Max(0, goodColor.r - 0.2f);
        HeatingUpColor.g = Mathf.Max(0, goodColor.g - 0.2f);
        HeatingUpColor.b = Mathf.Max(0, goodColor.b - 0.2f);
        HeatingUpColor.a = 1;
        CoolingDownFXColor = Color.white;
        BurningFXColor = Color.black;
    }

    void Update()
    {
        var deltaTime = Time.deltaTime;
        
        if(MovingSun.SINGLETON.IsCooking) {
            // Resuming heat resets the cooldown clock.
            coolDownTime = 0;
            totalCookTime += deltaTime;
            cookTime += deltaTime;

            // Once overCooked is set it stays true, so every later heating frame shows burning.
            // Difficulty must be a TajineDifficulty for these casts.
            if (cookTime > ((TajineDifficulty)Difficulty).BurningTimer || overCooked) {
                overCooked = true;
                // A new particle instance is created every frame, parented to the tajine 1.5 units
                // up.
                var burningParticlesGO = Instantiate(BurntParticles);
                burningParticlesGO.transform.SetParent(TajineUtensil.SINGLETON.Self);
                var main = burningParticlesGO.main;
                main.startColor = BurningFXColor;
                burningParticlesGO.transform.localPosition = new Vector3(0, 1.5f, 0);
            } else {
                // Warning window of 3 seconds. Example: with BurningTimer 10, cookTime between 7
                // and 10 shows heating-up particles.
                if (cookTime > ((TajineDifficulty)Difficulty).BurningTimer - 3) {
                    var heatingUpParticlesGO = Instantiate(HeatingUpParticles);
                    heatingUpParticlesGO.transform.SetParent(TajineUtensil.SINGLETON.Self);
                    var main = heatingUpParticlesGO.main;
                    main.startColor = HeatingUpColor;
                    heatingUpParticlesGO.transform.localPosition = new Vector3(0, 1.5f, 0);
                } else {
                    var goodParticlesGO = Instantiate(GoodParticles);
                    goodParticlesGO.transform.SetParent(TajineUtensil.SINGLETON.Self);
                    var main = goodParticlesGO.main;
                    main.startColor = GoodFXColor;
                    goodParticlesGO.transform.localPosition = new Vector3(0, 1.5f, 0);
                }
            }
        } else {  
            coolDownTime += deltaTime;
            cookTime -= deltaTime;

            // The end condition is checked only on frames when the tajine is not heating.
            if(overCooked || totalCookTime > ((TajineDifficulty)Difficulty).TotalCookTime) {
                TajineUtensil.SINGLETON.EndUse(GameSuccess());
                Destroy(gameObject);
            } else {
                // Residual heat still in the warning window keeps counting toward total cook time.
                if (cookTime > ((TajineDifficulty)Difficulty).BurningTimer - 3) {
                    totalCookTime += deltaTime;
                    var heatingUpParticlesGO = Instantiate(HeatingUpParticles);
                    heatingUpParticlesGO.transform.SetParent(TajineUtensil.SINGLETON.Self);
                    var main = heatingUpParticlesGO.main;
                    main.startColor = GoodFXColor;
                    heatingUpParticlesGO.transform.localPosition = new Vector3(0, 1.5f, 0);
                } else {
                    // Cooling longer than CoolDownTimer latches underCooked and drops cookTime to
                    // 0. Progress stops on those frames, so finishing requires heating again.
                    if (coolDownTime > ((TajineDifficulty)Difficulty).CoolDownTimer) {
                        underCooked = true;
                        cookTime = 0;
                        var coolingDownParticlesGO =  Instantiate(CoolingDownParticles);
                        coolingDownParticlesGO.transform.SetParent(TajineUtensil.SINGLETON.Self);
                        var main = coolingDownParticlesGO.main;
                        main.startColor = CoolingDownFXColor;
                        coolingDownParticlesGO.transform.localPosition = new Vector3(0, 1.5f, 0);
                    } else {
                        // Otherwise cooling still adds progress.
                        totalCookTime += deltaTime;
                        var goodParticlesGO = Instantiate(GoodParticles);
                        goodParticlesGO.transform.SetParent(TajineUtensil.SINGLETON.Self);
                        var main = goodParticlesGO.main;
                        main.startColor = GoodFXColor;
                        goodParticlesGO.transform.localPosition = new Vector3(0, 1.5f, 0);
                    }
                }
            }
        }
    }
}
