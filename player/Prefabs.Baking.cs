using UnityEngine;

/// <summary>
/// The prefabs of phases 2 and 3: the dough the mixer makes and a liquid layer of the mixer.
/// </summary>
public static partial class Prefabs
{
    static partial void Baking()
    {
        // The dough: SelectIngredientToBakeButtonHandler adds its tag, collider and scripts.
        var dough = Make.Obj("Dough");
        dough.transform.localScale = Vector3.one * 2;
        dough.Add<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Dough" };
        dough.Add<Animator>();
        Resources.Register("Prefabs/Baking/Dough", dough);

        // A liquid layer: its shader's _FillAmount starts empty (MinAmount) and falls as it fills.
        var liquid = Make.Obj("Liquid");
        var renderer = liquid.Add<MeshRenderer>();
        var fluid = liquid.Add<FluidControl>();
        renderer.sharedMaterial = new Material((Shader)null) { name = "Liquid" };
        renderer.sharedMaterial.SetFloat("_FillAmount", fluid.MinAmount);
        fluid.MeshRenderer = renderer;
        Resources.Register("Prefabs/Baking/Liquid", liquid);
    }
}
