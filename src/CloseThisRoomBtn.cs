/*
 * Switches a room-closing button between two looks, each a localization key plus an icon sprite
 * name set in the inspector. `Setup` picks the back-to-camp pair by default and the next pair when
 * passed false.
 */
using System;
using UnityEngine;

public class CloseThisRoomBtn : TPBehavior
{

    #region -=-=-=-=- Inspector Vars -=-=-=-=-

    [SerializeField]
    protected string _bckToCampIconSpritename;
    [SerializeField]
    protected string _bckToCampTextKey;
    [SerializeField]
    protected string _nextIconSpritename;
    [SerializeField]
    protected string _nextTextKey;
    [SerializeField]
    protected UILocalize _localize;
    [SerializeField]
    protected UISprite _icon;
    [SerializeField]
    protected UIButton _btn;
    
    #endregion

    
    #region -=-=-=-=- Public methods -=-=-=-=-

    
    /// <summary>
    /// Only the key of `_localize` and the sprite name of `_icon` change here; nothing else on the
    /// button is touched.
    /// </summary>
    public void Setup(bool backToCampVersion = true)
    {
        this._localize.key = backToCampVersion ? this._bckToCampTextKey : this._nextTextKey;
        this._icon.spriteName = backToCampVersion ? this._bckToCampIconSpritename : this._nextIconSpritename;
    }
    
    #endregion
    
    #region -=-=-=-=- DEBUG -=-=-=-=-

    [Serializable]
    public class CloseThisRoomBtnDebug
    {
        
        
    }
    public CloseThisRoomBtnDebug CustomDebug;
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    #endregion
}
