/*
 * Shows how many of an item an effect yields and passes the item and a warning threshold on to a
 * linked ItemStock. In Awake, unless code will assign the item later, the item ID comes from the
 * effect at the set index of the named effect list. The displayed amount is that list's estimated
 * result range, or the manual range when no list is linked. Setting AssignedItemId or
 * ItemQuantityRange re-runs the refresh chain, and OnEnable refreshes the quantity again.
 */
using UnityEngine;

/// <summary>
/// This class allows to display the quantity of a given item.
/// </summary>
public class ItemQuantityDisplay : TPBehavior
{
	#region Debug
	[System.Serializable]
	public class ItemQuantityDisplayDebug
	{
		//Parameters here (for now, no public parameter needed for this debug wrapper)
	}
	#endregion
	
	#region Variables
	[Header("Init")]
	[SerializeField] protected string _targetEffectListId;
	[SerializeField] protected int _targetEffectIndex;
	
	[Tooltip("This will be automatically fetched from the effect in the given effectList at the given index.\n\n>Only use this if you don't want to link the display to an effectList (though the quantity displayed will default to 1)")]
	[SerializeField] protected string _assignedItemId;
	
	[Tooltip("If true the item will be set via code. The others init parameters will not work")]
	[SerializeField] protected bool _itemWillBeAssignedLater = false;
	
	[Header("Refs")]
	[SerializeField] protected UILabel _quantityLbl;
	[SerializeField] protected ItemStock _itemStock;
	#endregion
	
	#region Properties
	protected DataUsableItemEffectList _targetEffectList;
	public ItemQuantityDisplayDebug DbgDataItemQuantityDisplayDebug;
	#endregion
	
	#region Custom values
	/// <summary>
	/// Defaults to (1, 1), so a display with no effect list reads 1 until a range is set.
	/// </summary>
	protected Vector2 _itemQuantityRange = Vector2.one;
	protected int _underThisAmountIsBad;
	
	public string AssignedItemId
    {
        get { return _assignedItemId; }
        set
        {
			_assignedItemId = value;
            RefreshAssignedItemContent();
        }
    }
	
	public Vector2 ItemQuantityRange
    {
        get { return _itemQuantityRange; }
        set
        {
			_itemQuantityRange = TPHelpers.EnsureVectorIsMinMax(value);
			
			RefreshQuantityContent();
        }
    }
	#endregion
	
	#region Main Workflow
	protected override void Awake()
	{
		base.Awake();
		
		if(!_itemWillBeAssignedLater)
		{
			if(!string.IsNullOrEmpty(_targetEffectListId))
			{
				_targetEffectList = DataLookup.GetEffectsList(_targetEffectListId);
			}
			
			if(_targetEffectList != null)
			{
				_assignedItemId = _targetEffectList.GetEffectContentId(_targetEffectIndex);
			}
			
			RefreshAssignedItemContent();
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		RefreshContent();
	}
	#endregion
	
	#region Refresh
	public virtual void RefreshContent()
	{
		RefreshQuantityContent();
	}
	
	public virtual void RefreshAssignedItemContent()
	{
		if(_itemStock != null)
		{
			_itemStock.AssignedItemId = _assignedItemId;
		}
		
		RefreshQuantityContent();
	}
	
	public virtual void RefreshQuantityContent()
	{
		// A linked effect list takes precedence over the manual range.
		Vector2 newQuantity = _targetEffectList == null ? _itemQuantityRange : _targetEffectList.GetEstimatedResults(_targetEffectIndex);
		
		// The sign is read before the vector is made positive, because afterwards a negative
		// result can no longer be detected.
		bool hasNegativeValues = newQuantity.x < 0;
		
		newQuantity = TPHelpers.EnsureVectorIsPositiveAndMinMax(newQuantity);
		
		int oldUbtAmnt = _underThisAmountIsBad;
		
		// A negative estimate makes its rounded upper bound the ItemStock warning threshold, for
		// example 2.6 rounds to 3. Otherwise int.MinValue means no quantity is ever shown as too
		// low.
		_underThisAmountIsBad = hasNegativeValues ? Mathf.RoundToInt(newQuantity.y) : int.MinValue;
		
		if(_quantityLbl != null)
		{
			// A range is shown as "2-5", and a single value as "3" when both ends match.
			if(newQuantity.x != newQuantity.y)
			{
				_quantityLbl.text = string.Format("{0}-{1}", newQuantity.x.ToString(), newQuantity.y.ToString());
			}
			else
			{
				_quantityLbl.text = newQuantity.x.ToString();
			}
		}
		
		// The threshold is pushed only when it changes, because the ItemStock setter triggers its
		// own refresh.
		if(_itemStock != null && oldUbtAmnt != _underThisAmountIsBad)
		{
			_itemStock.UnderThisAmountIsBad = _underThisAmountIsBad;
		}
	}
	#endregion
	
	#region Inputs (Editor Only)
	protected override void DebugInputs()
    {
        base.DebugInputs();
    }
	#endregion
}
