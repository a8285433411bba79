/*
 * Base for statistic displays that have an optional category icon and name label. SetHeader writes
 * only the statistic name, and only when the label is assigned.
 */
using UnityEngine;

/// <summary> Generic class for any statistic display </summary>
public abstract class ACharacterStatisticDisplay : TPBehavior
{
    [Header("General")]
    [SerializeField]
    protected UISprite _categoryIcon = null;
    [SerializeField]
    protected UILabel _stateNameDisplay = null;

    protected const string __CATEGORY_ICON_SPRITENAME_PREFIX = "UI_StatisticCategory_";

    protected void SetHeader(E_StatisticCategory category, string statisticName)
    {
        if (_stateNameDisplay != null)
        {
            _stateNameDisplay.text = statisticName;
        }
    }
}
