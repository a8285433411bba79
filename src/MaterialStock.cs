using UnityEngine;

/// <summary>
/// Item stock showing the quantity of an item held against the quantity a recipe needs ("3/5", in
/// red when short), with optional state square and path reflecting whether there is enough.
/// </summary>
public class MaterialStock : ItemStock
{
    [SerializeField] protected CraftingStateSquareDisplay _stateDisplay;
    [SerializeField] protected CraftingPathDisplay _pathDisplay;

    #region Init

    /// <summary>
    /// Shows the stock of entry.ItemId against entry.Quantity needed; a null entry (nothing
    /// needed) hides the stock.
    /// </summary>
    public void Init(DataInventoryEntry neededEntry)
    {
        if (neededEntry == null || neededEntry.Quantity <= 0)
        {
            DisplayContent(false);
            return;
        }

        DisplayContent(true);
        _underThisAmountIsBad = neededEntry.Quantity;
        AssignedItemId = neededEntry.ItemId;
    }

    protected void DisplayContent(bool display)
    {
        if (gameObject.activeSelf != display)
        {
            gameObject.SetActive(display);
        }
    }

    #endregion

    #region Refresh

    public override void RefreshQuantityContent()
    {
        if (DataLookup.GetItem(_assignedItemId) == null)
        {
            return;
        }

        int quantity = Inventory.Get(false).GetItemQuantity(_assignedItemId);
        bool enough = quantity >= _underThisAmountIsBad;

        if (_quantityLbl != null)
        {
            _quantityLbl.text = string.Format("{1}{0}/{2}", quantity, enough ? string.Empty : "[FF0000]", _underThisAmountIsBad);
        }

        if (_stateDisplay != null)
        {
            _stateDisplay.State = enough ? CraftingStateSquareDisplay.E_State.Active : CraftingStateSquareDisplay.E_State.Unavailable;
        }

        if (_pathDisplay != null)
        {
            _pathDisplay.State = enough ? CraftingStateSquareDisplay.E_State.Active : CraftingStateSquareDisplay.E_State.Unavailable;
        }
    }

    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
