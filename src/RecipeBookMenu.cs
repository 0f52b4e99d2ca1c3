/*
 * Switches the recipe book between its five pages. The selected page is activated and its tab
 * button tinted ActiveColor, while the other four pages are deactivated and their buttons tinted
 * NonActiveColor. Every case sets all ten objects, so the result does not depend on which page was
 * shown before.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeBookMenu : MonoBehaviour
{
    /// <summary>
    /// Each page object is paired with the Image of its tab button; pages are shown and hidden with
    /// SetActive.
    /// </summary>
    public GameObject RecipePage;
    public Image RecipePageButton;
    public GameObject PlanetPage;
    public Image PlanetPageButton;
    public GameObject ObjectivePage;
    public Image ObjectivePageButton;
    public GameObject RewardPage;
    public Image RewardPageButton;
    public GameObject DecorationPage;
    public Image DecorationPageButton;
    /// <summary>
    /// Tint for the tab of the page being shown; NonActiveColor is used for the four others.
    /// </summary>
    public Color ActiveColor;
    public Color NonActiveColor;

    /// <summary>
    /// pageID is cast to RecipeBookPage, and any int that matches no listed value falls to default
    /// and shows the recipes page. Adding a page means setting its page and button in every case; a
    /// case that leaves it out keeps it in whatever state it was left.
    /// </summary>
    public void ChangeRecipeBookPage(int pageID)
    {
        switch ((RecipeBookPage)pageID)
        {
            case RecipeBookPage.Recipes:
            default:
                {
                    RecipePage.SetActive(true);
                    RecipePageButton.color = ActiveColor;

                    PlanetPage.SetActive(false);
                    PlanetPageButton.color = NonActiveColor;

                    ObjectivePage.SetActive(false);
                    ObjectivePageButton.color = NonActiveColor;

                    RewardPage.SetActive(false);
                    RewardPageButton.color = NonActiveColor;

                    DecorationPage.SetActive(false);
                    DecorationPageButton.color = NonActiveColor;

                    break;
                }

            // Each remaining case follows the first: one page and its button turned on, the other
            // four turned off.
            case RecipeBookPage.Planets:
                {
                    PlanetPage.SetActive(true);
                    PlanetPageButton.color = ActiveColor;

                    RecipePage.SetActive(false);
                    RecipePageButton.color = NonActiveColor;

                    ObjectivePage.SetActive(false);
                    ObjectivePageButton.color = NonActiveColor;

                    RewardPage.SetActive(false);
                    RewardPageButton.color = NonActiveColor;

                    DecorationPage.SetActive(false);
                    DecorationPageButton.color = NonActiveColor;
                    break;
                }

            case RecipeBookPage.Objectives:
                {
                    ObjectivePage.SetActive(true);
                    ObjectivePageButton.color = ActiveColor;

                    RecipePage.SetActive(false);
                    RecipePageButton.color = NonActiveColor;

                    PlanetPage.SetActive(false);
                    PlanetPageButton.color = NonActiveColor;

                    RewardPage.SetActive(false);
                    RewardPageButton.color = NonActiveColor;

                    DecorationPage.SetActive(false);
                    DecorationPageButton.color = NonActiveColor;
                    break;
                }

            case RecipeBookPage.Rewards:
                {
                    RewardPage.SetActive(true);
                    RewardPageButton.color = ActiveColor;

                    RecipePage.SetActive(false);
                    RecipePageButton.color = NonActiveColor;

                    PlanetPage.SetActive(false);
                    PlanetPageButton.color = NonActiveColor;

                    ObjectivePage.SetActive(false);
                    ObjectivePageButton.color = NonActiveColor;

                    DecorationPage.SetActive(false);
                    DecorationPageButton.color = NonActiveColor;
                    break;
                }

            case RecipeBookPage.Decorations:
                {
                    DecorationPage.SetActive(true);
                    DecorationPageButton.color = ActiveColor;

                    RecipePage.SetActive(false);
                    RecipePageButton.color = NonActiveColor;

                    PlanetPage.SetActive(false);
                    PlanetPageButton.color = NonActiveColor;

                    ObjectivePage.SetActive(false);
                    ObjectivePageButton.color = NonActiveColor;

                    RewardPage.SetActive(false);
                    RewardPageButton.color = NonActiveColor;
                    break;
                }
        }
    }
}
