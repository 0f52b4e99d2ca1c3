/*
 * Each time the object is enabled, plays the animator's "SettingsRotation" state and sets its
 * SpeedFactor parameter to AnimSpeed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimChangeSpeed : MonoBehaviour
{
    public float AnimSpeed;

    private void OnEnable()
    {
        Animator ColorPickerAnim = gameObject.GetComponent<Animator>();
        ColorPickerAnim.Play("SettingsRotation");
        ColorPickerAnim.SetFloat("SpeedFactor", AnimSpeed);
    }
}
