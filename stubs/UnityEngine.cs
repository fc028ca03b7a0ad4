// A plain stand-in for Unity (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement) and
// TextMeshPro (TMPro), not the real ones: the members the game's scripts call, plus the host's
// part (creating objects and components, the player loop, setting input).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The components of type T on the active objects of the loaded scenes, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return SceneManager.loaded.SelectMany(s => s.objects).Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            // New objects join the scene loaded last, so after an additive load they land in that
            // scene; Unity puts them in the active scene, which additive loading does not change.
            SceneManager.loaded.LastOrDefault()?.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The object itself first, then its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // Whether the object or child is active is ignored here; Unity's default returns only
            // components on active objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                // Awake is never called here; Unity calls it on AddComponent, before OnEnable.
                behaviour.Call("OnValidate");
                if (activeInHierarchy) behaviour.Call("OnEnable");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position is stored per object and does not follow the parent, unlike Unity, where moving
        /// a parent moves its children.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Only direct children by exact name; Unity's Find also takes paths like a/b.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls a message method by name, whatever its access, as Unity does.
        /// </summary>
        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                info?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // Exceptions from message methods are rethrown and stop the frame, unlike Unity,
                // which logs them and carries on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    /// <summary>
    /// The host's frame: Start once before a component's first Update, then FixedUpdate, Update,
    /// the tweens and LateUpdate on the components of active objects.
    /// </summary>
    public static class PlayerLoop
    {
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // FixedUpdate runs exactly once per frame with the frame's time, and fixedDeltaTime is
            // overwritten each frame; Unity runs FixedUpdate zero or more times a frame at its own
            // fixed step.
            Time.fixedDeltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            CallAll("FixedUpdate");
            CallAll("Update");
            DG.Tweening.DOTween.Tick(deltaTime);
            CallAll("LateUpdate");
            Input.keysUp.Clear();
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.Call(method);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static float GetAxisRaw(string axis)
        {
            float value;
            return axes.TryGetValue(axis, out value) ? value : 0f;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        /// <summary>
        /// Host side: the axis holds this value until it is set again.
        /// </summary>
        public static void SetAxis(string axis, float value)
        {
            axes[axis] = value;
        }

        /// <summary>
        /// Host side: the key counts as released during the next frame only.
        /// </summary>
        public static void ReleaseKey(KeyCode key)
        {
            keysUp.Add(key);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y);
                return length > 1E-05f ? new Vector2(x / length, y / length) : new Vector2(0f, 0f);
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// Blank placeholder art: a sprite is only its name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;

        public Vector2 position
        {
            get { return new Vector2(transform.position.x, transform.position.y); }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 target)
        {
            // The body moves at once and nothing is simulated, so no gravity or velocity acts;
            // Unity's MovePosition applies on the next physics step.
            position = target;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The running program's folder; tests point it at their own copy of the data.
        /// </summary>
        public static string dataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;

        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Scenes are not files here: the host builds a scene's objects on sceneLoaded.
    /// </summary>
    public class Scene
    {
        internal readonly List<GameObject> objects = new List<GameObject>();

        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> loaded = new List<Scene>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount { get { return loaded.Count; } }

        public static Scene GetSceneAt(int index)
        {
            return loaded[index];
        }

        public static Scene GetSceneByName(string name)
        {
            return loaded.FirstOrDefault(s => s.name == name) ?? new Scene(name);
        }

        public static void LoadScene(string name)
        {
            LoadScene(name, LoadSceneMode.Single);
        }

        /// <summary>
        /// Single replaces the loaded scenes and their objects, calling OnDestroy on the started
        /// components; Additive adds one on top.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (MonoBehaviour behaviour in loaded.SelectMany(s => s.objects)
                    .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started).ToList())
                {
                    behaviour.Call("OnDestroy");
                }
                loaded.ForEach(s => s.isLoaded = false);
                loaded.Clear();
            }
            Scene scene = new Scene(name) { isLoaded = true };
            loaded.Add(scene);
            // Loading finishes inside this call, sceneLoaded included; Unity's LoadScene completes
            // in the next frame.
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
