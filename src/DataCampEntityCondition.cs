using System;
using UnityEngine;

/// <summary>
/// How a camp entity's condition and attrition (both 0 to 100) weigh on the effects of its action.
/// Each system has bands: a value belongs to the first band whose threshold it doesn't exceed (the
/// last band past every threshold), and the band gives a multiplier for effects computed the usual
/// way and one for effects computed inverted (a loss the bonus should shrink). With no band the
/// multiplier is 1.
/// </summary>
[CreateAssetMenu(fileName = "DataCampEntityCondition", menuName = "Data/Camp Entity Condition", order = 200)]
public class DataCampEntityCondition : ScriptableObject
{
    #region Nested types

    [Serializable]
    public class MultBand
    {
        [Tooltip("Upper bound (included) of the values in this band.")]
        public float Threshold = 100f;
        public float Mult = 1f;
        public float InvertedMult = 1f;
    }

    #endregion

    #region Fields

    [SerializeField, Tooltip("Bands of condition values, in ascending threshold order.")]
    protected MultBand[] _conditionBands = new MultBand[] { new MultBand() };

    [SerializeField, Tooltip("Bands of attrition values, in ascending threshold order.")]
    protected MultBand[] _attritionBands = new MultBand[] { new MultBand() };

    #endregion

    #region Condition

    public int GetMultThresholdIndexForConditionValue(float condition)
    {
        return GetBandIndex(_conditionBands, condition);
    }

    public float GetMultForConditionValue(float condition)
    {
        MultBand band = GetBand(_conditionBands, condition);
        return band == null ? 1f : band.Mult;
    }

    public float GetInvertedMultForConditionValue(float condition)
    {
        MultBand band = GetBand(_conditionBands, condition);
        return band == null ? 1f : band.InvertedMult;
    }

    #endregion

    #region Attrition

    public float GetMultForAttritionValue(float attrition)
    {
        MultBand band = GetBand(_attritionBands, attrition);
        return band == null ? 1f : band.Mult;
    }

    public float GetInvertedMultForAttritionValue(float attrition)
    {
        MultBand band = GetBand(_attritionBands, attrition);
        return band == null ? 1f : band.InvertedMult;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Index of the band holding value; -1 when there is no band.
    /// </summary>
    protected static int GetBandIndex(MultBand[] bands, float value)
    {
        if (bands == null || bands.Length == 0)
        {
            return -1;
        }

        for (int i = 0; i < bands.Length; i++)
        {
            if (value <= bands[i].Threshold)
            {
                return i;
            }
        }
        return bands.Length - 1;
    }

    protected static MultBand GetBand(MultBand[] bands, float value)
    {
        int index = GetBandIndex(bands, value);
        return index < 0 ? null : bands[index];
    }

    #endregion
}
