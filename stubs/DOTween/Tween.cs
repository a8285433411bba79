// Stand-in for DOTween's Tween: the base of tweeners and sequences. It holds the state every tween
// shares (alive or killed, playing, started, complete, loops done, time elapsed, the sequence it
// is nested in) and moves the tween along its timeline. A tween that is not nested is advanced each
// frame by TweenManager on the engine's clock; a nested one is moved by its sequence.

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>The speed of the tween: 2 plays it twice as fast.</summary>
        public float timeScale = 1f;

        internal string Id;
        internal UnityEngine.Object Target;
        internal bool AutoKill = true;
        internal TweenCallback OnCompleteCallback;

        /// <summary>False once killed: a killed tween does nothing more.</summary>
        internal bool Active = true;
        internal bool Playing = true;
        internal bool Started;
        internal bool Completed;
        internal int CompletedLoopCount;
        internal float Elapsed;
        internal Sequence Parent;

        internal Tween()
        {
        }

        /// <summary>The length of the whole tween, loops included (infinite for endless loops).</summary>
        internal abstract float FullDuration { get; }

        /// <summary>Reads the start values; runs once, when the tween first moves.</summary>
        internal abstract void Startup();

        /// <summary>Sets the tweened values for the given time, firing the internal callbacks when asked.</summary>
        internal abstract void ApplyTime(float time, bool fireInternalCallbacks);

        /// <summary>Moves the tween to the given time; reaching the end completes it.</summary>
        internal void MoveTo(float time, bool fireInternalCallbacks, bool fireOnComplete)
        {
            if (!Started)
            {
                Started = true;
                Startup();
            }
            float full = FullDuration;
            if (time > full)
            {
                time = full;
            }
            if (time < 0f)
            {
                time = 0f;
            }
            Elapsed = time;
            ApplyTime(time, fireInternalCallbacks);
            if (time >= full && !Completed)
            {
                Completed = true;
                Playing = false;
                if (fireOnComplete)
                {
                    TweenManager.Invoke(OnCompleteCallback);
                }
            }
        }

        /// <summary>One frame of a playing tween that is not nested.</summary>
        internal void Advance(float deltaTime)
        {
            MoveTo(Elapsed + deltaTime * timeScale, true, true);
            if (Completed && AutoKill)
            {
                MarkKilled();
            }
        }

        /// <summary>Sends a tween that is not nested to its end; endless loops have no end.</summary>
        internal void CompleteNow(bool withCallbacks)
        {
            if (!Active || Parent != null || Completed || float.IsPositiveInfinity(FullDuration))
            {
                return;
            }
            MoveTo(FullDuration, withCallbacks, true);
            if (AutoKill)
            {
                MarkKilled();
            }
        }

        /// <summary>Puts the tween back at its start (its values too, once it has read them).</summary>
        internal virtual void ResetToStart()
        {
            Elapsed = 0f;
            Completed = false;
            CompletedLoopCount = 0;
        }

        internal virtual void MarkKilled()
        {
            Active = false;
            Playing = false;
            TweenManager.Remove(this);
        }

        /// <summary>True when the tween (or one nested in it) works on a Unity object that was destroyed.</summary>
        internal virtual bool HasDestroyedTarget()
        {
            return !ReferenceEquals(Target, null) && Target == null;
        }

        public override string ToString()
        {
            return GetType().Name + (Id != null ? " \"" + Id + "\"" : string.Empty);
        }
    }
}
