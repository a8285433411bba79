/*
 * Singleton that holds the camp's water stocks, one DataWaterSupplies per E_WaterType, indexed by
 * the enum's integer value. On Awake it registers callbacks on six GameFlags upgrade flags that
 * raise the maximum of each type. Saved quantities are handed in through Load and only written to
 * the stocks when Init runs afterwards. It also maps an amount of water to hydration through a
 * table chosen by a difficulty modifier, and offers inspector context-menu commands that add
 * water.
 */
using System;

using UnityEngine;

public class WaterSupplies : TPSingleton<WaterSupplies> 
{
    #region References

    [SerializeField]
    protected DataWaterSupplies[] _supplies;
    [SerializeField]
    protected DataFloatToFloatTable _potableMaxValueUpgrades;
    [SerializeField]
    protected DataFloatToFloatTable _nonPotableMaxValueUpgrades;
    #endregion // References

    [SerializeField]
    [Tooltip("The index is the linked difficulty modifier value")]
    protected DataFloatToFloatTable[] _waterQuantityToHydration;

    /// <summary>
    /// Set by Load and read only by Init; it stays null until Load is called.
    /// </summary>
    protected float[] _startingValues;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        InitUpgradesFlags();
    }

    public override void Init()
    {
        base.Init();
        // This only logs; Init carries on and still writes the saved values.
        if(!TPSingleton<GameFlags>.Get(false)._IsInited)
        {
            TPDebug.LogError("GameFlags should be initialized before calling this function. Water quantity will be clamped to the non upgraded max", this);
        }
        // Needs at least two entries; extra ones are ignored, and null or a shorter array leaves
        // the stocks at their current values.
        if (null != _startingValues && 2 <= _startingValues.Length)
        {
            // Positions 0 and 1 are the same slots that GetSupplies reads for the E_WaterType
            // values 0 and 1.
            _supplies[0].Value = _startingValues[0];
            _supplies[1].Value = _startingValues[1];
        }
    }

    public void Load(float[] waterQuantities)
    {
        _startingValues = waterQuantities;
    }

    public DataWaterSupplies GetSupplies(E_WaterType waterType)
    {
        // The enum value is used directly as the array index, so the order of _supplies must
        // follow the order of E_WaterType.
        return _supplies[(int)waterType];
    }

    public void AddToSupplies(E_WaterType waterType, float offset, E_CritType critType = E_CritType.None)
    {
        DataWaterSupplies supplies = GetSupplies(waterType);
        // Goes through SetValue with the crit type, while AddToMaxSupplies writes MaxValue
        // directly.
        supplies.SetValue(supplies.Value + offset, critType);
    }

    public void AddToMaxSupplies(E_WaterType waterType, float offset)
    {
        DataWaterSupplies supplies = GetSupplies(waterType);
        supplies.MaxValue += offset;
    }

    public bool IsWaterSuppliesFull(E_WaterType waterType)
    {
        DataWaterSupplies supplies = GetSupplies(waterType);
        return supplies._IsFull;
    }

    public static string GetWaterTypeName(E_WaterType waterType)
    {
        return Localization.Get(waterType.ToString());
    }

    public static E_WaterType GetWaterTypeFromId(string waterTypeId)
    {
        try
        {
            // Spaces are removed first, so an id such as "Potable Water" parses the same as
            // "PotableWater".
            E_WaterType waterType = (E_WaterType)Enum.Parse(typeof(E_WaterType), TPHelpers.RemoveWhitespace(waterTypeId));
            return waterType;
        }
        catch (Exception)
        {
            Debug.LogError(string.Format("GetWaterTypeFromId() => id [{0}] unknown! returning by default E_WaterType.PotableWater.", waterTypeId));
            // Any parse failure, including null or an unknown name, gives E_WaterType.Error rather
            // than throwing.
            return E_WaterType.Error;
        }
    }

    public float GetHydration(float waterQuantity)
    {
        if (0 >= waterQuantity)
        {
            // Zero or negative water gives no hydration and never reads the difficulty modifier or
            // the tables.
            return 0f;
        }
        float waterRationSuccessRateModifier = 1f;
        TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.WaterRationsSuccessRate, ref waterRationSuccessRateModifier);

        // The table index is floor(modifier - 1) clamped at 0: a modifier of 1 picks table 0, 2.5
        // picks table 1, and 0.5 picks table 0 again.
        return _waterQuantityToHydration[Mathf.Max(0, Mathf.FloorToInt(waterRationSuccessRateModifier - 1))].GetFloatForValue(waterQuantity);
    }

    private void InitUpgradesFlags()
    {
        // Registered in Awake, so the upgrade callbacks are in place before Init applies saved
        // values.
        TPSingleton<GameFlags>.Get(false).AddCallbackToFlag("CAMP_ENTITY_WaterSupplies_MoreNonPotable1", OnUpgradeNonPotableMaxVal1FlagChanged);
        TPSingleton<GameFlags>.Get(false).AddCallbackToFlag("CAMP_ENTITY_WaterSupplies_MoreNonPotable2", OnUpgradeNonPotableMaxVal2FlagChanged);
        TPSingleton<GameFlags>.Get(false).AddCallbackToFlag("CAMP_ENTITY_WaterSupplies_MoreNonPotable3", OnUpgradeNonPotableMaxVal3FlagChanged);
        TPSingleton<GameFlags>.Get(false).AddCallbackToFlag("CAMP_ENTITY_WaterSupplies_MorePotable1", OnUpgradePotableMaxVal1FlagChanged);
        TPSingleton<GameFlags>.Get(false).AddCallbackToFlag("CAMP_ENTITY_WaterSupplies_MorePotable2", OnUpgradePotableMaxVal2FlagChanged);
        TPSingleton<GameFlags>.Get(false).AddCallbackToFlag("CAMP_ENTITY_WaterSupplies_MorePotable3", OnUpgradePotableMaxVal3FlagChanged);
    }

    private void OnUpgradeNonPotableMaxVal1FlagChanged(bool flagVal)
    {
        if(flagVal)
        {
            // Keys 0, 1 and 2 of each upgrade table match upgrade levels 1, 2 and 3. Each call
            // with true adds the amount again, and false never takes it back.
            AddToMaxSupplies(E_WaterType.NonPotableWater, _nonPotableMaxValueUpgrades.GetFloatForValue(0));
        }
    }

    private void OnUpgradeNonPotableMaxVal2FlagChanged(bool flagVal)
    {
        if (flagVal)
        {
            AddToMaxSupplies(E_WaterType.NonPotableWater, _nonPotableMaxValueUpgrades.GetFloatForValue(1));
        }
    }

    private void OnUpgradeNonPotableMaxVal3FlagChanged(bool flagVal)
    {
        if (flagVal)
        {
            AddToMaxSupplies(E_WaterType.NonPotableWater, _nonPotableMaxValueUpgrades.GetFloatForValue(2));
        }
    }

    private void OnUpgradePotableMaxVal1FlagChanged(bool flagVal)
    {
        if (flagVal)
        {
            AddToMaxSupplies(E_WaterType.PotableWater, _potableMaxValueUpgrades.GetFloatForValue(0));
        }
    }

    private void OnUpgradePotableMaxVal2FlagChanged(bool flagVal)
    {
        if (flagVal)
        {
            AddToMaxSupplies(E_WaterType.PotableWater, _potableMaxValueUpgrades.GetFloatForValue(1));
        }
    }

    private void OnUpgradePotableMaxVal3FlagChanged(bool flagVal)
    {
        if (flagVal)
        {
            AddToMaxSupplies(E_WaterType.PotableWater, _potableMaxValueUpgrades.GetFloatForValue(2));
        }
    }

    #region Debug
    public WaterSuppliesDebug CustomDebug;
    
    [Serializable]
    public class WaterSuppliesDebug
    {
        public float SuppliesToAdd = 1f;
    }

    /// <summary>
    /// Adds nothing beyond the base input handling.
    /// </summary>
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion

    /// <summary>
    /// Listed in the component's inspector context menu. It adds CustomDebug.SuppliesToAdd through
    /// the normal AddToSupplies path.
    /// </summary>
    [ContextMenu("Add Potable Water")]
    public void DBG_AddPotableWater()
    {
        TPDebug.Log(string.Format("--Debug Command-- Added {0} {1} to Water Supplies", CustomDebug.SuppliesToAdd, E_WaterType.PotableWater.ToString()), this);
        AddToSupplies(E_WaterType.PotableWater, CustomDebug.SuppliesToAdd);
    }
    [ContextMenu("Add Non Potable Water")]
    public void DBG_AddNonPotableWater()
    {
        TPDebug.Log(string.Format("--Debug Command-- Added {0} {1} to Water Supplies", CustomDebug.SuppliesToAdd, E_WaterType.NonPotableWater.ToString()), this);
        AddToSupplies(E_WaterType.NonPotableWater, CustomDebug.SuppliesToAdd);
    }
}
