using System.Xml.Serialization;

/// <summary>
/// Root of UtensilDatabase.xml: one entry per utensil.
/// </summary>
[XmlRoot("UtensilDatabase")]
public class UtensilDBContainer
{
    [XmlElement("Mortar")]          public  XMLMortar           Mortar;
    [XmlElement("Tajine")]          public  XMLTajine           Tajine;
    [XmlElement("Pot")]             public  XMLPot              Pot;
    [XmlElement("MysticCube")]      public  XMLMysticCube       MysticCube;
    [XmlElement("PressureCooker")]  public  XMLPressureCooker   PressureCooker;

    /// <summary>
    /// Returns null when the file cannot be read.
    /// </summary>
    public static UtensilDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<UtensilDBContainer>(path);
    }

    public void Save(string path)
    {
        XMLDatabaseFile.Save(this, path);
    }
}
