// Stand-in for the Unity engine: the members that the game calls, and a player loop run a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of the engine's objects; a destroyed object compares equal to null.</summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Makes an empty active object named as the original, ignoring the rotation, unlike Unity,
        /// which clones the original's components and active state and adds "(Clone)" to the name.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            return copy;
        }
    }

    /// <summary>An object of the scene, holding components.</summary>
    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Includes components on inactive children, unlike Unity, whose default skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(PlayerLoop.objects
            .Where(o => o.transform.parent == transform).SelectMany(o => o.GetComponentsInChildren<T>())).ToArray();
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Place, turn and parent of a GameObject.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    /// <summary>A script: the loop calls its Awake, Start and Update by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance
            | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The loaded scene's objects and the frame loop.</summary>
    public static class PlayerLoop
    {
        public static List<GameObject> objects = new List<GameObject>();
        // Each coroutine with its owner and the scaled time at which its wait runs out.
        static List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double clock;

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        internal static void StartNew()
        {
            // Calls Start on inactive objects too, unlike Unity, which waits until the object is
            // active.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
        }
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.destroyed && routine.MoveNext())
                routines.Add((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
        internal static void Clear()
        {
            objects.ForEach(o => o.components.Append<Object>(o).ToList().ForEach(c => c.destroyed = true));
            objects.Clear();
            routines.Clear();
        }
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            StartNew();
            // Skips only objects hidden themselves, unlike Unity, which also skips children of
            // hidden parents and disabled behaviours.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.destroyed && b.gameObject.activeSelf))
                b.Call("Update");
            clock += Time.deltaTime;
            foreach (var r in routines.Where(r => r.until < clock + 0.0001).ToList())
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }
        }
    }

    /// <summary>A point in space.</summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public override string ToString() => string.Format("({0:0.#}, {1:0.#}, {2:0.#})", x, y, z);
    }

    /// <summary>A rotation, kept as its angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    /// <summary>Float maths.</summary>
    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float MoveTowards(float from, float to, float step) => Math.Abs(to - from) <= step ? to : from + Math.Sign(to - from) * step;
    }

    /// <summary>Random numbers.</summary>
    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Frame time and time scale.</summary>
    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    /// <summary>Saved settings, kept in a file in the program's folder.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(file);
        }
    }

    /// <summary>A coroutine's wait, in scaled time.</summary>
    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Hides a field in the editor.</summary>
    public class HideInInspector : Attribute
    {
    }

    /// <summary>The log, on standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>A text resource.</summary>
    public class TextAsset
    {
        public string text;
    }

    /// <summary>Reads Resources/path.txt from the program's folder.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : TextAsset, new() =>
            new T { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
    }

    /// <summary>The device's tilt.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads the scenes that the host registered by name.</summary>
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string name)
        {
            PlayerLoop.Clear();
            Debug.Log("Load scene " + name);
            // Replaces the scene at once inside the call, unlike Unity, which finishes loading on
            // the next frame; an unregistered name throws.
            scenes[name]();
            PlayerLoop.StartNew();
        }
    }
}
