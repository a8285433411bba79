/*
 * Item effect that turns a number of source items into the target item. The amount is GetValue's
 * result rounded to a whole number. The estimate uses only the first target's bonus and is capped
 * by how many source items the inventory holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_TransformItems : DataUsableItemEffect
{
    /// <summary>
    /// All item ids listed here count as source items; their held quantities are added together in
    /// the estimate.
    /// </summary>
    protected readonly List< string> _sourceItemIds;
    protected readonly string _targetItemId;
    
    public DataUIE_TransformItems( List<string> sourceItemIds, string targetItemId, Vector2 valueRange,
                                    string skillMultiplierId, string skillCheckId,
                                    bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null,
                                    bool addlnjuryIfInjured = false, bool useCampEntityCondition = false)
    : base (valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, useCampEntityCondition)
    {
        _sourceItemIds = sourceItemIds;
        _targetItemId = targetItemId;

        _bonusType = E_BonusType.Standard;
    }

    public DataUIE_TransformItems( List<string> sourceItemIds, string targetItemId, Vector2 valueRange)
    : this( sourceItemIds, targetItemId, valueRange, null, null, false, true, null, false, false)
    {
        
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // The amount is rounded to whole items; for example, 2.6 becomes 3.
        CActionEffect.TransformItems( _sourceItemIds, _targetItemId, Mathf.RoundToInt( GetValue( targets)));
        return true;
    }

    public override Vector2 GetEstimatedResults( List<CharacterEntity> targets)
    {
        Vector2 rawValueRange = _modifiedValueRange;
        Vector2 rangeBonus;
        List< CharacterEntity> activeChars = new List<CharacterEntity>();
        activeChars.Add( targets[ 0]);
        // The targets list must hold at least one entry; the bonus is computed without XP and
        // without inversion.
        rangeBonus = rawValueRange * GetTotalBonusMultiplier( activeChars, false, false);  // use targets[ 0] since doing that at the end could bugger the rest of the effects in the same list

        // Each bound is clamped to between 0 and the total held across all source ids, and is not
        // rounded. For example, a range of (2,5) times 1.2 gives (2.4,6); with 4 items held, the
        // estimate is (2.4,4).
        int sumItemQuantity = 0;
        for ( int i = 0; i < _sourceItemIds.Count; ++i)
        {
            sumItemQuantity += TPSingleton<Inventory>.Get( false).GetItemQuantity( _sourceItemIds[ i]);
        }
        

        return new Vector2( Mathf.Clamp( rangeBonus.x, 0, sumItemQuantity), Mathf.Clamp( rangeBonus.y, 0, sumItemQuantity));
    }
}
