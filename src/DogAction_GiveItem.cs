/*
 * Gives one randomly chosen item in a random whole quantity. Items are registered with weights,
 * and their running total is kept in _totalProbas. GetRandomItem draws uniformly over that total
 * and walks the list, subtracting weights until the draw reaches zero. The quantity range is the
 * sum of the base range, crafted "GiveItem_Offset" upgrades and DogManager's current affection
 * bonus; the bonus is read live on every access.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CydaRex;
using System;

public class DogAction_GiveItem : DogAction, IDisplayableRange {
    protected struct S_ItemProbability {
        public string ItemId;
        public float Proba;
    }

    // Members

    protected List<S_ItemProbability> _possibleItems;
    /// <summary>
    /// Must equal the sum of all registered weights. AddPossibleItem is the only place that adds
    /// items, and it updates this total each time.
    /// </summary>
    protected float _totalProbas;
    protected Vector2 _itemQuantityRange = Vector2.zero;
    protected List<string> _itemQuantityUpgradesIds;
    protected List<DogUpgrade> _itemQuantityUpgrades;

    // Implementation

    // Public

    public DogAction_GiveItem(string id, int energyThresholdToUnlock, Vector2 energyCost) : base(id, energyThresholdToUnlock, energyCost) {
        _totalProbas = 0;
    }

    /// <summary>
    /// Weights need not sum to 100. Three items at 33 each total 99 and give each a one-in-three
    /// chance.
    /// </summary>
    public DogAction_GiveItem AddPossibleItem(string itemId, float proba = 1) {
        if (_possibleItems == null) _possibleItems = new List<S_ItemProbability>();
        _possibleItems.Add(new S_ItemProbability { ItemId = itemId, Proba = proba });
        _totalProbas += proba;
        return this;
    }

    public DogAction_GiveItem SetItemQuantityRange(Vector2 itemQuantityRange) {
        _itemQuantityRange = TPHelpers.EnsureVectorIsMinMax(itemQuantityRange);
        return this;
    }

    public DogAction_GiveItem AddItemQuantityUpgrade(string upgradeId) {
        if (_itemQuantityUpgradesIds == null) _itemQuantityUpgradesIds = new List<string>();
        _itemQuantityUpgradesIds.Add(upgradeId);
        return this;
    }

    public override void InitUpgrades() {
        base.InitUpgrades();
        if (_itemQuantityUpgradesIds != null) {
            foreach (string upgradeId in _itemQuantityUpgradesIds) {
                AddUpgradeToUpgradeList(upgradeId, ref _itemQuantityUpgrades);
            }
        }
    }

    // - Accessors

    public override bool _AffectedByDogAffection {
        // Marks this action type as the one whose quantity takes DogManager's affection bonus.
        get {
            return true;
        }
    }

    public Vector2 _BaseQuantityRange {
        get {
            return _itemQuantityRange;
        }
    }

    public Vector2 _UpgradesQuantityRangeOffset {
        get {
            if (_itemQuantityUpgrades == null || _itemQuantityUpgrades.Count == 0) return Vector2.zero;

            Vector2 vec;
            Vector2 offset = Vector2.zero;
            foreach (DogUpgrade upgrade in _itemQuantityUpgrades) {
                if (upgrade == null || !upgrade._Crafted) continue;
                if (upgrade.TryGetVec2("GiveItem_Offset", out vec)) {
                    offset += vec;
                }
            }
            return offset;
        }
    }

    /// <summary>
    /// Added into _FinalQuantityRange, so it widens the quantity given here.
    /// </summary>
    public Vector2 _AffectionBonusQuantityRangeOffset {
        get {
            return TPSingleton<DogManager>.Get()._CurrentAffectionGiveItemBonus;
        }
    }

    public Vector2 _FinalQuantityRange {
        get {
            return _BaseQuantityRange + _UpgradesQuantityRangeOffset + _AffectionBonusQuantityRangeOffset;
        }
    }

    public Vector2 GetRangeToDisplay() {
        return _FinalQuantityRange;
    }


    public List<string> _PossibleItems {
        get {
            List<string> result = new List<string>();
            // Returns only the ids, in registration order, without weights.
            foreach (S_ItemProbability p in _possibleItems) {
                result.Add(p.ItemId);
            }
            return result;
        }
    }

    // - Methods

    public override string GetTooltipText() {
        // With one item, the "_Single" key is filled with that item's name and base.GetTooltipText
        // is not called, so no requirement text is added. With several items, indented bullets,
        // one per line, fill {0} of the base text.
        if (_possibleItems == null || _possibleItems.Count == 0) return null;
        else if (_possibleItems.Count > 1) {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < _possibleItems.Count; ++i) {
                result.Append("    ").Append("◦ ").AppendFormat("[b]{0}[/b]", DataLookup.GetItem(_possibleItems[i].ItemId)._Name);
                if (i < _possibleItems.Count - 1) {
                    result.AppendLine();
                }
            }

            return string.Format(base.GetTooltipText(), result.ToString());
        }
        else {
            return Localization.Format("DogActionType_Desc_" + this.GetType() + "_Single", DataLookup.GetItem(_possibleItems[0].ItemId)._Name);
        }
    }
    protected override void ApplyEffect() {
        // The item is drawn first, then the quantity.
        CActionEffect.GiveItem(GetRandomItem(), GetRandomQuantity(), false, E_CritType.None);
    }
    protected string GetRandomItem() {
        if (_possibleItems == null || _possibleItems.Count == 0) {
            Debug.LogError("DogAction_GiveItem.GetRandomItem() => no possible item! Aborting...");
            return null;
        }

        // Range(0f, total) can return total itself. With weights 40, 40, 20, a draw of 85 leaves
        // 45, then 5, then -15, picking the third item. A draw of exactly 40 reaches 0 on the
        // first item and picks it, because the test is <= 0.
        float rdm = UnityEngine.Random.Range(0f, _totalProbas);
        Debug.Log("DogAction_GiveItem.GetRandomItem() => rdm = " + rdm);
        foreach (S_ItemProbability p in _possibleItems) {
            rdm -= p.Proba;
            if (rdm <= 0) {
                Debug.Log("DogAction_GiveItem.GetRandomItem() => item =" + p.ItemId);
                return p.ItemId;
            }
        }
        // If rdm didn't reach <= 0 (shouldn't happen) get the last item
        return _possibleItems[_possibleItems.Count - 1].ItemId;
    }

    protected int GetRandomQuantity() {
        Vector2 range = _FinalQuantityRange;
        // The int cast truncates each end of the range toward zero.
        return RandomManager.RandomInt((int)range.x, (int)range.y);
    }

    public override string DBG_GetPrintableEffectResult() {
        StringBuilder result = new StringBuilder(string.Format("> Adds {0} of: ", _FinalQuantityRange));
        if (_possibleItems != null) {
            for (int i = 0; i < _possibleItems.Count; i++) {
                // Weights are printed raw, not as shares of _totalProbas.
                result.AppendFormat("{0} (weight {1}){2}",
                    _possibleItems[i].ItemId,
                    _possibleItems[i].Proba,
                    i < _possibleItems.Count - 1 ? " OR " : string.Empty
                );
            }
        }
        return result.ToString();
    }
}
