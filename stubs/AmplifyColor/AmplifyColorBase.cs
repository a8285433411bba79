// Stand-in for Amplify Color's AmplifyColorBase: a camera colour grading effect that looks colours
// up in a LUT texture and blends toward a second LUT. There is no renderer here, so it holds the
// two LUTs and the blend amount the game sets.
using UnityEngine;

public class AmplifyColorBase : MonoBehaviour
{
    /// <summary>The colour grading lookup texture in use.</summary>
    public Texture LutTexture;

    /// <summary>The lookup texture blended toward.</summary>
    public Texture LutBlendTexture;

    /// <summary>How far the grading goes from LutTexture (0) to LutBlendTexture (1).</summary>
    public float BlendAmount;
}
