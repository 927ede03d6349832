// Stand-in for the game engine's core (UnityEngine): objects, components, messages called by name,
// Invoke, coroutines, scenes and the frame loop, which the host's part (example/, tests/) runs.
// It is not the engine: it holds only what src/ calls and what the host needs to drive and read it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: the scene list, the scene builder and the frame loop.</summary>
    public static class Engine
    {
        public static readonly List<string> Scenes = new List<string>();
        public static Action<string> Build;
        public static string Scene;
        public static bool Quit;
        public static readonly List<string> Output = new List<string>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        static readonly List<Tuple<float, int, Action>> Timers = new List<Tuple<float, int, Action>>();
        static int sequence;
        static bool building;
        internal static string PendingScene;
        internal static AsyncOperation Loading;

        public static void Log(object message)
        {
            Output.Add(message + "");
            Console.WriteLine(message);
        }

        /// <summary>A fresh engine: no objects, timers or saved prefs, time at 0 and running.</summary>
        public static void Reset()
        {
            foreach (var g in Objects.ToList()) Remove(g);
            Routines.Clear(); Timers.Clear(); Output.Clear(); PlayerPrefs.All.Clear();
            Time.time = 0f; Time.timeScale = 1f; AudioListener.volume = 1f;
            Application.platform = RuntimePlatform.Android; Social.localUser.authenticated = false;
            Quit = false; Scene = PendingScene = null; Loading = null;
        }

        /// <summary>Unloads all but the kept objects, builds the scene, then wakes what it holds.</summary>
        public static void Load(string scene)
        {
            foreach (var g in Objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
            Scene = scene;
            Log("[engine] scene loaded: " + scene);
            building = true;
            try { Build(scene); } finally { building = false; }
            Wake();
        }

        /// <summary>Calls Awake and OnEnable on the behaviours that have become active.</summary>
        internal static void Wake()
        {
            if (building) return;
            foreach (var b in Behaviours())
            {
                bool active = b.gameObject.activeInHierarchy;
                if (active == b.live) continue;
                b.live = active;
                if (!active) continue;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.live) Send(b, "OnEnable");
            }
        }

        public static void Run(float seconds, float frame = 0.02f, int sleep = 0)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / frame)); i > 0 && !Quit; i--)
            {
                Step(frame);
                Thread.Sleep(sleep);
            }
        }

        /// <summary>One frame: Start, Update, coroutines, tweens, a pending scene load, due timers.</summary>
        public static void Step(float frame)
        {
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => b.live && !b.started && b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.live && b.started && b)) Send(b, "Update");
            foreach (var c in Routines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) Routines.Remove(c);
                else if (Ready(c) && !Advance(c)) Routines.Remove(c);
            }
            LeanTween.Step(Time.deltaTime);
            var op = Loading;
            if (op != null && (op.progress = Math.Min(1f, op.progress + frame)) >= 1f) { Loading = null; op.isDone = true; PendingScene = op.scene; }
            if (PendingScene != null) { var scene = PendingScene; PendingScene = null; Load(scene); }
            foreach (var t in Timers.Where(t => t.Item1 <= Time.time).OrderBy(t => t.Item1).ThenBy(t => t.Item2).ToList())
            {
                Timers.Remove(t);
                t.Item3();
            }
        }

        internal static void Later(float delay, Action action) => Timers.Add(Tuple.Create(Time.time + delay, sequence++, action));

        public static MethodInfo Method(Type type, string name) =>
            type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);

        /// <summary>Calls the named message on a behaviour, as the engine does; false when it has none.</summary>
        internal static bool Send(MonoBehaviour b, string name, object value = null)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            var p = m.GetParameters();
            try { m.Invoke(b, p.Length == 0 ? null : new[] { value ?? (p[0].HasDefaultValue ? p[0].DefaultValue : null) }); }
            catch (TargetInvocationException e) { Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return true;
        }

        internal static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e) { Log(e.GetType().Name + ": " + e.Message); return false; }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
            return true;
        }

        /// <summary>
        /// WaitForEndOfFrame, like any wait other than WaitForSeconds or an unfinished WWW, resumes
        /// in the next frame's coroutine pass in this stub, unlike Unity, which resumes it at the
        /// end of the same frame.
        /// </summary>
        static bool Ready(Coroutine c) => c.wait is WaitForSeconds ? Time.time >= c.until : !(c.wait is WWW w) || w.isDone;

        internal static void Remove(GameObject g)
        {
            if (!g) return;
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.parent = null;
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            Objects.Remove(g);
        }

        static List<MonoBehaviour> Behaviours() => Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Live(o) is not null;
        public override string ToString() => name;

        /// <summary>
        /// Only GameObjects are removed: a component passed here becomes null and nothing happens,
        /// unlike Unity, which removes the component from its object.
        /// </summary>
        public static void Destroy(Object obj, float delay = 0f) => Engine.Later(delay, () => Engine.Remove(obj as GameObject));
        /// <summary>
        /// A component throws on this cast, while Unity keeps the component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Components are copied field by field, so fields that refer into the original hierarchy
        /// still point at the original, unlike Unity, which remaps them to the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives objects outside UI a
            // plain Transform.
            Add(new RectTransform());
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake();
        }

        /// <summary>Active objects only, as in the engine.</summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.Type.IsInstanceOfType)) AddComponent(r.Type);
            var c = Add((Component)Activator.CreateInstance(type));
            Engine.Wake();
            return c;
        }

        /// <summary>Messages the behaviours of this object by name.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (GetComponents<MonoBehaviour>().Count(b => Engine.Send(b, methodName, value)) == 0)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        Component Add(Component c)
        {
            c.gameObject = this;
            // The component's name is copied once, so renaming the object later leaves its
            // components' names behind, unlike Unity, where a component's name is its object's
            // name.
            c.name = name;
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { active = active };
            copy.transform.parent = parent;
            foreach (var c in components.Skip(1))
            {
                var k = copy.Add(c.Copy());
                if (k is MonoBehaviour b) b.awoken = b.started = b.live = false;
            }
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, live;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time)
        {
            var self = this;
            Engine.Later(time, () =>
            {
                if (self && !Engine.Send(self, methodName))
                    Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            });
        }

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            if (Engine.Advance(c)) Engine.Routines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal string scene;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type Type;
        public RequireComponent(Type type) { Type = type; }
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are the ones the host lists; an unknown one is an error and nothing loads.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) =>
            LoadScene(sceneBuildIndex < Engine.Scenes.Count ? Engine.Scenes[sceneBuildIndex] : "#" + sceneBuildIndex);

        public static void LoadScene(string sceneName)
        {
            if (Engine.Scenes.Contains(sceneName)) Engine.PendingScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            if (Engine.Scenes.Contains(sceneName)) Engine.Loading = op;
            else LoadScene(sceneName);
            return op;
        }
    }
}
