/*
 * Wraps another item effect and runs it only when a random roll succeeds. The success chance is
 * stored as both bounds of this effect's own range. At execution it is read back, scaled by an
 * optional difficulty modifier, and rolled once for the whole target list, or once for each
 * non-null target. Condition and attrition updates reach both this effect and the inner one.
 * Queries for modified state and skill ids return the inner effect's answers.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_ExecuteEffectWithChanceToFail : DataUsableItemEffect
{
    private DataUsableItemEffect _effect;
    private bool _independentlyForEachTarget;
    /// <summary>
    /// Stays at the enum's default value until SetSuccessChanceDifficultyModifierID is called.
    /// </summary>
    private E_DifficultyModifierID _successChanceDifficultyModifierID;

    /// <summary>
    /// The chance fills both bounds of the range, so GetValue returns it without a spread.
    /// </summary>
    public DataUIE_ExecuteEffectWithChanceToFail( float successChance, DataUsableItemEffect effect, bool independantForEachTarget = false) 
    : base( new Vector2( successChance, successChance))
    {
        _effect = effect;
        _independentlyForEachTarget = independantForEachTarget;
    }

    /// <summary>
    /// Returns this, so the call can be chained directly after the constructor.
    /// </summary>
    public DataUIE_ExecuteEffectWithChanceToFail SetSuccessChanceDifficultyModifierID( E_DifficultyModifierID id)
    {
        _successChanceDifficultyModifierID = id;
        return this;
    }
    
    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        float multiplier = 1.0f;
        TPSingleton<Logic>.Get( false)._DifficultyManager.GetDifficultyModifier( _successChanceDifficultyModifierID, ref multiplier);
        // GetValue is called with no targets, then scaled; for example, a chance of 0.5 with a
        // difficulty multiplier of 0.8 gives 0.4.
        float valueSucessChance = GetValue( null) * multiplier;

        // In shared mode, a single roll decides for all targets together.
        if (!_independentlyForEachTarget)
            ExecuteIfRandomLessEqualThan( targets, valueSucessChance);
        else
        {
            if ( TPSingleton<Logic>.Get( false)._extendedDebug.Logs)
                TPDebug.Log( "DataUIE_ExecuteEffectWithChanceToFail: Execute independently for each target");

            // A one-element list is reused for each target, cleared and refilled so that each roll
            // applies the inner effect to that target alone.
            List< CharacterEntity> oneTarget = new List<CharacterEntity>( 1);
            foreach ( CharacterEntity target in targets)
            {
                if ( target == null)
                    continue;
                oneTarget.Clear();
                oneTarget.Add( target);

                ExecuteIfRandomLessEqualThan( oneTarget, valueSucessChance);
            }
        }
        
        
        return false;
    }

    /// <summary>
    /// A chance below this value sets RandomBool's second argument to true; for example, 0.05 sets
    /// it and 0.06 does not.
    /// </summary>
    private const float __MIN_SUCCESS_CHANCE_THRESHOLD_TO_USE_ALTERNATIVE_RANDOM = 0.051f;

    /// <summary>
    /// Returns true only when the roll succeeds and an inner effect exists to run.
    /// </summary>
    private bool ExecuteIfRandomLessEqualThan( List<CharacterEntity> targets, float successChance)
    {
        bool success = RandomManager.RandomBool( successChance, successChance < __MIN_SUCCESS_CHANCE_THRESHOLD_TO_USE_ALTERNATIVE_RANDOM);

        if ( TPSingleton<Logic>.Get( false)._extendedDebug.Logs)
        {
            // The first target, if there is one, is passed as the log's context object.
            TPDebug.Log( string.Format( "DataUIE_ExecuteEffectWithChanceToFail for effect '{2}': chance to be applied = {0} => {1}",  successChance, success ? "Success" : "Fail", _effect.GetEffectContentId())
                        , targets.Count > 0 ? targets[ 0] : null);
        }
        if ( success)
        {
            if ( TPSingleton<Logic>.Get( false)._extendedDebug.Logs)
                TPDebug.Log( "==> Effect applied!");
            if ( _effect != null)
            {
                _effect.Execute( targets);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The value is forwarded to the inner effect after the base update, so both hold the same
    /// condition.
    /// </summary>
    public override void UpdateCampEntityCondition( float condition)
    {
        base.UpdateCampEntityCondition( condition);
        _effect.UpdateCampEntityCondition( condition);
    }

    /// <summary>
    /// The value is forwarded to the inner effect after the base update, so both hold the same
    /// attrition.
    /// </summary>
    public override void UpdateCampEntityAttrition( float attrition)
    {
        base.UpdateCampEntityAttrition( attrition);
        _effect.UpdateCampEntityAttrition( attrition);
    }

    /// <summary>
    /// Returns null when there is no inner effect.
    /// </summary>
    public override string GetAssociatedModifiedStateId()
    {
        if ( _effect == null)
            return null;
        return _effect.GetAssociatedModifiedStateId();
    }
    public override string GetAssociatedModifiedSkillId()
    {
        if ( _effect == null)
            return null;
        return _effect.GetAssociatedModifiedSkillId();
    }
}
