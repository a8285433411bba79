// Part of the DOTween stand-in: the tweener of DOPath, which moves a transform's world position
// from where it is along a Catmull-Rom curve through the waypoints. The curve is measured once at
// the start, so the eased fraction of the tween is the fraction of the curve's length travelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class PathTweener : Tweener
    {
        private const int SamplesPerSegment = 16;

        private readonly Transform _transform;
        private readonly Vector3[] _waypoints;
        private readonly List<Vector3> _samples = new List<Vector3>();
        private readonly List<float> _lengths = new List<float>();

        internal PathTweener(Transform transform, Vector3[] waypoints, float duration)
            : base(duration)
        {
            _transform = transform;
            _waypoints = (Vector3[])waypoints.Clone();
        }

        internal override void ReadStartValue()
        {
            Vector3 start = _transform.position;
            List<Vector3> points = new List<Vector3>();
            points.Add(start);
            foreach (Vector3 waypoint in _waypoints)
            {
                points.Add(IsRelative ? start + waypoint : waypoint);
            }
            Measure(points);
        }

        internal override void ComputeEndValue()
        {
            // The end of a path is its last waypoint, set when the path is measured.
        }

        internal override void ApplyEased(float easedFraction)
        {
            _transform.position = PointAt(Clamp01(easedFraction) * _lengths[_lengths.Count - 1]);
        }

        internal override float ChangeSize()
        {
            return _lengths[_lengths.Count - 1];
        }

        internal override bool TrySetEndValue(object newEndValue)
        {
            return false;
        }

        // Samples the curve and the length travelled at each sample.
        private void Measure(List<Vector3> points)
        {
            _samples.Clear();
            _lengths.Clear();
            _samples.Add(points[0]);
            _lengths.Add(0f);
            int last = points.Count - 1;
            for (int i = 0; i < last; i++)
            {
                Vector3 p1 = points[i];
                Vector3 p2 = points[i + 1];
                // Beyond the ends, the curve continues in the direction of the first and last legs.
                Vector3 p0 = i > 0 ? points[i - 1] : p1 + (p1 - p2);
                Vector3 p3 = i + 2 <= last ? points[i + 2] : p2 + (p2 - p1);
                for (int s = 1; s <= SamplesPerSegment; s++)
                {
                    Vector3 point = CatmullRom(p0, p1, p2, p3, (float)s / SamplesPerSegment);
                    _lengths.Add(_lengths[_lengths.Count - 1] + Distance(_samples[_samples.Count - 1], point));
                    _samples.Add(point);
                }
            }
        }

        private Vector3 PointAt(float length)
        {
            for (int i = 1; i < _samples.Count; i++)
            {
                if (_lengths[i] >= length)
                {
                    float piece = _lengths[i] - _lengths[i - 1];
                    float t = piece > 0f ? (length - _lengths[i - 1]) / piece : 1f;
                    return _samples[i - 1] + (_samples[i] - _samples[i - 1]) * t;
                }
            }
            return _samples[_samples.Count - 1];
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1
                + (p2 - p0) * t
                + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
                + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        private static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = b - a;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        private static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }
}
