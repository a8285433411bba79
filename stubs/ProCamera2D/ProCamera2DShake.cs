// Stand-in for ProCamera2D's ProCamera2DShake: the camera extension that shakes the view. There is
// no camera rendering here, so ConstantShake only records the preset of the continuous shake that
// is running.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        private ConstantShakePreset _constantShakePreset;

        /// <summary>Starts a continuous shake with the given preset, in place of any running one.</summary>
        public void ConstantShake(ConstantShakePreset preset)
        {
            _constantShakePreset = preset;
        }
    }
}
