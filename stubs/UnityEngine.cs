// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call,
// running them as the engine would. The frame loop, messages, coroutines and scene loading are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        /// <summary>
        /// The rotation argument is ignored here and the copy takes only the position; Unity also
        /// applies the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position);
        /// <summary>
        /// Any object is marked here, child or not; Unity accepts only root objects and components
        /// on them, and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.persistent = true;
            else if (target is Component c) c.gameObject.persistent = true;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool parentActive = transform.parent is null || transform.parent.gameObject.activeInHierarchy;
            active = value;
            if (!parentActive || Engine.loading) return;
            if (value) Engine.Activate(this); else Engine.Deactivate(this);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is RectTransform rect && transform.GetType() == typeof(Transform))
            {
                rect.Replace(transform);
                components[0] = rect;
                transform = rect;
                return component;
            }
            components.Add(component);
            if (!Engine.loading && activeInHierarchy) Engine.Wake(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null here, while Unity throws for a tag missing from its
        /// tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour && awoken && gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, whereas Unity returns a Coroutine object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        internal Vector3 localPosition { get => local; set => local = value; }
        public Vector3 position
        {
            // World position is the sum of the local positions up the chain of parents, so parent
            // rotation and scale, which Unity applies, are ignored. Example: local (1,0,0) under a
            // parent at (2,3,0) with scale 2 gives (3,3,0) here, not Unity's (4,3,0).
            get => parentTransform is null ? local : parentTransform.position + local;
            set => local = parentTransform is null ? value : value - parentTransform.position;
        }
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;

        internal void CopyFrom(Transform other)
        {
            local = other.local;
            localScale = other.localScale;
        }

        internal void Replace(Transform old)
        {
            CopyFrom(old);
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform child in children) child.parentTransform = this;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>Size of the rectangle around the position, used by the EventSystem's raycast.</summary>
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        internal bool Contains(Vector2 point) =>
            Mathf.Abs(point.x - position.x) <= sizeDelta.x / 2 && Mathf.Abs(point.y - position.y) <= sizeDelta.y / 2;
    }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    /// <summary>
    /// An animator controller: for each trigger or bool parameter, the state it enters, with the state's
    /// behaviours and its animation events (a method name sent to the object's scripts, after a delay).
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string name;
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public List<(string method, float time)> events = new List<(string, float)>();
        }
        public Dictionary<string, State> states = new Dictionary<string, State>();
        public State entry;

        public State AddState(string parameter, params (string method, float time)[] events)
        {
            State state = new State { name = parameter, events = events.ToList() };
            states[parameter] = state;
            return state;
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            states = controller.states;
            entry = controller.entry;
        }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        RuntimeAnimatorController controller;
        [NonSerialized] bool entered;
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] List<RuntimeAnimatorController.State> pending = new List<RuntimeAnimatorController.State>();
        [NonSerialized] List<(double at, string method)> events = new List<(double, string)>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; entered = false; }
        }

        /// <summary>
        /// The ids differ from Unity's own hashes; each name is also recorded, since
        /// SetTrigger(int) maps the id back to its name.
        /// </summary>
        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name) hash = unchecked(hash * 31 + c);
            hashes[hash] = name;
            return hash;
        }

        /// <summary>
        /// An id not produced by StringToHash throws KeyNotFoundException here; Unity only logs a
        /// warning for an unknown parameter.
        /// </summary>
        public void SetTrigger(int id) => SetTrigger(hashes[id]);
        public void SetTrigger(string name) => Enter(name);
        public void SetBool(string name, bool value)
        {
            bools.TryGetValue(name, out bool old);
            bools[name] = value;
            if (value && !old) Enter(name);
        }

        void Enter(string parameter)
        {
            if (controller != null && controller.states.TryGetValue(parameter, out var state)) pending.Add(state);
        }

        internal void Step()
        {
            if (controller == null) return;
            if (!entered)
            {
                entered = true;
                if (controller.entry != null) EnterState(controller.entry);
            }
            var states = pending.ToList();
            pending.Clear();
            foreach (var state in states) EnterState(state);
            foreach (var due in events.Where(e => e.at <= Engine.now + 1e-6).ToList())
            {
                events.Remove(due);
                foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(script, due.method);
            }
        }

        void EnterState(RuntimeAnimatorController.State state)
        {
            Console.WriteLine($"anim {name}: {state.name}");
            foreach (var behaviour in state.behaviours)
                Engine.Guard(() => behaviour.OnStateEnter(this, default, 0));
            foreach (var (method, time) in state.events) events.Add((Engine.now + time, method));
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Checks that the object is active and tagged but not that its Camera is enabled, which
        /// Unity's Camera.main also requires.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>The stand-in camera maps one screen pixel to one world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal bool Holds(Vector2 p)
        {
            bool inside = false;
            Vector3 origin = transform.position;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i] + (Vector2)origin, b = points[j] + (Vector2)origin;
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only tests whether the origin lies inside an enabled polygon collider on an active
        /// object; radius and direction are ignored, while Unity sweeps a circle along the
        /// direction and can hit any type of 2D collider.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<PolygonCollider2D>())
                .FirstOrDefault(c => c.enabled && !c.destroyed && c.Holds(origin))
        };
    }

    public class SpriteRenderer : Behaviour { }
    public class ParticleSystem : Component { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
    }

    public enum CursorMode { ForceSoftware }

    public static class Cursor
    {
        static Texture2D current;
        /// <summary>
        /// Hotspot and mode are ignored; the stub only prints the texture's name when it changes.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            if (ReferenceEquals(texture, current)) return;
            current = texture;
            Console.WriteLine($"cursor: {texture?.name ?? "default"}");
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>The stand-in's speaker prints one line for each clip played on an unmuted source.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        public bool isPlaying => playing && clip != null && (loop || Engine.now - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Engine.now;
            if (!mute) Speaker(clip);
        }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip oneShot)
        {
            if (!mute) Speaker(oneShot);
        }
        /// <summary>
        /// Only prints the clip name; Unity creates a temporary object with an AudioSource at the
        /// position and plays the clip there.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position) => Speaker(oneShot);

        static void Speaker(AudioClip played)
        {
            if (played != null) Console.WriteLine($"sound: {played.name}");
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits in unscaled time; the stand-in never scales time, so it runs like WaitForSeconds.</summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public enum KeyCode { Escape }

    /// <summary>Fed by the Player: a press lasts one frame, a held button until it is released.</summary>
    public static class Input
    {
        internal static bool held, down;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only the left button is tracked; every other button always reads false.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void PressMouse() => held = down = true;
        public static void ReleaseMouse() => held = false;
        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine($"warning: {message}");
        public static void LogError(object message) => Console.WriteLine($"error: {message}");
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    /// <summary>Keeps its keys in a file in the data folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static void Open(string folder)
        {
            file = Path.Combine(folder, "prefs.txt");
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int split = line.LastIndexOf('=');
                if (split > 0 && int.TryParse(line.Substring(split + 1), out int value)) values[line.Substring(0, split)] = value;
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void Save() => File.WriteAllLines(file, values.Select(p => $"{p.Key}={p.Value}"));
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Unlike Unity's JsonUtility, which writes public and SerializeField fields but no
        /// properties, System.Text.Json here writes public fields and public properties and skips
        /// private fields marked SerializeField.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public struct RefreshRate
    {
        public uint numerator;
        public uint denominator;
        public double value => denominator == 0 ? 0 : (double)numerator / denominator;
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public RefreshRate refreshRateRatio;
        public override string ToString() => $"{width} x {height} @ {refreshRateRatio.value}Hz";
    }

    /// <summary>A plain display: its modes and its current mode are set by the Player.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions { get; set; } = new Resolution[0];
        public static Resolution currentResolution { get; set; }
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;

        /// <summary>
        /// The new mode takes effect at once; Unity applies the switch when the frame ends and, for
        /// a windowed player, reports the desktop's mode as currentResolution.
        /// </summary>
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, RefreshRate preferredRefreshRate)
        {
            currentResolution = new Resolution { width = width, height = height, refreshRateRatio = preferredRefreshRate };
            fullScreenMode = fullscreenMode;
            Console.WriteLine($"screen: {currentResolution} {fullscreenMode}");
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public Vector3 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this * (1 / length) : default;
            }
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }
}
