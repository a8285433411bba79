/*
 * Fills a table of one character's statistics, each computed from every saved character so the
 * displays can compare them. Awake sorts the table's direct children, in child order, into an int
 * list and a multi-value float list, by which display component they carry. SetContent then
 * initializes each display by fixed index with a category, a localized title, all saved data, the
 * character ID, a selector that extracts the value from one saved character, and comparison modes.
 * It finally repositions the table. The table must therefore hold at least seven float displays
 * and twelve int displays, ordered as these indices expect.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class StatisticsPage : TPBehavior
{
    [Header("Refs")]
    [SerializeField] protected UITable _statsHolder = null;

    protected List<CharacterIntStatisticDisplay> _statisticIntDisplays = new List<CharacterIntStatisticDisplay>();
    protected List<CharacterMultipleFloatStatisticsDisplay> _statisticMultipleFloatDisplays = new List<CharacterMultipleFloatStatisticsDisplay>();

    protected override void Awake()
    {
        base.Awake();
        CharacterIntStatisticDisplay statIntDisplay;
        CharacterMultipleFloatStatisticsDisplay statMulFloatDisplay;
        // A child carrying both components goes only to the int list, because of the continue; a
        // child with neither is skipped.
        for (int i = 0; i < _statsHolder.transform.childCount; i++)
        {
            statIntDisplay = _statsHolder.transform.GetChild(i).GetComponent<CharacterIntStatisticDisplay>();
            if (statIntDisplay != null)
            {
                _statisticIntDisplays.Add(statIntDisplay);
                continue;
            }
            
            statMulFloatDisplay = _statsHolder.transform.GetChild(i).GetComponent<CharacterMultipleFloatStatisticsDisplay>();
            if (statMulFloatDisplay != null)
            {
                _statisticMultipleFloatDisplays.Add(statMulFloatDisplay);
                continue;
            }
        }
    }

    /// <summary>
    /// statistics is keyed by character ID, as the relationship selectors' lookups show, and
    /// characterID picks the character shown. Awake must already have filled both lists.
    /// </summary>
    public void SetContent(string characterID, Dictionary<string, SavedData_Character> statistics)
    {
        // States
        _statisticMultipleFloatDisplays[0].Init(E_StatisticCategory.State, Localization.Get("Statistic_TotalStateIncreases"), statistics, characterID, savedData => savedData.Statistics.TotalStateIncrease, 5, TPHelpers.E_GenericComparison.Error, TPHelpers.E_GenericComparison.More);
        // The two state displays pass 5 where the skill and relationship lists pass 3. They differ
        // only in their second comparison: More for total increases, Less for maximum values.
        _statisticMultipleFloatDisplays[1].Init(E_StatisticCategory.State, Localization.Get("Statistic_MaxStateValues"), statistics, characterID, savedData => savedData.Statistics.MaxStateValue, 5, TPHelpers.E_GenericComparison.Error, TPHelpers.E_GenericComparison.Less);
        // Skills
        _statisticMultipleFloatDisplays[2].Init(E_StatisticCategory.Skill, Localization.Get("Statistic_TopSkills"), statistics, characterID, savedData => { Dictionary<string, float> skills = new Dictionary<string, float>(); foreach (var skill in savedData.Skills) skills.Add(skill.Key, skill.Value.x); return skills; }, 3, TPHelpers.E_GenericComparison.More, TPHelpers.E_GenericComparison.More);
        // Both skill selectors copy the x component of each saved skill into a dictionary keyed by
        // skill ID. Top and worst differ only in the first comparison, More versus Less.
        _statisticMultipleFloatDisplays[3].Init(E_StatisticCategory.Skill, Localization.Get("Statistic_WorstSkills"), statistics, characterID, savedData => { Dictionary<string, float> skills = new Dictionary<string, float>(); foreach (var skill in savedData.Skills) skills.Add(skill.Key, skill.Value.x); return skills; }, 3, TPHelpers.E_GenericComparison.Less, TPHelpers.E_GenericComparison.More);
        // The success ratio is a whole percentage, and 0 when no check was made. With integer
        // counts, 7 successes out of 9 checks give 700 / 9 = 77.
        _statisticIntDisplays[0].Init(E_StatisticCategory.Skill, Localization.Get("Statistic_SkillCheckSucceededRatio"), statistics, characterID, savedData => { return savedData.Statistics.SkillCheckCount > 0 ? 100 * savedData.Statistics.SkillCheckSucceededCount / savedData.Statistics.SkillCheckCount : 0; }, TPHelpers.E_GenericComparison.More);
        // XP
        _statisticIntDisplays[1].Init(E_StatisticCategory.Xp, Localization.Get("Statistic_FinalLevel"), statistics, characterID, savedData => { return savedData.Level; }, TPHelpers.E_GenericComparison.More);
        // Each skill's x is cast to int before adding, so fractions are dropped per skill: 2.5 and
        // 3.5 sum to 2 + 3 = 5.
        _statisticIntDisplays[2].Init(E_StatisticCategory.Xp, Localization.Get("Statistic_TotalSkillPoints"), statistics, characterID, savedData => { int totalSkillPoints = 0; foreach (var skill in savedData.Skills) totalSkillPoints += (int)skill.Value.x; return totalSkillPoints; }, TPHelpers.E_GenericComparison.More);
        // Relation
        _statisticMultipleFloatDisplays[4].Init(E_StatisticCategory.Relation, Localization.Get("Statistic_BestRelationships"), statistics, characterID, savedData => { Dictionary<string, float> opinions = new Dictionary<string, float>(); float value = 0f; foreach (var opinion in savedData.Opinions) { if (statistics.ContainsKey(opinion.Key)) { if (statistics.ContainsKey(opinion.Key) && statistics[opinion.Key].Opinions.ContainsKey(characterID)) value = (opinion.Value + statistics[opinion.Key].Opinions[characterID]) / 2; else value = opinion.Value / 2; if (value > 0) opinions.Add(opinion.Key, value); } } return opinions; }, 3, TPHelpers.E_GenericComparison.More, TPHelpers.E_GenericComparison.Error);
        // For each opinion this character holds about another character present in statistics, the
        // value averages it with that character's opinion back when one exists, e.g. 40 and 20
        // give 30; otherwise it halves it, e.g. 40 gives 20. Opinions about characters without
        // saved data are skipped. The best list keeps only positive values and the worst list only
        // negative ones, so a zero lands in neither.
        _statisticMultipleFloatDisplays[5].Init(E_StatisticCategory.Relation, Localization.Get("Statistic_WorstRelationships"), statistics, characterID, savedData => { Dictionary<string, float> opinions = new Dictionary<string, float>(); float value = 0f; foreach (var opinion in savedData.Opinions) { if (statistics.ContainsKey(opinion.Key)) { if (statistics.ContainsKey(opinion.Key) && statistics[opinion.Key].Opinions.ContainsKey(characterID)) value = (opinion.Value + statistics[opinion.Key].Opinions[characterID]) / 2; else value = opinion.Value / 2; if (value < 0) opinions.Add(opinion.Key, value); } } return opinions; }, 3, TPHelpers.E_GenericComparison.Less, TPHelpers.E_GenericComparison.Error);
        // Traits
        _statisticIntDisplays[3].Init(E_StatisticCategory.Trait, Localization.Get("Statistic_TotalTraitsCount"), statistics, characterID, savedData => { return savedData.Statistics.TotalTraitsCount; }, TPHelpers.E_GenericComparison.More);
        _statisticIntDisplays[4].Init(E_StatisticCategory.Trait, Localization.Get("Statistic_WoundsCount"), statistics, characterID, savedData => { return savedData.Statistics.WoundsCount; }, TPHelpers.E_GenericComparison.More);
        _statisticIntDisplays[5].Init(E_StatisticCategory.Trait, Localization.Get("Statistic_DiseasesCount"), statistics, characterID, savedData => { return savedData.Statistics.DiseasesCount; }, TPHelpers.E_GenericComparison.More);
        // Fight
        _statisticIntDisplays[6].Init(E_StatisticCategory.Fight, Localization.Get("Statistic_FightCount"), statistics, characterID, savedData => { return savedData.Statistics.FightCount; }, TPHelpers.E_GenericComparison.More);
        _statisticIntDisplays[7].Init(E_StatisticCategory.Fight, Localization.Get("Statistic_KillCount"), statistics, characterID, savedData => { return savedData.Statistics.KillCount; }, TPHelpers.E_GenericComparison.More);
        _statisticIntDisplays[8].Init(E_StatisticCategory.Fight, Localization.Get("Statistic_KOCount"), statistics, characterID, savedData => { return savedData.Statistics.KoCount; }, TPHelpers.E_GenericComparison.More);
        _statisticIntDisplays[9].Init(E_StatisticCategory.Fight, Localization.Get("Statistic_MaxDamage"), statistics, characterID, savedData => { return savedData.Statistics.MaxDamage; }, TPHelpers.E_GenericComparison.More);
        // The guard on HitCount also avoids dividing by zero. 3 hits and 1 miss give 300 / 4 = 75,
        // while no hits give 0 whatever the misses.
        _statisticIntDisplays[10].Init(E_StatisticCategory.Fight, Localization.Get("Statistic_PrecisionRatio"), statistics, characterID, savedData => { return savedData.Statistics.HitCount > 0 ? 100 * savedData.Statistics.HitCount / (savedData.Statistics.HitCount + savedData.Statistics.MissCount) : 0; }, TPHelpers.E_GenericComparison.More);
        _statisticIntDisplays[11].Init(E_StatisticCategory.Fight, Localization.Get("Statistic_TotalDamageReceived"), statistics, characterID, savedData => { return savedData.Statistics.TotalDamageReceived; }, TPHelpers.E_GenericComparison.More);
        // Camp
        _statisticMultipleFloatDisplays[6].Init(E_StatisticCategory.Camp, Localization.Get("Statistic_ActivitiesCount"), statistics, characterID, savedData => { return savedData.Statistics.ActivitiesCount; }, 19, TPHelpers.E_GenericComparison.More, TPHelpers.E_GenericComparison.More);
        // The table is repositioned once, after every display has been filled, including the
        // activities one, which passes 19.
        _statsHolder.Reposition();
    }
}
