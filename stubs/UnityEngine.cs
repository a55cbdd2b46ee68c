// Stand-in for the Unity engine, which does not run here and is not rebuilt: only what src/ and a
// scene built in code use, in the engine's names, and a small frame loop (Engine.Frame) in place of
// the engine's own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
    }
    /// <summary>
    /// Both renderers start with enabled false here, unlike Unity, where a new renderer is enabled.
    /// </summary>
    public class MeshRenderer : Component { public bool enabled; }
    public class SkinnedMeshRenderer : Component { public bool enabled; }

    public class MonoBehaviour : Component {
        internal bool started;
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }
        public static void print(object message) { Debug.Log(message); }
        // Calls this behaviour's method of that name, public or not; what it throws is logged.
        public void SendMessage(string methodName)
        {
            try { GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }

    public class GameObject {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        internal IEnumerable<MonoBehaviour> behaviours { get { return components.OfType<MonoBehaviour>().ToList(); } }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf) (c as MonoBehaviour)?.SendMessage("OnEnable");
            return c;
        }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity, which calls OnDisable on the
        /// object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (value) foreach (var b in behaviours) b.SendMessage("OnEnable");
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public static class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;
        // One frame of unscaled seconds: Start once, Update on active objects, then due Invokes.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.behaviours))
            {
                if (!b.started) { b.started = true; b.SendMessage("Start"); }
                b.SendMessage("Update");
            }
            foreach (var i in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(i);
                i.target.SendMessage(i.method);
            }
        }
        // What a scene load does: the scene's objects and their pending Invokes are gone.
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
        }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }
    public struct Quaternion { }

    public static class Time {
        public static float deltaTime;
        public static float timeScale = 1;
    }
    public static class PlayerPrefs {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return values.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
    }
    public static class AudioListener { public static bool pause; }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Application {
        public static int loadedLevel;
        // Set by the start: builds the scene of that index once the old one is gone.
        public static Action<int> onLoadLevel;
        public static void LoadLevel(int index)
        {
            Engine.Clear();
            loadedLevel = index;
            onLoadLevel?.Invoke(index);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }
    public class Text : Component { public string text; }
}
