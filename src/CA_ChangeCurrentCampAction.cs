/*
 * A camp action that switches which action a CampEntityChangingAction currently runs. It switches
 * to a linked CampEntityAction or, when none is linked, to an index. It never asks the player to
 * pick actors, because Awake turns off the actor choice popup. While the target already runs this
 * action, the button's overlay sprite and label color use their "selected" variants, so the button
 * shows the current choice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//Changing the camp action
public class CA_ChangeCurrentCampAction : CAction
{
    [Header("Changing camp action data")]
    [SerializeField] protected CampEntityChangingAction _targetChangingAction = null;

    [Tooltip("New camp action to be made as current.\n" +
        "\n" +
        "Can be left to null and use an index instead if you can't link to an actual reference (see below).")]
    [SerializeField] protected CampEntityAction _newAction = null;
    [Tooltip("Index of the camp action to be made as current.\n" +
        "Only used if _newAction is null.")]
    [SerializeField] protected int _newActionIndex = 0;

    [Header("Display - Changing camp action")]
    [SerializeField]
    [Tooltip("Specify a color to override the usual label color when the target action is the one currently selected by the entity's CampEntityChangingAction.")]
    protected DataColor _selectedLabelColorOverride = null;
    [SerializeField]
    [Tooltip("Specify a spritename to overlay over the BG+Icon, to alter the visual look of this specific action's button .\nLeave empty to have none")]
    protected string _selectedOverlaySpriteName = null;

    [Serializable]
    public class CA_ChangeCurrentCampActionDebug
    {

    }
    [Header("DEBUG Data")]
    public CA_ChangeCurrentCampActionDebug DbgDataCA_ChangeCurrentCampAction = new CA_ChangeCurrentCampActionDebug();

    #region Init
    protected override void Awake()
    {
        base.Awake();

        // Cleared after base.Awake, so it wins over the serialized value. GoToNextStep then
        // executes at once with an empty actor list.
        _ShowActorChoicePopup = false;
    }
    #endregion

    public override void Execute(List<CharacterEntity> actors)
    {

        // A linked action takes priority, and _newActionIndex is read only when _newAction is
        // null. _IsMyActionTheOneCurrentlySelected applies the same choice.
        if (_newAction != null)
        {
            CActionEffect.ChangeCampEntityCurrentCampAction(_targetChangingAction, _newAction);
        }
        else
        {
            CActionEffect.ChangeCampEntityCurrentCampAction(_targetChangingAction, _newActionIndex);
        }

        base.Execute(actors);
    }

    #region Accessors & GetSet
    public override string _OverlaySpriteName => _IsMyActionTheOneCurrentlySelected ? _selectedOverlaySpriteName : base._OverlaySpriteName;
    public override DataColor _LabelColorOverride => _IsMyActionTheOneCurrentlySelected ? _selectedLabelColorOverride : base._LabelColorOverride;
    /// <summary>
    /// False when no target is set. Otherwise it compares by reference when _newAction is linked,
    /// and by index when it is not. For example, index 2 matches only while CurrentActionIndex is
    /// 2.
    /// </summary>
    public bool _IsMyActionTheOneCurrentlySelected => _targetChangingAction != null && (_newAction != null ? _targetChangingAction.CurrentAction == _newAction : _targetChangingAction.CurrentActionIndex == _newActionIndex);
    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
