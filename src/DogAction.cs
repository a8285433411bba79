/*
 * Base for every dog action. The constructor fixes an id, an unlock threshold and a cost range.
 * Builder calls only queue upgrade ids, and InitUpgrades later resolves them through DogManager's
 * upgrade table. Execute deducts a random energy amount from DogManager, then runs the subclass's
 * ApplyEffect. Unlock state, cost and tooltip are recomputed on every read from current energy and
 * crafted upgrades, so nothing here is cached.
 */
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

public abstract class DogAction {
    // Members

    protected string _id;
    protected int _energyThresholdToUnlock;
    protected Vector2 _energyCost;
    protected List<string> _energyCostUpgradesIds;
    protected List<DogUpgrade> _energyCostUpgrades;
    protected int _sfxId;

    // Implementation

    protected abstract void ApplyEffect();

    // Public

    public DogAction(string id, int energyThresholdToUnlock, Vector2 energyCost) {
        _id = id;
        _energyThresholdToUnlock = energyThresholdToUnlock;
        _energyCost = TPHelpers.EnsureVectorIsPositiveAndMinMax(energyCost);
        // The id doubles as a one-based sound index: "01" parses to 1 and is stored as 0. A
        // non-numeric id logs an error and leaves _sfxId at 0, which TryParse writes on failure.
        if (!int.TryParse(_id, out _sfxId)) {
            Debug.LogError(string.Format("DogAction '{0}' failed to init its _sfxId as its _id can't be parsed to an int.", id));
        }
        else {
            _sfxId -= 1;
        }
    }

    /// <summary>
    /// Only records the id, so no DogManager lookup happens here.
    /// </summary>
    public DogAction AddEnergyCostUpgrade(string upgradeId) {
        if (_energyCostUpgradesIds == null) _energyCostUpgradesIds = new List<string>();
        _energyCostUpgradesIds.Add(upgradeId);
        return this;
    }

    /// <summary>
    /// Each call appends the resolved upgrades again, so a second call would count every upgrade
    /// twice in the cost multiplier.
    /// </summary>
    public virtual void InitUpgrades() {
        if (_energyCostUpgradesIds != null) {
            foreach (string upgradeId in _energyCostUpgradesIds) {
                AddUpgradeToUpgradeList(upgradeId, ref _energyCostUpgrades);
            }
        }
    }

    /// <summary>
    /// The list is passed by ref so that a lazily created list is written back into the caller's
    /// field. An id with no matching upgrade is logged and skipped, and the list stays as it was,
    /// possibly null.
    /// </summary>
    protected void AddUpgradeToUpgradeList(string upgradeId, ref List<DogUpgrade> upgradeList) {
        DogUpgrade upgrade = TPSingleton<DogManager>.Get()._DogUpgrades.GetDogUpgrade(upgradeId);
        if ( upgrade == null) {
            TPDebug.LogError(string.Format("[DogAction] => AddUpgrade(): upgrade with id {0} is null, so can't add it to this action (id {1}). Aborting...", upgradeId, _id), null);
            return;
        }
        if (upgradeList == null) upgradeList = new List<DogUpgrade>();
        upgradeList.Add(upgrade);
    }

    // - Accessors

    public string _Id {
        get {
            return _id;
        }
    }

    public int _SfxId {
        get {
            return _sfxId;
        }
    }

    public string _Name {
        get {
            return Localization.Get("DogAction_Name_" + _id);
        }
    }

    public string _BackgroundSprite {
        get {
            return "UI_DLC_01_Actions_" + _id;
        }
    }

    public string _ArhIcon {
        get {
            return "DLC_01_Box_Icon_" + _id;
        }
    }

    public virtual bool _AffectedByDogAffection {
        get {
            return false;
        }
    }

    public virtual bool _IsUnlocked {
        get {
            return _HasEnoughEnergy;
        }
    }

    public bool _HasEnoughEnergy {
        get {
            // With a threshold of 10, energy 10 unlocks the action and energy 9 does not.
            return TPSingleton<DogManager>.Get().Energy >= _energyThresholdToUnlock;
        }
    }

    public int _EnergyThresholdToUnlock {
        get {
            return _energyThresholdToUnlock;
        }
    }

    public Vector2 _BaseEnergyCost {
        get {
            return _energyCost;
        }
    }

    public float _UpgradesEnergyCostMultiplier {
        get {
            // Starts at 1 and adds each crafted upgrade's "EnergyCost_Mult" value, so stored
            // values act as offsets from 1. For example, two crafted upgrades holding -0.25 each
            // give 0.5, which turns a (4, 8) cost into (2, 4).
            float mult = 1f;
            if (_energyCostUpgrades == null || _energyCostUpgrades.Count == 0) return mult;
            float upgradeMult;
            foreach (DogUpgrade upgrade in _energyCostUpgrades) {
                if (upgrade == null || !upgrade._Crafted) continue;
                if (upgrade.TryGetFloat("EnergyCost_Mult", out upgradeMult)) {
                    mult += upgradeMult;
                }
            }
            return mult;
        }
    }

    public Vector2 _FinalEnergyCost {
        get {
            return _BaseEnergyCost * _UpgradesEnergyCostMultiplier;
        }
    }

    // - Methods

    public virtual string GetTooltipText() {
        // GetType() yields the runtime class name, so each subclass gets its own key. Subclasses
        // then use this text as a format string.
        string text = Localization.Get("DogActionType_Desc_"+this.GetType());
        if ( !_IsUnlocked ) text = string.Format("{0}\n\n{1}", text, GetRequirementText());
        return text;
    }

    public virtual string GetRequirementText() {
        if ( !_HasEnoughEnergy ) return string.Format("[b]{0}[/b]", TPHelpers.NguiColored(Localization.Get("DogAction_Locked_Tooltip"), "[FC3A3AFF]"));
        return string.Empty;
    }

    /// <summary>
    /// Neither _IsUnlocked nor _HasEnoughEnergy is checked here, and energy is deducted before the
    /// effect runs.
    /// </summary>
    public void Execute() {
        SpendEnergy();
        ApplyEffect();
    }
    protected void SpendEnergy() {
        Vector2 energyCost = _FinalEnergyCost;
        // A (0, 0) cost stays (0, 0) under any multiplier, so such an action never draws or spends
        // energy.
        if (energyCost.y > 0) {
            TPSingleton<DogManager>.Get().Energy -= RandomManager.Random(energyCost.x, energyCost.y);
        }
    }

    public string DBG_GetPrintableData() {
        return string.Format("DogAction: {0}\n{1}",
            _Name,
            DBG_GetPrintableEffectResult()
        );
    }

    public virtual string DBG_GetPrintableEffectResult() {
        return "Not implemented";
    }
}
