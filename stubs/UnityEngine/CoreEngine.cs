// Stand-in for the Unity engine's player loop: object registry, lifecycle messages, coroutines,
// Destroy, Instantiate's cloning, scene loading. Unity itself is not here; the console player
// (player/) drives this loop one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int AssetScene = -2, DontDestroyScene = -1, NoScene = -3;
        internal static int objectOrder;
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        static int pendingLoad = -1;
        static AsyncOperation pendingAsync;
        static float fixedTime;
        internal static int activeScene = NoScene;
        internal static int frame;

        /// <summary>Exceptions thrown by game code, reported as Unity's console does, the loop going on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static Action<Exception> OnException = e => Console.Error.WriteLine("Exception: " + e);
        public static bool QuitRequested;
        /// <summary>How many scene loads have happened; a load of the same scene counts too.</summary>
        public static int SceneLoads;

        public static void RegisterScene(int index, string name, Action builder) { scenes[index] = new KeyValuePair<string, Action>(name, builder); }
        internal static string SceneName(int index) { return scenes.TryGetValue(index, out var s) ? s.Key : ""; }

        /// <summary>Runs code that creates objects as a scene or prefab file would: their Awake waits until it ends.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
                foreach (var go in objects.ToArray())
                    if (go.m_transform.parent == null) Activate(go);
        }

        /// <summary>Resets the whole engine, as a new start of the player does.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); destroys.Clear(); scenes.Clear(); Exceptions.Clear();
            Resources.registry.Clear(); PlayerPrefs.Clear(); Input.Reset();
            pendingLoad = -1; pendingAsync = null; activeScene = NoScene; frame = 0; fixedTime = 0; building = 0;
            Time.time = 0; QuitRequested = false; SceneLoads = 0;
        }

        internal static void Register(GameObject go)
        {
            go.sceneId = activeScene;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Objects(bool includeInactive)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && (includeInactive ? go.m_transform.root.gameObject.sceneId != AssetScene : go.activeInHierarchy))
                    yield return go;
        }

        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            var list = new List<Object>();
            foreach (var go in Objects(includeInactive))
            {
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // ---- lifecycle ----

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = m;
            return m;
        }

        internal static void Call(Component c, string name)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            Exceptions.Add(e);
            OnException?.Invoke(e);
        }

        static bool Live(GameObject go) { return building == 0 && go.activeInHierarchy; }

        /// <summary>Awake and OnEnable for the behaviours of an object that is now active, then its active children.</summary>
        static void Activate(GameObject go)
        {
            if (!Live(go)) return;
            foreach (var c in go.components.ToArray())
                if (c is ParticleSystem ps && ps.playOnAwake) ps.Play(false);
                else if (c is Behaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (b.m_enabled && !b.enableCalled && !b.destroyed && go.activeInHierarchy) { b.enableCalled = true; Call(b, "OnEnable"); }
                }
            foreach (var child in go.m_transform.children.ToArray()) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
            coroutines.RemoveAll(r => r.owner.m_go == go);
            foreach (var child in go.m_transform.children.ToArray())
                if (child.gameObject.m_active) Deactivate(child.gameObject);
        }

        internal static void ActivationChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (now == before || building > 0) return;
            if (now) Activate(go); else Deactivate(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && Live(c.m_go))
            {
                b.awoken = true; Call(b, "Awake");
                if (b.m_enabled && !b.destroyed) { b.enableCalled = true; Call(b, "OnEnable"); }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || !b.m_go.activeInHierarchy) return;
            if (b.m_enabled && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable"); }
            else if (!b.m_enabled && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
        }

        internal static void SendMessage(GameObject go, string name)
        {
            // Only parameterless methods on MonoBehaviours are found, and a message that nothing
            // handles is skipped silently. Unity's GameObject.SendMessage, with its default
            // RequireReceiver option, logs an error when there is no receiver.
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour) Call(c, name);
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, then the end of the frame.</summary>
        public static void Frame()
        {
            frame++;
            // Game time moves forward by exactly Time.deltaTime on each frame and comes from the
            // frame count. Unity's Time.time instead follows the real length of each frame.
            Time.time = frame * Time.deltaTime;
            var live = Behaviours();
            foreach (var b in live)
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            live = Behaviours();
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                foreach (var b in live) if (b.started && Runs(b)) Call(b, "FixedUpdate");
            foreach (var b in live) if (b.started && Runs(b)) Call(b, "Update");
            RunCoroutines();
            foreach (var b in Behaviours()) if (b.started && Runs(b)) Call(b, "LateUpdate");
            EndOfFrame();
            Input.EndFrame();
        }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (var go in Objects(false))
                foreach (var c in go.components) if (c is Behaviour b) list.Add(b);
            return list;
        }
        static bool Runs(Behaviour b) { return !b.destroyed && b.awoken && b.m_enabled && b.m_go.activeInHierarchy; }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, startFrame = frame };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e) { Report(e); return false; }
            // Only a WaitForSeconds delays the next step. Any other yielded value resumes the
            // routine on the following frame, and that includes a yielded Coroutine or
            // IEnumerator. Unity runs a yielded IEnumerator as a nested coroutine and waits until
            // a yielded one has finished.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            c.startFrame = frame;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner == null || !c.owner.m_go.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.startFrame == frame || Time.time < c.resumeAt - 1e-5f) continue;
                if (!Step(c)) coroutines.Remove(c);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            // Any Object that is neither a GameObject nor a Component is marked destroyed at once,
            // and t is ignored for it. Unity honours the delay for these objects as well.
            if (obj is GameObject || obj is Component) destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else obj.destroyed = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                if (wasActive) Deactivate(go);
                DestroyTree(go);
                var p = go.m_transform.m_parent;
                if (p != null) p.children.Remove(go.m_transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b)
                {
                    if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.m_go.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.m_transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            coroutines.RemoveAll(r => r.owner.m_go == go);
            objects.Remove(go);
        }

        static void EndOfFrame()
        {
            DueDestroys();
            if (pendingAsync != null)
            {
                // Each end of frame adds 0.3 to progress, capped at 0.9, so a request goes through
                // 0.3, 0.6 and then 0.9 and loads at the end of its third frame. This loop never
                // raises progress to 1, whereas Unity reports 1 once the load is done.
                pendingAsync.progress = Mathf.Min(0.9f, pendingAsync.progress + 0.3f);
                if (pendingAsync.progress >= 0.9f) { pendingLoad = pendingAsync.scene; pendingAsync.done = true; pendingAsync = null; }
            }
            if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; LoadNow(i); DueDestroys(); }
        }

        static void DueDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (d.Key <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.Value); }
        }

        // ---- scenes ----

        internal static void RequestLoad(int index) { pendingLoad = index; }
        internal static AsyncOperation RequestLoadAsync(int index)
        {
            pendingAsync = new AsyncOperation { scene = index };
            return pendingAsync;
        }

        /// <summary>Unloads the active scene's objects and builds scene <paramref name="index"/>.</summary>
        public static void LoadNow(int index)
        {
            if (!scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " is not in the build");
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.m_transform.parent == null && go.sceneId == activeScene) DestroyNow(go);
            destroys.RemoveAll(d => d.Value == null);
            activeScene = index;
            SceneLoads++;
            Build(scenes[index].Value);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.m_go : target as GameObject;
            // Unity's DontDestroyOnLoad only works on root objects, or on components of root
            // objects, and warns for anything else. This stub instead keeps the whole root
            // hierarchy of whatever object it is given.
            if (go != null) go.m_transform.root.m_go.sceneId = DontDestroyScene;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_go;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, o => o, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject clone;
            try
            {
                clone = CloneObject(source, map);
                Func<Object, Object> remap = o => o != null && map.TryGetValue(o, out var n) ? n : o;
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, remap, false);
                clone.name = source.name + "(Clone)";
                var t = clone.m_transform;
                if (parent != null) { t.m_parent = parent; parent.children.Add(t); }
                else if (!place) { t.position = source.m_transform.position; t.rotation = source.m_transform.rotation; }
                if (place) { t.position = position; t.rotation = rotation; }
            }
            finally { building--; }
            if (building == 0) Activate(clone);
            return original is Component oc ? (Object)map[oc] : clone;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.m_transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag; go.layer = source.layer; go.m_active = source.m_active;
            map[source] = go;
            map[source.m_transform] = go.m_transform;
            go.m_transform.CopyLocal(source.m_transform);
            if (source.m_transform is RectTransform sr)
            {
                var r = (RectTransform)go.m_transform;
                r.pivot = sr.pivot; r.sizeDelta = sr.sizeDelta;
            }
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_go = go;
                go.components.Add(n);
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                map[c] = n;
            }
            foreach (var child in source.m_transform.children)
            {
                var cc = CloneObject(child.gameObject, map);
                cc.m_transform.m_parent = go.m_transform;
                go.m_transform.children.Add(cc.m_transform);
            }
            return go;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        static bool Serialized(FieldInfo f, bool all)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (all || f.DeclaringType.Assembly == engineAssembly) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == engineAssembly) return true;
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsSerializable && !typeof(IDictionary).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(object from, object to, Func<Object, Object> remap, bool all)
        {
            for (var t = from.GetType(); t != null && Array.IndexOf(baseTypes, t) < 0 && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, all)) f.SetValue(to, CopyValue(f.GetValue(from), remap, 0));
        }

        static object CopyValue(object v, Func<Object, Object> remap, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || depth > 8) return v;
            if (v is Object o) return remap(o);
            if (v is IEngineCloneable e) return e.EngineClone(remap);
            if (v is Delegate) return v;
            var type = v.GetType();
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), remap, depth + 1), i);
                return copy;
            }
            if (v is IDictionary d)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry en in d) copy[en.Key] = CopyValue(en.Value, remap, depth + 1);
                return copy;
            }
            if (v is IList l && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var x in l) copy.Add(CopyValue(x, remap, depth + 1));
                return copy;
            }
            if (!type.IsValueType && !type.IsSerializable && type.Assembly != engineAssembly) return v;
            var n = type.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            // Every instance field of a nested value is copied here, including private fields that
            // are not marked SerializeField. Unity's Instantiate copies only serialized fields, so
            // in Unity those private fields come out at their defaults.
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(n, CopyValue(f.GetValue(v), remap, depth + 1));
            return n;
        }

        /// <summary>Gives null serialized List, array and [Serializable] class fields an empty instance, as Unity's serializer does.</summary>
        internal static void InitSerializedFields(object target, int depth = 0)
        {
            if (depth > 4) return;
            for (var t = target.GetType(); t != null && t.Assembly != engineAssembly && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f, false) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || ft.IsInterface) continue;
                    else if (ft.IsClass && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var v = Activator.CreateInstance(ft);
                        f.SetValue(target, v);
                        InitSerializedFields(v, depth + 1);
                    }
                }
        }
    }
}
