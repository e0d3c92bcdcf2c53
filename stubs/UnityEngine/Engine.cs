// A stand-in for the Unity engine, not the engine: the host side that loads the build's scenes and
// runs frames in Unity's order. The example (the game's start) and the tests drive it.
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
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Component owner, double due, Action act, string name)> timers = new List<(Component, double, Action, string)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        internal static int pendingScene = -1, frame;
        internal static double time, realTime;
        internal static Scene activeScene;

        /// <summary>Set by Application.Quit: the host stops running frames.</summary>
        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects;

        public static void Register(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Starts the game afresh: loads PlayerPrefs from the file, loads scene 0 and shows its first frame.</summary>
        public static void Launch(string prefsPath)
        {
            foreach (var o in objects.ToList()) Kill(o);
            destroyQueue.Clear(); routines.Clear(); timers.Clear();
            time = realTime = frame = 0;
            pendingScene = -1;
            QuitRequested = false;
            Time.timeScale = 1f;
            Cursor.visible = true;
            Input.Clear();
            // A new window opens at the first listed resolution, the one that a resolution dropdown starts at.
            Screen.SetResolution(Screen.resolutions[0].width, Screen.resolutions[0].height, false);
            QualitySettings.SetQualityLevel(0);
            Random.state = new System.Random(1);
            PlayerPrefs.Load(prefsPath);
            Load(0);
            Frame();
        }

        /// <summary>Takes a prefab out of the scene: it stays only as an original to Instantiate.</summary>
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            return original;
        }

        public static void Frame()
        {
            if (QuitRequested) return;
            frame++;
            // Every frame lasts exactly one fixed step of 0.02 s scaled by timeScale, and
            // FixedUpdate runs at most once. In Unity the frame length varies and FixedUpdate runs
            // once for each whole fixed step that has passed.
            Time.deltaTime = FixedStep * Time.timeScale;
            time += Time.deltaTime;
            realTime += FixedStep;
            Input.NextFrame();
            foreach (var b in Live().Where(b => !b.started))
            {
                AwakeAll(new[] { b });
                b.started = true;
                Send(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            RunRoutines(false);
            foreach (var t in timers.Where(t => time >= t.due).OrderBy(t => t.due).ToList())
            {
                if (timers.Remove(t) && t.owner != null) t.act();
            }
            Event.current = Input.FrameEvent();
            Each("OnGUI");
            RunRoutines(true);
            routines.RemoveAll(r => r.dead);
            Flush();
            if (pendingScene >= 0) Load(pendingScene);
        }

        static void Load(int buildIndex)
        {
            pendingScene = -1;
            foreach (var o in objects.ToList()) if (!Root(o).kept) Kill(o);
            activeScene = new Scene(buildIndex, scenes[buildIndex].name);
            building = true;
            scenes[buildIndex].build();
            building = false;
            AwakeAll(objects.SelectMany(o => o.components).ToList());
            Flush();
        }

        static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        /// <summary>The components of type T on active objects, in the order the objects came.</summary>
        internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        static List<MonoBehaviour> Live() => Active<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Each(string message)
        {
            foreach (var b in Live()) if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static void AwakeAll(IEnumerable<Component> components)
        {
            foreach (var b in components.OfType<MonoBehaviour>())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        /// <summary>Calls a script's message method by name, as Unity does; an exception is logged and play goes on.</summary>
        internal static void Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{target.GetType().Name}.{method}: {e.InnerException}"); }
        }

        internal static void SendToObject(GameObject target, string method, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled && !b.destroyed && target.activeInHierarchy) Send(b, method, args);
        }

        internal static void Schedule(Component owner, float delay, Action act, string name = null) => timers.Add((owner, time + delay, act, name));
        internal static void Cancel(Component owner, string name) => timers.RemoveAll(t => t.owner == owner && t.name == name);

        internal class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public double until;
            public bool endOfFrame, dead;
            public int frame;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(body);
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            r.endOfFrame = false;
            r.until = 0;
            while (!r.dead && r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    case WaitForSeconds wait: r.until = time + wait.seconds; return;
                    case WaitForEndOfFrame: r.endOfFrame = true; return;
                    default: return;
                }
            }
            r.dead = true;
        }

        // A routine resumes once a phase; one that yielded null during this frame waits for the next.
        static void RunRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
                if (!r.dead && r.endOfFrame == endOfFrame && (endOfFrame || (r.frame != frame && time >= r.until - 1e-6)))
                    Step(r);
        }

        static void Flush()
        {
            foreach (var o in destroyQueue.ToList())
                if (o is GameObject go) Kill(go);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            destroyQueue.Clear();
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the destroyed object's scripts here, while Unity
        /// calls both.
        /// </summary>
        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var r in routines.Where(r => go.components.Contains(r.owner))) r.dead = true;
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            objects.Remove(go);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
