// Stand-in for the Standard Assets image effect Bloom: a camera effect that makes bright areas
// glow. There is no renderer here, so it is a plain component that the game switches on or off
// with Behaviour.enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
    }
}
