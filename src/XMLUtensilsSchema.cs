/*
 * Defines utensil and reaction entries read by XmlSerializer. Each XMLUtensil subclass stores its
 * reactions under its own element names and builds its scene object through Create. Create
 * instantiates the matching prefab from UtensilDBLoader, copies the name, ID and ingredient limit
 * onto the Utensil component, and sets its type. Only the tajine gets CanUseSun true. Reaction
 * entries name one or two reagents along with the normal and the perfect result.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public abstract class XMLUtensil
{
    [XmlAttribute("Name")]          public  string              Name;
    [XmlAttribute("ID")]            public  int                 ID;
    /// <summary>
    /// DefaultValue does not set the field; it makes XmlSerializer omit a false value when writing.
    /// Because false is also bool's default, a missing element reads as false.
    /// </summary>
    [XmlElement("Unlocked"),DefaultValue(false)]
                                    public  bool                Unlocked;
    [XmlElement("MaxIngredients")]  public  int                 MaxIngredients;
    /// <summary>
    /// Create does not copy FailedResult or Reactions onto the Utensil.
    /// </summary>
    [XmlElement("FailedResult")]    public  XMLCookingResult    FailedResult;

    public abstract Utensil Create();

}


public class XMLPot : XMLUtensil
{
    [XmlArray("PotReactions"), XmlArrayItem("PotReaction")]
                                    public  XMLPotReaction[]    Reactions;

    public override Utensil Create()
    {

        GameObject PotGO = UnityEngine.Object.Instantiate(UtensilDBLoader.PotPrefab());
        Utensil u = PotGO.GetComponent<Utensil>();
        // Setting the component's name renames its GameObject; Name is the Utensil's own field.
        u.name = Name;
        u.Name = Name;
        u.DatabaseID = ID;
        u.UtensilElement = UtensilEnumElement.Pot; //set Utensil enum type
        u.CanUseSun = false;
        u.MaxIngredients = MaxIngredients;
        return u;
    }
}

public class XMLPressureCooker : XMLUtensil
{
    [XmlArray("PressureCookerReactions"), XmlArrayItem("PressureCookerReaction")]
                                    public  XMLPressureCookerReaction[]    Reactions;
    
    public override Utensil Create()
    {

        GameObject PressureCookerGO = UnityEngine.Object.Instantiate(UtensilDBLoader.PressureCookerPrefab());
        Utensil u = PressureCookerGO.GetComponent<Utensil>();
        u.name = Name;
        u.Name = Name;
        u.DatabaseID = ID;
        u.UtensilElement = UtensilEnumElement.PressureCooker; //set Utensil enum type
        u.CanUseSun = false;
        u.MaxIngredients = MaxIngredients;
        return u;
    }
}

public class XMLTajine : XMLUtensil
{
    [XmlArray("TajineReactions"), XmlArrayItem("TajineReaction")]
                                    public  XMLTajineReaction[]    Reactions;

    public override Utensil Create()
    {

        GameObject TajineGO = UnityEngine.Object.Instantiate(UtensilDBLoader.TajinePrefab());
        Utensil u = TajineGO.GetComponent<Utensil>();
        u.name = Name;
        u.Name = Name;
        u.DatabaseID = ID;
        u.UtensilElement = UtensilEnumElement.Tajine; //set Utensil enum type
        u.CanUseSun = true;
        u.MaxIngredients = MaxIngredients;
        return u;
    }
}

public class XMLReaction
{
    [XmlAttribute("Name")]      public string   ReactionName;
    [XmlAttribute("ID")]        public int      ID;
    [XmlElement("FirstReagentName")]
                                  public string   FirstReagentName;
    [XmlElement("ResultName")]    public string   ResultName;
    [XmlElement("PerfectResultName")]
                                  public string   PerfectResultName;
    /// <summary>
    /// The initializer keeps 1 when the element is absent, and DefaultValue(1) makes XmlSerializer
    /// omit a value of 1 when writing.
    /// </summary>
    [XmlElement("Difficulty"),DefaultValue(1)]
                                  public int      Difficulty = 1;
}

public class XMLPotReaction : XMLReaction
{
    /// <summary>
    /// Unlike the pressure-cooker and tajine reactions, this field has no initializer, so a missing
    /// element leaves it null rather than "None".
    /// </summary>
    [XmlElement("SecondReagentName"),DefaultValue("None")]
                        public  string          SecondReagentName;
}

public class XMLPressureCookerReaction : XMLReaction
{
    [XmlElement("SecondReagentName"),DefaultValue("None")]
                        public  string          SecondReagentName = "None";
}


public class XMLTajineReaction : XMLReaction
{
    [XmlElement("SecondReagentName"),DefaultValue("None")]
                        public  string          SecondReagentName = "None";
}
