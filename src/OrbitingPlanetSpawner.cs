/*
 * Builds every saved planet from PlayerPlanetDBLoader as a Hexasphere. For each planet, Start
 * totals the solid, liquid and gas reagent counts and turns them into ground, liquid and
 * atmosphere stats. It then paints the sphere's tiles, adds weather and saved decorations, sizes
 * the atmosphere and any asteroid belt, and hands the result to OrbitPlanetManager.AddPlanet; once
 * all planets are added, PlacePlanets spreads them out. The fields newPlanet, atmosphere,
 * groundTypes and liquidType are overwritten for each planet and read by ChangeTerrain,
 * ChangeWeather, spawnObjects and changeAtmosphere, so those helpers act on whichever planet Start
 * is building at that moment.
 */
using HexasphereGrid;
using UnityEngine;

public class OrbitingPlanetSpawner : MonoBehaviour
{
    public static OrbitingPlanetSpawner SINGLETON;

    public Transform PlanetParent;
    public GameObject PlanetPrefab;

    /// <summary>
    /// Atmosphere growth per gas reagent, added to the body's scale in changeAtmosphere.
    /// </summary>
    public float AtmosphereSize = 0.3f;
    [Header("Tweakable")]
    public float SizeOfPlanet;
    /// <summary>
    /// Planet scale grows by this much per solid or liquid reagent on top of SizeOfPlanet, and is
    /// capped at MaxScale.
    /// </summary>
    public float ScaleFactor = 0.5f;
    public float MaxScale = 50f;

    /// <summary>
    /// The planet currently being built; every helper method acts on it.
    /// </summary>
    private Hexasphere newPlanet;
    private GameObject atmosphere;


    private float spawnPercentage;

    /// <summary>
    /// Ground stats of the planet being built; Start replaces the list for each planet before
    /// ChangeTerrain reads it.
    /// </summary>
    private System.Collections.Generic.List<PlanetComponentStat> groundTypes = new System.Collections.Generic.List<PlanetComponentStat>();
    private LiquidComponentStat liquidType;

    private void Awake()
    {
        // Assigned on every Awake, so the last instance to wake is the one kept.
        SINGLETON = this;
    }

