// Stand-in for the host program that runs a Unity game (the player): registered levels, the
// messages of a scene load, frames with Invoke and coroutines, and the standard-input commands
// that stand for the player's touches and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double at;
        }

        /// <summary>
        /// Every frame moves the clock by exactly this many seconds, so a wait of N seconds runs N
        /// / 0.02 frames; the Unity player's frame time varies from frame to frame instead.
        /// </summary>
        public const float FrameTime = 0.02f;
        static Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timed> timed = new List<Timed>();
        internal static double time;
        internal static bool loading, quit;
        internal static KeyCode? key;
        internal static object pending;

        public static string PrefsFile
        {
            set
            {
                PlayerPrefs.file = value;
                PlayerPrefs.data = null;
            }
        }

        public static void Register(int index, string name, Action build)
        {
            levels[index] = (name, build);
        }

        public static void Load(object level)
        {
            int index = level is int i ? i : levels.Where(l => l.Value.name == (string)level).Select(l => l.Key).DefaultIfEmpty(-1).First();
            if (!levels.ContainsKey(index))
            {
                Console.WriteLine("[level] " + level + " (not in this build)");
                return;
            }
            Console.WriteLine("[level] " + levels[index].name);
            objects.Clear();
            timed.Clear();
            quit = false;
            loading = true;
            levels[index].build();
            loading = false;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && g.activeSelf)
                    g.Activate();
            Frame();
        }

        public static void Run(TextReader input)
        {
            string line;
            while (!quit && (line = input.ReadLine()) != null)
                Do(line);
        }

        public static void Do(string command)
        {
            string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject g = w.Length > 1 ? Named(w[1]) : null;
            switch (w.FirstOrDefault())
            {
                case "click":
                    Button b = g?.GetComponent<Button>();
                    if (b == null || !Clickable(b))
                    {
                        Console.WriteLine(w[1] + " can't be clicked");
                        break;
                    }
                    EventSystem.current.currentSelectedGameObject = g;
                    b.onClick.Invoke();
                    Frame();
                    break;
                case "key":
                    key = Enum.Parse<KeyCode>(w[1]);
                    Frame();
                    break;
                case "slider":
                    Slider s = g.GetComponent<Slider>();
                    s.value = float.Parse(w[2], CultureInfo.InvariantCulture);
                    s.onValueChanged.Invoke(s.value);
                    break;
                case "wait":
                    for (int n = (int)Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); n > 0 && !quit; n--)
                        Frame();
                    break;
                case "show":
                    foreach (GameObject root in objects.Where(o => o.transform.parent == null && o.activeSelf))
                        Show(root, 0);
                    break;
                default:
                    Console.WriteLine("commands: click NAME[#N], key Escape, slider NAME VALUE, wait SECONDS, show");
                    break;
            }
        }

        // NAME#N is the N-th active object of that name, from 0.
        static GameObject Named(string name)
        {
            string[] p = name.Split('#');
            return objects.Where(o => o.name == p[0] && o.activeInHierarchy).ElementAtOrDefault(p.Length > 1 ? int.Parse(p[1]) : 0);
        }

        static bool Clickable(Button b)
        {
            bool groups = Ancestors(b.gameObject).All(o => o.GetComponent<CanvasGroup>()?.interactable ?? true);
            return b.enabled && b.interactable && b.gameObject.activeInHierarchy && groups;
        }

        static IEnumerable<GameObject> Ancestors(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                yield return t.gameObject;
        }

        static void Show(GameObject g, int depth)
        {
            string line = new string(' ', depth * 2) + g.name;
            foreach (Component c in g.components)
                line += c switch
                {
                    Text t => " \"" + t.text + "\"",
                    Image i => " [" + i.sprite?.name + "]",
                    CanvasGroup cg when cg.alpha < 1 => " alpha " + cg.alpha.ToString("0.##", CultureInfo.InvariantCulture),
                    Button b when !Clickable(b) => " (can't click)",
                    _ => ""
                };
            Console.WriteLine(line);
            foreach (Transform child in g.transform.children.Where(c => c.gameObject.activeSelf))
                Show(child.gameObject, depth + 1);
        }

        // One frame: Start where it is due, Update, then the Invokes and coroutines that are due.
        static void Frame()
        {
            time += FrameTime;
            MonoBehaviour[] live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in live)
                b.Send("Update");
            key = null;
            foreach (Timed t in timed.Where(t => t.at <= time + 0.001).ToArray())
            {
                if (t.routine != null)
                    Step(t);
                else if (timed.Remove(t))
                    t.owner.Send(t.method);
            }
            LoadPending();
        }

        // Runs a coroutine to its next yield: null waits one frame, WaitForSeconds its time.
        internal static void Step(Timed t)
        {
            timed.Remove(t);
            if (!t.routine.MoveNext())
                return;
            // Any yielded value other than WaitForSeconds resumes after one frame here, while in
            // Unity yielding a coroutine started by StartCoroutine waits until that coroutine
            // ends.
            t.at = time + (t.routine.Current is WaitForSeconds w ? w.seconds : FrameTime / 2);
            timed.Add(t);
        }

        static void LoadPending()
        {
            object level = pending;
            pending = null;
            if (level != null)
                Load(level);
        }
    }
}
