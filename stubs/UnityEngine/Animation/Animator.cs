// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimatorClipInfo, RuntimeAnimatorController and
// AnimationClip (Unity's Mecanim animation). Nothing moves. The animator keeps its parameters and a current state on
// layer 0 whose normalized time advances with game time and speed (a state lasts its clip's length, 1 s when it has
// no clip). The controller's graph is art and is not here, so the stand-in follows this plain model of it:
// - the default state plays the controller's first clip; a blank controller (missing art) has one state "Idle";
// - SetTrigger(name) goes to a state of that name, which plays once and returns to the default state (the host logs
//   "[host] OBJECT animates NAME", what the user would see);
// - Play(state) goes to that state, which then keeps playing (its normalized time goes on past 1);
// - what a clip keys on the objects (e.g. a button's collider) is art too: the scene says it for a bool parameter
//   (Player.Keys), and each SetBool of it applies it.
// An animator without a controller stays in no state, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        float m_Length = 1f;

        // Seconds.
        public float length { get { return m_Length; } }
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] m_Clips = new AnimationClip[0];

        public AnimationClip[] animationClips { get { return (AnimationClip[])m_Clips.Clone(); } }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;

        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }

        public float normalizedTime { get { return m_NormalizedTime; } }

        public int shortNameHash { get { return m_Name == null ? 0 : Animator.StringToHash(m_Name); } }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;

        public AnimationClip clip { get { return m_Clip; } }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        float m_Speed = 1f;
        Dictionary<string, object> m_Params = new Dictionary<string, object>();
        Dictionary<int, string> m_Names = new Dictionary<int, string>();   // state name hashes met so far
        string m_State;            // current state; null for the default state
        bool m_StateReturns;       // a triggered state: back to the default state after one pass
        float m_Normalized;        // normalized time of the current state at m_Stamp
        float m_Stamp;             // game time up to which m_Normalized is advanced
        internal System.Action<string, bool> m_Keys;   // what the clips key, by bool parameter (Player.Keys)

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                Enter(null, 0f, false);
            }
        }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                Advance();
                m_Speed = value;
            }
        }

        public void SetTrigger(string name)
        {
            Debug.Log("[host] " + gameObject.name + " animates " + name);
            SetParam(name, true);
            Advance();
            Enter(name, 0f, true);
        }

        public void SetBool(string name, bool value)
        {
            SetParam(name, value);
            if (m_Keys != null) m_Keys(name, value);
        }

        public void SetInteger(string name, int value) { SetParam(name, value); }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Advance();
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateName == CurrentName) return;    // already in it: it goes on
                normalizedTime = 0f;
            }
            Enter(stateName, normalizedTime, false);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string name;
            if (!m_Names.TryGetValue(stateNameHash, out name))
            {
                Debug.LogWarning("Animator.Play: no state with hash " + stateNameHash);
                return;
            }
            Play(name, layer, normalizedTime);
        }

        // Advances the animator by deltaTime seconds at its speed.
        public void Update(float deltaTime)
        {
            Advance();
            Step(deltaTime * m_Speed);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            string name = CurrentName;
            if (name != null) m_Names[StringToHash(name)] = name;
            return new AnimatorStateInfo { m_Name = name, m_NormalizedTime = name == null ? 0f : m_Normalized };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            Advance();
            string name = CurrentName;
            if (name == null) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo { m_Clip = ClipOf(name) } };
        }

        public static int StringToHash(string name)
        {
            return (int)Crc32.Of(System.Text.Encoding.UTF8.GetBytes(name));
        }

        string DefaultName
        {
            get
            {
                if (m_Controller == null) return null;
                AnimationClip[] clips = m_Controller.animationClips;
                return clips.Length > 0 && clips[0] != null ? clips[0].name : "Idle";
            }
        }

        string CurrentName { get { return m_Controller == null ? null : m_State ?? DefaultName; } }

        // The clip a state plays: the controller's clip of that name, else a blank clip named after the state.
        AnimationClip ClipOf(string state)
        {
            foreach (AnimationClip c in m_Controller.animationClips)
                if (c != null && c.name == state) return c;
            return new AnimationClip { name = state };
        }

        float LengthOf(string state)
        {
            float l = ClipOf(state).length;
            return l > 0f ? l : 1f;
        }

        void Enter(string state, float normalizedTime, bool returns)
        {
            m_State = state == DefaultName ? null : state;
            m_StateReturns = returns && m_State != null;
            m_Normalized = normalizedTime;
            m_Stamp = Time.time;
        }

        // Brings the current state up to the present game time (an animator advances only while enabled).
        void Advance()
        {
            float dt = Time.time - m_Stamp;
            m_Stamp = Time.time;
            if (enabled && dt > 0f) Step(dt * m_Speed);
        }

        void Step(float seconds)
        {
            string name = CurrentName;
            if (name == null) return;
            m_Normalized += seconds / LengthOf(name);
            if (m_StateReturns && m_Normalized >= 1f)
            {
                float over = (m_Normalized - 1f) * LengthOf(name);
                m_State = null;
                m_StateReturns = false;
                m_Normalized = over / LengthOf(CurrentName);
            }
        }

        // Copy on write: a memberwise clone of this animator never shares changes with it.
        void SetParam(string name, object value)
        {
            Dictionary<string, object> p = new Dictionary<string, object>(m_Params);
            p[name] = value;
            m_Params = p;
        }
    }
}
