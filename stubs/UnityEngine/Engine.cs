// Stand-in for the Unity runtime that drives the scripts, plainly and on one thread: scenes,
// the Awake/Start/Update order, coroutines, fixed 1/60 s frames, input and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- For the player and tests only: what Unity, the device and the services do ----
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName { get; private set; }
        public static bool sceneLoaded { get; private set; } // the last frame ended by building a scene
        public static readonly List<string> errors = new List<string>(); // errors and script exceptions
        public static readonly List<string> reportedScores = new List<string>();
        public static bool storePays; // the store stand-in answers unpaid until a test sets this

        public static void Step()
        {
            sceneLoaded = false;
            var now = scripts.ToList();
            foreach (var script in now.Where(s => Live(s) && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in now.Where(s => Live(s) && s.started))
                Call(script, "Update");
            foreach (var routine in routines.ToList())
                if (routine.frame < frame && time + 1e-6 >= routine.wakeAt && !Advance(routine))
                    routines.Remove(routine);
            foreach (var doomed in destroyAt.Where(d => time + 1e-6 >= d.Value).Select(d => d.Key).ToList())
                Kill(doomed);
            touches = touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
            mouseUp = false;
            keys.Clear();
            frame++;
            time = frame / 60.0;
            if (nextScene != null)
                Build();
        }

        public static void Touch(Vector2 position)
        {
            touches = new[] { new Touch { position = position, phase = touches.Length == 0 ? TouchPhase.Began : TouchPhase.Moved } };
        }

        public static void Lift()
        {
            touches = new Touch[0];
            mouseUp = true;
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        // A prefab: kept out of the scene, so it never runs, is never found and is never hit
        public static void KeepOut(GameObject prefab)
        {
            prefab.prefab = true;
            objects.Remove(prefab);
            scripts.RemoveAll(s => s.gameObject == prefab);
        }

        public static void SignIn()
        {
            signedIn = true;
        }

        public static void UsePrefsFile(string path)
        {
            PlayerPrefs.file = path;
            if (File.Exists(path))
                foreach (var pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                    PlayerPrefs.values[pair[0]] = int.Parse(pair[1]);
        }

        // A new run of the game on this device: saved data stays; nothing else does, nobody is
        // signed in and the store is unpaid
        public static void Reset()
        {
            foreach (var o in objects.ToList())
                Kill(o);
            routines.Clear();
            destroyAt.Clear();
            nextScene = sceneName = null;
            frame = 0;
            time = 0;
            touches = new Touch[0];
            mouseUp = signedIn = storePays = false;
            keys.Clear();
            reportedScores.Clear();
            UnityPurchasing.owned.Clear();
            errors.Clear();
        }

        // ---- The runtime ----
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static Touch[] touches = new Touch[0];
        internal static bool mouseUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool signedIn;
        internal static string nextScene;
        static bool building;
        static int frame;
        static double time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double wakeAt;
        }

        static bool Live(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        // A component joins the running game; at run time a script awakes at once
        internal static void Added(Component component)
        {
            if (component is MonoBehaviour script && !component.gameObject.prefab)
            {
                scripts.Add(script);
                if (!building)
                    Call(script, "Awake");
            }
        }

        internal static MethodInfo Method(MonoBehaviour script, string name)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return method;
        }

        // Runs a script's method; what it throws goes to the console and the frame goes on
        internal static void Call(MonoBehaviour script, string name)
        {
            try
            {
                Method(script, name)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Error(string message)
        {
            errors.Add(message);
            Console.Error.WriteLine(message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
            return new Coroutine();
        }

        // Runs a coroutine to its next yield; false when it has ended
        static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            routine.frame = frame;
            routine.wakeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static void Destroy(GameObject target, float seconds)
        {
            destroyAt[target] = time + seconds;
        }

        static void Kill(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
            destroyAt.Remove(target);
            foreach (var component in target.components)
                component.destroyed = true;
            scripts.RemoveAll(s => s.gameObject == target);
            routines.RemoveAll(r => r.owner.gameObject == target);
            foreach (var child in target.transform.children.ToList())
                Kill(child.gameObject);
            target.transform.SetParent(null);
        }

        // The scene asked for: the old one's objects go, but for those kept; the new one is built and awakes
        static void Build()
        {
            foreach (var o in objects.Where(o => !o.kept).ToList())
                Kill(o);
            sceneName = nextScene;
            nextScene = null;
            int first = scripts.Count;
            building = true;
            try
            {
                scenes[sceneName]();
            }
            finally
            {
                building = false;
            }
            foreach (var script in scripts.Skip(first).ToList())
                Call(script, "Awake");
            sceneLoaded = true;
        }
    }
}
