// Stand-in for the Standard Assets image effect BlurOptimized: a camera effect that blurs the
// rendered image. There is no renderer here, so it only holds its blur size; switching it on or off
// is Behaviour.enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        /// <summary>How far the blur spreads (the game tweens it between 0 and its selected size).</summary>
        public float blurSize;
    }
}