    void Start()
    {
        foreach (XMLPlayerPlanet thePlanet in PlayerPlanetDBLoader.SINGLETON.PlanetCollection())
        {
            // Reagent totals per state. Solids and liquids together set the size and the terrain
            // shares; gases set the atmosphere.
            int numberSolidReagents = 0;
            int numberLiquidReagents = 0;
            int numberAtmoReagents = 0;
            foreach (var solidReag in thePlanet.Solids)
            {
                numberSolidReagents += solidReag.NumberOfReagents;
            }
            foreach (var liquidReag in thePlanet.Liquids)
            {
                numberLiquidReagents += liquidReag.NumberOfReagents;
            }
            foreach (var atmoReag in thePlanet.Gases)
            {
                numberAtmoReagents += atmoReag.NumberOfReagents;
            }
            var newGroundTypes = new System.Collections.Generic.List<PlanetComponentStat>();
            var newLiquidType = new LiquidComponentStat();
            newLiquidType.Names = new System.Collections.Generic.List<string>();
            var newAtmosTypes = new System.Collections.Generic.List<AtmosphereComponentStat>();
            Color atmosphereColor = new Color();
            float rValue = 0;
            float gValue = 0;
            float bValue = 0;
            float aValue = 0;
            //Liquid
            foreach (XMLPlanetReagent liquidReag in thePlanet.Liquids)
            {
                // The liquid colour is the count-weighted mean of the reagent colours, and an
                // all-zero colour is replaced by random RGB with alpha 0.7. Example: 3 of
                // (1,0,0,1) and 1 of (0,0,1,1) give (0.75,0,0.25,1).
                if (liquidReag.Colour != new Color(0f, 0f, 0f, 0f))
                {
                    rValue += liquidReag.Colour.r * liquidReag.NumberOfReagents;
                    gValue += liquidReag.Colour.g * liquidReag.NumberOfReagents;
                    bValue += liquidReag.Colour.b * liquidReag.NumberOfReagents;
                    aValue += liquidReag.Colour.a * liquidReag.NumberOfReagents;
                }
                else
                {
                    rValue += Random.value * liquidReag.NumberOfReagents;
                    gValue += Random.value * liquidReag.NumberOfReagents;
                    bValue += Random.value * liquidReag.NumberOfReagents;
                    aValue += 0.7f * liquidReag.NumberOfReagents;
                }
                // Names are collected whatever the counts; ChangeTerrain treats a non-empty list
                // as the presence of a liquid type.
                newLiquidType.Names.Add(liquidReag.Name);
            }
            // Integer division truncates: 3 liquids beside 5 solids give 300 / 8 = 37 percent.
            if (numberLiquidReagents > 0)
            {
                newLiquidType.Color = new Color(rValue / numberLiquidReagents, gValue / numberLiquidReagents, bValue / numberLiquidReagents, aValue / numberLiquidReagents);
                newLiquidType.Percentage = (numberLiquidReagents * 100) / (numberSolidReagents + numberLiquidReagents);
            }
            //Ground
            foreach (XMLPlanetReagent groundReag in thePlanet.Solids)
            {
                var stat = new PlanetComponentStat();
                stat.Name = groundReag.Name;
                stat.Color = groundReag.Colour;
                // Uses the same denominator as the liquid share, so 5 solids beside 3 liquids give
                // 62, and the shares together can fall short of 100; ChangeTerrain hands out the
                // shortfall.
                stat.Percentage = (groundReag.NumberOfReagents * 100) / (numberSolidReagents + numberLiquidReagents);
                stat.MinExtrusion = groundReag.MinExtrude;
                stat.MaxExtrusion = groundReag.MaxExtrude;
                newGroundTypes.Add(stat);
            }
            //Atmosphere
            rValue = 0;
            gValue = 0;
            bValue = 0;
            aValue = 0;
            atmosphereColor = new Color();
            foreach (XMLPlanetReagent atmReag in thePlanet.Gases)
            {
                var stat = new AtmosphereComponentStat();
                stat.Name = atmReag.Name;
                stat.Color = atmReag.Colour;
                // Gas shares are taken over gases only; the colour is averaged the same way as the
                // liquid's, but without alpha.
                stat.Percentage = (atmReag.NumberOfReagents * 100) / (numberAtmoReagents);
                if (atmReag.Colour != new Color(0f, 0f, 0f, 0f))
                {
                    rValue += atmReag.Colour.r * atmReag.NumberOfReagents;
                    gValue += atmReag.Colour.g * atmReag.NumberOfReagents;
                    bValue += atmReag.Colour.b * atmReag.NumberOfReagents;
                }
                else
                {
                    rValue += Random.value * atmReag.NumberOfReagents;
                    gValue += Random.value * atmReag.NumberOfReagents;
                    bValue += Random.value * atmReag.NumberOfReagents;
                }
                newAtmosTypes.Add(stat);
            }
            // Alpha is fixed at 1/255 whatever the gases are.
            atmosphereColor = new Color(rValue / numberAtmoReagents, gValue / numberAtmoReagents, bValue / numberAtmoReagents, 1f / 255);

            // Stored in fields so that ChangeTerrain reads this planet's stats.
            groundTypes = newGroundTypes;
            liquidType = newLiquidType;

            newPlanet = Instantiate(PlanetPrefab).GetComponent<Hexasphere>();
            newPlanet.name = thePlanet.Name;

            // Example: SizeOfPlanet 1 with 8 solid and liquid reagents and ScaleFactor 0.5 gives
            // 5; anything above MaxScale is clamped.
            float scale = SizeOfPlanet + (numberLiquidReagents + numberSolidReagents) * ScaleFactor;
            if (scale > MaxScale)
            {
                scale = MaxScale;
            }
            else if (scale == 0)
            {
                scale = 1 * SizeOfPlanet;
            }
            newPlanet.transform.localScale = new Vector3(scale, scale, scale);

            newPlanet.transform.SetParent(PlanetParent);
            // Child 0 of the prefab is used as the atmosphere. Child 2 is scaled by the reagent
            // total below, and child 1's scale is the base for the atmosphere's size.
            atmosphere = newPlanet.transform.GetChild(0).gameObject;

            // Terrain and decorations are applied only when there is some ground or a liquid type,
            // and weather only if the planet has one; otherwise child 2 is scaled to zero.
            if (groundTypes.Count > 0 || liquidType.Names.Count > 0)
            {
                newPlanet.transform.GetChild(2).localScale = new Vector3(numberLiquidReagents + numberSolidReagents, numberLiquidReagents + numberSolidReagents, numberLiquidReagents + numberSolidReagents);
                ChangeTerrain();
                if (thePlanet.Weather != null)
                    ChangeWeather(thePlanet.Weather.Name);
                spawnObjects(thePlanet);
            }
            else
            {
                newPlanet.transform.GetChild(2).localScale = new Vector3(0, 0, 0);
            }


            // Size is the gas count times AtmosphereSize; with no gases the atmosphere is hidden.
            changeAtmosphere(numberAtmoReagents * AtmosphereSize, atmosphereColor);

            // The belt's line width is 3 per belt reagent, set after Initialization and before
            // Show.
            if (thePlanet.AsteroidBelt != null)
            {
                var ab = newPlanet.GetComponentInChildren<AsteroidBelt>();
                ab.LineRenderer.startColor = thePlanet.AsteroidBelt.Colour;
                ab.LineRenderer.endColor = thePlanet.AsteroidBelt.Colour;
                ab.Initialization();
                ab.LineRenderer.startWidth = 3f * thePlanet.AsteroidBelt.NumberOfReagents;
                ab.LineRenderer.endWidth = 3f * thePlanet.AsteroidBelt.NumberOfReagents;
                ab.Show();
            }

            // Every planet is registered before PlacePlanets, so the even spacing uses the full
            // count.
            OrbitPlanetManager.SINGLETON.AddPlanet(newPlanet.transform, thePlanet);
        }
        OrbitPlanetManager.SINGLETON.PlacePlanets();
    }

