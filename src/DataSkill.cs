/*
 * Skill definition asset: a table maps a skill value to the XP needed for the next level, the name
 * is localized from the asset name, and the category can never be set to null.
 */
using UnityEngine;

public class DataSkill : ScriptableObject
{
	private DataSkillCategory _category;

	public E_SkillType _Type;

	[SerializeField]
	protected DataFloatToFloatTable _xpThresholdPerLevelTable;

	/// <summary>
	/// Returns -1 and logs an error when no table is assigned.
	/// </summary>
	public float GetXpThresholdPerLevelForSkillValue(float skillValue)
	{
		if (_xpThresholdPerLevelTable == null)
		{
			TPDebug.LogError("_xpThresholdPerLevelTable is null! Aborting...", this);
			return -1f;
		}
		return _xpThresholdPerLevelTable.GetFloatForValue(skillValue);
	}

	public string _Name
	{
		get
		{
			return Localization.Get("Skill_Name_" + base.name);
		}
	}

	public DataSkillCategory _Category
	{
		get
		{
			return _category;
		}
		// Null assignments are ignored, keeping the previous category.
		set
		{
			if (value != null)
			{
				_category = value;
			}
		}
	}
}
