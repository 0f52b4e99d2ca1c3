// Stand-in for the Unity engine: Time, Input, Screen, PlayerPrefs, Application, Debug, Cursor,
// scenes, Resources, plain assets and the inspector attributes. Unity itself is not here; the
// console player sets the input and registers the scenes and prefab templates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// This is fixed at one sixtieth of a second in this stub, whereas Unity measures each
        /// frame's real duration.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public enum KeyCode
    {
        None, Space, Escape,
        A, G, I, O, R,
        Alpha0, Alpha1, Alpha2, Alpha3,
        Keypad1, Keypad2, Keypad3, Keypad6,
        KeypadPlus, KeypadMinus
    }

    /// <summary>Input as the player sets it: Down/Up and keys last one frame, held buttons until released.</summary>
    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static float scroll;

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Every axis name but the scroll wheel gives 0 in this stub, whereas Unity reads the axes
        /// set in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }

        public static void Press(int button) { if (!held[button]) { held[button] = true; down[button] = true; } }
        public static void Release(int button) { if (held[button]) { held[button] = false; up[button] = true; } }
        public static void Key(KeyCode key) { keys.Add(key); }
        public static void Scroll(float delta) { scroll = delta; }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keys.Clear();
            scroll = 0;
        }
        internal static void Reset() { EndFrame(); for (int i = 0; i < 3; i++) held[i] = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 in this stub, whereas Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>Kept in memory, and in a file once the player names one: read then, written on each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null) System.IO.File.WriteAllLines(file, values.Select(p => p.Key + " " + p.Value));
        }
        internal static void Clear() { values.Clear(); file = null; }

        public static void KeepIn(string path)
        {
            file = path;
            if (!System.IO.File.Exists(path)) return;
            foreach (var line in System.IO.File.ReadAllLines(path))
            {
                var pair = line.Split(' ');
                values[pair[0]] = int.Parse(pair[1]);
            }
        }
    }

    public static class Application
    {
        public static string dataPath { get; set; } = "";
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        /// <summary>Log lines go to standard error, apart from what the player prints.</summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        /// <summary>The texture last given to SetCursor (null: the system cursor).</summary>
        public static Texture2D current { get; private set; }
        /// <summary>
        /// The hotspot and cursor mode are ignored in this stub, whereas Unity uses them to place
        /// and draw the cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal int scene;
        internal bool done;
        public float progress { get; internal set; }
        public bool isDone { get { return done; } }
    }

    /// <summary>Prefab templates and assets the player registers, looked up by path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        /// <summary>Registers a template: a GameObject leaves every scene and is never awake.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) go.sceneId = Engine.AssetScene;
            registry[path] = asset;
        }

        public static Object Load(string path) { return registry.TryGetValue(path, out var o) ? o : null; }
        public static T Load<T>(string path) where T : Object
        {
            if (registry.TryGetValue(path, out var o)) return o as T;
            // For a Sprite path that is not registered, this stub makes and registers a new empty
            // Sprite, whereas Unity's Resources.Load returns null when no asset is found.
            if (typeof(T) != typeof(Sprite)) return null;
            var s = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
            registry[path] = s;
            return (T)(Object)s;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var all = Engine.FindAll(type, true);
            var array = Array.CreateInstance(type, all.Count);
            for (int i = 0; i < all.Count; i++) array.SetValue(all[i], i);
            return (Object[])array;
        }
    }

    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class Sprite : Object { }
    public sealed class Font : Object { }
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held in this stub, whereas Unity's RequireComponent also has
        /// constructors taking two and three types.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int index;
        internal Scene(int index) { this.index = index; }
        public string name { get { return Engine.SceneName(index); } }
        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoadAsync(sceneBuildIndex); }
    }
}
