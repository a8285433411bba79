/// <summary>
/// The group a character statistic is listed under in the statistics page.
/// </summary>
public enum E_StatisticCategory
{
    Fight,
    Skill,
    Trait,
    State,
    Xp,
    Relation,
    Camp,
}
