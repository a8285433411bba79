/*
 * Models one craftable dog upgrade. Chained Set and Add calls fill in its affection threshold,
 * prerequisite ids, resource costs and effect values, and the properties then work out whether it
 * is unlocked, affordable and crafted. Unlock checks read the DogManager singleton for affection
 * and for the other upgrades. Craft spends the costs, raises the change event and switches on flag
 * effects, while InitCraftState restores saved progress without spending anything or raising the
 * event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DogUpgrade
{
    protected string _id;

    protected int _affectionThreshold;

    protected List<string> _requiredUpgradesIDs;

    protected List<ResourceRequirement> _requiredResources;

    protected bool _crafted;

    protected Dictionary<string, float> _floatValues;

    protected Dictionary<string, Vector2> _vec2Values;

    protected Dictionary<string, string> _flagValues;

    protected UnityEvent _onCraftStateChanged;
    public string _Id => _id;

    public string _Name => Localization.Get("DogUpgrade_Name_" + _id);

    public string _IconSpriteName => "UI_DLC_01_Train_Icon_" + _id;

    public virtual string _Desc => Localization.Get("DogUpgrade_Desc_" + _id);

    public string _LockedTooltip
    {
        get
        {
            string text = string.Format("[b]{0}[/b]", Localization.Get("Locked"));
            // The prerequisite line appears only for upgrades that have prerequisites, but the
            // affection line is always appended; each line goes to VinlandHelpers.RedIfNot
            // together with the check it describes.
            if (_requiredUpgradesIDs != null && _requiredUpgradesIDs.Count > 0)
            {
                text += VinlandHelpers.RedIfNot(System.Environment.NewLine + "• " + Localization.Get("DogUpgrade_NeedPrevUpgrade"), _RequiredUpgradesMet);
            }
            text += VinlandHelpers.RedIfNot(System.Environment.NewLine + "• " + Localization.Get("DogUpgrade_NeedAffection"), _RequiredAffectionMet);
            return text;
        }
    }

    public List<ResourceRequirement> _RequiredResources => _requiredResources;

    /// <summary>
    /// The comparison is inclusive: with a threshold of 21, affection 21 passes and 20 fails.
    /// </summary>
    protected bool _RequiredAffectionMet => TPSingleton<DogManager>.Get().Affection >= _affectionThreshold;

    protected bool _RequiredUpgradesMet
    {
        get
        {
            if (_requiredUpgradesIDs != null)
            {
                for (int i = 0; i < _requiredUpgradesIDs.Count; i++)
                {
                    DogUpgrade dogUpgrade = TPSingleton<DogManager>.Get()._DogUpgrades.GetDogUpgrade(_requiredUpgradesIDs[i]);
                    // An id that GetDogUpgrade cannot resolve yields null and is skipped, so an
                    // unknown prerequisite counts as met.
                    if (dogUpgrade != null && !dogUpgrade._Crafted)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public bool _Unlocked => _RequiredAffectionMet && _RequiredUpgradesMet;

    public bool _Craftable
    {
        get
        {
            // _crafted is not consulted here, so the result depends only on unlock state and
            // current resources.
            if (!_Unlocked)
            {
                return false;
            }
            if (_requiredResources != null)
            {
                for (int i = 0; i < _requiredResources.Count; i++)
                {
                    if (!_requiredResources[i].MeetRequirement())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public bool _Crafted => _crafted;

    public DogUpgrade(string id)
    {
        _id = id;
    }

    /// <summary>
    /// With force true the checks are skipped, yet each requirement still runs TryConsume, which
    /// spends nothing when its own check fails. The result is the crafted state, not whether this
    /// call crafted: on an upgrade crafted earlier, a failing call still re-applies flags and
    /// returns true.
    /// </summary>
    public bool Craft(bool force = false)
    {
        if (force || _Craftable)
        {
            _crafted = true;
            // An upgrade built without AddRequiredResource has no resources to spend.
            if (_requiredResources != null)
            {
                for (int i = 0; i < _requiredResources.Count; i++)
                {
                    _requiredResources[i].TryConsume();
                }
            }
            // This is raised only when this call crafts; InitCraftState changes the state
            // silently.
            _OnCraftStateChanged.Invoke();
        }
        if (_Crafted && _flagValues != null)
        {
            // Every stored flag id is set to true; the effect-id key is unused, and ids unknown to
            // GameFlags are skipped.
            TPHelpers.ForEach(_flagValues, delegate(string id, string flagId)
            {
                GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag(flagId);
                if (flag != null)
                {
                    flag.value = true;
                }
            });
        }
        return _Crafted;
    }

    public void InitCraftState(bool crafted)
    {
        _crafted = crafted;
    }

    public UnityEvent _OnCraftStateChanged
    {
        get
        {
            if (_onCraftStateChanged == null)
            {
                _onCraftStateChanged = new UnityEvent();
            }
            return _onCraftStateChanged;
        }
    }

    /// <summary>
    /// Each setter returns this so calls chain, and each Add method creates its collection on first
    /// use.
    /// </summary>
    public DogUpgrade SetAffectionThreshold(int affectionThreshold)
    {
        _affectionThreshold = affectionThreshold;
        return this;
    }

    public DogUpgrade AddRequiredUpgrade(string upgradeID)
    {
        if (_requiredUpgradesIDs == null)
        {
            _requiredUpgradesIDs = new List<string>();
        }
        _requiredUpgradesIDs.Add(upgradeID);
        return this;
    }

    public DogUpgrade AddRequiredResource(ResourceRequirement resource)
    {
        if (_requiredResources == null)
        {
            _requiredResources = new List<ResourceRequirement>();
        }
        _requiredResources.Add(resource);
        return this;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if one upgrade gets the same effect id twice; the
    /// Vector2 and string overloads follow the same rule in their own maps.
    /// </summary>
    public DogUpgrade AddEffect(string effectId, float value)
    {
        if (_floatValues == null)
        {
            _floatValues = new Dictionary<string, float>();
        }
        _floatValues.Add(effectId, value);
        return this;
    }

    public DogUpgrade AddEffect(string effectId, Vector2 value)
    {
        if (_vec2Values == null)
        {
            _vec2Values = new Dictionary<string, Vector2>();
        }
        _vec2Values.Add(effectId, value);
        return this;
    }

    public DogUpgrade AddEffect(string effectId, string flagId)
    {
        if (_flagValues == null)
        {
            _flagValues = new Dictionary<string, string>();
        }
        _flagValues.Add(effectId, flagId);
        return this;
    }

    /// <summary>
    /// -1 survives only when the upgrade has no float effects at all; if the map exists but lacks
    /// the id, TryGetValue sets value to 0 and returns false, so callers should rely on the bool.
    /// </summary>
    public bool TryGetFloat(string id, out float value)
    {
        value = -1f;
        if (_floatValues == null)
        {
            return false;
        }
        return _floatValues.TryGetValue(id, out value);
    }

    public bool TryGetVec2(string id, out Vector2 value)
    {
        value = default(Vector2);
        if (_vec2Values == null)
        {
            return false;
        }
        return _vec2Values.TryGetValue(id, out value);
    }

    public bool TryGetFlagId(string id, out string value)
    {
        value = null;
        if (_flagValues == null)
        {
            return false;
        }
        return _flagValues.TryGetValue(id, out value);
    }
}
