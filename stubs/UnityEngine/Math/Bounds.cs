// Stand-in for UnityEngine.Bounds: an axis-aligned box given by its centre and size.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Bounds also has extents, Contains, Encapsulate and Intersects; this stub has none of
    /// them.
    /// </summary>
    [Serializable]
    public struct Bounds
    {
        private Vector3 _center;
        private Vector3 _extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            _center = center;
            _extents = size * 0.5f;
        }

        public Vector3 center { get { return _center; } set { _center = value; } }
        public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
        public Vector3 min { get { return _center - _extents; } }
        public Vector3 max { get { return _center + _extents; } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", _center, _extents);
        }
    }
}
