/*
 * Points every skill category and skill display at a live character, or for saved data clears the
 * character and shows each skill's stored value.
 */
using UnityEngine;

public class SkillsPage : TPBehavior
{
    protected CharacterSkillDisplay[] _skillDisplays;
    protected SkillCategoryDisplay[] _skillCategoryDisplays;

    protected override void Awake()
    {
        base.Awake();
        _skillCategoryDisplays = GetComponentsInChildren<SkillCategoryDisplay>();
        _skillDisplays = GetComponentsInChildren<CharacterSkillDisplay>();
    }

    public void SetContent(CharacterEntity character)
    {
        foreach (SkillCategoryDisplay c in _skillCategoryDisplays)
        {
            c.Character = character;
            c.Refresh();
        }

        for (int i = 0; i < _skillDisplays.Length; ++i)
        {
            _skillDisplays[i].TargetCharacter = character;
            _skillDisplays[i].Refresh();
        }
    }

    public void SetContent(SavedData_Character savedData)
    {
        foreach (SkillCategoryDisplay c in _skillCategoryDisplays)
        {
            // With no character set, the categories refresh without character data.
            c.Character = null;
            c.Refresh();
        }
        for (int i = 0; i < _skillDisplays.Length; ++i)
        {
            _skillDisplays[i].TargetCharacter = null;
            // The value is looked up by the display's skill name and its x component is shown, so
            // the saved data needs an entry for every displayed skill.
            _skillDisplays[i].SetOriginalValue(savedData.Skills[_skillDisplays[i].Skill.name].x);
        }
    }
}
