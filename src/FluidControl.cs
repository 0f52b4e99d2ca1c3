/*
 * Animates one liquid layer by easing the material's _FillAmount shader float toward Amount.
 * ChangeProportion maps a 0–1 fraction onto the MinAmount–MaxAmount range. It then starts
 * FillMixer (with the pouring particles) when the shader value must go down, or EmptyMixer when it
 * must go up. Both coroutines step by 0.1 per frame and snap to the target when close. EmptyMixer
 * also removes and destroys the layer once it rests at MinAmount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FluidControl : MonoBehaviour
{
    public MeshRenderer MeshRenderer;
    public BakingReagent CorrespondingReagent;
    /// <summary>
    /// With these defaults MaxAmount is below MinAmount, so a fuller layer has a smaller
    /// _FillAmount.
    /// </summary>
    public float Amount = 7.1f;
    public float MaxAmount = -4.1f;
    public float MinAmount = 5.1f;

    private void Awake()
    {
        if (MeshRenderer == null)
        {
            MeshRenderer = GetComponent<MeshRenderer>();
        }
    }
    public void ChangeProportion(float percent)
    {
        // Linear map from fraction to shader value. Example: percent 0.5 gives 0.5 × (−4.1 − 5.1)
        // + 5.1 = 0.5, and percent 0 gives exactly MinAmount.
        Amount = (percent * (MaxAmount - MinAmount)) + MinAmount;
        if (MeshRenderer.material.GetFloat("_FillAmount") > Amount)
        {
            StartCoroutine(FillMixer(false));
            FluidManager.SINGLETON.LiquidFlow.Play();
        }
        if (MeshRenderer.material.GetFloat("_FillAmount") < Amount)
        {
            StartCoroutine(EmptyMixer());
        }
    }

    public IEnumerator FillMixer(bool hasToWait)
    {
        float timeToWait = 0;
        if (hasToWait)
        {
            timeToWait += 0.1f;
        }
        yield return new WaitForSeconds(timeToWait);
        bool smoothChange = true;
        do
        {
            // Moves 0.1 toward Amount per step and assigns Amount exactly once within 0.1. Going
            // from 5.1 to 0.5 therefore takes about 46 steps.
            if (MeshRenderer.material.GetFloat("_FillAmount") - 0.1f > Amount)
            {
                MeshRenderer.material.SetFloat("_FillAmount", MeshRenderer.material.GetFloat("_FillAmount") - 0.1f);
            }
            else if (MeshRenderer.material.GetFloat("_FillAmount") + 0.1f < Amount)
            {
                MeshRenderer.material.SetFloat("_FillAmount", MeshRenderer.material.GetFloat("_FillAmount") + 0.1f);
            }
            else
            {
                MeshRenderer.material.SetFloat("_FillAmount", Amount);
                smoothChange = false;
            }
            // Waits roughly one frame's duration between steps, so the speed is about 0.1 per
            // frame.
            yield return new WaitForSeconds(Time.deltaTime);
        } while (smoothChange);
    }

    public IEnumerator EmptyMixer()
    {
        bool smoothChange = true;
        do
        {
            if (MeshRenderer.material.GetFloat("_FillAmount") - 0.1f > Amount)
            {
                MeshRenderer.material.SetFloat("_FillAmount", MeshRenderer.material.GetFloat("_FillAmount") - 0.1f);
            }
            else if (MeshRenderer.material.GetFloat("_FillAmount") + 0.1f < Amount)
            {
                MeshRenderer.material.SetFloat("_FillAmount", MeshRenderer.material.GetFloat("_FillAmount") + 0.1f);
            }
            else
            {
                MeshRenderer.material.SetFloat("_FillAmount", Amount);
                smoothChange = false;
            }
            yield return new WaitForSeconds(Time.deltaTime);
        } while (smoothChange);
        // Exact comparison works because the loop above assigns Amount itself, and percent 0
        // yields exactly MinAmount.
        if (MeshRenderer.material.GetFloat("_FillAmount") == MinAmount)
        {
            FluidManager.SINGLETON.FluidControls.Remove(this);
            Destroy(gameObject);
        }
    }

    public void ChangeColor()
    {
        // Alpha is forced to 1. The top and foam colors are the reagent color blended halfway to
        // white.
        var color = CorrespondingReagent.Colour;
        color.a = 1;

        MeshRenderer.material.SetColor("_Tint", color);
        MeshRenderer.material.SetColor("_TopColor", Color.Lerp(color, Color.white, 0.5f));
        MeshRenderer.material.SetColor("_FoamColor", Color.Lerp(color, Color.white, 0.5f));
    }
}
