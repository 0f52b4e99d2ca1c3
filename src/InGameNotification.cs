/*
 * Spawns floating notification texts in error, normal and reward styles through a static instance.
 * Each call instantiates TextPrefab, sets its text and style asset, parents it and then calls
 * Create, which reads that style.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameNotification : MonoBehaviour
{
    public static InGameNotification SINGLETON;

    public GameObject TextPrefab;

    public NotificationTextScriptableObject ErrorNotificationPrefab;

    public NotificationTextScriptableObject NormalNotificationPrefab;

    public NotificationTextScriptableObject RewardNotificationPrefab;

    public void Awake()
    {
        // The first instance to wake becomes SINGLETON. Later ones remove only this component and
        // leave their GameObject alive.
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
        else
        {
            Destroy(this);
        }
    }

    public void ShowErrorNotification(string stringToShow)
    {
        NotificationText NT = Instantiate(TextPrefab).GetComponent<NotificationText>();
        NT.text = stringToShow;
        NT.ScriptableObject = ErrorNotificationPrefab;
        // Needs ObjectiveButtonHandler.SINGLETON to exist. The text is placed under that handler's
        // parent, beside it.
        NT.transform.SetParent(ObjectiveButtonHandler.SINGLETON.transform.parent);
        NT.Create();
    }

    public void ShowNotification(string stringToShow)
    {
        NotificationText NT = Instantiate(SINGLETON.TextPrefab).GetComponent<NotificationText>();
        NT.text = stringToShow;
        NT.ScriptableObject = NormalNotificationPrefab;
        NT.transform.SetParent(ObjectiveButtonHandler.SINGLETON.transform.parent);
        NT.Create();
    }

    public void ShowRewardNotification(string stringToShow)
    {
        NotificationText NT = Instantiate(SINGLETON.TextPrefab).GetComponent<NotificationText>();
        NT.text = stringToShow;
        NT.ScriptableObject = RewardNotificationPrefab;
        NT.transform.SetParent(ObjectiveButtonHandler.SINGLETON.transform.parent);
        NT.Create();
    }
}
