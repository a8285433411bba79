// Stand-in for UnityEngine.Collider2D: a 2D collision shape with its offset from the object.
// There is no physics; it holds its values.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 m_Offset;

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }
    }
}
