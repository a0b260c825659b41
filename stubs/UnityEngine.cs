// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, behaving as Unity documents them, and Player, the host's own loop (frames, messages,
// Invoke, the pointer, keys and scene loads), so that the scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0f) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - Vector3.Scale(size, new Vector3(0.5f, 0.5f, 0.5f));
        public Vector3 max => center + Vector3.Scale(size, new Vector3(0.5f, 0.5f, 0.5f));

        public bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y
            && min.z <= other.max.z && max.z >= other.min.z;

        public bool Contains(Vector3 point) =>
            point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub, unlike Unity, where it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Opens nothing in this stub: it prints the link and keeps it in Player.OpenedURL, unlike
        /// Unity, which hands the link to the system.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            Player.OpenedURL = url;
        }

        /// <summary>
        /// Closes nothing in this stub: it prints and sets Player.QuitAsked, unlike a Unity player
        /// build, which exits.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Player.QuitAsked = true;
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition => Player.pointer;
        public static bool GetKeyDown(KeyCode key) => Player.keys.Contains(key);
    }

    /// <summary>
    /// No equality operator is overloaded here, so a destroyed object still compares unequal to
    /// null, unlike Unity, where it equals null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) => Player.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>Components of the type on active objects, in an array of that element type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Player.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is sent in this stub; Unity also calls OnEnable on activation and OnDisable
        /// on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Player.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Player.Wake(this);
            return component;
        }

        /// <summary>Calls the method of that name on each MonoBehaviour here; inactive objects get nothing.</summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            // In this stub a method name that no behaviour here defines is skipped in silence,
            // unlike Unity, whose default SendMessage logs an error when nothing receives it.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Player.Call(behaviour, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it calls neither OnEnable nor OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Player.time + time));
    }

    public class Transform : Component
    {
        internal Transform parent;
        readonly List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // No rotation plays any part in positions in this stub, unlike Unity, where a parent's
            // rotation turns its children's positions.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale);
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>Each angle is kept in [0, 360), as Unity reads them back.</summary>
        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3((value.x % 360f + 360f) % 360f, (value.y % 360f + 360f) % 360f, (value.z % 360f + 360f) % 360f);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position and scale, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            var scale = lossyScale;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = world;
            localScale = parent == null ? scale : Vector3.Divide(scale, parent.lossyScale);
            Player.Wake(gameObject);
        }

        internal IEnumerable<Transform> Children => children;
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        /// <summary>The world box; empty when the collider is disabled or its object inactive.</summary>
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return new Bounds();
                }
                var scale = transform.lossyScale;
                var world = Vector3.Scale(scale, size);
                return new Bounds(transform.position + Vector3.Scale(scale, center), new Vector3(Math.Abs(world.x), Math.Abs(world.y), Math.Abs(world.z)));
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Animator : Behaviour { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>Orthographic, on a fixed screen of 1280 x 720 pixels at 72 pixels a unit.</summary>
    public class Camera : Behaviour
    {
        const float Width = 1280f, Height = 720f, PixelsPerUnit = 72f;

        /// <summary>
        /// Takes the first enabled camera on an active object in this stub, unlike Unity, which
        /// looks for a camera tagged MainCamera.
        /// </summary>
        public static Camera main =>
            Player.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Both conversions pass z through unchanged in this stub, unlike Unity, where z is a
        /// distance from the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Width / 2f, (position.y - eye.y) * PixelsPerUnit + Height / 2f, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - Width / 2f) / PixelsPerUnit + eye.x, (position.y - Height / 2f) / PixelsPerUnit + eye.y, position.z);
        }
    }

    /// <summary>
    /// The host's part: the engine's loop. Each Frame runs Start for behaviours not yet started,
    /// then the pointer's messages, then Update, then the due Invokes, then the frame's Destroys and
    /// a scene load asked for. Input given between frames acts on the next one.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Vector3 pointer;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static bool pressing, releasing, loading;
        static GameObject pressed;
        static int frames;

        internal static double time => frames / 60.0;

        /// <summary>The build index last asked for by SceneManager.LoadScene, -1 before any.</summary>
        public static int Scene { get; private set; } = -1;
        public static string OpenedURL { get; internal set; }
        public static bool QuitAsked { get; internal set; }

        public static void MouseDown(Vector3 screen)
        {
            pointer = screen;
            pressing = true;
        }

        public static void MouseMove(Vector3 screen) => pointer = screen;

        public static void MouseUp() => releasing = true;

        public static void KeyDown(KeyCode key) => nextKeys.Add(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60f); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frames++;
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Pointer();
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var due in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                if (!due.target.destroyed && !due.target.gameObject.destroyed)
                {
                    Call(due.target, due.method);
                }
            }
            foreach (var obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            if (loading)
            {
                loading = false;
                objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Remove);
            }
        }

        /// <summary>Destroys every object and clears the pointer, keys, invokes, time and the scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            keys.Clear();
            nextKeys.Clear();
            pressing = releasing = loading = false;
            pressed = null;
            pointer = new Vector3();
            frames = 0;
            Scene = -1;
            OpenedURL = null;
            QuitAsked = false;
        }

        internal static void LoadScene(int sceneBuildIndex)
        {
            Scene = sceneBuildIndex;
            loading = true;
        }

        /// <summary>Awake, once, for the behaviours of an object that is now active, and its children's.</summary>
        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var child in gameObject.transform.Children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Call(MonoBehaviour behaviour, string name)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Takes a component, or an object with its children, out of the game at once.</summary>
        internal static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.Children.ToList())
            {
                Remove(child.gameObject);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        /// <summary>
        /// On a press, the nearest active object whose enabled BoxCollider is under the pointer gets
        /// OnMouseDown; OnMouseDrag follows each frame the button is held, and OnMouseUp on release.
        /// </summary>
        static void Pointer()
        {
            if (pressing)
            {
                pressing = false;
                pressed = HitTest();
                pressed?.SendMessage("OnMouseDown");
            }
            else if (releasing)
            {
                releasing = false;
                pressed?.SendMessage("OnMouseUp");
                pressed = null;
            }
            else
            {
                pressed?.SendMessage("OnMouseDrag");
            }
        }

        static GameObject HitTest()
        {
            var camera = Camera.main;
            if (camera == null)
            {
                return null;
            }
            var point = camera.ScreenToWorldPoint(pointer);
            GameObject nearest = null;
            float nearestZ = float.MaxValue;
            foreach (var gameObject in objects.Where(g => g.activeInHierarchy))
            {
                var collider = gameObject.GetComponent<BoxCollider>();
                if (collider == null || !collider.enabled)
                {
                    continue;
                }
                var box = collider.bounds;
                if (box.Contains(new Vector3(point.x, point.y, box.center.z)) && box.min.z < nearestZ)
                {
                    nearest = gameObject;
                    nearestZ = box.min.z;
                }
            }
            return nearest;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads no scene in this stub: at the frame's end the root objects not kept are removed and
    /// nothing replaces them, unlike Unity, which brings in the new scene's objects.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>The current scene's objects go at the end of this frame; Player.Scene tells which was asked for.</summary>
        public static void LoadScene(int sceneBuildIndex) => Player.LoadScene(sceneBuildIndex);
    }
}

// The scripts' "using UnityEngine.UI;" needs the namespace; they use nothing in it.
namespace UnityEngine.UI { }
