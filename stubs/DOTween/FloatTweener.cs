// Part of the DOTween stand-in: the tweener of a float, read and written through a getter and a
// setter (DOTween.To with floats, DOLocalMoveY).
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    internal sealed class FloatTweener : Tweener
    {
        private readonly DOGetter<float> _getter;
        private readonly DOSetter<float> _setter;
        private float _givenEndValue;
        private float _startValue;
        private float _endValue;

        internal FloatTweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            : base(duration)
        {
            _getter = getter;
            _setter = setter;
            _givenEndValue = endValue;
        }

        internal override void ReadStartValue()
        {
            _startValue = _getter();
            ComputeEndValue();
        }

        internal override void ComputeEndValue()
        {
            _endValue = IsRelative ? _startValue + _givenEndValue : _givenEndValue;
        }

        internal override void ApplyEased(float easedFraction)
        {
            _setter(_startValue + (_endValue - _startValue) * easedFraction);
        }

        internal override float ChangeSize()
        {
            return Math.Abs(_endValue - _startValue);
        }

        internal override bool TrySetEndValue(object newEndValue)
        {
            if (newEndValue is float || newEndValue is int || newEndValue is double)
            {
                _givenEndValue = Convert.ToSingle(newEndValue);
                return true;
            }
            return false;
        }
    }
}
