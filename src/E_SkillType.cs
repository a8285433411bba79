/// <summary>
/// Whether a character's skill is theirs from the start (Innate) or can be learnt.
/// </summary>
public enum E_SkillType
{
    Innate,
    Learnable,
}
