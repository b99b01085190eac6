// Stand-in for the Unity engine (UnityEngine): objects, components and the engine's static services,
// only the members the game calls. Player.cs is the host that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name without "(Clone)" and gets no Awake or
        /// OnEnable. An Object that is not a GameObject is copied field by field.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.Clone();
        }

        internal virtual Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (Player.loading)
                return;
            if (value && activeInHierarchy)
                Activate();
            else if (!value)
                foreach (MonoBehaviour b in Tree(false).SelectMany(g => g.components.OfType<MonoBehaviour>()))
                    b.live = false;
        }

        // What a scene load or an activation sends: Awake once, OnEnable each time, children after.
        internal void Activate()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awake)
                {
                    b.awake = true;
                    b.Send("Awake");
                }
                if (activeInHierarchy && b.enabled && !b.live)
                {
                    b.live = true;
                    b.Send("OnEnable");
                }
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    child.gameObject.Activate();
        }

        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !activeInHierarchy)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Tree(activeOnly))
                    yield return g;
        }

        /// <summary>
        /// Unity calls Awake at once on a component added to an active object; this stub sends
        /// Awake only when Activate later runs.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal override Object Clone()
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            foreach (Component c in components.Skip(1))
            {
                Component cc = (Component)c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children)
                ((GameObject)child.gameObject.Clone()).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public int childCount => children.Count;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only a direct child with exactly this name matches; Unity's Transform.Find also accepts
        /// a slash-separated path.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(new Player.Timed { owner = this, routine = routine });
        }

        public void Invoke(string methodName, float time)
        {
            Player.timed.Add(new Player.Timed { owner = this, method = methodName, at = Player.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Player.timed.RemoveAll(t => t.owner == this && t.method == methodName);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Prints the clip's name instead of playing it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + clip?.name); }
    }

    public class Animation : Component
    {
        public void Play(string animation) { Console.WriteLine("[anim] " + gameObject.name + " " + animation); }
    }

    public class CanvasGroup : Component
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Math.Clamp(value, 0, 1); }
        public bool interactable = true;
    }

    public class SerializeField : Attribute { }

    public class Space : Attribute
    {
        public Space(float height) { }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Player.key == key; }
    }

    public static class Time
    {
        public static float deltaTime => Player.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Player.pending = index; }
        public static void LoadLevel(string name) { Player.pending = name; }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            Player.quit = true;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Resources
    {
        /// <summary>
        /// Unlike Unity, this finds an asset only as a .png file in a Resources folder beside the
        /// program, and yields only Sprites; any other type gives null.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
            return type == typeof(Sprite) && found ? new Sprite { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    // Kept as key, tab, value lines in Player's file, read at first use and written by Save.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps prefs in platform storage and also writes them when the application quits;
        /// this stub writes its text file only on Save.
        /// </summary>
        internal static string file = "PlayerPrefs.txt";
        internal static Dictionary<string, string> data;

        static Dictionary<string, string> Data => data ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Data.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Data[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void Save() { File.WriteAllLines(file, Data.Select(p => p.Key + "\t" + p.Value)); }
    }

    // No user is signed in here, so every report fails.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[score] " + score + " " + board);
            callback(false);
        }
    }
}
