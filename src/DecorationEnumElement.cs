/// <summary>
/// Four decoration categories (animal, plant, tech and weather) held as one enum value.
/// </summary>
public enum DecorationEnumElement
{
    Animal, Plant, Tech, Weather
}
