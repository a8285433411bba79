// Stand-in for UnityEngine.Collider: a 3D collision shape (NGUI's click areas). There is no
// physics; it is a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }
}
