using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields shared by every reagent entry of the XML files; the subclasses turn an entry into a live
/// reagent button or a recipe book entry.
/// </summary>
public abstract class XMLReagent
{
    [XmlAttribute("Name")]          public  string          Name;
    [XmlAttribute("ID")]            public  int             ID;
    [XmlElement("Description")]     public  string          Description = string.Empty;
    [XmlElement("SpriteName")]      public  string          SpriteName = string.Empty;
    [XmlElement("Colour")]          public  Color           Colour;
    [XmlElement("State")]           public  ReagentState    State;
    [XmlElement("MinExtrude")]      public  float           MinExtrude;
    [XmlElement("MaxExtrude")]      public  float           MaxExtrude;

    /// <summary>
    /// Instantiates the prefab at prefabPath and copies the XML fields onto its T component and its
    /// Image (sprite from Sprites/Ingredients, colour made opaque).
    /// </summary>
    protected T CreateReagent<T>(string prefabPath) where T : Reagent
    {
        GameObject reagentGO = Object.Instantiate((GameObject)Resources.Load(prefabPath));
        T retval = reagentGO.GetComponent<T>();

        retval.name = Name;
        retval.Name = Name;
        retval.ID = ID;
        retval.State = State;
        retval.Colour = Colour;
        retval.MinExtrude = MinExtrude;
        retval.MaxExtrude = MaxExtrude;

        paint(reagentGO.GetComponent<Image>());

        return retval;
    }

    /// <summary>
    /// The reagent's sprite from Sprites/Ingredients and its colour, made opaque.
    /// </summary>
    void paint(Image image)
    {
        image.sprite = Resources.Load<Sprite>("Sprites/Ingredients/" + SpriteName);
        image.color = new Color(Colour.r, Colour.g, Colour.b, 1);
    }

    /// <summary>
    /// Instantiates the recipe book entry of this reagent.
    /// </summary>
    protected RecipeReagent CreateRecipeReagent(bool unlocked)
    {
        GameObject reagentGO = Object.Instantiate((GameObject)Resources.Load("Prefabs/Ingredients/RecipeReagentPrefab"));
        RecipeReagent retval = reagentGO.GetComponent<RecipeReagent>();

        retval.name = Name;
        retval.Name = Name;
        retval.Description = Description;
        retval.Colour = Colour;
        retval.Unlocked = unlocked;
        retval.NameText.text = Name.ToUpper();

        paint(reagentGO.GetComponent<Image>());

        return retval;
    }
}

/// <summary>
/// A base ingredient: always available on the cooking board.
/// </summary>
public class XMLCookingIngredient : XMLReagent
{
    public CookingIngredient Create()
    {
        return CreateReagent<CookingIngredient>("Prefabs/Ingredients/CookingIngredientPrefab");
    }

    public RecipeReagent ToRecipeReagent()
    {
        return CreateRecipeReagent(true);
    }
}

/// <summary>
/// A cooking result (also the failed mix of each utensil); it is on the board once IsUnlocked.
/// </summary>
public class XMLCookingResult : XMLReagent
{
    [XmlElement("IsUnlocked"), DefaultValue(false)]
                                    public  bool            IsUnlocked;

    public virtual CookingResult Create()
    {
        return CreateReagent<CookingResult>("Prefabs/Ingredients/CookingResultPrefab");
    }

    public RecipeReagent ToRecipeReagent()
    {
        return CreateRecipeReagent(IsUnlocked);
    }
}

/// <summary>
/// A perfect ("Godly ...") result, created from its own prefab.
/// </summary>
public class XMLPerfectCookingResult : XMLCookingResult
{
    public override CookingResult Create()
    {
        return CreateReagent<PerfectCookingResult>("Prefabs/Ingredients/PerfectCookingResultPrefab");
    }
}

/// <summary>
/// Root of CookingDatabase.xml.
/// </summary>
[XmlRoot("CookingDatabase")]
public class CookingDBContainer
{
    [XmlArray("BaseIngredients"), XmlArrayItem("Ingredient")]
    public XMLCookingIngredient[] BaseIngredients;
    [XmlArray("CookingResults"), XmlArrayItem("CookingResult")]
    public XMLCookingResult[] CookingResults;
    [XmlArray("PerfectCookingResults"), XmlArrayItem("PerfectCookingResult")]
    public XMLPerfectCookingResult[] PerfectCookingResults;

    public static CookingDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<CookingDBContainer>(path);
    }

    public void Save(string path)
    {
        XMLDatabaseFile.Save(this, path);
    }
}
