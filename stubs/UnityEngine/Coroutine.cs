// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine). A coroutine runs at once up to
// its first yield, then the frame loop resumes it: null and WaitForFixedUpdate on the next frame, WaitForSeconds
// after that much scaled time, WaitForSecondsRealtime after unscaled time, WaitForEndOfFrame at the end of the
// frame, a Coroutine when it has finished, an IEnumerator (WaitUntil, WaitWhile too) run as a nested coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each wait is resumed after Update by the frame loop, so WaitForFixedUpdate waits one frame,
    /// like null, rather than for the physics step; custom instructions, WaitUntil and WaitWhile
    /// run as nested coroutines that recheck keepWaiting once a frame.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < m_Until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_Waiting = new List<Coroutine>();
        internal static List<Coroutine> s_EndOfFrame = new List<Coroutine>();

        readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        Coroutine m_Parent;
        internal bool m_Done;
        int m_WaitFrame;
        float m_WaitUntil = float.NegativeInfinity;
        Coroutine m_WaitOn;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            owner.m_Coroutines.Add(c);
            c.Resume();
            return c;
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
            s_Waiting.Remove(this);
            s_EndOfFrame.Remove(this);
            m_WaitOn?.Stop();
        }

        void Resume()
        {
            m_WaitOn = null;
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (m_Done) return;
            if (!more)
            {
                Stop();
                if (m_Parent != null && !m_Parent.m_Done) m_Parent.Resume();
                return;
            }
            object current = m_Routine.Current;
            m_WaitFrame = Time.frameCount;
            m_WaitUntil = current is WaitForSeconds w ? Time.time + w.m_Seconds : float.NegativeInfinity;
            if (current is WaitForEndOfFrame) s_EndOfFrame.Add(this);
            else if (current is Coroutine other && !other.m_Done) m_WaitOn = other;
            else if (current is IEnumerator nested)
            {
                Coroutine child = new Coroutine(m_Owner, nested) { m_Parent = this };
                m_Owner.m_Coroutines.Add(child);
                m_WaitOn = child;
                child.Resume();
                return;
            }
            if (!s_EndOfFrame.Contains(this)) s_Waiting.Add(this);
        }

        /// <summary>Resumes, after the frame's Update, every coroutine whose wait is over.</summary>
        internal static void ResumeWaiting()
        {
            foreach (Coroutine c in s_Waiting.ToArray())
            {
                if (c.m_Done || !s_Waiting.Contains(c)) continue;
                if (c.m_WaitOn != null && !c.m_WaitOn.m_Done) continue;
                if (c.m_WaitOn == null && (Time.frameCount <= c.m_WaitFrame || Time.time < c.m_WaitUntil)) continue;
                s_Waiting.Remove(c);
                c.Resume();
            }
        }

        internal static void ResumeEndOfFrame()
        {
            List<Coroutine> now = s_EndOfFrame;
            s_EndOfFrame = new List<Coroutine>();
            foreach (Coroutine c in now)
                if (!c.m_Done) c.Resume();
        }
    }
}
