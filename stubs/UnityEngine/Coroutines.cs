// Stand-in for Unity's coroutine types (Unity engine): Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile, CustomYieldInstruction, AsyncOperation and
// ResourceRequest. A Coroutine runs its IEnumerator (and nested ones) and waits on what it yields; the player loop
// (Engine.cs) resumes it after Update (null, seconds, custom, async, coroutine), after FixedUpdate or at frame end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        Action<AsyncOperation> m_Completed;

        public virtual bool isDone { get { return m_IsDone; } }
        public virtual float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else m_Completed += value;
            }
            remove { m_Completed -= value; }
        }

        internal void SetDone()
        {
            m_Progress = 1f;
            m_IsDone = true;
            InvokeCompletionEvent();
        }

        protected internal void InvokeCompletionEvent()
        {
            Action<AsyncOperation> c = m_Completed;
            m_Completed = null;
            if (c != null) c(this);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Custom, Async, Routine }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_MethodName;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        Wait m_Wait;
        object m_WaitOn;
        float m_Until;
        int m_Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
            Engine.s_Coroutines.Add(this);
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Stack.Clear();
            m_Owner.m_Coroutines.Remove(this);
            Engine.s_Coroutines.Remove(this);
        }

        // Whether this coroutine should resume in the given phase of the current frame.
        internal bool Ready(Wait phase)
        {
            if (m_Done) return false;
            switch (m_Wait)
            {
                case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
                case Wait.Fixed: return phase == Wait.Fixed && Time.frameCount > m_Frame;
            }
            if (phase != Wait.Frame || Time.frameCount <= m_Frame) return false;
            switch (m_Wait)
            {
                case Wait.Seconds: return Time.time >= m_Until;
                case Wait.Custom: return !((CustomYieldInstruction)m_WaitOn).keepWaiting;
                case Wait.Async: return ((AsyncOperation)m_WaitOn).isDone;
                case Wait.Routine: return ((Coroutine)m_WaitOn).m_Done;
            }
            return true;
        }

        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0) { Stop(); return; }
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                m_Frame = Time.frameCount;
                m_WaitOn = y;
                if (y is CustomYieldInstruction) m_Wait = Wait.Custom;
                else if (y is IEnumerator) { m_Stack.Push((IEnumerator)y); continue; }
                else if (y is WaitForSeconds) { m_Wait = Wait.Seconds; m_Until = Time.time + ((WaitForSeconds)y).m_Seconds; }
                else if (y is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
                else if (y is WaitForFixedUpdate) m_Wait = Wait.Fixed;
                else if (y is AsyncOperation) m_Wait = Wait.Async;
                else if (y is Coroutine) m_Wait = Wait.Routine;
                else m_Wait = Wait.Frame;
                return;
            }
        }
    }
}
