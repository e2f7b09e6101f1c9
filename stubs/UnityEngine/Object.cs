// Stand-in for the Unity engine (not Unity's code): the object model (objects, components,
// behaviours, transforms, coroutines) and the static services that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool Dead => destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Dead, bNull = ReferenceEquals(b, null) || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Equals compares references only. So for a destroyed object, Equals(null) is false here
        /// while == gives true, whereas in Unity both give true.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component =>
            Host.Components<T>().Where(c => includeInactive || c.gameObject.activeInHierarchy).ToArray();
        public static void DontDestroyOnLoad(Object target) => Host.Keep((target as Component)?.gameObject ?? target as GameObject);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData scene;
        bool activeSelfValue = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Host.Created(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the [RequireComponent] types first when they are missing.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy && GetComponent(typeof(T)) is Component c) return (T)(object)c;
            foreach (var child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject Find(string name) => Host.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => Host.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => destroyed || gameObject.destroyed;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, started, live;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awoken && gameObject.activeInHierarchy) Host.SetLive(this, value);
            }
        }
        public bool isActiveAndEnabled => enabledValue && !Dead && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    /// <summary>World position only; Translate moves in local space rotated by the z angle.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        float angle;
        /// <summary>
        /// Positions are world positions held on each object, so moving a parent leaves its
        /// children where they are, unlike Unity, where children follow.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 eulerAngles => new Vector3(0, 0, angle);
        public Transform parent { get => parentValue; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parentValue?.children.Remove(this);
            parentValue = p;
            if (p == null) return;
            p.children.Add(this);
            Host.MoveToScene(gameObject, p.gameObject.scene);
        }

        /// <summary>
        /// Only the z angle is kept and x and y are ignored, whereas Unity rotates about all three
        /// axes.
        /// </summary>
        public void Rotate(float x, float y, float z) { angle += z; }

        public void Translate(float x, float y, float z)
        {
            float r = angle * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            position += new Vector3(x * c - y * s, x * s + y * c, z);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
        internal bool stopped;
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> onCompleted;
        public bool isDone { get; private set; }
        /// <summary>A handler added after the operation is done runs at once.</summary>
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else onCompleted += value; }
            remove { onCompleted -= value; }
        }
        internal void Done() { isDone = true; onCompleted?.Invoke(this); }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, where Unity measures the length of each frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogWarning(object message) => Host.Print("Warning: " + message);
        public static void LogError(object message) => Host.Print("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, unlike Unity, which reports the real window or screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get; internal set; } = DefaultDataPath;
        internal static string DefaultDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
        /// <summary>Stands in for the desktop's browser: prints the URL.</summary>
        public static void OpenURL(string url) => Host.Print("OpenURL: " + url);
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.Keys.Contains(key) && !Host.lastKeys.Contains(key);
        /// <summary>
        /// Only the left button (0) can read as held, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Host.Mouse;
        public static Vector3 mousePosition => Host.MousePosition;
    }

    /// <summary>Reads Resources/PATH.json beside the program: {"type": ..., "fields": {...}}.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset)) return asset;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var json = JObject.Parse(File.ReadAllText(file));
            string typeName = (string)json["type"];
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
            var so = ScriptableObject.CreateInstance(type);
            so.name = Path.GetFileName(path);
            JsonUtility.FromJsonOverwrite(json["fields"].ToString(), so);
            return loaded[path] = so;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Done();
            return op;
        }
    }

    /// <summary>Public and [SerializeField] fields, handed on to Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        class SerializedFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var fields = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        /// <summary>
        /// Newtonsoft.Json handles types that Unity's JsonUtility skips, such as dictionaries, so
        /// JSON read or written here may differ from Unity's.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new SerializedFields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
    }
}
