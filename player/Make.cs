using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Small builders for the scene and prefab objects: what Unity's scene and prefab files would
/// hold, made in code, without visuals.
/// </summary>
public static class Make
{
    /// <summary>A 3D object at a local position under <paramref name="parent"/>.</summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A UI object; its position is in screen pixels.</summary>
    public static GameObject UI(string name, Transform parent = null, float x = 960, float y = 540)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = UI(name, parent, parent.position.x, parent.position.y).AddComponent<Text>();
        t.text = text;
        t.font = Resources.Load<Font>("Fonts/NormalFont");
        return t;
    }

    public static Image Image(string name, Transform parent, bool withText = false)
    {
        var image = UI(name, parent, parent.position.x, parent.position.y).AddComponent<Image>();
        if (withText) Text("Text", image.transform);
        return image;
    }

    /// <summary>A button (Image, Button, a Text child) whose click calls <paramref name="method"/> on <paramref name="target"/>.</summary>
    public static Button Button(string name, Transform parent, Object target = null, string method = null, params object[] args)
    {
        var go = UI(name, parent, parent.position.x, parent.position.y);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        Text("Text", go.transform, name.ToUpper());
        if (method != null) b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    public static Toggle Toggle(string name, Transform parent, Object target = null, string method = null)
    {
        var go = UI(name, parent, parent.position.x, parent.position.y);
        go.AddComponent<Image>();
        var t = go.AddComponent<Toggle>();
        Text("Label", go.transform, name.ToUpper());
        if (method != null) t.onValueChanged.AddPersistentListener(target, method);
        return t;
    }

    /// <summary>Adds a listener as the inspector would: to a button's click, a toggle's change or a field's end of edit.</summary>
    public static void On(Component c, Object target, string method, params object[] args)
    {
        if (c is Button b) b.onClick.AddPersistentListener(target, method, args);
        else if (c is Toggle t) t.onValueChanged.AddPersistentListener(target, method, args);
        else if (c is InputField f) f.onEndEdit.AddPersistentListener(target, method, args);
    }

    /// <summary>
    /// Fills every null public field of <paramref name="c"/> that names a scene object with a new
    /// child named after the field: a UI object for UI types, a plain object otherwise.
    /// </summary>
    public static T Wire<T>(T c, bool ui = true) where T : Component
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = f.FieldType;
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) continue;
            if (f.GetValue(c) as Object != null || type.IsAbstract && type != typeof(Graphic)) continue;
            f.SetValue(c, Part(f.Name, c.transform, type, ui));
        }
        return c;
    }

    /// <summary>A child object named <paramref name="name"/> holding a component of <paramref name="type"/> (or the object itself).</summary>
    public static object Part(string name, Transform parent, Type type, bool ui = true)
    {
        bool isUI = ui || typeof(UIBehaviour).IsAssignableFrom(type) || type == typeof(RectTransform);
        if (type == typeof(Button)) return Button(name, parent);
        if (type == typeof(Toggle)) return Toggle(name, parent);
        var go = isUI ? UI(name, parent, parent.position.x, parent.position.y) : Obj(name, parent);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
        if (type == typeof(InputField) || typeof(InputField).IsAssignableFrom(type)) Text("Text", go.transform);
        return go.AddComponent(type);
    }
}
