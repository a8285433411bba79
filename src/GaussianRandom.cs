/*
 * Draws normally distributed values from endless polar-method generators and maps them onto
 * requested ranges. One generator feeds Random and a second, separately parameterized one feeds
 * RandomInt. Both are built in the constructor and advance one value per call. With the default
 * mean 0.5 and deviation 1/6, the interval [0,1] spans three deviations on each side, so draws
 * outside it are rare and are replaced by a uniform value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Standard Normal Distribution based randomization method.
/// Values drawn outside of [0,1] fall back to a uniform random value.
/// </summary>
public class GaussianRandom : CustomRandom
{
    #region Variables

    protected IEnumerator _randomGenerator;
    protected IEnumerator _randomGeneratorInt;

    #endregion

    #region Functions

    public GaussianRandom(float mean = 0.5f, float standardDeviation = 1 / 6f, float randomIntMean = 0.5f, float randomIntStandardDeviation = 1/6f)
    {
        _randomGenerator = CreateGaussianRandomGenerator(mean, standardDeviation);
        _randomGeneratorInt = CreateGaussianRandomGenerator(randomIntMean, randomIntStandardDeviation);
    }

    public override float Random(float x=0, float y=1)
    {
        // Arithmetic swap so x becomes the lower bound; for example x=5, y=2 gives x=3, then y=5,
        // then x=2.
        if (x > y)
        {
            x -= y;
            y += x;
            x = y - x;
        }

        if (_randomGenerator.MoveNext())
        {
            float rand = (float)_randomGenerator.Current;
            if (rand >= 0 && rand <= 1)
                return x + ((y - x) * rand);
            return UnityEngine.Random.Range(x, y);
        }
        else return (x + y) / 2f;
    }

    public override int RandomInt(int x, int y)
    {
        if (x > y)
        {
            x -= y;
            y += x;
            x = y - x;
        }

        if (_randomGeneratorInt.MoveNext())
        {
            float rand = (float)_randomGeneratorInt.Current;

            if (rand < 0 || rand > 1)
            {
                rand = UnityEngine.Random.value;
            }

            // Stretches onto x..y+1 and floors, so each integer gets an equal slice; x=1, y=3,
            // rand=0.5 gives 2.5 and then 2, while rand=1 gives 4, which is clamped to 3.
            rand = x + (rand * (1 + y - x));
            return Mathf.FloorToInt(rand > y ? y : rand);
        }
        else return Mathf.RoundToInt((x + y) / 2f);
    }

    protected IEnumerator CreateGaussianRandomGenerator(float mean, float standardDeviation)
    {
        while (true)
        {
            float u, v, s;
            do
            {
                u = 2 * UnityEngine.Random.value - 1;
                v = 2 * UnityEngine.Random.value - 1;
                s = (u * u) + (v * v);
            } while (s >= 1 || s == 0);

            var mul = Mathf.Sqrt(-2 * Mathf.Log(s) / s);
            yield return mean + standardDeviation * u * mul;
            yield return mean + standardDeviation * v * mul;
        }
    }

    #endregion
}
