/*
 * Applies the daily food transformation to the inventory and shows the result as rows of
 * RottenFoodDisplay. For each configured item in stock, a share is removed and the same amount is
 * added as its transformed item; each affected item gets a row showing the initial amount, the
 * amount left and the amount produced. Rows are reused from the displays found under the grid in
 * Awake, cloned from the first one as needed, and rows left over are hidden. The return value
 * tells the caller whether anything was transformed.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class RottenFoodPopup : CampEntityBasicPopup
{
    [Header("SUBCLASS: RottenFoodPopup", order = -1)]
    [Header("Refs")]
    [SerializeField]
    protected UIGrid _rottenFoodDisplaysHolder;
    [SerializeField]
    protected UIScrollView _scrollView;

    /// <summary>
    /// Filled in Awake from the grid's children; element 0 is the template for extra rows.
    /// </summary>
    protected List<RottenFoodDisplay> _rottenFoodDisplays;

    [System.Serializable]
    public class RottenFoodPopupDebug {
    }
    public RottenFoodPopupDebug DbgDataRottenFoodPopup;

    // METHODS ------------------------------
    public bool ComputeRottenFood() {
        bool somethingRotten = false;

        Inventory inv = TPSingleton<Inventory>.Get();
        DataInventoryEntry entry;

        int foodSlotsNeededCount = 0;
        for(int i = 0; i < DataLookup._DailyTransformedItems.Length; i++) {
            if(inv.TryGetEntry(DataLookup._DailyTransformedItems[i]._ItemId, out entry)) {
                // Example: 25 held at 0.3 gives 7.5, rounded to 8 (Unity rounds .5 to the even
                // number); a result of 0 skips the item and gives it no row.
                int quantityRotten = Mathf.RoundToInt(entry.Quantity * DataLookup._DailyTransformedItems[i]._Percentage);

                if(quantityRotten == 0) {
                    continue;
                }

                // Kept as the value from before the removal; the transformed amount and the rows
                // use storedFoodInitial minus entry.Quantity read after the removal.
                int storedFoodInitial = entry.Quantity;
                inv.AddItem(entry.ItemId, -quantityRotten, true, E_CritType.None);
                inv.AddItem(DataLookup._DailyTransformedItems[i]._TransformedItemId, storedFoodInitial - entry.Quantity, true, E_CritType.None);

                // Display food labels - get or create core rotten food display
                if(_rottenFoodDisplays != null && _rottenFoodDisplays.Count > 0) {
                    // Once every existing row is in use, a clone of row 0 is added under the grid,
                    // so the list grows by one for each extra item.
                    if(foodSlotsNeededCount >= _rottenFoodDisplays.Count) {
                        _rottenFoodDisplays.Add(NGUITools.AddChild(_rottenFoodDisplaysHolder.gameObject, _rottenFoodDisplays[0].gameObject).GetComponent<RottenFoodDisplay>());
                    }

                    _rottenFoodDisplays[foodSlotsNeededCount].InitialFood.AssignedItemId = DataLookup._DailyTransformedItems[i]._ItemId;
                    // Each range has equal ends, so the row shows one exact number.
                    _rottenFoodDisplays[foodSlotsNeededCount].InitialFood.ItemQuantityRange = new Vector2(storedFoodInitial, storedFoodInitial);

                    _rottenFoodDisplays[foodSlotsNeededCount].ResultFoodLeft.AssignedItemId = DataLookup._DailyTransformedItems[i]._ItemId;
                    _rottenFoodDisplays[foodSlotsNeededCount].ResultFoodLeft.ItemQuantityRange = new Vector2(entry.Quantity, entry.Quantity);

                    _rottenFoodDisplays[foodSlotsNeededCount].ResultFoodRight.AssignedItemId = DataLookup._DailyTransformedItems[i]._TransformedItemId;
                    _rottenFoodDisplays[foodSlotsNeededCount].ResultFoodRight.ItemQuantityRange = new Vector2(storedFoodInitial - entry.Quantity, storedFoodInitial - entry.Quantity);

                    _rottenFoodDisplays[foodSlotsNeededCount].gameObject.SetActive(true);
                    foodSlotsNeededCount++;
                }

                somethingRotten = true;
            }
        }

        // Deactivate others.
        for(; foodSlotsNeededCount < _rottenFoodDisplays.Count; foodSlotsNeededCount++) {
            _rottenFoodDisplays[foodSlotsNeededCount].gameObject.SetActive(false);
        }
        // The grid is laid out again after the set of active rows changes, and the scroll view
        // goes back to its start.
        _rottenFoodDisplaysHolder.Reposition();

        _scrollView.ResetPosition();

        return somethingRotten;
    }

    public override void OnPopupHidden() {
        _scrollView.ResetPosition();

        base.OnPopupHidden();
    }

    // INIT -------------------------------
    protected override void Awake() {
        base.Awake();

        _rottenFoodDisplays = new List<RottenFoodDisplay>(_rottenFoodDisplaysHolder.GetComponentsInChildren<RottenFoodDisplay>());
        // Without any child row, ComputeRottenFood still changes the inventory but fills no rows.
        if(_rottenFoodDisplays.Count <= 0) {
            TPDebug.LogError("Error - need at least one RottenFoodDisplay as reference to generate the others one", null);
        }
    }

    // Utils -------------
    protected override void DebugInputs() {
        base.DebugInputs();
    }

    [ContextMenu( "Display" )]
    private void DisplayDbg() {
        Display();
    }

    [ContextMenu( "Populate Full" )]
    private void PopulateFull() {
        // Debug menu entry that stocks 100 of each listed food to test the popup.
        TPSingleton<Inventory>.Get().AddItem("Fresh Fruits", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Milk", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Crap Meal", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Cooked Meal", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Raw Vegetables", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Vegetable Soup", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Tasty Vegetable Soup", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Raw Fish", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Fried Fish", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Tasty Fried Fish", 100, false, E_CritType.None);
        TPSingleton<Inventory>.Get().AddItem("Roasted Meat", 100, false, E_CritType.None);

    }
}
