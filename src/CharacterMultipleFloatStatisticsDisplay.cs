/*
 * Shows a dictionary of float sub-statistics for one character as a list of
 * CharacterIntStatisticDisplay rows, each ranked against all characters. Awake collects the rows
 * already under this object, so it must run before Init. Init sorts the target's entries and fills
 * at most childStatisticsCount rows, cloning the first row when more are needed. It hides leftover
 * rows, toggles a placeholder when nothing is listed and repositions the grid.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using static TPHelpers;

public class CharacterMultipleFloatStatisticsDisplay : ACharacterStatisticDisplay
{
    [SerializeField]
    [Tooltip("if a child statistic is not found (when ranking we have to search for each statistic in every characters), this value will be used instead")]
    protected int _childStatisticsDefaultValue = 0;


    [Header("Child Statistics")]
    [SerializeField, Tooltip("used for the label of the child statistics")]
    protected string _childStatisticsLocalizationPrefix = "Statistic_";

    [SerializeField] protected GameObject _noChildStatiticsDisplay;
    [SerializeField] protected UIGrid _childStatisticsHolder;

    protected List<CharacterIntStatisticDisplay> _childStatisticDisplays;

    #region Methods

    protected override void Awake()
    {
        base.Awake();

        // GetComponentsInChildren without includeInactive returns only active components, so rows
        // that are inactive at Awake are not collected.
        _childStatisticDisplays = new List<CharacterIntStatisticDisplay>(GetComponentsInChildren<CharacterIntStatisticDisplay>());
    }

    public void Init(E_StatisticCategory category, string statisticName, Dictionary<string, SavedData_Character> charactersStatistics, string characterID, Func<SavedData_Character, Dictionary<string, float>> getter, int childStatisticsCount, E_GenericComparison childStatisticsSorting = E_GenericComparison.More, E_GenericComparison rankingOrder = E_GenericComparison.More)
    {
        SetHeader(category, statisticName);
        SavedData_Character targetCharacter;
        charactersStatistics.TryGetValue(characterID, out targetCharacter);

        if (targetCharacter != null)
        {
            List<KeyValuePair<string, float>> childStatisticsPairSortedList = new List<KeyValuePair<string, float>>();

            // With no row template found, nothing is listed and the placeholder is shown.
            if (_childStatisticDisplays.Count > 0)
            {
                var childStatistics = getter(targetCharacter);

                //sort child statistics
                foreach (var pair in childStatistics)
                {
                    childStatisticsPairSortedList.Add(pair);
                }

                if (childStatisticsSorting != E_GenericComparison.Error)
                {
                    // The comparer returns -1 when a passes the comparison against b and 1
                    // otherwise, never 0, so entries that pass come first.
                    childStatisticsPairSortedList.Sort(delegate(KeyValuePair<string, float> a, KeyValuePair<string, float> b) {
                        return (GenericComparison(a.Value, b.Value, childStatisticsSorting)) ? -1 : 1;
                    });
                }

                int i = 0;
                foreach (var pair in childStatisticsPairSortedList)
                {
                    // childStatisticsCount caps the rows. For example, 5 entries with a count of 3
                    // show only the first 3 after sorting.
                    if (i >= childStatisticsCount)
                    {
                        break;
                    }


                    //instantiate child statistics if we don't have enough
                    if (i >= _childStatisticDisplays.Count)
                    {
                        // Because i grows by one per row, i equals Count whenever this runs, so
                        // the clone of row 0, placed under the same parent, lands at index i.
                        _childStatisticDisplays.Add(Instantiate(_childStatisticDisplays[0], _childStatisticDisplays[0].transform.parent));
                    }

                    // Each row ranks one key across all characters. The label comes from the
                    // localization prefix plus the key. The value is cast to int, which truncates
                    // it (2.9 becomes 2), and a character without the key gets
                    // _childStatisticsDefaultValue.
                    _childStatisticDisplays[i].Init(category, Localization.Get(_childStatisticsLocalizationPrefix + pair.Key), charactersStatistics, characterID, (savedData) => {
                        var data = getter(savedData);

                        if (data.ContainsKey(pair.Key))
                        {
                            return (int)data[pair.Key];
                        }

                        return _childStatisticsDefaultValue;
                    },
                    rankingOrder);

                    _childStatisticDisplays[i].gameObject.SetActive(true);

                    i++;
                }

                // Rows beyond the filled ones are hidden so stale entries from a previous Init
                // disappear.
                for (; i < _childStatisticDisplays.Count; i++)
                {
                    _childStatisticDisplays[i].gameObject.SetActive(false);
                }
            }

            if (_noChildStatiticsDisplay != null)
            {
                // The placeholder shows when there is no row template or the target has no
                // sub-statistics.
                _noChildStatiticsDisplay.SetActive(_childStatisticDisplays.Count <= 0 || childStatisticsPairSortedList.Count <= 0);
            }

            if (_childStatisticsHolder != null)
            {
                // The grid is repositioned after the rows are toggled, so hidden rows leave no
                // gaps.
                _childStatisticsHolder.Reposition();
            }
        }
        else
        {
            TPDebug.LogError("targetID not found in statistics dictionary", this);
        }
    }

#endregion // methods



#region Debug

	[System.Serializable]
	public class CharacterIntStatisticsDisplayDebug
	{
	}

	[Space(10)]
	public CharacterIntStatisticsDisplayDebug DbgDataCharacterIntStatisticsDisplay;

	protected override void DebugInputs () {
		base.DebugInputs ();

	}


#endregion
}
