/*
 * Runs effect lists whose condition lists are met, looking each list up by id through DataLookup.
 * ConditionalDataUIEList pairs an optional condition list with an effects list id, and a null
 * condition list counts as always met. Execution walks the pairs in order and stops at the first
 * list that fails to apply. Action power uses the first list whose condition holds, while the
 * condition, attrition and modified-id queries force-resolve every list regardless of its
 * condition.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_ExecuteListsOnCondition : DataUsableItemEffect
{
	/// <summary>
	/// May contain null entries, and every method skips them.
	/// </summary>
	protected readonly ConditionalDataUIEList[] _conditionalLists;

	public DataUIE_ExecuteListsOnCondition(params ConditionalDataUIEList[] conditionalLists)
		: base(Vector2.zero, null, null, false, true, null, false, false)
	{
		_conditionalLists = conditionalLists;
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if(_conditionalLists == null)
		{
			return false;
		}

		for(int i = 0; i < _conditionalLists.Length; ++i)
		{
			if(_conditionalLists[i] != null)
			{
				string listed = _conditionalLists[i].GetDataUIEListId();
				if(!string.IsNullOrEmpty(listed))
				{
					// A failed list makes the whole effect return false at once, and later lists
					// are not tried. Lists already applied are not undone here.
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
		if(_conditionalLists == null)
		{
			return -1;
		}

		for(int i = 0; i < _conditionalLists.Length; ++i)
		{
			if(_conditionalLists[i] != null)
			{
				DataUsableItemEffectList listed = _conditionalLists[i].GetDataUIEList();
				if(listed != null)
				{
					// Only the first list whose condition currently holds counts, and its power is
					// rounded to the nearest int. A result of -1 means no list qualified.
					return Mathf.RoundToInt(listed.GetActionPower(targets, 0));
				}
			}
		}

		return -1;
	}

	public override void UpdateCampEntityCondition(float condition)
	{
		base.UpdateCampEntityCondition(condition);

		if(_conditionalLists == null)
		{
			return;
		}

		for(int i = 0; i < _conditionalLists.Length; ++i)
		{
			if(_conditionalLists[i] != null)
			{
				// Forced so that every list, met or not, is kept in step with the camp entity's
				// condition.
				DataUsableItemEffectList listed = _conditionalLists[i].GetDataUIEList(forceEvenIfConditionNotMet: true);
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

		if(_conditionalLists == null)
		{
			return;
		}

		for(int i = 0; i < _conditionalLists.Length; ++i)
		{
			if(_conditionalLists[i] != null)
			{
				// Forced for the same reason as the condition update, so attrition reaches every
				// list.
				DataUsableItemEffectList listed = _conditionalLists[i].GetDataUIEList(forceEvenIfConditionNotMet: true);
				if(listed != null)
				{
					listed.UpdateEffectsAttrition(attrition);
				}
			}
		}
	}

	public override string GetAssociatedModifiedStateId()
	{
		// Joins the state ids of all lists with commas, skipping empty ids and keeping duplicates,
		// then prefixes "@," when the result is non-empty. For example, ids "a" and "b" give
		// "@,a,b", and no ids give an empty string.
		string returnValue = string.Empty;
		List<string> ids = new List<string>(0);

		for(int i = 0; _conditionalLists != null && i < _conditionalLists.Length; ++i)
		{
			DataUsableItemEffectList listed = _conditionalLists[i]?.GetDataUIEList(forceEvenIfConditionNotMet: true);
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
		// Same joining as the state ids but over skill ids, so the result has the same
		// "@,"-prefixed format.
		string returnValue = string.Empty;
		List<string> ids = new List<string>(0);

		for(int i = 0; _conditionalLists != null && i < _conditionalLists.Length; ++i)
		{
			DataUsableItemEffectList listed = _conditionalLists[i]?.GetDataUIEList(forceEvenIfConditionNotMet: true);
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

	public class ConditionalDataUIEList
	{
		protected readonly DataConditionList _conditionList;
		protected readonly string _effectsListId;

		public ConditionalDataUIEList(string conditionListID, string effectsListId)
		{
			// Resolves the condition list once, at construction. If the lookup yields null, this
			// pair is treated as unconditional.
			_conditionList = DataLookup.GetConditionList(conditionListID);
			_effectsListId = effectsListId;
		}

		public ConditionalDataUIEList(DataConditionList conditionList, string effectsListId)
		{
			_conditionList = conditionList;
			_effectsListId = effectsListId;
		}

		public DataUsableItemEffectList GetDataUIEList(bool forceEvenIfConditionNotMet = false)
		{
			// The force flag is checked last, so AreConditionsMet still runs when forcing with a
			// non-null condition list.
			if(_conditionList == null || _conditionList.AreConditionsMet() || forceEvenIfConditionNotMet)
			{
				return DataLookup.GetEffectsList(_effectsListId);
			}

			return null;
		}

		/// <summary>
		/// Returns only the id and leaves the lookup to CActionEffect.ApplyEffectsList. Execution
		/// uses this method, while the other methods use the resolved list.
		/// </summary>
		public string GetDataUIEListId(bool forceEvenIfConditionNotMet = false)
		{
			if(_conditionList == null || _conditionList.AreConditionsMet() || forceEvenIfConditionNotMet)
			{
				return _effectsListId;
			}

			return null;
		}
	}
}
