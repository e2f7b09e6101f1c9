// Stand-in for the Unity engine (not Unity's code): the host's own part, which Unity's player does:
// the build list of scenes, the frame loop with its messages, input, physics steps and coroutines.
// The example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    internal class SceneData
    {
        public string name;
        public int buildIndex;
        public bool loaded = true;
        public readonly List<GameObject> objects = new List<GameObject>();
    }

    public static class Host
    {
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        internal static SceneData active, building;
        static readonly SceneData kept = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
        static readonly List<Action> pending = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InputAction> actions = new List<InputAction>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<(Collider2D, Collider2D)> touching2D = new List<(Collider2D, Collider2D)>();
        static List<(Collider, Collider)> touching3D = new List<(Collider, Collider)>();
        static int frame;
        static bool lastMouse;
        internal static bool mouseDown;
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

        /// <summary>Input held this frame: keys, the left mouse button and the mouse in pixels.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool Mouse;
        public static Vector3 MousePosition;
        /// <summary>What the last OnGUI pass drew, and every Debug line.</summary>
        public static readonly List<string> Labels = new List<string>(), Buttons = new List<string>(), Log = new List<string>();
        public static string DataPath { get => Application.persistentDataPath; set => Application.persistentDataPath = value; }

        public static void AddScene(string name, Action build) => buildList.Add((name, build));
        internal static string NameOf(int index) => index >= 0 && index < buildList.Count ? buildList[index].name : null;

        internal static IEnumerable<GameObject> AllObjects() => loadedScenes.SelectMany(s => s.objects).Concat(kept.objects);
        public static IEnumerable<T> Components<T>() => AllObjects().SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>();
        public static IEnumerable<(string scene, IEnumerable<GameObject> objects)> Scenes()
            => loadedScenes.Concat(new[] { kept }).Where(s => s.objects.Count > 0).Select(s => (s.name, (IEnumerable<GameObject>)s.objects));

        public static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Sets fields by name, private [SerializeField] ones included, as the scene loader does.</summary>
        public static T Set<T>(T target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                FieldInfo field = null;
                for (Type t = target.GetType(); field == null && t != null; t = t.BaseType) field = t.GetField((string)namesAndValues[i], AllInstance);
                object value = namesAndValues[i + 1];
                field.SetValue(target, field.FieldType.IsPrimitive ? Convert.ChangeType(value, field.FieldType) : value);
            }
            return target;
        }

        /// <summary>Makes a scene now: the objects made by build go into it, then each active one wakes.</summary>
        static SceneData Build(string name, int index, Action build)
        {
            var scene = new SceneData { name = name, buildIndex = index };
            loadedScenes.Add(scene);
            if (active == null) active = scene;
            var outer = building;
            building = scene;
            try { build(); } finally { building = outer; }
            foreach (var go in scene.objects.ToList()) if (go.activeInHierarchy) Wake(go);
            return scene;
        }

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
        {
            int index = buildList.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pending.Add(() =>
            {
                if (mode == LoadSceneMode.Single) foreach (var s in loadedScenes.ToList()) Unload(s);
                var scene = Build(name, index, buildList[index].build);
                Guard(() => SceneManager.loadedHandlers?.Invoke(new Scene(scene), mode));
                Guard(op.Done);
            });
            return op;
        }

        internal static AsyncOperation QueueUnload(Scene scene)
        {
            if (!scene.isLoaded) return null;
            var op = new AsyncOperation();
            pending.Add(() =>
            {
                if (scene.data.loaded) Unload(scene.data);
                Guard(op.Done);
            });
            return op;
        }

        static void Unload(SceneData scene)
        {
            loadedScenes.Remove(scene);
            scene.loaded = false;
            if (active == scene) active = loadedScenes.FirstOrDefault();
            foreach (var go in scene.objects.ToList()) Destroy(go);
        }

        /// <summary>
        /// Unlike Unity, no OnDestroy message is sent when an object goes with its scene. Its
        /// behaviours get only OnDisable.
        /// </summary>
        static void Destroy(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>()) SetLive(b, false);
            go.destroyed = true;
            go.scene.objects.Remove(go);
        }

        /// <summary>New objects go into the scene being made, else the active one.</summary>
        internal static void Created(GameObject go)
        {
            go.scene = building ?? active ?? Build("Untitled", -1, () => { });
            go.scene.objects.Add(go);
        }

        internal static void MoveToScene(GameObject go, SceneData scene)
        {
            if (go.scene == scene) return;
            go.scene.objects.Remove(go);
            go.scene = scene;
            scene.objects.Add(go);
            foreach (var child in go.transform.children) MoveToScene(child.gameObject, scene);
        }

        internal static void Keep(GameObject go)
        {
            if (go == null) return;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects");
            else MoveToScene(go, kept);
        }

        static bool Deferred(GameObject go) => building != null && go.scene == building;

        /// <summary>Fills null UnityEvent fields as deserializing does, then wakes the component if its object is active.</summary>
        internal static void Added(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(AllInstance))
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
            if (c is Behaviour b && c.gameObject.activeInHierarchy && !Deferred(c.gameObject)) Wake(b);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (Deferred(go)) return;
            if (nowActive) Wake(go);
            else foreach (var b in go.components.OfType<Behaviour>()) SetLive(b, false);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        static void Wake(GameObject go) { foreach (var b in go.components.OfType<Behaviour>().ToList()) Wake(b); }

        static void Wake(Behaviour b)
        {
            if (b.Dead || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled) SetLive(b, true);
        }

        internal static void SetLive(Behaviour b, bool live)
        {
            if (b.live == live) return;
            b.live = live;
            Send(b, live ? "OnEnable" : "OnDisable");
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }

        /// <summary>Calls the script's message method, public or private, as Unity does.</summary>
        static void Send(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            if (!methods.TryGetValue((c.GetType(), message), out var method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(AllInstance).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (arg == null ? 0 : 1));
                methods[(c.GetType(), message)] = method;
            }
            if (method != null) Guard(() => method.Invoke(c, arg == null ? null : new[] { arg }));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, frame = frame };
            Step(c);
            coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) c.stopped = true;
            else c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Coroutines stop with their object; a new one resumes from the next frame.</summary>
        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.stopped || c.owner.Dead || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame != frame && Time.time >= c.wakeAt - 1e-4f) Step(c);
            }
        }

        /// <summary>A frame: scene loads, input, Start, FixedUpdate and physics, Update, coroutines, OnRenderObject, OnGUI.</summary>
        public static void Frame()
        {
            frame++;
            // Time here is the frame count times a fixed 0.02 seconds, so Time.time does not
            // follow the wall clock as it does in Unity. Each frame also runs FixedUpdate exactly
            // once, where Unity may run it several times or not at all.
            Time.time = Time.realtimeSinceStartup = frame * Time.deltaTime;
            var ops = pending.ToList();
            pending.Clear();
            foreach (var op in ops) op();

            mouseDown = Mouse && !lastMouse;
            var move = new Vector2((Keys.Contains(KeyCode.D) ? 1 : 0) - (Keys.Contains(KeyCode.A) ? 1 : 0), (Keys.Contains(KeyCode.W) ? 1 : 0) - (Keys.Contains(KeyCode.S) ? 1 : 0)).normalized;
            foreach (var action in actions.ToList())
                if (action.name == "Move" && action.value != move) Guard(() => action.Raise(move));

            foreach (var b in Components<MonoBehaviour>().ToList())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Each("FixedUpdate");
            PhysicsStep();
            Each("Update");
            RunCoroutines();
            Each("OnRenderObject");
            Labels.Clear();
            Buttons.Clear();
            // OnGUI runs once per frame here, while Unity may call it several times a frame, once
            // per GUI event.
            Each("OnGUI");
            lastKeys = new HashSet<KeyCode>(Keys);
            lastMouse = Mouse;
        }

        /// <summary>Runs frames with the given keys held, then lets them go.</summary>
        public static void Run(int frames, params KeyCode[] keys)
        {
            Keys.Clear();
            Keys.UnionWith(keys);
            for (int i = 0; i < frames; i++) Frame();
            Keys.Clear();
        }

        static void Each(string message)
        {
            foreach (var b in Components<MonoBehaviour>().ToList())
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        /// <summary>
        /// A blocked body snaps back to where it was, with no sliding or contact resolution. No
        /// OnCollisionEnter2D or other collision message is sent, unlike Unity's physics.
        /// </summary>
        static void PhysicsStep()
        {
            var colliders = Components<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
            foreach (var body in Components<Rigidbody2D>().Where(r => r.target.HasValue && r.gameObject.activeInHierarchy).ToList())
            {
                Vector2 from = body.position;
                body.position = body.target.Value;
                body.target = null;
                if (colliders.Any(a => a.gameObject == body.gameObject && !a.isTrigger &&
                        colliders.Any(b => b.gameObject != body.gameObject && !b.isTrigger && a.Overlaps(b))))
                    body.position = from;
            }
            touching2D = Touch(touching2D, colliders, (a, b) => (a.isTrigger || b.isTrigger) && a.Overlaps(b) &&
                (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null), "OnTriggerEnter2D", "OnTriggerExit2D");
            // 3D trigger pairs fire even when neither side has a Rigidbody, which Unity requires
            // before it sends trigger messages.
            touching3D = Touch(touching3D, Components<Collider>().Where(c => c.isActiveAndEnabled).ToList(),
                (a, b) => (a.isTrigger || b.isTrigger) && a.Overlaps(b), "OnTriggerEnter", "OnTriggerExit");
        }

        static List<(T, T)> Touch<T>(List<(T, T)> before, List<T> colliders, Func<T, T, bool> touching, string enter, string exit) where T : Component
        {
            var now = new List<(T, T)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && touching(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            bool Same((T, T) p, (T, T) q) => ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2) || ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1);
            foreach (var p in now.Where(p => !before.Any(q => Same(p, q)))) { Message(p.Item1, enter, p.Item2); Message(p.Item2, enter, p.Item1); }
            foreach (var p in before.Where(p => !now.Any(q => Same(p, q)))) { Message(p.Item1, exit, p.Item2); Message(p.Item2, exit, p.Item1); }
            return now;
        }

        static void Message(Component to, string message, Component other)
        {
            if (to.gameObject.activeInHierarchy)
                foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, other);
        }

        /// <summary>Clicks the active UI button whose object has this name.</summary>
        public static bool Click(string name)
        {
            var button = Components<UI.Button>().FirstOrDefault(b => b.isActiveAndEnabled && b.name == name);
            if (button == null) Debug.LogWarning("No button named " + name);
            else Guard(button.onClick.Invoke);
            return button != null;
        }

        /// <summary>Ends every scene and forgets all state, for the next test.</summary>
        public static void Reset()
        {
            foreach (var s in loadedScenes.ToList()) Unload(s);
            foreach (var go in kept.objects.ToList()) Destroy(go);
            active = building = null;
            buildList.Clear();
            pending.Clear();
            coroutines.Clear();
            actions.Clear();
            touching2D.Clear();
            touching3D.Clear();
            Keys.Clear();
            lastKeys.Clear();
            Mouse = lastMouse = mouseDown = false;
            MousePosition = Vector3.zero;
            Labels.Clear();
            Buttons.Clear();
            Log.Clear();
            Resources.loaded.Clear();
            SceneManager.loadedHandlers = null;
            Application.targetFrameRate = -1;
            Application.persistentDataPath = Application.DefaultDataPath;
            FunkyCode.Scriptable.LightSprite2D.List.Clear();
            frame = 0;
            Time.time = Time.realtimeSinceStartup = 0;
        }
    }
}
