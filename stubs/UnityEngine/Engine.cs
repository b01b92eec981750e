// Stand-in for the Unity engine: the frame loop, time, input, scene loading and the host's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: builds scenes from their set-ups and plays frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(string name, Action setUp)> buildList = new List<(string, Action)>();
        static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int activeScene = -1, sceneToLoad = -1;
        static double fixedTime;

        /// <summary>Adds a scene to the build list; its set-up makes the scene's objects.</summary>
        public static void AddScene(string name, Action setUp) => buildList.Add((name, setUp));

        /// <summary>A template for Instantiate: it stands in no scene and is never updated itself.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            roots.Remove(prefab);
            return prefab;
        }

        /// <summary>Throws every object away and sets the clock, keys and dice back, for a new game.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots)
            {
                Kill(root);
            }
            roots.Clear();
            invokes.Clear();
            destroyed.Clear();
            touching.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Time.time = 0;
            fixedTime = 0;
            activeScene = sceneToLoad = -1;
            Application.quitting = false;
            // Random always starts from seed 1 after Reset, so every run repeats the same rolls,
            // whereas Unity's Random starts from a different seed each run.
            Random.rng = new System.Random(1);
        }

        /// <summary>The objects of the scene that are active, in hierarchy order.</summary>
        public static List<GameObject> Active()
        {
            var active = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Active(root, active);
            }
            return active;
        }

        internal static List<GameObject> Active(GameObject root, List<GameObject> active = null)
        {
            active ??= new List<GameObject>();
            if (root.activeSelf && !root.marked)
            {
                active.Add(root);
                foreach (Transform child in root.transform.children)
                {
                    Active(child.gameObject, active);
                }
            }
            return active;
        }

        internal static bool InScene(GameObject gameObject) => !gameObject.gone && roots.Contains(gameObject.transform.root.gameObject);

        internal static void Awaken(List<GameObject> objects)
        {
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (!component.awake)
                    {
                        component.awake = true;
                        (component as MonoBehaviour)?.Call("Awake");
                    }
                }
            }
        }

        // Start runs once, before a behaviour's first FixedUpdate or Update.
        static List<MonoBehaviour> Ready(List<GameObject> objects)
        {
            Awaken(objects);
            var ready = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled && !gameObject.marked && gameObject.activeInHierarchy)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            behaviour.Call("Start");
                        }
                        ready.Add(behaviour);
                    }
                }
            }
            return ready;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Ready(Active()))
            {
                if (behaviour.enabled && !behaviour.gameObject.marked && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call(message);
                }
            }
        }

        /// <summary>Plays one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");

            foreach (var invoke in invokes.FindAll(i => i.time <= Time.time + 1e-6).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.target.dead)
                {
                    invoke.target.Call(invoke.method);
                }
            }

            foreach (GameObject gameObject in destroyed)
            {
                if (!gameObject.gone)
                {
                    gameObject.transform.SetParentQuietly(null);
                    roots.Remove(gameObject);
                    Kill(gameObject);
                }
            }
            destroyed.Clear();
            Input.down.Clear();

            if (sceneToLoad >= 0)
            {
                Load();
            }
        }

        /// <summary>Plays frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0 && !Application.quitting; frames--)
            {
                Frame();
            }
        }

        static void Load()
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.persistent)
                {
                    roots.Remove(root);
                    Kill(root);
                }
            }
            invokes.RemoveAll(i => i.target.dead);
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            buildList[activeScene].setUp();
            Ready(Active());
        }

        internal static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.marked = true;
            destroyed.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        static void Kill(GameObject gameObject)
        {
            gameObject.gone = true;
            foreach (Transform child in gameObject.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        // Bodies move by their velocity; a collider pair that begins to overlap tells the
        // behaviours of both objects.
        static void Physics()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject gameObject in Active())
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    gameObject.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.fixedDeltaTime;
                }
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                if (collider != null && collider.enabled)
                {
                    colliders.Add(collider);
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (!Listens(colliders[i].gameObject))
                {
                    continue;
                }
                for (int j = 0; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    // Unlike Unity, an overlap is reported with no Rigidbody2D or trigger flag. A
                    // pair counts only when both colliders are enabled and at least one of the
                    // objects has an OnTriggerEnter2D method.
                    if (i == j || (j < i && Listens(colliders[j].gameObject)) || colliders[i].Distance(colliders[j]).distance >= 0)
                    {
                        continue;
                    }
                    now.Add(pair);
                    now.Add((pair.Item2, pair.Item1));
                    if (!touching.Contains(pair))
                    {
                        Tell(pair.Item1, pair.Item2);
                        Tell(pair.Item2, pair.Item1);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Listens(GameObject gameObject) => gameObject.components.Exists(c => c is MonoBehaviour b && b.Method("OnTriggerEnter2D") != null);

        static void Tell(Collider2D collider, Collider2D other)
        {
            foreach (Component component in collider.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.enabled && !collider.gameObject.marked)
                {
                    behaviour.Call("OnTriggerEnter2D", other);
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, whereas Unity's deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist, unlike Unity's full KeyCode list, so Host.Hold cannot parse a
        /// name such as Space.
        /// </summary>
        None, W, A, S, D, E, UpArrow, DownArrow, LeftArrow, RightArrow, Return, Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The host holds a key down or lets it go; a key that goes down counts as pressed in this frame.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key))
            {
                down.Add(key);
            }
            else if (!isHeld)
            {
                held.Remove(key);
            }
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Only "Submit", read from Return, is a button here, and any other name gives false. Unity
        /// reads the buttons set up in its Input Manager and throws for one that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Submit" && down.Contains(KeyCode.Return);

        public static float GetAxisRaw(string axisName)
        {
            // Any axis name other than "Horizontal" reads W, S and the up and down arrows, whereas
            // Unity throws for an axis that is not set up.
            bool horizontal = axisName == "Horizontal";
            float plus = held.Contains(horizontal ? KeyCode.D : KeyCode.W) || held.Contains(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0;
            float minus = held.Contains(horizontal ? KeyCode.A : KeyCode.S) || held.Contains(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0;
            return plus - minus;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host's loop ends on it.</summary>
        public static bool quitting { get; internal set; }

        public static void Quit() => quitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Engine.buildList.FindIndex(s => s.name == sceneName));

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? "" : Engine.buildList[Engine.activeScene].name };
    }
}
