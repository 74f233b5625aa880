// Stand-in for UnityEngine.Object: name, null semantics of destroyed objects, Instantiate (deep copy),
// Destroy, DontDestroyOnLoad and the FindObjectOfType queries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1
    }

    public class Object
    {
        string m_name = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        public HideFlags hideFlags { get; set; }

        internal virtual void MarkDestroyed() { destroyed = true; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // --- null semantics ---

        static bool Same(Object x, Object y)
        {
            bool xn = (object)x == null, yn = (object)y == null;
            if (xn && yn) return true;
            if (yn) return x.destroyed;
            if (xn) return y.destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y) { return Same(x, y); }
        public static bool operator !=(Object x, Object y) { return !Same(x, y); }
        public static implicit operator bool(Object o) { return !Same(o, null); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return Same(this, o);
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        // --- destroy ---

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            if ((object)go != null) go.Root.kept = true;
        }

        // --- find ---

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || go.stale || !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) r.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
            return r;
        }

        // --- instantiate ---

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, Vector3.zero, Quaternion.identity); }

        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if ((object)go == null && (object)comp == null)
            {
                // This is a shallow copy of every field, so arrays and lists stay shared with the
                // original. Unity copies only serialized fields and gives the copy its own lists.
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            GameObject src = go ?? comp.gameObject;
            Copier copier = new Copier();
            GameObject root;
            Engine.suspend++;   // no life cycle while the copy is half made
            try
            {
                root = copier.CopyTree(src, null);
                copier.CopyFields();
            }
            finally { Engine.suspend--; }
            root.name = src.name + "(Clone)";
            if (place)
            {
                root.transform.localPosition = position;
                root.transform.localRotation = rotation;
            }
            if (!root.isAsset && Engine.suspend == 0) root.SyncTree();
            return (object)go != null ? root : (Object)copier.map[comp];
        }

        // copies a GameObject tree; references into the tree are pointed at the copies
        class Copier
        {
            public readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            readonly List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

            public GameObject CopyTree(GameObject src, Transform parent)
            {
                GameObject dst = new GameObject(src.name);
                map[src] = dst;
                dst.activeSelf_ = src.activeSelf_;
                dst.tag = src.tag;
                dst.hideFlags = src.hideFlags;
                Transform st = src.transform;
                if (st is RectTransform && !(dst.transform is RectTransform)) dst.AddComponent(typeof(RectTransform));
                Transform dt = dst.transform;
                map[st] = dt;
                dt.CopyLocal(st);
                if (parent != null) dt.SetParentRaw(parent);
                foreach (Component c in src.components)
                {
                    if (c is Transform) continue;
                    Component d = dst.GetComponent(c.GetType());
                    if (d == null || d.GetType() != c.GetType() || map.ContainsKey(d)) d = dst.AddComponent(c.GetType());
                    map[c] = d;
                    pairs.Add(new KeyValuePair<Component, Component>(c, d));
                }
                foreach (Transform child in st.children.ToArray())
                    CopyTree(child.gameObject, dt);
                return dst;
            }

            public void CopyFields()
            {
                foreach (var p in pairs)
                {
                    Behaviour sb = p.Key as Behaviour;
                    if (sb != null) ((Behaviour)p.Value).enabled_ = sb.enabled_;
                    CopyObjectFields(p.Key, p.Value, p.Key.GetType(), Stub(p.Key.GetType()));
                }
            }

            static readonly Assembly stubs = typeof(Object).Assembly;

            static bool Stub(Type t) { return t.Assembly == stubs; }

            static bool Core(Type t)
            {
                return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
            }

            void CopyObjectFields(object src, object dst, Type type, bool all)
            {
                for (Type t = type; t != null && !Core(t); t = t.BaseType)
                {
                    bool stubType = all || Stub(t);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral) continue;
                        if (!stubType && !Serialized(f)) continue;
                        object v = f.GetValue(src);
                        if (!stubType && !SerializableType(f.FieldType)) continue;
                        f.SetValue(dst, Remap(v, stubType));
                    }
                }
            }

            static bool Serialized(FieldInfo f)
            {
                if (f.IsInitOnly || f.IsNotSerialized) return false;
                return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
            }

            static bool SerializableType(Type t)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
                if (t.IsArray) return SerializableType(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
                if (typeof(Delegate).IsAssignableFrom(t)) return false;
                return Stub(t) || t.IsSerializable && !(t.Namespace ?? "").StartsWith("System");
            }

            object Remap(object v, bool all)
            {
                // A null field stays null here. Unity's serializer fills a null field of a
                // serializable class with a new instance.
                if (v == null) return null;
                Type t = v.GetType();
                if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
                object m;
                // A plain object reached twice maps to one copy, so shared references survive.
                // Unity copies plain serializable classes by value, which gives each field its own
                // copy.
                if (map.TryGetValue(v, out m)) return m;
                if (v is Object) return v;   // an outside object or an asset: shared
                if (v is Delegate) return RemapDelegate((Delegate)v);
                if (v is Array)
                {
                    Array a = (Array)v;
                    Array c = (Array)a.Clone();
                    map[v] = c;
                    for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), all), i);
                    return c;
                }
                if (v is IList && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList l = (IList)Activator.CreateInstance(t);
                    map[v] = l;
                    foreach (object e in (IList)v) l.Add(Remap(e, all));
                    return l;
                }
                if (v is IDictionary && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    IDictionary d = (IDictionary)Activator.CreateInstance(t);
                    map[v] = d;
                    foreach (DictionaryEntry e in (IDictionary)v) d[Remap(e.Key, all)] = Remap(e.Value, all);
                    return d;
                }
                bool own = t.IsSerializable && !(v is IEnumerable) && !(t.Namespace ?? "").StartsWith("System");
                if (Stub(t) || own || t.GetCustomAttribute<CompilerGeneratedAttribute>() != null)
                {
                    object c = RuntimeHelpers.GetUninitializedObject(t);
                    map[v] = c;
                    for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                        foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(c, Remap(f.GetValue(v), all));
                    return c;
                }
                return v;
            }

            Delegate RemapDelegate(Delegate d)
            {
                Delegate r = null;
                foreach (Delegate part in d.GetInvocationList())
                {
                    object target = part.Target;
                    object nt = target == null ? null : Remap(target, true);
                    Delegate np = ReferenceEquals(nt, target) ? part : Delegate.CreateDelegate(part.GetType(), nt, part.Method);
                    r = Delegate.Combine(r, np);
                }
                map[d] = r;
                return r;
            }
        }
    }
}
