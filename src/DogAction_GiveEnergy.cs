/*
 * Adds a random whole amount to the dog's energy. The amount is drawn from a base range plus the
 * "GiveEnergy_Offset" vectors of crafted upgrades, which InitUpgrades resolves together with the
 * base energy cost upgrades.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CydaRex;

public class DogAction_GiveEnergy : DogAction, IDisplayableRange {
    // Members

    protected Vector2 _energyQuantityRange = Vector2.zero;
    protected List<string> _energyQuantityUpgradesIds;
    protected List<DogUpgrade> _energyQuantityUpgrades;

    // Implementation

    // Public

    public DogAction_GiveEnergy(string id, int energyThresholdToUnlock, Vector2 energyCost) : base(id, energyThresholdToUnlock, energyCost) {
    }

    public DogAction_GiveEnergy SetEnergyQuantityRange(Vector2 energyQuantityRange) {
        _energyQuantityRange = TPHelpers.EnsureVectorIsMinMax(energyQuantityRange);
        return this;
    }

    public DogAction_GiveEnergy AddEnergyQuantityUpgrade(string upgradeId) {
        if (_energyQuantityUpgradesIds == null) _energyQuantityUpgradesIds = new List<string>();
        _energyQuantityUpgradesIds.Add(upgradeId);
        return this;
    }

    public override void InitUpgrades() {
        // The base call is needed so the energy cost upgrades are resolved too.
        base.InitUpgrades();
        if (_energyQuantityUpgradesIds != null) {
            foreach (string upgradeId in _energyQuantityUpgradesIds) {
                AddUpgradeToUpgradeList(upgradeId, ref _energyQuantityUpgrades);
            }
        }
    }

    // - Accessors

    public Vector2 _BaseQuantityRange {
        get {
            return _energyQuantityRange;
        }
    }

    public Vector2 _UpgradesQuantityRangeOffset {
        get {
            if (_energyQuantityUpgrades == null || _energyQuantityUpgrades.Count == 0) return Vector2.zero;

            Vector2 vec;
            Vector2 offset = Vector2.zero;
            foreach (DogUpgrade upgrade in _energyQuantityUpgrades) {
                if (upgrade == null || !upgrade._Crafted) continue;
                // Only crafted upgrades count. For example, a base of (10, 15) plus a crafted (5,
                // 5) becomes (15, 20).
                if (upgrade.TryGetVec2("GiveEnergy_Offset", out vec)) {
                    offset += vec;
                }
            }
            return offset;
        }
    }

    public Vector2 _FinalQuantityRange {
        get {
            return _BaseQuantityRange + _UpgradesQuantityRangeOffset;
        }
    }

    public Vector2 GetRangeToDisplay() {
        return _FinalQuantityRange;
    }

    // - Methods

    protected override void ApplyEffect() {
        // Execute has already deducted the cost, so the net change is this gain minus the cost
        // drawn there.
        CActionEffect.AddToDogEnergy(GetRandomQuantity());
    }

    protected int GetRandomQuantity() {
        Vector2 range = _FinalQuantityRange;
        // The int cast truncates the range ends toward zero.
        return RandomManager.RandomInt((int)range.x, (int)range.y);
    }

    public override string DBG_GetPrintableEffectResult() {
        StringBuilder result = new StringBuilder(string.Format("> Adds {0} to Dog Energy", _FinalQuantityRange));
        return result.ToString();
    }
}
