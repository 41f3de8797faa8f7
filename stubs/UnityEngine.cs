// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only what the
// game's scripts call, with a plain frame loop that the host program drives through Engine. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        /// <summary>Components on active objects, in the order the objects were made.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Active().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Clone(original as GameObject, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var clone = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, active = original.active };
            clone.transform.parent = parent;
            // Child clones keep the identity rotation instead of the original's, and components
            // are copied field by field, so references into the original's hierarchy still point
            // there; Unity copies rotation and redirects such references to the clone.
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour) { behaviour.started = false; behaviour.routines = new(); }
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform) Clone(child.gameObject, clone.transform);
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add(obj as GameObject);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components.Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            components[0].gameObject = this;
            foreach (var type in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Unity runs Awake and OnEnable here; this stub calls neither, and Start waits for the
        /// next StartAll.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Active objects only, as in Unity.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        /// <summary>
        /// A method that no component has is dropped silently here; Unity's SendMessage logs an
        /// error by default when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList())
                component.GetType().GetMethod(methodName, Engine.Members)?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<(IEnumerator routine, float resumeAt)> routines = new();

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Members).Invoke(this, null));

        /// <summary>Runs to the first yield now; the rest after Update, once a WaitForSeconds has passed in scaled time.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Only WaitForSeconds delays a step. Any other yield, including a nested IEnumerator,
            // which is never run, is due at once, so a routine started in Start or Update resumes
            // in that same frame's coroutine pass; Unity waits a frame.
            if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // Only the parents' local positions are added, and rotation is set per transform with
            // no parent's turn; Unity also applies the parents' rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }
    public class MeshRenderer : Component { public bool enabled = true; }
    public class Collider : Component { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        /// <summary>Degrees, turned about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360, cx = Math.Cos(x * h), sx = Math.Sin(x * h), cy = Math.Cos(y * h), sy = Math.Sin(y * h), cz = Math.Cos(z * h), sz = Math.Sin(z * h);
            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz),
            };
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { None, Space, Return, Escape, LeftArrow, RightArrow, A, B, Q, S, W, X, Z }

    public static class Input
    {
        public static bool anyKey => Engine.keys.Count > 0;
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.lastKeys.Contains(key);
    }

    public static class PlayerPrefs
    {
        static T Get<T>(string key, T fallback) => Engine.prefs.TryGetValue(key, out var value) && value is T found ? found : fallback;
        public static string GetString(string key, string fallback = "") => Get(key, fallback);
        public static int GetInt(string key, int fallback = 0) => Get(key, fallback);
        public static float GetFloat(string key, float fallback = 0) => Get(key, fallback);
        /// <summary>
        /// Values are kept only in Engine.prefs while the process runs; Unity stores PlayerPrefs
        /// across runs.
        /// </summary>
        public static void SetString(string key, string value) => Engine.prefs[key] = value;
        public static void SetInt(string key, int value) => Engine.prefs[key] = value;
        public static void SetFloat(string key, float value) => Engine.prefs[key] = value;
    }

    public static class Debug
    {
        public static bool isDebugBuild;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.prefabs.GetValueOrDefault(path);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quit = true; }
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip sound) { if (!mute && AudioListener.volume > 0) Console.WriteLine("Sound: " + sound?.name); }
    }

    /// <summary>The host's side of the engine: scenes, prefabs, keys, saved prefs and the frame loop.</summary>
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new(), destroyed = new();
        internal static HashSet<KeyCode> lastKeys = new();
        internal static int scene, pending = -1;
        public static readonly List<(string name, Action build)> scenes = new();
        public static readonly Dictionary<string, GameObject> prefabs = new();
        public static readonly Dictionary<string, object> prefs = new();
        public static readonly HashSet<KeyCode> keys = new();
        public static bool quit;

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>A prefab is in no scene: nothing finds it until it is instantiated.</summary>
        public static void AddPrefab(string name, GameObject prefab)
        {
            Remove(prefab);
            prefabs[name] = prefab;
        }

        public static void LoadScene(int index)
        {
            objects.Clear();
            destroyed.Clear();
            scene = index;
            pending = -1;
            scenes[index].build();
            StartAll();
        }

        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform) Remove(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours() =>
            Active().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, Members, Type.EmptyTypes)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Calls Start on each live behaviour that has not had it; a loaded scene gets it before any input.</summary>
        static List<MonoBehaviour> StartAll()
        {
            var live = Behaviours();
            foreach (var behaviour in live.Where(b => !b.started)) { behaviour.started = true; Call(behaviour, "Start"); }
            return live;
        }

        /// <summary>One frame: Start once before the first Update, then Update, then the coroutines; destroys and scene loads last.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = StartAll();
            foreach (var behaviour in live.Where(b => b.isActiveAndEnabled)) Call(behaviour, "Update");
            // A disabled behaviour or inactive object only pauses its routines here, and they go
            // on once it is live again; Unity keeps them running on a disabled behaviour and stops
            // them when the object is deactivated.
            foreach (var behaviour in Behaviours())
                foreach (var step in behaviour.routines.Where(r => r.resumeAt <= Time.time).ToList())
                {
                    behaviour.routines.Remove(step);
                    behaviour.StartCoroutine(step.routine);
                }
            lastKeys = new HashSet<KeyCode>(keys);
            destroyed.ForEach(Remove);
            destroyed.Clear();
            if (pending >= 0) LoadScene(pending);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.scene].name, buildIndex = Engine.scene };
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        /// <summary>
        /// An unknown name gives -1, which leaves pending unset, so nothing loads and nothing is
        /// reported; Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
    }
}
