// Stand-in for UnityEngine.GameObject: components, activation with the life cycle calls, lookups by
// name and path, and SendMessage by method name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool isAsset;   // a prefab asset: not in the scene, no life cycle
        internal bool kept;      // DontDestroyOnLoad (on a root)
        internal bool stale;     // of the scene being replaced: hidden from lookups
        Transform m_transform;

        [ThreadStatic] internal static GameObject constructing;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            m_transform = (Transform)Create(typeof(Transform));
            components.Add(m_transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        internal GameObject Root
        {
            get { Transform t = m_transform; while (t.parent != null) t = t.parent; return t.gameObject; }
        }

        // Unity 4 shortcuts
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        // --- activation ---

        public bool activeSelf { get { return activeSelf_; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf_) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            activeSelf_ = value;
            SyncTree();
        }

        // brings the behaviours of this tree in line with their active/enabled state (Awake, OnEnable, OnDisable)
        internal void SyncTree()
        {
            if (destroyed || isAsset || Engine.Deferred) return;
            bool active = activeInHierarchy;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) b.Sync(active);
            }
            foreach (Transform child in m_transform.children.ToArray())
                child.gameObject.SyncTree();
        }

        // --- components ---

        internal Component Create(Type t)
        {
            GameObject prev = constructing;
            constructing = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { constructing = prev; }
            c.m_gameObject = this;
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            if (componentType == typeof(RectTransform))
            {
                if (!(m_transform is RectTransform)) ReplaceTransform();
                return m_transform;
            }
            // Only m_Type0 of each RequireComponent is honoured, whereas Unity adds every type the
            // attribute names, up to three.
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = Create(componentType);
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !isAsset)
            {
                Engine.behaviours.Add(b);
                if (!Engine.Deferred) b.Sync(activeInHierarchy);
            }
            return c;
        }

        void ReplaceTransform()
        {
            Transform old = m_transform;
            RectTransform rt = (RectTransform)Create(typeof(RectTransform));
            rt.CopyLocal(old);
            Transform parent = old.parent;
            int index = parent != null ? parent.children.IndexOf(old) : -1;
            if (parent != null) parent.children[index] = rt;
            rt.parent_ = parent;
            foreach (Transform child in old.children) { child.parent_ = rt; rt.children.Add(child); }
            old.children.Clear();
            old.parent_ = null;
            components[components.IndexOf(old)] = rt;
            m_transform = rt;
            old.destroyed = true;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in components)
                if (c is T) r.Add((T)(object)c);
            return r.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> r)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T) r.Add((T)(object)c);
            foreach (Transform child in go.m_transform.children)
                Collect(child.gameObject, includeInactive, r);
        }

        // --- messages ---

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        bool Deliver(string methodName, object value)
        {
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                any |= b.Message(methodName, value);
            }
            return any;
        }

        // --- finding ---

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            int first = rooted ? 1 : 0;
            if (parts.Length <= first) return null;
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || go.stale || go.name != parts[first] || !go.activeInHierarchy) continue;
                if (rooted && go.m_transform.parent != null) continue;
                if (parts.Length == first + 1) return go;
                Transform t = go.m_transform.Find(string.Join("/", parts, first + 1, parts.Length - first - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // --- destruction ---

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) b.BeforeDestroy();
            }
            foreach (Transform child in m_transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components) c.destroyed = true;
            if (m_transform.parent != null) m_transform.parent.children.Remove(m_transform);
            m_transform.parent_ = null;
            destroyed = true;
            Engine.objects.Remove(this);
        }

        internal override void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
        }
    }
}
