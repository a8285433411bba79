/*
 * Shows, in a label, the recipe quantity the Cooking singleton holds for this slot's item id.
 * Awake subscribes to Cooking's changed and cleared events and draws once. A change event redraws
 * only when its entry matches the assigned id, while a clear always redraws.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.Events;

public class CookingRecipeQuantityDisplay : TPBehavior {
    // Attributes and accessors -------------------------------------------------
    [SerializeField]
    protected string _assignedItemId;   // Id of the Item from this slot

    [SerializeField]
    protected UILabel _quantityLbl;

    [System.Serializable]
    public class CookingRecipeQuantityDisplayDebug {

    }
    public CookingRecipeQuantityDisplayDebug DbgDataCookingRecipeQuantityDisplay;

    protected override void Awake() {
        base.Awake();

        Cooking cooking = TPSingleton<Cooking>.Get();

        cooking._OnFoodToBeCookedChanged.AddListener(OnFoodToBeCookedChanged);
        cooking._OnFoodToBeCookedCleared.AddListener(RefreshQuantityContent);

        // Draws the starting value at once, since the events only fire on later changes.
        RefreshQuantityContent();
    }

    public void RefreshQuantityContent() {

        int quantity = TPSingleton<Cooking>.Get().GetRecipeQuantity(_assignedItemId);

        if(_quantityLbl != null) {
            // Without a label the quantity is still looked up, but nothing is shown.
            _quantityLbl.text = quantity.ToString();
        }

    }

    protected void OnFoodToBeCookedChanged(DataInventoryEntry inventoryEntry, int offset) {

        // Changes to other items are ignored, so each slot redraws only for its own item id.
        if(inventoryEntry.ItemId == _assignedItemId) {
            RefreshQuantityContent();
        }
    }

    // UTILS --------------------------------------------------------------------
    protected override void DebugInputs() {
        base.DebugInputs();
    }
}
