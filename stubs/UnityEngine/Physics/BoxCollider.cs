// Stand-in for UnityEngine.BoxCollider: a box collision shape with its size and centre in local space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Size = Vector3.one;
        [SerializeField] private Vector3 m_Center;

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }
    }
}
