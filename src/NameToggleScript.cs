/*
 * Saves the orbit-name toggle under "OrbitNamesOn" and broadcasts every change through
 * OnNameToggle. The saved value is applied 0.1 seconds after Start, so listeners added during
 * other objects' Start already receive that first Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NameToggleScript : MonoBehaviour
{
    public static NameToggleScript SINGLETON;

    public Toggle Toggle;
    public UnityEvent OnNameToggle;

    private void Awake()
    {
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
        if (Toggle == null)
        {
            Toggle = GetComponent<Toggle>();
        }
    }

    private void Start()
    {
        StartCoroutine(LateStart(0.1f));
    }

    private IEnumerator LateStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Toggle.isOn = PlayerPrefs.GetInt("OrbitNamesOn", 1) == 0 ? false : true;
        OnToggleClick();
    }

    public void OnToggleClick()
    {
        PlayerPrefs.SetInt("OrbitNamesOn", Toggle.isOn ? 1 : 0);
        OnNameToggle.Invoke();
    }

    private void OnDestroy()
    {
        // RemoveAllListeners clears only listeners added from code; the ones wired in the
        // Inspector remain.
        OnNameToggle.RemoveAllListeners();
    }
}
