/*
 * Tints a UI toggle's normal colour to match its state: when on, it restores the colour captured
 * at Start; when off, it applies UntoggledColor. ChangeColor edits the cached ColorBlock on each
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingsToggleColor : MonoBehaviour
{
    public Toggle Toggle;
    public Color UntoggledColor;

    private Color originalColor;
    private ColorBlock colorBlock;

    void Awake()
    {
        if (Toggle == null)
        {
            Toggle = GetComponent<Toggle>();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Cached at Start, after Awake has filled Toggle, so that ChangeColor can later restore
        // the original normal colour.
        colorBlock =  Toggle.colors;
        originalColor = colorBlock.normalColor;
        ChangeColor();
    }

    public void ChangeColor()
    {
        if (Toggle.isOn)
        {
            colorBlock.normalColor = originalColor;
        }
        else
        {
            colorBlock.normalColor = UntoggledColor;
        }
        // ColorBlock is a struct, so the edited copy has to be assigned back before it takes
        // effect.
        Toggle.colors = colorBlock;
    }
}
