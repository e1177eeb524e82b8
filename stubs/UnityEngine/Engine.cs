// Stand-in for the Unity engine: Engine is this stand-in's own driver, the part of Unity's player
// that loads scenes, sends the scripts their messages, runs frames and coroutines, and reports the
// contacts that a physics engine would find. There is no physics, rendering or audio here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame in seconds, before Time.timeScale.</summary>
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Contact> contacts = new List<Contact>();
        static string pendingScene;
        static bool building, sceneLoaded;
        static double time;
        static int frame;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }
        class Contact { public GameObject a, b; public bool trigger; }

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void AddScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        /// <summary>Destroys every object and clears the engine's state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
                Destroy(o);
            routines.Clear();
            contacts.Clear();
            pendingScene = null;
            sceneLoaded = false;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Input.touches.Clear();
            Input.keys.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Screen.dpi = 400f;
        }

        internal static void Load(string name) { pendingScene = name; }

        public static void SetTouches(params Vector2[] positions)
        {
            Input.touches.Clear();
            foreach (Vector2 p in positions)
                Input.touches.Add(new Touch { position = p });
        }

        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        /// <summary>One frame: a pending scene load, Starts, contacts staying, Updates, coroutines.</summary>
        public static void Frame()
        {
            if (pendingScene != null)
                LoadPending();
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            foreach (MonoBehaviour script in Scripts())
                if (!script.started && script.enabled && Live(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            if (Time.timeScale > 0f)
                foreach (Contact contact in contacts.ToArray())
                    Deliver(contact, "Stay");
            foreach (MonoBehaviour script in Scripts())
                if (script.started && script.enabled && Live(script))
                    Send(script, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!Live(routine.owner))
                    routines.Remove(routine);
                else if (routine.frame < frame && time >= routine.until)
                    Advance(routine);
            }
            Input.keys.Clear();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            KeyValuePair<int, Action> scene;
            if (!scenes.TryGetValue(name, out scene))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject o in objects.ToArray())
                if (!Root(o).kept)
                    Destroy(o);
            building = true;
            try { scene.Value(); }
            finally { building = false; }
            Activated();
            if (sceneLoaded)
                foreach (MonoBehaviour script in Scripts())
                    if (Live(script))
                        Send(script, "OnLevelWasLoaded", scene.Key);
            sceneLoaded = true;
        }

        /// <summary>Awake, once, for every script whose object is now active.</summary>
        internal static void Activated()
        {
            if (building)
                return;
            foreach (MonoBehaviour script in Scripts())
                if (!script.awoken && Live(script))
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
        }

        /// <summary>Coroutines end when their object is deactivated.</summary>
        internal static void Deactivated() { routines.RemoveAll(r => !Live(r.owner)); }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour script) { return !script.destroyed && script.gameObject.activeInHierarchy; }

        static GameObject Root(GameObject o) { return o.transform.parent == null ? o : Root(o.transform.parent.gameObject); }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        // As in Unity, an exception is printed and the frame goes on.
        static void Report(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
            return new Coroutine();
        }

        static void Advance(Routine routine)
        {
            routines.Remove(routine);
            bool more;
            try { more = routine.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
                return;
            // Any other yielded value, a nested IEnumerator included, only resumes the routine on
            // a later frame without running it; Unity would run a yielded IEnumerator as a nested
            // coroutine and wait for it to finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.until = wait == null ? time : time + wait.seconds;
            routine.frame = frame;
            routines.Add(routine);
        }

        /// <summary>A contact begins, as the physics engine would report it: Enter now, Stay each frame.</summary>
        public static void Begin(GameObject a, GameObject b, bool trigger)
        {
            Contact contact = new Contact { a = a, b = b, trigger = trigger };
            contacts.Add(contact);
            Deliver(contact, "Enter");
        }

        public static void End(GameObject a, GameObject b, bool trigger)
        {
            Contact contact = contacts.Find(c => c.trigger == trigger && (c.a == a && c.b == b || c.a == b && c.b == a));
            if (contact == null)
                return;
            contacts.Remove(contact);
            Deliver(contact, "Exit");
        }

        static void Deliver(Contact contact, string phase)
        {
            Collider a = contact.a.GetComponent<Collider>(), b = contact.b.GetComponent<Collider>();
            if (a == null || b == null || !a.enabled || !b.enabled || !contact.a.activeInHierarchy || !contact.b.activeInHierarchy)
                return;
            string message = (contact.trigger ? "OnTrigger" : "OnCollision") + phase;
            foreach (MonoBehaviour script in contact.a.GetComponents<MonoBehaviour>())
                Send(script, message, contact.trigger ? (object)b : new Collision(contact.b));
            foreach (MonoBehaviour script in contact.b.GetComponents<MonoBehaviour>())
                Send(script, message, contact.trigger ? (object)a : new Collision(contact.a));
        }

        /// <summary>
        /// Destruction here takes effect at once, children and contacts included, whereas Unity's
        /// Object.Destroy waits until after the current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            GameObject o = obj as GameObject;
            Component component = obj as Component;
            if (component != null)
                component.gameObject.components.Remove(component);
            if (o != null)
            {
                foreach (GameObject child in objects.Where(x => ReferenceEquals(x.transform.parent, o.transform)).ToArray())
                    Destroy(child);
                objects.Remove(o);
                contacts.RemoveAll(c => ReferenceEquals(c.a, o) || ReferenceEquals(c.b, o));
                foreach (Component c in o.components)
                    c.destroyed = true;
            }
            obj.destroyed = true;
        }

        internal static void Keep(Object target)
        {
            GameObject o = target as GameObject ?? ((Component)target).gameObject;
            // The whole root is kept even when target is a child object; Unity's DontDestroyOnLoad
            // only acts on root objects and warns for others.
            Root(o).kept = true;
        }
    }
}
