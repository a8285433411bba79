// Stand-in for UnityEngine.Transform: a node of the object tree with plain position, rotation and
// scale values. World values compose the parents' positions and scales (rotation is kept as a
// value but does not turn the children: the game is a flat 2D scene).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position is the parent's world position plus the local position scaled by the parent's
    /// lossy scale. For example, a parent at (10,0,0) with scale (2,2,2) places a child with local
    /// position (1,0,0) at (12,0,0). The position setter and SetParent(worldPositionStays) invert
    /// this, and a parent scale of zero on an axis leaves that axis undivided. Unity's Transform
    /// also keeps world rotation when reparenting and exposes root publicly; this stub keeps only
    /// world position and scale, and root is internal.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform m_Parent;
        private readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                    t = t.m_Parent;
                return t;
            }
        }

        internal IEnumerable<Transform> Children()
        {
            return m_Children.ToArray();
        }

        internal void RemoveChild(Transform child)
        {
            m_Children.Remove(child);
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
                return;
            List<Transform> siblings = m_Parent.m_Children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_Parent)
                return;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            StandIn.Engine.SceneData formerScene = root.gameObject.m_Scene;
            bool wasRoot = m_Parent == null;
            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            m_Parent = newParent;
            if (m_Parent != null)
                m_Parent.m_Children.Add(this);
            StandIn.Engine.Reparented(gameObject, formerScene, wasRoot, m_Parent == null);

            if (worldPositionStays)
            {
                position = worldPosition;
                Vector3 parentScale = m_Parent != null ? m_Parent.lossyScale : Vector3.one;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }

            bool isActive = gameObject.activeInHierarchy;
            if (!wasActive && isActive)
                StandIn.Engine.Activate(gameObject);
            else if (wasActive && !isActive)
                StandIn.Engine.Deactivate(gameObject);
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null)
                    return localPosition;
                return m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition);
            }
            set
            {
                if (m_Parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - m_Parent.position;
                Vector3 scale = m_Parent.lossyScale;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null)
                    return localScale;
                return Vector3.Scale(m_Parent.lossyScale, localScale);
            }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            return Vector3.Scale(lossyScale, vector);
        }

        public void LookAt(Transform target)
        {
            // The camera looks straight at the flat scene, so an object that faces it is not turned.
            localRotation = Quaternion.identity;
        }
    }
}
