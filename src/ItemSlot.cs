/*
 * A selectable slot that hosts its own copy of an ItemStock prefab and reports selection to
 * another object. Awake replaces the serialized prefab reference with a live child instance that
 * auto-refreshes with tweens, marks low quantities in red, and has its collider turned off. Item
 * assignment goes through that instance, and OnSelected sends an ItemSlotSelected message carrying
 * this slot while the attached toggle is on.
 */
using UnityEngine;

public class ItemSlot : TPBehavior
{
	#region Debug
	[System.Serializable]
	public class ItemSlotDebug
	{
		//Parameters here (for now, no public parameter needed for this debug wrapper)
	}
	#endregion
	
	#region Variables
	[SerializeField] protected GameObject _itemStockContainer;
	[SerializeField] protected ItemStock _itemStock;
	[SerializeField] protected GameObject _vertSeparator;
	
	[HideInInspector] public GameObject OnSelectedMessageTarget;
	#endregion
	
	#region Properties
	private UIToggle _toggle = null;
	#endregion
	
	#region Custom values
	public string AssignedItemId
    {
        get { return _itemStock == null ? null : _itemStock.AssignedItemId; }
        set
        {
			if(_itemStock == null) { return; }
			
			_itemStock.AssignedItemId = value;
        }
    }
	#endregion
	
	#region Inputs (Editor Only)
	public ItemSlotDebug CustomDebug;
	
	protected override void DebugInputs()
    {
        base.DebugInputs();
    }
	#endregion
	
	#region Main Workflow
	protected override void Awake()
	{
		base.Awake();
		
		_toggle = GetComponent<UIToggle>();
		
		//Dynamic instantiation
		if(_itemStockContainer != null && _itemStock != null)
		{
			// From here on _itemStock points at the spawned child, not the prefab, so later
			// assignments change only this slot's copy.
			_itemStock = NGUITools.AddChild(_itemStockContainer.gameObject, _itemStock.gameObject).GetComponent<ItemStock>();
			
			_itemStock.SetAutoRefreshSettings(true, true);
			
			// With a threshold of 1, a quantity of 0 or less is shown in red.
			_itemStock.UnderThisAmountIsBad = 1;
			
			//A bit hacked but we need that off for it to work properly...
			Collider itemCollider = _itemStock.GetComponent<Collider>();
			if(itemCollider != null)
			{
				itemCollider.enabled = false;
			}
		}
	}
	#endregion
	
	#region Collapsing behaviour
	public void Select(bool val = true)
	{
		// Slots without a UIToggle ignore selection requests.
		if(_toggle == null) { return; }
		
		_toggle.Set(val);
	}
	#endregion
	
	#region Other
	public void DisplayVerticalSeparator(bool display = true)
	{
		if(_vertSeparator != null)
		{
			_vertSeparator.SetActive(display);
		}
	}
	#endregion
	
	#region Callbacks
	public void OnSelected()
	{
		// A message is sent only while the toggle is on, and a target with no ItemSlotSelected
		// receiver causes no error.
		if(_toggle.value && OnSelectedMessageTarget != null)
		{
			OnSelectedMessageTarget.SendMessage("ItemSlotSelected", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
}
