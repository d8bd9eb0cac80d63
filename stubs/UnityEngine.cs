// Stand-in for the Unity engine (UnityEngine): plain objects, components, maths and the frame loop, with no
// rendering, physics or sound. Only the members that the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Example")]

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a ? a : null, b ? b : null);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineLoop.objects.Where(g => g && g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            EngineLoop.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            foreach (Behaviour behaviour in components.OfType<Behaviour>().Where(b => b.enabled).ToList())
            {
                EngineLoop.Call(behaviour, value ? "OnEnable" : "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            // Awake runs as soon as the component is added, even on an inactive object, unlike
            // Unity, which waits until the object is first activated.
            EngineLoop.Call(component, "Awake");
            if (activeSelf)
            {
                EngineLoop.Call(component, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(g => g && g.activeSelf && g.name == name);
        }

        public void SendMessage(string methodName, object value)
        {
            // Each behaviour with a matching method gets the call, and nothing happens when none
            // has one, unlike Unity, which by default logs an error when there is no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                EngineLoop.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public object StartCoroutine(IEnumerator routine)
        {
            // The routine runs at once up to its first yield, as in Unity, but it starts even on
            // an inactive object, where Unity refuses and logs an error.
            EngineLoop.Resume(this, routine);
            return routine;
        }

        public object StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, value));
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineLoop.Call(this, methodName);
        }
    }

    // There are no parents, so local values are the world values.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);

        /// <summary>
        /// Read-only here, unlike Unity, where localPosition can be set.
        /// </summary>
        public Vector3 localPosition
        {
            get { return position; }
        }

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation.eulerAngles = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return rotation.eulerAngles; }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        const float Radians = (float)Math.PI / 180f;
        System.Numerics.Quaternion value;

        // Unity's order: Z first, then X, then Y, which is yaw (Y), pitch (X), roll (Z) applied roll first.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians) };
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { value = System.Numerics.Quaternion.Lerp(a.value, b.value, Math.Clamp(t, 0f, 1f)) };
        }

        public Vector3 eulerAngles
        {
            get
            {
                double x = value.X, y = value.Y, z = value.Z, w = value.W;
                double r02 = 2 * (x * z + w * y), r22 = 1 - 2 * (x * x + y * y);
                double cosPitch = Math.Sqrt(r02 * r02 + r22 * r22);
                double pitch = Math.Atan2(-2 * (y * z - w * x), cosPitch);
                double yaw = Math.Atan2(r02, r22), roll = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                if (cosPitch < 1e-3)
                {
                    // Gimbal lock: all of the turn is put on the Y axis, as Unity does.
                    yaw = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                    roll = 0;
                }
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
            set
            {
                this = Euler(value.x, value.y, value.z);
            }
        }

        static float Degrees(double radians)
        {
            // Rounded to four decimals, unlike Unity, and wrapped into 0 to 360, so -90 gives 270.
            // Adding 0 turns a negative zero into 0.
            float degrees = (float)Math.Round(radians * 180 / Math.PI, 4);
            return degrees < 0f ? degrees + 360f : degrees + 0f;
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Clamp(value, min, max);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1f;

        public static float deltaTime
        {
            // A fixed 0.02 seconds per frame times timeScale, unlike Unity, which measures real
            // frame time.
            get { return EngineLoop.FrameTime * timeScale; }
        }
    }

    public enum DeviceOrientation
    {
        Unknown
    }

    // The device: the host sets what its sensors read.
    public static class Input
    {
        public static Vector3 acceleration;
        public static DeviceOrientation deviceOrientation;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            // Only logs the clip's name, where Unity would play the clip.
            Debug.Log("PlayOneShot " + clip.name);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white
        {
            get { return new Color { r = 1f, g = 1f, b = 1f, a = 1f }; }
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The frame loop that Unity runs: Start, FixedUpdate, Update, coroutines and Invokes, then LateUpdate.
    /// </summary>
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wakeAt)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Step(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.time += Time.deltaTime;
                Each("Start", b => !b.started, b => b.started = true);
                if (Time.timeScale > 0f)
                {
                    // FixedUpdate runs exactly once per frame while timeScale is positive, unlike
                    // Unity, which runs as many physics steps as the scaled time calls for.
                    Each("FixedUpdate");
                }
                Each("Update");
                foreach (var entry in waiting.ToList())
                {
                    if (entry.wakeAt <= Time.time + 1e-4f)
                    {
                        waiting.Remove(entry);
                        if (entry.owner && entry.owner.gameObject.activeSelf)
                        {
                            Resume(entry.owner, entry.routine);
                        }
                    }
                }
                Each("LateUpdate");
            }
        }

        // Unloads the scene: every object destroyed, time back to 0.
        public static void Clear()
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                foreach (Component component in gameObject.components.ToList())
                {
                    Call(component, "OnDestroy");
                }
            }
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            waiting.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
        }

        static void Each(string message, Func<MonoBehaviour, bool> when = null, Action<MonoBehaviour> before = null)
        {
            foreach (MonoBehaviour behaviour in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeSelf && (when == null || when(behaviour)))
                {
                    before?.Invoke(behaviour);
                    Call(behaviour, message);
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // A WaitForSeconds wakes at Time.time plus its seconds. Any other yield, null
                // included, wakes at the current time, so a coroutine started during Start or
                // Update resumes in the same frame's waiting pass, where Unity resumes a yield
                // null on the next frame.
                waiting.Add((owner, routine, Time.time + (wait == null ? 0f : wait.seconds)));
            }
        }

        // Calls a message method, private ones too; as in Unity, an exception is logged and the frame goes on.
        internal static object Call(object target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }
}
