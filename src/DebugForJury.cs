/*
 * Debug keyboard shortcuts, polled every frame, that change saved progress through the database
 * loader singletons and then mostly reload scene 2 so the change shows. Each key is tested
 * separately, so several keys pressed in one frame all run in the order written.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class DebugForJury : MonoBehaviour
{

	// Update is called once per frame
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			// The enum value is cast to int to serve as the utensil ID passed to the loader.
			UtensilDBLoader.SINGLETON.UnlockUtensilFromID((int)UtensilEnumElement.Tajine);
			SceneManager.LoadScene(2);
		}

		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			UtensilDBLoader.SINGLETON.UnlockUtensilFromID((int)UtensilEnumElement.Pot);
			SceneManager.LoadScene(2);
		}

		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			UtensilDBLoader.SINGLETON.UnlockUtensilFromID((int)UtensilEnumElement.MysticCube);
			SceneManager.LoadScene(2);
		}

		if(Input.GetKeyDown(KeyCode.R))
		{
			SceneManager.LoadScene(2);
		}

		if(Input.GetKeyDown(KeyCode.I))
		{
			//Unlock every ingredient/Utensil
			CookingDBLoader.SINGLETON.UnlockAllIngredients();
			UtensilDBLoader.SINGLETON.UnlockAllUtensilReagents();
			SceneManager.LoadScene(2);
		}

		if(Input.GetKeyDown(KeyCode.O))
		{
			RecipeDBLoader.SINGLETON.UnlockAllRecipes();
			SceneManager.LoadScene(2);
		}

		if(Input.GetKeyDown(KeyCode.Alpha0))
		{
			// Besides locking everything, resetting returns MixerSlots to 2, the same default the
			// keypad keys below read when the key was never saved.
			CheckListDBLoader.SINGLETON.ResetObjectives();
			//Lock every ingredient/Utensil
			CookingDBLoader.SINGLETON.LockEveryIngredient();
			UtensilDBLoader.SINGLETON.LockEveryUtensil();
			UtensilDBLoader.SINGLETON.LockEveryUtensilReagent();
			RecipeDBLoader.SINGLETON.LockAllRecipes();
			PlayerPrefs.SetInt("MixerSlots", 2);
			SceneManager.LoadScene(2);
		}

		if (Input.GetKeyDown(KeyCode.KeypadPlus))
		{
			// On a save with no MixerSlots entry the default of 2 is used, so the first plus press
			// stores 3 and the first minus press stores 1; no scene reload follows either key.
			PlayerPrefs.SetInt("MixerSlots", PlayerPrefs.GetInt("MixerSlots", 2) + 1);
		}

		if (Input.GetKeyDown(KeyCode.KeypadMinus))
		{
			PlayerPrefs.SetInt("MixerSlots", PlayerPrefs.GetInt("MixerSlots", 2) - 1);
		}

		if (Input.GetKeyDown(KeyCode.Keypad1))
		{
			// Validates whichever objective ID the first objective button holds at the moment of
			// the press.
			CheckListDBLoader.SINGLETON.CheckListObjectiveValidated(ObjectiveButtonHandler.SINGLETON.Objective1Button.correspondingID);
			
		}
		
		if (Input.GetKeyDown(KeyCode.Keypad2))
		{
			CheckListDBLoader.SINGLETON.CheckListObjectiveValidated(ObjectiveButtonHandler.SINGLETON.Objective2Button.correspondingID);
		}
		
		if (Input.GetKeyDown(KeyCode.Keypad3))
		{
			CheckListDBLoader.SINGLETON.CheckListObjectiveValidated(ObjectiveButtonHandler.SINGLETON.Objective3Button.correspondingID);
		}

		// G unlocks a solar system without changing scene, while Keypad6 does the same and then
		// loads scene 1.
		if (Input.GetKeyDown(KeyCode.G))
		{
			PlayerPlanetDBLoader.SINGLETON.UnlockNewSolarSystem();
		}

		if (Input.GetKeyDown(KeyCode.Keypad6))
		{
			PlayerPlanetDBLoader.SINGLETON.UnlockNewSolarSystem();
			SceneManager.LoadScene(1);
		}
	}
}
