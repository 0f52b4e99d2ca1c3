using UnityEngine;

/// <summary>
/// Settings of one challenge level; UtensilDBLoader holds one list per utensil, index = the XML
/// Difficulty of a reaction - 1.
/// </summary>
public abstract class Difficulty : ScriptableObject
{
}

public class MortarDifficulty : Difficulty
{
    /// <summary>
    /// Seconds before each set of particles.
    /// </summary>
    public float DelayBetweenParticles;
    /// <summary>
    /// Chance in percent that a particle is a fake one.
    /// </summary>
    public int FakeParticleOccurrence;
    public int MinNumberOfSets;
    public int MaxNumberOfSets;
    public int MinParticlesPerSet;
    public int MaxParticlesPerSet;
}

public class TajineDifficulty : Difficulty
{
    /// <summary>
    /// Seconds of continuous heat before the dish burns.
    /// </summary>
    public float BurningTimer;
    /// <summary>
    /// Seconds off heat before the dish is undercooked.
    /// </summary>
    public float CoolDownTimer;
    /// <summary>
    /// Seconds of cooking to finish.
    /// </summary>
    public float TotalCookTime;
}

public class PotDifficulty : Difficulty
{
    public PotMixingSpeed MinMixingSpeed;
    public PotMixingSpeed MaxMixingSpeed;
    /// <summary>
    /// Seconds of good stirring for a success.
    /// </summary>
    public float NormalTime;
    /// <summary>
    /// Seconds of good stirring, without mistakes, for a perfect result.
    /// </summary>
    public float SuperTime;
    public float TotalGameTime;
}

public class MysticCubeDifficulty : Difficulty
{
    /// <summary>
    /// Dots per face, drawn from Min to Max - 1.
    /// </summary>
    public int MinDotsPerFaceNB;
    public int MaxDotsPerFaceNB;
    /// <summary>
    /// Seconds allowed for a success.
    /// </summary>
    public float NormalTimer;
    /// <summary>
    /// Seconds within which the result is perfect.
    /// </summary>
    public float SuperTimer;
}
