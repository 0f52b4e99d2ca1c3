/*
 * An editable planet label built on InputField. Each frame it follows PlanetToFollow and drags the
 * field's caret object along with it. Its Image shows on hover or while focused, and its active
 * state mirrors the global name toggle. Finishing an edit sends the uppercased name with ID to
 * PlayerPlanetDBLoader. It subscribes to the toggle in Start and leaves it in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OrbitingName : InputField, IPointerEnterHandler, IPointerExitHandler
{
    public int ID;
    public RectTransform Self;

    public Transform PlanetToFollow;

    public Transform Caret;

    public Image Image;

    protected override void Awake()
    {
        base.Awake();
        if (Self == null)
        {
            Self = GetComponent<RectTransform>();
        }
    }

    protected override void Start()
    {
        base.Start();
        if (NameToggleScript.SINGLETON != null)
        {
            NameToggleScript.SINGLETON.OnNameToggle.AddListener(onNameToggle);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // A destroyed label leaves the toggle, which would otherwise still call it.
        if (NameToggleScript.SINGLETON != null)
        {
            NameToggleScript.SINGLETON.OnNameToggle.RemoveListener(onNameToggle);
        }
    }

    void Update()
    {
        if (PlanetToFollow != null)
        {
            // X and Z follow the planet's world position, but Y is the planet's local Y scale plus
            // half the label height: a scale of 5 and a height of 30 give 20.
            Self.position = new Vector3(PlanetToFollow.position.x, PlanetToFollow.localScale.y + Self.sizeDelta.y / 2, PlanetToFollow.position.z);

            if (Caret == null)
            {
                // Searches the parent for the caret by name on each frame until one is found.
                // After that, only its position is updated.
                Caret = Self.parent.Find(gameObject.name + " Input Caret") as RectTransform;
                if(Caret != null)
                {
                    Caret.name = name + " InputCaret";
                }
            }
            else
            {
                Caret.position = Self.position;
            }
        }
    }

    private void onNameToggle()
    {
        // A deactivated label stays subscribed, so switching the toggle back on reactivates it.
        gameObject.SetActive(NameToggleScript.SINGLETON.Toggle.isOn);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        Image.gameObject.SetActive(true);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        // Keeps the Image visible after the pointer leaves while the field is still being edited.
        if (!isFocused)
        {
            Image.gameObject.SetActive(false);
        }
    }

    public void OnEndIt()
    {
        text = text.ToUpper();
        PlayerPlanetDBLoader.SINGLETON.ChangeName(this.text, ID);
        Image.gameObject.SetActive(false);
    }

}
