/*
 * Filters the inventory popup by this button's tag and shows a tooltip naming that tag. An empty
 * tag stands for all items.
 */
using UnityEngine;



public class InventoryFilterBtn : TPBehavior
{
        [SerializeField]
        private string _tag; // null or empty for all items

        private UIToggle _toggle;



	[Space(10)]
	public InventoryFilterBtnDebug	DbgDataInventoryFilterBtn;



	protected override void Awake()		{ base.Awake(); _toggle = GetComponent<UIToggle>(); }
	/// <summary>
	/// Clears the toggle when the button is disabled, so it starts unselected next time.
	/// </summary>
	protected override void OnDisable()	{ base.OnDisable(); if (_toggle != null) _toggle.Set(false, false); }



	[ContextMenu ("Execute")]
	public		void					FilterInventory()
	{
		TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup.SetFilter(_tag);
	}

	protected	void					OnTooltip(bool show)
	{
		var locKey = _tag;
		// For example, an empty tag resolves to the "Item_Tag_All" key.
		if (string.IsNullOrEmpty(locKey)) locKey = "All";
		// The text is built even when hiding, but it is only used on show.
		var tooltipText = Localization.Format("Inventory_FilterBtn_Tooltip_ToFormat", Localization.Get("Item_Tag_" + locKey));
		if (show) UITooltip.Show(tooltipText);
		else UITooltip.Hide();
	}



	protected override	void					DebugInputs()
	{
		base.DebugInputs();
	}



	[System.Serializable]
	public class	InventoryFilterBtnDebug
	{

	}
}
