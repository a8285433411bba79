// Stand-in for DOTween's Sequence: a timeline of nested tweens and callbacks, each placed at a time
// (Insert, Append, Prepend, AppendInterval, InsertCallback, AppendCallback). Playing the sequence
// moves each nested tween by the sequence's time from the moment it is reached, when it reads its
// start value, and fires each callback when its time is passed. It is built before it first moves.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float Time;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Done;
        }

        private readonly List<Item> _items = new List<Item>();
        private List<Item> _ordered;
        private float _duration;

        internal Sequence()
        {
        }

        internal override float FullDuration
        {
            get { return _duration; }
        }

        internal void InsertTween(float atPosition, Tween tween)
        {
            if (!CanAdd(tween))
            {
                return;
            }
            Nest(tween);
            _items.Add(new Item { Time = atPosition, Tween = tween });
            _duration = Mathf.Max(_duration, atPosition + tween.FullDuration);
        }

        internal void AppendTween(Tween tween)
        {
            InsertTween(_duration, tween);
        }

        internal void PrependTween(Tween tween)
        {
            if (!CanAdd(tween))
            {
                return;
            }
            Nest(tween);
            float shift = tween.FullDuration;
            foreach (Item item in _items)
            {
                item.Time += shift;
            }
            _items.Insert(0, new Item { Time = 0f, Tween = tween });
            _duration += shift;
        }

        internal void InsertCallbackAt(float atPosition, TweenCallback callback)
        {
            if (!CanChange())
            {
                return;
            }
            _items.Add(new Item { Time = atPosition, Callback = callback });
            _duration = Mathf.Max(_duration, atPosition);
        }

        internal void AddInterval(float interval)
        {
            if (CanChange())
            {
                _duration += interval;
            }
        }

        internal override void Startup()
        {
            // Ordered by time; items at the same time keep the order they were added in.
            _ordered = new List<Item>(_items.Count);
            foreach (Item item in _items)
            {
                int index = _ordered.Count;
                while (index > 0 && _ordered[index - 1].Time > item.Time)
                {
                    index--;
                }
                _ordered.Insert(index, item);
            }
        }

        internal override void ApplyTime(float time, bool fireInternalCallbacks)
        {
            bool atEnd = time >= _duration;
            foreach (Item item in _ordered)
            {
                if (item.Time > time)
                {
                    break;
                }
                if (item.Tween == null)
                {
                    if (!item.Done)
                    {
                        item.Done = true;
                        if (fireInternalCallbacks)
                        {
                            TweenManager.Invoke(item.Callback);
                        }
                    }
                }
                else if (!item.Tween.Completed)
                {
                    // At the sequence's end every nested tween ends, whatever the rounding of the times.
                    float local = atEnd ? float.PositiveInfinity : time - item.Time;
                    item.Tween.MoveTo(local, fireInternalCallbacks, fireInternalCallbacks);
                }
            }
            CompletedLoopCount = atEnd ? 1 : 0;
        }

        internal override void ResetToStart()
        {
            if (_ordered != null)
            {
                // Backward, so that of two tweens of the same value the earlier one's start wins.
                for (int i = _ordered.Count - 1; i >= 0; i--)
                {
                    Item item = _ordered[i];
                    item.Done = false;
                    if (item.Tween != null)
                    {
                        item.Tween.ResetToStart();
                    }
                }
            }
            base.ResetToStart();
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (Item item in _items)
            {
                if (item.Tween != null && item.Tween.Active)
                {
                    item.Tween.MarkKilled();
                }
            }
        }

        internal override bool HasDestroyedTarget()
        {
            if (base.HasDestroyedTarget())
            {
                return true;
            }
            foreach (Item item in _items)
            {
                if (item.Tween != null && item.Tween.HasDestroyedTarget())
                {
                    return true;
                }
            }
            return false;
        }

        private bool CanChange()
        {
            if (!Active || Started)
            {
                Debug.LogWarning("DOTween: a sequence can't be changed once it has started or been killed");
                return false;
            }
            return true;
        }

        private bool CanAdd(Tween tween)
        {
            if (!CanChange())
            {
                return false;
            }
            if (tween == null || !tween.Active || tween.Parent != null || tween == this)
            {
                Debug.LogWarning("DOTween: only a live tween that is not in a sequence can be added to a sequence");
                return false;
            }
            return true;
        }

        private void Nest(Tween tween)
        {
            tween.Parent = this;
            tween.Playing = false;
            TweenManager.Remove(tween);
        }
    }
}
