// Stand-in for ProCamera2D's ConstantShakePreset: an asset that describes a continuous camera
// shake. Its settings are art direction the code never reads, so it is a plain asset here.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ConstantShakePreset : ScriptableObject
    {
    }
}
