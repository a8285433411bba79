/*
 * Runs effect lists gated on game flags. Each FlaggedDataUIEList pairs a flag id and a required
 * boolean with an effects list id, and it qualifies when the flag exists and holds that value.
 * Execution walks the pairs in order and stops at the first list that fails. Action power comes
 * from the first qualifying list, while the condition, attrition and modified-id queries
 * force-resolve every list whether or not its flag matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_ExecuteListsOnFlagsValues : DataUsableItemEffect
{
	/// <summary>
	/// May contain null entries, and every method skips them.
	/// </summary>
	protected readonly FlaggedDataUIEList[] _flaggedLists;

	public DataUIE_ExecuteListsOnFlagsValues(params FlaggedDataUIEList[] flaggedLists)
		: base(Vector2.zero, null, null, false, true, null, false, false)
	{
		_flaggedLists = flaggedLists;
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if(_flaggedLists == null)
		{
			return false;
		}

		for(int i = 0; i < _flaggedLists.Length; ++i)
		{
			if(_flaggedLists[i] != null)
			{
				string listed = _flaggedLists[i].GetDataUIEListId();
				if(!string.IsNullOrEmpty(listed))
				{
					// A failed list makes the effect return false at once, and later lists are not
					// tried. Earlier lists stay applied.
					if(!CActionEffect.ApplyEffectsList(targets, listed))
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	public override int GetActionPower(List<CharacterEntity> targets)
	{
		if(_flaggedLists == null)
		{
			return -1;
		}

		for(int i = 0; i < _flaggedLists.Length; ++i)
		{
			if(_flaggedLists[i] != null)
			{
				DataUsableItemEffectList listed = _flaggedLists[i].GetDataUIEList();
				if(listed != null)
				{
					// Only the first list whose flag currently matches counts, and its power is
					// rounded to the nearest int. A result of -1 means no flag matched.
					return Mathf.RoundToInt(listed.GetActionPower(targets, 0));
				}
			}
		}

		return -1;
	}

	public override void UpdateCampEntityCondition(float condition)
	{
		base.UpdateCampEntityCondition(condition);

		if(_flaggedLists == null)
		{
			return;
		}

		for(int i = 0; i < _flaggedLists.Length; ++i)
		{
			if(_flaggedLists[i] != null)
			{
				// Forced so that every list, matching flag or not, follows the camp entity's
				// condition.
				DataUsableItemEffectList listed = _flaggedLists[i].GetDataUIEList(forceEvenIfConditionNotMet: true);
				if(listed != null)
				{
					listed.UpdateEffectsCondition(condition);
				}
			}
		}
	}

	public override void UpdateCampEntityAttrition(float attrition)
	{
		base.UpdateCampEntityAttrition(attrition);

		if(_flaggedLists == null)
		{
			return;
		}

		for(int i = 0; i < _flaggedLists.Length; ++i)
		{
			if(_flaggedLists[i] != null)
			{
				// Forced so that every list, matching flag or not, follows the camp entity's
				// attrition.
				DataUsableItemEffectList listed = _flaggedLists[i].GetDataUIEList(forceEvenIfConditionNotMet: true);
				if(listed != null)
				{
					listed.UpdateEffectsAttrition(attrition);
				}
			}
		}
	}

	public override string GetAssociatedModifiedStateId()
	{
		// Joins all lists' state ids with commas, skipping empty ids and keeping duplicates, then
		// prefixes "@," when non-empty. For example, "a" then "b" gives "@,a,b".
		string returnValue = string.Empty;
		List<string> ids = new List<string>(0);

		for(int i = 0; _flaggedLists != null && i < _flaggedLists.Length; ++i)
		{
			DataUsableItemEffectList listed = _flaggedLists[i]?.GetDataUIEList(forceEvenIfConditionNotMet: true);
			if(listed == null)
			{
				continue;
			}

			ids = listed.GetAssociatedModifiedStatesIds();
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
		// Same joining as the state ids but over skill ids, with the same "@," prefix rule.
		string returnValue = string.Empty;
		List<string> ids = new List<string>(0);

		for(int i = 0; _flaggedLists != null && i < _flaggedLists.Length; ++i)
		{
			DataUsableItemEffectList listed = _flaggedLists[i]?.GetDataUIEList(forceEvenIfConditionNotMet: true);
			if(listed == null)
			{
				continue;
			}

			ids = listed.GetAssociatedModifiedSkillsIds();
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

	public class FlaggedDataUIEList
	{
		/// <summary>
		/// The value the flag must equal. When false, the list qualifies only while the flag exists
		/// and is false.
		/// </summary>
		protected readonly bool _flagNeedsToBeTrue;
		protected readonly string _flagId;
		protected readonly string _effectsListId;

		public FlaggedDataUIEList(string flagId, bool flagNeedsToBeTrue, string effectsListId)
		{
			_flagNeedsToBeTrue = flagNeedsToBeTrue;
			_flagId = flagId;
			_effectsListId = effectsListId;
		}

		public DataUsableItemEffectList GetDataUIEList(bool forceEvenIfConditionNotMet = false)
		{
			// The flag is read at call time, so the result follows later flag changes. Unless
			// forced, a missing flag never qualifies, whatever _flagNeedsToBeTrue is.
			GameFlag flagged = TPSingleton<GameFlags>.Get().GetFlag(_flagId);
			if((flagged != null && flagged.value == _flagNeedsToBeTrue) || forceEvenIfConditionNotMet)
			{
				return DataLookup.GetEffectsList(_effectsListId);
			}

			return null;
		}

		public string GetDataUIEListId(bool forceEvenIfConditionNotMet = false)
		{
			GameFlag flagged = TPSingleton<GameFlags>.Get().GetFlag(_flagId);
			// Same flag test as GetDataUIEList, but it returns the id so ApplyEffectsList can do
			// the lookup.
			if((flagged != null && flagged.value == _flagNeedsToBeTrue) || forceEvenIfConditionNotMet)
			{
				return _effectsListId;
			}

			return null;
		}
	}
}
