/*
 * Runs a skill check through CActionEffect and hands the targets to a success or a failure effects
 * list. The lists come either as objects or as ids that are resolved through DataLookup when first
 * needed and then cached in the same fields. This lets OnSuccess, OnFail, the camp entity updates
 * and the modified-id queries each perform the lookup. The condition, attrition and id queries
 * touch both lists whatever the check's outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_SkillCheck : DataUsableItemEffect
{

	/// <summary>
	/// The skill this effect checks. The base receives null as its skill check id, so this field is
	/// the only place the check's id is kept.
	/// </summary>
	protected readonly string _specialSkillCheckId;
	/// <summary>
	/// Cache of the resolved list. It is null until set by the constructor or by a successful
	/// lookup.
	/// </summary>
	protected DataUsableItemEffectList _effectsOnSuccess;
	protected DataUsableItemEffectList _effectsOnFail;
	protected readonly string _effectsOnSuccessListId;
	protected readonly string _effectsOnFailListId;

	/// <summary>
	/// Fixes the target type to "CurrentActor" and passes a zero value range. The skillCheckId
	/// parameter is not forwarded to the base.
	/// </summary>
	protected DataUIE_SkillCheck(string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool useCampEntityCondition = false)
		: base(Vector2.zero, skillMultiplierId, null, invertedSkillCheck, true, "CurrentActor", false, useCampEntityCondition)
	{
	}

	public DataUIE_SkillCheck(string skillCheckId, DataUsableItemEffectList effectsOnSuccess, DataUsableItemEffectList effectsOnFail)
		: this(null, null, false)
	{
		_specialSkillCheckId = skillCheckId;
		_effectsOnSuccess = effectsOnSuccess;
		_effectsOnFail = effectsOnFail;
	}

	public DataUIE_SkillCheck(string skillCheckId, string effectsOnSuccessListId, string effectsOnFailListId, bool useCampEntityCondition = false)
		: this(null, null, false, useCampEntityCondition)
	{
		_specialSkillCheckId = skillCheckId;
		_effectsOnSuccessListId = effectsOnSuccessListId;
		_effectsOnFailListId = effectsOnFailListId;
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		// Returns true whichever callback runs, since the outcome is expressed by the list that
		// the chosen callback executes.
		CActionEffect.CommonSkillCheckWithEffects(targets, _specialSkillCheckId, OnSuccess, OnFail);
		return true;
	}

	public void OnSuccess(List<CharacterEntity> targets)
	{
		if(_effectsOnSuccess == null)
		{
			// Lazy lookup. A failed lookup leaves the field null, so nothing runs and the lookup
			// is retried on the next call.
			_effectsOnSuccess = DataLookup.GetEffectsList(_effectsOnSuccessListId);
			if(_effectsOnSuccess == null)
			{
				return;
			}
		}
		_effectsOnSuccess.Execute(targets);
	}

	public void OnFail(List<CharacterEntity> targets)
	{
		if(_effectsOnFail == null)
		{
			// Same lazy lookup for the failure list, including the retry when the lookup fails.
			_effectsOnFail = DataLookup.GetEffectsList(_effectsOnFailListId);
			if(_effectsOnFail == null)
			{
				return;
			}
		}
		_effectsOnFail.Execute(targets);
	}

	public override void UpdateCampEntityCondition(float condition)
	{
		base.UpdateCampEntityCondition(condition);

		if(_effectsOnSuccess == null)
		{
			// Resolves the list here as well, so condition updates reach it even before the first
			// check runs.
			_effectsOnSuccess = DataLookup.GetEffectsList(_effectsOnSuccessListId);
		}
		if(_effectsOnSuccess != null)
		{
			_effectsOnSuccess.UpdateEffectsCondition(condition);
		}

		if(_effectsOnFail == null)
		{
			_effectsOnFail = DataLookup.GetEffectsList(_effectsOnFailListId);
		}
		if(_effectsOnFail != null)
		{
			_effectsOnFail.UpdateEffectsCondition(condition);
		}
	}

	public override void UpdateCampEntityAttrition(float attrition)
	{
		base.UpdateCampEntityAttrition(attrition);

		if(_effectsOnSuccess == null)
		{
			// Resolves the list here too, so attrition updates reach it even before the first
			// check runs.
			_effectsOnSuccess = DataLookup.GetEffectsList(_effectsOnSuccessListId);
		}
		if(_effectsOnSuccess != null)
		{
			_effectsOnSuccess.UpdateEffectsAttrition(attrition);
		}

		if(_effectsOnFail == null)
		{
			_effectsOnFail = DataLookup.GetEffectsList(_effectsOnFailListId);
		}
		if(_effectsOnFail != null)
		{
			_effectsOnFail.UpdateEffectsAttrition(attrition);
		}
	}

	public override string GetAssociatedModifiedStateId()
	{
		// Joins state ids from the success list and then the failure list, skipping empty ids and
		// keeping duplicates, with an "@," prefix when non-empty. For example, success "a" and
		// failure "a","b" give "@,a,a,b".
		string returnValue = string.Empty;
		List<string> ids = new List<string>(0);

		if(_effectsOnSuccess == null)
		{
			_effectsOnSuccess = DataLookup.GetEffectsList(_effectsOnSuccessListId);
		}
		if(_effectsOnSuccess != null)
		{
			ids = _effectsOnSuccess.GetAssociatedModifiedStatesIds();
			foreach(string id in ids)
			{
				if(string.IsNullOrEmpty(id))
				{
					continue;
				}

				if(string.IsNullOrEmpty(returnValue))
				{
					returnValue = id;
				}
				else
				{
					returnValue = returnValue + ',' + id;
				}
			}

		}

		if(_effectsOnFail == null)
		{
			_effectsOnFail = DataLookup.GetEffectsList(_effectsOnFailListId);
		}
		if(_effectsOnFail != null)
		{
			ids = _effectsOnFail.GetAssociatedModifiedStatesIds();
			foreach(string id in ids)
			{
				if(string.IsNullOrEmpty(id))
				{
					continue;
				}

				if(string.IsNullOrEmpty(returnValue))
				{
					returnValue = id;
				}
				else
				{
					returnValue = returnValue + ',' + id;
				}
			}

		}

		if(!string.IsNullOrEmpty(returnValue))
		{
			returnValue = "@" + ',' + returnValue;
		}
		return returnValue;
	}

	public override string GetAssociatedModifiedSkillId()
	{
		// Same joining over skill ids. The check's own _specialSkillCheckId is not included in the
		// result.
		string returnValue = string.Empty;
		List<string> ids = new List<string>(0);

		if(_effectsOnSuccess == null)
		{
			_effectsOnSuccess = DataLookup.GetEffectsList(_effectsOnSuccessListId);
		}
		if(_effectsOnSuccess != null)
		{
			ids = _effectsOnSuccess.GetAssociatedModifiedSkillsIds();
			foreach(string id in ids)
			{
				if(string.IsNullOrEmpty(id))
				{
					continue;
				}

				if(string.IsNullOrEmpty(returnValue))
				{
					returnValue = id;
				}
				else
				{
					returnValue = returnValue + ',' + id;
				}
			}

		}

		if(_effectsOnFail == null)
		{
			_effectsOnFail = DataLookup.GetEffectsList(_effectsOnFailListId);
		}
		if(_effectsOnFail != null)
		{
			ids = _effectsOnFail.GetAssociatedModifiedSkillsIds();
			foreach(string id in ids)
			{
				if(string.IsNullOrEmpty(id))
				{
					continue;
				}

				if(string.IsNullOrEmpty(returnValue))
				{
					returnValue = id;
				}
				else
				{
					returnValue = returnValue + ',' + id;
				}
			}

		}

		if(!string.IsNullOrEmpty(returnValue))
		{
			returnValue = "@" + ',' + returnValue;
		}
		return returnValue;
	}
}
