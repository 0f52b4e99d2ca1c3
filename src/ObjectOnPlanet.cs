/*
 * On start, tints the Atmosphere material with a random colour at alpha 0.03. It places ten copies
 * of Prefabs on this object's surface, parented to it and facing outward. It also adds up reagent
 * counts from PlanetStats. Each frame, a left or right click whose ray hits a collider tagged
 * ClickableOnPlanet gives DiscoveredItemMat to every child named PrefabPine.
 */
using UnityEngine;

public class ObjectOnPlanet : MonoBehaviour
{
    public GameObject Prefabs;
    [HideInInspector]
    public Transform Self;
    public Material DiscoveredItemMat;

    private RaycastHit hitOnclickable;

    public GameObject Atmosphere;

    // Start is called before the first frame update
    void Start()
    {
        Self = this.GetComponent<Transform>();

        Color color = new Color(Random.value, Random.value, Random.value, 0.03f);

        // Reading .material gives this renderer its own material instance, so the tint does not
        // change the shared asset.
        Atmosphere.GetComponent<MeshRenderer>().material.SetColor("_TintColor", color);

        for (int i = 0; i < 10; i++)
        {
            // Random.Range with ints returns -360 to 359 on each axis. Normalizing gives a
            // direction, or a zero vector if all three are 0, which puts that copy at the centre.
            Vector3 direction = new Vector3(Random.Range(-360, 360), Random.Range(-360, 360), Random.Range(-360, 360)).normalized;
            // Offset along direction by half this object's scale plus half the prefab's: scale 10
            // and prefab scale 1 put each copy 5.5 units from the centre.
            Vector3 PrefabPosition = new Vector3(Self.position.x + Self.localScale.x * 0.5f * direction.x + Prefabs.transform.localScale.x * 0.5f * direction.x,
                                                 Self.position.y + Self.localScale.y * 0.5f * direction.y + Prefabs.transform.localScale.y * 0.5f * direction.y,
                                                 Self.position.z + Self.localScale.z * 0.5f * direction.z + Prefabs.transform.localScale.z * 0.5f * direction.z);

            GameObject NewPrefab = Instantiate(Prefabs, PrefabPosition, new Quaternion());

            // ChangeAfterClick finds the spawned copies by this name.
            NewPrefab.name = "PrefabPine";
            NewPrefab.transform.parent = Self;
            NewPrefab.transform.LookAt(Self.position);
            // LookAt points the copy at the centre; flipping 180 degrees about x then turns it
            // outward.
            NewPrefab.transform.Rotate(new Vector3(-180, 0, 0));
        }

        int solids = 0;
        int liquids = 0;
        int gases = 0;

        foreach(StructBakingReagent solid in PlanetStats.SINGLETON.Solids)
        {
            solids += solid.NumberOfReagents;
        }
        foreach(StructBakingReagent liquid in PlanetStats.SINGLETON.Liquids)
        {
            liquids += liquid.NumberOfReagents;
        }
        foreach(StructBakingReagent gas in PlanetStats.SINGLETON.Gases)
        {
            gases += gas.NumberOfReagents;
        }
    }

    // Update is called once per frame
    void Update()
    {
        OnclickOnObject();
    }

    private void OnclickOnObject()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            Ray rayOnclickable = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(rayOnclickable, out hitOnclickable))
            {
                if (hitOnclickable.collider.tag == "ClickableOnPlanet")
                {
                    ChangeAfterClick();
                }
            }
        }
    }

    private void ChangeAfterClick()
    {
        // The hit object needs a MeshRenderer; only its material is checked, and the recolouring
        // below applies to the spawned copies.
        MeshRenderer mesh = hitOnclickable.collider.gameObject.GetComponent<MeshRenderer>();

        if (mesh.material != DiscoveredItemMat)
        {
            // Enumerating a Transform visits only direct children, which is where the copies were
            // parented.
            foreach (Transform child in transform)
            {
                if (child.name == "PrefabPine")
                {
                    // GetComponentInChildren also checks the child itself before its descendants.
                    child.gameObject.GetComponentInChildren<MeshRenderer>().material = DiscoveredItemMat;
                }
            }
        }
    }
}
