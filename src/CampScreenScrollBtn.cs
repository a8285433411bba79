/*
 * Lets the player jump the camp camera to one of its screens and shows which screen button is
 * current. A click asks the camp room to scroll to `_screenIndex`, but only while the current room
 * is the camp room. Setting `Selected` tweens the scale and swaps the icon's default color between
 * the selected values and the ones captured in `Awake`. Selecting also slides the shared arrow
 * marker to this button. `Awake` must run before `Selected` is set, because it records the rest
 * color and scale that deselection goes back to.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CampScreenScrollBtn : TPBehavior
{

    #region -=-=-=-=- Inspector Vars -=-=-=-=-

    [SerializeField]
    private int _screenIndex;
    [SerializeField]
    private Color _selectedColor = Color.white;
    [SerializeField]
    private Vector3 _selectedScale = new Vector3(1.2f, 1.2f, 1.2f);
    
    #endregion
    
    #region -=-=-=-=- Non-Serialized Vars -=-=-=-=-

    private Color _deselectedColor;
    private Vector3 _deselectedScale;
    [SerializeField]
    private UIButtonColor _iconBtnClr;
    [SerializeField]
    private TweenScale _tweenScale;
    private bool _selected;
    private UIButton _btn;
    
    #endregion
    
    #region -=-=-=-=- Private Methods -=-=-=-=-

    protected override void Awake()
    {
        base.Awake();
        // The icon's default color and the transform's scale at `Awake` become the deselected
        // look, so set any custom rest scale in the scene, not later.
        _deselectedColor = this._iconBtnClr.defaultColor;
        _deselectedScale = base._transform.localScale;
        // Searches this object and its children; if no `UIButton` is found, `IsEnabled` reads
        // false and writes are ignored.
        _btn = base.GetComponentInChildren<UIButton>();

    }

    public bool Selected
    {
        get
        {
            return _selected;
        }
        set
        {
            this._selected = value;
            if (this._extendedDebug.Logs)
            {
                TPDebug.Log(this._selected ? "Selected" : "Deselected", this);
            }
            
            // Starting from the current scale lets a selection change during a running tween carry
            // on from where it is, instead of snapping first.
            this._tweenScale.SetStartToCurrentValue();
            this._tweenScale.to = this._selected ? this._selectedScale : this._deselectedScale;
            this._tweenScale.ResetToBeginning();
            this._tweenScale.PlayForward();
            this._iconBtnClr.defaultColor = this._selected ? this._selectedColor : this._deselectedColor;
            if (this._selected)
            {
                // Only a selection moves the arrow marker, so a deselected button leaves it in
                // place until another button becomes selected.
                TweenPosition campScreenBtnsArrowsTweenPos = TPSingleton<Logic>.Get(false).
                    CampHudMiscRef.CampScreenBtnsArrowsTweenPos;
                campScreenBtnsArrowsTweenPos.SetStartToCurrentValue();
                campScreenBtnsArrowsTweenPos.to = this._transform.localPosition;
                campScreenBtnsArrowsTweenPos.ResetToBeginning();
                campScreenBtnsArrowsTweenPos.PlayForward();
            }
        }
    }

    public bool IsEnabled
    {
        get
        {
            return _btn != null && _btn.isEnabled;
        }
        set
        {
            if (_btn == null)
            {
                return;
            }
            _btn.isEnabled = value;
        }
    }
    
    public void OnClick()
    {
        // Clicks made in any room other than the camp room do nothing.
        if (TPSingleton<Logic>.Get(false)._CurrentRoomIsCampRoom)
        {
            TPSingleton<Logic>.Get(false).CampRoom.AutoScrollCamToScreen(this._screenIndex);
        }
    }
    
    #endregion
    
    #region -=-=-=-=- DEBUG -=-=-=-=-

    [Serializable]
    public class CampScreenScrollBtnDebug
    {
        
        
    }
    public CampScreenScrollBtnDebug CustomDebug;
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    #endregion
}
