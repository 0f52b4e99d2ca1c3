/// <summary>
/// Colour-vision options: None plus eight named deficiency kinds, chosen as a single value.
/// </summary>
public enum ColorBlindTypes
{
    None,
    Protanopia,
    Protanomaly,
    Deuteranopia,
    Deteranomaly,
    Tritanopia,
    Tritanomaly,
    Achromatopsia,
    Achromatomaly
}
