/// <summary>
/// Four ordered mixing speeds from Slow to VeryFast; Slow is the default zero value.
/// </summary>
public enum PotMixingSpeed
{
    Slow, Medium, Fast, VeryFast,
}
