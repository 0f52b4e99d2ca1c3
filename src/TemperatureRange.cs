/// <summary>
/// Three temperature bands ordered Cold, Warm, Hot; Cold is the default value.
/// </summary>
public enum TemperatureRange
{
    Cold,
    Warm,
    Hot
}
