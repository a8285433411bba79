// Stand-in for UnityEngine.Texture: the base of textures. Textures are art, so a texture here is a
// blank placeholder with a name.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }
    }
}
