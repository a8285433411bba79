// Part of the DOTween stand-in: the tweener of a Vector3, read and written through a getter and a
// setter (DOTween.To with Vector3s, DOScale, DOLocalRotate). For a rotation in Euler angles, each
// angle turns the short way round to its end.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class Vector3Tweener : Tweener
    {
        private readonly DOGetter<Vector3> _getter;
        private readonly DOSetter<Vector3> _setter;
        private readonly bool _eulerAngles;
        private Vector3 _givenEndValue;
        private Vector3 _startValue;
        private Vector3 _endValue;

        internal Vector3Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool eulerAngles)
            : base(duration)
        {
            _getter = getter;
            _setter = setter;
            _givenEndValue = endValue;
            _eulerAngles = eulerAngles;
        }

        internal override void ReadStartValue()
        {
            _startValue = _getter();
            ComputeEndValue();
        }

        internal override void ComputeEndValue()
        {
            if (IsRelative)
            {
                _endValue = _startValue + _givenEndValue;
            }
            else if (_eulerAngles)
            {
                _endValue = new Vector3(
                    _startValue.x + ShortestTurn(_startValue.x, _givenEndValue.x),
                    _startValue.y + ShortestTurn(_startValue.y, _givenEndValue.y),
                    _startValue.z + ShortestTurn(_startValue.z, _givenEndValue.z));
            }
            else
            {
                _endValue = _givenEndValue;
            }
        }

        internal override void ApplyEased(float easedFraction)
        {
            _setter(_startValue + (_endValue - _startValue) * easedFraction);
        }

        internal override float ChangeSize()
        {
            Vector3 d = _endValue - _startValue;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        internal override bool TrySetEndValue(object newEndValue)
        {
            if (newEndValue is Vector3)
            {
                _givenEndValue = (Vector3)newEndValue;
                return true;
            }
            return false;
        }

        // The turn in degrees, between -180 and 180, from one angle to another.
        private static float ShortestTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
            {
                turn -= 360f;
            }
            else if (turn <= -180f)
            {
                turn += 360f;
            }
            return turn;
        }
    }
}
