// Stand-in for the Unity engine's player loop: the scene's objects, the life-cycle messages, coroutines,
// scene changes, registered assets and Instantiate. The player program drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const int FrameRate = 60;
        public static TextWriter Out = Console.Out;
        public static string Storage = "storage";
        public const string AppId = "com.example.arviewer";

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static readonly Queue<string> pendingScenes = new Queue<string>();
        internal static long frame;
        internal static double time;

        public static void Print(string line) => Out.WriteLine(line);

        /// <summary>Clears the engine for a fresh start of the app, with its storage folder.</summary>
        public static void Reset(string storage, TextWriter output)
        {
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            foreach (GameObject g in roots.ToList()) DestroyNow(g);
            roots.Clear(); destroyQueue.Clear(); scenes.Clear(); assets.Clear(); routines.Clear(); loads.Clear();
            pendingScenes.Clear(); frame = 0; time = 0;
            Application.loadedLevelName = "";
            Storage = storage.TrimEnd('/');
            Out = output;
            Input.Reset();
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Makes an object an asset that Resources.Load finds under path; a GameObject leaves the scene.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            asset.assetPath = path;
            if (asset is GameObject g) { g.asset = true; roots.Remove(g); }
            assets[path] = asset;
        }

        internal static Object LoadAsset(string path) => path != null && assets.TryGetValue(path, out Object o) ? o : null;

        /// <summary>The path an asset was loaded from, or null.</summary>
        public static string PathOf(Object asset) => asset?.assetPath;

        public static IEnumerable<GameObject> SceneObjects() => roots.ToList().SelectMany(r => r.Tree());

        public static void LoadScene(string name)
        {
            pendingScenes.Enqueue(name);
            // Unity's SceneManager.LoadScene finishes loading only in the next frame, but this
            // stub builds the scene at once, inside the call.
            FlushLoad();
        }

        /// <summary>Loads each scene asked for since the last frame, in turn.</summary>
        static void FlushLoad()
        {
            while (pendingScenes.Count > 0) Load(pendingScenes.Dequeue());
        }

        static void Load(string name)
        {
            foreach (GameObject g in roots.Where(r => !r.keep).ToList()) DestroyNow(g);
            Application.loadedLevelName = name;
            Print("[scene] " + name);
            if (!scenes.TryGetValue(name, out Action build)) { Print("[error] no scene " + name); return; }
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in roots.ToList()) Refresh(g);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        static void RunFrame()
        {
            FlushLoad();
            frame++;
            time = (double)frame / FrameRate;
            Input.BeginFrame();
            List<Behaviour> starting;
            while ((starting = Live().Where(b => !b.started).ToList()).Count > 0)
                foreach (Behaviour b in starting)
                    if (b.running && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in Live().ToList()) if (b.running && b.started) Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                // Only a destroyed owner drops its coroutines here. In Unity, deactivating the
                // owner's GameObject also stops them, but this stub keeps stepping them.
                if (r.owner.destroyed) routines.Remove(r);
                else if (!r.done && frame >= r.dueFrame && time >= r.dueTime - 1e-9) Step(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (Behaviour b in Live().ToList()) if (b.running && b.started) Send(b, "LateUpdate");
            foreach (AsyncOperation op in loads.ToList())
            {
                // Progress is made up: each frame adds 0.25, capped at 0.9, so a load takes four
                // frames whatever the scene holds. Unity reports real loading progress.
                op.progress = Math.Min(0.9f, op.progress + 0.25f);
                if (op.allowSceneActivation && op.progress >= 0.9f)
                {
                    op.progress = 1f;
                    loads.Remove(op);
                    pendingScenes.Enqueue(op.sceneName);
                }
            }
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            FlushLoad();
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            var op = new AsyncOperation { sceneName = name };
            loads.Add(op);
            return op;
        }

        static IEnumerable<Behaviour> Live() => SceneObjects().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.running);

        internal static void Refresh(GameObject g)
        {
            if (building) return;
            foreach (GameObject o in g.Tree())
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList()) Sync(b);
        }

        /// <summary>Sends Awake, OnEnable or OnDisable as the component's state now calls for.</summary>
        internal static void Sync(Behaviour b)
        {
            if (building || b.destroyed) return;
            bool live = b.go.activeInHierarchy;
            if (live && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            bool run = live && b.enabled;
            if (run && !b.running) { b.running = true; Send(b, "OnEnable"); }
            else if (!run && b.running) { b.running = false; Send(b, "OnDisable"); }
        }

        internal static void Send(Behaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Error(type.Name + "." + message, e.InnerException); }
        }

        public static void Error(string where, Exception e) => Print("[error] " + where + ": " + e.GetType().Name + ": " + e.Message);

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = g.Tree().ToList();
                // Destroying a GameObject sends only OnDisable in this stub; Unity also sends
                // OnDestroy, which never reaches the scripts here.
                foreach (Behaviour b in tree.SelectMany(x => x.components.OfType<Behaviour>()).Where(b => b.running))
                {
                    b.running = false;
                    Send(b, "OnDisable");
                }
                foreach (GameObject x in tree) { x.destroyed = true; foreach (Component c in x.components) c.destroyed = true; }
                if (g.transform.parentT is null) roots.Remove(g); else g.transform.parentT.children.Remove(g.transform);
            }
            else o.destroyed = true;
        }

        // ---- coroutines ----

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public long dueFrame;
            public double dueTime;
            public bool done;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        /// <summary>Runs a coroutine to its next yield: null and WaitForEndOfFrame resume next frame.</summary>
        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e) { r.done = true; Error(r.owner.GetType().Name + " coroutine", e); return; }
            r.dueFrame = frame + 1;
            r.dueTime = 0;
            // In this stub, WaitForEndOfFrame and null both resume in the next frame, between
            // Update and LateUpdate. Unity resumes WaitForEndOfFrame at the end of the same frame,
            // after rendering.
            if (r.body.Current is WaitForSeconds w) r.dueTime = time + w.seconds;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            // Instantiate of anything but a GameObject returns the same object in this stub,
            // unlike Unity, which makes a copy.
            if (!(original is GameObject source)) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (Component c in copy.Tree().SelectMany(g => g.components).Where(c => !(c is Transform))) FixFields(c, map);
            Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the source's name; Unity names an instantiated clone with "(Clone)"
            // appended.
            var g = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.active = source.active;
            g.tag = source.tag;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            if (parent != null) { roots.Remove(g); g.transform.parentT = parent; parent.children.Add(g.transform); }
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)ShallowCopy(c);
                if (copy is Behaviour b) { b.awoken = b.running = b.started = false; }
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.go, g.transform, map);
            return g;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object ShallowCopy(object o) => memberwiseClone.Invoke(o, null);

        /// <summary>Points references into the copied tree at the copies, and copies serialized arrays and classes.</summary>
        static void FixFields(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, CopyValue(f.GetValue(target), map));
        }

        static bool IsEngineBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object) return v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate))
            {
                object copy = ShallowCopy(v);
                map[v] = copy;
                FixFields(copy, map);
                return copy;
            }
            return v;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
    }
}
