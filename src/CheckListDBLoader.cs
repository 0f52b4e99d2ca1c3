using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Scene-wide loader for the objective XML database. The active objectives are the first three not
/// done when UpdateObjectives last ran; only those can be validated. Every change is written back
/// at once.
/// </summary>
public class CheckListDBLoader : MonoBehaviour
{
    public static CheckListDBLoader SINGLETON;
    const string path = "/Resources/XMLData/CheckListDatabase/CheckListDatabase.xml";
    const int ActiveObjectiveCount = 3;

    CheckListDBContainer checkListDBContainer;
    List<XMLObjective> activeObjectives = new List<XMLObjective>();

    void Awake()
    {
        checkListDBContainer = CheckListDBContainer.Load(Application.dataPath + path);

        if (checkListDBContainer == null)
        {
            print("CheckList Database Container failed loading");
        }
        else
        {
            UpdateObjectives();
        }

        SINGLETON = this;
    }

    /// <summary>
    /// Takes the first three objectives not done, in list order, as the active ones.
    /// </summary>
    public void UpdateObjectives()
    {
        activeObjectives = checkListDBContainer.Objectives.FindAll(x => !x.Done);
        if (activeObjectives.Count > ActiveObjectiveCount)
            activeObjectives.RemoveRange(ActiveObjectiveCount, activeObjectives.Count - ActiveObjectiveCount);
    }

    public List<XMLObjective> GetActiveObectives()
    {
        return new List<XMLObjective>(activeObjectives);
    }

    /// <summary>
    /// Validates every active objective of that type whose target the value meets: the same ID for
    /// creation, use and discovery types, at least the target for the NumberOf/Total counts.
    /// </summary>
    public void CheckObjectives(ObjectiveType type, int value)
    {
        foreach (XMLObjective objective in new List<XMLObjective>(activeObjectives))
        {
            if (objective.Done || objective.Type != type)
                continue;

            bool met = isCount(type) ? value >= objective.Target : value == objective.Target;
            if (met)
                CheckListObjectiveValidated(objective.ID);
        }
    }

    /// <summary>
    /// Marks the objective done, saves, gives its reward and tells the objective UIs of the scene.
    /// An objective already done or an unknown ID does nothing.
    /// </summary>
    public void CheckListObjectiveValidated(int id)
    {
        XMLObjective objective = checkListDBContainer.Objectives.Find(x => x.ID == id);
        if (objective == null || objective.Done)
            return;

        objective.Done = true;
        checkListDBContainer.Save(Application.dataPath + path);

        giveReward(objective);

        if (ObjectiveButtonHandler.SINGLETON != null)
        {
            ObjectiveButtonHandler.SINGLETON.ObjectiveValidated(id);
            if (ObjectiveButtonHandler.SINGLETON.RewardPanel != null)
            {
                ObjectiveButtonHandler.SINGLETON.RewardPanel.ObjectiveValidated(id);
                if (objective.RewardType == RewardType.Hint)
                    ObjectiveButtonHandler.SINGLETON.RewardPanel.HintText.text = objective.RewardValue.ToUpper();
            }
            // The notification text is parented beside the objective buttons.
            if (InGameNotification.SINGLETON != null)
                InGameNotification.SINGLETON.ShowRewardNotification(objective.RewardDescription.ToUpper());
        }
        if (PauseMenuManager.SINGLETON != null)
            PauseMenuManager.SINGLETON.ObjectiveValidated(id);
    }

    /// <summary>
    /// Sets every objective back to not done.
    /// </summary>
    public void ResetObjectives()
    {
        foreach (XMLObjective objective in checkListDBContainer.Objectives)
            objective.Done = false;
        checkListDBContainer.Save(Application.dataPath + path);
        UpdateObjectives();
    }

    /// <summary>
    /// RewardSpriteName is a path under Resources/Sprites, e.g. "Utensils/UI_UST_Tajine".
    /// </summary>
    public Sprite GetRewardSprite(int objectiveID)
    {
        XMLObjective objective = checkListDBContainer.Objectives.Find(x => x.ID == objectiveID);
        return Resources.Load<Sprite>("Sprites/" + objective.RewardSpriteName);
    }

    public Color GetRewardColor(int objectiveID)
    {
        return checkListDBContainer.Objectives.Find(x => x.ID == objectiveID).RewardColour;
    }

    void giveReward(XMLObjective objective)
    {
        switch (objective.RewardType)
        {
            case RewardType.Ingredient:
                CookingDBLoader.SINGLETON.UnlockCookingResult(objective.RewardValue);
                break;
            case RewardType.Utensil:
                UtensilDBLoader.SINGLETON.UnlockUtensilFromID(int.Parse(objective.RewardValue));
                break;
            case RewardType.Recipe:
                RecipeDBLoader.SINGLETON.UnlockRecipe(int.Parse(objective.RewardValue));
                break;
            case RewardType.MixerSlot:
                PlayerPrefs.SetInt("MixerSlots", PlayerPrefs.GetInt("MixerSlots", 2) + 1);
                break;
            case RewardType.NewSolarSystem:
                PlayerPlanetDBLoader.SINGLETON.UnlockNewSolarSystem();
                break;
            case RewardType.Hint:
                // The hint is only shown, in the reward panel.
                break;
        }
    }

    static bool isCount(ObjectiveType type)
    {
        return type == ObjectiveType.NumberOfPlanetsInSolarSystem || type == ObjectiveType.TotalNumberOfPlanets
            || type == ObjectiveType.NumberOfRecipesFound || type == ObjectiveType.NumberOfGodlySeen
            || type == ObjectiveType.NumberOfIngredients;
    }
}

/// <summary>
/// One objective of the checklist. Target is an ID (ingredient, perfect result, utensil, fauna/flora
/// entry, reagent, TemperatureRange value) or a count for the NumberOf/Total types. RewardValue is a
/// cooking result name (Ingredient), a utensil ID (Utensil), a recipe ID (Recipe), the hint text
/// (Hint), unused otherwise.
/// </summary>
public class XMLObjective
{
    [XmlAttribute("ID")]                public  int             ID;
    [XmlElement("Description")]         public  string          Description = string.Empty;
    [XmlElement("Type")]                public  ObjectiveType   Type;
    [XmlElement("Target")]              public  int             Target;
    [XmlElement("RewardType")]          public  RewardType      RewardType;
    [XmlElement("RewardValue")]         public  string          RewardValue = string.Empty;
    [XmlElement("RewardDescription")]   public  string          RewardDescription = string.Empty;
    [XmlElement("RewardSpriteName")]    public  string          RewardSpriteName = string.Empty;
    [XmlElement("RewardColour")]        public  Color           RewardColour;
    [XmlElement("Done"), DefaultValue(false)]
                                        public  bool            Done;
}

/// <summary>
/// Root of CheckListDatabase.xml; objectives in list order.
/// </summary>
[XmlRoot("CheckListDatabase")]
public class CheckListDBContainer
{
    [XmlArray("Objectives"), XmlArrayItem("Objective")]
    public List<XMLObjective> Objectives = new List<XMLObjective>();

    public static CheckListDBContainer Load(string path)
    {
        return XMLDatabaseFile.Load<CheckListDBContainer>(path);
    }

    public void Save(string path)
    {
        XMLDatabaseFile.Save(this, path);
    }
}
