using UnityEngine;
using UnityEngine.UI;

public class UISlotMixer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       // Shows 2 until a MixerSlots value has been saved.
       GetComponentInChildren<Text>().text = "MAX NUMBER OF INGREDIENTS: " + PlayerPrefs.GetInt("MixerSlots", 2);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