    //Call this the first time the component is created
    //or any time we want to reroll the planet's grid terrain
    public void ChangeTerrain()
    {
        // Paints every tile of newPlanet with a ground or liquid type in proportion to their
        // percentages, in runs of up to 4 tiles per type taken in turn.
        newPlanet.extruded = true;


        //create the list of terrain available (without randomness) according to the percentage
        //and while we're at it, calculate the number of tiles we haven't covered yet
        int numberOfTiles = newPlanet.tiles.Length;
        var currentTiles = new System.Collections.Generic.List<int>();
        int totalAdded = 0;
        // The liquid, if any, takes the last slot of currentTiles, at index groundTypes.Count.
        int groundCount = groundTypes.Count;
        if (liquidType.Names.Count > 0)
        {
            groundCount += 1;
        }
        for (int i = 0; i < groundCount; i++)
        {
            if (i < groundTypes.Count)
            {
                // Floored share of the tiles: 62 percent of 42 tiles gives 26 and 37 percent gives
                // 15, leaving 1 tile over.
                int toAdd = Mathf.FloorToInt(groundTypes[i].Percentage * numberOfTiles / 100f);
                currentTiles.Add(toAdd);
                totalAdded += toAdd;
            }
            else
            {
                int toAdd = Mathf.FloorToInt(liquidType.Percentage * numberOfTiles / 100f);
                currentTiles.Add(toAdd);
                totalAdded += toAdd;
            }
            
        }

        //semi-randomly distribute the remaining tiles into available terrain types
        if (groundTypes.Count == 0)
        {
            // With no ground at all, the whole sphere is drawn transparent using the liquid's
            // alpha.
            newPlanet.transparent = true;
            newPlanet.transparencyTiles = liquidType.Color.a;
        }
        // Leftover tiles go one each to the slots in turn, starting at slot totalAdded %
        // groundCount. In the example, i = 41 picks slot 1, so the liquid ends with 16 and the
        // counts cover all 42 tiles.
        for (int i = totalAdded; i < numberOfTiles; i++)
        {
            currentTiles[i % groundCount]++;
        }

        //for each type of terrain with available tiles, grab up to 4 and change them
        int tileIndex = 0;
        // Tiles are assigned in increasing index order, up to 4 from one type before moving to the
        // next, so the types alternate in bands of at most 4 until every tile is filled.
        int currTileType = 0;
        do
        {
            if (currTileType < groundTypes.Count)
            {
                for (int taken = 0; taken < 4; taken++)
                {
                    if (currentTiles[currTileType] > 0)
                    {
                        // Ground tiles get their type's colour, a random height between its
                        // extrusion bounds, and its name as the tile's solid ingredient.
                        newPlanet.SetTileColor(tileIndex, groundTypes[currTileType].Color, false);
                        newPlanet.SetTileExtrudeAmount(tileIndex, Random.Range(groundTypes[currTileType].MinExtrusion, groundTypes[currTileType].MaxExtrusion));
                        newPlanet.tiles[tileIndex].Ingredient.Name = groundTypes[currTileType].Name;
                        newPlanet.tiles[tileIndex].Ingredient.ReagentState = ReagentState.Solid;
                        tileIndex++;
                        currentTiles[currTileType]--;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            //water
            else if(currTileType < groundCount)
            {
                for (int taken = 0; taken < 4; taken++)
                {
                    if (currentTiles[currTileType] > 0)
                    {
                        // Liquid tiles are flat at extrude amount 2 and are named LiquidMix.
                        newPlanet.SetTileColor(tileIndex, liquidType.Color, false);
                        newPlanet.SetTileExtrudeAmount(tileIndex, 2);
                        newPlanet.tiles[tileIndex].Ingredient.Name = "LiquidMix";
                        newPlanet.tiles[tileIndex].Ingredient.ReagentState = ReagentState.Liquid;
                        tileIndex++;
                        currentTiles[currTileType]--;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            currTileType++;
            // The counter runs up to groundCount, a pass that paints nothing, before going back to
            // 0.
            if (currTileType > groundCount)
                currTileType = 0;
        } while (tileIndex < numberOfTiles);
    }

    public void ChangeWeather(string weatherName)
    {

        // Scatters weather objects over newPlanet. Random.Range(0, 100) yields 0 to 99, so a
        // SpawnPercentage of 25 gives each tile a one-in-four chance.
        XMLWeather newWeather = FaunaFloraDBLoader.SINGLETON.GetWeather(weatherName);

        foreach (Tile t in newPlanet.tiles)
        {
            if (UnityEngine.Random.Range(0, 100) < newWeather.SpawnPercentage)
            {
                GameObject thing = Instantiate(FaunaFloraDBLoader.SINGLETON.WeatherPrefab(newWeather.PrefabName));
                var weather = thing.GetComponent<Weather>();
                weather.Name = weatherName;
                // Placed at the tile centre, parented to the planet and turned to face its centre.
                thing.transform.position = newPlanet.GetTileCenter(t.index, true, true);
                thing.transform.SetParent(newPlanet.transform);
                thing.transform.LookAt(newPlanet.transform.position);
                // The distance between vertices 0 and 3 of tile 0 serves as the tile width for
                // every object.
                float tileWidth = Vector3.Distance(newPlanet.GetTileVertexPosition(0, 0, false, true), newPlanet.GetTileVertexPosition(0, 3, false, true));
                thing.transform.localScale = new Vector3(tileWidth, tileWidth, tileWidth);
                var mat = thing.GetComponentInChildren<Renderer>().material;
                if (mat != null)
                {
                    // TakeGroundColor tints the object with its tile's colour, and
                    // ChangesGroundColor repaints the tile, solid tiles only; both rely on
                    // ChangeTerrain having coloured the tiles first.
                    if (weather.TakeGroundColor)
                    {
                        mat.color = newPlanet.GetTileColor(t.index, false);
                    }
                    if (weather.ChangesGroundColor)
                    {
                        if (t.Ingredient.ReagentState == ReagentState.Solid)
                            newPlanet.SetTileColor(t.index, weather.ColorGroundTakes, false);
                    }
                }
                else
                {
                    print("Whoops");
                }
            }
        }
    }

    void spawnObjects(XMLPlayerPlanet xmlPlanet)
    {
        // Places the saved plants, animals and technologies on their recorded tiles, each facing
        // the planet's centre.
        float tileWidth = Vector3.Distance(newPlanet.GetTileVertexPosition(0, 0, false, true), newPlanet.GetTileVertexPosition(0, 3, false, true));
        Vector3 scale = new Vector3(tileWidth, tileWidth, tileWidth);
        //0.5 for scaling 2 units to 1 units as hexa parent has 2x1
        scale *= 0.5f;

        //setup Plants
        foreach(XMLPlanetDecoration plantDec in xmlPlanet.Plants)
        {
            var tPlant = FaunaFloraDBLoader.SINGLETON.GetPlant(plantDec.Name);
            GameObject thing = Instantiate(FaunaFloraDBLoader.SINGLETON.PlantPrefab(tPlant.PrefabName));
            thing.transform.position = newPlanet.GetTileCenter(plantDec.TileID, true, true);
            thing.transform.SetParent(newPlanet.transform);
            thing.transform.LookAt(newPlanet.transform.position);
            thing.transform.localScale = scale;
            var mat = thing.GetComponentInChildren<Renderer>().material;
            var decor = thing.GetComponent<Decoration>();
            if(decor != null)
            {
                if (decor.TakeGroundColor)
                {
                    // The ground tint is the tile colour minus the decoration's
                    // ColorDifferenceToApply.
                    mat.color = newPlanet.GetTileColor(plantDec.TileID, false) - decor.ColorDifferenceToApply;
                }
            }
        }
        //setup Animals
        foreach (XMLPlanetDecoration animalDec in xmlPlanet.Animals)
        {
            var tAnimal = FaunaFloraDBLoader.SINGLETON.GetAnimal(animalDec.Name);
            GameObject thing = Instantiate(FaunaFloraDBLoader.SINGLETON.PlantPrefab(tAnimal.PrefabName));
            thing.transform.position = newPlanet.GetTileCenter(animalDec.TileID, true, true);
            thing.transform.SetParent(newPlanet.transform);
            thing.transform.LookAt(newPlanet.transform.position);
            thing.transform.localScale = scale;
        }
        //setup Technologies
        foreach (XMLPlanetDecoration techDec in xmlPlanet.Technologies)
        {
            var tTech = FaunaFloraDBLoader.SINGLETON.GetTech(techDec.Name);
            GameObject thing = Instantiate(FaunaFloraDBLoader.SINGLETON.PlantPrefab(tTech.PrefabName));
            thing.transform.position = newPlanet.GetTileCenter(techDec.TileID, true, true);
            thing.transform.SetParent(newPlanet.transform);
            thing.transform.LookAt(newPlanet.transform.position);
            thing.transform.localScale = scale;
        }
    }

    void changeAtmosphere(float size, Color color)
    {
        // A size of zero or less hides the atmosphere.
        if (size <= 0)
            atmosphere.SetActive(false);
        else
        {
            atmosphere.SetActive(true);
            // The colour goes to the material's _TintColor property. The scale is child 1's scale
            // plus size on each axis: 1 plus 4 gases at 0.3 gives 2.2.
            atmosphere.GetComponent<MeshRenderer>().material.SetColor("_TintColor", color);
            //set atmosphere equal to plaent plus size
            atmosphere.transform.localScale = new Vector3(newPlanet.transform.GetChild(1).localScale.x + size, newPlanet.transform.GetChild(1).localScale.y + size, newPlanet.transform.GetChild(1).localScale.z + size);
        }
    }
}
