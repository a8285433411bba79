/*
 * Serves as an editor-created asset that groups skills for a unified display. When the asset
 * loads, it writes itself into each listed skill's _Category field. It derives its localized name
 * and icon key from the asset name and sums a character's state multipliers for its listed states.
 */
using UnityEngine;

/// <summary>
/// Individual data class for describing skill categories (categories that regroup skills for a unified display)
/// </summary>
[CreateAssetMenu(fileName = "New SkillCategory", menuName = "DeadInGames/SkillCategory", order = 1000)]
public class DataSkillCategory : ScriptableObject
{
    [SerializeField] protected DataSkill[] _skillsInCategory;
    [SerializeField] protected string[] _statesAffectingCategory;
    [SerializeField] protected Color _color;

    /// <summary>
    /// Runs when the asset is loaded, so skills get their category back-reference without manual
    /// wiring. Null slots in the array are skipped.
    /// </summary>
    private void OnEnable()
    {
        // Give each skill its category
        foreach (DataSkill skill in _skillsInCategory)
        {
            if (skill != null)
                skill._Category = this;
        }
    }

    /************************/
    // Accessors
    public string _Name { get { return Localization.Get("SkillCategory_" + name); } }
    public string _Icon { get { return "UI_CharacterSheet_" + name; } }
    public DataSkill[] _SkillsInCategory { get { return _skillsInCategory; } }
    public string[] _StatesAffectingCategory { get { return _statesAffectingCategory; } }
    public Color _Color { get { return _color; } }
    /************************/

    public float GetStatesMultiplier(CharacterEntity character)
    {
        // This is a plain sum that starts at 0, so an empty state list gives 0, not 1. Example:
        // multipliers of 1.2 and 0.8 give 2.0.
        float result = 0;
        foreach (string state in _StatesAffectingCategory)
            result += character.GetStateMultiplier(state);
        return result;
    }
}
