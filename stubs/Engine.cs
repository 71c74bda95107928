// Stand-in for the Unity engine, not the real thing: the frame loop that a host drives, and the
// static services the game's scripts call (time, input, player prefs, application, screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// What the host calls: Reset for a new scene, Load once it is built, Frame for each frame of
    /// 1/60 s, Broadcast for messages such as OnApplicationPause.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static bool live;
        private static int frame;
        private static double time;
        private static double fixedTime;

        public static bool quitRequested { get; internal set; }

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            coroutines.Clear();
            contacts.Clear();
            live = false;
            quitRequested = false;
            frame = 0;
            time = fixedTime = 0;
            // timeScale goes back to 1 on each Reset, whereas in Unity it keeps its value across
            // scene loads.
            Time.timeScale = 1;
            Time.fixedUnscaledTime = 0;
            Input.Clear();
            AudioSource.played.Clear();
        }

        /// <summary>
        /// Every active object gets Awake and OnEnable in creation order; Start comes with the
        /// first frame.
        /// </summary>
        public static void Load()
        {
            live = true;
            foreach (GameObject g in objects.ToArray())
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        Activate(c);
                    }
                }
            }
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s of scaled time here, whereas Unity's deltaTime
            // follows the real time between frames.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (behaviours[i] is MonoBehaviour b && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            while (fixedTime + 0.02 <= time + 1e-9)
            {
                fixedTime += 0.02;
                Time.fixedUnscaledTime += 0.02f;
                Each("FixedUpdate");
                Physics(0.02f);
            }
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.yieldFrame < frame && time >= c.resumeAt)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Behaviour b in behaviours)
            {
                if (b is Animator animator && b.isActiveAndEnabled)
                {
                    animator.Advance(Time.deltaTime);
                }
            }
            Each("LateUpdate");
            Input.EndFrame();
        }

        /// <summary>
        /// Sends a message to every active behaviour, as Unity does with OnApplicationPause.
        /// </summary>
        public static void Broadcast(string message, object argument)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is MonoBehaviour m && m.isActiveAndEnabled)
                {
                    Send(m, message, argument);
                }
            }
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour || c is Animator)
            {
                behaviours.Add((Behaviour)c);
            }
            if (c is Collider2D collider)
            {
                colliders.Add(collider);
            }
            if (c is Rigidbody2D body)
            {
                bodies.Add(body);
            }
        }

        /// <summary>
        /// Brings activeInHierarchy up to date below g, with Awake/OnEnable or OnDisable for what
        /// changed.
        /// </summary>
        internal static void Refresh(GameObject g)
        {
            Transform parent = g.transform.parent;
            bool now = g.activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            if (now == g.activeInHierarchy)
            {
                return;
            }
            g.activeInHierarchy = now;
            if (live)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (now)
                    {
                        Activate(c);
                    }
                    else
                    {
                        Deactivate(c);
                    }
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        private static void Activate(Component c)
        {
            if (c is Animator animator)
            {
                animator.Restart();
            }
            if (c is MonoBehaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnEnable");
                }
            }
        }

        private static void Deactivate(Component c)
        {
            if (c is MonoBehaviour b)
            {
                coroutines.ForEach(r => r.done |= r.owner == b);
                if (b.enabled && b.awoken)
                {
                    Send(b, "OnDisable");
                }
            }
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.yieldFrame = frame;
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        private static void Each(string message)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (behaviours[i] is MonoBehaviour b && b.started && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name, private ones and those of base classes included.
        /// </summary>
        private static void Send(MonoBehaviour b, string message, params object[] arguments)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                }
                methods[(b.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(b, arguments.Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script method reaches the host with its original stack trace
                // and ends the frame, whereas Unity logs it and goes on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Moves each body by its velocity, one axis at a time, then sends OnTriggerEnter2D once
        /// and OnTriggerStay2D while an overlap lasts, to both objects.
        /// </summary>
        private static void Physics(float step)
        {
            var now = new List<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in bodies)
            {
                if (!body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Move(body, new Vector3(body.velocity.x * step, 0, 0));
                Move(body, new Vector3(0, body.velocity.y * step, 0));
                foreach (Collider2D mine in body.gameObject.components.OfType<Collider2D>())
                {
                    // An overlap counts whether or not either collider is a trigger, unlike Unity,
                    // which sends trigger messages only when one of the pair is a trigger and
                    // collision messages otherwise.
                    now.AddRange(colliders.Where(other => other.gameObject != body.gameObject && other.enabled && other.gameObject.activeInHierarchy && mine.Overlaps(other)).Select(other => (mine, other)));
                }
            }
            // A pair that stops overlapping just drops out of contacts; no OnTriggerExit2D is
            // sent, as Unity would send.
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Message(a.gameObject, message, b);
                Message(b.gameObject, message, a);
            }
            contacts = new HashSet<(Collider2D, Collider2D)>(now);
        }

        /// <summary>
        /// A move that would overlap a solid collider goes only as far as the contact.
        /// </summary>
        private static void Move(Rigidbody2D body, Vector3 move)
        {
            if (move.magnitude == 0)
            {
                return;
            }
            Transform t = body.transform;
            Vector3 start = t.position;
            float free = 0;
            float blocked = 1;
            t.position = start + move;
            if (!Blocked(body.gameObject))
            {
                return;
            }
            // The body stops at the contact found by these halvings, and its velocity is left as
            // it was, whereas Unity's solver also changes the velocity at a contact.
            for (int halving = 0; halving < 12; halving++)
            {
                float half = (free + blocked) / 2;
                t.position = start + move * half;
                if (Blocked(body.gameObject))
                {
                    blocked = half;
                }
                else
                {
                    free = half;
                }
            }
            t.position = start + move * free;
        }

        private static bool Blocked(GameObject g)
        {
            return g.components.OfType<Collider2D>().Any(mine => colliders.Any(other => !other.isTrigger && other.gameObject != g && other.gameObject.activeInHierarchy && mine.Overlaps(other)));
        }

        private static void Message(GameObject g, string message, object argument)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (g.activeInHierarchy)
                {
                    Send(b, message, argument);
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedUnscaledDeltaTime => 0.02f;
        public static float fixedUnscaledTime { get; internal set; }
    }

    /// <summary>
    /// Unity's SystemLanguage names many more languages; here any other culture gives Unknown.
    /// </summary>
    public enum SystemLanguage
    {
        English,
        French,
        German,
        Italian,
        Portuguese,
        Russian,
        Spanish,
        Unknown
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// From the process's culture: de-DE gives German, a language not listed gives Unknown.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string language = new CultureInfo(CultureInfo.CurrentCulture.TwoLetterISOLanguageName).EnglishName;
                return Enum.TryParse(language, out SystemLanguage found) ? found : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            // Only a flag is set for the host to read, whereas Unity's Quit closes a built player.
            Engine.quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes are 0 until the host sets them, whereas Unity reports the window's size and
        /// has no setter.
        /// </summary>
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>
    /// The host feeds it a frame at a time: PressKey for the next frame, SetMouse for the pointer.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static bool held;
        private static bool wasHeld;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        /// <summary>
        /// Only button 0 exists here; other buttons always read false, whereas Unity also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && held && !wasHeld;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !held && wasHeld;
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void SetMouse(bool down, Vector3 position)
        {
            held = down;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            wasHeld = held;
            pressed.Clear();
        }

        internal static void Clear()
        {
            held = wasHeld = false;
            pressed.Clear();
        }
    }

    /// <summary>
    /// Kept in the file that PLAYERPREFS names, else in the user's config folder; read again
    /// whenever that name changes.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string loadedPath;
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-standin", "PlayerPrefs.txt");
                }
                if (path != loadedPath)
                {
                    loadedPath = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Each call rewrites the whole file, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
            File.WriteAllLines(loadedPath, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// There is no Java runtime off Android, so these throw as soon as they are made.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new PlatformNotSupportedException("No Java runtime: " + className);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException(methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new PlatformNotSupportedException(fieldName);
        }
    }
}
