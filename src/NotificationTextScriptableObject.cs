/*
 * Style asset for one kind of notification: its tint, its starting screen point (TopCenter unless
 * set) and its lifetime in seconds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Notification", menuName = "ScriptableObjects/Notification", order = 2)]
public class NotificationTextScriptableObject : ScriptableObject 
{
    public Color NotificationColor;

    public ScreenPosition StartPosition = ScreenPosition.TopCenter;

    public float TimeShown;

}
