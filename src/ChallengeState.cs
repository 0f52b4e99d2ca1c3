/// <summary>
/// Three outcomes a challenge can end in, ordered from failed through success to perfect.
/// </summary>
public enum ChallengeState { Failed, Success, Perfect }
