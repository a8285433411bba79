/*
 * Contract for float and integer generators over a given range.
 */
using UnityEngine;

public abstract class CustomRandom
{
    #region Functions

    public abstract float Random(float x=0, float y=1);
    public abstract int RandomInt(int x, int y);

    #endregion
}
