// Stand-in for UnityEngine.Material: the render settings the game changes (render queue, named
// colours, main texture offset). Nothing is drawn; the values are held.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private int m_RenderQueue = 2000;
        [SerializeField] private Vector2 m_MainTextureOffset;
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        private Material()
        {
        }

        // A copy of the source's settings.
        public Material(Material source)
        {
            if (source != null)
            {
                name = source.name;
                m_RenderQueue = source.m_RenderQueue;
                m_MainTextureOffset = source.m_MainTextureOffset;
                foreach (KeyValuePair<string, Color> entry in source.m_Colors)
                {
                    m_Colors[entry.Key] = entry.Value;
                }
            }
        }

        public int renderQueue
        {
            get { return m_RenderQueue; }
            set { m_RenderQueue = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_MainTextureOffset; }
            set { m_MainTextureOffset = value; }
        }

        public void SetColor(string name, Color color)
        {
            m_Colors[name] = color;
        }
    }
}
