// Stand-in for UnityEngine.TransparencySortMode: how a camera orders transparent objects.
namespace UnityEngine
{
    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2,
        CustomAxis = 3
    }
}
