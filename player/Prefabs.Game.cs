using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's prefabs: utensils, their visuals, the challenges, the particle effects and the
/// notification text.
/// </summary>
public static partial class Prefabs
{
    static partial void Game()
    {
        var reward = RewardFX("RewardFX");
        var perfect = RewardFX("PerfectRewardFX");
        UtensilPrefab<MortarUtensil>("Mortar", reward, perfect, "Pestle", "Pilon");
        UtensilPrefab<TajineUtensil>("Tajine", reward, perfect);
        UtensilPrefab<PotUtensil>("Pot", reward, perfect, "Spoon", "Spoon");
        UtensilPrefab<CubeUtensil>("MysticCube", reward, perfect);
        Visual("Mortar");
        Visual("Tajine");
        Visual("Pot");
        CubeVisual();
        Challenges();

        var note = Make.UI("Notification").Add<NotificationText>();
        Resources.Register("Prefabs/UI/NotificationText", note.gameObject);
        // The inspector named the bad-reaction prefab; a blank name would make its button unnamed.
        Load("Prefabs/Ingredients/BadReactionPrefab").GetComponent<BadReaction>().Name = "Bad Reaction";
    }

    /// <summary>A reward effect: tagged RewardFX; its Animator's "EndAnim" ends in EndRewardFX.Destroy.</summary>
    static GameObject RewardFX(string name)
    {
        var go = Make.Obj(name);
        go.tag = "RewardFX";
        go.Add<ParticleSystem>();
        go.Add<Animator>().AddEvent("EndAnim", true, 0.5f, "Destroy");
        go.Add<EndRewardFX>();
        Resources.Register("Prefabs/FX/" + name, go);
        return go;
    }

    /// <summary>
    /// A utensil: the script on the root, a collider on its child (the grandchild is the model
    /// UtensilTransition hides), and the mortar's pestle or the pot's spoon as a tagged child.
    /// </summary>
    static void UtensilPrefab<T>(string name, GameObject reward, GameObject perfect, string tool = null, string toolTag = null) where T : Utensil
    {
        var go = Make.Obj(name + "Prefab");
        var utensil = go.Add<T>();
        utensil.RewardFX = reward;
        utensil.PerfectRewardFX = perfect;
        var body = Make.Obj(name + "Body", go.transform);
        body.tag = "UtensilVisual";
        body.Add<SphereCollider>();
        Make.Obj(name + "Model", body.transform);
        if (tool != null) Make.Obj(tool, go.transform, 0, 1.5f, 0).tag = toolTag;
        Resources.Register("Prefabs/Utensils/" + name + "Prefab", go);
    }

    /// <summary>A utensil visual: a child with the Animator, a grandchild model below it.</summary>
    static GameObject Visual(string name)
    {
        var go = Make.Obj(name);
        var anim = Make.Obj(name + "Anim", go.transform);
        anim.Add<Animator>();
        Make.Obj(name + "Mesh", anim.transform);
        Resources.Register("Prefabs/Utensils/VisualUtensils/" + name, go);
        return go;
    }

    /// <summary>
    /// The mystic cube's visual: the intro ("InMiniGame" turning true) ends in
    /// AnimEventSpawnButton; SpawnButon puts buttons on the unit box; the cloud is the last grandchild.
    /// </summary>
    static void CubeVisual()
    {
        var cube = Visual("MysticCube");
        cube.Add<CubeResetPosEndGame>();
        var anim = cube.transform.GetChild(0).gameObject;
        anim.GetComponent<Animator>().AddEvent("InMiniGame", true, 1.5f, "AnimEventSpawnButton");
        anim.Add<EndAnimSpawnButton>();
        anim.Add<SpawnButon>().Prefab = CubeButton();
        Make.Obj("Cloud", anim.transform);
    }

    /// <summary>A button of the cube: its core is hidden when clicked, its glow turns green.</summary>
    static GameObject CubeButton()
    {
        var go = Make.Obj("CubeButton");
        go.tag = "CubeButton";
        go.transform.localScale = Vector3.one * 0.2f;
        go.Add<SphereCollider>();
        go.Add<ParticleSystem>();
        go.Add<CorrectionButtonPlacement>().Radius = 0.15f;
        Make.Obj("ButtonCore", go.transform).tag = "CubeButtonToDesactivate";
        Make.Obj("ButtonGlow", go.transform).Add<ParticleSystem>();
        Resources.Register("Prefabs/Utensils/CubeButton", go);
        return go;
    }

    /// <summary>A particle effect; a short one plays when made and then destroys itself.</summary>
    static ParticleSystem Particles(string name, float life = 0)
    {
        var ps = Make.Obj(name).Add<ParticleSystem>();
        if (life > 0)
        {
            var main = ps.main;
            main.duration = life;
            main.stopAction = ParticleSystemStopAction.Destroy;
            ps.playOnAwake = true;
        }
        Resources.Register("Prefabs/Particles/" + name, ps.gameObject);
        return ps;
    }

    static void Challenges()
    {
        var mortar = Make.UI("MortarChallenge").Add<MortarChallenge>();
        string[] zones = { "LeftZone", "MiddleZone", "RightZone" };
        var buttons = new Button[3];
        for (int i = 0; i < 3; i++) buttons[i] = Make.Button(zones[i], mortar.transform, mortar, "OnZoneClick", i);
        mortar.LeftZoneButton = buttons[0];
        mortar.MiddleZoneButton = buttons[1];
        mortar.RightZoneButton = buttons[2];
        mortar.LeftZoneButtonImage = buttons[0].GetComponent<Image>();
        mortar.MiddleZoneButtonImage = buttons[1].GetComponent<Image>();
        mortar.RightZoneButtonImage = buttons[2].GetComponent<Image>();
        mortar.ParticlesToHit = Particles("Sparkle", 5);
        mortar.SuccessFailureParticles = Particles("Feedback", 5);
        Resources.Register("Prefabs/Challenges/MortarChallenge", mortar.gameObject);

        var tajine = Make.UI("TajineChallenge").Add<TajineChallenge>();
        tajine.GoodParticles = Particles("Cooking", 0.25f);
        tajine.HeatingUpParticles = Particles("HeatingUp", 0.25f);
        tajine.BurntParticles = Particles("Burning", 0.25f);
        tajine.CoolingDownParticles = Particles("CoolingDown", 0.25f);
        Resources.Register("Prefabs/Challenges/TajineChallenge", tajine.gameObject);

        var pot = Make.UI("PotChallenge").Add<PotChallenge>();
        pot.SuccessParticles = Particles("GoodStir", 0.25f);
        pot.SlowParticles = Particles("SlowStir", 0.25f);
        pot.FastParticles = Particles("FastStir", 0.25f);
        Resources.Register("Prefabs/Challenges/PotChallenge", pot.gameObject);

        Resources.Register("Prefabs/Challenges/MysticCubeChallenge", Make.UI("MysticCubeChallenge").Add<MysticCubeChallenge>().gameObject);
    }
}
