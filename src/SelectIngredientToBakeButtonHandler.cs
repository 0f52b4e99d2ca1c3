/*
 * Manages the ingredient selection for a new planet and the hand-off to the dough stage.
 * SelectIngredient and RemoveIngredient change FluidManager's shared SelectedReagents list and
 * show the dough button only while it holds entries. OnUseClickUnified locks the selection, spawns
 * a draggable dough that takes that same list, shows the three tracks and changes scene.
 * BakePlanet later plays an effect and hands over to Dough.CookPlanetUnified.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// Powers the 'Bake' button, when an item is added or removed to the bowl <br/>
/// STEP 2 OF PLANET CREATION
/// </summary> 
public class SelectIngredientToBakeButtonHandler : MonoBehaviour
{
	public static SelectIngredientToBakeButtonHandler SINGLETON;

	public GameObject Dough;
	public GameObject IngredientPanel;
	public GameObject CreateDoughButton;
	public Button ConfirmButton;
	public Transform RightArrow;
	public Transform LeftArrow;
	public Material DoughMaterial;
	public Transform SelectedIngredientsParent;
	public Transform Scene4GO;
	public ParticleSystem PlanetSpawnEffect;

	private void Awake()
	{
		SINGLETON = this;
	}

	void Start()
	{
		IngredientPanel.SetActive(true);
		CreateDoughButton.SetActive(false);
	}

	public void SelectIngredient(Reagent Ingredient)
	{
		// A reagent already in the bowl is matched by name and gains one item, up to a cap of 3;
		// the method returns either way, so a name never gets a second entry.
		foreach (BakingReagent existingBakingReagent in FluidManager.SINGLETON.SelectedReagents)
		{
			if (existingBakingReagent.Name == Ingredient.Name)
			{
				if (existingBakingReagent.NumberOfItems < 3)
				{
					existingBakingReagent.NumberOfItems++;
					existingBakingReagent.UpdateText();
					FluidManager.SINGLETON.OnProportionChange();
				}
				return;
			}
		}

		// New names are limited by the MixerSlots preference, 2 when unset; with two slots and two
		// reagents chosen, a third new ingredient is ignored.
		if (FluidManager.SINGLETON.SelectedReagents.Count >= PlayerPrefs.GetInt("MixerSlots", 2))
		{
			return;
		}

		BakingReagent newBakingReagent = BakingReagent.Instantiate();

		newBakingReagent.Create(Ingredient);
		FluidManager.SINGLETON.AddNewReagent(newBakingReagent);
		FluidManager.SINGLETON.OnProportionChange();

		newBakingReagent.Self.SetParent(SelectedIngredientsParent);
		newBakingReagent.Self.SetAsFirstSibling();
		newBakingReagent.InBowl = true;
		CreateDoughButton.SetActive(true);

	}

	public void RemoveIngredient(Reagent Ingredient)
	{
		foreach (BakingReagent existingBakingReagent in FluidManager.SINGLETON.SelectedReagents)
		{
			if (existingBakingReagent.Name == Ingredient.Name)
			{
				// Above one item the count drops; at one item the entry is removed and its object
				// destroyed.
				if (existingBakingReagent.NumberOfItems > 1)
				{
					existingBakingReagent.NumberOfItems--;
					existingBakingReagent.UpdateText();
					FluidManager.SINGLETON.OnProportionChange();
				}
				else
				{
					FluidManager.SINGLETON.SelectedReagents.Remove(existingBakingReagent);
					FluidManager.SINGLETON.OnProportionChange();
					Destroy(existingBakingReagent.gameObject);
				}
				// Leaving the loop at once matters because the list may just have changed, and
				// going on with the foreach would then throw.
				break;
			}
		}

		if (FluidManager.SINGLETON.SelectedReagents.Count == 0)
		{
			CreateDoughButton.SetActive(false);
			FluidManager.SINGLETON.OnProportionChange();
		}
	}

	//STEP 3 OF PLANET CREATION
	public void OnUseClick()
	{
		IngredientPanel.SetActive(false);
		foreach (BakingReagent bakingReagent in FluidManager.SINGLETON.SelectedReagents)
		{
			Button bakingReagentButton = bakingReagent.GetComponent<Button>();
			bakingReagentButton.interactable = false;
		}
		CreateDoughButton.SetActive(false);
		if (FluidManager.SINGLETON != null)
		{
			FluidManager.SINGLETON.gameObject.SetActive(false);
		}
	}

	public void OnUseClickUnified()
	{
		IngredientPanel.SetActive(false);
		foreach (BakingReagent bakingReagent in FluidManager.SINGLETON.SelectedReagents)
		{
			Button bakingReagentButton = bakingReagent.GetComponent<Button>();
			bakingReagentButton.interactable = false;
		}
		CreateDoughButton.SetActive(false);

		//Instantiating the Dough
		GameObject doughGO = Instantiate(Dough, new Vector3(0,0,0), Quaternion.identity);
		// The tag and sphere collider let the raycast in Dough.moveDough recognise a press on the
		// dough.
		doughGO.tag = "Dough";
		doughGO.AddComponent<SphereCollider>();

		//GameObject Mixer placement
		GameObject Mixer = GameObject.FindGameObjectWithTag("Mixer");
		// The dough starts 19 units above the object tagged Mixer.
		doughGO.transform.position = new Vector3(Mixer.transform.position.x, Mixer.transform.position.y + 19, Mixer.transform.position.z);

		//Dough Adding Script
		Dough doughComponent = doughGO.AddComponent<Dough>();
		// The dough gets the same list object, not a copy, so state changes during baking show in
		// FluidManager's selection too.
		doughComponent.Reagents = FluidManager.SINGLETON.SelectedReagents;

		//Dough Move Script
		DoughMovement doughMove = doughGO.AddComponent<DoughMovement>();
		doughMove.PlanetTransform = doughComponent.Self;
		doughMove.IsMoving = true;
		doughComponent.Scene4GO = Scene4GO;

		TrackAroundTheSun.COLDTRACK.ActivateTrack();
		TrackAroundTheSun.WARMTRACK.ActivateTrack();
		TrackAroundTheSun.HOTTRACK.ActivateTrack();

		ChangeScene.SINGLETON.MoveToNextScene();
	}

	// This gets called by a Unity Event.
	public void BakePlanet()
	{
		// global:: names the Dough type, which the Dough field hides here; the effect is placed
		// before CookPlanetUnified destroys the dough.
		PlanetSpawnEffect.transform.position = global::Dough.SINGLETON.transform.position;
		PlanetSpawnEffect.Play();
		global::Dough.SINGLETON.CookPlanetUnified();
	}
}
