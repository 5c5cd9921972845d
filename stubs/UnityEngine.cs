// Stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call.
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

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    // In memory; also read from and written to the file that PLAYERPREFS names, one key=value a line.
    public static class PlayerPrefs
    {
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
        static readonly Dictionary<string, string> values = File.Exists(file ?? "")
            ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => values.GetValueOrDefault(key, "");

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        /// <summary>
        /// Ints and strings share one store here, so a number saved with SetString is read back by
        /// GetInt; Unity keeps the two types apart.
        /// </summary>
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// This only adds the child to the new parent's list; it neither removes it from an old
        /// parent nor records the parent, unlike Unity.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();
        public string name;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour) behaviour.Enable();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the object's own flag counts here; Unity also deactivates the children of an
        /// inactive parent.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // Coroutines are kept on deactivation and resume on reactivation; Unity stops
                // them.
                if (value) behaviour.Enable(); else behaviour.Send("OnDisable");
            }
        }
    }

    // Unity's messages (Awake, OnEnable, Start, Update, OnDisable) are methods of any access, found by name.
    public class MonoBehaviour : Component
    {
        readonly List<IEnumerator> routines = new List<IEnumerator>();
        bool awake, started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine)) routines.Add(routine);
        }

        public void StopAllCoroutines() => routines.Clear();

        internal void Enable()
        {
            if (!awake) Send("Awake");
            awake = true;
            Send("OnEnable");
        }

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        internal void Frame()
        {
            if (!started) Send("Start");
            started = true;
            Send("Update");
        }

        internal void StepCoroutines()
        {
            foreach (IEnumerator routine in routines.ToList())
            {
                if (!Step(routine)) routines.Remove(routine);
            }
        }

        // A routine waits while its WaitForSeconds has scaled time left, else runs to its next yield.
        static bool Step(IEnumerator routine) =>
            routine.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0 || routine.MoveNext();
    }

    // The one member that Unity does not expose: plays a scene's active behaviours frame by frame.
    public static class PlayerLoop
    {
        public const float FrameLength = 0.02f;

        // Zero seconds plays one empty frame, which runs Start.
        public static void Play(IEnumerable<GameObject> scene, float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameLength));
            for (int i = 0; i < frames; i++)
            {
                Time.deltaTime = (seconds > 0 ? FrameLength : 0f) * Time.timeScale;
                foreach (MonoBehaviour behaviour in Active(scene)) behaviour.Frame();
                foreach (MonoBehaviour behaviour in Active(scene)) behaviour.StepCoroutines();
            }
        }

        static IEnumerable<MonoBehaviour> Active(IEnumerable<GameObject> scene) =>
            scene.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList().Where(behaviour => behaviour.gameObject.activeSelf);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
