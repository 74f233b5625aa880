// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the life cycle calls by name,
// coroutines, Invoke, and the yield instructions (WaitForSeconds, WaitForEndOfFrame, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public Component() { m_gameObject = GameObject.constructing; }

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject != null ? m_gameObject.transform : null; } }

        internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (m_gameObject != null) m_gameObject.name = value; else base.SetName(value); }

        // Unity 4 shortcuts
        public Collider collider { get { return m_gameObject.GetComponent<Collider>(); } }
        public Renderer renderer { get { return m_gameObject.GetComponent<Renderer>(); } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }

        internal virtual void DestroyComponent()
        {
            if (m_gameObject != null) m_gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && m_gameObject != null && !m_gameObject.isAsset && !destroyed && !Engine.Deferred)
                    b.Sync(m_gameObject.activeInHierarchy);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        internal bool IsRunning { get { return onEnabled && !destroyed; } }

        public static void print(object message) { Debug.Log(message); }

        // --- life cycle ---

        internal void Sync(bool goActive)
        {
            if (destroyed) return;
            if (goActive && !awoken)
            {
                awoken = true;
                Call("Awake");
                if (destroyed) return;
                goActive = m_gameObject.activeInHierarchy;
            }
            bool run = goActive && enabled_ && awoken;
            if (run && !onEnabled) { onEnabled = true; Call("OnEnable"); }
            else if (!run && onEnabled) { onEnabled = false; Call("OnDisable"); }
            if (!goActive) StopAll();
        }

        internal void BeforeDestroy()
        {
            if (destroyed) return;
            if (onEnabled) { onEnabled = false; Call("OnDisable"); }
            if (awoken) Call("OnDestroy");
            StopAll();
            CancelInvoke();
            Engine.behaviours.Remove(this);
        }

        internal override void DestroyComponent()
        {
            BeforeDestroy();
            base.DestroyComponent();
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // the instance methods named so, declared by this script's classes (most derived first)
        internal MethodInfo[] Methods(string name)
        {
            Type type = GetType();
            Dictionary<string, MethodInfo[]> byName;
            if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] r;
            if (!byName.TryGetValue(name, out r))
            {
                List<MethodInfo> l = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                            l.Add(m);
                byName[name] = r = l.ToArray();
            }
            return r;
        }

        // calls the method by name with at most one argument; false when there is none
        internal bool Call(string name, object arg = null, bool hasArg = false)
        {
            MethodInfo[] ms = Methods(name);
            if (ms.Length == 0) return false;
            MethodInfo m = null;
            foreach (MethodInfo x in ms)
            {
                ParameterInfo[] ps = x.GetParameters();
                if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { m = x; break; }
                if (ps.Length == 0 && m == null) m = x;
            }
            if (m == null) m = ms[0];
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                object a = arg;
                if (a != null && !pt.IsInstanceOfType(a))
                {
                    try { a = Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture); }
                    catch (Exception) { Debug.LogError("Failed to call function " + name + " of class " + GetType().Name + "\nCalling function " + name + " with the wrong type of argument."); return true; }
                }
                if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
                args = new[] { a };
            }
            object result;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException e) { Engine.Exception(e.InnerException ?? e); return true; }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !destroyed) StartCoroutine(routine);
            return true;
        }

        internal bool Message(string name, object value)
        {
            if (destroyed) return false;
            return Call(name, value, value != null);
        }

        // --- coroutines ---

        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            foreach (MethodInfo m in Methods(methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                object[] args = m.GetParameters().Length == 1 ? new object[] { null } : null;
                IEnumerator e;
                try { e = (IEnumerator)m.Invoke(this, args); }
                catch (TargetInvocationException ex) { Engine.Exception(ex.InnerException ?? ex); return null; }
                return Start(e, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        Coroutine Start(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_gameObject == null || !m_gameObject.activeInHierarchy || m_gameObject.isAsset || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (c.owner == this && c.methodName == methodName) c.done = true;
        }

        public void StopAllCoroutines() { StopAll(); }

        void StopAll()
        {
            foreach (Coroutine c in Engine.coroutines)
                if (ReferenceEquals(c.owner, this)) c.done = true;
        }

        // --- Invoke ---

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.InvokeEntry { target = this, method = methodName, time = Time.time + time });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(e => ReferenceEquals(e.target, this));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(e => ReferenceEquals(e.target, this) && e.method == methodName);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        enum Wait { Frame, Seconds, EndOfFrame, Until }
        Wait wait;
        int yieldFrame;
        float resumeAt;
        Func<bool> until;
        Coroutine waitingOn;
        readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            switch (wait)
            {
                case Wait.EndOfFrame: return endOfFrame;
                case Wait.Frame: return !endOfFrame && Time.frameCount > yieldFrame;
                case Wait.Seconds: return !endOfFrame && Time.frameCount > yieldFrame && Time.time >= resumeAt - 1e-5f;
                default: return !endOfFrame && Time.frameCount > yieldFrame && until();
            }
        }

        internal void Resume()
        {
            if (done) return;
            if (owner == null) { done = true; return; }
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Exception(e); more = false; }
            if (done) return;   // stopped from inside
            if (!more) { Finish(); return; }
            object y = routine.Current;
            yieldFrame = Time.frameCount;
            wait = Wait.Frame;
            waitingOn = null;
            if (y is WaitForSeconds) { wait = Wait.Seconds; resumeAt = Time.time + ((WaitForSeconds)y).seconds; }
            else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
            else if (y is Coroutine) WaitFor((Coroutine)y);
            else if (y is IEnumerator)
            {
                Coroutine child = new Coroutine(owner, (IEnumerator)y, null);
                Engine.coroutines.Add(child);
                WaitFor(child);
                child.Resume();
            }
            else if (y is AsyncOperation) { AsyncOperation op = (AsyncOperation)y; wait = Wait.Until; until = () => op.isDone; }
        }

        void WaitFor(Coroutine c)
        {
            wait = Wait.Until;
            until = () => c.done;
            waitingOn = c;
            c.waiters.Add(this);
        }

        void Finish()
        {
            done = true;
            foreach (Coroutine w in waiters.ToArray())
                if (!w.done && w.waitingOn == this) w.Resume();
        }
    }

    // --- attributes ---

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is discarded; in Unity it sets where the script is listed in the Editor's
        /// Add Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
