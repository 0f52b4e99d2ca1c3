/*
 * A UI Text that jumps to one of nine screen points named by its style asset, then rises and fades
 * each frame until it is destroyed after TimeShown seconds. Create must run after ScriptableObject
 * is assigned, and Update reads that asset on every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotificationText : Text
{
    public Transform Self;
    public NotificationTextScriptableObject ScriptableObject;

    public void Create()
    {
        switch (ScriptableObject.StartPosition)
        {
            case ScreenPosition.TopLeft:
                // Screen sizes are integers, so the quarter points truncate: at 1366x768, TopLeft
                // lands at (341, 576).
                Self.position = new Vector3(Screen.width / 4, Screen.height * 3 / 4, 0);
                break;
            case ScreenPosition.MiddleLeft:
                Self.position = new Vector3(Screen.width / 4, Screen.height / 2, 0);
                break;
            case ScreenPosition.BottomLeft:
                Self.position = new Vector3(Screen.width / 4, Screen.height / 4, 0);
                break;
            case ScreenPosition.TopCenter:
                Self.position = new Vector3(Screen.width / 2, Screen.height * 3 / 4, 0);
                break;
            case ScreenPosition.MiddleCenter:
                Self.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                break;
            case ScreenPosition.BottomCenter:
                Self.position = new Vector3(Screen.width / 2, Screen.height / 4, 0);
                break;
            case ScreenPosition.TopRight:
                Self.position = new Vector3(Screen.width * 3 / 4, Screen.height * 3 / 4, 0);
                break;
            case ScreenPosition.MiddleRight:
                Self.position = new Vector3(Screen.width * 3 / 4, Screen.height / 2, 0);
                break;
            case ScreenPosition.BottomRight:
                Self.position = new Vector3(Screen.width * 3 / 4, Screen.height / 4, 0);
                break;
        }
        // With no default case, an unlisted position keeps the spawn position. Destruction follows
        // TimeShown seconds after Create whether or not the text has faded.
        Destroy(gameObject, ScriptableObject.TimeShown);
    }

    protected override void Awake()
    {
        base.Awake();
        if (Self == null)
        {
            Self = transform;
        }
    }

    private void Update()
    {
        Self.position += Vector3.up * 100f * Time.deltaTime;
        // RGB comes from the asset, but alpha starts from the prefab's own value and falls by one
        // per second, so a fully opaque text reaches zero in about a second.
        color = new Color(ScriptableObject.NotificationColor.r, ScriptableObject.NotificationColor.g, ScriptableObject.NotificationColor.b, color.a - Time.deltaTime);
    }
}
