// Part of the DOTween stand-in: the live tweens that are not nested in a sequence, and the hidden
// "[DOTween]" object whose component advances them each frame by the engine's Time.deltaTime. The
// object is made on first use and kept across scene loads; if it is destroyed (the engine was
// reset), its tweens die with it and the next tween makes a new one. A tween on a destroyed Unity
// object is killed. An error in a tween's getter, setter or callback is reported as the engine
// reports errors; a tween whose step fails is killed, so one broken tween does not stop the others.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Component;

        /// <summary>The component that drives the tweens, made when first needed.</summary>
        internal static DOTweenComponent Component
        {
            get
            {
                Ensure();
                return s_Component;
            }
        }

        internal static void Ensure()
        {
            if (s_Component != null)
            {
                return;
            }
            if (!ReferenceEquals(s_Component, null))
            {
                Clear();
            }
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Component = go.AddComponent<DOTweenComponent>();
        }

        internal static void Add(Tween tween)
        {
            Ensure();
            s_Tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        /// <summary>Kills every tween, when the driving component goes.</summary>
        internal static void ComponentDestroyed(DOTweenComponent component)
        {
            if (ReferenceEquals(component, s_Component))
            {
                Clear();
            }
        }

        private static void Clear()
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                tween.MarkKilled();
            }
            s_Tweens.Clear();
        }

        /// <summary>One frame: each playing tween moves on by deltaTime times its own time scale.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (!tween.Active || tween.Parent != null)
                {
                    continue;
                }
                if (tween.HasDestroyedTarget())
                {
                    tween.MarkKilled();
                    continue;
                }
                if (!tween.Playing)
                {
                    continue;
                }
                try
                {
                    tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    Engine.ReportException(e, null);
                    tween.MarkKilled();
                }
            }
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Engine.ReportException(e, null);
            }
        }
    }
}
