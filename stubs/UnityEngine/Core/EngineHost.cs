// Part of the plain stand-in for the game engine: the host-facing class (not the engine's API), the frame loop,
// the life cycle, coroutines, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool IsPlaying = true;
        public static List<string> Log = new List<string>();
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static HashSet<string> InstalledPackages = new HashSet<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Action> actions = new List<Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string load;

        public static void RunFrames(int count, float frameLength = 1f / 30f)
        {
            for (int i = 0; i < count; i++) Frame(frameLength);
        }

        public static void RunSeconds(float seconds, float frameLength = 1f / 30f)
        {
            double end = Time.real + seconds - 1e-6;
            while (Time.real < end) Frame(frameLength);
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static GameObject NewPrefab(string name)
        {
            var g = new GameObject(name);
            g.prefab = true;
            return g;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
            var g = asset as GameObject ?? (asset as Component)?.gameObject;
            if ((object)g != null) g.transform.root.gameObject.prefab = true;
        }

        public static void NextFrame(Action action)
        {
            actions.Add(action);
        }

        public static void PauseApplication(bool paused)
        {
            foreach (var c in Live())
                if (c is MonoBehaviour) Invoke(c, "OnApplicationPause", true, paused);
        }

        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            assets.Clear();
            scenes.Clear();
            actions.Clear();
            routines.Clear();
            loadOps.Clear();
            load = null;
            PlayerPrefs.values.Clear();
            Log.Clear();
            InstalledPackages.Clear();
            Time.now = Time.real = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Platform = RuntimePlatform.LinuxPlayer;
            SystemLanguage = SystemLanguage.English;
            IsPlaying = true;
            Application.loadedLevelName = "";
            Gizmos.matrix = Matrix4x4.identity;
            Gizmos.color = Color.white;
        }

        static void Frame(float length)
        {
            Time.frameCount++;
            // Any frame length passes through unclamped here, while the engine caps deltaTime at
            // its maximum delta time.
            Time.deltaTime = length * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.real += length;
            var acts = actions.ToArray();
            actions.Clear();
            foreach (var a in acts) Try(a);
            foreach (var c in Live())
                if (c.running && !c.started)
                {
                    c.started = true;
                    // A Start declared as IEnumerator only builds its iterator here, so its body
                    // never runs, where the engine runs such a Start as a coroutine.
                    Invoke(c, "Start");
                }
            // FixedUpdate runs exactly once per frame here, where the engine runs it on its fixed
            // timestep, zero or more times per frame.
            Each("FixedUpdate");
            Each("Update");
            foreach (var co in routines.ToArray())
                if (!co.done && co.frame != Time.frameCount && Ready(co)) Step(co);
            Each("LateUpdate");
            while (destroys.Count > 0)
            {
                var d = destroys.ToArray();
                destroys.Clear();
                foreach (var o in d) Kill(o);
            }
            if (load != null) Load();
        }

        static List<Component> Live()
        {
            var l = new List<Component>();
            foreach (var g in objects)
                if (g.live && g.activeInHierarchy) l.AddRange(g.components);
            return l;
        }

        static void Each(string method)
        {
            foreach (var c in Live())
                if (c.running && c.started) Invoke(c, method);
        }

        static void Try(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        // Calls a method by name (private too, most derived type first); exceptions are logged as the engine does.
        internal static void Invoke(Component c, string name, bool hasArg = false, object arg = null)
        {
            var m = Find(c.GetType(), name, hasArg ? 1 : 0) ?? (hasArg ? Find(c.GetType(), name, 0) : null);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        static MethodInfo Find(Type type, string name, int argc)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name, argc), out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == argc)
                    {
                        m = x;
                        break;
                    }
            return methods[(type, name, argc)] = m;
        }

        internal static void Send(GameObject g, string name, bool hasArg, object arg)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour) Invoke(c, name, hasArg, arg);
        }

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object and `enabled`.
        internal static void Sync(Component c)
        {
            var g = c.go;
            if (c.destroyed || !g.live) return;
            if (!c.awoken && g.activeInHierarchy)
            {
                c.awoken = true;
                Invoke(c, "Awake");
            }
            bool act = g.activeInHierarchy, on = act && !c.destroyed && (!(c is Behaviour b) || b.enabled);
            if (on == c.running) return;
            c.running = on;
            if (!act && c is MonoBehaviour mb) StopRoutines(mb);
            Invoke(c, on ? "OnEnable" : "OnDisable");
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Sync(c);
            foreach (var t in g.transform.children.ToArray()) SyncTree(t.gameObject);
        }

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            var g = o as GameObject;
            var comp = o as Component;
            if (g != null)
            {
                foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
                foreach (var c in g.components.ToArray()) KillComponent(c);
                g.destroyed = true;
                if ((object)g.transform.p != null) g.transform.p.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if ((object)comp != null)
            {
                // Destroying a Transform is ignored silently here, where the engine refuses with a
                // logged error.
                if (comp is Transform) return;
                KillComponent(comp);
                comp.go.components.Remove(comp);
            }
            else o.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.running)
            {
                c.running = false;
                Invoke(c, "OnDisable");
            }
            if (c is MonoBehaviour mb) StopRoutines(mb);
            if (c.awoken) Invoke(c, "OnDestroy");
            c.destroyed = true;
        }

        internal static void QueueLoad(string name, AsyncOperation op)
        {
            load = name;
            if (op != null) loadOps.Add(op);
        }

        static void Load()
        {
            var name = load;
            load = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' is not registered");
                return;
            }
            foreach (var g in objects.ToArray())
                if ((object)g.transform.p == null && g.live && !g.kept) Kill(g);
            Application.loadedLevelName = name;
            Try(build);
            foreach (var op in loadOps) op.isDone = true;
            loadOps.Clear();
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (var co in routines.ToArray())
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                    routines.Remove(co);
                }
        }

        static bool Ready(Coroutine co)
        {
            var w = co.wait;
            if (w is WaitForSeconds) return Time.now >= co.until - 1e-5;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            bool more = false;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            if (!more)
            {
                co.done = true;
                routines.Remove(co);
                // A coroutine waiting on this one goes on at once, as in the engine.
                foreach (var w in routines.ToArray())
                    if (w.wait == co && !w.done) Step(w);
                return;
            }
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds) co.until = Time.now + ((WaitForSeconds)co.wait).seconds;
        }
    }
}
