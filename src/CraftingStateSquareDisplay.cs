/*
 * Maps a step's E_State to a sprite name and tint taken from an inspector list. The visual is
 * reapplied whenever State is set, the object is enabled or Init runs. A state with no entry in
 * the list hides the square.
 */
using System;
using UnityEngine;

/// <summary>
/// The square showing the state of one step of a crafting or upgrade tree: its sprite (and tint)
/// follow State, as set in the inspector for each state.
/// </summary>
public class CraftingStateSquareDisplay : TPBehavior
{
    #region Nested types

    public enum E_State
    {
        Unknown,
        Locked,
        Unavailable,
        Available,
        Selected,
        Active
    }

    [Serializable]
    public class StateVisual
    {
        public E_State State;
        public string SpriteName;
        public Color Color = Color.white;
    }

    #endregion

    #region Inspector

    [SerializeField]
    protected UISprite _squareSprt;
    [SerializeField]
    protected StateVisual[] _stateVisuals;

    #endregion

    #region Fields

    /// <summary>
    /// Starts as Unknown, so until State is set the square shows the Unknown entry, or is hidden if
    /// the list has none.
    /// </summary>
    protected E_State _state = E_State.Unknown;

    #endregion

    #region Properties

    public E_State State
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

    #region Init

    public override void Init()
    {
        base.Init();
        RefreshStateVisual();
    }

    #endregion

    #region Display

    protected void RefreshStateVisual()
    {
        // Without a sprite or a list nothing changes, and the square is not even hidden.
        if (_squareSprt == null || _stateVisuals == null)
        {
            return;
        }

        // The first matching entry wins, so a state listed twice uses only its earliest entry;
        // null entries are skipped.
        StateVisual visual = Array.Find(_stateVisuals, v => v != null && v.State == _state);
        _squareSprt.gameObject.SetActive(visual != null);
        if (visual != null)
        {
            // An empty sprite name keeps the current sprite and changes only the tint.
            if (!string.IsNullOrEmpty(visual.SpriteName))
            {
                _squareSprt.spriteName = visual.SpriteName;
            }
            _squareSprt.color = visual.Color;
        }
    }

    #endregion

    #region TPBehavior

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
