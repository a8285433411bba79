/*
 * Effect panel for give-item actions. It fills preset ItemStock slots with the action's possible
 * item IDs, one per slot in order. It can also stretch the inherited background to end at the last
 * shown slot. Range display comes from the parent class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using CydaRex;

public class DogActionGiveItemDisplay : DogActionEffectRangeDisplay {
    //==================================================================================================================
    // INSPECTOR
    [UnityEngine.HeaderAttribute("SUBCLASS: DogActionGiveItemDisplay", order = -1)]

    [UnityEngine.SerializeField]
    protected List<ItemStock> _itemStocks;
    [UnityEngine.SerializeField]
    [ConditionalHideAttribute("_backgroundSprt")] // Only valid with a parent displaying a background
    protected bool _resizeBgDynamically = true;
    //==================================================================================================================
    // METHODS

    #region BASE
    public override void InitStaticElements() {
        InitItemStocks();
    }
    protected void InitItemStocks() {
        if (_itemStocks == null)
            return;

        // Example: with 5 slots and 3 items, slots 0–2 get IDs and slots 3–4 are hidden. With more
        // items than slots, the extra items aren't shown. A null slot is skipped but still uses up
        // its index.
        DogAction_GiveItem action = (DogAction_GiveItem)_actionAsDisplayableRange;

        List<string> possibleItemIds = action._PossibleItems;
        bool itemStockNeeded;
        ItemStock lastActivatedStock = null;

        for (int i = 0; i < _itemStocks.Count; i++) {
            if (_itemStocks[i] == null)
                continue;

            itemStockNeeded = i < possibleItemIds.Count;

            _itemStocks[i].gameObject.SetActive(itemStockNeeded);

            if (!itemStockNeeded)
                continue;

            _itemStocks[i].AssignedItemId = possibleItemIds[i];
            lastActivatedStock = _itemStocks[i];
        }

        // The last active slot's bounds are measured in this object's space. Their right edge
        // (max.x), cut to an int, becomes the background width.
        if (_resizeBgDynamically && lastActivatedStock != null) {
            Bounds boundsToParent = NGUIMath.CalculateRelativeWidgetBounds(this.transform, lastActivatedStock.transform, false, true);

            if (_backgroundSprt != null)
                _backgroundSprt.width = (int)boundsToParent.max.x;
        }
    }
    #endregion

    #region DEBUG

    [Serializable]
    public class DogActionGiveItemDisplayDebug { }

    [UnityEngine.Space(10)]
    public DogActionGiveItemDisplayDebug DbgDataDogActionGiveItemDisplay;

    protected override void DebugInputs() {
        base.DebugInputs();
    }
    #endregion
}
