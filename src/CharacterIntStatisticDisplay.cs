/*
 * Shows one integer statistic for a character, together with that character's rank among every
 * character in the supplied dictionary. Init sets the header, looks up the target character and
 * writes its value in bold markup. When a ranking order is given, it counts how many other
 * characters beat the target and passes the result to SetRanking. SetRanking shows the rank as
 * "rank/total" and a medal sprite for the top ranks.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using static TPHelpers;

public class CharacterIntStatisticDisplay : ACharacterStatisticDisplay
{
    [Header("Value")]
    [SerializeField] protected UILabel _valueDisplay;

    [Header("Ranking")]
    [SerializeField] protected GameObject _rankingHolder;
    [SerializeField] protected UISprite _medalIcon;
    [SerializeField] protected UILabel _rankingDisplay;

    protected const string __RANKING_ICON_SPRITENAME_PREFIX = "UI_Stats_Medal_";
    protected const int __ICON_MAX_RANKING = 3;


#region Methods

    public void Init(E_StatisticCategory category, string statisticName, Dictionary<string, SavedData_Character> charactersStatistics, string characterID, Func<SavedData_Character, int> getter, E_GenericComparison rankingOrder = E_GenericComparison.More)
    {
        SetHeader(category, statisticName);
        SavedData_Character targetCharacter;
        charactersStatistics.TryGetValue(characterID, out targetCharacter);

        if (targetCharacter != null)
        {
            if (_valueDisplay != null)
            {
                _valueDisplay.text = string.Format("[b]{0}[/b]", getter.Invoke(targetCharacter));
            }

            // Error means this statistic is not ranked, so the ranking block is hidden.
            if (rankingOrder != E_GenericComparison.Error)
            {
                _rankingHolder.SetActive(true);

                // The rank starts at 1 and drops one place for each other character for which
                // GenericComparison returns true, with that character's value first and the
                // target's second. For example, if two other characters pass, the rank is 3.
                int charRanking = 1;
                foreach (var character in charactersStatistics)
                {
                    if (character.Key != characterID && GenericComparison<int>(getter.Invoke(character.Value), getter.Invoke(targetCharacter), rankingOrder))
                    {
                        charRanking++;
                    }
                }

                // The total is the dictionary count, which includes the target itself.
                SetRanking(charRanking, charactersStatistics.Count);
            }
            else
            {
                _rankingHolder.SetActive(false);
            }
        }
        else
        {
            // The display keeps whatever it showed before.
            TPDebug.LogError("targetID not found in statistics dictionary", this);
        }
    }

    protected void SetRanking(int ranking, int maxRank)
    {
        if (_rankingDisplay != null)
        {
            _rankingDisplay.text = ranking.ToString() + "/" + maxRank.ToString();
        }

        if (_medalIcon != null)
        {
            // Ranks above 3 hide the medal through alpha instead of deactivating it.
            _medalIcon.alpha = ranking <= __ICON_MAX_RANKING ? 1 : 0;

            // The sprite is swapped only for ranks 1 to 3. For example, rank 2 uses the prefix
            // followed by "2".
            if (ranking <= __ICON_MAX_RANKING)
            {
                _medalIcon.spriteName = __RANKING_ICON_SPRITENAME_PREFIX + ranking;
            }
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
