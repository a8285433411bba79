// Stand-ins for Unity's coroutines and yield instructions: Coroutine, YieldInstruction,
// CustomYieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitUntil, WaitWhile and
// AsyncOperation; the scheduler that resumes them each frame lives in Coroutines below.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal float m_ResumeTime;
        internal int m_ResumeFrame;
        internal bool m_EndOfFrame;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_Predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Activate;
        /// <summary>
        /// A load always takes exactly two Step calls here, unlike Unity, where the time depends on
        /// the work. Progress goes 0.45, then 0.9, and then it stays at 0.9 until
        /// allowSceneActivation lets the third Step finish at 1.
        /// </summary>
        internal int m_FramesLeft = 2;

        /// <summary>
        /// Unlike Unity's AsyncOperation, this stub has no completed event and no priority.
        /// </summary>
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        // Advances the load by one frame; it activates once loaded and allowed to.
        internal void Step()
        {
            if (isDone)
                return;
            if (m_FramesLeft > 0)
            {
                m_FramesLeft--;
                progress = 0.9f * (2 - m_FramesLeft) / 2f;
                return;
            }
            if (!allowSceneActivation)
                return;
            isDone = true;
            progress = 1f;
            if (m_Activate != null)
                m_Activate();
        }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The scheduler of the running coroutines, driven by the engine's frame loop.</summary>
    public static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static void Clear()
        {
            s_Running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_MethodName = methodName, m_Root = routine };
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c != null)
                Finish(c);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Owner == (object)owner && c.m_MethodName == methodName)
                    Finish(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, owner))
                    Finish(c);
            }
        }

        internal static void StopAllOn(GameObject go)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (ReferenceEquals(c.m_Owner.m_GameObject, go))
                    Finish(c);
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Stack.Clear();
            s_Running.Remove(c);
        }

        /// <summary>Resumes the coroutines whose wait is over (endOfFrame: those waiting for the frame's end).</summary>
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done)
                    continue;
                if (Object.IsNull(c.m_Owner) || !c.m_Owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                if (c.m_EndOfFrame != endOfFrame || !IsReady(c))
                    continue;
                Advance(c);
            }
        }

        private static bool IsReady(Coroutine c)
        {
            if (c.m_EndOfFrame)
                return true;
            if (Time.frameCount < c.m_ResumeFrame)
                return false;
            if (c.m_Wait is WaitForSeconds)
                return Time.time >= c.m_ResumeTime;
            Coroutine other = c.m_Wait as Coroutine;
            if (other != null)
                return other.m_Done;
            AsyncOperation op = c.m_Wait as AsyncOperation;
            if (op != null)
                return op.isDone;
            return true;
        }

        // Runs the coroutine until its next yield, following nested enumerators.
        private static void Advance(Coroutine c)
        {
            c.m_Wait = null;
            c.m_EndOfFrame = false;
            // A nested routine started here that ends without ever waiting still costs its parent a
            // frame, as yielding a routine does in Unity.
            IEnumerator startedHere = null;
            while (c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e, c.m_Owner);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                    return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (ReferenceEquals(top, startedHere) && c.m_Stack.Count > 0)
                    {
                        c.m_ResumeFrame = Time.frameCount + 1;
                        return;
                    }
                    continue;
                }
                startedHere = null;
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    startedHere = nested;
                    continue;
                }
                c.m_Wait = current;
                c.m_ResumeFrame = Time.frameCount + 1;
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null)
                {
                    c.m_ResumeTime = Time.time + seconds.m_Seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    c.m_EndOfFrame = true;
                }
                else if (current is Coroutine || current is AsyncOperation)
                {
                    c.m_ResumeFrame = Time.frameCount;
                }
                return;
            }
            Finish(c);
        }
    }
}
