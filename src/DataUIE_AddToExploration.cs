/*
 * Item effect that computes an exploration amount scaled by difficulty and spends it across rooms.
 * It starts with the room currently being explored, or a random explorable room if there is none.
 * It fills each room up to its needed value and carries any leftover into further random
 * explorable rooms. It stops when the amount is spent or no room is left. A game flag can raise
 * the amount so that the first room is finished in one go.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToExploration : DataUsableItemEffect
{
    public DataUIE_AddToExploration( Vector2 valueRange,
                                    string skillMultiplierId, string skillCheckId,
                                    bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null,
                                    bool addlnjuryIfInjured = false)
    : base (valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, false)
    {
        _bonusType = E_BonusType.TowardsPositive;
    }

    /// <summary>
    /// Short form with no skill multiplier or skill check, XP enabled and no target type.
    /// </summary>
    public DataUIE_AddToExploration( Vector2 valueRange)
    : this( valueRange, null, null, false, true, null, false)
    {
        
    }

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // Null targets make the effect fail before any room is touched.
        if ( targets == null)
            return false;

        Room exploredRoom = TPSingleton<Logic>.Get( false).CurrentlyExploredRoom;
        if ( exploredRoom == null)
        {
            // With no current room, a random explorable room is used; if none exists, the effect
            // fails and explores nothing.
            exploredRoom = TPSingleton<LevelData>.Get( false).GetRandomExplorableRoom( true);
            if ( exploredRoom == null)
                return false;
        }

        float valueExploration = GetValue( targets);
        GameFlag quickExplorationCheats = TPSingleton<GameFlags>.Get( false).GetFlag( "MISC_EnableOneRoundExploration");
        if ( quickExplorationCheats != null && quickExplorationCheats.value)
        {
            // With the flag on, the amount is at least what the first room still needs, so that
            // room finishes now.
            valueExploration = Mathf.Max( exploredRoom._ExplorationNeededValue - exploredRoom.ExploredValue, valueExploration);
        }

        float addValue;
        Room nextRoom;
        do
        {
            // The room being filled is recorded as the current one on each pass, so the last room
            // reached stays current after the loop.
            TPSingleton<Logic>.Get( false).CurrentlyExploredRoom = exploredRoom;
            // Only what the room still needs is added; for example, a room needing 10 with 7
            // explored takes 3 of an amount of 5, and 2 carries over.
            addValue = Mathf.Clamp( exploredRoom._ExplorationNeededValue - exploredRoom.ExploredValue, 0f, valueExploration);
            CActionEffect.AddToRoomExploration( ref exploredRoom, addValue);
            valueExploration -= addValue;

            // Once the amount is spent, no further room is fetched; if rooms run out first, any
            // leftover is dropped and the effect still succeeds.
            if ( valueExploration <= 0)
                break;
            nextRoom = TPSingleton<LevelData>.Get( false).GetRandomExplorableRoom( true);
            exploredRoom = nextRoom;
        }
        while ( nextRoom != null);


        return true;
    }

    /// <summary>
    /// The multiplier starts at 1 and is passed by ref so the difficulty manager can set it; the
    /// base value is scaled by it before the flag check and the room loop use it.
    /// </summary>
    protected override float GetValue( List<CharacterEntity> targets)
    {
        float multiplier = 1.0f;
        TPSingleton<Logic>.Get( false)._DifficultyManager.GetDifficultyModifier( E_DifficultyModifierID.ExplorationSpeedMultiplier, ref multiplier);
        return multiplier * base.GetValue( targets); 
    }
}
