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
