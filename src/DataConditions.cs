/*
 * Concrete DataCondition subclasses that each test one piece of game state (character opinion and
 * relationship, traits, inventory, fire intensity, water, shelter slots, animosity, DLC, tribute),
 * And/Or composites that combine child conditions, and DataConditionList, which requires all of
 * its conditions to hold. Each subclass supplies CheckCondition for the test itself,
 * GetConditionText for a plain-text description, and _CanHaveDynamicEvents plus SetupEventsType to
 * say whether and how it subscribes to change notifications. Only the inventory condition and the
 * two composites subscribe to anything; their handlers call the inherited Refresh so the condition
 * is re-evaluated. DataConditionList keeps the last known combined result and raises its own
 * Changed only when that result flips, and only after SetEventsType has moved it off None.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// Checks a character's opinion on another character
/// </summary>
public class DataCond_CharOpinionOnOther : DataCondition
{
    /// <summary>
    /// Character ids are resolved through GetCharacter on every check, so the condition always
    /// reads the current character rather than a stored reference.
    /// </summary>
    protected string _charId;
    protected string _otherId;
    protected float _number;
    protected TPHelpers.E_GenericComparison _comparison;

    /// <summary>
    /// The threshold arrives as an int but is stored in a float field, so thresholds are whole
    /// numbers compared against a float opinion value.
    /// </summary>
    public DataCond_CharOpinionOnOther(string charId, string otherId, int number, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _charId = charId;
        _otherId = otherId;
        _number = number;
        _comparison = comparison;
    }

    /// <summary>
    /// No subscription exists for opinion changes, so a DataConditionList holding this condition
    /// cannot be switched to Dynamic and is downgraded to Static.
    /// </summary>
    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        
    }

    protected override bool CheckCondition()
    {
        CharacterEntity character = GetCharacter(_charId);
        // A missing or dead character fails the check before any comparison, so even a "less than"
        // test is false for a dead character.
        if (character == null || character._IsDead)
            return false;

        float opinionValue = character.GetOpinionValue(_otherId);
        // The code treats -101 from GetOpinionValue as a value that fails the check instead of
        // being compared.
        if (opinionValue == -101f)
            return false;

        // The live opinion is passed first and the threshold second; for example, opinion 30 with
        // threshold 20 and MoreEqual gives true.
        return TPHelpers.GenericComparison(opinionValue, _number, _comparison);
    }

    protected override string GetConditionText()
    {
        // Uses raw ids rather than localized names; the inherited tooltip handling is what players
        // would see.
        return String.Format("{0} opinion of {1} {2} {3}", _charId, _otherId, _comparison.ToText(), _number);
    }
}


/// <summary>
/// Checks a character's relationship level with another character (sum of all personalities)
/// </summary>
public class DataCond_CharsRelationship : DataCondition
{
    protected string _charId;
    protected string _otherId;
    protected float _number;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_CharsRelationship(string charId, string otherId, int number, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _charId = charId;
        _otherId = otherId;
        _number = number;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        
    }

    protected override bool CheckCondition()
    { 
        CharacterEntity character1 = GetCharacter(_charId);
        CharacterEntity character2 = GetCharacter(_otherId);

        // Both characters must exist and be alive; if either is missing or dead, the check fails.
        if (character1 == null || character1._IsDead || character2 == null || character2._IsDead)
            return false;

        float totalRelationshipScore;
        // The static GetTotalRelationshipScore takes a list, so the pair is wrapped in a
        // two-element list, with the first character before the second.
        var characters = new List<CharacterEntity>();
        characters.Add(character1);
        characters.Add(character2);

        totalRelationshipScore = CharacterEntity.GetTotalRelationshipScore(characters);

        // The same -101 value checked in the opinion condition also causes the relationship check
        // to fail here instead of being compared.
        if (totalRelationshipScore == -101)
            return false;

        return TPHelpers.GenericComparison(totalRelationshipScore, _number, _comparison);
    }

    protected override string GetConditionText()
    {
        return String.Format("{0} and {1} relationship {2} {3}", _charId, _otherId, _comparison.ToText(), _number);
    }
}


/// <summary>
/// Checks if a delivered character has a specific trait
/// </summary>
public class DataCond_HasTrait : DataCondition
{
    protected string _charId;
    protected string _traitID;

    public DataCond_HasTrait(string charId, string traitID, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _charId = charId;
        _traitID = traitID;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        
    }

    protected override bool CheckCondition()
    {
        CharacterEntity character = GetCharacter(_charId);

        if (character == null || character._IsDead)
            return false;

        // The trait is present only if GetTrait returns a non-null result for this id on a living
        // character.
        if (character._TraitsManager.GetTrait(_traitID) == null)
            return false;

        return true;
    }

    protected override string GetConditionText()
    {
        return String.Format("{0} has trait \"{1}\"", _charId, _traitID);
    }
}

/// <summary>
/// Checks quantity of an entry in the user inventory
/// </summary>
public class DataCond_InventoryEntry : DataCondition
{
    protected string _itemId;
    protected int _number;
    protected TPHelpers.E_GenericComparison _comparison;

    /// <summary>
    /// MoreEqual is the default comparison, and it is also the only comparison that gets the
    /// localized resource tooltip below.
    /// </summary>
    public DataCond_InventoryEntry(string itemId, int number, TPHelpers.E_GenericComparison comparison = TPHelpers.E_GenericComparison.MoreEqual, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _itemId = itemId;
        _number = number;
        _comparison = comparison;
    }

    /// <summary>
    /// This is the one leaf condition that can drive dynamic updates, because it listens to the
    /// inventory's change event.
    /// </summary>
    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return true;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        // The same method reference is passed to AddListener and RemoveListener, which is what
        // lets RemoveListener find and detach the earlier subscription.
        if (dynamic)
            Inventory.Get()._OnInventoryChanged.AddListener(OnInventoryChanged);
        else
            Inventory.Get()._OnInventoryChanged.RemoveListener(OnInventoryChanged);
    }

    public override string GetTooltipText()
    {
        // For MoreEqual, the tooltip is localized with the required amount and item name, and is
        // coloured green when met and red otherwise; any other comparison falls back to the base
        // tooltip.
        if (_comparison == TPHelpers.E_GenericComparison.MoreEqual)
        {
            return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Format("TOOLTIP_DataCondition_Resources", _number, DataLookup.GetItem(_itemId)._Name), IsConditionMet() ? Color.green : Color.red);
        }

        return base.GetTooltipText();
    }

    protected override bool CheckCondition()
    {
        // The inventory is queried on every evaluation; for example, 12 items with _number 10 and
        // MoreEqual gives true.
        return TPHelpers.GenericComparison(Inventory.Get().GetItemQuantity(_itemId), _number, _comparison);
    }

    protected override string GetConditionText()
    {
        return String.Format("{0} quantity {1} {2}", _itemId, _comparison.ToText(), _number);
    }

    /// <summary>
    /// Both arguments are ignored, so a change to any item, including unrelated ones, triggers a
    /// full Refresh of this condition.
    /// </summary>
    protected void OnInventoryChanged(DataInventoryEntry entry, int offset)
    {
        Refresh();
    }
}

/// <summary>
/// Checks the FireIntensityManager
/// </summary>
public class DataCond_FireIntensity : DataCondition
{
    protected float _intensity;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_FireIntensity(float intensity, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _intensity = intensity;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            // The fire value is polled and not subscribed to, so a change is only noticed when
            // something else asks this condition to re-evaluate.
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        
    }

    public override string GetTooltipText()
    {
        // Same tooltip pattern as the inventory condition: a localized, coloured text only for
        // MoreEqual.
        if (_comparison == TPHelpers.E_GenericComparison.MoreEqual)
        {
            return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Format("TOOLTIP_DataCondition_FireIntensity", _intensity), IsConditionMet() ? Color.green : Color.red);
        }

        return base.GetTooltipText();
    }

    protected override bool CheckCondition()
    {
        // Reads the manager's current Value each time; the live value comes first and the
        // threshold second.
        return TPHelpers.GenericComparison(FireIntensityManager.Get().Value, _intensity, _comparison);
    }

    protected override string GetConditionText()
    {
        return String.Format("fire intensity {0} {1}", _comparison.ToText(), _intensity);
    }
}

/// <summary>
/// Checks a sopecific water supplies
/// </summary>
public class DataCond_WaterQuantity : DataCondition
{
    protected E_WaterType _type;
    protected float _quantity;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_WaterQuantity(E_WaterType type, float quantity, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _type = type;
        _quantity = quantity;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        
    }

    public override string GetTooltipText()
    {
        if (_comparison == TPHelpers.E_GenericComparison.MoreEqual)
        {
            // Reuses the generic resources tooltip key, using the water type's display name in
            // place of an item name.
            return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Format("TOOLTIP_DataCondition_Resources", _quantity, WaterSupplies.GetWaterTypeName(_type)), IsConditionMet() ? Color.green : Color.red);
        }

        return base.GetTooltipText();
    }

    protected override bool CheckCondition()
    {
        // Reads the supply for the chosen water type through its Value property on each check.
        return TPHelpers.GenericComparison(WaterSupplies.Get().GetSupplies(_type).Value, _quantity, _comparison);
    }

    protected override string GetConditionText()
    {
        // The enum name is used as-is in the description, not the localized water type name.
        return String.Format("{0} quantity {1} {2}", _type.ToString(), _comparison.ToText(), _quantity);
    }
}

/// <summary>
/// Checks available character slots (character max nb - character currently alive) in the shelter
/// </summary>
public class DataCond_AvailableCharSlots : DataCondition
{
    protected TPHelpers.E_GenericComparison _comparison;
    //the value to compare with the available char slots count
    protected int _valueToCompare;

    public DataCond_AvailableCharSlots(int valueToCompare, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _comparison = comparison;
        _valueToCompare = valueToCompare;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
        
    }

    public override string GetTooltipText()
    {
        if (_comparison == TPHelpers.E_GenericComparison.MoreEqual)
        {
            return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Format("TOOLTIP_DataCondition_AvailableSlot", _valueToCompare), IsConditionMet() ? Color.green : Color.red);
        }

        return base.GetTooltipText();
    }

    protected override bool CheckCondition()
    {
        // Available slots are the maximum minus the living count; for example, a maximum of 8 with
        // 6 alive gives 2, and 2 MoreEqual 1 is true.
        return TPHelpers.GenericComparison(CharactersManager.Get()._MaxNbCharacters - CharactersManager.Get()._NbCharactersAlive,  _valueToCompare, _comparison);
    }

    protected override string GetConditionText()
    {
        // The description mentions room in the shelter, but it only reflects the slot arithmetic
        // done in CheckCondition.
        return String.Format("Enough room in Shelter: available character slots {0} {1}", _comparison.ToText(), _valueToCompare);
    }
}

/// <summary>
/// Checks Animosity value
/// </summary>
public class DataCond_Animosity : DataCondition
{
    protected TPHelpers.E_GenericComparison _comparison;
    //the value to compare with the animosity
    protected float _valueToCompare;

    public DataCond_Animosity(float valueToCompare, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _comparison = comparison;
        _valueToCompare = valueToCompare;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {

    }

    protected override bool CheckCondition()
    {
        // Animosity is read from the Logic singleton's _Animosity.Value at evaluation time.
        return TPHelpers.GenericComparison(Logic.Get()._Animosity.Value, _valueToCompare, _comparison);
    }

    protected override string GetConditionText()
    {
        return String.Format("Animosity {0} {1}", _comparison.ToText(), _valueToCompare);
    }
}

/// <summary>
/// Checks if a DLC is activated
/// </summary>
public class DataCond_DlcActivated : DataCondition
{
    protected string _dlcId;

    public DataCond_DlcActivated(string dlcId, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _dlcId = dlcId;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
    }

    protected override bool CheckCondition()
    {
        // The result comes from DlcManager.HasDlc alone; this condition adds no caching or events.
        return DlcManager.HasDlc(_dlcId);
    }

    protected override string GetConditionText()
    {
        return String.Format("DLC with id \"{0}\" activated", _dlcId);
    }
}


/// <summary>
/// Checks resource tribute quantity - aka "Did the player gave this tribute for this question?"
/// </summary>
public class DataCond_TributeQuantity : DataCondition
{
    /// <summary>
    /// This is a multiplier given to GetCurrentTributeQuantity, so the required amount scales with
    /// the current tribute rather than being a fixed number.
    /// </summary>
    protected float _ratio;
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_TributeQuantity(float ratio, TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _ratio = ratio;
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
    }

    public override string GetTooltipText()
    {
        if (_comparison == TPHelpers.E_GenericComparison.MoreEqual)
        {
            // The tooltip shows the scaled required quantity and the tribute resource's name,
            // coloured by the live result.
            return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Format("TOOLTIP_DataCondition_Resources", DayManager.Get()._TributeManager.GetCurrentTributeQuantity(_ratio), DayManager.Get()._TributeManager.GetCurrentTributeResourceName()), IsConditionMet() ? Color.green : Color.red);
        }

        return base.GetTooltipText();
    }

    protected override bool CheckCondition()
    {
        // When the current tribute is flagged _Default, the condition fails without looking at any
        // resource.
        if (DayManager.Get()._TributeManager._CurrentTribute._Default)
            return false;

        string itemId = DayManager.Get()._TributeManager._CurrentTribute.Resource;

        // The tribute resource id is first tried as an inventory item; if no item matches, it is
        // tried as a water type; if neither matches, the check falls through to false.
        DataItem dataItem = DataLookup.GetItem(itemId);
        if (dataItem != null)
        {
            // The scaled requirement is cast to int, so any fractional part is truncated before
            // the inventory quantity is compared.
            return TPHelpers.GenericComparison(Inventory.Get().GetItemQuantity(itemId), (int) DayManager.Get()._TributeManager.GetCurrentTributeQuantity(_ratio), _comparison);
        }
        else
        { 
            E_WaterType waterType = WaterSupplies.GetWaterTypeFromId(itemId);
            if (waterType != E_WaterType.Error)
            {
                // Water supplies are compared against the same truncated requirement as inventory
                // items.
                return TPHelpers.GenericComparison(WaterSupplies.Get().GetSupplies(waterType).Value, (int)DayManager.Get()._TributeManager.GetCurrentTributeQuantity(_ratio), _comparison);
            }
        }

        return false;
        
    }

    protected override string GetConditionText()
    {
        // Unlike the check itself, this description shows the scaled quantity without the int
        // cast.
        return String.Format("{0} quantity {1} {2}", DayManager.Get()._TributeManager._CurrentTribute.Resource, _comparison.ToText(), DayManager.Get()._TributeManager.GetCurrentTributeQuantity(_ratio));
    }
}

/// <summary>
/// Checks current day number for tribute - aka "For which day was the tribute asked?"
/// </summary>
public class DataCond_TributeDayNumber : DataCondition
{
    protected TPHelpers.E_GenericComparison _comparison;

    public DataCond_TributeDayNumber(TPHelpers.E_GenericComparison comparison, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _comparison = comparison;
    }

    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return false;
        }
    }

    protected override void SetupEventsType(bool dynamic)
    {
    }

    protected override bool CheckCondition()
    {
        // A _Default tribute fails the check here as well, so day comparisons only apply to a real
        // tribute.
        if (DayManager.Get()._TributeManager._CurrentTribute._Default)
            return false;

        // Today's day number is compared with the tribute's day; for example, day 6 MoreEqual
        // tribute day 5 gives true.
        return TPHelpers.GenericComparison(DayManager.Get()._DayNumber, DayManager.Get()._TributeManager._CurrentTribute.DayNumber, _comparison);
    }

    protected override string GetConditionText()
    {
        return String.Format("Day {0} {1}", _comparison.ToText(), DayManager.Get()._TributeManager._CurrentTribute.DayNumber);
    }
}


/// <summary>
/// Checks when all underlying conditions are met (with "&" operator)
/// </summary>

public class DataCond_And : DataCondition
{
	/// <summary>
	/// The composite drives its children: SetupEventsType changes each child's events type and
	/// subscription, so children should not be shared with another owner that sets them
	/// differently.
	/// </summary>
	protected DataCondition[] _conditions;

	public DataCond_And(DataCondition[] conditions, bool needsToBeTrue = true) : base(needsToBeTrue)
	{
		_conditions = conditions;
	}
    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Switching to dynamic puts every child into Dynamic and subscribes to its Changed; switching
    /// away sets every child to None rather than Static, and unsubscribes.
    /// </summary>
    protected override void SetupEventsType(bool dynamic)
    {
        for(int i = 0; i < _conditions.Length; i++)
        {
            if (dynamic)
            { 
                _conditions[i].SetEventsType(E_DataConditionEventsType.Dynamic);
                _conditions[i].Changed += OnConditionChanged;
            }
            else
            {
                _conditions[i].SetEventsType(E_DataConditionEventsType.None);
                _conditions[i].Changed -= OnConditionChanged;
            }
        }
    }

    protected override bool CheckCondition()
	{
        // A null or empty set counts as met.
        if (_conditions == null || _conditions.Length <= 0)
            return true;

        for (int i = 0; i < _conditions.Length; i++)
		{
			// Evaluation stops at the first unmet child, so later children are not evaluated in
			// that pass.
			if(!_conditions[i].IsConditionMet())
			{
				return false;
			}
		}
		return true;
	}

    /// <summary>
    /// Built from each child's tooltip text rather than its condition text; parentheses are added
    /// only with two or more children, giving "(A &amp; B)" for two and just "A" for one.
    /// </summary>
    protected override string GetConditionText()
    {
        if (_conditions == null || _conditions.Length <= 0)
            return "true";
        
        StringBuilder builder = new StringBuilder();

        if (_conditions.Length >= 2)
            builder.Append("(");

        builder.Append(_conditions[0].GetTooltipText());

        for (int i = 1; i < _conditions.Length; i++)
            builder.AppendFormat(" & {0}", _conditions[i].GetTooltipText());

        if (_conditions.Length >= 2)
            builder.Append(")");

        return builder.ToString();
    }

    /// <summary>
    /// The sender and new value are ignored; Refresh re-evaluates the whole conjunction, since one
    /// child turning true does not mean all are true.
    /// </summary>
    protected void OnConditionChanged(DataCondition sender, bool value)
	{
		Refresh();
	}
}

/// <summary>
/// Checks when one of the underlying conditions is met (with "|" operator)
/// </summary>
public class DataCond_Or : DataCondition
{
    protected DataCondition[] _conditions;

    public DataCond_Or(DataCondition[] conditions, bool needsToBeTrue = true) : base(needsToBeTrue)
    {
        _conditions = conditions;
    }
    public override bool _CanHaveDynamicEvents
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Mirrors the And composite: children are made Dynamic and subscribed, or set to None and
    /// unsubscribed.
    /// </summary>
    protected override void SetupEventsType(bool dynamic)
    {
        for (int i = 0; i < _conditions.Length; i++)
        {
            if (dynamic)
            {
                _conditions[i].SetEventsType(E_DataConditionEventsType.Dynamic);
                _conditions[i].Changed += OnConditionChanged;
            }
            else
            {
                _conditions[i].SetEventsType(E_DataConditionEventsType.None);
                _conditions[i].Changed -= OnConditionChanged;
            }
        }
    }

    protected override bool CheckCondition()
    {
        // An empty or null set counts as met here too, unlike a plain logical OR of nothing.
        if (_conditions == null || _conditions.Length <= 0)
            return true;

        for (int i = 0; i < _conditions.Length; i++)
        {
            // Returns as soon as any child is met, so later children are not evaluated in that
            // pass.
            if (_conditions[i].IsConditionMet())
            {
                return true;
            }
        }

        return false;
    }

    protected override string GetConditionText()
    {
        if (_conditions == null || _conditions.Length <= 0)
            return "true";

        StringBuilder builder = new StringBuilder();

        if (_conditions.Length >= 2)
            builder.Append("(");

        builder.Append(_conditions[0].GetTooltipText());

        // Same layout as the And text with " | " as the separator, for example "(A | B)".
        for (int i = 1; i < _conditions.Length; i++)
            builder.AppendFormat(" | {0}", _conditions[i].GetTooltipText());

        if (_conditions.Length >= 2)
            builder.Append(")");

        return builder.ToString();
    }

    protected void OnConditionChanged(DataCondition sender, bool value)
    {
        Refresh();
    }
}

/// <summary>
/// Manages a list of DataCondition
/// </summary>
public class DataConditionList
{
    /// <summary>
    /// A private copy of the non-null conditions passed in; the caller's list or array is not kept.
    /// </summary>
    protected readonly List<DataCondition> _conditions;
    /// <summary>
    /// Starts at the enum's default value until SetEventsType is called; the value is stored only
    /// after each child has been switched.
    /// </summary>
    protected E_DataConditionEventsType _eventsType;
    /// <summary>
    /// The cached combined result that Refresh_Internal compares against, so Changed fires only on
    /// a real change.
    /// </summary>
    protected bool _lastKnownValue;
    /// <summary>
    /// The AND of every member's _CanHaveDynamicEvents, so a single condition without event support
    /// makes the whole list Static-only.
    /// </summary>
    protected readonly bool _canHaveDynamicEvents;

    public DataConditionList(List<DataCondition> conditions)
    {
        _conditions = new List<DataCondition>();
        _canHaveDynamicEvents = true;
        // Null entries are skipped and do not affect _canHaveDynamicEvents.
        for(int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i] != null)
            {
                _conditions.Add(conditions[i]);
                _canHaveDynamicEvents &= conditions[i]._CanHaveDynamicEvents;
            }
        }
    }

    public DataConditionList(params DataCondition[] conditions)
    {
        _conditions = new List<DataCondition>();
        _canHaveDynamicEvents = true;
        // Same filtering as the list constructor, for callers passing conditions directly or as an
        // array.
        for (int i = 0; i < conditions.Length; i++)
        {
            if (conditions[i] != null)
            {
                _conditions.Add(conditions[i]);
                _canHaveDynamicEvents &= conditions[i]._CanHaveDynamicEvents;
            }
        }
    }

    public DataConditionList SetEventsType(E_DataConditionEventsType type)
    {
        // Asking for Dynamic when any member cannot support it logs an error and falls back to
        // Static instead of failing.
        if(_CanHaveDynamicEvents == false && type == E_DataConditionEventsType.Dynamic)
        {
            TPDebug.LogError("Cannot set events type to Dynamic - a DataCondition inside does not support Dynamic events");
            type = E_DataConditionEventsType.Static;
        }

        // Setting the type already in effect does nothing, so children are not subscribed twice.
        if(type != _eventsType)
        {
            for(int i = 0; i < _conditions.Count; i++)
            {
                if (type == E_DataConditionEventsType.Dynamic)
                {
                    // Every non-Dynamic type unsubscribes, so the list only reacts to child
                    // changes while it is Dynamic.
                    _conditions[i].Changed += OnConditionChanged;
                }
                else
                {
                    _conditions[i].Changed -= OnConditionChanged;
                }

                _conditions[i].SetEventsType(type);
            }

            // The baseline is re-sampled when leaving None or entering Dynamic, so the next
            // Refresh_Internal compares against current state instead of a stale value; going from
            // Dynamic to Static keeps the old baseline.
            if (_eventsType == E_DataConditionEventsType.None || type == E_DataConditionEventsType.Dynamic)
            {
                _lastKnownValue = AreConditionsMet();
            }

            _eventsType = type;
        }

        // Returns the list itself so construction and SetEventsType can be chained.
        return this;
    }


    /// <summary>
    /// Not raised if EventsType==None
    /// </summary>
    public event UnityEngine.Events.UnityAction<DataConditionList, ChangedEventArgs> Changed;

    public bool _CanHaveDynamicEvents { get { return _canHaveDynamicEvents; } }
    /// <summary>
    /// The setter goes through SetEventsType, so assigning Dynamic gets the same validation and
    /// downgrade.
    /// </summary>
    public E_DataConditionEventsType EventsType { get { return _eventsType; } set { SetEventsType(value); } }
    public int _ConditionsCount { get { return _conditions != null ? _conditions.Count : 0; } }


    //---

    public bool AreConditionsMet()
    {
        if (_conditions == null)
            return true;

        for (int i = 0; i < _conditions.Count; i++)
        {
            // Every condition must be met, and evaluation stops at the first failure; an empty
            // list is therefore met.
            if (!_conditions[i].IsConditionMet())
                return false;
        }

        return true;
    }

    public string GetTooltipText()
    {
        // An empty list yields null rather than an empty string, so callers can tell that there is
        // nothing to show.
        string str = null;
        if (_ConditionsCount > 0)
        {
            str = Localization.Get("TOOLTIP_DataCondition_Title");
            foreach(var condition in _conditions)
            {
                // Each condition adds a new line after the localized title, prefixed with a
                // bullet, for example title, then "\n• A", then "\n• B".
                str = string.Format("{0}\n• {1}", str, condition.GetTooltipText());
            }
        }

        return str;
    }

    /// <summary>
    /// Re-evaluate the whole range of conditions. If different from previous value, raises Changed and returns new value.
    /// </summary>
    public bool Refresh()
    {
        // With None, nothing is cached and no event is raised; the live result is simply returned.
        if (_eventsType == E_DataConditionEventsType.None)
        {
            return AreConditionsMet();
        }
        else
        {
            return Refresh_Internal(null);
        }
    }

    protected bool Refresh_Internal(DataCondition sender = null)
    {
        // The cached value is updated only on a mismatch, and because it is a bool, negating it
        // gives the new result; Changed is raised only on that flip.
        if(_lastKnownValue != AreConditionsMet())
        {
            _lastKnownValue = !_lastKnownValue;
            if (Changed != null)
            {
                // The sender is null when Refresh is called directly, and it is the changed child
                // when the call comes from a child event.
                Changed(this, new ChangedEventArgs(_lastKnownValue, sender));
            }
        }

        return _lastKnownValue;
    }

    protected void OnConditionChanged(DataCondition sender, bool value)
    {
        // The child's own value is ignored because one child changing does not mean the list
        // changed; for example, if A turns true while B stays false, no event is raised.
        Refresh_Internal(sender);
    }

    /// <summary>
    /// Carries the list's new combined value and the child condition that triggered the
    /// re-evaluation, if there was one.
    /// </summary>
    public class ChangedEventArgs: EventArgs
    {
        public readonly bool Value;
        public readonly DataCondition Condition;
        public ChangedEventArgs(bool value, DataCondition condition)
        {
            Value = value;
            Condition = condition;
        }
    }
}
