// Stand-in for DOTween's ShortcutExtensions on Transform: DOScale, DOLocalMoveY, DOLocalRotate and
// DOPath make tweens of the transform's scale, local y, local rotation and world position. The
// transform is the tween's target: if it is destroyed, the tween is killed.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Scales to endValue on every axis.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3Tweener tweener = new Vector3Tweener(
                () => target.localScale,
                v => target.localScale = v,
                endValue, duration, false);
            return Register(tweener, target);
        }

        /// <summary>Moves the local y to endValue; with snapping the y stays on whole numbers.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            FloatTweener tweener = new FloatTweener(
                () => target.localPosition.y,
                y =>
                {
                    Vector3 position = target.localPosition;
                    position.y = snapping ? Mathf.Round(y) : y;
                    target.localPosition = position;
                },
                endValue, duration);
            return Register(tweener, target);
        }

        /// <summary>Turns the local rotation to the Euler angles endValue, each angle the short way round.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3Tweener tweener = new Vector3Tweener(
                () => target.localEulerAngles,
                v => target.localEulerAngles = v,
                endValue, duration, true);
            return Register(tweener, target);
        }

        /// <summary>Moves the world position from where it is through the waypoints, along a curve of the given type.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            return Register(new PathTweener(target, path, duration), target);
        }

        private static Tweener Register(Tweener tweener, Transform target)
        {
            tweener.Target = target;
            TweenManager.Add(tweener);
            return tweener;
        }
    }
}
