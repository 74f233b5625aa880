// Stand-in for Unity's animation: Animator (keeps its parameters and the state set by Play),
// AnimatorStateInfo, Animation and AnimationState (hold their values, move nothing).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // a list, not a dictionary, so that Instantiate gives the copy its own parameters
        List<KeyValuePair<string, object>> m_Params = new List<KeyValuePair<string, object>>();
        string m_State = "";

        public float speed { get; set; } = 1f;

        object Get(string name)
        {
            foreach (var p in m_Params) if (p.Key == name) return p.Value;
            return null;
        }

        void Set(string name, object value)
        {
            m_Params.RemoveAll(p => p.Key == name);
            m_Params.Add(new KeyValuePair<string, object>(name, value));
        }

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return Get(name) is bool b && b; }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return Get(name) is int i ? i : 0; }

        public void Play(string stateName) { m_State = stateName ?? ""; }

        /// <summary>
        /// The layer index is ignored in this stub, so every layer reports the state last set by
        /// Play, unlike Unity, which keeps a state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;

        internal AnimatorStateInfo(string name) { m_Name = name; }

        // A state answers to its own name and to "<layer>.<name>" on the base layer.
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(m_Name) || name == null) return false;
            string own = m_Name;
            int dot = own.LastIndexOf('.');
            string shortName = dot >= 0 ? own.Substring(dot + 1) : own;
            return name == own || name == shortName || name == "Base Layer." + shortName;
        }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        AnimationState m_Playing;

        AnimationState State(string name)
        {
            foreach (var s in m_States) if (s.name == name) return s;
            var st = new AnimationState { name = name };
            m_States.Add(st);
            return st;
        }

        /// <summary>
        /// Any name gets a new state and true in this stub, unlike Unity, which returns false when
        /// no clip has that name.
        /// </summary>
        public bool Play(string animation)
        {
            m_Playing = State(animation);
            return true;
        }

        public void Stop(string name)
        {
            if (m_Playing != null && m_Playing.name == name) m_Playing = null;
        }

        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
    }
}
