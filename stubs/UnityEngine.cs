// A plain stand-in for the Unity engine (UnityEngine): only the members that the game's scripts and
// the example that plays Unity's part use, and the frame loop that Unity runs. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static readonly List<GameObject> World = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no active object has gives null here, while Unity throws for a tag that
            // is not defined in its tag settings.
            return World.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.Advance(new Engine.Routine { owner = this, steps = routine }); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>The host's side: runs the frames as Unity does, each of one fixed step.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double until; }
        static readonly List<Routine> routines = new List<Routine>();
        static double now;

        public static void Seconds(float seconds) { Run((int)Math.Round(seconds / Time.deltaTime)); }

        public static void Run(int frames = 1)
        {
            for (var i = 0; i < frames; i++)
            {
                now += Time.deltaTime;
                Send("Awake", b => !b.awoken && (b.awoken = true));
                Send("Start", b => b.enabled && !b.started && (b.started = true));
                Send("FixedUpdate", b => true);
                // Moves each non-kinematic body by its velocity alone, with no gravity, drag or
                // collisions, and ignores constraints. In Unity's physics, FreezeAll holds the
                // body still.
                foreach (var body in Live().OfType<Rigidbody>().Where(r => !r.isKinematic))
                    body.transform.position += body.velocity * Time.deltaTime;
                Send("Update", b => true);
                routines.RemoveAll(r => !r.owner.gameObject.activeSelf);
                foreach (var routine in routines.Where(r => r.until <= now + 1e-4).ToList())
                    Advance(routine);
            }
        }

        internal static void Advance(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.steps.MoveNext()) return;
            routine.until = now + ((routine.steps.Current as WaitForSeconds)?.seconds ?? Time.deltaTime);
            routines.Add(routine);
        }

        internal static void Clear()
        {
            GameObject.World.Clear();
            routines.Clear();
        }

        static IEnumerable<Component> Live()
        {
            return GameObject.World.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
        }

        // Unity finds these messages by name, private or public; inactive objects and disabled
        // behaviours get none.
        static void Send(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (var behaviour in Live().OfType<MonoBehaviour>())
                if (behaviour.gameObject.activeSelf && (message == "Awake" || behaviour.enabled) && due(behaviour))
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                        ?.Invoke(behaviour, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localEulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Both do nothing in this stub, unlike Unity's Animator, which sets the named parameter.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return $"({x:0.00}, {y:0.00}, {z:0.00})"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // Unity's order: about z first, then x, then y.
        internal static Quaternion Euler(Vector3 degrees)
        {
            return Axis(0, 1, 0, degrees.y) * Axis(1, 0, 0, degrees.x) * Axis(0, 0, 1, degrees.z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            var half = degrees * Math.PI / 360;
            var s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // Read back from the rotation matrix of that order, each angle in 0..360.
        public Vector3 eulerAngles
        {
            get
            {
                var sinX = Math.Clamp(-2 * (y * z - w * x), -1, 1);
                var ex = Math.Asin(sinX);
                var ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                var ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
            set { this = Euler(value); }
        }

        static float Degrees(double radians)
        {
            var degrees = Math.Round(radians * 180 / Math.PI, 4) % 360;
            return (float)(degrees < 0 ? degrees + 360 : degrees);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s for every frame, Unity's default physics step. In Unity, deltaTime is the
        /// real time since the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws for a name that is not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }

        /// <summary>The host's side: sets an axis, as a device would.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        public static void LoadLevel(int index)
        {
            Engine.Clear();
            loadedLevel = index;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves PlayerPrefs
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Sprite { }
}
