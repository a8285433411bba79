// Stand-in for UnityEngine.Texture2D: a blank image asset (sky LUTs, portraits); there are no pixels.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Texture2D()
        {
        }

        internal static Texture2D Blank(string name)
        {
            Texture2D texture = new Texture2D();
            texture.name = name;
            return texture;
        }
    }
}
