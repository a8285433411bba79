/*
 * An item-requiring button that also stays disabled while potable water supplies are full. It
 * rechecks its state whenever those supplies change, as well as on the checks it inherits.
 */
using UnityEngine;
using UnityEngine.Events;

public class ConvertFruitsToWaterBtn : ItemRequiringBtn
{
	#region ItemRequiringBtn methods

	protected override void SubscribeToTargetEvents()
	{
		base.SubscribeToTargetEvents();

		// Listens on the potable-water supply so the button re-enables as soon as water is used,
		// not only when the required items change.
		TPSingleton<WaterSupplies>.Get().GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.AddListener(OnWaterSuppliesChanged);
	}

	public override void RefreshState()
	{
		if (_btn == null)
		{
			return;
		}

		// Both conditions must hold: the required items are present and potable water is not full.
		_btn.isEnabled = _ItemsRequirementsMet && !TPSingleton<WaterSupplies>.Get().IsWaterSuppliesFull(E_WaterType.PotableWater);
	}

	#endregion

	#region NGUI callback methods

	protected void OnWaterSuppliesChanged()
	{
		RefreshState();
	}

	#endregion

	#region DEBUG

	[System.Serializable]
	public class ConvertFruitsToWaterBtnDebug
	{

	}

	public ConvertFruitsToWaterBtnDebug DbgDataConvertFruitsToWaterBtn;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
