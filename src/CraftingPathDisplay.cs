using System;
using UnityEngine;

/// <summary>
/// The line linking two steps of a crafting or upgrade tree: its widgets take the tint set in the
/// inspector for its State (the state of the step it leads to).
/// </summary>
public class CraftingPathDisplay : TPBehavior
{
    #region Nested types

    [Serializable]
    public class StateColor
    {
        public CraftingStateSquareDisplay.E_State State;
        public Color Color = Color.white;
    }

    #endregion

    #region Inspector

    [SerializeField]
    protected UIWidget[] _pathWidgets;
    [SerializeField]
    protected StateColor[] _stateColors;

    #endregion

    #region Fields

    protected CraftingStateSquareDisplay.E_State _state = CraftingStateSquareDisplay.E_State.Unknown;

    #endregion

    #region Properties

    public CraftingStateSquareDisplay.E_State State
    {
        get { return _state; }
        set
        {
            _state = value;
            RefreshStateVisual();
        }
    }

    #endregion

    #region Unity methods

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshStateVisual();
    }

    #endregion

    #region Display

    protected void RefreshStateVisual()
    {
        if (_pathWidgets == null || _stateColors == null)
        {
            return;
        }

        StateColor stateColor = Array.Find(_stateColors, c => c != null && c.State == _state);
        if (stateColor == null)
        {
            return;
        }

        for (int i = 0; i < _pathWidgets.Length; i++)
        {
            if (_pathWidgets[i] != null)
            {
                _pathWidgets[i].color = stateColor.Color;
            }
        }
    }

    #endregion
}
