/// <summary>
/// Contract for bool sources that take a base probability of true.
/// </summary>
public abstract class CustomBoolRandom
{
    #region Functions

    public abstract bool RandomBool(float baseTrueProbability = 0.5f);

    #endregion
}
