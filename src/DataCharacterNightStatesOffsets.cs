/*
 * Gives the ranges for nightly hunger, fatigue and depression changes, reading each table at entry
 * 0, 1 or 2 according to camp upgrade flags. Hunger always uses entry 0.
 */
using UnityEngine;

public class DataCharacterNightStatesOffsets : ScriptableObject
{
    [SerializeField] private DataFloatToVec2Table _hungerIncreaseRangeTable;
    [SerializeField] private DataFloatToVec2Table _fatigueDecreaseRangeTable;
    [SerializeField] private DataFloatToVec2Table _depressionDecreaseRangeTable;

    public Vector2 _HungerIncreaseRange
    {
        get { return _hungerIncreaseRangeTable.GetVec2ForValue(0); }
    }

    public Vector2 _FatigueDecreaseRange
    {
        // The level 2 flag is checked first, so it wins when both are set; with neither set, entry
        // 0 is used.
        get
        {
            if (TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Shelter_Pillows2").value)
                return _fatigueDecreaseRangeTable.GetVec2ForValue(2);
            if (TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Shelter_Pillows1").value)
                return _fatigueDecreaseRangeTable.GetVec2ForValue(1);
            return _fatigueDecreaseRangeTable.GetVec2ForValue(0);
        }
    }

    public Vector2 _DepressionDecreaseRange
    {
        // Same choice as for fatigue, driven by the religious idol flags.
        get
        {
            if (TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Shelter_ReligiousIdol2").value)
                return _depressionDecreaseRangeTable.GetVec2ForValue(2);
            if (TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Shelter_ReligiousIdol1").value)
                return _depressionDecreaseRangeTable.GetVec2ForValue(1);
            return _depressionDecreaseRangeTable.GetVec2ForValue(0);
        }
    }
}
