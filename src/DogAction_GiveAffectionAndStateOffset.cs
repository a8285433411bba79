/*
 * Raises the dog's affection and shifts one state value on one character, each by a random whole
 * amount. Builder calls set the affection range, the state id with its offset range, and queue
 * upgrade ids for each range. InitUpgrades resolves those ids into two lists, in addition to the
 * base energy cost upgrades. Each final range is the base range plus the summed offsets of crafted
 * upgrades, recomputed on every read. The affected character is chosen anew on each read of
 * _TargetCharacter, by sorting a copy of the roster with a comparer built for the state id.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CydaRex;
using DeadIn;
using System;

public class DogAction_GiveAffectionAndStateOffset : DogAction, IDisplayableRange {
    // Members

    protected Vector2 _affectionQuantityRange = Vector2.zero;
    protected List<string> _affectionQuantityUpgradesIds;
    protected List<DogUpgrade> _affectionQuantityUpgrades;
    protected Vector2 _stateOffsetRange = Vector2.zero;
    protected List<string> _stateOffsetUpgradesIds;
    protected List<DogUpgrade> _stateOffsetUpgrades;
    /// <summary>
    /// Built only by SetStateOffset; while it is null, _TargetCharacter returns null.
    /// </summary>
    protected CharacterStateComparer _stateComparer;

    // Implementation

    // Public

    public DogAction_GiveAffectionAndStateOffset(string id, int energyThresholdToUnlock, Vector2 energyCost) : base(id, energyThresholdToUnlock, energyCost) {
    }

    public string _StateId {
        get;
        protected set;
    }

    public DogAction_GiveAffectionAndStateOffset SetAffectionQuantityRange(Vector2 energyQuantityRange) {
        _affectionQuantityRange = TPHelpers.EnsureVectorIsMinMax(energyQuantityRange);
        return this;
    }

    public DogAction_GiveAffectionAndStateOffset SetStateOffset(string stateId, Vector2 stateOffsetRange) {
        _StateId = stateId;
        _stateOffsetRange = TPHelpers.EnsureVectorIsMinMax(stateOffsetRange);
        // The comparer is rebuilt here so it always matches the latest state id.
        _stateComparer = new CharacterStateComparer(_StateId, false);
        return this;
    }

    public DogAction_GiveAffectionAndStateOffset AddAffectionQuantityUpgrade(string upgradeId) {
        if (_affectionQuantityUpgradesIds == null) _affectionQuantityUpgradesIds = new List<string>();
        _affectionQuantityUpgradesIds.Add(upgradeId);
        return this;
    }
    
    public DogAction_GiveAffectionAndStateOffset AddStateOffsetUpgrade(string upgradeId) {
        if (_stateOffsetUpgradesIds == null) _stateOffsetUpgradesIds = new List<string>();
        _stateOffsetUpgradesIds.Add(upgradeId);
        return this;
    }

    public override void InitUpgrades() {
        // The base call runs first so the energy cost upgrades are resolved as well.
        base.InitUpgrades();
        if (_affectionQuantityUpgradesIds != null) {
            foreach (string upgradeId in _affectionQuantityUpgradesIds) {
                AddUpgradeToUpgradeList(upgradeId, ref _affectionQuantityUpgrades);
            }
        }
        if (_stateOffsetUpgradesIds != null) {
            foreach (string upgradeId in _stateOffsetUpgradesIds) {
                AddUpgradeToUpgradeList(upgradeId, ref _stateOffsetUpgrades);
            }
        }
    }

    // - Accessors

    public Vector2 _BaseAffectionQuantityRange {
        get {
            return _affectionQuantityRange;
        }
    }

    public Vector2 _UpgradesAffectionQuantityRangeOffset {
        get {
            // Sums the "GiveAffection_Offset" vectors of crafted upgrades only. For example, a
            // base of (6, 10) with one crafted upgrade holding (2, 2) gives (8, 12).
            if (_affectionQuantityUpgrades == null || _affectionQuantityUpgrades.Count == 0) return Vector2.zero;

            Vector2 vec;
            Vector2 offset = Vector2.zero;
            foreach (DogUpgrade upgrade in _affectionQuantityUpgrades) {
                if (upgrade == null || !upgrade._Crafted) continue;
                if (upgrade.TryGetVec2("GiveAffection_Offset", out vec)) {
                    offset += vec;
                }
            }
            return offset;
        }
    }

    public Vector2 _FinalAffectionQuantityRange {
        get {
            return _BaseAffectionQuantityRange + _UpgradesAffectionQuantityRangeOffset;
        }
    }

    /// <summary>
    /// Exposes only the affection range; the state offset range is not displayed through this
    /// interface.
    /// </summary>
    public Vector2 GetRangeToDisplay() {
        return _FinalAffectionQuantityRange;
    }



    public Vector2 _BaseStateOffsetRange {
        get {
            return _stateOffsetRange;
        }
    }

    public Vector2 _UpgradesStateOffsetRangeOffset {
        get {
            // Offsets simply add, even to a negative range: a base of (-6, -3) plus a crafted (-2,
            // -1) gives (-8, -4).
            if (_stateOffsetUpgrades == null || _stateOffsetUpgrades.Count == 0) return Vector2.zero;

            Vector2 vec;
            Vector2 offset = Vector2.zero;
            foreach (DogUpgrade upgrade in _stateOffsetUpgrades) {
                if (upgrade == null || !upgrade._Crafted) continue;
                if (upgrade.TryGetVec2("GiveState_Offset", out vec)) {
                    offset += vec;
                }
            }
            return offset;
        }
    }

    public Vector2 _FinalStateOffsetRange {
        get {
            return _BaseStateOffsetRange + _UpgradesStateOffsetRangeOffset;
        }
    }

    public CharacterEntity _TargetCharacter {
        get {
            if (_stateComparer == null) return null;
            // The roster is copied so that sorting does not reorder CharactersManager's own list.
            List<CharacterEntity> chars = new List<CharacterEntity>(TPSingleton<CharactersManager>.Get()._Characters);
            if (chars == null || chars.Count == 0) return null;
            
            // Whichever character the comparer orders first is the target.
            chars.Sort(_stateComparer);
            return chars[0];
        }
    }

    // - Methods

    public override string GetTooltipText() {
        // The localized description's {0} receives the state name.
        return string.Format(base.GetTooltipText(), DataLookup.GetStateName(_StateId));
    }

    protected override void ApplyEffect() {
        // Affection is drawn and applied first, then the state offset. The two draws are
        // independent of each other.
        CActionEffect.AddToDogAffection(GetRandomAffectionQuantity());
        CActionEffect.AddToCharacterState(_TargetCharacter, _StateId, GetRandomStateOffset(), false);
    }

    protected int GetRandomAffectionQuantity() {
        Vector2 range = _FinalAffectionQuantityRange;
        // The int cast truncates toward zero, so a range of (8.7, 12.4) is passed as 8 and 12.
        return RandomManager.RandomInt((int)range.x, (int)range.y);
    }

    protected int GetRandomStateOffset() {
        Vector2 range = _FinalStateOffsetRange;
        return RandomManager.RandomInt((int)range.x, (int)range.y);
    }

    public override string DBG_GetPrintableEffectResult() {
        StringBuilder result = new StringBuilder(string.Format("> Adds {0} to Dog Affection", _FinalAffectionQuantityRange));
        // Reads _TargetCharacter again, which sorts the roster again.
        result.AppendFormat(" > Adds {0} to {1}'s {2}", _FinalStateOffsetRange, _TargetCharacter._Name, DataLookup.GetStateName(_StateId));
        return result.ToString();
    }
}
