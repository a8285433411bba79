/*
 * Defines a boolean game-state condition: each subclass supplies a raw check, and the base class
 * compares it with _needsToBeTrue so the same check can be required either true or false. Static
 * factory methods build concrete conditions with needsToBeTrue set to true; Not inverts one
 * afterwards. Once EventsType leaves None, Refresh caches the result and raises Changed only when
 * that result flips. In Dynamic mode a subclass subscribes to its own data source so that Refresh
 * runs without outside polling. Only the flag condition accepts Dynamic; the others fall back to
 * Static.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Evaluates logic conditions (like a bool value)
/// </summary>
public abstract class DataCondition
{
    /// <summary>
    /// Expected outcome of CheckCondition. IsConditionMet is true only when the raw check equals
    /// this value.
    /// </summary>
    protected bool _needsToBeTrue;

    /// <summary>
    /// Raised by Refresh with the new met-value, and only when the events type is not None and the
    /// cached value has changed.
    /// </summary>
    public event UnityAction<DataCondition, bool> Changed;
    protected E_DataConditionEventsType _eventsType;
    /// <summary>
    /// The setter goes through SetEventsType so that Dynamic requests are checked and subclasses
    /// can subscribe or unsubscribe.
    /// </summary>
    public E_DataConditionEventsType EventsType { get { return _eventsType; } set { SetEventsType(value); } }
    /// <summary>
    /// When false, a Dynamic request is downgraded to Static inside SetEventsType.
    /// </summary>
    public abstract bool _CanHaveDynamicEvents { get; }
    /// <summary>
    /// Last IsConditionMet result that Refresh compares against. It is seeded by SetEventsType and
    /// has no meaning while the events type is None.
    /// </summary>
    protected bool _lastKnownValue;

    /// <summary>
    /// Called with true when switching into Dynamic and with false for any other new type, so
    /// leaving Dynamic tears down whatever was set up.
    /// </summary>
    protected abstract void SetupEventsType(bool dynamic);
    /// <summary>
    /// Raw test before the _needsToBeTrue inversion. Subclasses return false when their subject
    /// cannot be found.
    /// </summary>
    protected abstract bool CheckCondition();
    protected abstract string GetConditionText();

    public DataCondition(bool needsToBeTrue)
    {
        _needsToBeTrue = needsToBeTrue;
    }

    /// <summary>
    /// Downgrades an unsupported Dynamic request to Static and logs it, then acts only if the type
    /// really changes. It calls SetupEventsType before storing the new type and returns this so
    /// calls can be chained after a factory.
    /// </summary>
    public DataCondition SetEventsType(E_DataConditionEventsType type)
    {
        if(!_CanHaveDynamicEvents && type == E_DataConditionEventsType.Dynamic)
        {
            type = E_DataConditionEventsType.Static;
            TPDebug.LogError(string.Format("Dynamic events not supported for {0}", GetType()));
        }

        if(type != _eventsType)
        {
            SetupEventsType(type == E_DataConditionEventsType.Dynamic);
            // Re-seeds the cache when leaving None or entering Dynamic, so the first Refresh
            // compares against a current value; without this it could raise Changed for a flip
            // that happened while nothing was watching. A Dynamic-to-Static switch keeps the old
            // cache.
            if (_eventsType == E_DataConditionEventsType.None || type == E_DataConditionEventsType.Dynamic)
                _lastKnownValue = IsConditionMet();
            _eventsType = type;
        }
        return this;
    }
    /// <summary>
    /// Example: CheckCondition returns false and _needsToBeTrue is false, so false == false gives
    /// met = true.
    /// </summary>
    public bool IsConditionMet() { return CheckCondition() == _needsToBeTrue; }
    /// <summary>
    /// Default tooltip shows only a generic met/not-met localized string, tinted green or red.
    /// GetConditionText is not used here.
    /// </summary>
    public virtual string GetTooltipText()
    {
        bool success = IsConditionMet();
        string text = Localization.Get(success ? "TOOLTIP_DataCondition_Default_Met" : "TOOLTIP_DataCondition_Default_NotMet");
        return TPHelpers.NguiFormattedColoredStringDisplay(text, success ? Color.green : Color.red);
    }

    /// <summary>
    /// Will check for changes and trigger associated callbacks if relevant
    /// </summary>
    /// <returns>"IsConditionMet"</returns>
    public bool Refresh()
    {
        // In None mode there is no cache and no event, so the condition is evaluated fresh on
        // every call.
        if (_eventsType != E_DataConditionEventsType.None)
        {
            if (_lastKnownValue != IsConditionMet())
            {
                // The cache is a bool that differed from the new result, so negating it stores the
                // new value without evaluating the condition a second time.
                _lastKnownValue = !_lastKnownValue;
                if (Changed != null)
                    Changed(this, _lastKnownValue);
            }
            // Returns the cached value, which matches IsConditionMet because it was just updated.
            return _lastKnownValue;
        }
        return IsConditionMet();
    }

    protected static CharacterEntity GetCharacter(string characterID)
    {
        CharacterEntity character;
        // The special id "CurrentActor" resolves to the dialogue popup's current actor. Any other
        // id is looked up through CharactersManager. Either path may yield null, and callers treat
        // that as a failed check.
        if (characterID == "CurrentActor")
            character = TPSingleton<Logic>.Get(false).PopupsRef.DialoguePopup._CurrentActor;
        else
            character = TPSingleton<CharactersManager>.Get(false).GetCharacter(characterID, false);
        return character;
    }

    #region Modifiers
    /// <summary>
    /// Flips the given instance rather than wrapping it. Anyone else holding the same object sees
    /// the inverted result, and applying Not twice restores the original.
    /// </summary>
    public static DataCondition Not(DataCondition condition)
    {
        condition._needsToBeTrue = !condition._needsToBeTrue;
        return condition;
    }
    public static DataCondition And(params DataCondition[] conditions)
    {
        return new DataCond_And(conditions, true);
    }
    public static DataCondition Or(params DataCondition[] conditions)
    {
        return new DataCond_Or(conditions, true);
    }
    #endregion

    #region Generic conditions
    public static DataCondition Flag(string flagId)
    {
        return new DataCond_Flag(flagId, true);
    }
    public static DataCondition CharExist(string charId)
    {
        return new DataCond_CharExist(charId, true);
    }
    /// <summary>
    /// DataCond_DayNumber compares the current day (left operand) against number using comparison,
    /// which defaults to MoreEqual.
    /// </summary>
    public static DataCondition DayNumber(int number, TPHelpers.E_GenericComparison comparison = TPHelpers.E_GenericComparison.MoreEqual)
    {
        return new DataCond_DayNumber(number, comparison, true);
    }

    public static DataCondition Item(string itemID, int quantity, TPHelpers.E_GenericComparison comparison = TPHelpers.E_GenericComparison.MoreEqual)
    {
        return new DataCond_InventoryEntry(itemID, quantity, comparison, true);
    }
    #endregion

    #region Business conditions
    public static DataCondition TributeQuantity(float ratio, TPHelpers.E_GenericComparison comparison = TPHelpers.E_GenericComparison.MoreEqual)
    {
        return new DataCond_TributeQuantity(ratio, comparison, true);
    }

    public static DataCondition TributeDayNumber(TPHelpers.E_GenericComparison comparison = TPHelpers.E_GenericComparison.MoreEqual)
    {
        return new DataCond_TributeDayNumber(comparison, true);
    }
    #endregion
}

#region Generic conditions
/// <summary>
/// Supports Dynamic events by registering OnFlagValueChanged with GameFlags, so a flag change
/// triggers Refresh and, when the result flips, Changed.
/// </summary>
public class DataCond_Flag : DataCondition
{
    protected string _flagId;

    public DataCond_Flag(string flagId, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _flagId = flagId;
    }

    public override bool _CanHaveDynamicEvents { get { return true; } }

    protected override void SetupEventsType(bool dynamic)
    {
        // Subscribe and unsubscribe must be passed the same method so that removal matches the
        // earlier add.
        if (dynamic)
            TPSingleton<GameFlags>.Get(false).AddCallbackToFlag(_flagId, OnFlagValueChanged);
        else
            TPSingleton<GameFlags>.Get(false).RemoveCallbackFromFlag(_flagId, OnFlagValueChanged);
    }

    protected override bool CheckCondition()
    {
        GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagId);
        // A flag that is not registered counts as false.
        return flag != null && flag.value;
    }

    protected override string GetConditionText()
    {
        return "Flag: " + _flagId;
    }

    /// <summary>
    /// Ignores the passed value and calls Refresh, so the _needsToBeTrue inversion and the change
    /// cache are applied the same way as for polled updates.
    /// </summary>
    protected void OnFlagValueChanged(bool value)
    {
        Refresh();
    }
}
public class DataCond_CharExist : DataCondition
{
    protected string _charId;

    public DataCond_CharExist(string charId, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _charId = charId;
    }

    public override bool _CanHaveDynamicEvents { get { return false; } }

    protected override void SetupEventsType(bool dynamic)
    {
        // No dynamic support
    }

    protected override bool CheckCondition()
    {
        CharacterEntity character = GetCharacter(_charId);
        // A dead character counts as absent. With needsToBeTrue false, the condition is met when
        // the character is missing or dead.
        return character != null && !character._IsDead;
    }

    protected override string GetConditionText()
    {
        // Debug text only. The shown tooltip path does not use it.
        return _charId + " in the crü";
    }
}
public class DataCond_DayNumber : DataCondition
{
    protected int _number;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_DayNumber(int number, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _number = number;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents { get { return false; } }

    protected override void SetupEventsType(bool dynamic)
    {
        // No dynamic support
    }

    protected override bool CheckCondition()
    {
        return TPHelpers.GenericComparison(TPSingleton<DayManager>.Get(false)._DayNumber, _number, _comparison);
    }

    protected override string GetConditionText()
    {
        return string.Format("Day {0} {1}", TPHelpers.ToText(_comparison), _number);
    }
}

/// <summary>
/// Compares one of a character's state values with a threshold. The threshold is passed as an int
/// and stored as a float.
/// </summary>
public class DataCond_CharState : DataCondition
{
    protected string _charId;
    protected string _stateId;
    protected float _number;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_CharState(string charId, string stateId, int number, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _charId = charId;
        _stateId = stateId;
        _number = number;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents { get { return false; } }

    protected override void SetupEventsType(bool dynamic)
    {
        // No dynamic support for now
    }

    protected override bool CheckCondition()
    {
        CharacterEntity character = GetCharacter(_charId);
        // These early returns give false before the inversion, so a negated condition is met when
        // the character is missing or dead.
        if (character == null || character._IsDead)
            return false;

        float stateValue = character.GetStateValueFromId(_stateId);
        // A state value of -1 is treated as having no value, and the check fails whatever the
        // comparison is.
        if (stateValue == -1)
            return false;

        return TPHelpers.GenericComparison(stateValue, _number, _comparison);
    }

    protected override string GetConditionText()
    {
        return string.Format("{0}:{1} {2} {3}", _charId, _stateId, TPHelpers.ToText(_comparison), _number);
    }
}
public class DataCond_CharSkill : DataCondition
{
    protected string _charId;
    protected string _skillId;
    protected float _number;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_CharSkill(string charId, string skillId, int number, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _charId = charId;
        _skillId = skillId;
        _number = number;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents { get { return false; } }

    protected override void SetupEventsType(bool dynamic)
    {
        // No dynamic support for now
    }

    protected override bool CheckCondition()
    {
        CharacterEntity character = GetCharacter(_charId);
        if (character == null || character._IsDead)
            return false;

        // Uses GetSkillModifiedValue with the given flags. A result of -1 fails the check just as
        // in the state condition.
        float skillValue = character.GetSkillModifiedValue(_skillId, false, true);
        if (skillValue == -1)
            return false;

        return TPHelpers.GenericComparison(skillValue, _number, _comparison);
    }

    protected override string GetConditionText()
    {
        return string.Format("{0}:{1} {2} {3}", _charId, _skillId, TPHelpers.ToText(_comparison), _number);
    }
}
#endregion
