/*
 * Supplies tribute data: a fixed table of scheduled tributes looked up by position, and a
 * generator for further tributes. The generator keeps only the resources whose unlock condition is
 * met and picks one at random. It scales the quantity linearly with the tribute index and the
 * difficulty multiplier, then schedules the tribute on a given day or a difficulty-adjusted
 * interval after the previous one. Both lookups return a default tribute rather than throwing when
 * nothing fits. Difficulty values are read from the Logic singleton on each call, so that
 * singleton must exist whenever tributes are generated.
 */
using System.Collections.Generic;
using UnityEngine;

// This class manages the tributes' related data
public static class DataTribute
{
    // Constants
    private static int __DAYNUMBER_INCREMENT
    {
        // Recomputed on every access, so a difficulty change affects the next generated tribute
        // without any cached state.
        get
        {
            // Starts at 7 days and may be rewritten by the difficulty manager through the ref
            // argument; the result is floored, so 6.9 becomes 6.
            float interval = 7f;
            TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.TributesInterval, ref interval);
            return Mathf.FloorToInt(interval);
        }
    }
    /// <summary>
    /// Base quantity is slope times (index + 1) plus intercept, so index 0 gives 10 and index 9
    /// gives 55 before any multipliers.
    /// </summary>
    private const float __QUANTITY_SLOPE = 5f;
    private const float __QUANTITY_YINTERCEPT = 5f;

    // Static variables
    private static TributeManager.Tribute[] _tributes = new TributeManager.Tribute[]
    {
        // First batch
        new TributeManager.Tribute(7, "Wood", 10),
        new TributeManager.Tribute(14, E_WaterType.PotableWater.ToString(), 8),
        new TributeManager.Tribute(21, "Wood", 30),
        new TributeManager.Tribute(28, "Fresh Fruits", 30),
        new TributeManager.Tribute(35, "Wood", 40),
        // Second batch
        new TributeManager.Tribute(42, "Raw Meat", 20),
        new TributeManager.Tribute(49, "Rope", 30),
        new TributeManager.Tribute(56, "Raw Fish", 20),
        new TributeManager.Tribute(63, "Stone", 20),
        new TributeManager.Tribute(70, "Rope", 40),
        new TributeManager.Tribute(77, "Iron", 20),
        new TributeManager.Tribute(84, "Dried Meal", 30),
        new TributeManager.Tribute(91, "Beer", 30),
        new TributeManager.Tribute(98, "Wood", 60),
        new TributeManager.Tribute(105, "Stone", 30),
        new TributeManager.Tribute(112, "Fresh Fruits", 60),
        new TributeManager.Tribute(119, "Raw Meat", 40),
        new TributeManager.Tribute(126, "Rope", 50),
        new TributeManager.Tribute(133, "Wood", 80),
        new TributeManager.Tribute(140, "Stone", 40),
        // Third batch
        new TributeManager.Tribute(150, "Rope", 70),
        new TributeManager.Tribute(160, "Wood", 100),
        new TributeManager.Tribute(170, "Stone", 60),
        new TributeManager.Tribute(180, "Rope", 70),
        new TributeManager.Tribute(190, "Wood", 100),
        new TributeManager.Tribute(200, "Stone", 60)
    };

    /// <summary>
    /// Multiplier here scales the generated quantity, not the chance of being picked; entries with
    /// a DayNumber condition become eligible only once that condition is met.
    /// </summary>
    private static TributeManager.ResourceInfo[] _resourcesInfos = new TributeManager.ResourceInfo[]
    {
        new TributeManager.ResourceInfo("Wood", 1f),
        new TributeManager.ResourceInfo("Fresh Fruits", 1.5f),

        // At Day 7
        new TributeManager.ResourceInfo("Raw Meat", 0.5f, DataCondition.DayNumber(7)),
        new TributeManager.ResourceInfo("Raw Fish", 0.5f, DataCondition.DayNumber(7)),
        new TributeManager.ResourceInfo("Stone", 0.3f, DataCondition.DayNumber(7)),
        new TributeManager.ResourceInfo("Iron", 0.1f, DataCondition.DayNumber(7)),

        // At Day 14
        new TributeManager.ResourceInfo("Hemp", 1.8f, DataCondition.DayNumber(14)),
        new TributeManager.ResourceInfo("Healing Plants", 0.8f, DataCondition.DayNumber(14)),
        new TributeManager.ResourceInfo("Arrows", 0.7f, DataCondition.DayNumber(14)),
        new TributeManager.ResourceInfo("Fish Bait", 0.8f, DataCondition.DayNumber(14)),
        new TributeManager.ResourceInfo("Traps", 0.2f, DataCondition.DayNumber(14)),
        new TributeManager.ResourceInfo("Seeds", 1.8f, DataCondition.DayNumber(14)),

        // At Day 21
        new TributeManager.ResourceInfo("Rope", 0.6f, DataCondition.DayNumber(21)),
        new TributeManager.ResourceInfo("Rotten Food", 1.2f, DataCondition.DayNumber(21)),
        new TributeManager.ResourceInfo("Dried Meal", 0.4f, DataCondition.DayNumber(21)),

        // At Day 28
        new TributeManager.ResourceInfo("Pelts", 0.5f, DataCondition.DayNumber(28)),
        new TributeManager.ResourceInfo("Bones", 0.4f, DataCondition.DayNumber(28)),
        new TributeManager.ResourceInfo("Salt", 0.6f, DataCondition.DayNumber(28)),
        new TributeManager.ResourceInfo("Leather Bottle", 0.3f, DataCondition.DayNumber(28)),
        new TributeManager.ResourceInfo("Wheat", 1f, DataCondition.DayNumber(28)),

        // At Day 35
        new TributeManager.ResourceInfo("Wool", 1f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Milk", 0.6f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Fabric", 0.6f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Raw Vegetables", 0.6f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Cheese", 0.4f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Beer", 0.4f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Bandage", 0.3f, DataCondition.DayNumber(35)),
        new TributeManager.ResourceInfo("Cure Potion", 0.3f, DataCondition.DayNumber(35)),
    };

    
    /// <summary>
    /// Get a tribute at the given index from the tribute list
    /// </summary>
    /// <param name="index">the index of the tribute to get</param>
    public static TributeManager.Tribute GetTribute(int index)
    {
        // Any index outside the table, including one past the last scheduled entry, yields the
        // default value instead of throwing.
        if (index < 0 || index >= _tributes.Length)
        {
            return default(TributeManager.Tribute);
        }
        return _tributes[index];
    }

    /// <summary>
    /// Generate a new tribute, considering its positions and the previous tribute
    /// </summary>
    /// <param name="index">The index of the tribute</param>
    /// <param name="previousTribute">The tribute that was previously giving</param>
    /// <param name="dayNumber">A day to use for generating the day it comes in. if the day is at 0, it will use the previous tribute's day with the default increment</param>
    public static TributeManager.Tribute GenerateTribute(int index, TributeManager.Tribute previousTribute, int dayNumber = 0)
    {
        // Collects indices of eligible resources; a null condition means the resource is always
        // available.
        List<int> potentialResourceIndices = new List<int>();
        for (int i = 0; i < _resourcesInfos.Length; i++)
        {
            if (_resourcesInfos[i].Condition == null || _resourcesInfos[i].Condition.IsConditionMet())
            {
                potentialResourceIndices.Add(i);
            }
        }

        // With no eligible resource, the default value is returned rather than a tribute with an
        // empty resource.
        if (potentialResourceIndices.Count == 0)
        {
            return default(TributeManager.Tribute);
        }

        // Every eligible resource has the same chance of being picked, whatever its multiplier.
        TributeManager.ResourceInfo resourceInfo = _resourcesInfos[TPHelpers.RandomElement<int>(potentialResourceIndices)];
        // Starts at 1, so a difficulty that sets no modifier leaves the quantity unchanged.
        float quantityMultiplier = 1f;
        TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.TributeQuantityMultiplier, ref quantityMultiplier);

        // For index 4 with Fresh Fruits (1.5) and a multiplier of 1: 1.5 * (5 * 5 + 5) = 45. A
        // result ending in exactly .5 is rounded to the nearest even integer.
        int quantity = Mathf.RoundToInt(quantityMultiplier * resourceInfo.Multiplier * (__QUANTITY_SLOPE * (index + 1) + __QUANTITY_YINTERCEPT));
        // A MaxQuantity of zero or less means the quantity is not capped.
        if (resourceInfo.MaxQuantity > 0)
        {
            quantity = Mathf.Min(quantity, resourceInfo.MaxQuantity);
        }
        // A positive dayNumber is used as is; otherwise the increment is added to the previous
        // tribute's day, so a previous tribute on day 200 with a 7-day interval gives day 207.
        return new TributeManager.Tribute((dayNumber > 0 ? dayNumber : (previousTribute.DayNumber + __DAYNUMBER_INCREMENT)), resourceInfo.Resource, quantity);
    }
}
