/*
 * Looks up an effect list by its inspector id in `Awake` and runs it whenever `ExecuteEffectList`
 * is called, for example from a button. If the lookup fails, an error is logged then, and again on
 * every later execute attempt, which does nothing.
 */
using UnityEngine;

public class ExecuteEffectListOnBtnClicked : TPBehavior
{
	[SerializeField]
	protected string _effectListId = "CAMP_CA_PurifyWater";

	public DataUsableItemEffectList _EffectList { get; protected set; }

	protected override void Awake()
	{
		base.Awake();

		// Resolved once; changing `_effectListId` after `Awake` has no effect.
		_EffectList = DataLookup.GetEffectsList(_effectListId);

		if (_EffectList == null)
		{
			TPDebug.LogError($"No effect list found for id [{_effectListId}]! Aborting..", this);
			return;
		}
	}

	public void ExecuteEffectList()
	{
		if (_EffectList != null)
		{
			_EffectList.Execute(null);
		}
		else
		{
			TPDebug.LogError($"ExecuteList() => _EffectList is null! Aborting..", this);
		}
	}	

	#region DEBUG

	[System.Serializable]
	public class ExecuteEffectListOnBtnClickedDebug
	{
	}

	public ExecuteEffectListOnBtnClickedDebug DbgDataExecuteEffectListOnBtnClicked;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
