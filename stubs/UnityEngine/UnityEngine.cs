// Stand-in for the Unity engine, so that the scripts in src/ build and run here. It draws
// nothing, has no VR device, and moves bodies by one plain physics step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 up => new(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => Normalize(this);

        /// <summary>
        /// A zero vector gives NaN components here, while Unity returns zero for a vector too short
        /// to normalize.
        /// </summary>
        public static Vector3 Normalize(Vector3 value) => value / value.magnitude;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new() { w = 1 };
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Exp(float power) => (float)Math.Exp(power);
        public static float Log(float f) => (float)Math.Log(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new();

        public static float value => (float)generator.NextDouble();

        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Only the object's own components are copied, each shallowly by MemberwiseClone, and no
        /// Awake is sent; Unity also clones child objects and calls Awake on the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
            copy.transform.parent = null;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Only the parent's position is carried down, not its rotation or scale.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Every yielded value waits exactly one frame here, whatever it is; Unity honours
        /// WaitForSeconds and nested coroutines and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add(routine);
            }
        }

        public void CancelInvoke()
        {
            // Nothing is ever invoked here.
        }
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        internal Vector3 acceleration;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;

        public void AddForce(Vector3 force, ForceMode mode) => acceleration += force;
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public static class Resources
    {
        public static Object Load(string path) =>
            File.Exists(AppContext.BaseDirectory + "Resources/" + path + ".mat") ? new Material { name = path } : null;
    }

    public enum StereoTargetEyeMask
    {
        None,
        Both
    }

    public class Camera : Behaviour
    {
        public StereoTargetEyeMask stereoTargetEye { get; set; } = StereoTargetEyeMask.Both;

        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
    }

    // The stand-in's own: what Unity's player does with the scenes in the build.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<IEnumerator> routines = new();
        static readonly HashSet<MonoBehaviour> started = new();

        /// <summary>
        /// Only Start, Update and LateUpdate are sent, and physics is stepped once a frame by the
        /// frame's delta; Unity also sends Awake, OnEnable and FixedUpdate and steps physics at a
        /// fixed interval.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            // Routines started in this frame take their next step in the next one.
            var due = routines.ToArray();
            // started.Add is true only once a script, so Start runs once on each, copies included.
            SendAll("Start", started.Add);
            // No gravity, drag or collision is applied here, unlike Unity, where a new Rigidbody
            // falls under gravity.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity += body.acceleration * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                body.acceleration = Vector3.zero;
            }
            SendAll("Update", started.Contains);
            foreach (var routine in due)
            {
                if (!routine.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
            SendAll("LateUpdate", started.Contains);
        }

        // The message goes to each enabled script that passes the test; its method is found by
        // name, public or private, as Unity finds it.
        static void SendAll(string message, Func<MonoBehaviour, bool> test)
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled && test(s)))
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static string loadedDeviceName { get; private set; } = "";
        public static bool enabled { get; set; }

        /// <summary>
        /// The device changes at once here; Unity switches it only on the next frame.
        /// </summary>
        public static void LoadDeviceByName(string deviceName)
        {
            loadedDeviceName = deviceName;
            // The empty name is no device: XR goes off.
            enabled &= deviceName != "";
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>
        /// The new scene replaces the old one at once here; Unity finishes a LoadScene in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Engine.scenes.TryGetValue(sceneName ?? "", out Action build))
            {
                Debug.Log("Error: scene '" + sceneName + "' is not in the build");
                return;
            }
            Engine.objects.Clear();
            Engine.routines.Clear();
            build();
        }
    }
}
