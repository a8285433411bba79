/*
 * Effect panel that shows an action's displayable range as a number or a span in _rangeLbl.
 */
using System;
using UnityEngine;


public class DogActionEffectRangeDisplay : DogActionEffectDisplay {
    //==================================================================================================================
    // INSPECTOR

    [UnityEngine.HeaderAttribute("SUBCLASS: DogActionEffectRangeDisplay", order = -1)]
    [UnityEngine.SerializeField]
    protected UILabel _rangeLbl;

    protected IDisplayableRange _actionAsDisplayableRange;
    //==================================================================================================================
    // METODHS
    #region UNITY
    #endregion

    #region BASE
    public override void InitWithAction(DogAction action) {
        // The cast is done before the base call, because base.InitWithAction runs the overridden
        // hooks, which read this field. An action that doesn't implement IDisplayableRange gives
        // null, and the label is left untouched.
        _actionAsDisplayableRange = action as IDisplayableRange;

        base.InitWithAction(action);
    }
    public override void RefreshEffect() {
        if (_actionAsDisplayableRange != null && _rangeLbl != null) {
            Vector2 range = _actionAsDisplayableRange.GetRangeToDisplay();

            // Example: (1.2, 3.7) shows "1-4", and (2, 2) shows "2".
            _rangeLbl.text = range.x != range.y ?
                string.Format("{0}-{1}", Mathf.Round(range.x), Mathf.Round(range.y)) :
                    Mathf.Round(range.x).ToString();
        }
    }
    #endregion
    #region DEBUG

    [Serializable]
    public class DogActionEffectRangeDisplayDebug { }

    [UnityEngine.Space(10)]
    public DogActionEffectRangeDisplayDebug DbgDataDogActionEffectRangeDisplay;

    protected override void DebugInputs() {
        base.DebugInputs();
    }
    #endregion
}
