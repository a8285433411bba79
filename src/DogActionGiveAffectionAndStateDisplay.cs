/*
 * Extends the range panel for give-affection-and-state actions. It adds a state icon, the
 * state-offset range, the target character's portrait and a matching state background. Each step
 * casts the cached IDisplayableRange to DogAction_GiveAffectionAndStateOffset. InitStaticElements
 * sets the state icon once, while RefreshEffect updates the range labels and the portrait.
 */
using System;
using UnityEngine;

using CydaRex;

public class DogActionGiveAffectionAndStateDisplay : DogActionEffectRangeDisplay {
    //==================================================================================================================
    // INSPECTOR
    [UnityEngine.HeaderAttribute("SUBCLASS: DogActionGiveAffectionAndStateDisplay", order = -1)]

    [UnityEngine.SerializeField]
    protected UISprite _stateSprt;
    [UnityEngine.SerializeField]
    protected UISprite _stateBackgroundSprt;
    [UnityEngine.SerializeField]
    protected UISprite _targetSprt;
    [UnityEngine.SerializeField]
    protected UILabel _stateRangeLbl;

    //==================================================================================================================
    // METHODS

    #region BASE
    public override void InitStaticElements() {
        InitState();
    }

    protected void InitState() {
        // This is a direct cast: an action of another IDisplayableRange type throws
        // InvalidCastException, while null stays null.
        DogAction_GiveAffectionAndStateOffset action = (DogAction_GiveAffectionAndStateOffset)_actionAsDisplayableRange;

        _stateSprt.spriteName = CharacterEntity.GetStateIconSpritename(action._StateId, E_Size.Medium);
    }
    public override void RefreshEffect() {
        // The base call writes the main range label first.
        base.RefreshEffect();

        DogAction_GiveAffectionAndStateOffset action = (DogAction_GiveAffectionAndStateOffset)_actionAsDisplayableRange;

        if (action != null) {
            if (_stateRangeLbl != null) {
                Vector2 stateRange = action._FinalStateOffsetRange;

                // The state offset range is formatted with the localized "Vector2_Format_x_To_y"
                // pattern.
                _stateRangeLbl.text = TPHelpers.NguiFormattedSignedAndColoredVector2Display(stateRange, Localization.Get("Vector2_Format_x_To_y"), "{0}", true, false, false);
            }
            if (_targetSprt != null && action._TargetCharacter != null)
                _targetSprt.spriteName = "UI_CharacterPortrait_VerySmall_" + action._TargetCharacter.name;
        }
    }

    /// <summary>
    /// Tooltip for the target portrait. It shows that character's tooltip for the action's state.
    /// </summary>
    protected void OnTargetPortraitTooltip(bool show) {
        if (show) {
            DogAction_GiveAffectionAndStateOffset action = (DogAction_GiveAffectionAndStateOffset)_actionAsDisplayableRange;

            if (action != null)
                UITooltip.Show(action._TargetCharacter.GetStateTooltipText(action._StateId));
        }
        else
            UITooltip.Hide();
    }

    /// <summary>
    /// The state background uses the same sprite table as the main background, so both switch
    /// together on selection.
    /// </summary>
    public override void RefreshSelectedAppearance(bool select) {
        base.RefreshSelectedAppearance(select);

        if (_stateBackgroundSprt != null && _backgroundSprtnames != null)
            _stateBackgroundSprt.spriteName = _backgroundSprtnames.GetValue(select ? 1 : 0);
    }
    #endregion

    #region DEBUG

    [Serializable]
    public class DogActionGiveAffectionAndStateDisplayDebug { }

    [UnityEngine.Space(10)]
    public DogActionGiveAffectionAndStateDisplayDebug DbgDataDogActionGiveAffectionAndStateDisplay;

    protected override void DebugInputs() {
        base.DebugInputs();
    }
    #endregion
}
