// Stand-in for UnityEngine.Renderer: what draws an object. There is no drawing; it holds enabled,
// its material (reading `material` gives this renderer its own copy of the shared one, as Unity
// does), the sorting layer and order. Art is blank, so its bounds are an empty box at its object.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material m_SharedMaterial;
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private int m_SortingOrder;
        private Material m_Instance;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        public Material material
        {
            get
            {
                if (m_SharedMaterial != null && !ReferenceEquals(m_SharedMaterial, m_Instance))
                {
                    m_Instance = new Material(m_SharedMaterial);
                    m_Instance.name = m_SharedMaterial.name + " (Instance)";
                    m_SharedMaterial = m_Instance;
                }
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_Instance = value;
            }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
