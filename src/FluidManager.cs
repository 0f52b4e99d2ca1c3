/*
 * Keeps FluidControl layers in step with SelectedReagents by index. Start collects the layers
 * already under this object. AddNewReagent appends a reagent and spawns a new layer for it.
 * OnProportionChange pairs layer i with reagent i and gives each layer the running sum of fill
 * fractions, so the layers stack. RemoveFluidControl finds a layer by its generated name and
 * destroys it one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FluidManager : MonoBehaviour {

    public static FluidManager SINGLETON;
    public Transform Self;
    public GameObject LiquidPrefab;
    public ParticleSystem LiquidFlow;
    public List<BakingReagent> SelectedReagents;
    public List<FluidControl> FluidControls = new List<FluidControl>();

    private void Awake()
    {
        // The first instance to wake keeps the singleton; later ones do not replace it.
        if(SINGLETON == null)
        {
            SINGLETON = this;
        }

        if (Self == null)
        {
            Self = transform;
        }
    }

    void Start() {
        foreach (Transform layer in transform) {
            if(layer.GetComponentInChildren<FluidControl>() != null) {
                FluidControls.Add(layer.GetComponentInChildren<FluidControl>());
            }
        }
    }

    public void AddNewReagent(BakingReagent newIngredient)
    {
        SelectedReagents.Add(newIngredient);

        var newFluidControl = Instantiate(LiquidPrefab).GetComponent<FluidControl>();
        // The " LiquidControl" suffix is what RemoveFluidControl matches against.
        newFluidControl.name = newIngredient.Name + " LiquidControl";
        newFluidControl.transform.SetParent(Self);
        newFluidControl.transform.localPosition = new Vector3(0.0f, 2.2096f, 0.0f);
        // Each new layer is 1% narrower per reagent. Example: when the third reagent is added, x
        // and z scale are 0.97.
        newFluidControl.transform.localScale = new Vector3(1.0f - 0.01f * SelectedReagents.Count, 1.0f, 1.0f - 0.01f * SelectedReagents.Count);

        FluidControls.Add(newFluidControl);
    }

    public void RemoveFluidControl(string Name)
    {
        FluidControl search = null;

        // If several layers share the name, the last one wins. With no match, search stays null
        // and is passed on as is.
        foreach (FluidControl control in FluidControls)
        {
            if (control.name == Name + " LiquidControl")
            {
                search = control;
            }
        }
        StartCoroutine(DestroyFluidControl(search));
    }

    public void OnProportionChange()
    {
        // Capacity is the mixer slot count (default 2) times BakingReagent.MAXITEMS.
        var capacity = PlayerPrefs.GetInt("MixerSlots", 2) * BakingReagent.MAXITEMS;
        float percentSum = 0;
        float lastPercentSum = 0;
        for (int i = 0; i < FluidControls.Count; i++)
        {
            if (i < SelectedReagents.Count)
            {
                // Cumulative share of capacity. Example: capacity 20 with reagents of 4 and 6
                // items gives layer 0 the value 0.2 and layer 1 the value 0.5.
                percentSum += (float)SelectedReagents[i].NumberOfItems / capacity;
                FluidControls[i].CorrespondingReagent = SelectedReagents[i];
                FluidControls[i].ChangeColor();
            }
            else
            {
                print(FluidControls[i].name);
            }
            // When the sum did not grow (a reagent with zero items, or a layer past the reagent
            // count), the layer gets 90% of the running sum instead.
            if (percentSum > lastPercentSum)
            {
                FluidControls[i].ChangeProportion(percentSum);
            }
            else
            {
                FluidControls[i].ChangeProportion(percentSum * 0.9f);
            }
            lastPercentSum = percentSum;
        }
    }

    private IEnumerator DestroyFluidControl(FluidControl FControl)
    {
        // Removal waits one second before the layer leaves the list and is destroyed.
        yield return new WaitForSeconds(1.0f);
        FluidControls.Remove(FControl);
        Destroy(FControl.gameObject);
    }
}
