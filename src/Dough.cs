/*
 * Lets the player drag a dough ball with the mouse along x between the hot and cold track points,
 * turning where it is released into a Hot, Warm or Cold temperature and tinting it from red
 * through its own colour to blue. Update calls moveDough every frame while CanBeMoved is set,
 * keeps the helper arrows beside the dough and sets the phase-4 placement point while
 * CanSetP4Placement is set. When baking is triggered, CookPlanetUnified sorts the reagents into
 * solids, liquids and gases on the shared PlanetStats object, with liquids changing state by
 * temperature. savePlanet then writes a planet record before the scene advances and the dough
 * destroys itself. It relies on TrackAroundTheSun's static tracks and the other singletons being
 * set before its first Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dough : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance; SelectIngredientToBakeButtonHandler.BakePlanet reaches
	/// the dough through it.
	/// </summary>
	public static Dough SINGLETON;

	public Transform Self;
	public bool CanBeMoved = false;

	[SerializeField]
	private bool hasBeenInside = true;
	private float mousePosition;
	private bool isMoving;
	/// <summary>
	/// True from a left press that began on the dough until the button is released; only then does
	/// the mouse x drive the dough's position.
	/// </summary>
	private bool Movement;
	public Transform Scene4GO;

	public Color MyColor;
	public Transform PlacementPhase4;
	
	//Scale functionment
	private Vector3 initialScale;

	[Header("Tweakable")]
	public float TimeToScale = 0.5f;
	public float MaxScale = 1.2f;

	/// <summary>
	/// Elapsed scaling time, from 0 up to TimeToScale; Update maps it to a scale between
	/// initialScale and initialScale * MaxScale, and moveDough resets it to 0 when the pointer ray
	/// hits nothing.
	/// </summary>
	private float currentScaleTime = 0f;

	public bool CanSetP4Placement = false;
	public List<BakingReagent> Reagents = new List<BakingReagent>();
	public TemperatureRange Temperature = TemperatureRange.Warm;
	/// <summary>
	/// 0 means at the hot track, 1 at the clamp point; starts at 0.5, the warm value.
	/// </summary>
	private float displacement = 0.5f;

	private void Awake()
	{
		SINGLETON = this;
		if (Self == null)
		{
			// Self falls back to this object's transform, so the field can be left empty when the
			// component is added at runtime.
			Self = transform;
		}
	}

	void Start()
	{
		CanBeMoved = false;
		// The confirm button stays hidden until moveDough sees the dough released within the track
		// range.
		SelectIngredientToBakeButtonHandler.SINGLETON.ConfirmButton.gameObject.SetActive(false);
		// The dough's starting colour, used as the middle (warm) colour of the tint blend in
		// moveDough.
		MyColor = GetComponent<Renderer>().material.color;
		initialScale = Self.localScale;
		hasBeenInside = true;
		Temperature = TemperatureRange.Warm;
	}

	void Update()
	{
		if (CanBeMoved)
		{
			moveDough();
			// The arrows sit 5 units either side of the dough on x and follow it while it can be
			// dragged.
			SelectIngredientToBakeButtonHandler.SINGLETON.RightArrow.position = new Vector3(transform.position.x - 5, transform.position.y, transform.position.z);
			SelectIngredientToBakeButtonHandler.SINGLETON.LeftArrow.position = new Vector3(transform.position.x + 5, transform.position.y, transform.position.z);
		}

		// Worked example: TimeToScale 0.5, currentScaleTime 0.25 and MaxScale 1.2 give t = 0.5 and
		// a scale of initialScale * 1.1; Vector3.Lerp clamps t, so the scale never passes
		// initialScale * MaxScale.
		Self.localScale = Vector3.Lerp(initialScale, initialScale * MaxScale, (currentScaleTime / TimeToScale));

		if (CanSetP4Placement == true)
        {
			// The phase-4 point is placed 10 units along z from the dough on every frame the flag
			// is set.
			TransitionManager.SINGLETON.PlacementForPhase4 = new Vector3(transform.position.x, transform.position.y, transform.position.z + 10);
        }
    }

	

	private void applyScale()
	{
		// Counts up by frame time and caps at TimeToScale, so the ratio used in Update stops at 1.
		if (currentScaleTime < TimeToScale)
		{
			currentScaleTime += Time.deltaTime;
		}
		else
		{
			currentScaleTime = TimeToScale;
		}
	}

	private void moveDough()
	{
		RaycastHit hitCasted;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector3 clampingPosition;

		// The far end of the drag is the cold track point while the dough lies left of it;
		// otherwise it is the dough's own position, so the lerp below ends where the dough already
		// is.
		if (TrackAroundTheSun.COLDTRACK.OfficialPosition.x > Self.position.x)
        {
			clampingPosition = TrackAroundTheSun.COLDTRACK.OfficialPosition;
        }

		else
        {
			clampingPosition = Self.position;
        }

		if (Physics.Raycast(ray, out hitCasted, float.MaxValue))
		{
			// A drag starts only when the ray hits an object tagged Dough, but once isMoving is
			// set it carries on even if the pointer slides off the dough.
			if (hitCasted.collider.gameObject.tag == "Dough" || isMoving)
			{
				if (Input.GetMouseButton(0))
				{
					isMoving = true;

					if (Input.GetMouseButton(0))
					{
						Movement = true;
						// The animator is stopped while dragging so it does not override the
						// position set below; it is turned back on at release within the range.
						GetComponent<Animator>().enabled = false;
					}
				}
			}
		}
		else
		{
			// A miss resets the grow timer, which returns the dough to initialScale in Update.
			currentScaleTime = 0;
		}

		if (Input.GetMouseButtonUp(0))
		{
			Movement = false;
			// Release fixes the temperature from the last displacement: below 0.33 is Hot, above
			// 0.66 is Cold, anything else Warm; for example 0.25 gives Hot and 0.7 gives Cold.
			if (displacement < 0.33f)
			{
				Temperature = TemperatureRange.Hot;
			}
			else if (displacement > 0.66f)
			{
				Temperature = TemperatureRange.Cold;
			}
			else
			{
				Temperature = TemperatureRange.Warm;
			}
		}

		if (Movement)
		{
			//Dark magic that no one understands
			mousePosition = Input.mousePosition.x;
			// displacement is the mouse's screen x measured from the hot track point, as a
			// fraction of the screen distance to the clamp point; for example hot at 200 px, clamp
			// at 600 px and mouse at 400 px gives (400 - 200) / (600 - 200) = 0.5. Values outside
			// 0 to 1 can occur, but Vector3.Lerp clamps t, so the dough stays between the two
			// points.
			displacement = (mousePosition - Camera.main.WorldToScreenPoint(TrackAroundTheSun.HOTTRACK.OfficialPosition).x) / (Camera.main.WorldToScreenPoint(clampingPosition).x - Camera.main.WorldToScreenPoint(TrackAroundTheSun.HOTTRACK.OfficialPosition).x);
			SelectIngredientToBakeButtonHandler.SINGLETON.ConfirmButton.gameObject.SetActive(false);
			Self.position = Vector3.Lerp(TrackAroundTheSun.HOTTRACK.OfficialPosition, clampingPosition, displacement);

			//UI changement 
			if (displacement < 0.5f)
			{
				// Below 0.5 the tint runs from red at the hot point to MyColor at the middle, so
				// displacement 0.25 gives a colour halfway between red and MyColor; from 0.5 up it
				// runs from MyColor to blue.
				GetComponent<Renderer>().material.color = Color.Lerp(Color.red, MyColor, Mathf.InverseLerp(0, 0.5f, displacement));
			}
			if (displacement >= 0.5f)
			{
				GetComponent<Renderer>().material.color = Color.Lerp(MyColor, Color.blue, Mathf.InverseLerp(0.5f, 1, displacement));
			}
		}

		if (hasBeenInside || isInside())
		{
			if (!Input.GetMouseButton(0))
			{
				// Letting go ends the drag, restores the animator and shows the confirm button 5
				// units below the dough.
				isMoving = false;
				GetComponent<Animator>().enabled = true;
				SelectIngredientToBakeButtonHandler.SINGLETON.ConfirmButton.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y - 5, transform.position.z);
				SelectIngredientToBakeButtonHandler.SINGLETON.ConfirmButton.gameObject.SetActive(true);
			}
		}

		if (Scene4GO != null)
		{

			// Keeps the scene-4 object 16 units along z from the dough.
			Scene4GO.position =  Self.position + new Vector3(0, 0, 16);
		}

		if (hasBeenInside == true)
		{
			border();
		}
	}

	/// <summary>
	/// Snaps the dough to a whole track point, not just its x, when it passes either end of the
	/// range.
	/// </summary>
	private void border()
	{
		if (Self.position.x < TrackAroundTheSun.HOTTRACK.OfficialPosition.x)
		{
			Self.position = TrackAroundTheSun.HOTTRACK.OfficialPosition;
		}

		if (Self.position.x > TrackAroundTheSun.COLDTRACK.OfficialPosition.x)
		{
			Self.position = TrackAroundTheSun.COLDTRACK.OfficialPosition;
		}
	}

	/// <summary>
	/// Returns whether the dough's x lies between the hot and cold track points inclusive, and sets
	/// hasBeenInside when it does.
	/// </summary>
	bool isInside()
	{
		if (Self.position.x >= TrackAroundTheSun.HOTTRACK.OfficialPosition.x)
		{
			if (Self.position.x <= TrackAroundTheSun.COLDTRACK.OfficialPosition.x)
			{
				hasBeenInside = true;
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Picks the track point nearest the dough by 3D distance, sets Temperature to match and
	/// returns its displacement value (0 hot, 0.5 warm, 1 cold); any tie falls through to Warm and
	/// 0.5.
	/// </summary>
	private float closestTrack()
	{
		float distanceHot = Vector3.Distance(Self.position, TrackAroundTheSun.HOTTRACK.OfficialPosition);
		float distanceWarm = Vector3.Distance(Self.position, TrackAroundTheSun.WARMTRACK.OfficialPosition); 
		float distanceCold = Vector3.Distance(Self.position, TrackAroundTheSun.COLDTRACK.OfficialPosition); 

		if (distanceHot < distanceWarm && distanceHot < distanceCold)
		{
			Temperature = TemperatureRange.Hot;
			return 0.0f;
		}

		if (distanceWarm < distanceHot && distanceWarm < distanceCold)
		{
			Temperature = TemperatureRange.Warm;
			return 0.5f;
		}

		if (distanceCold < distanceHot && distanceCold < distanceWarm)
		{
			Temperature = TemperatureRange.Cold;
			return 1.0f;
		}

		Temperature = TemperatureRange.Warm;
		return 0.5f;
	}

    /// <summary>
    /// Builds the planet's ingredient lists from Reagents, writes the temperature and a saved
    /// record, then leaves the scene and destroys the dough; the three lists are replaced first, so
    /// entries from an earlier bake are dropped.
    /// </summary>
    public void CookPlanetUnified()
    {
		int numberOfSolids = 0;
		int numberOfLiquids = 0;
		int numberOfGases = 0;

		PlanetStats.SINGLETON.Solids = new List<StructBakingReagent>();
		PlanetStats.SINGLETON.Liquids = new List<StructBakingReagent>();
		PlanetStats.SINGLETON.Gases = new List<StructBakingReagent>();

		foreach (BakingReagent reagent in Reagents)
		{
			StructBakingReagent newStruct = new StructBakingReagent();
			newStruct.Name = reagent.Name;
			newStruct.NumberOfReagents = reagent.NumberOfItems;
			newStruct.Colour = reagent.Colour;

			// A fully transparent black colour gets a random one: bluish for solids (blue fixed at
			// 1) and greyish with random blue for liquids (red and green 0.7); gases keep it.
			if (newStruct.Colour == new Color(0, 0, 0, 0) && reagent.State == ReagentState.Solid)
			{
				newStruct.Colour = new Color(Random.value, Random.value, 1);
			}
			else if (newStruct.Colour == new Color(0, 0, 0, 0) && reagent.State == ReagentState.Liquid)
			{
				newStruct.Colour = new Color(0.7f, 0.7f, Random.value);
			}


			//If Reagent is Liquid and temperature is hotter or colder
			if(reagent.State == ReagentState.Liquid)
            {
				// Hot turns a liquid into gas and Cold turns it into a solid; the reagent object
				// itself changes, so the list passed in, which OnUseClickUnified shares with
				// FluidManager's selection, sees the new state.
				if(Temperature == TemperatureRange.Hot)
                {
					reagent.State = ReagentState.Gas;
                }

				if(Temperature == TemperatureRange.Cold)
                {
					reagent.State = ReagentState.Solid;
                }
            }

			// The switch uses the possibly changed state, so a frozen liquid lands in Solids with
			// its extrude range; extrude values are copied only for solids, before the entry is
			// added.
			switch(reagent.State)
            {
				case ReagentState.Gas:
					PlanetStats.SINGLETON.Gases.Add(newStruct);
					numberOfGases += reagent.NumberOfItems;
					break;
				case ReagentState.Liquid:
					PlanetStats.SINGLETON.Liquids.Add(newStruct);
					numberOfLiquids += reagent.NumberOfItems;
					break;
				case ReagentState.Solid:
					numberOfSolids += reagent.NumberOfItems;
					newStruct.MinExtrude = reagent.MinExtrude;
					newStruct.MaxExtrude = reagent.MaxExtrude;
					PlanetStats.SINGLETON.Solids.Add(newStruct);
					break;
			}	
			// Each reagent reports its ID to the objective checklist; the temperature is then
			// reported once, as its integer value.
			CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.PlanetCreationWithIngredient, reagent.ID);
		}
		CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.PlanetCreationWithTemperature, (int)Temperature);
		if (Random.Range(0, 100) < 0)
        {
			switch(Random.Range(0,3))
            {
				case 0:
					// Solid
					if(PlanetStats.SINGLETON.Solids.Count > 0)
                    {
						int toRemove = Random.Range(0, PlanetStats.SINGLETON.Solids.Count);
						StructBakingReagent temp = PlanetStats.SINGLETON.Solids[toRemove];
						PlanetStats.SINGLETON.Solids.Remove(temp);
						PlanetStats.SINGLETON.AsteroidBelt = AsteroidBeltStruct.FromStructBakingReagent(temp);
					}
                    break;
				case 1:
					// Liquid
					if (PlanetStats.SINGLETON.Liquids.Count > 0)
					{
						int toRemove = Random.Range(0, PlanetStats.SINGLETON.Liquids.Count);
						StructBakingReagent temp = PlanetStats.SINGLETON.Liquids[toRemove];
						PlanetStats.SINGLETON.Liquids.Remove(temp);
						PlanetStats.SINGLETON.AsteroidBelt = AsteroidBeltStruct.FromStructBakingReagent(temp);
					}
					break;
				case 2:
					// Gas
					if (PlanetStats.SINGLETON.Gases.Count > 0)
					{
						int toRemove = Random.Range(0, PlanetStats.SINGLETON.Gases.Count);
						StructBakingReagent temp = PlanetStats.SINGLETON.Gases[toRemove];
						PlanetStats.SINGLETON.Gases.Remove(temp);
						PlanetStats.SINGLETON.AsteroidBelt = AsteroidBeltStruct.FromStructBakingReagent(temp);
					}
					break;
			}
        }
		PlanetStats.SINGLETON.Temperature = Temperature;

		// savePlanet reads the lists and temperature set above, so it has to run after them and
		// before the dough is destroyed.
		savePlanet();
		ChangeScene.SINGLETON.MoveToNextScene();
		// The three track lines shown for the drag are hidden again.
		TrackAroundTheSun.HOTTRACK.GetComponent<LineRenderer>().enabled = false;
		TrackAroundTheSun.WARMTRACK.GetComponent<LineRenderer>().enabled = false;
		TrackAroundTheSun.COLDTRACK.GetComponent<LineRenderer>().enabled = false;
		Destroy(gameObject);
	}

	/// <summary>
	/// Copies every solid, liquid and gas entry into a new planet record with a fresh ID, random
	/// start height and spin speed, names it from all reagent names in solid, liquid, gas order,
	/// and saves it with no plants, animals or technologies.
	/// </summary>
	private void savePlanet()
    {
		List<string> reagentNames = new List<string>();
		XMLPlayerPlanet newPlanet = new XMLPlayerPlanet();
		newPlanet.Temperature = Temperature.ToString();
		// The int overload of Random.Range excludes the maximum, so StartY falls between -300 and
		// 99.
		newPlanet.StartY = Random.Range(-300, 100);
		newPlanet.ID = PlayerPlanetDBLoader.SINGLETON.GetNewPlanetID();
		// The new ID is also kept on PlanetStats as DatabaseID.
		PlanetStats.SINGLETON.DatabaseID = newPlanet.ID;
		newPlanet.SelfRotationSpeed = Random.value;
		newPlanet.AsteroidBelt = PlanetStats.SINGLETON.AsteroidBelt;
		List<XMLPlanetReagent> XMLReagentList = new List<XMLPlanetReagent>();
		foreach(StructBakingReagent reagent in PlanetStats.SINGLETON.Solids)
        {
			XMLPlanetReagent newReagent = new XMLPlanetReagent();
			newReagent.Name = reagent.Name;
			newReagent.NumberOfReagents = reagent.NumberOfReagents;
			newReagent.Colour = reagent.Colour;
			newReagent.MinExtrude = reagent.MinExtrude;
			newReagent.MaxExtrude = reagent.MaxExtrude;
			XMLReagentList.Add(newReagent);
			reagentNames.Add(reagent.Name);
		}
		newPlanet.Solids = XMLReagentList.ToArray();

		XMLReagentList = new List<XMLPlanetReagent>();
		foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Liquids)
		{
			XMLPlanetReagent newReagent = new XMLPlanetReagent();
			newReagent.Name = reagent.Name;
			newReagent.NumberOfReagents = reagent.NumberOfReagents;
			newReagent.Colour = reagent.Colour;
			newReagent.MinExtrude = reagent.MinExtrude;
			newReagent.MaxExtrude = reagent.MaxExtrude;
			XMLReagentList.Add(newReagent);
			reagentNames.Add(reagent.Name);
		}
		newPlanet.Liquids = XMLReagentList.ToArray();

		XMLReagentList = new List<XMLPlanetReagent>();
		foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Gases)
		{
			XMLPlanetReagent newReagent = new XMLPlanetReagent();
			newReagent.Name = reagent.Name;
			newReagent.NumberOfReagents = reagent.NumberOfReagents;
			newReagent.Colour = reagent.Colour;
			newReagent.MinExtrude = reagent.MinExtrude;
			newReagent.MaxExtrude = reagent.MaxExtrude;
			XMLReagentList.Add(newReagent);
			reagentNames.Add(reagent.Name);
		}
		newPlanet.Gases = XMLReagentList.ToArray();

		// Generate a Planet Name.
		newPlanet.Name = PlanetNameDBLoader.SINGLETON.GetGoodName(reagentNames);
		newPlanet.Plants = new XMLPlanetDecoration[0];
		newPlanet.Animals = new XMLPlanetDecoration[0];
		newPlanet.Technologies = new XMLPlanetDecoration[0];
		PlayerPlanetDBLoader.SINGLETON.SavePlanet(newPlanet);		
	}
}
