// Stand-in for the Unity player loop: the frame driver, the object registry, scene loading and the
// log. The host and the tests drive the game through this class (see host/Program.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        // --- contract API ---

        public static Func<string, bool> SceneBuilder;
        public static Func<string, GameObject> PrefabProvider;
        // host sets: the prefab paths inside a Resources folder (for Resources.LoadAll); may stay null
        public static Func<string, IEnumerable<string>> PrefabList;
        public static bool QuitRequested;
        public static string CurrentScene;
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static event Action<string> Logged;

        public static void Log(string line)
        {
            Console.Out.WriteLine(line);
            Action<string> h = Logged;
            if (h != null) h(line);
        }

        public static void Reset(string persistentDataPath, int screenWidth = 1280, int screenHeight = 720)
        {
            foreach (GameObject go in objects) go.MarkDestroyed();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            loadingObjects.Clear();
            pendingLoad = null;
            pendingAsync = null;
            applying = false;
            loading = 0;
            suspend = 0;
            assetMode = 0;
            inFrame = false;
            QuitRequested = false;
            CurrentScene = null;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.Reset();
            Input.Reset();
            Screen.Reset(screenWidth, screenHeight);
            Application.Reset(persistentDataPath);
            Resources.Reset();
            PlayerPrefs.Reload();
            Vuforia.TrackerManager.Reset();
        }

        public static void Step(float dt = 1f / 30f)
        {
            inFrame = true;
            try
            {
                Time.Advance(dt);
                // Start for components that have not started yet
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.awoken && b.IsRunning) { b.started = true; b.Call("Start"); }
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.started && b.IsRunning) b.Call("Update");
                RunInvokes();
                RunCoroutines(false);
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.started && b.IsRunning) b.Call("LateUpdate");
                // Physics runs once per Step, after LateUpdate and with the frame's own dt. Unity
                // steps physics in its fixed-timestep loop before Update, alongside FixedUpdate,
                // and may run it zero or several times in one frame.
                Physics.Step();
                inGUI = true;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.IsRunning) b.Call("OnGUI");
                inGUI = false;
                RunCoroutines(true);
                RunDestroys();
            }
            finally { inFrame = inGUI = false; }
            ApplyPendingLoad();
        }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-5f && !QuitRequested) Step();
        }

        // --- input feeding ---

        // a press held for that many frames, as a finger holds a key for a moment
        public static void Key(KeyCode key, int frames = 1)
        {
            Input.KeyEvent(key, true);
            Step();
            for (int f = 1; f < frames; f++) { Input.ClearEdges(); Step(); }
            Input.KeyEvent(key, false);
            Step();
            Input.ClearEdges();
        }

        public static void Tap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            Input.SetTouches(new[] { new Touch(0, p, Vector2.zero, TouchPhase.Began) });
            Step();
            Input.SetTouches(new[] { new Touch(0, p, Vector2.zero, TouchPhase.Ended) });
            Step();
            Input.SetTouches(new Touch[0]);
        }

        public static void Drag(float x1, float y1, float x2, float y2, int fingers = 1, int frames = 10)
        {
            if (frames < 1) frames = 1;
            Vector2 a = new Vector2(x1, y1), b = new Vector2(x2, y2);
            for (int f = 0; f <= frames + 1; f++)
            {
                Touch[] t = new Touch[fingers];
                for (int i = 0; i < fingers; i++)
                {
                    Vector2 off = new Vector2(i * 60f, 0f);
                    if (f == 0) t[i] = new Touch(i, a + off, Vector2.zero, TouchPhase.Began);
                    else if (f <= frames)
                    {
                        Vector2 prev = Vector2.Lerp(a, b, (f - 1) / (float)frames), cur = Vector2.Lerp(a, b, f / (float)frames);
                        t[i] = new Touch(i, cur + off, cur - prev, TouchPhase.Moved);
                    }
                    else t[i] = new Touch(i, b + off, Vector2.zero, TouchPhase.Ended);
                }
                Input.SetTouches(t);
                Step();
            }
            Input.SetTouches(new Touch[0]);
        }

        public static void Pinch(float x, float y, float fromDistance, float toDistance, int frames = 10)
        {
            if (frames < 1) frames = 1;
            Vector2 c = new Vector2(x, y), axis = new Vector2(0.5f, 0f);
            for (int f = 0; f <= frames + 1; f++)
            {
                float d = fromDistance + (toDistance - fromDistance) * Math.Min(f, frames) / frames;
                float prevD = fromDistance + (toDistance - fromDistance) * Math.Max(0, Math.Min(f - 1, frames)) / frames;
                TouchPhase ph = f == 0 ? TouchPhase.Began : f <= frames ? TouchPhase.Moved : TouchPhase.Ended;
                Vector2 delta = ph == TouchPhase.Moved ? axis * (d - prevD) : Vector2.zero;
                Input.SetTouches(new[] {
                    new Touch(0, c - axis * d, -delta, ph),
                    new Touch(1, c + axis * d, delta, ph) });
                Step();
            }
            Input.SetTouches(new Touch[0]);
        }

        // --- internals ---

        internal static readonly List<GameObject> objects = new List<GameObject>();       // scene objects (not assets)
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly List<GameObject> loadingObjects = new List<GameObject>();
        internal static int loading;      // > 0 while a scene builder runs
        internal static int suspend;      // > 0 while life cycle calls are deferred (scene build, copying)
        internal static int assetMode;    // > 0 while a prefab is built: objects are assets
        internal static bool inFrame;
        // true while OnGUI runs: the only place GUI calls are allowed
        internal static bool inGUI;
        static string pendingLoad;
        static AsyncOperation pendingAsync;
        static bool applying;

        internal class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        internal static bool Deferred { get { return suspend > 0; } }

        internal static void Register(GameObject go)
        {
            if (assetMode > 0) { go.isAsset = true; return; }
            objects.Add(go);
            if (loading > 0) loadingObjects.Add(go);
        }

        internal static void Exception(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log("Error: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.target == null) { invokes.Remove(e); continue; }
                if (Time.time < e.time) continue;
                invokes.Remove(e);
                if (!e.target.Call(e.method))
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (c.Ready(endOfFrame)) c.Resume();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if ((object)obj == null) return;
            // applied at the end of the frame (outside a frame: at the end of the next one)
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = pendingDestroy.FindAll(p => p.Value <= Time.time + 1e-6f);
            pendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-6f);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null) go.DestroyTree();
            else if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); }
            else if (c != null) c.DestroyComponent();
            else obj.MarkDestroyed();
        }

        // --- scenes ---

        internal static AsyncOperation RequestLoad(string name, bool async)
        {
            AsyncOperation op = async ? new AsyncOperation() : null;
            pendingLoad = name;
            pendingAsync = op;
            // A synchronous request made outside a frame and outside a scene build is applied at
            // once, unlike Unity's LoadScene, which finishes loading in the next frame. A request
            // made during a frame is applied only after Step ends.
            if (!inFrame && loading == 0 && !async) ApplyPendingLoad();
            return op;
        }

        static void ApplyPendingLoad()
        {
            if (applying) return;
            applying = true;
            try
            {
                while (pendingLoad != null && loading == 0)
                {
                    string name = pendingLoad;
                    AsyncOperation op = pendingAsync;
                    pendingLoad = null;
                    pendingAsync = null;
                    LoadScene(name);
                    // An asynchronous load completes all at once when it is applied after a Step,
                    // so isDone goes straight from false to true. In Unity, an asynchronous load
                    // spreads over several frames.
                    if (op != null) op.isDone = true;
                }
            }
            finally { applying = false; }
        }

        static void LoadScene(string name)
        {
            // the old scene's objects are hidden from lookups while the new one is built
            List<GameObject> old = objects.FindAll(g => !g.Root.kept);
            foreach (GameObject g in old) g.stale = true;
            bool ok = false;
            loading++;
            suspend++;
            loadingObjects.Clear();
            try { ok = SceneBuilder != null && SceneBuilder(name); }
            catch (Exception e) { Exception(e); ok = false; }
            finally { loading--; suspend--; }
            List<GameObject> built = new List<GameObject>(loadingObjects);
            loadingObjects.Clear();
            if (!ok)
            {
                foreach (GameObject g in old) g.stale = false;
                foreach (GameObject g in built) if (g.transform.parent == null) g.DestroyTree();
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject g in old) if (!g.destroyed && g.transform.parent == null) g.DestroyTree();
            foreach (GameObject g in old) if (!g.destroyed) g.DestroyTree();
            pendingDestroy.RemoveAll(p => p.Key == null);
            CurrentScene = name;
            Application.loadedLevelName = name;
            Log("Scene loaded: " + name);
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) g.SyncTree();
        }
    }
}
