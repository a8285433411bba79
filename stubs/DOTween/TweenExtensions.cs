// Stand-in for DOTween's TweenExtensions: the control of a tween (Play, Complete, Kill, Rewind,
// Restart), its state (IsPlaying, IsComplete, CompletedLoops) and WaitForCompletion, a yield
// instruction for coroutines. A tween nested in a sequence is controlled through its sequence;
// these calls leave it alone. A null tween is reported as a warning and ignored.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Plays a paused tween on; returns it.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (IsNull(t))
            {
                return t;
            }
            if (t.Active && t.Parent == null && !t.Completed)
            {
                t.Playing = true;
            }
            return t;
        }

        /// <summary>
        /// Sends the tween to its end and fires its OnComplete. For a sequence, withCallbacks also
        /// fires the callbacks and OnCompletes inside it that were not reached yet.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks = false)
        {
            if (!IsNull(t))
            {
                t.CompleteNow(withCallbacks);
            }
        }

        /// <summary>Kills the tween; with complete, it is first completed with all its callbacks.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (IsNull(t) || !t.Active || t.Parent != null)
            {
                return;
            }
            if (complete)
            {
                t.CompleteNow(true);
            }
            if (t.Active)
            {
                t.MarkKilled();
            }
        }

        /// <summary>Puts the tween back at its start and pauses it. There is no delay to include or leave out here.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (IsNull(t) || !t.Active || t.Parent != null)
            {
                return;
            }
            t.ResetToStart();
            t.Playing = false;
        }

        /// <summary>Plays the tween again from its start. There is no delay to include or leave out here.</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (IsNull(t) || !t.Active || t.Parent != null)
            {
                return;
            }
            t.ResetToStart();
            t.Playing = true;
        }

        public static bool IsPlaying(this Tween t)
        {
            return !IsNull(t) && t.Active && t.Playing;
        }

        public static bool IsComplete(this Tween t)
        {
            return !IsNull(t) && t.Completed;
        }

        public static int CompletedLoops(this Tween t)
        {
            return IsNull(t) ? 0 : t.CompletedLoopCount;
        }

        /// <summary>For a coroutine: waits until the tween is complete or killed.</summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            if (IsNull(t))
            {
                return null;
            }
            return TweenManager.Component.StartCoroutine(WaitUntilCompleteOrKilled(t));
        }

        private static IEnumerator WaitUntilCompleteOrKilled(Tween t)
        {
            while (t.Active && !t.Completed)
            {
                yield return null;
            }
        }

        private static bool IsNull(Tween t)
        {
            if (t == null)
            {
                Debug.LogWarning("DOTween: a method was called on a null tween");
                return true;
            }
            return false;
        }
    }
}
