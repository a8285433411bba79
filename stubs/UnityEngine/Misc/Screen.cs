// Stand-in for UnityEngine.Screen: the game window of a player on a 1920x1080 monitor. It starts
// full screen at the monitor's size; SetResolution changes the window's size and mode.
namespace UnityEngine
{
    public static class Screen
    {
        private static readonly int[,] s_MonitorModes =
        {
            { 1280, 720 },
            { 1366, 768 },
            { 1600, 900 },
            { 1920, 1080 },
        };

        private const int MonitorWidth = 1920;
        private const int MonitorHeight = 1080;

        private static int s_Width = MonitorWidth;
        private static int s_Height = MonitorHeight;
        private static bool s_FullScreen = true;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        // In full screen, the window's size; in a window, the monitor's, as Unity reports it.
        public static Resolution currentResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = s_FullScreen ? s_Width : MonitorWidth;
                r.height = s_FullScreen ? s_Height : MonitorHeight;
                return r;
            }
        }

        // The monitor's full-screen modes, smallest first.
        public static Resolution[] resolutions
        {
            get
            {
                Resolution[] list = new Resolution[s_MonitorModes.GetLength(0)];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i].width = s_MonitorModes[i, 0];
                    list[i].height = s_MonitorModes[i, 1];
                }
                return list;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }

        // Back to the start: full screen at the monitor's size (between tests).
        internal static void Reset()
        {
            s_Width = MonitorWidth;
            s_Height = MonitorHeight;
            s_FullScreen = true;
        }
    }
}
