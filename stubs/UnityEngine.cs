// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt here: objects and
// components with their Awake, OnEnable, OnDisable, Start, Update and OnDestroy, time, input,
// resources and a frame loop that the host program drives through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// Copies the whole hierarchy with its components and field values; references inside the
        /// copied hierarchy point at the copies. The copy enters the scene.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone(null, map);
            foreach (Object o in map.Values)
                if (o is Component c) c.Remap(map);
            copy.Enter();
            return map[original];
        }

        /// <summary>
        /// Only a GameObject is removed, at once, with OnDestroy called during this call, and a
        /// component passed in is left as is; Unity removes that component too and delays every
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o) => (o as GameObject)?.Leave(true);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            GameObject.scene.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Live => inScene && !destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Refresh();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Refresh();
            return c;
        }

        /// <summary>
        /// An unknown tag gives null here, while Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        void Attach(Component c)
        {
            c.gameObject = this;
            // The component keeps the name it had when attached; in Unity a component's name is
            // its GameObject's name and follows a rename.
            c.name = name;
            components.Add(c);
        }

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));

        /// <summary>Calls Awake, OnEnable and OnDisable where this hierarchy's state has changed.</summary>
        internal void Refresh()
        {
            if (Engine.loading) return;
            foreach (GameObject g in Tree().ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    b.Refresh();
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, where Unity appends (Clone) to it.
            var copy = new GameObject(name) { tag = tag, active = active, inScene = false };
            scene.Remove(copy);
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.Copy(transform, parent);
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = c.Copy();
                map[c] = cc;
                copy.Attach(cc);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, map);
            return copy;
        }

        internal void Enter()
        {
            foreach (GameObject g in Tree()) { g.inScene = true; scene.Add(g); }
            Refresh();
        }

        internal void Leave(bool destroy)
        {
            if (destroy) transform.parent = null;
            foreach (GameObject g in Tree().ToList())
            {
                g.inScene = false;
                scene.Remove(g);
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b) { b.Refresh(); if (destroy && b.awoken) b.Call("OnDestroy"); }
                    c.destroyed = destroy;
                }
                g.destroyed = destroy;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            if (c is MonoBehaviour b) b.ResetState();
            return c;
        }

        /// <summary>Points references into the copied hierarchy at the copies, in fields, arrays and lists.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t.Assembly != typeof(Object).Assembly || t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(this, RemapValue(f.GetValue(this), map));
        }

        static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(RemapValue(item, map));
                return copy;
            }
            return v;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls neither OnEnable nor OnDisable, unlike Unity, where
        /// setting enabled sends those messages.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.Live;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal bool awoken;
        bool on;
        internal bool started;

        internal void ResetState() => awoken = on = started = false;

        internal void Refresh()
        {
            if (!gameObject.Live) { if (on) { on = false; Call("OnDisable"); } return; }
            if (!awoken) { awoken = true; Call("Awake"); }
            // Awake may have deactivated the object.
            if (enabled && !on && gameObject.Live) { on = true; Call("OnEnable"); }
        }

        /// <summary>Calls a message by name, as the engine and animation events do.</summary>
        internal void Call(string method)
        {
            if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(GetType(), method)] = m;
            }
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, so parent scale and
            // rotation play no part, unlike Unity.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                gameObject.Refresh();
            }
        }

        internal void Copy(Transform source, Transform newParent)
        {
            local = source.local;
            localScale = source.localScale;
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    /// <summary>A blank placeholder for art.</summary>
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class RectTransform : Component
    {
        /// <summary>
        /// A separate component next to the object's Transform here; in Unity a RectTransform
        /// replaces the Transform, so transform returns it.
        /// </summary>
        public Rect rect;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera found, with no tag check; Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>Screen and world share one scale here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Animator : Behaviour
    {
        public string state;
        /// <summary>Animation events the host sets: state name to the method its clip ends with.</summary>
        public Dictionary<string, string> events = new Dictionary<string, string>();

        /// <summary>
        /// The mapped method runs at once, inside Play, on every MonoBehaviour of the object; in
        /// Unity an animation event fires when the clip reaches it, in a later frame.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
            if (events.TryGetValue(stateName, out string method))
                foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList()) b.Call(method);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Plays nothing, while Unity starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing and holds no clip; in Unity it plays the source's clip.
        /// </summary>
        public void Play() { }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time, unscaledTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by the PERSISTENT_DATA_PATH variable or the host; tests use their own folder.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "gameplay");
        /// <summary>
        /// A fixed string here, while Unity gives the built app's own identifier.
        /// </summary>
        public static string identifier = "com.studio.towerdefense";
        public static string openedURL;
        /// <summary>
        /// Only records the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => openedURL = url;
    }

    public static class Input
    {
        /// <summary>Set by the host for a frame; down and up last one frame.</summary>
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld, mouseUp;
        /// <summary>
        /// Only button 0 is ever pressed here; Unity also reports the right and middle buttons, 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Resources
    {
        /// <summary>Prefabs the host registers by path.</summary>
        public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path) => Load<Object>(path);

        /// <summary>A registered prefab, else a TextAsset from the Resources folder beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (prefabs.TryGetValue(path, out Object o)) return o as T;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Backed by System.Text.Json, which also reads and writes public properties, while Unity's
        /// JsonUtility handles fields only.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, while Unity vibrates the device on handheld platforms.
        /// </summary>
        public static void Vibrate() { }
    }

    /// <summary>What the host calls: load a scene it builds, keep prefabs out of it, run frames.</summary>
    public static class Engine
    {
        internal static bool loading;

        /// <summary>Empties the scene, runs build, then wakes every object as a scene load does.</summary>
        public static void LoadScene(string name, Action build)
        {
            foreach (GameObject g in GameObject.scene.ToList()) if (g.transform.parent == null) g.Leave(true);
            MovementEffects.Timing.KillAll();
            MonoBehaviour.invokes.Clear();
            Time.timeScale = 1;
            Time.time = Time.unscaledTime = 0;
            Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
            SceneManagement.SceneManager.LoadScene(name);
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject g in GameObject.scene.ToList()) if (g.transform.parent == null) g.Refresh();
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.Leave(false);
            return go;
        }

        /// <summary>Advances time by a step, then runs Start, Update, Invoke timers and coroutines.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            List<MonoBehaviour> starting;
            while ((starting = Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started && b.enabled).ToList()).Count > 0)
                foreach (MonoBehaviour b in starting) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.started && b.isActiveAndEnabled) b.Call("Update");
            foreach (MonoBehaviour.Invocation i in MonoBehaviour.invokes.ToList())
                for (; i.next <= Time.time && MonoBehaviour.invokes.Contains(i); i.next += i.rate) i.owner.Call(i.method);
            MovementEffects.Timing.Run();
            Input.mouseDown = Input.mouseUp = false;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>Records the scene asked for; the host builds the scenes it has.</summary>
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
        public static Scene GetActiveScene() => active;
    }
}
