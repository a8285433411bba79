/*
 * Checks Random.value by drawing testNumber samples and logging their mean and population variance
 * beside 0.5 and 1/12, the values for a uniform [0,1] distribution; run it from the Test context
 * menu in the inspector.
 */
using UnityEngine;

public class RandomTest : MonoBehaviour
{
    public int testNumber = 0;

    [ContextMenu("Test")]
    public void Test()
    {
        float[] throws = new float[testNumber];
        double mean = 0.0;
        double variance = 0.0;

        for(int i = 0; i < testNumber; ++i)
        {
            throws[i] = Random.value;
            mean += throws[i];
        }

        mean /= testNumber;

        for(int i = 0; i < testNumber; ++i)
        {
            variance += (throws[i] - mean)*(throws[i] - mean);
        }

        variance /= testNumber;

        Debug.Log(string.Format("Test result for {0:n0} throw :\n" +
            "- Mean = {1} [vs {2}] - Variance = {3} [vs {4}]\n",
            testNumber, mean, 0.5, variance, 1.0/12.0));
    }
}
