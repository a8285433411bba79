/*
 * Moves the object back and forth between its starting world position A and A plus posBOffset. It
 * uses the progress and direction that TPTimedRangedAnim updates each frame.
 */
using UnityEngine;

/// <summary>
/// Animates a GameObject along its initial position, to an offsetted position, and vice-versa, forming a back-and-forth between two positions.
/// </summary>
public class TPPositionAnim : TPTimedRangedAnim
{
    private Vector3 posA = default(Vector3);
    private Vector3 posB = default(Vector3);
    public Vector3 posBOffset = Vector3.zero;

    protected override void OnUpdate()
    {
        // _isGoingToB flips each time the base class restarts the animation, so the same 0 to 1
        // progress runs A to B, then B to A.
        if (_isGoingToB == true)
        {
            // Animation smoothnes?
            if (IsSmooth == true)
            {
                // SmoothStep eases each axis in and out; at progress 0.5 it gives the same
                // midpoint as Lerp.
                var newX = Mathf.SmoothStep(posA.x, posB.x, _elapsedTime01);
                var newY = Mathf.SmoothStep(posA.y, posB.y, _elapsedTime01);
                var newZ = Mathf.SmoothStep(posA.z, posB.z, _elapsedTime01);

                _transform.position = new Vector3(newX, newY, newZ);
            }
            else
            {
                // Linear case: A (1,0,0) with offset (0,2,0) gives B (1,2,0), and progress 0.25
                // places the object at (1,0.5,0).
                _transform.position = Vector3.Lerp(posA, posB, _elapsedTime01);
            }
        }
        else
        {
            if (IsSmooth == true)
            {
                var newX = Mathf.SmoothStep(posB.x, posA.x, _elapsedTime01);
                var newY = Mathf.SmoothStep(posB.y, posA.y, _elapsedTime01);
                var newZ = Mathf.SmoothStep(posB.z, posA.z, _elapsedTime01);

                _transform.position = new Vector3(newX, newY, newZ);
            }
            else
            {
                _transform.position = Vector3.Lerp(posB, posA, _elapsedTime01);
            }
        }
    }

    protected override void OnStart(bool init)
    {
        if( init == true )
        {
            // Endpoints are captured only on the initial start, so later restarts keep the
            // original A and B even if the object was moved in between.
            posA = _transform.position;
            posB = posA + posBOffset;
        }
    }
}
