// Stand-ins for Steamworks.NET's Packsize and DllCheck: they check that the native Steam library
// matches the wrapper. The stand-in has no native library and its structures are managed, so both
// checks pass.
namespace Steamworks
{
    public static class Packsize
    {
        public static bool Test()
        {
            return true;
        }
    }

    public static class DllCheck
    {
        public static bool Test()
        {
            return true;
        }
    }
}
