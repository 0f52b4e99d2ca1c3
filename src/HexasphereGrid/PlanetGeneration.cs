/*
 * Builds a planet's look from the reagent counts in PlanetStats.SINGLETON. GetPlanetStats sums the
 * solid, liquid and gas units, turns them into percentage lists and blended colours, and stores
 * them in GroundTypes, LiquidType and GasTypes. If any ground or liquid exists, it then runs
 * ChangeTerrain, ChangeWeather and spawnObjects in that order, and it always sizes the atmosphere
 * last. ChangeTerrain tags every tile with its reagent and ChangeWeather may set the Weather
 * field; spawnObjects reads both to place plants, then animals that need those plants, then
 * technologies that need those animals. Each spawned weather, plant, animal or technology is
 * reported to the discovery objectives and saved to the player's planet record.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HexasphereGrid {

    public class PlanetGeneration : MonoBehaviour {
        /// <summary>
        /// Replaced in Start by the Hexasphere instance looked up by name; all tile colouring,
        /// extrusion and placement below goes through it.
        /// </summary>
        public Hexasphere Hexa;
        /// <summary>
        /// Rebuilt by GetPlanetStats with one entry per solid reagent, in PlanetStats order, which
        /// also sets the order of the tile runs in ChangeTerrain.
        /// </summary>
        public List<PlanetComponentStat> GroundTypes = new List<PlanetComponentStat>();
        /// <summary>
        /// One blended entry for all liquids together: Names holds every liquid reagent name, while
        /// Color and Percentage describe the mix.
        /// </summary>
        public LiquidComponentStat LiquidType = new LiquidComponentStat();

        /// <summary>
        /// Rebuilt by GetPlanetStats with one entry per gas reagent; the weather and spawn checks
        /// match against its names.
        /// </summary>
        public List<AtmosphereComponentStat> GasTypes = new List<AtmosphereComponentStat>();

        [Header("Tweakable")]
        public float AtmosphereSize = 0.3f;

        public float RotationSpeed;        
        public GameObject Atmosphere;

        /// <summary>
        /// Set by ChangeWeather to the last weather object it spawns; if none spawns it keeps its
        /// prior value, and spawnObjects treats null as no weather.
        /// </summary>
        public Weather Weather;
        public AsteroidBelt AsteroidBelt;
        public float WeatherSpawnPercentage;

        public OrbitingName NameToChange;
        /// <summary>
        /// Copied from PlanetStats, then compared with each weather, plant and animal's
        /// TemperatureNeeded.
        /// </summary>
        public TemperatureRange Temperature;

        void Start() {
            
            // The lookup must come before GetPlanetStats, which uses Hexa for every tile.
            Hexa = Hexasphere.GetInstance("Hexasphere");


            // Without planet stats nothing is generated, but the camera flag below is still set.
            if (PlanetStats.SINGLETON != null) {
                GetPlanetStats();
            }


            // Camera.main must carry a MovingPlanet component, or this line throws.
            Camera.main.GetComponent<MovingPlanet>().SetPosition = true;
        }



        /// <summary>
        /// Reads PlanetStats.SINGLETON throughout; its DatabaseID keys both the name lookup here
        /// and every save made by the spawn steps.
        /// </summary>
        public void GetPlanetStats() {
            NameToChange.ID = PlanetStats.SINGLETON.DatabaseID;
            NameToChange.gameObject.SetActive(true);
            // The displayed name comes from the player's planet database by ID and is shown in
            // upper case.
            NameToChange.text = PlayerPlanetDBLoader.SINGLETON.GetName(NameToChange.ID).ToUpper();          
            Temperature = PlanetStats.SINGLETON.Temperature;

            int totalSolids = 0;
            int totalLiquid = 0;
            int totalGas = 0;

            // A belt appears only when the stats carry one; its colours are set before
            // Initialization and its widths after.
            if (PlanetStats.SINGLETON.AsteroidBelt != null) {
                AsteroidBelt.LineRenderer.startColor = PlanetStats.SINGLETON.AsteroidBelt.Colour;
                AsteroidBelt.LineRenderer.endColor = PlanetStats.SINGLETON.AsteroidBelt.Colour;
                AsteroidBelt.Initialization();
                AsteroidBelt.LineRenderer.startWidth = 0.3f * PlanetStats.SINGLETON.AsteroidBelt.NumberOfReagents;
                AsteroidBelt.LineRenderer.endWidth = 0.3f * PlanetStats.SINGLETON.AsteroidBelt.NumberOfReagents;
                AsteroidBelt.Show();    
            }

            // These totals are the denominators for every percentage and colour average below.
            foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Solids) {
                totalSolids += reagent.NumberOfReagents;
            }
            foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Liquids) {
                totalLiquid += reagent.NumberOfReagents;
            }
            foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Gases) {
                totalGas += reagent.NumberOfReagents;
            }

            ///// Solids
            List<PlanetComponentStat> solids = new List<PlanetComponentStat>();
            ///// Liquids
            LiquidComponentStat liquid = new LiquidComponentStat();
            liquid.Names = new List<string>();
            ///// Gases
            List<AtmosphereComponentStat> gases = new List<AtmosphereComponentStat>();
            Color gasColor = new Color();
            
            // These sums are shared by liquids and gases and are reset before the gases.
            float r = 0, g = 0, b = 0, a = 0;
            foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Liquids) { /// Liquids
                // A fully transparent black colour counts as unset, so that reagent's weight gets
                // random RGB and an alpha of 0.7 instead.
                if (reagent.Colour != new Color(0, 0, 0, 0)) {
                    // Each channel is weighted by the unit count; dividing by totalLiquid later
                    // gives the weighted mean.
                    r += reagent.Colour.r * reagent.NumberOfReagents;
                    g += reagent.Colour.g * reagent.NumberOfReagents;
                    b += reagent.Colour.b * reagent.NumberOfReagents;
                    a += reagent.Colour.a * reagent.NumberOfReagents;
                }
                else {
                    r += Random.value * reagent.NumberOfReagents;
                    g += Random.value * reagent.NumberOfReagents;
                    b += Random.value * reagent.NumberOfReagents;
                    a += 0.7f * reagent.NumberOfReagents;
                }
                // Every liquid name is kept, so weather and life requirements can match any single
                // liquid inside the mix.
                liquid.Names.Add(reagent.Name);
            }

            // With no liquid units, Color and Percentage keep their defaults and no division by
            // zero happens.
            if (totalLiquid > 0) {
                // Two units of (1,0,0,1) and one unit of (0,0,1,0.5) blend to about (0.67, 0,
                // 0.33, 0.83).
                liquid.Color = new Color(r / totalLiquid, g / totalLiquid, b / totalLiquid, a / totalLiquid);
                // This is integer division against solids plus liquids: 1 liquid unit of 4 gives
                // 25, and 1 of 3 gives 33, so the shares can sum below 100.
                liquid.Percentage = ((totalLiquid * 100) / (totalSolids + totalLiquid));
            }
          
            foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Solids) { /// Solids
                PlanetComponentStat solid = new PlanetComponentStat();
                solid.Name = reagent.Name;
                solid.Color = reagent.Colour;
                // Uses the same base as the liquid share, so the solids and the liquid split the
                // surface between them; gases are counted apart.
                solid.Percentage = (reagent.NumberOfReagents * 100) / (totalSolids + totalLiquid);
                solid.MinExtrusion = reagent.MinExtrude;
                solid.MaxExtrusion = reagent.MaxExtrude;
                solids.Add(solid);
            }

            gasColor = new Color();
            // Alpha is not reset because the gas colour uses a fixed alpha instead.
            r = 0; g = 0; b = 0;
            foreach (StructBakingReagent reagent in PlanetStats.SINGLETON.Gases) { /// Gases
                AtmosphereComponentStat component = new AtmosphereComponentStat();
                component.Name = reagent.Name;
                component.Color = reagent.Colour;
                // Integer share of the gas total; 1 unit of 3 gives 33.
                component.Percentage = (reagent.NumberOfReagents * 100) / totalGas;

                // Follows the same unset-colour rule as the liquids, but keeps no alpha sum.
                if (reagent.Colour != new Color(0, 0, 0, 0)) {
                    r += reagent.Colour.r * reagent.NumberOfReagents;
                    g += reagent.Colour.g * reagent.NumberOfReagents;
                    b += reagent.Colour.b * reagent.NumberOfReagents;
                }
                else {
                    r += Random.value * reagent.NumberOfReagents;
                    g += Random.value * reagent.NumberOfReagents;
                    b += Random.value * reagent.NumberOfReagents;
                }
                gases.Add(component);
            }
            // RGB is the unit-weighted mean of the gases; alpha is fixed at 1/255 whatever the
            // inputs.
            gasColor = new Color(r / totalGas, g / totalGas, b / totalGas, 1f / 255f);

            // These fields must be set before the calls below, which read them rather than the
            // locals.
            GroundTypes = solids;
            LiquidType = liquid;
            GasTypes = gases;

            // ChangeTerrain must run first, because spawnObjects matches the tile ingredient names
            // it writes. ChangeWeather must come before spawnObjects, because it sets the Weather
            // that spawnObjects checks.
            if (GroundTypes.Count > 0 || LiquidType.Names.Count > 0) {    
                // Child 2 is scaled uniformly to the surface unit count, so 3 solid units and 1
                // liquid unit give a scale of 4.
                Hexa.transform.GetChild(2).localScale = new Vector3(totalLiquid + totalSolids, totalLiquid + totalSolids, totalLiquid + totalSolids);
                ChangeTerrain();
                ChangeWeather();
                spawnObjects();
            }
            else {
                // With no surface reagents, child 2 collapses to zero scale.
                Hexa.transform.GetChild(2).localScale = new Vector3(0, 0, 0);
            }       

            // The atmosphere is sized even for a planet with no surface; zero gas units hide it.
            changeAtmosphere(totalGas * AtmosphereSize, gasColor);
        }

        /// <summary>
        /// Places a red text label showing its index over every tile.
        /// </summary>
        public void SpawnTexts() {
            Material sharedMaterial = null;

            for (int i = 0; i < Hexa.tiles.Length; i++) {
                int index = i;
                // The GameObject's name doubles as the label text.
                GameObject text = new GameObject(index.ToString());
                TextMesh textMesh = text.AddComponent<TextMesh>();
                textMesh.text = text.name;
                textMesh.alignment = TextAlignment.Center;
                textMesh.anchor = TextAnchor.MiddleCenter;
                textMesh.fontSize = 60;

                Renderer renderer = text.GetComponent<Renderer>();
                if (sharedMaterial == null) { // initiate once instead of searching for the shader every time
                    // renderer.material makes a per-object copy; that copy becomes the one
                    // material every later label shares.
                    sharedMaterial = renderer.material;
                    sharedMaterial.shader = Shader.Find("Hexasphere/Text");
                    sharedMaterial.color = Color.red;
                }
                renderer.sharedMaterial = sharedMaterial;
                float surfaceOffset = 0.6f;
                // Hands the label to the Hexasphere to parent and align on its tile, using the 0.6
                // surface offset.
                Hexa.ParentAndAlignToTile(text, index, 0, false, true, surfaceOffset);

            }
        }

        /// <summary>
        /// Assigns every tile a ground type or the liquid mix in round-robin runs of up to four
        /// consecutive tile ids, so the types interleave around the sphere rather than forming one
        /// block each. Each tile's colour, height and Ingredient are set here and later read by
        /// ChangeWeather and spawnObjects. At least one ground type or liquid name must exist,
        /// which GetPlanetStats checks before calling, because the modulo below divides by the type
        /// count.
        /// </summary>
        public void ChangeTerrain() {
            Hexa.extruded = true;
            int totalNumber = Hexa.tiles.Length;
            List<int> tileCounts = new List<int>();
            int total = 0;
            int types = GroundTypes.Count;
            // The liquid mix counts as one extra type, placed after all the ground types.
            if (LiquidType.Names.Count > 0) {
                types++;
            }
            for (int i = 0; i < types; i++) {
                if (i < GroundTypes.Count) {
                    // The tile quota comes from the integer share, rounded down: 33 percent of 100
                    // tiles gives 33.
                    int number = Mathf.FloorToInt((GroundTypes[i].Percentage * totalNumber) / 100f);
                    tileCounts.Add(number);
                    total += number;
                }
                else {
                    int number = Mathf.FloorToInt((LiquidType.Percentage * totalNumber) / 100f);
                    tileCounts.Add(number);
                    total += number;
                }                
            }

            // A liquid-only planet is drawn transparent, using the blended liquid alpha.
            if (GroundTypes.Count == 0) {
                Hexa.transparent = true;
                Hexa.transparencyTiles = LiquidType.Color.a;
            }

            for (int i = total; i < totalNumber; i++) { // Fix the rounding down making us choose not matching the entire sphere
                // Leftover tiles go one per type, starting at type total % types. With 100 tiles
                // and three quotas of 33, tile 99 adds one to type 0. Floored shares never sum
                // above 100, so afterwards the counts add up to exactly the tile count.
                tileCounts[i % types]++;
            }

            int tileId = 0;
            int index = 0;
            // Visits the types in order, giving each up to 4 consecutive tile ids per visit. A
            // type whose quota is spent is passed over, and the loop ends once every tile id has
            // been assigned.
            do {
                if (index < GroundTypes.Count) {
                    for (int tileInRun = 0; tileInRun < 4; tileInRun++) {
                        if (tileCounts[index] > 0) {
                            Hexa.SetTileColor(tileId, GroundTypes[index].Color);
                            // Solid height is random within that ground type's extrusion range.
                            Hexa.SetTileExtrudeAmount(tileId, Random.Range(GroundTypes[index].MinExtrusion, GroundTypes[index].MaxExtrusion));
                            Hexa.tiles[tileId].Ingredient.Name = GroundTypes[index].Name; // Save which reagents was used here
                            Hexa.tiles[tileId].Ingredient.ReagentState = ReagentState.Solid;
                            tileId++;
                            tileCounts[index]--;
                        }
                        else {
                            break;
                        }
                    }
                }
                else if (index < types) {
                    for (int tileInRun = 0; tileInRun < 4; tileInRun++) {
                        if (tileCounts[index] > 0) {
                            Hexa.SetTileColor(tileId, LiquidType.Color);
                            // All liquid tiles share a fixed extrude amount of 2 and the marker
                            // name LiquidMix, which spawnObjects matches for liquid spawns.
                            Hexa.SetTileExtrudeAmount(tileId, 2);
                            Hexa.tiles[tileId].Ingredient.Name = "LiquidMix"; // Save which reagents was used here
                            Hexa.tiles[tileId].Ingredient.ReagentState = ReagentState.Liquid;
                            tileId++;
                            tileCounts[index]--;
                        }
                        else {
                            break;
                        }
                    }
                }
                index++;
                // Index runs up to types itself, a pass that assigns nothing, before wrapping back
                // to 0.
                if (index > types) {
                    index = 0;
                }
            } while (tileId < totalNumber);
        }

        /// <summary>
        /// Finds the first weather in the database whose temperature matches and whose every listed
        /// solid, liquid and gas is present on this planet, then rolls it once per tile. Later
        /// weathers are never tried once one matches, even if the matching one spawns nowhere.
        /// </summary>
        public void ChangeWeather() {
            List<XMLWeather> weathers = FaunaFloraDBLoader.SINGLETON.WeatherCollection();
            foreach (XMLWeather _weather in weathers) {
                // Enum.Parse throws if TemperatureNeeded is not a TemperatureRange name; a
                // mismatch skips this weather.
                if (Temperature != (TemperatureRange) System.Enum.Parse(typeof(TemperatureRange), _weather.TemperatureNeeded)) {
                    continue;
                }
                bool allRequiremetsAreMet = true;

                List<string> solidsNeeded = new List<string>(_weather.SolidsNeeded);
                // Each needed solid must match a ground type by name; one missing solid rejects
                // the weather.
                foreach (string solid in solidsNeeded) {
                    bool haveSolid = false;
                    foreach (PlanetComponentStat component in GroundTypes) {
                        if (component.Name == solid) {
                            haveSolid = true;
                            break;
                        }
                    }
                    if (!haveSolid) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> liquidsNeeded = new List<string>(_weather.LiquidsNeeded);
                foreach (string liquid in liquidsNeeded) {
                    // Liquids are matched against the names inside the single mix.
                    if (!LiquidType.Names.Contains(liquid)) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> gasesNeeded = new List<string>(_weather.AtmospheresNeeded);
                foreach (string gas in gasesNeeded) {
                    bool haveGas = false;
                    foreach (AtmosphereComponentStat component in GasTypes) {
                        if (component.Name == gas) {
                            haveGas = true;
                            break;
                        }
                    }
                    if (!haveGas) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                foreach (Tile tile in Hexa.tiles) {
                    // Random.Range with ints returns 0 to 99, so a SpawnPercentage of 25 gives
                    // each tile a 25 in 100 chance; 0 never spawns and 100 always does.
                    if (Random.Range(0, 100) < _weather.SpawnPercentage) {
                        GameObject go = Instantiate(FaunaFloraDBLoader.SINGLETON.WeatherPrefab(_weather.PrefabName));
                        Weather weather = go.GetComponent<Weather>();
                        weather.Name = _weather.Name;
                        go.transform.position = Hexa.GetTileCenter(tile.index);
                        go.transform.SetParent(Hexa.transform);
                        // Looking at the planet centre points the object's forward axis into the
                        // ground.
                        go.transform.LookAt(Hexa.transform.position);

                        CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.Discovery, _weather.ID);

                        // Size comes from the distance between vertices 0 and 3 of tile 0, so
                        // every spawn is scaled to one tile's width.
                        float distanceBetweenPoints = Vector3.Distance(Hexa.GetTileVertexPosition(0, 0, false, true), Hexa.GetTileVertexPosition(0, 3, false, true));
                        Vector3 scale = new Vector3(distanceBetweenPoints, distanceBetweenPoints, distanceBetweenPoints);

                        go.transform.localScale = scale;

                        Material material = go.GetComponentInChildren<Renderer>().material;

                        if (material != null) {
                            // Order matters here: the weather copies its tile's colour before the
                            // tile may be repainted, and only solid tiles are repainted.
                            if (weather.TakeGroundColor) {
                                material.color = Hexa.GetTileColor(tile.index);
                            }
                            if (weather.ChangesGroundColor && tile.Ingredient.ReagentState == ReagentState.Solid) {
                                Hexa.SetTileColor(tile.index, weather.ColorGroundTakes);
                            }                        
                        }
                        // Overwritten on each spawn, so spawnObjects sees the last instance; all
                        // of them share the same Name.
                        Weather = weather;

                        XMLPlanetWeather planetWeather = new XMLPlanetWeather
                        {
                            Name = Weather.Name
                        };
                        // Each spawned instance is saved separately under the planet's database
                        // ID.
                        PlayerPlanetDBLoader.SINGLETON.AddWeatherToPlanet(PlanetStats.SINGLETON.DatabaseID, planetWeather);
                    }
                }
                // Returning here limits the planet to the first matching weather.
                return;
            }
        }

        /// <summary>
        /// Spawns plants, then animals, then technologies, and each stage reads the names the
        /// previous one recorded. Animals need their PlantsNeeded among the spawned plants, and
        /// technologies need their AnimalsNeeded among the spawned animals, so the stage order
        /// cannot change. Every candidate rolls once per tile whose Ingredient matches its
        /// SpawnReagent.
        /// </summary>
        void spawnObjects() {
            float distanceBetweenPoints = Vector3.Distance(Hexa.GetTileVertexPosition(0, 0, false, true), Hexa.GetTileVertexPosition(0, 3, false, true));
            Vector3 scale = new Vector3(distanceBetweenPoints, distanceBetweenPoints, distanceBetweenPoints);
            // Decorations are half a tile wide, measured the same way as the weather scale.
            scale *= 0.5f;

            // Gets one entry per spawned plant, so names repeat; later checks only test whether a
            // name is present.
            List<string> spawnedPlants = new List<string>();
            List<XMLPlant> plants = FaunaFloraDBLoader.SINGLETON.PlantCollection();
            foreach (XMLPlant _plant in plants) {
                if (Temperature != (TemperatureRange)System.Enum.Parse(typeof(TemperatureRange), _plant.TemperatureNeeded)) {
                    continue;
                }
                // A WeatherNeeded of None always passes; any other value needs a spawned weather
                // of exactly that name.
                if (Weather == null && _plant.WeatherNeeded != "None" || Weather != null && _plant.WeatherNeeded != "None" && Weather.Name != _plant.WeatherNeeded) {
                    continue;
                }
                bool allRequiremetsAreMet = true;

                List<string> solidsNeeded = new List<string>(_plant.SolidsNeeded);
                foreach (string solid in solidsNeeded) {
                    bool haveSolid = false;
                    foreach (PlanetComponentStat component in GroundTypes) {
                        if (component.Name == solid) {
                            haveSolid = true;
                            break;
                        }
                    }
                    if (!haveSolid) {
                        allRequiremetsAreMet = false;
                        break;
                    }                    
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> liquidsNeeded = new List<string>(_plant.LiquidsNeeded);
                foreach (string liquid in liquidsNeeded) {
                    if (!LiquidType.Names.Contains(liquid)) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> gasesNeeded = new List<string>(_plant.AtmospheresNeeded);
                foreach (string gas in gasesNeeded) {
                    bool haveGas = false;
                    foreach (AtmosphereComponentStat component in GasTypes) {
                        if (component.Name == gas) {
                            haveGas = true;
                            break;
                        }
                    }
                    if (!haveGas) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                foreach (Tile tile in Hexa.tiles) {
                    // Liquid spawners fit any LiquidMix tile; solid spawners need a tile of their
                    // named ground type.
                    if ((_plant.SpawnReagent.State == ReagentState.Liquid && tile.Ingredient.Name == "LiquidMix") ||
                        (_plant.SpawnReagent.State == ReagentState.Solid && tile.Ingredient.Name == _plant.SpawnReagent.Name)) {
                        if (Random.Range(0, 100) < _plant.SpawnPercentage) {
                            GameObject go = Instantiate(FaunaFloraDBLoader.SINGLETON.PlantPrefab(_plant.PrefabName));
                            spawnedPlants.Add(_plant.Name); 
                            go.transform.position = Hexa.GetTileCenter(tile.index);
                            go.transform.SetParent(Hexa.transform);
                            go.transform.LookAt(Hexa.transform.position);                                                      

                            go.transform.localScale = scale;       

                            print(_plant.Name);
                            print(go.GetComponentInChildren<Renderer>() == null);

                            Material material = go.GetComponentInChildren<Renderer>().material;

                            Decoration decoration = go.GetComponent<Decoration>();
                            if (decoration != null && decoration.TakeGroundColor) {
                                // Color subtraction is per channel, alpha included, so the plant
                                // is a shade off its tile's colour.
                                material.color = Hexa.GetTileColor(tile.index) - decoration.ColorDifferenceToApply;
                            }

                            #region Discovery objectives
                            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.Discovery, _plant.ID);
                            #endregion

                            XMLPlanetDecoration planetPlant = new XMLPlanetDecoration
                            {
                                Name = _plant.Name,
                                TileID = tile.index
                            };
                            // Each plant is saved with its tile index under the planet's database
                            // ID.
                            PlayerPlanetDBLoader.SINGLETON.AddPlantToPlanet(PlanetStats.SINGLETON.DatabaseID, planetPlant);
                        }                        
                    }
                }
            }

            // Filled once per spawned animal and read by the technology stage.
            List<string> spawnedAnimals = new List<string>();
            List<XMLAnimal> animals = FaunaFloraDBLoader.SINGLETON.AnimalCollection();
            foreach (XMLAnimal _animal in animals) {
                if (Temperature != (TemperatureRange)System.Enum.Parse(typeof(TemperatureRange), _animal.TemperatureNeeded)) {
                    continue;
                }
                if (Weather == null && _animal.WeatherNeeded != "None" || Weather != null && _animal.WeatherNeeded != "None" && Weather.Name != _animal.WeatherNeeded) {
                    continue;
                }
                bool allRequiremetsAreMet = true;

                List<string> solidsNeeded = new List<string>(_animal.SolidsNeeded);
                foreach (string solid in solidsNeeded) {
                    bool haveSolid = false;
                    foreach (PlanetComponentStat component in GroundTypes) {
                        if (component.Name == solid) {
                            haveSolid = true;
                            break;
                        }
                    }
                    if (!haveSolid) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> liquidsNeeded = new List<string>(_animal.LiquidsNeeded);
                foreach (string liquid in liquidsNeeded) {
                    if (!LiquidType.Names.Contains(liquid)) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> gasesNeeded = new List<string>(_animal.AtmospheresNeeded);
                foreach (string gas in gasesNeeded) {
                    bool haveGas = false;
                    foreach (AtmosphereComponentStat component in GasTypes) {
                        if (component.Name == gas) {
                            haveGas = true;
                            break;
                        }
                    }
                    if (!haveGas) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                // Animals also need every listed plant to have spawned at least once above.
                List<string> plantsNeeded = new List<string>(_animal.PlantsNeeded);
                foreach (string plant in plantsNeeded) {
                    bool havePlant = false;
                    foreach (string spawnedPlant in spawnedPlants) {
                        if (spawnedPlant == plant) {
                            havePlant = true;
                            break;
                        }
                    }
                    if (!havePlant) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                foreach (Tile tile in Hexa.tiles) {
                    if ((_animal.SpawnReagent.State == ReagentState.Liquid && tile.Ingredient.Name == "LiquidMix") ||
                        (_animal.SpawnReagent.State == ReagentState.Solid && tile.Ingredient.Name == _animal.SpawnReagent.Name)) {
                        if (Random.Range(0, 100) < _animal.SpawnPercentage) {
                            print("Spawned a " + _animal.Name);
                            // The animal prefab is looked up by the animal's Name, whereas plants
                            // use PrefabName.
                            GameObject go = Instantiate(FaunaFloraDBLoader.SINGLETON.AnimalPrefab(_animal.Name));
                            spawnedAnimals.Add(_animal.Name);
                            go.transform.position = Hexa.GetTileCenter(tile.index);
                            go.transform.SetParent(Hexa.transform);
                            go.transform.LookAt(Hexa.transform.position);

                            go.transform.localScale = scale;

                            #region Discovery objectives
                            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.Discovery, _animal.ID);
                            #endregion

                            XMLPlanetDecoration planetAnimal = new XMLPlanetDecoration
                            {
                                Name = _animal.Name,
                                TileID = tile.index
                            };
                            PlayerPlanetDBLoader.SINGLETON.AddAnimalToPlanet(PlanetStats.SINGLETON.DatabaseID, planetAnimal);
                        }
                    }
                }
            }
            // Technologies skip the temperature, weather, liquid and gas checks; only solids and
            // spawned animals gate them.
            List<XMLTechnology> technologies = FaunaFloraDBLoader.SINGLETON.TechCollection();
            foreach (XMLTechnology _tech in technologies) {
                bool allRequiremetsAreMet = true;

                List<string> solidsNeeded = new List<string>(_tech.SolidsNeeded);
                foreach (string solid in solidsNeeded) {
                    bool haveSolid = false;
                    foreach (PlanetComponentStat component in GroundTypes) {
                        if (component.Name == solid) {
                            haveSolid = true;
                            break;
                        }
                    }
                    if (!haveSolid) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                List<string> animalsNeeded = new List<string>(_tech.AnimalsNeeded);
                foreach (string animal in animalsNeeded) {
                    bool haveAnimal = false;
                    foreach (string spawnedAnimal in spawnedAnimals) {
                        if (spawnedAnimal == animal) {
                            haveAnimal = true;
                            break;
                        }
                    }
                    if (!haveAnimal) {
                        allRequiremetsAreMet = false;
                        break;
                    }
                }
                if (!allRequiremetsAreMet) {
                    continue;
                }

                foreach (Tile tile in Hexa.tiles) {
                    if ((_tech.SpawnReagent.State == ReagentState.Liquid && tile.Ingredient.Name == "LiquidMix") ||
                        (_tech.SpawnReagent.State == ReagentState.Solid && tile.Ingredient.Name == _tech.SpawnReagent.Name)) {
                        if (Random.Range(0, 100) < _tech.SpawnPercentage) {
                            // Technology prefabs are fetched through AnimalPrefab by name, and
                            // each spawn joins spawnedAnimals, so later technologies in this loop
                            // can require earlier ones.
                            GameObject go = Instantiate(FaunaFloraDBLoader.SINGLETON.AnimalPrefab(_tech.Name));
                            spawnedAnimals.Add(_tech.Name);
                            go.transform.position = Hexa.GetTileCenter(tile.index);
                            go.transform.SetParent(Hexa.transform);
                            go.transform.LookAt(Hexa.transform.position);

                            go.transform.localScale = scale;

                            #region Discovery objectives
                            CheckListDBLoader.SINGLETON.CheckObjectives(ObjectiveType.Discovery, _tech.ID);
                            #endregion

                            XMLPlanetDecoration planetTech = new XMLPlanetDecoration
                            {
                                Name = _tech.Name,
                                TileID = tile.index
                            };
                            PlayerPlanetDBLoader.SINGLETON.AddAnimalToPlanet(PlanetStats.SINGLETON.DatabaseID, planetTech);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Shows the atmosphere shell tinted through the shader's _TintColor and scaled to child
        /// 1's scale plus size on each axis; a size of 0 or less hides it. With child 1 at scale 1
        /// and a size of 0.6, the shell is 1.6.
        /// </summary>
        void changeAtmosphere(float size, Color color) {
            if (size <= 0) {
                Atmosphere.SetActive(false);
            }
            else {
                Atmosphere.SetActive(true);
                Atmosphere.GetComponent<MeshRenderer>().material.SetColor("_TintColor", color);
                Atmosphere.transform.localScale = new Vector3(Hexa.transform.GetChild(1).localScale.x + size, Hexa.transform.GetChild(1).localScale.y + size, Hexa.transform.GetChild(1).localScale.z + size);
            }
        }
    }
}
