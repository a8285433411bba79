/*
 * Adds a trait either to one named character or, when the target is the "All" marker, to every
 * character. The trait id is rebuilt on each read from the base id. It is swapped for an
 * alternative when a content upgrade is crafted, then suffixed when a duration upgrade is crafted.
 * These two upgrades are looked up in DogManager on every read rather than resolved by
 * InitUpgrades. A named target must also be present for the action to count as unlocked.
 */
using System.Text;
using UnityEngine;
using CydaRex;
using System.Collections.Generic;

public class DogAction_GiveTrait : DogAction {
    protected class UpgradeTraitPair {
        public string UpgradeId;
        public string TraitId;
    }
    
    // Members

    protected string _traitId;
    protected string _targetId;

    protected UpgradeTraitPair _traitContentUpgrade;
    protected UpgradeTraitPair _traitDurationUpgrade;

    // Implementation

    // Public

    public DogAction_GiveTrait(string id, int energyThresholdToUnlock, Vector2 energyCost) : base(id, energyThresholdToUnlock, energyCost) {
    }

    public DogAction_GiveTrait SetTrait(string traitId) {
        _traitId = traitId;
        return this;
    }

    public DogAction_GiveTrait SetTargetCharacter(string targetId) {
        _targetId = targetId;
        return this;
    }

    public DogAction_GiveTrait SetTargetIsEveryone() {
        // "All" is the marker that _TargetsEveryone compares against.
        _targetId = "All";
        return this;
    }

    public DogAction_GiveTrait SetTraitContentUpgrade(string upgradeId, string traitId) {
        _traitContentUpgrade = new UpgradeTraitPair() { UpgradeId = upgradeId, TraitId = traitId };
        return this;
    }

    public DogAction_GiveTrait SetTraitDurationUpgrade(string upgradeId, string traitIdSuffix) {
        _traitDurationUpgrade = new UpgradeTraitPair() { UpgradeId = upgradeId, TraitId = traitIdSuffix };
        return this;
    }

    // - Accessors
    public string _TargetCharacterId {
        get {
            return _targetId;
        }
    }

    public string _TraitId {
        get {
            // Worked for action "08": the id is "Guard Dog 1", or "Guard Dog 2" once upgrade "10"
            // is crafted. With "05" also crafted it becomes "Guard Dog 2_extendedDuration". The
            // suffix is applied after the swap, so both upgrades combine.
            string result = _traitId;

            if (_traitContentUpgrade != null) {
                DogUpgrade upgr = TPSingleton<DogManager>.Get()._DogUpgrades.GetDogUpgrade(_traitContentUpgrade.UpgradeId);
                if (upgr != null && upgr._Crafted) result = _traitContentUpgrade.TraitId;
            }

            if (_traitDurationUpgrade != null) {
                DogUpgrade upgr = TPSingleton<DogManager>.Get()._DogUpgrades.GetDogUpgrade(_traitDurationUpgrade.UpgradeId);
                if (upgr != null && upgr._Crafted) result = string.Format("{0}{1}", result, _traitDurationUpgrade.TraitId);
            }

            return result;
        }
    }

    public bool _TargetsEveryone {
        get {
            return _targetId == "All";
        }
    }

    public override bool _IsUnlocked {
        get {
            // When targeting everyone only the energy threshold matters; otherwise the target
            // character lookup must also succeed.
            return base._IsUnlocked && ( _TargetsEveryone || TPSingleton<CharactersManager>.Get().GetCharacter(_TargetCharacterId, false));
        }
    }

    // - Methods

    public override string GetTooltipText() {
        // {0} receives the trait's name and {1} receives either "Everyone" or the target's
        // localized name.
        return string.Format(base.GetTooltipText(), DataLookup.GetTrait(_TraitId, false)._Name, _TargetsEveryone ? Localization.Get("Everyone") : Localization.Get("Entity_Name_" + _TargetCharacterId));
    }

    public override string GetRequirementText() {
        StringBuilder result = new StringBuilder(base.GetRequirementText());
        if (!_TargetsEveryone) {
            CharacterEntity target = TPSingleton<CharactersManager>.Get().GetCharacter(_TargetCharacterId, false);
            if (target == null) {
                // A line break is added only when the energy line is already present, so there is
                // no leading blank line.
                if (result.Length > 0) result.AppendLine();
                result.AppendFormat("[b]{0}[/b]", TPHelpers.NguiColored(Localization.Format("DogAction_GiveTrait_CharacterAbsent", Localization.Get("Entity_Name_" + _TargetCharacterId)), "[FC3A3AFF]"));
            }
        }
        return result.ToString();
    }
    
    protected override void ApplyEffect() {
        if (_TargetsEveryone) {
            // Every character in the manager's list gets the same trait id.
            List<CharacterEntity> chars = TPSingleton<CharactersManager>.Get()._Characters;
            foreach (CharacterEntity c in chars) {
                CActionEffect.AddTraitToCharacter(c, _TraitId, false);
            }
        }
        else {
            CharacterEntity target = TPSingleton<CharactersManager>.Get().GetCharacter(_TargetCharacterId, true);
            CActionEffect.AddTraitToCharacter(target, _TraitId, false);
        }
    }

    public override string DBG_GetPrintableEffectResult() {
        StringBuilder result = new StringBuilder(string.Format("> Gives the trait '{0}' to {1}",
            DataLookup.GetTrait(_TraitId, true)._Name,
            _TargetCharacterId == "All" ? "Everyone" : TPSingleton<CharactersManager>.Get().GetCharacter(_TargetCharacterId, true)._Name
        ));
        return result.ToString();
    }
}
