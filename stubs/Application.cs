// Stand-in for UnityEngine's static services: Application, Resources, PlayerPrefs,
// Time, Input (fed by Engine.Key/Tap/Drag/Pinch), Screen, Debug and the Android bridge
// (AndroidJavaClass, which only logs what the device would be asked); the UnityEngine.SceneManagement
// namespace is there only for a using.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static string s_persistentDataPath = "";

        internal static void Reset(string path)
        {
            s_persistentDataPath = path ?? "";
            loadedLevelName = "";
            targetFrameRate = -1;
        }

        public static string persistentDataPath { get { return s_persistentDataPath; } }
        /// <summary>
        /// Always Android in this stub, whatever machine runs it; Unity reports the platform the
        /// player is actually running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Fixed at false here; in Unity this is true while the game runs inside the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName, true); }

        /// <summary>
        /// Only logs the address; Unity hands the URL to the system to open it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }

        /// <summary>
        /// Only raises a flag for the host to read; Unity's Quit shuts the running player down.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(Str(message)); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + Str(message)); }
        public static void LogError(object message) { Engine.Log("Error: " + Str(message)); }
        /// <summary>
        /// The context object is ignored here; Unity uses it to link the logged message to that
        /// object in the Console.
        /// </summary>
        public static void LogError(object message, Object context) { LogError(message); }

        static string Str(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Time
    {
        static float s_timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Moves only when a frame is stepped, by that frame's unscaled dt; Unity's
        /// realtimeSinceStartup is wall-clock time and also changes within a single frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            frameCount = 0;
            s_timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledTime += dt;
            deltaTime = dt * s_timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Home = 278
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        int m_fingerId;
        Vector2 m_position, m_deltaPosition;
        TouchPhase m_phase;

        internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            m_fingerId = fingerId;
            m_position = position;
            m_deltaPosition = deltaPosition;
            m_phase = phase;
        }

        public int fingerId { get { return m_fingerId; } }
        public Vector2 position { get { return m_position; } }
        public Vector2 deltaPosition { get { return m_deltaPosition; } }
        public TouchPhase phase { get { return m_phase; } }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] s_touches = new Touch[0];
        static Vector3 s_mouse;
        static bool mouseHeld, mouseDown, mouseUp;

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear();
            s_touches = new Touch[0];
            s_mouse = Vector3.zero;
            mouseHeld = mouseDown = mouseUp = false;
        }

        internal static void KeyEvent(KeyCode key, bool pressed)
        {
            ClearEdges();
            if (pressed) { held.Add(key); down.Add(key); }
            else { held.Remove(key); up.Add(key); }
        }

        internal static void ClearEdges() { down.Clear(); up.Clear(); }

        // the touches of the coming frame; touch 0 also drives mouse button 0, as on a device
        internal static void SetTouches(Touch[] touches)
        {
            s_touches = touches;
            mouseDown = mouseUp = false;
            if (touches.Length == 0) return;
            Touch t = touches[0];
            s_mouse = new Vector3(t.position.x, t.position.y, 0f);
            mouseDown = t.phase == TouchPhase.Began;
            mouseUp = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
            mouseHeld = !mouseUp;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static Vector3 mousePosition { get { return s_mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static int touchCount { get { return s_touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_touches[index];
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public static class Screen
    {
        static ScreenOrientation s_orientation;

        public static int width { get; private set; }
        public static int height { get; private set; }

        internal static void Reset(int w, int h)
        {
            width = w;
            height = h;
            s_orientation = w >= h ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
        }

        // turning the device turns the screen: width and height swap
        public static ScreenOrientation orientation
        {
            get { return s_orientation; }
            set
            {
                s_orientation = value;
                bool portrait = value == ScreenOrientation.Portrait;
                if (portrait == width > height) { int w = width; width = height; height = w; }
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

        internal static void Reset()
        {
            prefabs.Clear();
            art.Clear();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return Prefab(path);
            string key = systemTypeInstance.FullName + ":" + path;
            Object a;
            if (art.TryGetValue(key, out a)) return a;
            // Any Sprite or AudioClip request gets a blank asset named after the path's last part,
            // whether or not such an asset exists, and other types give null; Unity loads the real
            // asset and gives null only when none is at the path.
            a = Placeholder(systemTypeInstance, path.Substring(path.LastIndexOf('/') + 1));
            if (a != null) art[key] = a;
            return a;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> r = new List<Object>();
            // Only prefabs are returned here, and an empty array for any other type; Unity's
            // LoadAll returns every asset of the given type found in the folder.
            if (Engine.PrefabList == null || !systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return r.ToArray();
            foreach (string p in Engine.PrefabList(path) ?? new string[0])
            {
                GameObject go = Prefab(p);
                if (go != null) r.Add(go);
            }
            return r.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing and is finished at once; in Unity the unloading runs asynchronously
            // and isDone turns true only when it completes.
            return new AsyncOperation { isDone = true };
        }

        static GameObject Prefab(string path)
        {
            GameObject go;
            if (prefabs.TryGetValue(path, out go) && go != null) return go;
            if (Engine.PrefabProvider == null) return null;
            Engine.assetMode++;
            try { go = Engine.PrefabProvider(path); }
            finally { Engine.assetMode--; }
            if (go != null) prefabs[path] = go;
            return go;
        }

        // blank art named after the asset (the game loads sprites and sounds)
        static Object Placeholder(Type type, string name)
        {
            Object o;
            if (typeof(Sprite).IsAssignableFrom(type))
            {
                Texture2D tex = new Texture2D(4, 4);
                tex.name = name;
                o = Sprite.Create(tex, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(AudioClip)) o = new AudioClip();
            else return null;
            o.name = name;
            return o;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        class Entry
        {
            public string k { get; set; }
            public string t { get; set; }
            public string v { get; set; }
        }

        internal static void Reload()
        {
            values.Clear();
            string f = File_;
            if (Application.persistentDataPath.Length == 0 || !File.Exists(f)) return;
            try
            {
                foreach (Entry e in JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(f)) ?? new List<Entry>())
                {
                    if (e.t == "i") values[e.k] = int.Parse(e.v, CultureInfo.InvariantCulture);
                    else values[e.k] = e.v ?? "";
                }
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
        }

        public static void Save()
        {
            if (Application.persistentDataPath.Length == 0) return;
            List<Entry> list = values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => new Entry
            {
                k = kv.Key,
                t = kv.Value is int ? "i" : "s",
                v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture)
            }).ToList();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(list));
        }

        // every key with its value (the host's "prefs" command)
        public static IEnumerable<KeyValuePair<string, object>> All()
        {
            return values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// Each SetInt or SetString writes the whole file straight away here; Unity keeps changes
        /// in memory and writes them to disk on Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }

    // the Android bridge: the device's part is only logged
    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Engine.Log("Device: " + className + "." + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only the namespace is needed: MainMenuUI.cs:2 names it in a using but calls nothing in it.
    public static class SceneManager
    {
    }
}
