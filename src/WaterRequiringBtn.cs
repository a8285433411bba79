using UnityEngine;

/// <summary>
/// A button usable only while the inventory holds the items it requires and the water supplies
/// hold the water it requires; its state is refreshed when either changes.
/// </summary>
public class WaterRequiringBtn : ItemRequiringBtn
{
	#region Inspector

	[SerializeField, Tooltip("Water (type and quantity) the supplies must hold for the button to be enabled.")]
	protected DataWaterEntry[] _requiredWater;

	#endregion

	#region ItemRequiringBtn methods

	protected override void SubscribeToTargetEvents()
	{
		base.SubscribeToTargetEvents();

		TPSingleton<WaterSupplies>.Get().GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.AddListener(RefreshState);
		TPSingleton<WaterSupplies>.Get().GetSupplies(E_WaterType.NonPotableWater)._OnWaterSuppliesChanged.AddListener(RefreshState);
	}

	public override void RefreshState()
	{
		if (_btn == null)
		{
			return;
		}

		_btn.isEnabled = _ItemsRequirementsMet && _WaterRequirementsMet;
	}

	/// <summary>
	/// True when the supplies hold at least the required quantity of every required water type.
	/// </summary>
	protected bool _WaterRequirementsMet
	{
		get
		{
			if (_requiredWater == null)
			{
				return true;
			}

			for (int i = 0; i < _requiredWater.Length; i++)
			{
				if (_requiredWater[i] != null && TPSingleton<WaterSupplies>.Get().GetSupplies(_requiredWater[i].WaterType).Value < _requiredWater[i].Quantity)
				{
					return false;
				}
			}
			return true;
		}
	}

	#endregion

	#region DEBUG

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
