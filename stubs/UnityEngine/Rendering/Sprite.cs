// Stand-in for UnityEngine.Sprite: a blank image asset; its texture is a blank Texture2D of the
// same name (a Unity sprite always lies on a texture).
namespace UnityEngine
{
    public class Sprite : Object
    {
        [SerializeField] private Texture2D m_Texture;

        private Sprite()
        {
        }

        // A blank placeholder has no pixels: an empty rect, pivoted at its origin.
        public Rect rect
        {
            get { return new Rect(0f, 0f, 0f, 0f); }
        }

        public Vector2 pivot
        {
            get { return Vector2.zero; }
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = Texture2D.Blank(name);
                }
                return m_Texture;
            }
        }
    }
}
