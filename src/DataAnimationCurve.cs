/*
 * Stores one AnimationCurve as an asset, defaulting to a linear ramp from (0,0) to (1,1); Evaluate
 * reads it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDataAnimationCurve", menuName = "TP Lib/Animation Curve")]
public class DataAnimationCurve : ScriptableObject
{
    [SerializeField] private AnimationCurve _curve = new AnimationCurve(new[] { new Keyframe(0f, 0f), new Keyframe(1f, 1f) });

    public AnimationCurve Curve => _curve;

    public float Evaluate(float t)
    {
        return _curve.Evaluate(t);
    }
}
