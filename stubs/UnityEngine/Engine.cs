// Stand-in for the Unity engine: its player loop, and the host's side (Host) that Unity's player
// does, for the example and the tests to call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: what Unity's player does. Not called by the game's scripts.</summary>
    public static class Host
    {
        public static string SceneName => Engine.sceneName;
        /// <summary>The scene's objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => Engine.objects;

        public static void Register(string scene, Action build) => Engine.builders[scene] = build;

        /// <summary>Destroys the scene's objects and builds the named scene.</summary>
        public static void Load(string scene) => Engine.Load(scene);

        /// <summary>A prefab: kept outside the scene, not found and not run until instantiated.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (var g in Engine.Subtree(prefab)) g.inScene = false;
            return prefab;
        }

        public static void Frame() => Engine.Frame();

        /// <summary>Frames, 50 to a second of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 50); i > 0; i--) Engine.Frame();
        }

        /// <summary>Physics: the two objects' colliders start touching.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            if (!Engine.Touchable(a) || !Engine.Touchable(b)) return;
            Engine.touching.Add((a, b));
            Engine.Trigger("OnTriggerEnter", a, b);
        }

        /// <summary>Physics: the two objects' colliders stop touching.</summary>
        public static void Part(GameObject a, GameObject b)
        {
            if (Engine.touching.RemoveAll(p => p == (a, b) || p == (b, a)) > 0 && Engine.Touchable(a) && Engine.Touchable(b))
                Engine.Trigger("OnTriggerExit", a, b);
        }

        /// <summary>Camera: the object's renderer comes into or leaves view.</summary>
        public static void Seen(GameObject g, bool visible)
        {
            var r = g.GetComponent<Renderer>();
            if (r == null || r.isVisible == visible) return;
            r.isVisible = visible;
            Engine.Message(g, visible ? "OnBecameVisible" : "OnBecameInvisible");
        }

        /// <summary>A key held for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.held.Add(key);
            Engine.Frame();
            Input.held.Remove(key);
        }
    }

    static class Engine
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(GameObject, GameObject)> touching = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string sceneName, pendingScene;
        internal static double time, realtime;
        static int frameCount;
        static bool building;
        const double Epsilon = 1e-4;

        internal static void Load(string scene)
        {
            if (!builders.TryGetValue(scene, out var build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded: no such scene");
                return;
            }
            foreach (var g in objects) Destroyed(g);
            Refresh(objects.ToArray());
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            toDestroy.Clear();
            sceneName = scene;
            building = true;
            try { build(); } finally { building = false; }
            Refresh(objects.ToArray());
        }

        internal static void Frame()
        {
            frameCount++;
            // Every frame lasts 0.02 seconds here, so deltaTime is always 0.02 times timeScale,
            // unlike Unity, where it is the measured length of the frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            realtime += 0.02;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in Live().Where(b => !b.started && b.enabled))
                    if (b.live) { b.started = any = true; Send(b, "Start"); }
            }
            foreach (var (a, b) in touching.ToArray())
                if (Touchable(a) && Touchable(b)) Trigger("OnTriggerStay", a, b);
            foreach (var b in Live()) if (b.live && b.started && b.enabled) Send(b, "Update");
            foreach (var p in invokes.Where(p => time >= p.at - Epsilon).ToArray())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed) Send(p.owner, p.method);
            }
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.frame < frameCount && (c.realtime ? realtime : time) >= c.until - Epsilon) Step(c);
            foreach (var b in Live()) if (b.live && b.started && b.enabled) Send(b, "LateUpdate");

            foreach (var o in toDestroy.ToArray())
            {
                var owner = o as GameObject ?? ((Component)o).gameObject;
                var dead = o is GameObject ? Subtree(owner) : new List<GameObject>();
                dead.ForEach(Destroyed);
                o.destroyed = true;
                Refresh(o is GameObject ? dead : new List<GameObject> { owner });
                if (o is GameObject) owner.transform.parent = null;
                else owner.components.Remove((Component)o);
            }
            objects.RemoveAll(x => x.destroyed);
            components.RemoveAll(x => x.destroyed);
            toDestroy.Clear();
            invokes.RemoveAll(p => p.owner.destroyed);
            touching.RemoveAll(p => p.Item1.destroyed || p.Item2.destroyed);
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static MonoBehaviour[] Live() => components.OfType<MonoBehaviour>().Where(b => b.live).ToArray();

        static void Destroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        /// <summary>Awake then OnEnable for scripts whose object became active in the hierarchy,
        /// OnDisable for those whose object stopped being, and OnDestroy if it was destroyed, in
        /// creation order.</summary>
        internal static void Refresh(IEnumerable<GameObject> gameObjects)
        {
            if (building) return;
            foreach (var g in gameObjects.ToArray())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    bool on = g.activeInHierarchy && !b.destroyed;
                    if (on && !b.live)
                    {
                        b.live = true;
                        if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                        if (b.enabled) Send(b, "OnEnable");
                    }
                    else if (!on && b.live)
                    {
                        b.live = false;
                        if (b.enabled) Send(b, "OnDisable");
                        if (b.destroyed) Send(b, "OnDestroy");
                        coroutines.RemoveAll(c => c.owner == b);
                    }
                }
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.frame = frameCount;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds
                : c.routine.Current is WaitForSecondsRealtime r ? realtime + r.seconds : double.MinValue;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = m;
            }
            return m;
        }

        /// <summary>Calls a script's message by name; an exception is logged and play goes on, as in Unity.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            try { Method(b.GetType(), name, args.Length)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Message(GameObject g, string name, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, name, args);
        }

        /// <summary>
        /// Any active object with an enabled collider counts, unlike Unity, which sends trigger
        /// messages only when one of the pair is a trigger collider and one has a Rigidbody.
        /// </summary>
        internal static bool Touchable(GameObject g) =>
            g.activeInHierarchy && g.GetComponent<Collider>() is Collider c && c.enabled;

        internal static void Trigger(string message, GameObject a, GameObject b)
        {
            Message(a, message, b.GetComponent<Collider>());
            Message(b, message, a.GetComponent<Collider>());
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, active = source.active };
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children.ToArray()) Clone(child.gameObject, g.transform, map);
            return g;
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (!(value is Object[] array)) return value;
            var result = (Object[])array.Clone();
            for (int i = 0; i < result.Length; i++) result[i] = (Object)Remap(result[i], map);
            return result;
        }
    }

    public static class Time
    {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only int values are kept, and unlike Unity's PlayerPrefs nothing is saved to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public static class Application
    {
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    /// <summary>
    /// Memory size is a settable static field here, unlike Unity's read-only property, and it is
    /// read from the .NET runtime's available memory.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>This machine's memory in MB.</summary>
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; an unknown name logs an error and changes nothing.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        /// <summary>
        /// Returns nothing and loads exactly like LoadScene, unlike Unity's, which returns an
        /// AsyncOperation and loads over several frames.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}
