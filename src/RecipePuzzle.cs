/*
 * Recipe stores the names in one recipe: two reagents, a result, a perfect result and a utensil,
 * plus an ID and a visibility flag for each name. RecipeGO holds the UI for showing a recipe: an
 * object, button, text and image for each of those five slots, plus the operator buttons. In Awake
 * it fills Self and SelfGO from its own object when they are unset.
 */
using System.Security.AccessControl;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class Recipe
{
    public string Name;
    /// <summary>
    /// These names default to empty strings instead of null, while Name has no default.
    /// </summary>
    public string FirstReagentName = string.Empty;
    public string SecondReagentName = string.Empty;
    public string ResultName = string.Empty;
    public string PerfectResultName = string.Empty;
    public string UtensilName = string.Empty;

    public int ID;

    public bool FirstReagentVisible;
    public bool SecondReagentVisible;
    public bool ResultVisible;
    public bool PerfectResultVisible;
    public bool UtensilVisible;
}

public class RecipeGO : MonoBehaviour
{
    public GameObject Reagent1;
    public Button Reagent1Button;
    public Text Reagent1Text;
    public Image Reagent1Image;

    public GameObject Reagent2;
    public Button Reagent2Button;
    public Text Reagent2Text;
    public Image Reagent2Image;

    public GameObject Result;
    public Button ResultButton;
    public Text ResultText;
    public Image ResultImage;

    public GameObject Utensil;
    public Button UtensilButton;
    public Text UtensilText;
    public Image UtensilImage;

    public GameObject PerfectResult;
    public Button PerfectResultButton;
    public Text PerfectResultText;
    public Image PerfectResultImage;

    public Button PlusButton;
    public Button Plus2Button;
    public Button EqualsButton;
    public Button OrButton;

    public GameObject SelfGO;
    public Transform Self;

    public bool TotallyUnlocked;

    void Awake()
    {
        if (Self == null)
        {
            Self = this.transform;
        }
        if (SelfGO == null)
        {
            SelfGO = this.gameObject;
        }
    }
}
