using UnityEngine;

/// <summary>
/// Entry for the quick access bar (see ItemsQuickView.cs)
/// </summary>
public class ItemsQuickViewEntry : ItemStock
{
	#region Debug
	[System.Serializable]
	public class ItemsQuickViewEntryDebug
	{
		//Parameters here (for now, no public parameter needed for this debug wrapper)
	}
	#endregion
	
	#region Variables
	[SerializeField] protected GameObject _removeVisualsContainer;
	
	[Space(10)]
	public ItemsQuickViewEntryDebug DbgDataItemsQuickViewEntry;
	#endregion Variables
	
	#region Callbacks
    protected void OnClick()
	{
		// NGUI uses touch id -2 for the right mouse button, which removes the entry.
		if(UICamera.currentTouchID == -2) //Right button
		{
			ItemsQuickView qv = Logic.Get(false)._ItemsQuickView;
			qv.RemoveEntry(AssignedItemId);
		}
	}
	#endregion
	
	#region Tooltip
    protected override void OnTooltip(bool show)
	{
		if(show)
		{
			DataItem item = DataLookup.GetItem(_assignedItemId);
			if(item != null)
			{
				// Shows the same item tooltip as ItemStock, with the removal hint added.
				UITooltip.Show(item.GetTooltipText(Inventory.Get(false).GetItemQuantity(_assignedItemId)) + "\n\n" + Localization.Get("ItemQuickView_Entry_Removal_Tooltip"));
			}
		}
		else
		{
			UITooltip.Hide();
		}
	}
	#endregion Tooltip
	
	#region Inputs (Editor Only)
	protected override void DebugInputs()
    {
        base.DebugInputs();
    }
	#endregion
}
