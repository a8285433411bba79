// Stand-in for UnityEngine.Resolution: a screen size in pixels.
using System.Globalization;

namespace UnityEngine
{
    public struct Resolution
    {
        private int m_Width;
        private int m_Height;

        public int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Unity's Resolution also appends the refresh rate ("@ 60Hz"); this stub gives only width
        /// x height.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} x {1}", m_Width, m_Height);
        }
    }
}
