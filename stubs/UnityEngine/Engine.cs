// Stand-in for Unity's engine, not Unity's code. Engine is the one host-facing class that Unity
// does not have: the host drives frames with Step/Run, moves the pointer and quits the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame, activeScene = -1, sceneToLoad = -1;
        internal static AsyncOperation loading;
        static bool building;

        /// <summary>One frame: Starts, Updates, coroutines, Invokes, then destroyed objects and scene loads.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // The load always finishes: progress climbs by 0.3 a frame up to 0.9 and the scene is
            // then swapped in, with nothing like Unity's allowSceneActivation to hold it back.
            if (loading != null && (loading.progress = Math.Min(.9f, loading.progress + .3f)) >= .9f) sceneToLoad = loading.scene;

            MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => b.enabledCalled && !b.started))
            {
                b.started = true;
                // A Start declared as IEnumerator is called here but its iterator is dropped, so
                // its body never runs, unlike Unity, which runs such a Start as a coroutine.
                Call(b, "Start");
            }
            // Update is the only per-frame message here; unlike Unity, this stub calls no
            // FixedUpdate or LateUpdate.
            foreach (MonoBehaviour b in behaviours) if (b.enabledCalled && b.started) Call(b, "Update");
            Resume(false);
            foreach (var invoke in invokes.ToArray()) if (Due(invoke.at) && invokes.Remove(invoke)) Call(invoke.owner, invoke.method);
            Resume(true);
            Flush();
            if (sceneToLoad >= 0) LoadScene();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60f); i++) Step(1f / 60f);
        }

        /// <summary>Closes the game: every object is destroyed; PlayerPrefs and saves stay on disk.</summary>
        public static void Quit()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) Kill(go);
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            sceneToLoad = activeScene = -1;
            loading = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.held = false;
        }

        /// <summary>The pointer (mouse or touch): held or not, at (x, y).</summary>
        public static void Pointer(bool held, float x, float y)
        {
            if (held && !Input.held) Input.pressFrame = frame + 1;
            Input.held = held;
            Input.mousePosition = new Vector3(x, y, 0f);
        }

        internal static Component Added(Component component)
        {
            components.Add(component);
            if (component is MonoBehaviour b)
            {
                if (building) pending.Add(b);
                else Wake(b);
            }
            return component;
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour b in go.Subtree().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (active) Wake(b);
                else Sleep(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (building || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (!b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            routines.RemoveAll(r => r.owner == b);
            invokes.RemoveAll(i => i.owner == b);
            Call(b, "OnDisable");
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            GameObject[] all = go.Subtree().ToArray();
            // Behaviours being destroyed get OnDisable here but never OnDestroy, which Unity calls
            // on them.
            foreach (MonoBehaviour b in all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray()) Sleep(b);
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                components.RemoveAll(c => c.gameObject == o);
                objects.Remove(o);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                GameObject go = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Kill(go);
            }
        }

        static void LoadScene()
        {
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) Kill(go);
            building = true;
            try
            {
                SceneManager.Loaded();
            }
            finally
            {
                building = false;
            }
            MonoBehaviour[] woken = pending.ToArray();
            pending.Clear();
            foreach (MonoBehaviour b in woken) Wake(b);
            Flush();
            if (loading != null)
            {
                loading.progress = 1f;
                loading.isDone = true;
                loading = null;
            }
        }

        internal static AsyncOperation LoadAsync(int scene) => loading = new AsyncOperation { scene = scene };

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            if (r.body.Current is WaitForSeconds wait) r.resumeAt = Time.time + wait.seconds;
        }

        // Within a tenth of a millisecond, so that float rounding does not cost a whole frame.
        static bool Due(float at) => Time.time >= at - 1e-4f;

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame >= frame || (r.body.Current is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = r.body.Current switch
                {
                    WaitForSeconds _ => Due(r.resumeAt),
                    WaitUntil until => until.predicate(),
                    AsyncOperation operation => operation.isDone,
                    _ => true,
                };
                if (ready) Advance(r);
            }
        }

        // Lifecycle and message methods are found by name at any access level, as Unity does.
        internal static void Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here, whereas Unity's fixedDeltaTime starts at 0.02 but can
        /// be set.
        /// </summary>
        public static float fixedDeltaTime => .02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static bool held;
        internal static int pressFrame;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button argument is ignored, so every button reads as the single pointer, while Unity
        /// tells the left, right and middle buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && pressFrame == Engine.frame;
        public static bool GetMouseButton(int button) => held;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
