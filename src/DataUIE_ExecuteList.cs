/*
 * Item effect that runs a whole effect list. The list is given directly, or looked up by id
 * through DataLookup the first time any method needs it, then cached. Execution and condition or
 * attrition updates go to that list. State and skill id queries collect the list's ids into one
 * tagged, comma-separated string.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_ExecuteList : DataUsableItemEffect
{
    /// <summary>
    /// Null until resolved when the effect was built from an id; _listId stays null when a list
    /// object was given.
    /// </summary>
    protected DataUsableItemEffectList _list;
    protected readonly string _listId;

    public DataUIE_ExecuteList( string listId)
    : base( Vector2.zero, null, null, false, true, null, false, false)
    {
        _listId = listId;
    }

    public DataUIE_ExecuteList( DataUsableItemEffectList list)
    : base( Vector2.zero, null, null, false, true, null, false, false)
    {
        _list = list;
    }

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // Lazy lookup: if the id cannot be resolved, execution fails, and the lookup is tried
        // again on the next call.
        if ( _list == null)
        {
            _list = DataLookup.GetEffectsList( _listId);
            if ( _list == null)
                return false;
        }

        _list.Execute( targets);
        return true;
    }

    public override void UpdateCampEntityCondition( float condition)
    {
        base.UpdateCampEntityCondition( condition);
        // The list is resolved here too, so updates reach it even before its first execution.
        if ( _list == null)
            _list = DataLookup.GetEffectsList( _listId);
        if ( _list != null)
            _list.UpdateEffectsCondition( condition);
    }
    public override void UpdateCampEntityAttrition( float attrition)
    {
        base.UpdateCampEntityAttrition( attrition);
        // The list is resolved here too, so updates reach it even before its first execution.
        if ( _list == null)
            _list = DataLookup.GetEffectsList( _listId);
        if ( _list != null)
            _list.UpdateEffectsAttrition( attrition);
    }

    /// <summary>
    /// Skips empty ids, joins the rest with commas and prefixes "@,"; for example, ids a, "" and b
    /// give "@,a,b". If every id is empty the result is an empty string, and if the list cannot be
    /// found it is null.
    /// </summary>
    public override string GetAssociatedModifiedStateId()
    {
        string stateIds = string.Empty;
        if ( _list == null)
            _list = DataLookup.GetEffectsList( _listId);
        if ( _list == null)
            return null;

        List<string> stateList = _list.GetAssociatedModifiedStatesIds();

        foreach ( string stateId in stateList)
        {
            if ( string.IsNullOrEmpty( stateId))
                continue;
            if ( string.IsNullOrEmpty( stateIds))
                stateIds = stateId;
            else
                stateIds = stateIds + ',' + stateId;
        }
        if ( !string.IsNullOrEmpty( stateIds))
            stateIds = "@" + ',' + stateIds;
        return stateIds;
    }
    
    /// <summary>
    /// Same joining as for states: empty ids are skipped, the rest are prefixed with "@,"; if every
    /// id is empty the result is an empty string, and an unresolved list gives null.
    /// </summary>
    public override string GetAssociatedModifiedSkillId()
    {
        string skillIds = string.Empty;
        if ( _list == null)
            _list = DataLookup.GetEffectsList( _listId);
        if ( _list == null)
            return null;

        List<string> skillList = _list.GetAssociatedModifiedSkillsIds();

        foreach ( string skillId in skillList)
        {
            if ( string.IsNullOrEmpty( skillId))
                continue;
            if ( string.IsNullOrEmpty( skillIds))
                skillIds = skillId;
            else
                skillIds = skillIds + ',' + skillId;
        }
        if ( !string.IsNullOrEmpty( skillIds))
            skillIds = "@" + ',' + skillIds;
        return skillIds;
    }
}
